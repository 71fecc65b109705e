/*
 * Entity for one failed record in a shipping batch. It holds batch identifiers, ship date, address
 * fields, the raw shipment text and the error message, and takes user and group ownership from its
 * base class.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Shipping.Data.SQLProvider
{
    public class ShippingBatchError : BaseSecuredItem
    {

        [Key]
        [Required]
        public int ID { get; set; }
        [Required]
        public DateTime InsertDate { get; set; }
        [MaxLength(40)]
        public string BatchID { get; set; }
        [MaxLength(40)]
        public string BatchTypeID { get; set; }
        [Required]
        public DateTime ShipDate { get; set; }
        [MaxLength(12)]
        public string OpenShipmentID { get; set; }
        [MaxLength(40)]
        public string Company { get; set; }
        [MaxLength(40)]
        public string Contact { get; set; }
        [MaxLength(40)]
        public string Address1 { get; set; }
        [MaxLength(30)]
        public string City { get; set; }
        [MaxLength(2)]
        public string State { get; set; }
        [MaxLength(10)]
        public string Zip { get; set; }
        [MaxLength(2)]
        public string Country { get; set; }
        /// <summary>
        /// With no length given, the column gets the largest length the provider allows.
        /// </summary>
        [MaxLength()]
        public string Shipment { get; set; }
        [MaxLength(256)]
        public string Error { get; set; }        
        public int RecordIndex { get; set; }
        /// <summary>
        /// RecordIndex starts at -1 and Error at "". ShipDate is required but not set here, so it
        /// stays DateTime.MinValue until assigned.
        /// </summary>
        public ShippingBatchError() : base()
        {
            InsertDate = DateTime.Now;
            Error = "";
            RecordIndex = -1;
        }
    }
}
