/*
 * Prism event with a nullable Int32 payload, so null can be published.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class SelectedSenderIDChanged : CompositePresentationEvent<Int32?>
    {
        public SelectedSenderIDChanged() {}
    }
}
