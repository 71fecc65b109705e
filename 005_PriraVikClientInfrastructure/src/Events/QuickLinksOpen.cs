/*
 * Prism event carrying only a string payload to its subscribers.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class QuickLinksOpen : CompositePresentationEvent<String>
        {
        public QuickLinksOpen() { }
        }
    }
