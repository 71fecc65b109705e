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
    public class DestinationControlDetail : INotifyPropertyChanged
    {
        private DestinationControlStatementType[] statementTypesField;

        private string destinationCountriesField;

        private string endUserField;

        [System.Xml.Serialization.XmlElementAttribute("StatementTypes", Order = 0)]
        public DestinationControlStatementType[] StatementTypes
        {
            get
            {
                return statementTypesField;
            }
            set
            {
                statementTypesField = value;
                this.RaisePropertyChanged("StatementTypes");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public string DestinationCountries
        {
            get
            {
                return destinationCountriesField;
            }
            set
            {
                destinationCountriesField = value;
                this.RaisePropertyChanged("DestinationCountries");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string EndUser
        {
            get
            {
                return endUserField;
            }
            set
            {
                endUserField = value;
                this.RaisePropertyChanged("EndUser");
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
