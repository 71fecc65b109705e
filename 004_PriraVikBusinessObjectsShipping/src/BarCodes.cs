/*
 * Holds eight barcode data strings for a shipment label as plain get/set properties. Each one
 * starts as an empty string rather than null. CloneObject builds a fresh instance and copies every
 * string across, and Clone returns that same copy typed as object.
 */
namespace PriraVik.BusinessObjects.Shipping
{
    public class BarCodes
    {
        string _UCCEAN96BarCodeData;
        [System.ComponentModel.Description("UCC EAN 96 Barcode Data")]
        public string UCCEAN96BarCodeData
        {
            get { return _UCCEAN96BarCodeData; }
            set { _UCCEAN96BarCodeData = value; }
        }

        string _PDF417BarCode;
        [System.ComponentModel.Description("PDF 417 Barcode Data")]
        public string PDF417BarCode
        {
            get { return _PDF417BarCode; }
            set { _PDF417BarCode = value; }
        }

        string _PostalBarCode;
        [System.ComponentModel.Description("Postal Barcode Data")]
        public string PostalBarCode
        {
            get { return _PostalBarCode; }
            set { _PostalBarCode = value; }
        }

        string _RevenueBarCode;
        [System.ComponentModel.Description("Revenue Barcode Data")]
        public string RevenueBarCode
        {
            get { return _RevenueBarCode; }
            set { _RevenueBarCode = value; }
        }

        string _AddressBarCode;
        [System.ComponentModel.Description("Address Barcode Data")]
        public string AddressBarCode
        {
            get { return _AddressBarCode; }
            set { _AddressBarCode = value; }
        }

        string _DeliveryConfirmationBarCode;
        [System.ComponentModel.Description("Delivery Confirmation Barcode Data")]
        public string DeliveryConfirmationBarCode
        {
            get { return _DeliveryConfirmationBarCode; }
            set { _DeliveryConfirmationBarCode = value; }
        }

        string _ASTRABarCode;
        [System.ComponentModel.Description("ASTRA Barcode Data")]
        public string ASTRABarCode
        {
            get { return _ASTRABarCode; }
            set { _ASTRABarCode = value; }
        }

        string _PriraVik1DBarCode;
        [System.ComponentModel.Description("1D Barcode Data")]
        public string PriraVik1DBarCode
        {
            get { return _PriraVik1DBarCode; }
            set { _PriraVik1DBarCode = value; }
        }

        /// <summary>
        /// Sets every barcode value to an empty string, so a new instance reports no null until a
        /// caller assigns one.
        /// </summary>
        public BarCodes()
        {
            PriraVik1DBarCode = "";
            UCCEAN96BarCodeData = "";
            PDF417BarCode = "";
            PostalBarCode = "";
            RevenueBarCode = "";
            AddressBarCode = "";
            DeliveryConfirmationBarCode = "";
            ASTRABarCode = "";
        }

        /// <summary>
        /// Copies each of the eight strings into a new instance. Strings are immutable, so sharing
        /// the references still gives an independent copy: a later assignment on either object does
        /// not affect the other.
        /// </summary>
        public BarCodes CloneObject()
        {
            BarCodes bc = new BarCodes();
            bc.PriraVik1DBarCode = this.PriraVik1DBarCode;
            bc.UCCEAN96BarCodeData = this.UCCEAN96BarCodeData;
            bc.PDF417BarCode = this.PDF417BarCode;
            bc.PostalBarCode = this.PostalBarCode;
            bc.RevenueBarCode = this.RevenueBarCode;
            bc.AddressBarCode = this.AddressBarCode;
            bc.DeliveryConfirmationBarCode = this.DeliveryConfirmationBarCode;
            bc.ASTRABarCode = this.ASTRABarCode;
            return bc;
        }

        /// <summary>
        /// Returns the same copy as CloneObject, typed as object.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }
    }
}
