using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Raised when an address book screen has changed the book and the shared list should be
    /// reloaded; the payload names the requesting screen.
    /// </summary>
    public class AddressBookReloadRequested : CompositePresentationEvent<string> { }
}
