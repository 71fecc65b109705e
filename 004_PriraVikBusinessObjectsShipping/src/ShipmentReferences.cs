/*
 * Holds shipment-level reference values (customer reference, PO, invoice and RMA number) with an
 * object ID and an enabled flag, and converts back to package-level References through
 * GetPackageReferences. It mirrors References.GetShipmentReferences, which converts the other way.
 * A round trip carries the four shared values, but References' ShipmentID comes back empty. The
 * constructor takes the ID from UniqueID.ObjectID.
 */
using System;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable]
    public class ShipmentReferences : System.ICloneable
    {
        string _CustomerReference;
        [System.ComponentModel.Description("Customer Reference")]
        public string CustomerReference
        {
            get { return _CustomerReference; }
            set { _CustomerReference = value; }
        }

        string _PONumber;
        [System.ComponentModel.Description("PO Number")]
        public string PONumber
        {
            get { return _PONumber; }
            set { _PONumber = value; }
        }

        string _InvoiceNumber;
        [System.ComponentModel.Description("Invoice Number")]
        public string InvoiceNumber
        {
            get { return _InvoiceNumber; }
            set { _InvoiceNumber = value; }
        }

        string _RMANumber;
        [System.ComponentModel.Description("RMA Number")]
        public string RMANumber
        {
            get { return _RMANumber; }
            set { _RMANumber = value; }
        }

        string _ID;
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
        
        
        
        public ShipmentReferences()
        {
            _ID = UniqueID.ObjectID("ShipmentReferences");
            CustomerReference = "";            
            PONumber = "";
            InvoiceNumber = "";            
            RMANumber = "";
            IsEnabled = true;
        }

        /// <summary>
        /// Copies the four reference strings and IsEnabled; ID stays the one the new instance's
        /// constructor produced.
        /// </summary>
        public ShipmentReferences CloneObject()
        {
            ShipmentReferences sr = new ShipmentReferences();


            sr.CustomerReference = this.CustomerReference;
            sr.PONumber = this.PONumber;
            sr.InvoiceNumber = this.InvoiceNumber;
            sr.IsEnabled = this.IsEnabled;
            sr.RMANumber = this.RMANumber;
            return sr;
        }

        public object Clone()
        {
            return CloneObject();
        }

        /// <summary>
        /// RMANumber maps back to RMA. The new References gets an empty ShipmentID, its own ID and
        /// IsEnabled true from its constructor, since none of these are copied from this object.
        /// </summary>
        public References GetPackageReferences()
        {
            References r = new References();
            r.InvoiceNumber = this.InvoiceNumber;
            r.PONumber = this.PONumber;
            r.CustomerReference = this.CustomerReference;
            r.RMA = RMANumber;
            return r;
        }

        public override string ToString()
        {
            string sr = "";
            // Any exception while appending is swallowed, and the text built so far is returned.
            try
            {
                sr += " --- Referneces: -----\n";
                sr += "Object ID: " + _ID + "\n";
                sr += "Reference: " + this.CustomerReference + "\n";
                sr += "PO Number: " + this.PONumber + "\n";
                sr += "Invoice Number: " + this.InvoiceNumber + "\n";
            }
            catch (Exception) { }

            return sr;
        }
    }
}
