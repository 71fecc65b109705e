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
    public class ExportDetail : INotifyPropertyChanged
    {
        private B13AFilingOptionType b13AFilingOptionField;

        private bool b13AFilingOptionFieldSpecified;

        private string exportComplianceStatementField;

        private string permitNumberField;

        private DestinationControlDetail destinationControlDetailField;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public B13AFilingOptionType B13AFilingOption
        {
            get
            {
                return b13AFilingOptionField;
            }
            set
            {
                b13AFilingOptionField = value;
                this.RaisePropertyChanged("B13AFilingOption");
            }
        }

        [XmlIgnore]
        public bool B13AFilingOptionSpecified
        {
            get
            {
                return b13AFilingOptionFieldSpecified;
            }
            set
            {
                b13AFilingOptionFieldSpecified = value;
                this.RaisePropertyChanged("B13AFilingOptionSpecified");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string ExportComplianceStatement
        {
            get
            {
                return exportComplianceStatementField;
            }
            set
            {
                exportComplianceStatementField = value;
                this.RaisePropertyChanged("ExportComplianceStatement");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string PermitNumber
        {
            get
            {
                return permitNumberField;
            }
            set
            {
                permitNumberField = value;
                this.RaisePropertyChanged("PermitNumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public DestinationControlDetail DestinationControlDetail
        {
            get
            {
                return destinationControlDetailField;
            }
            set
            {
                destinationControlDetailField = value;
                this.RaisePropertyChanged("DestinationControlDetail");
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
