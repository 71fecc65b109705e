using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A shipment kept in the hold file to be processed later, with its status and comment.
    /// </summary>
    [Serializable]
    public class HoldFileShipment
    {
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }

        [Description("Status")]
        public HoldFileStatus HoldItemStatus { get; set; }

        [Description("Comment")]
        public string Comment { get; set; }

        [Description("Shipment")]
        public Shipment Shipment { get; set; }

        public HoldFileShipment()
        {
            Comment = "";
            Shipment = new Shipment();
        }
    }
}
