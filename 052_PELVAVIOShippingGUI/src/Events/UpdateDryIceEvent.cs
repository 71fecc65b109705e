/*
 * Prism event whose payload carries a weight, a UN number string and the target shipping view ID.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class UpdateDryIceEvent : CompositePresentationEvent<UpdateDryIcePayload>
    {
    }

    // ----------------------------------------------------

    public class UpdateDryIcePayload
    {
        /// <summary>
        /// Weight starts at zero and UNNumber at a fixed default string, while ShippingViewUniqueID
        /// stays null until a sender sets it.
        /// </summary>
        public UpdateDryIcePayload()
        {
            this.Weight = 0;
            this.UNNumber = "1845"; //default
        }

        public double Weight { get; set; }

        public string UNNumber { get; set; }

        public string ShippingViewUniqueID { get; set; }
    }
}
