namespace PriraVik.Becaon.WebServices.UploadScan { 
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Rex-scan-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Rexscangrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string correctedweightsourcecdField;
        
        private string dimweightsourcecdField;
        
        private string dimensionsourcecdField;
        
        private string correctedweightuomField;
        
        private string destpostalcodeField;
        
        private string employeenumberField;
        
        private RexscangrpSpecialhandlingcdgrp specialhandlingcdgrpField;
        
        private string holdatlocationpostalcodeField;
        
        private string recipientaddressdescField;
        
        private string recipientnameField;
        
        private string trackdateField;
        
        private string tracklocationcodeField;
        
        private string trackscantimeField;
        
        private string servicetypeField;
        
        private string ursacodeField;
        
        private string astralblprntdflgField;
        
        private string paymenttypeField;
        
        private string customeraccountnumberField;
        
        private string correctedaddressField;
        
        private string correctedcountrycodeField;
        
        private string correctedweightField;
        
        private string dimweightField;
        
        private string recipientcitynameField;
        
        private string recipientcountrycodeField;
        
        private string recipientpostalcodeField;
        
        private string tracksourcecdField;
        
        private string correctedshipdateField;
        
        private string dutyfreightflagField;
        
        private string rexdeliveryField;
        
        private string dimensionpkglengthField;
        
        private string dimensionpkgwidthField;
        
        private string dimensionpkgheightField;
        
        private string destinationstatecodeField;
        
        private string dimvolumeField;
        
        private string qualmarkField;
        
        private string serviceareaField;
        
        private string packagingtypeField;
        
        private string dimensionuomField;
        
        private string shipmentpkgcountField;
        
        private string paymentmethodcodeField;
        
        private string paymentpayorcodeField;
        
        private string baseservicecdField;
        
        private RexscangrpChargeablecodesgroup chargeablecodesgroupField;
        
        private string rextypecodeField;
        
        private string dimweightuomField;
        
        private string dimensionalweightField;
        
        private string correctedshipmentweightField;
        
        private string correctedpackageweightField;
        
        private string correctedshipmentweightuomField;
        
        private string dryicepackageweightField;
        
        private string dryicepackageweightuomField;
        
        private string packageweightuomField;
        
        private RexscangrpSpecialhandlingcodearray specialhandlingcodearrayField;
        
        private string gelpackqtyField;
        
        private string temperaturemaxField;
        
        private string temperatureminField;
        
        private string temperatureuomField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-weight-source-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedweightsourcecd {
            get {
                return this.correctedweightsourcecdField;
            }
            set {
                this.correctedweightsourcecdField = value;
                this.RaisePropertyChanged("correctedweightsourcecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dim-weight-source-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimweightsourcecd {
            get {
                return this.dimweightsourcecdField;
            }
            set {
                this.dimweightsourcecdField = value;
                this.RaisePropertyChanged("dimweightsourcecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dimension-source-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimensionsourcecd {
            get {
                return this.dimensionsourcecdField;
            }
            set {
                this.dimensionsourcecdField = value;
                this.RaisePropertyChanged("dimensionsourcecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedweightuom {
            get {
                return this.correctedweightuomField;
            }
            set {
                this.correctedweightuomField = value;
                this.RaisePropertyChanged("correctedweightuom");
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
        public RexscangrpSpecialhandlingcdgrp specialhandlingcdgrp {
            get {
                return this.specialhandlingcdgrpField;
            }
            set {
                this.specialhandlingcdgrpField = value;
                this.RaisePropertyChanged("specialhandlingcdgrp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("hold-at-location-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string holdatlocationpostalcode {
            get {
                return this.holdatlocationpostalcodeField;
            }
            set {
                this.holdatlocationpostalcodeField = value;
                this.RaisePropertyChanged("holdatlocationpostalcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaddressdesc {
            get {
                return this.recipientaddressdescField;
            }
            set {
                this.recipientaddressdescField = value;
                this.RaisePropertyChanged("recipientaddressdesc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientname {
            get {
                return this.recipientnameField;
            }
            set {
                this.recipientnameField = value;
                this.RaisePropertyChanged("recipientname");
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
        [System.Xml.Serialization.XmlElementAttribute("customer-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customeraccountnumber {
            get {
                return this.customeraccountnumberField;
            }
            set {
                this.customeraccountnumberField = value;
                this.RaisePropertyChanged("customeraccountnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-address", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedaddress {
            get {
                return this.correctedaddressField;
            }
            set {
                this.correctedaddressField = value;
                this.RaisePropertyChanged("correctedaddress");
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedweight {
            get {
                return this.correctedweightField;
            }
            set {
                this.correctedweightField = value;
                this.RaisePropertyChanged("correctedweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dim-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimweight {
            get {
                return this.dimweightField;
            }
            set {
                this.dimweightField = value;
                this.RaisePropertyChanged("dimweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientcityname {
            get {
                return this.recipientcitynameField;
            }
            set {
                this.recipientcitynameField = value;
                this.RaisePropertyChanged("recipientcityname");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-country-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientcountrycode {
            get {
                return this.recipientcountrycodeField;
            }
            set {
                this.recipientcountrycodeField = value;
                this.RaisePropertyChanged("recipientcountrycode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientpostalcode {
            get {
                return this.recipientpostalcodeField;
            }
            set {
                this.recipientpostalcodeField = value;
                this.RaisePropertyChanged("recipientpostalcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("track-source-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracksourcecd {
            get {
                return this.tracksourcecdField;
            }
            set {
                this.tracksourcecdField = value;
                this.RaisePropertyChanged("tracksourcecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-ship-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedshipdate {
            get {
                return this.correctedshipdateField;
            }
            set {
                this.correctedshipdateField = value;
                this.RaisePropertyChanged("correctedshipdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("duty-freight-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dutyfreightflag {
            get {
                return this.dutyfreightflagField;
            }
            set {
                this.dutyfreightflagField = value;
                this.RaisePropertyChanged("dutyfreightflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rex-delivery", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rexdelivery {
            get {
                return this.rexdeliveryField;
            }
            set {
                this.rexdeliveryField = value;
                this.RaisePropertyChanged("rexdelivery");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dimension-pkg-length", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimensionpkglength {
            get {
                return this.dimensionpkglengthField;
            }
            set {
                this.dimensionpkglengthField = value;
                this.RaisePropertyChanged("dimensionpkglength");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dimension-pkg-width", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimensionpkgwidth {
            get {
                return this.dimensionpkgwidthField;
            }
            set {
                this.dimensionpkgwidthField = value;
                this.RaisePropertyChanged("dimensionpkgwidth");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dimension-pkg-height", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimensionpkgheight {
            get {
                return this.dimensionpkgheightField;
            }
            set {
                this.dimensionpkgheightField = value;
                this.RaisePropertyChanged("dimensionpkgheight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("destination-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destinationstatecode {
            get {
                return this.destinationstatecodeField;
            }
            set {
                this.destinationstatecodeField = value;
                this.RaisePropertyChanged("destinationstatecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dim-volume", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimvolume {
            get {
                return this.dimvolumeField;
            }
            set {
                this.dimvolumeField = value;
                this.RaisePropertyChanged("dimvolume");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("qual-mark", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string qualmark {
            get {
                return this.qualmarkField;
            }
            set {
                this.qualmarkField = value;
                this.RaisePropertyChanged("qualmark");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-area", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicearea {
            get {
                return this.serviceareaField;
            }
            set {
                this.serviceareaField = value;
                this.RaisePropertyChanged("servicearea");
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
        [System.Xml.Serialization.XmlElementAttribute("dimension-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimensionuom {
            get {
                return this.dimensionuomField;
            }
            set {
                this.dimensionuomField = value;
                this.RaisePropertyChanged("dimensionuom");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipment-pkg-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentpkgcount {
            get {
                return this.shipmentpkgcountField;
            }
            set {
                this.shipmentpkgcountField = value;
                this.RaisePropertyChanged("shipmentpkgcount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-method-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentmethodcode {
            get {
                return this.paymentmethodcodeField;
            }
            set {
                this.paymentmethodcodeField = value;
                this.RaisePropertyChanged("paymentmethodcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-payor-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentpayorcode {
            get {
                return this.paymentpayorcodeField;
            }
            set {
                this.paymentpayorcodeField = value;
                this.RaisePropertyChanged("paymentpayorcode");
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
        [System.Xml.Serialization.XmlElementAttribute("chargeable-codes-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RexscangrpChargeablecodesgroup chargeablecodesgroup {
            get {
                return this.chargeablecodesgroupField;
            }
            set {
                this.chargeablecodesgroupField = value;
                this.RaisePropertyChanged("chargeablecodesgroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rex-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rextypecode {
            get {
                return this.rextypecodeField;
            }
            set {
                this.rextypecodeField = value;
                this.RaisePropertyChanged("rextypecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dim-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimweightuom {
            get {
                return this.dimweightuomField;
            }
            set {
                this.dimweightuomField = value;
                this.RaisePropertyChanged("dimweightuom");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dimensional-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimensionalweight {
            get {
                return this.dimensionalweightField;
            }
            set {
                this.dimensionalweightField = value;
                this.RaisePropertyChanged("dimensionalweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-shipment-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedshipmentweight {
            get {
                return this.correctedshipmentweightField;
            }
            set {
                this.correctedshipmentweightField = value;
                this.RaisePropertyChanged("correctedshipmentweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-package-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedpackageweight {
            get {
                return this.correctedpackageweightField;
            }
            set {
                this.correctedpackageweightField = value;
                this.RaisePropertyChanged("correctedpackageweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("corrected-shipment-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedshipmentweightuom {
            get {
                return this.correctedshipmentweightuomField;
            }
            set {
                this.correctedshipmentweightuomField = value;
                this.RaisePropertyChanged("correctedshipmentweightuom");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-package-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryicepackageweight {
            get {
                return this.dryicepackageweightField;
            }
            set {
                this.dryicepackageweightField = value;
                this.RaisePropertyChanged("dryicepackageweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-package-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryicepackageweightuom {
            get {
                return this.dryicepackageweightuomField;
            }
            set {
                this.dryicepackageweightuomField = value;
                this.RaisePropertyChanged("dryicepackageweightuom");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("package-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packageweightuom {
            get {
                return this.packageweightuomField;
            }
            set {
                this.packageweightuomField = value;
                this.RaisePropertyChanged("packageweightuom");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RexscangrpSpecialhandlingcodearray specialhandlingcodearray {
            get {
                return this.specialhandlingcodearrayField;
            }
            set {
                this.specialhandlingcodearrayField = value;
                this.RaisePropertyChanged("specialhandlingcodearray");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("gel-pack-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gelpackqty {
            get {
                return this.gelpackqtyField;
            }
            set {
                this.gelpackqtyField = value;
                this.RaisePropertyChanged("gelpackqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("temperature-max", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string temperaturemax {
            get {
                return this.temperaturemaxField;
            }
            set {
                this.temperaturemaxField = value;
                this.RaisePropertyChanged("temperaturemax");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("temperature-min", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string temperaturemin {
            get {
                return this.temperatureminField;
            }
            set {
                this.temperatureminField = value;
                this.RaisePropertyChanged("temperaturemin");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("temperature-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string temperatureuom {
            get {
                return this.temperatureuomField;
            }
            set {
                this.temperatureuomField = value;
                this.RaisePropertyChanged("temperatureuom");
            }
        }
        
        #pragma warning disable
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #pragma warning restore
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class RexscangrpSpecialhandlingcdgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] specialhandlingcdField;
        
        /// <remarks/>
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
        
        #pragma warning disable
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #pragma warning restore
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class RexscangrpChargeablecodesgroup : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Chargeablecodesgrp[] chargeablecodesgrpField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Chargeable-codes-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public Chargeablecodesgrp[] Chargeablecodesgrp {
            get {
                return this.chargeablecodesgrpField;
            }
            set {
                this.chargeablecodesgrpField = value;
                this.RaisePropertyChanged("Chargeablecodesgrp");
            }
        }
        
        #pragma warning disable
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #pragma warning restore
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Chargeable-codes-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Chargeablecodesgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string paymentamountField;
        
        private string chargeablecodeField;
        
        private string isocurrencytypeField;
        
        private string creditcardtypcodeField;
        
        private string creditcardnbrField;
        
        private string creditcardexprdateField;
        
        private string addlstoragedaysField;
        
        private string extralaborhoursField;
        
        private string paymentmethodcodeField;
        
        private string billtoaccountnumberField;
        
        private string paymentpayorcodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentamount {
            get {
                return this.paymentamountField;
            }
            set {
                this.paymentamountField = value;
                this.RaisePropertyChanged("paymentamount");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("chargeable-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string chargeablecode {
            get {
                return this.chargeablecodeField;
            }
            set {
                this.chargeablecodeField = value;
                this.RaisePropertyChanged("chargeablecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("iso-currency-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string isocurrencytype {
            get {
                return this.isocurrencytypeField;
            }
            set {
                this.isocurrencytypeField = value;
                this.RaisePropertyChanged("isocurrencytype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("credit-card-typ-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string creditcardtypcode {
            get {
                return this.creditcardtypcodeField;
            }
            set {
                this.creditcardtypcodeField = value;
                this.RaisePropertyChanged("creditcardtypcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("credit-card-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string creditcardnbr {
            get {
                return this.creditcardnbrField;
            }
            set {
                this.creditcardnbrField = value;
                this.RaisePropertyChanged("creditcardnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("credit-card-expr-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string creditcardexprdate {
            get {
                return this.creditcardexprdateField;
            }
            set {
                this.creditcardexprdateField = value;
                this.RaisePropertyChanged("creditcardexprdate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("addl-storage-days", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string addlstoragedays {
            get {
                return this.addlstoragedaysField;
            }
            set {
                this.addlstoragedaysField = value;
                this.RaisePropertyChanged("addlstoragedays");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("extra-labor-hours", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string extralaborhours {
            get {
                return this.extralaborhoursField;
            }
            set {
                this.extralaborhoursField = value;
                this.RaisePropertyChanged("extralaborhours");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-method-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentmethodcode {
            get {
                return this.paymentmethodcodeField;
            }
            set {
                this.paymentmethodcodeField = value;
                this.RaisePropertyChanged("paymentmethodcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bill-to-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtoaccountnumber {
            get {
                return this.billtoaccountnumberField;
            }
            set {
                this.billtoaccountnumberField = value;
                this.RaisePropertyChanged("billtoaccountnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-payor-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentpayorcode {
            get {
                return this.paymentpayorcodeField;
            }
            set {
                this.paymentpayorcodeField = value;
                this.RaisePropertyChanged("paymentpayorcode");
            }
        }
        
        #pragma warning disable
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #pragma warning restore
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xmlns.priravik.com/masterlist")]
    public class RexscangrpSpecialhandlingcodearray : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string[] specialhandlingcdField;
        
        /// <remarks/>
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
        
        #pragma warning disable
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #pragma warning restore
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Payment-lpar-view-grp", Namespace="http://xmlns.priravik.com/masterlist")]
    public class Paymentlparviewgrp : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string paymentamountField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("payment-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentamount {
            get {
                return this.paymentamountField;
            }
            set {
                this.paymentamountField = value;
                this.RaisePropertyChanged("paymentamount");
            }
        }
        
        #pragma warning disable
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #pragma warning restore
    }
}
