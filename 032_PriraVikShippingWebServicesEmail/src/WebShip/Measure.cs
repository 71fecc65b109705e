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
    public class Measure : INotifyPropertyChanged
    {
        private decimal quantityField;

        private bool quantityFieldSpecified;

        private string unitsField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public decimal Quantity
        {
            get
            {
                return quantityField;
            }
            set
            {
                quantityField = value;
                this.RaisePropertyChanged("Quantity");
            }
        }

        [XmlIgnore]
        public bool QuantitySpecified
        {
            get
            {
                return quantityFieldSpecified;
            }
            set
            {
                quantityFieldSpecified = value;
                this.RaisePropertyChanged("QuantitySpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Units
        {
            get
            {
                return unitsField;
            }
            set
            {
                unitsField = value;
                this.RaisePropertyChanged("Units");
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
