/*
 * Row shape for one open shipment: the tracking number is the key, and the whole shipment is
 * stored as serialized text.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Shipping.Data.SQLProvider
{
    public class OpenShipmentItem
    {
        [Required]
        [MaxLength(30)]
        [Key]
        public string TrackingNumber { get; set; }
        [MaxLength(45)]
        
        [Required]
        
        public string OpenShipmentID { get; set; }
        /// <summary>
        /// No length limit; this holds the XML written by OpenShipmentProvider.Insert.
        /// </summary>
        [MaxLength]
        public string Shipment { get; set; }
        [Required]
        public DateTime ShipDate { get; set; }
    }
}
