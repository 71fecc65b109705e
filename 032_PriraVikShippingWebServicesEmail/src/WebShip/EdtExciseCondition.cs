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
    public class EdtExciseCondition : INotifyPropertyChanged
    {
        private string categoryField;

        private string valueField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public string Category
        {
            get
            {
                return categoryField;
            }
            set
            {
                categoryField = value;
                this.RaisePropertyChanged("Category");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string Value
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
