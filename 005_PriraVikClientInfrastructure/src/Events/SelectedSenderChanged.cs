/*
 * Prism event whose subscribers receive a Sender object as payload.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class SelectedSenderChanged : CompositePresentationEvent<Sender>
        {
        public SelectedSenderChanged() {}
        }
    }
