using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;

namespace PriraVik.Desktop.Import.TextFile.Events
{
    /// <summary>
    /// A List of Strings holding the custom field names, it is
    /// also the payload for the event.
    /// </summary>
    public class CustomFieldsSaveEvent : CompositePresentationEvent<List<string>>
    {

    }
}
