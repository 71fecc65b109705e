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
    public class ShipmentProfileReturnreasongroup : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Returnreasongrp[] returnreasongrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("Return-reason-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Returnreasongrp[] Returnreasongrp {
            get {
                return this.returnreasongrpField;
            }
            set {
                this.returnreasongrpField = value;
                this.RaisePropertyChanged("Returnreasongrp");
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
