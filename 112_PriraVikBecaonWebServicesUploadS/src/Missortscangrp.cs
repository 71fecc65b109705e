namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Missort-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Missortscangrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string destpostalcodeField;
        
        private string employeenumberField;
        
        private MissortscangrpSpecialhandlingcdgrp specialhandlingcdgrpField;
        
        private string trackdateField;
        
        private string trackexceptioncodeField;
        
        private string tracklocationcodeField;
        
        private string trackscantimeField;
        
        private string servicetypeField;
        
        private string ursacodeField;
        
        private string correctedcountrycodeField;
        
        private string missorttypecodeField;
        
        private string badstateField;
        
        private string badcntryField;
        
        private string badpostalcodeField;
        
        private string badcitynmField;
        
        private string consolidationflagField;
        
        private string msrtastralabelformcdField;
        
        private string msrtawbdestcitycdField;
        
        private string msrtawbdestcitynameField;
        
        private string msrtawbdestpostalcdField;
        
        private string msrtawbdeststatecdField;
        
        private string msrtawbdestcountrycdField;
        
        private string msrtcorrectdestpostalcdField;
        
        private string msrtcorrectdeststatecdField;
        
        private string msrtcorrectdestcitycdField;
        
        private MissortscangrpSpecialhandlingcodearray specialhandlingcodearrayField;
        
        [System.Xml.Serialization.XmlElementAttribute("dest-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destpostalcode {
            get {
                return this.destpostalcodeField;
            }
            set {
                this.destpostalcodeField = value;
                this.RaisePropertyChanged("destpostalcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("employee-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeenumber {
            get {
                return this.employeenumberField;
            }
            set {
                this.employeenumberField = value;
                this.RaisePropertyChanged("employeenumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-cd-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MissortscangrpSpecialhandlingcdgrp specialhandlingcdgrp {
            get {
                return this.specialhandlingcdgrpField;
            }
            set {
                this.specialhandlingcdgrpField = value;
                this.RaisePropertyChanged("specialhandlingcdgrp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackdate {
            get {
                return this.trackdateField;
            }
            set {
                this.trackdateField = value;
                this.RaisePropertyChanged("trackdate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-exception-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackexceptioncode {
            get {
                return this.trackexceptioncodeField;
            }
            set {
                this.trackexceptioncodeField = value;
                this.RaisePropertyChanged("trackexceptioncode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracklocationcode {
            get {
                return this.tracklocationcodeField;
            }
            set {
                this.tracklocationcodeField = value;
                this.RaisePropertyChanged("tracklocationcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("track-scan-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackscantime {
            get {
                return this.trackscantimeField;
            }
            set {
                this.trackscantimeField = value;
                this.RaisePropertyChanged("trackscantime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("service-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicetype {
            get {
                return this.servicetypeField;
            }
            set {
                this.servicetypeField = value;
                this.RaisePropertyChanged("servicetype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ursa-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ursacode {
            get {
                return this.ursacodeField;
            }
            set {
                this.ursacodeField = value;
                this.RaisePropertyChanged("ursacode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("corrected-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedcountrycode {
            get {
                return this.correctedcountrycodeField;
            }
            set {
                this.correctedcountrycodeField = value;
                this.RaisePropertyChanged("correctedcountrycode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("missort-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string missorttypecode {
            get {
                return this.missorttypecodeField;
            }
            set {
                this.missorttypecodeField = value;
                this.RaisePropertyChanged("missorttypecode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bad-state", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string badstate {
            get {
                return this.badstateField;
            }
            set {
                this.badstateField = value;
                this.RaisePropertyChanged("badstate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bad-cntry", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string badcntry {
            get {
                return this.badcntryField;
            }
            set {
                this.badcntryField = value;
                this.RaisePropertyChanged("badcntry");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bad-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string badpostalcode {
            get {
                return this.badpostalcodeField;
            }
            set {
                this.badpostalcodeField = value;
                this.RaisePropertyChanged("badpostalcode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("bad-city-nm", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string badcitynm {
            get {
                return this.badcitynmField;
            }
            set {
                this.badcitynmField = value;
                this.RaisePropertyChanged("badcitynm");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("consolidation-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consolidationflag {
            get {
                return this.consolidationflagField;
            }
            set {
                this.consolidationflagField = value;
                this.RaisePropertyChanged("consolidationflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("msrt-astra-label-form-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtastralabelformcd {
            get {
                return this.msrtastralabelformcdField;
            }
            set {
                this.msrtastralabelformcdField = value;
                this.RaisePropertyChanged("msrtastralabelformcd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("msrt-awb-dest-city-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtawbdestcitycd {
            get {
                return this.msrtawbdestcitycdField;
            }
            set {
                this.msrtawbdestcitycdField = value;
                this.RaisePropertyChanged("msrtawbdestcitycd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("msrt-awb-dest-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtawbdestcityname {
            get {
                return this.msrtawbdestcitynameField;
            }
            set {
                this.msrtawbdestcitynameField = value;
                this.RaisePropertyChanged("msrtawbdestcityname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("msrt-awb-dest-postal-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtawbdestpostalcd {
            get {
                return this.msrtawbdestpostalcdField;
            }
            set {
                this.msrtawbdestpostalcdField = value;
                this.RaisePropertyChanged("msrtawbdestpostalcd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("msrt-awb-dest-state-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtawbdeststatecd {
            get {
                return this.msrtawbdeststatecdField;
            }
            set {
                this.msrtawbdeststatecdField = value;
                this.RaisePropertyChanged("msrtawbdeststatecd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("msrt-awb-dest-country-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtawbdestcountrycd {
            get {
                return this.msrtawbdestcountrycdField;
            }
            set {
                this.msrtawbdestcountrycdField = value;
                this.RaisePropertyChanged("msrtawbdestcountrycd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("msrt-correct-dest-postal-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtcorrectdestpostalcd {
            get {
                return this.msrtcorrectdestpostalcdField;
            }
            set {
                this.msrtcorrectdestpostalcdField = value;
                this.RaisePropertyChanged("msrtcorrectdestpostalcd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("msrt-correct-dest-state-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtcorrectdeststatecd {
            get {
                return this.msrtcorrectdeststatecdField;
            }
            set {
                this.msrtcorrectdeststatecdField = value;
                this.RaisePropertyChanged("msrtcorrectdeststatecd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("msrt-correct-dest-city-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msrtcorrectdestcitycd {
            get {
                return this.msrtcorrectdestcitycdField;
            }
            set {
                this.msrtcorrectdestcitycdField = value;
                this.RaisePropertyChanged("msrtcorrectdestcitycd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MissortscangrpSpecialhandlingcodearray specialhandlingcodearray {
            get {
                return this.specialhandlingcodearrayField;
            }
            set {
                this.specialhandlingcodearrayField = value;
                this.RaisePropertyChanged("specialhandlingcodearray");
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
namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class MissortscangrpSpecialhandlingcdgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] specialhandlingcdField;
        
        [System.Xml.Serialization.XmlElementAttribute("Special-handling-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string[] Specialhandlingcd {
            get {
                return this.specialhandlingcdField;
            }
            set {
                this.specialhandlingcdField = value;
                this.RaisePropertyChanged("Specialhandlingcd");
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
    public class MissortscangrpSpecialhandlingcodearray : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] specialhandlingcdField;
        
        [System.Xml.Serialization.XmlElementAttribute("Special-handling-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string[] Specialhandlingcd {
            get {
                return this.specialhandlingcdField;
            }
            set {
                this.specialhandlingcdField = value;
                this.RaisePropertyChanged("Specialhandlingcd");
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
