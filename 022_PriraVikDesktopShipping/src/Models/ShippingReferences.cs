using System;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>
    /// The reference fields of one package on the package form.
    /// </summary>
    public class ShippingReferences : BaseModel
    {
        private string _Reference = "";
        private string _PONumber = "";
        private string _InvoiceNumber = "";
        private string _RMANumber = "";

        public string Reference { get { return _Reference; } set { _Reference = value; OnPropertyChanged("Reference"); } }
        public string PONumber { get { return _PONumber; } set { _PONumber = value; OnPropertyChanged("PONumber"); } }
        public string InvoiceNumber { get { return _InvoiceNumber; } set { _InvoiceNumber = value; OnPropertyChanged("InvoiceNumber"); } }
        public string RMANumber { get { return _RMANumber; } set { _RMANumber = value; OnPropertyChanged("RMANumber"); } }

        public ShippingReferences Clone()
        {
            return (ShippingReferences)this.MemberwiseClone();
        }
    }
}
