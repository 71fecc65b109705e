/*
 * Holds a product's return rules: whether it is returnable, an optional day limit, a destination,
 * a shipping service, capture flags and a list of packing SKUs. Clone returns CloneObject's copy.
 * That copy gets its own packing SKU list, but the list holds the same CasPackingSku objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class ReturnItemInfo : ICloneable
    {
        [RequiredField]
        [Description("Returnable (Yes/No)")]
        public bool returnable { get; set; }
        /// <summary>
        /// Null when no limit is given; the constructor starts it null.
        /// </summary>
        [Description("Return Days Limit")]
        public int? returnDaysLimit { get; set; }
        [RequiredField]
        [Description("Destination")]
        public string destination { get; set; }
        [RequiredField]
        [Description("Shipping Service")]
        public string shippingService { get; set; }
        [Description("Serial Number (Yes/No)")]
        public bool serialNumber { get; set; }
        [Description("Require Rep Capture  (Yes/No)")]
        public bool requireRepCapture { get; set; }
        [Description("Country of Origin Required (Yes/No)")]
        public bool countryOfOriginRequired { get; set; }
        /// <summary>
        /// The Description NOTIMPORTABLE sets this list apart from the labelled members; batch rows
        /// carry packing SKUs as the columns CASPackingSku1 to CASPackingSku3.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public List<CasPackingSku> casPackingSku { get; set; }

        public ReturnItemInfo()
        {
            returnable = false;
            returnDaysLimit = null;
            destination = "";
            shippingService = "";
            serialNumber = false;
            requireRepCapture = false;
            countryOfOriginRequired = false;
            casPackingSku = new List<CasPackingSku>();
        }

        public object Clone()
        {
            return this.CloneObject();
        }
        public ReturnItemInfo CloneObject()
        {
            ReturnItemInfo i = new ReturnItemInfo();
            List<CasPackingSku> sku = new List<CasPackingSku>();
            // Throws if casPackingSku was set to null. Adding to or removing from the copy's list
            // leaves the source's list alone, but changing an entry's packingSku shows in both.
            foreach (var item in casPackingSku)
            {
                sku.Add(item);
            }
            i.casPackingSku = sku;
            i.countryOfOriginRequired = countryOfOriginRequired;
            i.destination = destination;
            i.requireRepCapture = requireRepCapture;
            i.returnable = returnable;
            i.returnDaysLimit = returnDaysLimit;
            i.serialNumber = serialNumber;
            i.shippingService = shippingService;

            return i;
        }
    }
}
