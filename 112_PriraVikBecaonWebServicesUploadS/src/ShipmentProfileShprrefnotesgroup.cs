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
    public class ShipmentProfileShprrefnotesgroup : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Shprrefnotesgrp[] shprrefnotesgrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("Shpr-ref-notes-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Shprrefnotesgrp[] Shprrefnotesgrp {
            get {
                return this.shprrefnotesgrpField;
            }
            set {
                this.shprrefnotesgrpField = value;
                this.RaisePropertyChanged("Shprrefnotesgrp");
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
