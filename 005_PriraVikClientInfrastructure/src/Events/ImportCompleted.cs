/*
 * Prism event whose only payload is a string.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class ImportCompleted : CompositePresentationEvent<String>
    {
        public ImportCompleted() {}
    }
}
