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
    public class NaftaLowValueStatementDetail : INotifyPropertyChanged
    {
        private CustomsRoleType roleField;

        private bool roleFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public CustomsRoleType Role
        {
            get
            {
                return roleField;
            }
            set
            {
                roleField = value;
                this.RaisePropertyChanged("Role");
            }
        }

        [XmlIgnore]
        public bool RoleSpecified
        {
            get
            {
                return roleFieldSpecified;
            }
            set
            {
                roleFieldSpecified = value;
                this.RaisePropertyChanged("RoleSpecified");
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
