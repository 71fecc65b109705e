using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace PriraVik.Shipping.WebServices.EmailLabels.WebShip
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.8.4084.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://priravik.com/ws/openship/v13")]
    public class CondensedCrnReportDetail : INotifyPropertyChanged
    {
        private ShippingDocumentFormat formatField;

        private CustomerImageUsage[] customerImageUsagesField;

        private string signatureNameField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public ShippingDocumentFormat Format
        {
            get
            {
                return formatField;
            }
            set
            {
                formatField = value;
                this.RaisePropertyChanged("Format");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CustomerImageUsages", Order = 1)]
        public CustomerImageUsage[] CustomerImageUsages
        {
            get
            {
                return customerImageUsagesField;
            }
            set
            {
                customerImageUsagesField = value;
                this.RaisePropertyChanged("CustomerImageUsages");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string SignatureName
        {
            get
            {
                return signatureNameField;
            }
            set
            {
                signatureNameField = value;
                this.RaisePropertyChanged("SignatureName");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
