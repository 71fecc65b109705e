/*
 * Prism event whose payload is a single string.
 */
using System;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class DisplayXPSDocument : CompositePresentationEvent<String>
    {
        public DisplayXPSDocument() {}
    }
}
