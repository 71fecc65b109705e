namespace PriraVik.Becaon.WebServices.UploadScan
{
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class CONSEnhancementConsdetailtracegroup : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Consdetailtracegrp[] consdetailtracegrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("Cons-detail-trace-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Consdetailtracegrp[] Consdetailtracegrp {
            get {
                return this.consdetailtracegrpField;
            }
            set {
                this.consdetailtracegrpField = value;
                this.RaisePropertyChanged("Consdetailtracegrp");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class ConsdetailtracegrpConsscangroup : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Consscangrp[] consscangrpField;
        
        [System.Xml.Serialization.XmlElementAttribute("Cons-scan-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Consscangrp[] Consscangrp {
            get {
                return this.consscangrpField;
            }
            set {
                this.consscangrpField = value;
                this.RaisePropertyChanged("Consscangrp");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
