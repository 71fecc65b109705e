/*
 * Prism event carrying only a string payload, obtained from the aggregator.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class ReloadScriptedSavedTranslationsEvent : CompositePresentationEvent<String>
    {
        public ReloadScriptedSavedTranslationsEvent() {}
    }
}
