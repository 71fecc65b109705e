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
    public class DateRange : INotifyPropertyChanged
    {
        private System.DateTime beginsField;

        private bool beginsFieldSpecified;

        private System.DateTime endsField;

        private bool endsFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 0)]
        public System.DateTime Begins
        {
            get
            {
                return beginsField;
            }
            set
            {
                beginsField = value;
                this.RaisePropertyChanged("Begins");
            }
        }

        [XmlIgnore]
        public bool BeginsSpecified
        {
            get
            {
                return beginsFieldSpecified;
            }
            set
            {
                beginsFieldSpecified = value;
                this.RaisePropertyChanged("BeginsSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 1)]
        public System.DateTime Ends
        {
            get
            {
                return endsField;
            }
            set
            {
                endsField = value;
                this.RaisePropertyChanged("Ends");
            }
        }

        [XmlIgnore]
        public bool EndsSpecified
        {
            get
            {
                return endsFieldSpecified;
            }
            set
            {
                endsFieldSpecified = value;
                this.RaisePropertyChanged("EndsSpecified");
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
