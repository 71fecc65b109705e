/*
 * Prism event carrying a SPODEventArgs payload to its subscribers.
 */
using Microsoft.Practices.Prism.Events;
using System.Windows;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class SPODRequested : CompositePresentationEvent<SPODEventArgs>
        {
        public SPODRequested() { }
        }
    }
