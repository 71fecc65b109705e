/*
 * Prism event whose payload names a package and a shipping view by ID and carries that package's
 * list of articles.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class UpdatePackageCommodityEvent : CompositePresentationEvent<UpdatePackageCommodityPayload>
    {
    }

    // ----------------------------------------------------

    public class UpdatePackageCommodityPayload
    {
        /// <summary>
        /// PackageUniqueID starts empty and Articles starts as an empty list, so both can be read
        /// without null checks; ShippingViewUniqueID has no default and starts null.
        /// </summary>
        public UpdatePackageCommodityPayload()
        {
            PackageUniqueID = ""; // default
            Articles = new List<PELVAVIOArticle>();
        }

        public string PackageUniqueID { get; set; }

        public string ShippingViewUniqueID { get; set; }

        public List<PELVAVIOArticle> Articles { get; set; }
    }
}
