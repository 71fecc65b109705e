/*
 * Declares Prism event types for reloading and refreshing addresses, opening the search form and
 * sending addresses to screens. The reload and refresh events carry only a string, while the
 * others carry dedicated payload objects.
 */
using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    public class PELVAVIOAddressesReloadRequested : CompositePresentationEvent<string> { }
    public class PELVAVIOAddressesReloadCompleted : CompositePresentationEvent<string> { }

    public class PELVAVIOAddressesRefreshRequested : CompositePresentationEvent<string> { }

    public class PELVAVIOAddressesDisplaySearchForm : CompositePresentationEvent<PELVAVIOAddressesSearchFormPayload> { }
    public class PELVAVIOAddressesSendAddressToScreen : CompositePresentationEvent<PELVAVIOAddressesSearchSendToScreenPayload> { }
    /// <summary>
    /// Uses the same payload type as the event above, so subscribers can tell the two apart only by
    /// which event type they subscribed to.
    /// </summary>
    public class PELVAVIOAddressesSendAddressToReturnsScreen : CompositePresentationEvent<PELVAVIOAddressesSearchSendToScreenPayload> { }
    public class PELVAVIOAddressesSendAllAddressesToScreen : CompositePresentationEvent<PELVAVIOAddressesSendAllAddressesToScreenPayload> { }
}
