using PriraVik.Rating.BusinessObjects.Enums;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Rating.Events
{
    /// <summary>
    /// Prism event whose payload is the clearance brokerage type chosen in the broker popup.
    /// </summary>
    public class BrokerEvent : CompositePresentationEvent<BrokerType>
    {
    }
}
