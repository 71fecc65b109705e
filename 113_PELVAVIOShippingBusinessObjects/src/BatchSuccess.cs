/*
 * Holds one successfully processed row of a batch: reference, consignment number, receiver
 * address, service, payment type, dates, charges and the engine reply. The Description attributes
 * carry a display label for each property; the charge and transit-time properties have none.
 */
using PriraVik.Languages.Resources;
using System;
using System.ComponentModel;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.BusinessObjects
{



    public class BatchSuccess
    {


        #region public Properties


        /// <summary>
        /// Public field that is also the backing store of EngineReply, so writing either one
        /// changes what the other returns.
        /// </summary>
        public ShipmentReply _EngineReply;

        [Description("Reference")]
        public string Reference { get; set; }
        [Description("Consignment Number")]
        public string ConsignmentNumber { get; set; }
        [Description("Address 1")]
        public string Address1 { get; set; }
        [Description("City")]
        public string City { get; set; }
        [Description("Postal Code")]
        public string PostalCode { get; set; }
        [Description("Country")]
        public string Country { get; set; }
        [Description("Job ID")]
        public string BatchID { get; set; }
        [Description("Service Type")]
        public string Service { get; set; }
        [Description("Payment Type")]
        public PaymentTypes PaymentType { get; set; }
        [Description("User Name")]
        public string UserName { get; set; }
        [Description("Ship Date")]
        public DateTime ShipDate { get; set; }
        [Description("Process Date")]
        public DateTime ProcessDate { get; set; }
        [Description("Company")]
        public string Company { get; set; }
        [Description("Contact")]
        public string Contact { get; set; }
        [Description("Row Index")]
        public int? Index { get; set; }
        [Description("Status")]
        public string Status { get; set; }
        [Description("Message")]
        public string Message { get; set; }
        [Description("Shipment Type")]
        public string ShipmentType { get; set; }

        [Description("Shipment Reply")]
        public ShipmentReply EngineReply
        {
            get { return _EngineReply; }
            set { _EngineReply = value; }
        }



        public decimal? NetCharge { get; set; }
        public decimal? VatCharge { get; set; }
        public decimal? TotalCharge { get; set; }


        public DateTime? TransitTime { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Text fields start empty rather than null, ShipmentType starts as the localized outbound
        /// label and PaymentType as NONE. ShipDate takes only today's date while ProcessDate keeps
        /// the current time.
        /// </summary>
        public BatchSuccess()
        {
            Reference = "";
            ConsignmentNumber = "";
            Address1 = "";
            // Index stays null until a row position is assigned.
            Index = null;
            Message = "";
            Status = "";
            ShipmentType = Resources.ShipmentType_Outbound;
            City = "";
            PostalCode = "";
            Country = "";
            BatchID = "";
            Service = "";
            PaymentType = PaymentTypes.NONE;

            UserName = "";
            ShipDate = DateTime.Now.Date;
            ProcessDate = DateTime.Now;
            Company = "";
            Contact = "";
            // A fresh reply object, so EngineReply is not null on a newly built item.
            EngineReply = new ShipmentReply();

            // Charges and transit time stay null until a value is assigned, which keeps an unknown
            // amount apart from a zero amount.
            NetCharge = null;
            VatCharge = null;
            TotalCharge = null;

            TransitTime = null;
        }
        #endregion
    }
}
