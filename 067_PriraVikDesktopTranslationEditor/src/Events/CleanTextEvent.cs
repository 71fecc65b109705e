/*
 * Defines a Prism event that carries a text-cleaning setting, and its payload. The payload
 * constructor sets empty strings, an empty removal list and the RemoveEmbeddedString cleaning
 * type, so a newly built payload has no null members.
 */
using System.Collections.Generic;
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.TranslationEditor.GUI.Events
{
    public class CleanTextEvent : CompositePresentationEvent<CleanTextPayload>
    {
    }

    public class CleanTextPayload
    {
        public CleanTextPayload( )
        {
            ID = "";
            RegEx = "";
            Replacement = "";
            CleaningType = CleanType.RemoveEmbeddedString;
            RemovalItems = new List<string>( );
        }
        public string ID { get; set; }
        public string RegEx { get; set; }
        public string Replacement { get; set; }
        public CleanType CleaningType { get; set; }
        public List<string> RemovalItems { get; set; }
    }
}
