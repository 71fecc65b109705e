using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Events
{
    /// <summary>
    /// Published by the address book provider after an entry is added, updated or deleted, so that
    /// open screens (shipping, PELVAVIO) refresh their address lists.
    /// </summary>
    public class AddressesAddedEvent : CompositePresentationEvent<AddressBookItem>
    {
    }

    public class AddressesUpdatedEvent : CompositePresentationEvent<AddressBookItem>
    {
    }

    public class AddressesDeletedEvent : CompositePresentationEvent<AddressBookItem>
    {
    }
}
