namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Derived-track-loc-info-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Derivedtracklocinfogrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string tracklociatacdField;
        
        private string gmtoffsetField;
        
        private string prodtestindField;
        
        private string eventtimezoneField;
        
        private string adminloccodeField;
        
        private string haladdressField;
        
        private string currentloctypeField;
        
        private string trackcityzipcodeField;
        
        private string trackstatecodeField;
        
        private string trackcountrycodeField;
        
        private string trackcitynameField;
        
        private string locationsubtypecdField;
        
        private string daylightsavingstimeflgField;
        
        private string famisflgField;
        
        private string districtlocationcodeField;
        
        private string regionlocationcodeField;
        
        private string radarmasterscanninglocationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-loc-iata-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracklociatacd {
            get {
                return this.tracklociatacdField;
            }
            set {
                this.tracklociatacdField = value;
                this.RaisePropertyChanged("tracklociatacd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("gmt-offset", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gmtoffset {
            get {
                return this.gmtoffsetField;
            }
            set {
                this.gmtoffsetField = value;
                this.RaisePropertyChanged("gmtoffset");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prod-test-ind", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prodtestind {
            get {
                return this.prodtestindField;
            }
            set {
                this.prodtestindField = value;
                this.RaisePropertyChanged("prodtestind");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("event-time-zone", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventtimezone {
            get {
                return this.eventtimezoneField;
            }
            set {
                this.eventtimezoneField = value;
                this.RaisePropertyChanged("eventtimezone");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("admin-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string adminloccode {
            get {
                return this.adminloccodeField;
            }
            set {
                this.adminloccodeField = value;
                this.RaisePropertyChanged("adminloccode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hal-address", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string haladdress {
            get {
                return this.haladdressField;
            }
            set {
                this.haladdressField = value;
                this.RaisePropertyChanged("haladdress");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("current-loc-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string currentloctype {
            get {
                return this.currentloctypeField;
            }
            set {
                this.currentloctypeField = value;
                this.RaisePropertyChanged("currentloctype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-city-zip-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackcityzipcode {
            get {
                return this.trackcityzipcodeField;
            }
            set {
                this.trackcityzipcodeField = value;
                this.RaisePropertyChanged("trackcityzipcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackstatecode {
            get {
                return this.trackstatecodeField;
            }
            set {
                this.trackstatecodeField = value;
                this.RaisePropertyChanged("trackstatecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackcountrycode {
            get {
                return this.trackcountrycodeField;
            }
            set {
                this.trackcountrycodeField = value;
                this.RaisePropertyChanged("trackcountrycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackcityname {
            get {
                return this.trackcitynameField;
            }
            set {
                this.trackcitynameField = value;
                this.RaisePropertyChanged("trackcityname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("location-sub-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string locationsubtypecd {
            get {
                return this.locationsubtypecdField;
            }
            set {
                this.locationsubtypecdField = value;
                this.RaisePropertyChanged("locationsubtypecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("daylight-savings-time-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string daylightsavingstimeflg {
            get {
                return this.daylightsavingstimeflgField;
            }
            set {
                this.daylightsavingstimeflgField = value;
                this.RaisePropertyChanged("daylightsavingstimeflg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("famis-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string famisflg {
            get {
                return this.famisflgField;
            }
            set {
                this.famisflgField = value;
                this.RaisePropertyChanged("famisflg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("district-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string districtlocationcode {
            get {
                return this.districtlocationcodeField;
            }
            set {
                this.districtlocationcodeField = value;
                this.RaisePropertyChanged("districtlocationcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("region-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string regionlocationcode {
            get {
                return this.regionlocationcodeField;
            }
            set {
                this.regionlocationcodeField = value;
                this.RaisePropertyChanged("regionlocationcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("radar-master-scanning-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string radarmasterscanninglocation {
            get {
                return this.radarmasterscanninglocationField;
            }
            set {
                this.radarmasterscanninglocationField = value;
                this.RaisePropertyChanged("radarmasterscanninglocation");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ULD-position-detail-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class ULDpositiondetailgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string uldpositioncodeField;
        
        private string uldweightField;
        
        private string uldremarkField;
        
        private string uldloadtypeField;
        
        private string uldcubecodeField;
        
        private string uldidField;
        
        private string uldconditioncodeField;
        
        private string uldfacilitycodeField;
        
        private string ulddestinationcodeField;
        
        private string uldupdatetimestampField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-position-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uldpositioncode {
            get {
                return this.uldpositioncodeField;
            }
            set {
                this.uldpositioncodeField = value;
                this.RaisePropertyChanged("uldpositioncode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uldweight {
            get {
                return this.uldweightField;
            }
            set {
                this.uldweightField = value;
                this.RaisePropertyChanged("uldweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-remark", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uldremark {
            get {
                return this.uldremarkField;
            }
            set {
                this.uldremarkField = value;
                this.RaisePropertyChanged("uldremark");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-load-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uldloadtype {
            get {
                return this.uldloadtypeField;
            }
            set {
                this.uldloadtypeField = value;
                this.RaisePropertyChanged("uldloadtype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-cube-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uldcubecode {
            get {
                return this.uldcubecodeField;
            }
            set {
                this.uldcubecodeField = value;
                this.RaisePropertyChanged("uldcubecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uldid {
            get {
                return this.uldidField;
            }
            set {
                this.uldidField = value;
                this.RaisePropertyChanged("uldid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-condition-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uldconditioncode {
            get {
                return this.uldconditioncodeField;
            }
            set {
                this.uldconditioncodeField = value;
                this.RaisePropertyChanged("uldconditioncode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-facility-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uldfacilitycode {
            get {
                return this.uldfacilitycodeField;
            }
            set {
                this.uldfacilitycodeField = value;
                this.RaisePropertyChanged("uldfacilitycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-destination-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ulddestinationcode {
            get {
                return this.ulddestinationcodeField;
            }
            set {
                this.ulddestinationcodeField = value;
                this.RaisePropertyChanged("ulddestinationcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-update-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uldupdatetimestamp {
            get {
                return this.uldupdatetimestampField;
            }
            set {
                this.uldupdatetimestampField = value;
                this.RaisePropertyChanged("uldupdatetimestamp");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="USPS-window-def-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class USPSwindowdefgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string tenderwindowbeforetimeField;
        
        private string tenderwindowaftertimeField;
        
        private string tenderwindowbeforetimecdField;
        
        private string tenderwindowaftertimecdField;
        
        private string deliverywindowdaystarttimeField;
        
        private string deliverywindowdayendtimeField;
        
        private string deliverywindownightstarttimeField;
        
        private string deliverywindownightendtimeField;
        
        private string daylocationField;
        
        private string daysortpointField;
        
        private string nightlocationField;
        
        private string nightsortpointField;
        
        private string deliverydayopencodeField;
        
        private string deliverydayclosecodeField;
        
        private string deliverynightopencodeField;
        
        private string deliverynightclosecodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tender-window-before-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tenderwindowbeforetime {
            get {
                return this.tenderwindowbeforetimeField;
            }
            set {
                this.tenderwindowbeforetimeField = value;
                this.RaisePropertyChanged("tenderwindowbeforetime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tender-window-after-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tenderwindowaftertime {
            get {
                return this.tenderwindowaftertimeField;
            }
            set {
                this.tenderwindowaftertimeField = value;
                this.RaisePropertyChanged("tenderwindowaftertime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tender-window-before-time-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tenderwindowbeforetimecd {
            get {
                return this.tenderwindowbeforetimecdField;
            }
            set {
                this.tenderwindowbeforetimecdField = value;
                this.RaisePropertyChanged("tenderwindowbeforetimecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tender-window-after-time-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tenderwindowaftertimecd {
            get {
                return this.tenderwindowaftertimecdField;
            }
            set {
                this.tenderwindowaftertimecdField = value;
                this.RaisePropertyChanged("tenderwindowaftertimecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-window-day-start-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverywindowdaystarttime {
            get {
                return this.deliverywindowdaystarttimeField;
            }
            set {
                this.deliverywindowdaystarttimeField = value;
                this.RaisePropertyChanged("deliverywindowdaystarttime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-window-day-end-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverywindowdayendtime {
            get {
                return this.deliverywindowdayendtimeField;
            }
            set {
                this.deliverywindowdayendtimeField = value;
                this.RaisePropertyChanged("deliverywindowdayendtime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-window-night-start-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverywindownightstarttime {
            get {
                return this.deliverywindownightstarttimeField;
            }
            set {
                this.deliverywindownightstarttimeField = value;
                this.RaisePropertyChanged("deliverywindownightstarttime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-window-night-end-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverywindownightendtime {
            get {
                return this.deliverywindownightendtimeField;
            }
            set {
                this.deliverywindownightendtimeField = value;
                this.RaisePropertyChanged("deliverywindownightendtime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("day-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string daylocation {
            get {
                return this.daylocationField;
            }
            set {
                this.daylocationField = value;
                this.RaisePropertyChanged("daylocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("day-sort-point", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string daysortpoint {
            get {
                return this.daysortpointField;
            }
            set {
                this.daysortpointField = value;
                this.RaisePropertyChanged("daysortpoint");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("night-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nightlocation {
            get {
                return this.nightlocationField;
            }
            set {
                this.nightlocationField = value;
                this.RaisePropertyChanged("nightlocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("night-sort-point", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nightsortpoint {
            get {
                return this.nightsortpointField;
            }
            set {
                this.nightsortpointField = value;
                this.RaisePropertyChanged("nightsortpoint");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-day-open-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverydayopencode {
            get {
                return this.deliverydayopencodeField;
            }
            set {
                this.deliverydayopencodeField = value;
                this.RaisePropertyChanged("deliverydayopencode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-day-close-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverydayclosecode {
            get {
                return this.deliverydayclosecodeField;
            }
            set {
                this.deliverydayclosecodeField = value;
                this.RaisePropertyChanged("deliverydayclosecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-night-open-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverynightopencode {
            get {
                return this.deliverynightopencodeField;
            }
            set {
                this.deliverynightopencodeField = value;
                this.RaisePropertyChanged("deliverynightopencode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-night-close-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverynightclosecode {
            get {
                return this.deliverynightclosecodeField;
            }
            set {
                this.deliverynightclosecodeField = value;
                this.RaisePropertyChanged("deliverynightclosecode");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Delivery-plan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Deliveryplangrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string enhancementdeletionflagField;
        
        private string estavailfordelvdtField;
        
        private string spssflagField;
        
        private string reattempttmstpField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("enhancement-deletion-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string enhancementdeletionflag {
            get {
                return this.enhancementdeletionflagField;
            }
            set {
                this.enhancementdeletionflagField = value;
                this.RaisePropertyChanged("enhancementdeletionflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("est-avail-for-delv-dt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string estavailfordelvdt {
            get {
                return this.estavailfordelvdtField;
            }
            set {
                this.estavailfordelvdtField = value;
                this.RaisePropertyChanged("estavailfordelvdt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("spss-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string spssflag {
            get {
                return this.spssflagField;
            }
            set {
                this.spssflagField = value;
                this.RaisePropertyChanged("spssflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("reattempt-tmstp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reattempttmstp {
            get {
                return this.reattempttmstpField;
            }
            set {
                this.reattempttmstpField = value;
                this.RaisePropertyChanged("reattempttmstp");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Meter-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Metergrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string deviceidField;
        
        private string devicetypeField;
        
        private string softwareversionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("device-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deviceid {
            get {
                return this.deviceidField;
            }
            set {
                this.deviceidField = value;
                this.RaisePropertyChanged("deviceid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("device-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string devicetype {
            get {
                return this.devicetypeField;
            }
            set {
                this.devicetypeField = value;
                this.RaisePropertyChanged("devicetype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("software-version", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string softwareversion {
            get {
                return this.softwareversionField;
            }
            set {
                this.softwareversionField = value;
                this.RaisePropertyChanged("softwareversion");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Pickup-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Pickupgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string commitmentcodeField;
        
        private string destpostalcodeField;
        
        private string employeenumberField;
        
        private PickupgrpSpecialhandlingcdgrp specialhandlingcdgrpField;
        
        private string pickuproutenumberField;
        
        private string trackdateField;
        
        private string trackexceptioncodeField;
        
        private string tracklocationcodeField;
        
        private string trackscantimeField;
        
        private string ursacodeField;
        
        private string astralblprntdflgField;
        
        private string paymenttypeField;
        
        private string destcountrycodeField;
        
        private string trackgmtpostdateField;
        
        private string consolidationflagField;
        
        private string cosmosdspchnbrField;
        
        private string interlinecodeField;
        
        private string pickupstoptypeField;
        
        private string packagingtypeField;
        
        private string baseservicecdField;
        
        private PickupgrpSpecialhandlingcodearray specialhandlingcodearrayField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("commitment-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commitmentcode {
            get {
                return this.commitmentcodeField;
            }
            set {
                this.commitmentcodeField = value;
                this.RaisePropertyChanged("commitmentcode");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("special-handling-cd-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PickupgrpSpecialhandlingcdgrp specialhandlingcdgrp {
            get {
                return this.specialhandlingcdgrpField;
            }
            set {
                this.specialhandlingcdgrpField = value;
                this.RaisePropertyChanged("specialhandlingcdgrp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup-route-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pickuproutenumber {
            get {
                return this.pickuproutenumberField;
            }
            set {
                this.pickuproutenumberField = value;
                this.RaisePropertyChanged("pickuproutenumber");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("astra-lbl-prntd-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string astralblprntdflg {
            get {
                return this.astralblprntdflgField;
            }
            set {
                this.astralblprntdflgField = value;
                this.RaisePropertyChanged("astralblprntdflg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymenttype {
            get {
                return this.paymenttypeField;
            }
            set {
                this.paymenttypeField = value;
                this.RaisePropertyChanged("paymenttype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dest-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destcountrycode {
            get {
                return this.destcountrycodeField;
            }
            set {
                this.destcountrycodeField = value;
                this.RaisePropertyChanged("destcountrycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-gmt-post-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackgmtpostdate {
            get {
                return this.trackgmtpostdateField;
            }
            set {
                this.trackgmtpostdateField = value;
                this.RaisePropertyChanged("trackgmtpostdate");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cosmos-dspch-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cosmosdspchnbr {
            get {
                return this.cosmosdspchnbrField;
            }
            set {
                this.cosmosdspchnbrField = value;
                this.RaisePropertyChanged("cosmosdspchnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("interline-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string interlinecode {
            get {
                return this.interlinecodeField;
            }
            set {
                this.interlinecodeField = value;
                this.RaisePropertyChanged("interlinecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pickup-stop-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pickupstoptype {
            get {
                return this.pickupstoptypeField;
            }
            set {
                this.pickupstoptypeField = value;
                this.RaisePropertyChanged("pickupstoptype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("packaging-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagingtype {
            get {
                return this.packagingtypeField;
            }
            set {
                this.packagingtypeField = value;
                this.RaisePropertyChanged("packagingtype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("base-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string baseservicecd {
            get {
                return this.baseservicecdField;
            }
            set {
                this.baseservicecdField = value;
                this.RaisePropertyChanged("baseservicecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PickupgrpSpecialhandlingcodearray specialhandlingcodearray {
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
