using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Raised when the address book has been reloaded; the screens that list its IDs rebind them.
    /// </summary>
    public class AddressBookReloadCompleted : CompositePresentationEvent<string> { }
}
