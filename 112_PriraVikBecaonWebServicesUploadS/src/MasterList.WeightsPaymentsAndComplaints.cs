#pragma warning disable 1591

namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;


    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {
        
        [System.Xml.Serialization.XmlElementAttribute("weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string weightuom {
            get {
                return this.weightuomField;
            }
            set {
                this.weightuomField = value;
                this.RaisePropertyChanged("weightuom");
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute("cartage-agent-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cartageagentnumber {
            get {
                return this.cartageagentnumberField;
            }
            set {
                this.cartageagentnumberField = value;
                this.RaisePropertyChanged("cartageagentnumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cartage-agent-company-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cartageagentcompanyname {
            get {
                return this.cartageagentcompanynameField;
            }
            set {
                this.cartageagentcompanynameField = value;
                this.RaisePropertyChanged("cartageagentcompanyname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cartage-agent-emp-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cartageagentempname {
            get {
                return this.cartageagentempnameField;
            }
            set {
                this.cartageagentempnameField = value;
                this.RaisePropertyChanged("cartageagentempname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("shipment-declared-value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentdeclaredvalue {
            get {
                return this.shipmentdeclaredvalueField;
            }
            set {
                this.shipmentdeclaredvalueField = value;
                this.RaisePropertyChanged("shipmentdeclaredvalue");
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute("track-gmt-post-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackgmtposttime {
            get {
                return this.trackgmtposttimeField;
            }
            set {
                this.trackgmtposttimeField = value;
                this.RaisePropertyChanged("trackgmtposttime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dspch-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dspchnbr {
            get {
                return this.dspchnbrField;
            }
            set {
                this.dspchnbrField = value;
                this.RaisePropertyChanged("dspchnbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("usps-revenue-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public USPSrevenuegrp uspsrevenuegroup {
            get {
                return this.uspsrevenuegroupField;
            }
            set {
                this.uspsrevenuegroupField = value;
                this.RaisePropertyChanged("uspsrevenuegroup");
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute("dropbox-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dropboxnbr {
            get {
                return this.dropboxnbrField;
            }
            set {
                this.dropboxnbrField = value;
                this.RaisePropertyChanged("dropboxnbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("hvwgt-piece-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hvwgtpieceqty {
            get {
                return this.hvwgtpieceqtyField;
            }
            set {
                this.hvwgtpieceqtyField = value;
                this.RaisePropertyChanged("hvwgtpieceqty");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("weight-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string weightqty {
            get {
                return this.weightqtyField;
            }
            set {
                this.weightqtyField = value;
                this.RaisePropertyChanged("weightqty");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("hub-post-dt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hubpostdt {
            get {
                return this.hubpostdtField;
            }
            set {
                this.hubpostdtField = value;
                this.RaisePropertyChanged("hubpostdt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("hub-srt-typ-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hubsrttypcode {
            get {
                return this.hubsrttypcodeField;
            }
            set {
                this.hubsrttypcodeField = value;
                this.RaisePropertyChanged("hubsrttypcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("bso-surcharge-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bsosurchargeflg {
            get {
                return this.bsosurchargeflgField;
            }
            set {
                this.bsosurchargeflgField = value;
                this.RaisePropertyChanged("bsosurchargeflg");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("courier-route-numeric", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string courierroutenumeric {
            get {
                return this.courierroutenumericField;
            }
            set {
                this.courierroutenumericField = value;
                this.RaisePropertyChanged("courierroutenumeric");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("shipment-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentweight {
            get {
                return this.shipmentweightField;
            }
            set {
                this.shipmentweightField = value;
                this.RaisePropertyChanged("shipmentweight");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgweight {
            get {
                return this.pkgweightField;
            }
            set {
                this.pkgweightField = value;
                this.RaisePropertyChanged("pkgweight");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("shipper-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperphonenumber {
            get {
                return this.shipperphonenumberField;
            }
            set {
                this.shipperphonenumberField = value;
                this.RaisePropertyChanged("shipperphonenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("recipient-phone-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientphonenumber {
            get {
                return this.recipientphonenumberField;
            }
            set {
                this.recipientphonenumberField = value;
                this.RaisePropertyChanged("recipientphonenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("expected-delivery-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string expecteddeliverydate {
            get {
                return this.expecteddeliverydateField;
            }
            set {
                this.expecteddeliverydateField = value;
                this.RaisePropertyChanged("expecteddeliverydate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("available-pod-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string availablepoddate {
            get {
                return this.availablepoddateField;
            }
            set {
                this.availablepoddateField = value;
                this.RaisePropertyChanged("availablepoddate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("recipient-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaccountnumber {
            get {
                return this.recipientaccountnumberField;
            }
            set {
                this.recipientaccountnumberField = value;
                this.RaisePropertyChanged("recipientaccountnumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("airport-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string airportid {
            get {
                return this.airportidField;
            }
            set {
                this.airportidField = value;
                this.RaisePropertyChanged("airportid");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("checker-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string checkernbr {
            get {
                return this.checkernbrField;
            }
            set {
                this.checkernbrField = value;
                this.RaisePropertyChanged("checkernbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("flight-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string flightnbr {
            get {
                return this.flightnbrField;
            }
            set {
                this.flightnbrField = value;
                this.RaisePropertyChanged("flightnbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("payment-table", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymenttable {
            get {
                return this.paymenttableField;
            }
            set {
                this.paymenttableField = value;
                this.RaisePropertyChanged("paymenttable");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("payor-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string payorname {
            get {
                return this.payornameField;
            }
            set {
                this.payornameField = value;
                this.RaisePropertyChanged("payorname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("order-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ordernumber {
            get {
                return this.ordernumberField;
            }
            set {
                this.ordernumberField = value;
                this.RaisePropertyChanged("ordernumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("lannevel-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mpstype {
            get {
                return this.mpstypeField;
            }
            set {
                this.mpstypeField = value;
                this.RaisePropertyChanged("mpstype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("lannevel-tracking-item-nbr-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListMpstrackingitemnbrgrp mpstrackingitemnbrgrp {
            get {
                return this.mpstrackingitemnbrgrpField;
            }
            set {
                this.mpstrackingitemnbrgrpField = value;
                this.RaisePropertyChanged("mpstrackingitemnbrgrp");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("commercial-noncommercial-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commercialnoncommercialflag {
            get {
                return this.commercialnoncommercialflagField;
            }
            set {
                this.commercialnoncommercialflagField = value;
                this.RaisePropertyChanged("commercialnoncommercialflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dangerous-goods-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangerousgoodsflag {
            get {
                return this.dangerousgoodsflagField;
            }
            set {
                this.dangerousgoodsflagField = value;
                this.RaisePropertyChanged("dangerousgoodsflag");
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute("pkg-declared-value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgdeclaredvalue {
            get {
                return this.pkgdeclaredvalueField;
            }
            set {
                this.pkgdeclaredvalueField = value;
                this.RaisePropertyChanged("pkgdeclaredvalue");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("complaint-create-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string complaintcreatedate {
            get {
                return this.complaintcreatedateField;
            }
            set {
                this.complaintcreatedateField = value;
                this.RaisePropertyChanged("complaintcreatedate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("complaint-ctrl-seq", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string complaintctrlseq {
            get {
                return this.complaintctrlseqField;
            }
            set {
                this.complaintctrlseqField = value;
                this.RaisePropertyChanged("complaintctrlseq");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("complaint-resolution-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string complaintresolutioncode {
            get {
                return this.complaintresolutioncodeField;
            }
            set {
                this.complaintresolutioncodeField = value;
                this.RaisePropertyChanged("complaintresolutioncode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("comit-adj-day-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string comitadjdayqty {
            get {
                return this.comitadjdayqtyField;
            }
            set {
                this.comitadjdayqtyField = value;
                this.RaisePropertyChanged("comitadjdayqty");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("airline-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string airlinecode {
            get {
                return this.airlinecodeField;
            }
            set {
                this.airlinecodeField = value;
                this.RaisePropertyChanged("airlinecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cage-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cagenbr {
            get {
                return this.cagenbrField;
            }
            set {
                this.cagenbrField = value;
                this.RaisePropertyChanged("cagenbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("container-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string containernbr {
            get {
                return this.containernbrField;
            }
            set {
                this.containernbrField = value;
                this.RaisePropertyChanged("containernbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cash-payment-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cashpaymentamt {
            get {
                return this.cashpaymentamtField;
            }
            set {
                this.cashpaymentamtField = value;
                this.RaisePropertyChanged("cashpaymentamt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("check-payment-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string checkpaymentamt {
            get {
                return this.checkpaymentamtField;
            }
            set {
                this.checkpaymentamtField = value;
                this.RaisePropertyChanged("checkpaymentamt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("check-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string checknbr {
            get {
                return this.checknbrField;
            }
            set {
                this.checknbrField = value;
                this.RaisePropertyChanged("checknbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("credit-card-payment-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string creditcardpaymentamt {
            get {
                return this.creditcardpaymentamtField;
            }
            set {
                this.creditcardpaymentamtField = value;
                this.RaisePropertyChanged("creditcardpaymentamt");
            }
        }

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

        [System.Xml.Serialization.XmlElementAttribute("cons-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consnbr {
            get {
                return this.consnbrField;
            }
            set {
                this.consnbrField = value;
                this.RaisePropertyChanged("consnbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ecco-typ-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eccotypcode {
            get {
                return this.eccotypcodeField;
            }
            set {
                this.eccotypcodeField = value;
                this.RaisePropertyChanged("eccotypcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("complaint-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string complainttype {
            get {
                return this.complainttypeField;
            }
            set {
                this.complainttypeField = value;
                this.RaisePropertyChanged("complainttype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("batch-header-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string batchheadernumber {
            get {
                return this.batchheadernumberField;
            }
            set {
                this.batchheadernumberField = value;
                this.RaisePropertyChanged("batchheadernumber");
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

        [System.Xml.Serialization.XmlElementAttribute("bad-ursa-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string badursacode {
            get {
                return this.badursacodeField;
            }
            set {
                this.badursacodeField = value;
                this.RaisePropertyChanged("badursacode");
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

        [System.Xml.Serialization.XmlElementAttribute("pkg-international-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkginternationalflag {
            get {
                return this.pkginternationalflagField;
            }
            set {
                this.pkginternationalflagField = value;
                this.RaisePropertyChanged("pkginternationalflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-gbl-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkggblflag {
            get {
                return this.pkggblflagField;
            }
            set {
                this.pkggblflagField = value;
                this.RaisePropertyChanged("pkggblflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-lannevel-child-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgmpschildflag {
            get {
                return this.pkgmpschildflagField;
            }
            set {
                this.pkgmpschildflagField = value;
                this.RaisePropertyChanged("pkgmpschildflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-lannevel-master-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgmpsmasterflag {
            get {
                return this.pkgmpsmasterflagField;
            }
            set {
                this.pkgmpsmasterflagField = value;
                this.RaisePropertyChanged("pkgmpsmasterflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-cod-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgcodflag {
            get {
                return this.pkgcodflagField;
            }
            set {
                this.pkgcodflagField = value;
                this.RaisePropertyChanged("pkgcodflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-supplies-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgsuppliesflag {
            get {
                return this.pkgsuppliesflagField;
            }
            set {
                this.pkgsuppliesflagField = value;
                this.RaisePropertyChanged("pkgsuppliesflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-nonrev-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgnonrevflag {
            get {
                return this.pkgnonrevflagField;
            }
            set {
                this.pkgnonrevflagField = value;
                this.RaisePropertyChanged("pkgnonrevflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-first-express-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgfirstexpressflag {
            get {
                return this.pkgfirstexpressflagField;
            }
            set {
                this.pkgfirstexpressflagField = value;
                this.RaisePropertyChanged("pkgfirstexpressflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-airbill-type-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgairbilltypeflag {
            get {
                return this.pkgairbilltypeflagField;
            }
            set {
                this.pkgairbilltypeflagField = value;
                this.RaisePropertyChanged("pkgairbilltypeflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("sequence-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sequencenbr {
            get {
                return this.sequencenbrField;
            }
            set {
                this.sequencenbrField = value;
                this.RaisePropertyChanged("sequencenbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("svc-commit-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string svccommitdate {
            get {
                return this.svccommitdateField;
            }
            set {
                this.svccommitdateField = value;
                this.RaisePropertyChanged("svccommitdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("svc-commit-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string svccommittime {
            get {
                return this.svccommittimeField;
            }
            set {
                this.svccommittimeField = value;
                this.RaisePropertyChanged("svccommittime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("svc-rend-class", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string svcrendclass {
            get {
                return this.svcrendclassField;
            }
            set {
                this.svcrendclassField = value;
                this.RaisePropertyChanged("svcrendclass");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("final-delivery-class", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string finaldeliveryclass {
            get {
                return this.finaldeliveryclassField;
            }
            set {
                this.finaldeliveryclassField = value;
                this.RaisePropertyChanged("finaldeliveryclass");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pof-loc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofloc {
            get {
                return this.poflocField;
            }
            set {
                this.poflocField = value;
                this.RaisePropertyChanged("pofloc");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pof-fail-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string poffaildate {
            get {
                return this.poffaildateField;
            }
            set {
                this.poffaildateField = value;
                this.RaisePropertyChanged("poffaildate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pof-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string poftime {
            get {
                return this.poftimeField;
            }
            set {
                this.poftimeField = value;
                this.RaisePropertyChanged("poftime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pof-emp-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofempnbr {
            get {
                return this.pofempnbrField;
            }
            set {
                this.pofempnbrField = value;
                this.RaisePropertyChanged("pofempnbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pof-cause", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofcause {
            get {
                return this.pofcauseField;
            }
            set {
                this.pofcauseField = value;
                this.RaisePropertyChanged("pofcause");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pof-category-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofcategorycode {
            get {
                return this.pofcategorycodeField;
            }
            set {
                this.pofcategorycodeField = value;
                this.RaisePropertyChanged("pofcategorycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("famis-sort-delay-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string famissortdelaydate {
            get {
                return this.famissortdelaydateField;
            }
            set {
                this.famissortdelaydateField = value;
                this.RaisePropertyChanged("famissortdelaydate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("famis-sort-delay-time-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string famissortdelaytimeqty {
            get {
                return this.famissortdelaytimeqtyField;
            }
            set {
                this.famissortdelaytimeqtyField = value;
                this.RaisePropertyChanged("famissortdelaytimeqty");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("delivery-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliverytime {
            get {
                return this.deliverytimeField;
            }
            set {
                this.deliverytimeField = value;
                this.RaisePropertyChanged("deliverytime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("last-five-org-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lastfiveorgcd {
            get {
                return this.lastfiveorgcdField;
            }
            set {
                this.lastfiveorgcdField = value;
                this.RaisePropertyChanged("lastfiveorgcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-chkd-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgchkdflag {
            get {
                return this.pkgchkdflagField;
            }
            set {
                this.pkgchkdflagField = value;
                this.RaisePropertyChanged("pkgchkdflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("next-sort-loc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nextsortloc {
            get {
                return this.nextsortlocField;
            }
            set {
                this.nextsortlocField = value;
                this.RaisePropertyChanged("nextsortloc");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("conveyance-route-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conveyanceroutenumber {
            get {
                return this.conveyanceroutenumberField;
            }
            set {
                this.conveyanceroutenumberField = value;
                this.RaisePropertyChanged("conveyanceroutenumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("inter-ramp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string interramp {
            get {
                return this.interrampField;
            }
            set {
                this.interrampField = value;
                this.RaisePropertyChanged("interramp");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("astray-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string astrayflag {
            get {
                return this.astrayflagField;
            }
            set {
                this.astrayflagField = value;
                this.RaisePropertyChanged("astrayflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("doc-control-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string doccontrolnumber {
            get {
                return this.doccontrolnumberField;
            }
            set {
                this.doccontrolnumberField = value;
                this.RaisePropertyChanged("doccontrolnumber");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("int-currency-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string intcurrencycode {
            get {
                return this.intcurrencycodeField;
            }
            set {
                this.intcurrencycodeField = value;
                this.RaisePropertyChanged("intcurrencycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("int-payment-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string intpaymentamount {
            get {
                return this.intpaymentamountField;
            }
            set {
                this.intpaymentamountField = value;
                this.RaisePropertyChanged("intpaymentamount");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("int-cod-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string intcodamount {
            get {
                return this.intcodamountField;
            }
            set {
                this.intcodamountField = value;
                this.RaisePropertyChanged("intcodamount");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("int-duty-tax-amount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string intdutytaxamount {
            get {
                return this.intdutytaxamountField;
            }
            set {
                this.intdutytaxamountField = value;
                this.RaisePropertyChanged("intdutytaxamount");
            }
        }
    }
}
#pragma warning restore 1591
