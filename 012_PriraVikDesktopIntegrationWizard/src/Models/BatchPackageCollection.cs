using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    /// <summary>
    /// Box items object class that should be managed by import services
    /// </summary>
    public class BatchPackageCollection : IBatchPackageCollection
    {
        /// <summary>
        /// Selected boxes
        /// </summary>
        public List<BoxItem> SelectedBoxes
        {
            get;
            set;
        }

        /// <summary>
        /// have the boxes been populated
        /// </summary>
        public bool Populated
        {
            get;
            set;
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public BatchPackageCollection()
        {
            SelectedBoxes = new List<BoxItem>();
            Populated = false;
        }
    }
}
