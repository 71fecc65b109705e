using System.Collections.Generic;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    /// <summary>
    /// Commodity list collection that should be better handled and managed by import services
    /// </summary>
    public class BatchCommoditiesCollection : IBatchCommoditiesCollection
    {
        /// <summary>
        /// Selected commodities list
        /// </summary>
        public List<Commodity> SelectedCommodities
        {
            get;
            set;
        }

        /// <summary>
        /// Has it been populated
        /// </summary>
        public bool Populated { get; set; }

        /// <summary>
        /// Ctor
        /// </summary>
        public BatchCommoditiesCollection()
        {
            SelectedCommodities = new List<Commodity>();
            Populated = false;
        }
    }
}
