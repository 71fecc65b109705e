/*
 * Prism event whose subscribers receive a single string payload.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class DebugPrint : CompositePresentationEvent<String>
    {
        public DebugPrint() { }
    }
}
