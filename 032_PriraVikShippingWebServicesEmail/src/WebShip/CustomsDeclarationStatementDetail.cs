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
    public class CustomsDeclarationStatementDetail : INotifyPropertyChanged
    {
        private CustomsDeclarationStatementType[] typesField;

        private NaftaLowValueStatementDetail naftaLowValueStatementDetailField;

        [System.Xml.Serialization.XmlElementAttribute("Types", Order = 0)]
        public CustomsDeclarationStatementType[] Types
        {
            get
            {
                return typesField;
            }
            set
            {
                typesField = value;
                this.RaisePropertyChanged("Types");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public NaftaLowValueStatementDetail NaftaLowValueStatementDetail
        {
            get
            {
                return naftaLowValueStatementDetailField;
            }
            set
            {
                naftaLowValueStatementDetailField = value;
                this.RaisePropertyChanged("NaftaLowValueStatementDetail");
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
