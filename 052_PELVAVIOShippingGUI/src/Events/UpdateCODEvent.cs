/*
 * Prism event whose payload holds a COD amount, a currency, a collection type and the target
 * shipping view ID.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.PELVAVIO;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class UpdateCODEvent : CompositePresentationEvent<UpdateCODPayload>
    {
    }

    // ----------------------------------------------------

    public class UpdateCODPayload
    {
        /// <summary>
        /// Defaults are a zero amount, a new empty CountryCurrency and CASH collection;
        /// ShippingViewUniqueID is not set here and starts null.
        /// </summary>
        public UpdateCODPayload()
        {
            this.Amount = 0.0M;
            this.CurrencyType = new CountryCurrency();
            this.CollectionType = CODCollectionType.CASH; //default
        }

        public decimal Amount { get; set; }

        public CountryCurrency CurrencyType { get; set; }

        public CODCollectionType CollectionType { get; set; }

        public string ShippingViewUniqueID { get; set; }
    }
}
