/*
 * Prism event whose subscribers receive a SPODDownloadedArgs payload.
 */
using Microsoft.Practices.Prism.Events;
using System.Windows;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class SPODDownloadCompleted : CompositePresentationEvent<SPODDownloadedArgs>
        {
        public SPODDownloadCompleted() { }
        }
    }
