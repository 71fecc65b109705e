/*
 * Prism event with a plain string payload, fetched by type.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
    {
    public class QuickLinksClosed : CompositePresentationEvent<String>
        {
        public QuickLinksClosed() { }
        }
    }
