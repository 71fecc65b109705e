/*
 * Prism event whose subscribers receive only a string payload, fetched by type.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class NewInstallEvent : CompositePresentationEvent<String>
    {
        #region Constructors
        public NewInstallEvent() { }
        #endregion
    }
}
