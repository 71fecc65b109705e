using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PriraVik.Becaon.WebServices.UploadScan
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xmlns.priravik.com/masterlist")]
    public class RoutingEnhancement : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string packagerouteidField;
        
        private string packagerouteoriginField;
        
        private string packageroutedestinationField;
        
        private RoutingEnhancementPackagerouteleg packageroutelegField;
        
        private string packagevisaroutenbrField;
        
        private string packagevisaroutedateField;
        
        [System.Xml.Serialization.XmlElementAttribute("package-route-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagerouteid {
            get {
                return this.packagerouteidField;
            }
            set {
                this.packagerouteidField = value;
                this.RaisePropertyChanged("packagerouteid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("package-route-origin", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagerouteorigin {
            get {
                return this.packagerouteoriginField;
            }
            set {
                this.packagerouteoriginField = value;
                this.RaisePropertyChanged("packagerouteorigin");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("package-route-destination", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packageroutedestination {
            get {
                return this.packageroutedestinationField;
            }
            set {
                this.packageroutedestinationField = value;
                this.RaisePropertyChanged("packageroutedestination");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("package-route-leg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RoutingEnhancementPackagerouteleg packagerouteleg {
            get {
                return this.packageroutelegField;
            }
            set {
                this.packageroutelegField = value;
                this.RaisePropertyChanged("packagerouteleg");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("package-visa-route-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagevisaroutenbr {
            get {
                return this.packagevisaroutenbrField;
            }
            set {
                this.packagevisaroutenbrField = value;
                this.RaisePropertyChanged("packagevisaroutenbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("package-visa-route-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagevisaroutedate {
            get {
                return this.packagevisaroutedateField;
            }
            set {
                this.packagevisaroutedateField = value;
                this.RaisePropertyChanged("packagevisaroutedate");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName){
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
