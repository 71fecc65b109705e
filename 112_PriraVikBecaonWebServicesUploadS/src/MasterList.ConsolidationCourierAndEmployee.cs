/*
 * Holds one XML record's many child elements as properties, so XmlSerializer can read and write
 * the record. Each public property maps to an unqualified element named by its
 * XmlElementAttribute. Each setter stores the value in its backing field and then calls
 * RaisePropertyChanged with the property's own name, so INotifyPropertyChanged listeners hear of
 * every assignment, including those XmlSerializer makes while reading. All but two properties are
 * strings kept verbatim, with no parsing or validation; chargeablecodes and assoctrackingnumbermd
 * hold nested objects. No property reads or updates another, so they can be set in any order.
 */
namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;

    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {

        /// <summary>
        /// The element name and the notified name differ. XML uses "consolidation-flag", while
        /// listeners receive "consolidationflag". Renaming the property means editing the string
        /// literal in the setter as well, because it is a plain literal and not nameof. Changing
        /// the attribute text changes the element name that every reader and writer of this XML
        /// must agree on.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("consolidation-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consolidationflag {
            // Returns the backing field as it stands, with no default substituted. If the element
            // never appeared in the input, the caller gets whatever the field already held.
            get {
                return this.consolidationflagField;
            }
            // The setter does not check for equality first, so assigning the same text twice
            // raises two notifications. The field is written before RaisePropertyChanged runs, so
            // a handler that reads this property inside the notification already sees the new
            // value.
            set {
                this.consolidationflagField = value;
                this.RaisePropertyChanged("consolidationflag");
            }
        }

        /// <summary>
        /// With Form set to Unqualified, the element is written and matched without a namespace
        /// qualifier. A document that puts &lt;invalid-emp-cd&gt; in a namespace would therefore
        /// not bind to this property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("invalid-emp-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string invalidempcd {
            get {
                return this.invalidempcdField;
            }
            // Null is accepted and notified like any other value. When serializing, XmlSerializer
            // leaves a null string element out entirely, while an empty string writes an empty
            // <invalid-emp-cd/>. Absent, empty and filled are three distinct states on the wire.
            set {
                this.invalidempcdField = value;
                this.RaisePropertyChanged("invalidempcd");
            }
        }

        /// <summary>
        /// The invalid-… codes are independent strings. Nothing here checks one against another, or
        /// against the location and employee properties further down.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("invalid-loc-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string invalidloccd {
            get {
                return this.invalidloccdField;
            }
            set {
                this.invalidloccdField = value;
                this.RaisePropertyChanged("invalidloccd");
            }
        }

        /// <summary>
        /// Whatever date and time text the sender uses is stored as given. No format is imposed, so
        /// "20240101" and "2024-01-01" would both round-trip unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("invalid-dt-tm-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string invaliddttmcd {
            get {
                return this.invaliddttmcdField;
            }
            set {
                this.invaliddttmcdField = value;
                this.RaisePropertyChanged("invaliddttmcd");
            }
        }

        /// <summary>
        /// This setter follows the same store-then-notify order as the others, so a listener bound
        /// to invalidrampcd sees the assigned text immediately.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("invalid-ramp-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string invalidrampcd {
            get {
                return this.invalidrampcdField;
            }
            set {
                this.invalidrampcdField = value;
                this.RaisePropertyChanged("invalidrampcd");
            }
        }

        /// <summary>
        /// This is a nested element rather than text. XmlSerializer builds a
        /// MasterListChargeablecodes from the child content of &lt;chargeable-codes&gt; and then
        /// assigns it through this setter in one step.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("chargeable-codes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListChargeablecodes chargeablecodes {
            get {
                return this.chargeablecodesField;
            }
            // Only replacing the whole object raises "chargeablecodes". Editing members of the
            // object already held does not pass through this setter. Assigning null omits the
            // element on write.
            set {
                this.chargeablecodesField = value;
                this.RaisePropertyChanged("chargeablecodes");
            }
        }

        /// <summary>
        /// Kept as raw text. Nothing here limits it to a fixed set of codes, so any string
        /// round-trips exactly.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ambr-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ambrtypecode {
            get {
                return this.ambrtypecodeField;
            }
            set {
                this.ambrtypecodeField = value;
                this.RaisePropertyChanged("ambrtypecode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("source-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sourceid {
            get {
                return this.sourceidField;
            }
            set {
                this.sourceidField = value;
                this.RaisePropertyChanged("sourceid");
            }
        }

        /// <summary>
        /// Although named as an indicator, it is held as a string and not a bool. "Y", "true" or
        /// any other text is stored as given, and callers decide what counts as set.
        /// </summary>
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

        /// <summary>
        /// A count kept as text. Assigning "3" serializes as
        /// &lt;addl-storage-days&gt;3&lt;/addl-storage-days&gt;. Because nothing parses the value,
        /// "three" is accepted too, so callers needing arithmetic must parse and handle failure
        /// themselves.
        /// </summary>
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

        /// <summary>
        /// Not derived from pkglength, pkgwidth and pkgheight. Setting those to "10", "20" and "30"
        /// leaves this property exactly as it was, with no recomputation to 6000. Keeping the four
        /// consistent is up to whoever fills them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pkg-dim-volume", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgdimvolume {
            get {
                return this.pkgdimvolumeField;
            }
            set {
                this.pkgdimvolumeField = value;
                this.RaisePropertyChanged("pkgdimvolume");
            }
        }

        /// <summary>
        /// The package dimensions are separate strings with no unit attached. Any unit or number
        /// format the sender uses passes through untouched.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pkg-length", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkglength {
            get {
                return this.pkglengthField;
            }
            set {
                this.pkglengthField = value;
                this.RaisePropertyChanged("pkglength");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkg-width", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgwidth {
            get {
                return this.pkgwidthField;
            }
            set {
                this.pkgwidthField = value;
                this.RaisePropertyChanged("pkgwidth");
            }
        }

        /// <summary>
        /// pkgheight completes the three dimensions. Like length and width, setting it triggers
        /// only its own notification, never one for the volume.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pkg-height", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgheight {
            get {
                return this.pkgheightField;
            }
            set {
                this.pkgheightField = value;
                this.RaisePropertyChanged("pkgheight");
            }
        }

        /// <summary>
        /// Paired in meaning with schedstarttime below, but both are plain strings. Any lateness
        /// comparison has to parse both values outside this class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("actual-start-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string actualstarttime {
            get {
                return this.actualstarttimeField;
            }
            set {
                this.actualstarttimeField = value;
                this.RaisePropertyChanged("actualstarttime");
            }
        }

        /// <summary>
        /// Several separate entry-type strings appear in this record: airbill, cod-return-ab,
        /// cust-acct-nbr, dropbox, edr-sig-rec and master-airbill. Each is stored independently,
        /// and setting one never changes another.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("airbill-entry-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string airbillentrytype {
            get {
                return this.airbillentrytypeField;
            }
            set {
                this.airbillentrytypeField = value;
                this.RaisePropertyChanged("airbillentrytype");
            }
        }

        /// <summary>
        /// Stored as text like the other codes, so a value with leading zeros keeps them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("tracking-item-form-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trackingitemformcd {
            get {
                return this.trackingitemformcdField;
            }
            set {
                this.trackingitemformcdField = value;
                this.RaisePropertyChanged("trackingitemformcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("airbill-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string airbilltime {
            get {
                return this.airbilltimeField;
            }
            set {
                this.airbilltimeField = value;
                this.RaisePropertyChanged("airbilltime");
            }
        }

        /// <summary>
        /// Kept as a string, so leading zeros survive. "00123" round-trips unchanged, whereas a
        /// numeric property would have written it back as 123.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("airbill-reference-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string airbillreferencenumber {
            get {
                return this.airbillreferencenumberField;
            }
            set {
                this.airbillreferencenumberField = value;
                this.RaisePropertyChanged("airbillreferencenumber");
            }
        }

        /// <summary>
        /// This second nested object maps &lt;assoc-tracking-number-md&gt; to a
        /// MasterListAssoctrackingnumbermd, which XmlSerializer fills from that element's children.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("assoc-tracking-number-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListAssoctrackingnumbermd assoctrackingnumbermd {
            get {
                return this.assoctrackingnumbermdField;
            }
            // Replacing the reference is what notifies. Changes made inside the held object do not
            // raise "assoctrackingnumbermd" from here.
            set {
                this.assoctrackingnumbermdField = value;
                this.RaisePropertyChanged("assoctrackingnumbermd");
            }
        }

        /// <summary>
        /// Closing time is kept as received. The record has no rule tying it to readytime, so a
        /// close time earlier than the ready time is accepted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("close-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string closetime {
            get {
                return this.closetimeField;
            }
            set {
                this.closetimeField = value;
                this.RaisePropertyChanged("closetime");
            }
        }

        /// <summary>
        /// The count is a string, so "0", an empty string and null stay distinct. They write as
        /// &lt;cod-count&gt;0&lt;/cod-count&gt;, as an empty element, and as no element at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cod-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codcount {
            get {
                return this.codcountField;
            }
            set {
                this.codcountField = value;
                this.RaisePropertyChanged("codcount");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cod-message-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codmessagenumber {
            get {
                return this.codmessagenumberField;
            }
            set {
                this.codmessagenumberField = value;
                this.RaisePropertyChanged("codmessagenumber");
            }
        }

        /// <summary>
        /// The two cod-return-ab properties, entry type and type code, are set independently.
        /// Nothing keeps them in step.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cod-return-ab-entry-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codreturnabentrytype {
            get {
                return this.codreturnabentrytypeField;
            }
            set {
                this.codreturnabentrytypeField = value;
                this.RaisePropertyChanged("codreturnabentrytype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cod-return-ab-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codreturnabtypecd {
            get {
                return this.codreturnabtypecdField;
            }
            set {
                this.codreturnabtypecdField = value;
                this.RaisePropertyChanged("codreturnabtypecd");
            }
        }

        /// <summary>
        /// Held verbatim as an identifier string. Letters, digits and leading zeros all survive a
        /// round trip.
        /// </summary>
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

        /// <summary>
        /// The cons- properties describe their container and category as separate text codes, with
        /// no cross-check between them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cons-container-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscontainertypecd {
            get {
                return this.conscontainertypecdField;
            }
            set {
                this.conscontainertypecdField = value;
                this.RaisePropertyChanged("conscontainertypecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cons-category", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscategory {
            get {
                return this.conscategoryField;
            }
            set {
                this.conscategoryField = value;
                this.RaisePropertyChanged("conscategory");
            }
        }

        /// <summary>
        /// couponamt and couriercouponamt are separate fields. Nothing here sums them or copies one
        /// into the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("coupon-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string couponamt {
            get {
                return this.couponamtField;
            }
            set {
                this.couponamtField = value;
                this.RaisePropertyChanged("couponamt");
            }
        }

        /// <summary>
        /// Amounts stay as text with no culture-aware conversion. "12.50" and "12,50" are both
        /// stored exactly as given, and cash and check amounts are never totalled here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("courier-cash-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string couriercashamt {
            get {
                return this.couriercashamtField;
            }
            set {
                this.couriercashamtField = value;
                this.RaisePropertyChanged("couriercashamt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("courier-check-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string couriercheckamt {
            get {
                return this.couriercheckamtField;
            }
            set {
                this.couriercheckamtField = value;
                this.RaisePropertyChanged("couriercheckamt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("courier-coupon-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string couriercouponamt {
            get {
                return this.couriercouponamtField;
            }
            set {
                this.couriercouponamtField = value;
                this.RaisePropertyChanged("couriercouponamt");
            }
        }

        /// <summary>
        /// An entry-type string like the others. Assigning it raises only "custacctnbrentrytype".
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cust-acct-nbr-entry-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string custacctnbrentrytype {
            get {
                return this.custacctnbrentrytypeField;
            }
            set {
                this.custacctnbrentrytypeField = value;
                this.RaisePropertyChanged("custacctnbrentrytype");
            }
        }

        /// <summary>
        /// A flag held as text. Interpreting its value is left to callers.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("day-off-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dayoffflag {
            get {
                return this.dayoffflagField;
            }
            set {
                this.dayoffflagField = value;
                this.RaisePropertyChanged("dayoffflag");
            }
        }

        /// <summary>
        /// The creation date and time are split into two properties. Setting both raises two
        /// separate notifications, and combining them into one moment is done outside this class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cons-create-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscreatedate {
            get {
                return this.conscreatedateField;
            }
            set {
                this.conscreatedateField = value;
                this.RaisePropertyChanged("conscreatedate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cons-create-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscreatetime {
            get {
                return this.conscreatetimeField;
            }
            set {
                this.conscreatetimeField = value;
                this.RaisePropertyChanged("conscreatetime");
            }
        }

        /// <summary>
        /// The expiry date is kept as whatever text the sender supplied. It is not compared with
        /// any date here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("dropbox-card-expr-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dropboxcardexprdate {
            get {
                return this.dropboxcardexprdateField;
            }
            set {
                this.dropboxcardexprdateField = value;
                this.RaisePropertyChanged("dropboxcardexprdate");
            }
        }

        /// <summary>
        /// The card number is held as text, so leading zeros are kept, and it is written into the
        /// &lt;dropbox-card-nbr&gt; element exactly as assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("dropbox-card-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dropboxcardnbr {
            get {
                return this.dropboxcardnbrField;
            }
            set {
                this.dropboxcardnbrField = value;
                this.RaisePropertyChanged("dropboxcardnbr");
            }
        }

        /// <summary>
        /// A payment amount as text. It is not compared with couriercashamt or shipmentcostamt.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("dropbox-card-payment-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dropboxcardpaymentamt {
            get {
                return this.dropboxcardpaymentamtField;
            }
            set {
                this.dropboxcardpaymentamtField = value;
                this.RaisePropertyChanged("dropboxcardpaymentamt");
            }
        }

        /// <summary>
        /// City and state are independent strings. Nothing here checks that the state code fits the
        /// city name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("destination-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destinationcityname {
            get {
                return this.destinationcitynameField;
            }
            set {
                this.destinationcitynameField = value;
                this.RaisePropertyChanged("destinationcityname");
            }
        }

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

        /// <summary>
        /// A separate element from pkg-dim-volume above. Setting either leaves the other unchanged.
        /// </summary>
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

        [System.Xml.Serialization.XmlElementAttribute("dropbox-entry-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dropboxentrytype {
            get {
                return this.dropboxentrytypeField;
            }
            set {
                this.dropboxentrytypeField = value;
                this.RaisePropertyChanged("dropboxentrytype");
            }
        }

        /// <summary>
        /// Another entry-type string. It follows the same store-then-notify order as the rest.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("edr-sig-rec-entry-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string edrsigrecentrytype {
            get {
                return this.edrsigrecentrytypeField;
            }
            set {
                this.edrsigrecentrytypeField = value;
                this.RaisePropertyChanged("edrsigrecentrytype");
            }
        }

        /// <summary>
        /// The action code is plain text with no fixed set of values enforced.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("employee-action-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeeactioncode {
            get {
                return this.employeeactioncodeField;
            }
            set {
                this.employeeactioncodeField = value;
                this.RaisePropertyChanged("employeeactioncode");
            }
        }

        /// <summary>
        /// The employee-base-… properties and the employee-current-… properties further down form
        /// separate pairs for location, manager and status. Updating a current value never touches
        /// the matching base value, and the reverse holds too.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("employee-base-bus-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeebasebusid {
            get {
                return this.employeebasebusidField;
            }
            set {
                this.employeebasebusidField = value;
                this.RaisePropertyChanged("employeebasebusid");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("employee-base-loc-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeebaseloccd {
            get {
                return this.employeebaseloccdField;
            }
            set {
                this.employeebaseloccdField = value;
                this.RaisePropertyChanged("employeebaseloccd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("employee-base-mgr-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeebasemgrcd {
            get {
                return this.employeebasemgrcdField;
            }
            set {
                this.employeebasemgrcdField = value;
                this.RaisePropertyChanged("employeebasemgrcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("employee-base-position-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeebasepositiontype {
            get {
                return this.employeebasepositiontypeField;
            }
            set {
                this.employeebasepositiontypeField = value;
                this.RaisePropertyChanged("employeebasepositiontype");
            }
        }

        /// <summary>
        /// The base status code stays fixed unless assigned directly, even after
        /// employeecurrentstatuscd changes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("employee-base-status-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeebasestatuscd {
            get {
                return this.employeebasestatuscdField;
            }
            set {
                this.employeebasestatuscdField = value;
                this.RaisePropertyChanged("employeebasestatuscd");
            }
        }

        /// <summary>
        /// The current location code is kept apart from employeebaseloccd, so the two can differ
        /// without any reconciliation here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("employee-current-loc-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeecurrentloccd {
            get {
                return this.employeecurrentloccdField;
            }
            set {
                this.employeecurrentloccdField = value;
                this.RaisePropertyChanged("employeecurrentloccd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("employee-current-mgr-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeecurrentmgrcd {
            get {
                return this.employeecurrentmgrcdField;
            }
            set {
                this.employeecurrentmgrcdField = value;
                this.RaisePropertyChanged("employeecurrentmgrcd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("employee-current-status-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeecurrentstatuscd {
            get {
                return this.employeecurrentstatuscdField;
            }
            set {
                this.employeecurrentstatuscdField = value;
                this.RaisePropertyChanged("employeecurrentstatuscd");
            }
        }

        /// <summary>
        /// First name, last name and middle initial are three independent strings. No full name is
        /// composed, and no length limit is applied to the middle initial.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("employee-first-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeefirstname {
            get {
                return this.employeefirstnameField;
            }
            set {
                this.employeefirstnameField = value;
                this.RaisePropertyChanged("employeefirstname");
            }
        }

        /// <summary>
        /// The last-change date and time are split like the creation pair. Each assignment notifies
        /// on its own.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("employee-last-chg-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeelastchgdate {
            get {
                return this.employeelastchgdateField;
            }
            set {
                this.employeelastchgdateField = value;
                this.RaisePropertyChanged("employeelastchgdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("employee-last-chg-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeelastchgtime {
            get {
                return this.employeelastchgtimeField;
            }
            set {
                this.employeelastchgtimeField = value;
                this.RaisePropertyChanged("employeelastchgtime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("employee-last-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeelastname {
            get {
                return this.employeelastnameField;
            }
            set {
                this.employeelastnameField = value;
                this.RaisePropertyChanged("employeelastname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("employee-middle-init", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeemiddleinit {
            get {
                return this.employeemiddleinitField;
            }
            set {
                this.employeemiddleinitField = value;
                this.RaisePropertyChanged("employeemiddleinit");
            }
        }

        /// <summary>
        /// Stored verbatim as an organisation code string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("employee-perm-org-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string employeepermorgcode {
            get {
                return this.employeepermorgcodeField;
            }
            set {
                this.employeepermorgcodeField = value;
                this.RaisePropertyChanged("employeepermorgcode");
            }
        }

        /// <summary>
        /// The end time is kept as text. Paid hours are not computed from the start and end times.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("end-work-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string endworktime {
            get {
                return this.endworktimeField;
            }
            set {
                this.endworktimeField = value;
                this.RaisePropertyChanged("endworktime");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("envelope-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string envelopenbr {
            get {
                return this.envelopenbrField;
            }
            set {
                this.envelopenbrField = value;
                this.RaisePropertyChanged("envelopenbr");
            }
        }

        /// <summary>
        /// Held as received. It is not reconciled with the other time properties.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("famis-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string famistime {
            get {
                return this.famistimeField;
            }
            set {
                this.famistimeField = value;
                this.RaisePropertyChanged("famistime");
            }
        }

        /// <summary>
        /// A flag string, and independent of dayoffflag above.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("four-day-work-week-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fourdayworkweekflag {
            get {
                return this.fourdayworkweekflagField;
            }
            set {
                this.fourdayworkweekflagField = value;
                this.RaisePropertyChanged("fourdayworkweekflag");
            }
        }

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

        /// <summary>
        /// latepackages and latestops are counts kept as text. Neither is checked against
        /// pkgsoutfordelivery or pkgspickedup.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("late-packages", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string latepackages {
            get {
                return this.latepackagesField;
            }
            set {
                this.latepackagesField = value;
                this.RaisePropertyChanged("latepackages");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("late-stops", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string latestops {
            get {
                return this.latestopsField;
            }
            set {
                this.latestopsField = value;
                this.RaisePropertyChanged("latestops");
            }
        }

        /// <summary>
        /// The location and manager numbers are separate identifier strings. Neither is checked
        /// against the employee location or manager codes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("location-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string locationnbr {
            get {
                return this.locationnbrField;
            }
            set {
                this.locationnbrField = value;
                this.RaisePropertyChanged("locationnbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("manager-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string managernbr {
            get {
                return this.managernbrField;
            }
            set {
                this.managernbrField = value;
                this.RaisePropertyChanged("managernbr");
            }
        }

        /// <summary>
        /// The master-… properties are individual strings: entry type, form code, format code and
        /// reference number. Assigning one raises only its own name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("master-airbill-entry-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string masterairbillentrytype {
            get {
                return this.masterairbillentrytypeField;
            }
            set {
                this.masterairbillentrytypeField = value;
                this.RaisePropertyChanged("masterairbillentrytype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("master-form-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string masterformcode {
            get {
                return this.masterformcodeField;
            }
            set {
                this.masterformcodeField = value;
                this.RaisePropertyChanged("masterformcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("master-format-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string masterformatcode {
            get {
                return this.masterformatcodeField;
            }
            set {
                this.masterformatcodeField = value;
                this.RaisePropertyChanged("masterformatcode");
            }
        }

        /// <summary>
        /// The reference number stays text, so leading zeros and letters are preserved on a round
        /// trip.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("master-reference-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string masterreferencenumber {
            get {
                return this.masterreferencenumberField;
            }
            set {
                this.masterreferencenumberField = value;
                this.RaisePropertyChanged("masterreferencenumber");
            }
        }

        /// <summary>
        /// A flag as text, with its meaning left to callers.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("minisort-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string minisortflag {
            get {
                return this.minisortflagField;
            }
            set {
                this.minisortflagField = value;
                this.RaisePropertyChanged("minisortflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("miscellaneous-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string miscellaneousnbr {
            get {
                return this.miscellaneousnbrField;
            }
            set {
                this.miscellaneousnbrField = value;
                this.RaisePropertyChanged("miscellaneousnbr");
            }
        }

        /// <summary>
        /// A count as text. "2" serializes as &lt;number-of-checks&gt;2&lt;/number-of-checks&gt;.
        /// Nothing compares it with couriercheckamt.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("number-of-checks", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string numberofchecks {
            get {
                return this.numberofchecksField;
            }
            set {
                this.numberofchecksField = value;
                this.RaisePropertyChanged("numberofchecks");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("received-by-change", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string receivedbychange {
            get {
                return this.receivedbychangeField;
            }
            set {
                this.receivedbychangeField = value;
                this.RaisePropertyChanged("receivedbychange");
            }
        }

        /// <summary>
        /// Separate from pkgsroutedflag below, though the two names are similar. Setting one leaves
        /// the other unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("route-pkgs-later-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routepkgslaterflag {
            get {
                return this.routepkgslaterflagField;
            }
            set {
                this.routepkgslaterflagField = value;
                this.RaisePropertyChanged("routepkgslaterflag");
            }
        }

        /// <summary>
        /// Kept as a string so postal codes with leading zeros, such as "01234", keep their exact
        /// form.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("other-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string otherpostalcode {
            get {
                return this.otherpostalcodeField;
            }
            set {
                this.otherpostalcodeField = value;
                this.RaisePropertyChanged("otherpostalcode");
            }
        }

        /// <summary>
        /// Hours are stored as text, so a fractional value like "7.5" is written back exactly as
        /// given, with no rounding.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("paid-hours", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paidhours {
            get {
                return this.paidhoursField;
            }
            set {
                this.paidhoursField = value;
                this.RaisePropertyChanged("paidhours");
            }
        }

        /// <summary>
        /// The two package counts, out for delivery and picked up, are independent. No total is
        /// derived from them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pkgs-out-for-delivery", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgsoutfordelivery {
            get {
                return this.pkgsoutfordeliveryField;
            }
            set {
                this.pkgsoutfordeliveryField = value;
                this.RaisePropertyChanged("pkgsoutfordelivery");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkgs-picked-up", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgspickedup {
            get {
                return this.pkgspickedupField;
            }
            set {
                this.pkgspickedupField = value;
                this.RaisePropertyChanged("pkgspickedup");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pkgs-routed-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pkgsroutedflag {
            get {
                return this.pkgsroutedflagField;
            }
            set {
                this.pkgsroutedflagField = value;
                this.RaisePropertyChanged("pkgsroutedflag");
            }
        }

        /// <summary>
        /// The stop type is plain text with no enumeration enforced here.
        /// </summary>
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

        /// <summary>
        /// Ready time is text, and it is not ordered against closetime.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ready-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string readytime {
            get {
                return this.readytimeField;
            }
            set {
                this.readytimeField = value;
                this.RaisePropertyChanged("readytime");
            }
        }

        /// <summary>
        /// A reason code with no validation. Any string is accepted and notified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("reason-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reasoncode {
            get {
                return this.reasoncodeField;
            }
            set {
                this.reasoncodeField = value;
                this.RaisePropertyChanged("reasoncode");
            }
        }

        /// <summary>
        /// The scheduled start is the counterpart of actualstarttime. The two are never compared
        /// inside this class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("sched-start-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string schedstarttime {
            get {
                return this.schedstarttimeField;
            }
            set {
                this.schedstarttimeField = value;
                this.RaisePropertyChanged("schedstarttime");
            }
        }

        /// <summary>
        /// A cost amount kept as text, with no currency or decimal format imposed.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shipment-cost-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentcostamt {
            get {
                return this.shipmentcostamtField;
            }
            set {
                this.shipmentcostamtField = value;
                this.RaisePropertyChanged("shipmentcostamt");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("track-transmit-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tracktransmitcode {
            get {
                return this.tracktransmitcodeField;
            }
            set {
                this.tracktransmitcodeField = value;
                this.RaisePropertyChanged("tracktransmitcode");
            }
        }

        /// <summary>
        /// A work code held verbatim. Assigning it raises only "workcode".
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("work-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string workcode {
            get {
                return this.workcodeField;
            }
            set {
                this.workcodeField = value;
                this.RaisePropertyChanged("workcode");
            }
        }

        /// <summary>
        /// The vehicle number is a string, so mixed letters and digits are stored unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("vehicle-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vehiclenbr {
            get {
                return this.vehiclenbrField;
            }
            set {
                this.vehiclenbrField = value;
                this.RaisePropertyChanged("vehiclenbr");
            }
        }

        /// <summary>
        /// Stored as supplied, not computed from otherpostalcode or destinationcityname. Any
        /// mismatch detection happens outside this class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("zip-city-mismatch-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string zipcitymismatchcode {
            get {
                return this.zipcitymismatchcodeField;
            }
            set {
                this.zipcitymismatchcodeField = value;
                this.RaisePropertyChanged("zipcitymismatchcode");
            }
        }

        /// <summary>
        /// releaseattachedflag and shipperreleaseflag are independent flags. Setting one does not
        /// imply or clear the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("release-attached-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string releaseattachedflag {
            get {
                return this.releaseattachedflagField;
            }
            set {
                this.releaseattachedflagField = value;
                this.RaisePropertyChanged("releaseattachedflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("shipper-release-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperreleaseflag {
            get {
                return this.shipperreleaseflagField;
            }
            set {
                this.shipperreleaseflagField = value;
                this.RaisePropertyChanged("shipperreleaseflag");
            }
        }

        /// <summary>
        /// The time zone is held as text only. None of the time properties in this record is
        /// shifted or converted by it, so every time value stays exactly as received.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("event-time-zone", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventtimezone {
            get {
                return this.eventtimezoneField;
            }
            set {
                // As in every setter here, the field is updated before the notification fires, so
                // an "eventtimezone" listener reads the new zone string.
                this.eventtimezoneField = value;
                this.RaisePropertyChanged("eventtimezone");
            }
        }
    }
}
