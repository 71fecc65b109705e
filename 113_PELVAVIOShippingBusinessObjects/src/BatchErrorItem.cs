/*
 * Holds one row of a batch's error list: a selection flag, identifiers, the receiver's address,
 * the related shipment and the error text. The parameterless constructor fills every text field
 * with an empty string. The shipment constructor copies receiver details from the shipment and
 * puts placeholders in place of missing values.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// Internal Object used for Batch Details section
    /// </summary>
    public class BatchErrorItem
    {
        #region Properties

        public bool IsSelected { get; set; }
        public int? DatabaseID { get; set; }
        public DateTime InsertDate { get; set; }
        public string BatchID { get; set; }
        public string BatchTypeID { get; set; }
        public DateTime ShipDate { get; set; }
        public string OpenShipmentID { get; set; }
        public string Company { get; set; }
        public string Contact { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public Shipment Shipment { get; set; }
        public string Error { get; set; }
        public int RecordIndex { get; set; }
        public string Reference { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        /// InsertDate carries the current time, while ShipDate keeps only today's date at midnight;
        /// RecordIndex starts at -1 and DatabaseID stays null until assigned.
        /// </summary>
        public BatchErrorItem()
        {
            IsSelected = false;
            Address1 = "";
            BatchID = "";
            BatchTypeID = "";
            City = "";
            Company = "";
            Contact = "";
            Country = "";
            DatabaseID = null;
            Error = "";
            InsertDate = DateTime.Now;
            ShipDate = DateTime.Now.Date;
            Shipment = null;
            State = "";
            Zip = "";
            RecordIndex = -1;
            Reference = "";
        }
        public BatchErrorItem(Shipment s)
        {
            IsSelected = false;
            DatabaseID = null;
            BatchID = "";
            BatchTypeID = "";
            Error = "";
            RecordIndex = -1;
            Reference = "";
            // Both the shipment and its Receiver must be non-null; otherwise the else branch runs
            // and the item ends up as the parameterless constructor would build it, with Shipment
            // left null even when s itself was given.
            if (s != null && s.Receiver != null)
            {
                // Missing name and address text becomes "[Unknown]", whereas missing country,
                // state and postal code become "XX"; for example a receiver with no City and no
                // State yields City "[Unknown]" and State "XX".
                Address1 = s.Receiver.Address1 ?? "[Unknown]";
                City = s.Receiver.City ?? "[Unknown]";
                Company = s.Receiver.CompanyName ?? "[Unknown]";
                Contact = s.Receiver.ContactName ?? "[Unknown]";
                Country = s.Receiver.Country ?? "XX";
                InsertDate = DateTime.Now;
                ShipDate = s.ShipDate;
                Shipment = s;
                State = s.Receiver.State ?? "XX";
                Zip = s.Receiver.PostalCode ?? "XX";
                Reference = s.Reference ?? "";
            }
            else
            {
                Address1 = "";
                BatchID = "";
                BatchTypeID = "";
                City = "";
                Company = "";
                Contact = "";
                Country = "";
                DatabaseID = null;
                Error = "";
                InsertDate = DateTime.Now;
                ShipDate = DateTime.Now.Date;
                Shipment = null;
                State = "";
                Zip = "";
            }
        }
        #endregion
    }


}
