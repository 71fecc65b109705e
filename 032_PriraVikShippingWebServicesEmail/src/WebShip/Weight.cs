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
    public class Weight : INotifyPropertyChanged
    {
        private WeightUnits unitsField;

        private bool unitsFieldSpecified;

        private decimal valueField;

        private bool valueFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public WeightUnits Units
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

        [XmlIgnore]
        public bool UnitsSpecified
        {
            get
            {
                return unitsFieldSpecified;
            }
            set
            {
                unitsFieldSpecified = value;
                this.RaisePropertyChanged("UnitsSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public decimal Value
        {
            get
            {
                return valueField;
            }
            set
            {
                valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }

        [XmlIgnore]
        public bool ValueSpecified
        {
            get
            {
                return valueFieldSpecified;
            }
            set
            {
                valueFieldSpecified = value;
                this.RaisePropertyChanged("ValueSpecified");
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
