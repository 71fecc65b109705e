using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Import.ODBCDatabase.Events
{
    /// <summary>
    ///     The reload verbs event.
    /// </summary>
    public class ReloadVerbsEvent : CompositePresentationEvent<string>
    {
    }
}
