/*
 * Prism event whose payload carries a Returns object and the ID of the shipping view it targets.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class UpdateReturnsEvent : CompositePresentationEvent<UpdateReturnsPayload>
    {
    }

    // ----------------------------------------------------

    public class UpdateReturnsPayload
    {
        /// <summary>
        /// Returns starts as a new object, not null.
        /// </summary>
        public UpdateReturnsPayload()
        {
            Returns = new Returns();
        }

        public Returns Returns { get; set; }

        public string ShippingViewUniqueID { get; set; }
    }
}
