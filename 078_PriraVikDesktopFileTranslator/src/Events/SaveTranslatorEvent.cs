/*
 * Prism aggregator event whose payload is one string.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.File.Translator.Events
{
    public class SaveTranslatorEvent : CompositePresentationEvent<string>
    {
       
        public SaveTranslatorEvent()
        {
        }
    }
}
