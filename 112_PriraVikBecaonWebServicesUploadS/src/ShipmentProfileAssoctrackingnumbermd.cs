using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PriraVik.Becaon.WebServices.UploadScan
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class ShipmentProfileAssoctrackingnumbermd : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Assoctrackingnumbergrp[] assoctrackingnumbergrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("Assoc-tracking-number-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Assoctrackingnumbergrp[] Assoctrackingnumbergrp {
            get {
                return this.assoctrackingnumbergrpField;
            }
            set {
                this.assoctrackingnumbergrpField = value;
                this.RaisePropertyChanged("Assoctrackingnumbergrp");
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
