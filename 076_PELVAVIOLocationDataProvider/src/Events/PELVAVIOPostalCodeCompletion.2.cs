using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Services;

namespace PELVAVIO.Location.DataProvider.Events
{
    /// <summary>
    /// Published when the popup finishes and handled by PELVAVIOPostalCodeLookup.Selected.
    /// </summary>
    public class PELVAVIOPostalSearchCompletedEvent : CompositePresentationEvent<PELVAVIOPostalCodeCompletion> { }

    public class PELVAVIOPostalCodeCompletion : PostalCodeSelected
    {        
        /// <summary>
        /// Must equal the GUID passed to the view model, or the waiting lookup ignores the event.
        /// </summary>
        public string UniqueID { get; set; }        
    }
}
