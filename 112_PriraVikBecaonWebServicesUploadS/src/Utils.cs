namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1586.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Ecco-scan-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
    public class Eccoscangrp : object, System.ComponentModel.INotifyPropertyChanged {

        private string employeenumberField;

        private string trackdateField;

        private string tracklocationcodeField;

        private string trackscantimeField;

        private string eccotypcodeField;

        private string consolidationflagField;

        [System.Xml.Serialization.XmlElementAttribute("employee-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeenumber {
            get {
                return this.employeenumberField;
            }
            set {
                this.employeenumberField = value;
                this.RaisePropertyChanged("employeenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackdate {
            get {
                return this.trackdateField;
            }
            set {
                this.trackdateField = value;
                this.RaisePropertyChanged("trackdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracklocationcode {
            get {
                return this.tracklocationcodeField;
            }
            set {
                this.tracklocationcodeField = value;
                this.RaisePropertyChanged("tracklocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-scan-time", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackscantime {
            get {
                return this.trackscantimeField;
            }
            set {
                this.trackscantimeField = value;
                this.RaisePropertyChanged("trackscantime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ecco-typ-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eccotypcode {
            get {
                return this.eccotypcodeField;
            }
            set {
                this.eccotypcodeField = value;
                this.RaisePropertyChanged("eccotypcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("consolidation-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consolidationflag {
            get {
                return this.consolidationflagField;
            }
            set {
                this.consolidationflagField = value;
                this.RaisePropertyChanged("consolidationflag");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Exception-scan-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
    public class Exceptionscangrp : object, System.ComponentModel.INotifyPropertyChanged {

        private string deliverylocationcodeField;

        private string deliveryroutenumberField;

        private string destpostalcodeField;

        private string employeenumberField;

        private string paymentamountField;

        private string recipientaddressdescField;

        private string recipientnameField;

        private string shippernameField;

        private string trackdateField;

        private string trackexceptioncodeField;

        private string tracklocationcodeField;

        private string trackscantimeField;

        private string tracktypeField;

        private string edrdeladdressField;

        private string placepkgleftField;

        private string reasonrefusedField;

        private string condofpkgField;

        private string codchecknbrField;

        private string codcollectedamountField;

        private string codreturnabnbrField;

        private string paymenttypeField;

        private string futuredateField;

        private string delayreasonField;

        private string commentsField;

        private string recipientpostalcodeField;

        private string recipientreleaseflagField;

        private string cartageagentnumberField;

        private string cartageagentcompanynameField;

        private string cartageagentempnameField;

        private string consolidationflagField;

        private string shipperreleaseflagField;

        private string statmenucdField;

        private string returntrackitemnumberField;

        private string returnpackageauthorizationnameField;

        [System.Xml.Serialization.XmlElementAttribute("delivery-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverylocationcode {
            get {
                return this.deliverylocationcodeField;
            }
            set {
                this.deliverylocationcodeField = value;
                this.RaisePropertyChanged("deliverylocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("delivery-route-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliveryroutenumber {
            get {
                return this.deliveryroutenumberField;
            }
            set {
                this.deliveryroutenumberField = value;
                this.RaisePropertyChanged("deliveryroutenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dest-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destpostalcode {
            get {
                return this.destpostalcodeField;
            }
            set {
                this.destpostalcodeField = value;
                this.RaisePropertyChanged("destpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("employee-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeenumber {
            get {
                return this.employeenumberField;
            }
            set {
                this.employeenumberField = value;
                this.RaisePropertyChanged("employeenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("payment-amount", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentamount {
            get {
                return this.paymentamountField;
            }
            set {
                this.paymentamountField = value;
                this.RaisePropertyChanged("paymentamount");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("recipient-address-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaddressdesc {
            get {
                return this.recipientaddressdescField;
            }
            set {
                this.recipientaddressdescField = value;
                this.RaisePropertyChanged("recipientaddressdesc");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("recipient-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientname {
            get {
                return this.recipientnameField;
            }
            set {
                this.recipientnameField = value;
                this.RaisePropertyChanged("recipientname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("shipper-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shippername {
            get {
                return this.shippernameField;
            }
            set {
                this.shippernameField = value;
                this.RaisePropertyChanged("shippername");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackdate {
            get {
                return this.trackdateField;
            }
            set {
                this.trackdateField = value;
                this.RaisePropertyChanged("trackdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-exception-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackexceptioncode {
            get {
                return this.trackexceptioncodeField;
            }
            set {
                this.trackexceptioncodeField = value;
                this.RaisePropertyChanged("trackexceptioncode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracklocationcode {
            get {
                return this.tracklocationcodeField;
            }
            set {
                this.tracklocationcodeField = value;
                this.RaisePropertyChanged("tracklocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-scan-time", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackscantime {
            get {
                return this.trackscantimeField;
            }
            set {
                this.trackscantimeField = value;
                this.RaisePropertyChanged("trackscantime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracktype {
            get {
                return this.tracktypeField;
            }
            set {
                this.tracktypeField = value;
                this.RaisePropertyChanged("tracktype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("edr-del-address", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string edrdeladdress {
            get {
                return this.edrdeladdressField;
            }
            set {
                this.edrdeladdressField = value;
                this.RaisePropertyChanged("edrdeladdress");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("place-pkg-left", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string placepkgleft {
            get {
                return this.placepkgleftField;
            }
            set {
                this.placepkgleftField = value;
                this.RaisePropertyChanged("placepkgleft");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("reason-refused", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reasonrefused {
            get {
                return this.reasonrefusedField;
            }
            set {
                this.reasonrefusedField = value;
                this.RaisePropertyChanged("reasonrefused");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cond-of-pkg", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string condofpkg {
            get {
                return this.condofpkgField;
            }
            set {
                this.condofpkgField = value;
                this.RaisePropertyChanged("condofpkg");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cod-check-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codchecknbr {
            get {
                return this.codchecknbrField;
            }
            set {
                this.codchecknbrField = value;
                this.RaisePropertyChanged("codchecknbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cod-collected-amount", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codcollectedamount {
            get {
                return this.codcollectedamountField;
            }
            set {
                this.codcollectedamountField = value;
                this.RaisePropertyChanged("codcollectedamount");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cod-return-ab-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codreturnabnbr {
            get {
                return this.codreturnabnbrField;
            }
            set {
                this.codreturnabnbrField = value;
                this.RaisePropertyChanged("codreturnabnbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("payment-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymenttype {
            get {
                return this.paymenttypeField;
            }
            set {
                this.paymenttypeField = value;
                this.RaisePropertyChanged("paymenttype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("future-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string futuredate {
            get {
                return this.futuredateField;
            }
            set {
                this.futuredateField = value;
                this.RaisePropertyChanged("futuredate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("delay-reason", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string delayreason {
            get {
                return this.delayreasonField;
            }
            set {
                this.delayreasonField = value;
                this.RaisePropertyChanged("delayreason");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string comments {
            get {
                return this.commentsField;
            }
            set {
                this.commentsField = value;
                this.RaisePropertyChanged("comments");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("recipient-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientpostalcode {
            get {
                return this.recipientpostalcodeField;
            }
            set {
                this.recipientpostalcodeField = value;
                this.RaisePropertyChanged("recipientpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("recipient-release-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientreleaseflag {
            get {
                return this.recipientreleaseflagField;
            }
            set {
                this.recipientreleaseflagField = value;
                this.RaisePropertyChanged("recipientreleaseflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cartage-agent-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cartageagentnumber {
            get {
                return this.cartageagentnumberField;
            }
            set {
                this.cartageagentnumberField = value;
                this.RaisePropertyChanged("cartageagentnumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cartage-agent-company-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cartageagentcompanyname {
            get {
                return this.cartageagentcompanynameField;
            }
            set {
                this.cartageagentcompanynameField = value;
                this.RaisePropertyChanged("cartageagentcompanyname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cartage-agent-emp-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cartageagentempname {
            get {
                return this.cartageagentempnameField;
            }
            set {
                this.cartageagentempnameField = value;
                this.RaisePropertyChanged("cartageagentempname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("consolidation-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consolidationflag {
            get {
                return this.consolidationflagField;
            }
            set {
                this.consolidationflagField = value;
                this.RaisePropertyChanged("consolidationflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("shipper-release-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperreleaseflag {
            get {
                return this.shipperreleaseflagField;
            }
            set {
                this.shipperreleaseflagField = value;
                this.RaisePropertyChanged("shipperreleaseflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("stat-menu-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string statmenucd {
            get {
                return this.statmenucdField;
            }
            set {
                this.statmenucdField = value;
                this.RaisePropertyChanged("statmenucd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("return-track-item-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string returntrackitemnumber {
            get {
                return this.returntrackitemnumberField;
            }
            set {
                this.returntrackitemnumberField = value;
                this.RaisePropertyChanged("returntrackitemnumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("return-package-authorization-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string returnpackageauthorizationname {
            get {
                return this.returnpackageauthorizationnameField;
            }
            set {
                this.returnpackageauthorizationnameField = value;
                this.RaisePropertyChanged("returnpackageauthorizationname");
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Expedite-scan-grp", Namespace = "http://xmlns.priravik.com/masterlist")]
    public class Expeditescangrp : object, System.ComponentModel.INotifyPropertyChanged {

        private string expeditetypeField;

        private string destpostalcodeField;

        private string employeenumberField;

        private string ramplocationcodeField;

        private string trackdateField;

        private string trackexceptioncodeField;

        private string tracklocationcodeField;

        private string trackscantimeField;

        private string servicetypeField;

        private string correctedcountrycodeField;

        private string airportidField;

        private string flightnbrField;

        private string airlinecodeField;

        private string consolidationflagField;

        private string vendorairbillField;

        private string vendorcodeField;

        private string packagingtypeField;

        private string baseservicecdField;

        [System.Xml.Serialization.XmlElementAttribute("expedite-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string expeditetype {
            get {
                return this.expeditetypeField;
            }
            set {
                this.expeditetypeField = value;
                this.RaisePropertyChanged("expeditetype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dest-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destpostalcode {
            get {
                return this.destpostalcodeField;
            }
            set {
                this.destpostalcodeField = value;
                this.RaisePropertyChanged("destpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("employee-number", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeenumber {
            get {
                return this.employeenumberField;
            }
            set {
                this.employeenumberField = value;
                this.RaisePropertyChanged("employeenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ramp-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ramplocationcode {
            get {
                return this.ramplocationcodeField;
            }
            set {
                this.ramplocationcodeField = value;
                this.RaisePropertyChanged("ramplocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackdate {
            get {
                return this.trackdateField;
            }
            set {
                this.trackdateField = value;
                this.RaisePropertyChanged("trackdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-exception-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackexceptioncode {
            get {
                return this.trackexceptioncodeField;
            }
            set {
                this.trackexceptioncodeField = value;
                this.RaisePropertyChanged("trackexceptioncode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracklocationcode {
            get {
                return this.tracklocationcodeField;
            }
            set {
                this.tracklocationcodeField = value;
                this.RaisePropertyChanged("tracklocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-scan-time", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackscantime {
            get {
                return this.trackscantimeField;
            }
            set {
                this.trackscantimeField = value;
                this.RaisePropertyChanged("trackscantime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("service-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicetype {
            get {
                return this.servicetypeField;
            }
            set {
                this.servicetypeField = value;
                this.RaisePropertyChanged("servicetype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("corrected-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string correctedcountrycode {
            get {
                return this.correctedcountrycodeField;
            }
            set {
                this.correctedcountrycodeField = value;
                this.RaisePropertyChanged("correctedcountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("airport-id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string airportid {
            get {
                return this.airportidField;
            }
            set {
                this.airportidField = value;
                this.RaisePropertyChanged("airportid");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("flight-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string flightnbr {
            get {
                return this.flightnbrField;
            }
            set {
                this.flightnbrField = value;
                this.RaisePropertyChanged("flightnbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("airline-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string airlinecode {
            get {
                return this.airlinecodeField;
            }
            set {
                this.airlinecodeField = value;
                this.RaisePropertyChanged("airlinecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("consolidation-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consolidationflag {
            get {
                return this.consolidationflagField;
            }
            set {
                this.consolidationflagField = value;
                this.RaisePropertyChanged("consolidationflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("vendor-airbill", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vendorairbill {
            get {
                return this.vendorairbillField;
            }
            set {
                this.vendorairbillField = value;
                this.RaisePropertyChanged("vendorairbill");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("vendor-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vendorcode {
            get {
                return this.vendorcodeField;
            }
            set {
                this.vendorcodeField = value;
                this.RaisePropertyChanged("vendorcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("packaging-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagingtype {
            get {
                return this.packagingtypeField;
            }
            set {
                this.packagingtypeField = value;
                this.RaisePropertyChanged("packagingtype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("base-service-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string baseservicecd {
            get {
                return this.baseservicecdField;
            }
            set {
                this.baseservicecdField = value;
                this.RaisePropertyChanged("baseservicecd");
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
