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
    public class CustomerImageUsage : INotifyPropertyChanged
    {
        private CustomerImageUsageType typeField;

        private bool typeFieldSpecified;

        private ImageId idField;

        private bool idFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public CustomerImageUsageType Type
        {
            get
            {
                return typeField;
            }
            set
            {
                typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }

        [XmlIgnore]
        public bool TypeSpecified
        {
            get
            {
                return typeFieldSpecified;
            }
            set
            {
                typeFieldSpecified = value;
                this.RaisePropertyChanged("TypeSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public ImageId Id
        {
            get
            {
                return idField;
            }
            set
            {
                idField = value;
                this.RaisePropertyChanged("Id");
            }
        }

        [XmlIgnore]
        public bool IdSpecified
        {
            get
            {
                return idFieldSpecified;
            }
            set
            {
                idFieldSpecified = value;
                this.RaisePropertyChanged("IdSpecified");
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
