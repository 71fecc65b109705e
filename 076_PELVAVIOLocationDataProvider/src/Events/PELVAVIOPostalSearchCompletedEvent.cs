/*
 * Prism event that delivers a tagged postal code selection to its subscribers, such as the lookup
 * service.
 */
using Microsoft.Practices.Prism.Events;

namespace PELVAVIO.Location.DataProvider.Events
{
    public class PELVAVIOPostalSearchCompletedEvent : CompositePresentationEvent<PELVAVIOPostalCodeCompletion>
    {
        public PELVAVIOPostalSearchCompletedEvent()
            : base()
        {
        }
    }
}
