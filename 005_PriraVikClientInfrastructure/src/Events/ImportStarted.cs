/*
 * Prism event carrying a single string payload.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class ImportStarted : CompositePresentationEvent<String>
    {
        public ImportStarted() {}
    }
}
