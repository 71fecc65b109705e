namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Common_Route-leg", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Common_Routeleg : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string routelegsequencenbrField;
        
        private string routelegdeparturelocationField;
        
        private string routelegdeparturesortlocationField;
        
        private string routelegdepartureiatacdField;
        
        private string routelegdeparturegateField;
        
        private string routelegdeparturecountrycodeField;
        
        private string routelegplanneddeparturedateField;
        
        private string routelegplanneddeparturetimeField;
        
        private string routelegscheduleddeparturetimestampField;
        
        private string routelegestimateddeparturetimestampField;
        
        private string routelegactualdeparturetimestampField;
        
        private string routelegscheduledwheelsuptimestampField;
        
        private string routelegestimatedwheelsuptimestampField;
        
        private string routelegactualwheelsuptimestampField;
        
        private string routelegarrivallocationField;
        
        private string routelegarrivalsortlocationField;
        
        private string routelegarrivaliatacdField;
        
        private string routelegarrivalgateField;
        
        private string routelegarrivalcountrycodeField;
        
        private string routelegplannedarrivaldateField;
        
        private string routelegplannedarrivaltimeField;
        
        private string routelegscheduledongroundtimestampField;
        
        private string routelegestimatedongroundtimestampField;
        
        private string routelegactualongroundtimestampField;
        
        private string routelegscheduledblockedintimestampField;
        
        private string routelegestimatedblockedintimestampField;
        
        private string routelegactualblockedintimestampField;
        
        private string routelegconveyanceIDField;
        
        private string routelegregistrationnumberField;
        
        private string routelegequipmenttypecdField;
        
        private string routelegequipmentmakemodelField;
        
        private string routelegairlinecodeField;
        
        private string routelegflightnumberField;

        private string routelegflightdateField;

        private string routeleginternationalflagField;

        private string visarouteidField;

        private string visarouteiddateField;
        
        private string routelegfdrstatusField;
        
        private string routelegfdrlastupdatetimestampField;
        
        private string routelegfdrhintsField;
        
        private string estimatedinzulutimestampField;

        private string estimatedoutzulutimestampField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-sequence-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegsequencenbr {
            get {
                return this.routelegsequencenbrField;
            }
            set {
                this.routelegsequencenbrField = value;
                this.RaisePropertyChanged("routelegsequencenbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-departure-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegdeparturelocation {
            get {
                return this.routelegdeparturelocationField;
            }
            set {
                this.routelegdeparturelocationField = value;
                this.RaisePropertyChanged("routelegdeparturelocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-departure-sort-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegdeparturesortlocation {
            get {
                return this.routelegdeparturesortlocationField;
            }
            set {
                this.routelegdeparturesortlocationField = value;
                this.RaisePropertyChanged("routelegdeparturesortlocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-departure-iata-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegdepartureiatacd {
            get {
                return this.routelegdepartureiatacdField;
            }
            set {
                this.routelegdepartureiatacdField = value;
                this.RaisePropertyChanged("routelegdepartureiatacd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-departure-gate", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegdeparturegate {
            get {
                return this.routelegdeparturegateField;
            }
            set {
                this.routelegdeparturegateField = value;
                this.RaisePropertyChanged("routelegdeparturegate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-departure-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegdeparturecountrycode {
            get {
                return this.routelegdeparturecountrycodeField;
            }
            set {
                this.routelegdeparturecountrycodeField = value;
                this.RaisePropertyChanged("routelegdeparturecountrycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-planned-departure-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegplanneddeparturedate {
            get {
                return this.routelegplanneddeparturedateField;
            }
            set {
                this.routelegplanneddeparturedateField = value;
                this.RaisePropertyChanged("routelegplanneddeparturedate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-planned-departure-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegplanneddeparturetime {
            get {
                return this.routelegplanneddeparturetimeField;
            }
            set {
                this.routelegplanneddeparturetimeField = value;
                this.RaisePropertyChanged("routelegplanneddeparturetime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-scheduled-departure-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegscheduleddeparturetimestamp {
            get {
                return this.routelegscheduleddeparturetimestampField;
            }
            set {
                this.routelegscheduleddeparturetimestampField = value;
                this.RaisePropertyChanged("routelegscheduleddeparturetimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-estimated-departure-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegestimateddeparturetimestamp {
            get {
                return this.routelegestimateddeparturetimestampField;
            }
            set {
                this.routelegestimateddeparturetimestampField = value;
                this.RaisePropertyChanged("routelegestimateddeparturetimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-actual-departure-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegactualdeparturetimestamp {
            get {
                return this.routelegactualdeparturetimestampField;
            }
            set {
                this.routelegactualdeparturetimestampField = value;
                this.RaisePropertyChanged("routelegactualdeparturetimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-scheduled-wheels-up-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegscheduledwheelsuptimestamp {
            get {
                return this.routelegscheduledwheelsuptimestampField;
            }
            set {
                this.routelegscheduledwheelsuptimestampField = value;
                this.RaisePropertyChanged("routelegscheduledwheelsuptimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-estimated-wheels-up-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegestimatedwheelsuptimestamp {
            get {
                return this.routelegestimatedwheelsuptimestampField;
            }
            set {
                this.routelegestimatedwheelsuptimestampField = value;
                this.RaisePropertyChanged("routelegestimatedwheelsuptimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-actual-wheels-up-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegactualwheelsuptimestamp {
            get {
                return this.routelegactualwheelsuptimestampField;
            }
            set {
                this.routelegactualwheelsuptimestampField = value;
                this.RaisePropertyChanged("routelegactualwheelsuptimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-arrival-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegarrivallocation {
            get {
                return this.routelegarrivallocationField;
            }
            set {
                this.routelegarrivallocationField = value;
                this.RaisePropertyChanged("routelegarrivallocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-arrival-sort-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegarrivalsortlocation {
            get {
                return this.routelegarrivalsortlocationField;
            }
            set {
                this.routelegarrivalsortlocationField = value;
                this.RaisePropertyChanged("routelegarrivalsortlocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-arrival-iata-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegarrivaliatacd {
            get {
                return this.routelegarrivaliatacdField;
            }
            set {
                this.routelegarrivaliatacdField = value;
                this.RaisePropertyChanged("routelegarrivaliatacd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-arrival-gate", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegarrivalgate {
            get {
                return this.routelegarrivalgateField;
            }
            set {
                this.routelegarrivalgateField = value;
                this.RaisePropertyChanged("routelegarrivalgate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-arrival-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegarrivalcountrycode {
            get {
                return this.routelegarrivalcountrycodeField;
            }
            set {
                this.routelegarrivalcountrycodeField = value;
                this.RaisePropertyChanged("routelegarrivalcountrycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-planned-arrival-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegplannedarrivaldate {
            get {
                return this.routelegplannedarrivaldateField;
            }
            set {
                this.routelegplannedarrivaldateField = value;
                this.RaisePropertyChanged("routelegplannedarrivaldate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-planned-arrival-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegplannedarrivaltime {
            get {
                return this.routelegplannedarrivaltimeField;
            }
            set {
                this.routelegplannedarrivaltimeField = value;
                this.RaisePropertyChanged("routelegplannedarrivaltime");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-scheduled-on-ground-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegscheduledongroundtimestamp {
            get {
                return this.routelegscheduledongroundtimestampField;
            }
            set {
                this.routelegscheduledongroundtimestampField = value;
                this.RaisePropertyChanged("routelegscheduledongroundtimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-estimated-on-ground-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegestimatedongroundtimestamp {
            get {
                return this.routelegestimatedongroundtimestampField;
            }
            set {
                this.routelegestimatedongroundtimestampField = value;
                this.RaisePropertyChanged("routelegestimatedongroundtimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-actual-on-ground-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegactualongroundtimestamp {
            get {
                return this.routelegactualongroundtimestampField;
            }
            set {
                this.routelegactualongroundtimestampField = value;
                this.RaisePropertyChanged("routelegactualongroundtimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-scheduled-blocked-in-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegscheduledblockedintimestamp {
            get {
                return this.routelegscheduledblockedintimestampField;
            }
            set {
                this.routelegscheduledblockedintimestampField = value;
                this.RaisePropertyChanged("routelegscheduledblockedintimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-estimated-blocked-in-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegestimatedblockedintimestamp {
            get {
                return this.routelegestimatedblockedintimestampField;
            }
            set {
                this.routelegestimatedblockedintimestampField = value;
                this.RaisePropertyChanged("routelegestimatedblockedintimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-actual-blocked-in-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegactualblockedintimestamp {
            get {
                return this.routelegactualblockedintimestampField;
            }
            set {
                this.routelegactualblockedintimestampField = value;
                this.RaisePropertyChanged("routelegactualblockedintimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-conveyance-ID", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegconveyanceID {
            get {
                return this.routelegconveyanceIDField;
            }
            set {
                this.routelegconveyanceIDField = value;
                this.RaisePropertyChanged("routelegconveyanceID");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-registration-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegregistrationnumber {
            get {
                return this.routelegregistrationnumberField;
            }
            set {
                this.routelegregistrationnumberField = value;
                this.RaisePropertyChanged("routelegregistrationnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-equipment-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegequipmenttypecd {
            get {
                return this.routelegequipmenttypecdField;
            }
            set {
                this.routelegequipmenttypecdField = value;
                this.RaisePropertyChanged("routelegequipmenttypecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-equipment-make-model", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegequipmentmakemodel {
            get {
                return this.routelegequipmentmakemodelField;
            }
            set {
                this.routelegequipmentmakemodelField = value;
                this.RaisePropertyChanged("routelegequipmentmakemodel");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-airline-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegairlinecode {
            get {
                return this.routelegairlinecodeField;
            }
            set {
                this.routelegairlinecodeField = value;
                this.RaisePropertyChanged("routelegairlinecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-flight-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegflightnumber {
            get {
                return this.routelegflightnumberField;
            }
            set {
                this.routelegflightnumberField = value;
                this.RaisePropertyChanged("routelegflightnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-flight-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegflightdate {
            get {
                return this.routelegflightdateField;
            }
            set {
                this.routelegflightdateField = value;
                this.RaisePropertyChanged("routelegflightdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-international-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routeleginternationalflag {
            get {
                return this.routeleginternationalflagField;
            }
            set {
                this.routeleginternationalflagField = value;
                this.RaisePropertyChanged("routeleginternationalflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("visa-route-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string visarouteid {
            get {
                return this.visarouteidField;
            }
            set {
                this.visarouteidField = value;
                this.RaisePropertyChanged("visarouteid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("visa-route-id-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string visarouteiddate {
            get {
                return this.visarouteiddateField;
            }
            set {
                this.visarouteiddateField = value;
                this.RaisePropertyChanged("visarouteiddate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-fdr-status", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegfdrstatus {
            get {
                return this.routelegfdrstatusField;
            }
            set {
                this.routelegfdrstatusField = value;
                this.RaisePropertyChanged("routelegfdrstatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-fdr-last-update-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegfdrlastupdatetimestamp {
            get {
                return this.routelegfdrlastupdatetimestampField;
            }
            set {
                this.routelegfdrlastupdatetimestampField = value;
                this.RaisePropertyChanged("routelegfdrlastupdatetimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-fdr-hints", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegfdrhints {
            get {
                return this.routelegfdrhintsField;
            }
            set {
                this.routelegfdrhintsField = value;
                this.RaisePropertyChanged("routelegfdrhints");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("estimated-in-zulu-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string estimatedinzulutimestamp {
            get {
                return this.estimatedinzulutimestampField;
            }
            set {
                this.estimatedinzulutimestampField = value;
                this.RaisePropertyChanged("estimatedinzulutimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("estimated-out-zulu-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string estimatedoutzulutimestamp {
            get {
                return this.estimatedoutzulutimestampField;
            }
            set {
                this.estimatedoutzulutimestampField = value;
                this.RaisePropertyChanged("estimatedoutzulutimestamp");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Service-disaster-desc-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class Servicedisasterdescgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private ServicedisasterdescgrpServicedisasterdescmd servicedisasterdescmdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-disaster-desc-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ServicedisasterdescgrpServicedisasterdescmd servicedisasterdescmd {
            get {
                return this.servicedisasterdescmdField;
            }
            set {
                this.servicedisasterdescmdField = value;
                this.RaisePropertyChanged("servicedisasterdescmd");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class ServicedisasterdescgrpServicedisasterdescmd : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] servicedisasterdescField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Service-disaster-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string[] Servicedisasterdesc {
            get {
                return this.servicedisasterdescField;
            }
            set {
                this.servicedisasterdescField = value;
                this.RaisePropertyChanged("Servicedisasterdesc");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Disrupted-Product-Grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class DisruptedProductGrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private DisruptedProductGrpDisruptedproductcodemd disruptedproductcodemdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("disrupted-product-code-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DisruptedProductGrpDisruptedproductcodemd disruptedproductcodemd {
            get {
                return this.disruptedproductcodemdField;
            }
            set {
                this.disruptedproductcodemdField = value;
                this.RaisePropertyChanged("disruptedproductcodemd");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class DisruptedProductGrpDisruptedproductcodemd : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] disruptedProductCodeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Disrupted-Product-Code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string[] DisruptedProductCode {
            get {
                return this.disruptedProductCodeField;
            }
            set {
                this.disruptedProductCodeField = value;
                this.RaisePropertyChanged("DisruptedProductCode");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Service-Delay-Fields-Grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public partial class ServiceDelayFieldsGrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string updatedeleteflagField;
        
        private DisruptedProductGrp disruptedproductgrpmdField;
        
        private Servicedisasterdescgrp servicedisasterdescgrpmdField;
        
        private string servicedisastercurrentnbrField;
        
        private string servicedisasterpreviousnbrField;
        
        private string servicedelaytypecdField;
        
        private string servicedelaydateField;
        
        private string servicedelaylengthField;
        
        private string servicedelaylocationcodeField;
        
        private string servicedelaylevelcdField;
        
        private string servicedelaymovementtypecdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("update-delete-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string updatedeleteflag {
            get {
                return this.updatedeleteflagField;
            }
            set {
                this.updatedeleteflagField = value;
                this.RaisePropertyChanged("updatedeleteflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("disrupted-product-grp-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DisruptedProductGrp disruptedproductgrpmd {
            get {
                return this.disruptedproductgrpmdField;
            }
            set {
                this.disruptedproductgrpmdField = value;
                this.RaisePropertyChanged("disruptedproductgrpmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-disaster-desc-grp-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Servicedisasterdescgrp servicedisasterdescgrpmd {
            get {
                return this.servicedisasterdescgrpmdField;
            }
            set {
                this.servicedisasterdescgrpmdField = value;
                this.RaisePropertyChanged("servicedisasterdescgrpmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-disaster-current-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedisastercurrentnbr {
            get {
                return this.servicedisastercurrentnbrField;
            }
            set {
                this.servicedisastercurrentnbrField = value;
                this.RaisePropertyChanged("servicedisastercurrentnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-disaster-previous-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedisasterpreviousnbr {
            get {
                return this.servicedisasterpreviousnbrField;
            }
            set {
                this.servicedisasterpreviousnbrField = value;
                this.RaisePropertyChanged("servicedisasterpreviousnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaytypecd {
            get {
                return this.servicedelaytypecdField;
            }
            set {
                this.servicedelaytypecdField = value;
                this.RaisePropertyChanged("servicedelaytypecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaydate {
            get {
                return this.servicedelaydateField;
            }
            set {
                this.servicedelaydateField = value;
                this.RaisePropertyChanged("servicedelaydate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-length", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaylength {
            get {
                return this.servicedelaylengthField;
            }
            set {
                this.servicedelaylengthField = value;
                this.RaisePropertyChanged("servicedelaylength");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaylocationcode {
            get {
                return this.servicedelaylocationcodeField;
            }
            set {
                this.servicedelaylocationcodeField = value;
                this.RaisePropertyChanged("servicedelaylocationcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-level-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaylevelcd {
            get {
                return this.servicedelaylevelcdField;
            }
            set {
                this.servicedelaylevelcdField = value;
                this.RaisePropertyChanged("servicedelaylevelcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-movement-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaymovementtypecd {
            get {
                return this.servicedelaymovementtypecdField;
            }
            set {
                this.servicedelaymovementtypecdField = value;
                this.RaisePropertyChanged("servicedelaymovementtypecd");
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
