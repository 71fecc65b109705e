using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Import.ODBCDatabase.Events
{
    /// <summary>
    ///     The reload providers event.
    /// </summary>
    public class ReloadProvidersEvent : CompositePresentationEvent<string>
    {
    }
}
