using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Rating.Events
{
    /// <summary>
    /// Prism event whose payload is the handling charge the handling charge popup confirmed.
    /// </summary>
    public class UpdateHandlingChargeEvent : CompositePresentationEvent<HandlingCharge>
    {
    }
}
