/*
 * Carries a package's reference values (RMA, customer reference, PO, invoice and shipment ID) plus
 * an object ID and an enabled flag. The constructor takes the ID from UniqueID.ObjectID, starts
 * every text field empty and enables the object. GetShipmentReferences copies the shared values
 * into a new ShipmentReferences, CloneObject copies them into a new References, and ToString
 * renders them as text.
 */
using System;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable]
    public class References : System.ICloneable
    {


        string _RMA;
        [FSMSTaggedFieldID("2210")]
        [System.ComponentModel.Description("RMA Number")]
        public string RMA
        {
            get { return _RMA; }
            set { _RMA = value; }
        }

        string _CustomerReference;
        [FSMSTaggedFieldID("25")]
        [System.ComponentModel.Description("Customer Reference")]
        public string CustomerReference
        {
            get { return _CustomerReference; }
            set { _CustomerReference = value; }
        }

        string _PONumber;
        [FSMSTaggedFieldID("3056")]
        [System.ComponentModel.Description("PO Number")]
        public string PONumber
        {
            get { return _PONumber; }
            set { _PONumber = value; }
        }

        string _InvoiceNumber;
        [FSMSTaggedFieldID("3057")]
        [System.ComponentModel.Description("Invoice Number")]
        public string InvoiceNumber
        {
            get { return _InvoiceNumber; }
            set { _InvoiceNumber = value; }
        }

        string _ShipmentID;

        [FSMSTaggedFieldID("3059")]
        [System.ComponentModel.Description("Shipment ID")]
        public string ShipmentID
        {
            get { return _ShipmentID; }
            set { _ShipmentID = value; }
        }

        /// <summary>
        /// ShipmentReferences has no shipment ID, so ShipmentID is not carried over, and RMA maps
        /// to RMANumber. The result keeps the ID and IsEnabled its own constructor sets rather than
        /// this object's.
        /// </summary>
        public ShipmentReferences GetShipmentReferences()
        {
            ShipmentReferences sr = new ShipmentReferences();
            sr.CustomerReference = this.CustomerReference;
            sr.PONumber = this.PONumber;
            sr.InvoiceNumber = this.InvoiceNumber;
            sr.RMANumber = this.RMA;
            
            return sr;
        }

        string _ID;
        [System.ComponentModel.Description("ID")]
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        bool _IsEnabled;
        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { _IsEnabled = value; }
        }

        public References()
        {
            // Every new instance, including each clone and each one built by
            // ShipmentReferences.GetPackageReferences, takes its ID from this call.
            _ID = UniqueID.ObjectID("References");
            RMA = "";
            CustomerReference = "";
            PONumber = "";
            InvoiceNumber = "";
            ShipmentID = "";
            IsEnabled = true;
        }

        /// <summary>
        /// ID is not copied, so the clone keeps the ID its own constructor produced.
        /// </summary>
        public References CloneObject()
        {
            References r = new References();

            r.RMA = this.RMA;
            r.CustomerReference = this.CustomerReference;
            r.PONumber = this.PONumber;
            r.InvoiceNumber = this.InvoiceNumber;
            r.ShipmentID = this.ShipmentID;
            r.IsEnabled = this.IsEnabled;

            return r;
        }

        public object Clone()
        {
            return CloneObject();
        }

        public override string ToString()
        {
            string r = "";
            // Any exception while appending is swallowed, and the text built so far is returned.
            try
            {
                r += " --- Referneces: -----\n";
                r += "Object ID: " + _ID + "\n";
                r += "Reference: " + this.CustomerReference + "\n";
                r += "PO Number: " + this.PONumber + "\n";
                r += "Invoice Number: " + this.InvoiceNumber + "\n";
                r += "RMA Number: " + this.RMA + "\n";
            }
            catch (Exception) { }

            return r;
        }
    }
}
