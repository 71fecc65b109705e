/*
 * Maps a long run of XML elements onto MasterList properties so that XmlSerializer can read and
 * write them. Each property is either a string or a nested group object. When XML is read,
 * XmlSerializer calls each setter once per matching element. The setter stores the value in its
 * backing field and then passes the property's C# name to RaisePropertyChanged. When XML is
 * written, the getters supply the element contents. The properties share no state beyond their own
 * fields, and no call order is required between them.
 */
namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;

    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {
        /// <summary>
        /// XmlSerializer binds this property to the element named in the attribute, not to the C#
        /// name. The hyphens in "rej-que-cons-create-loc-id" appear on the wire, while the property
        /// name drops them. Renaming the property leaves the XML unchanged, but editing this string
        /// changes what is read and written. Form=Unqualified means the element carries no
        /// namespace, so a reader only matches it in the empty namespace.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("rej-que-cons-create-loc-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rejqueconscreatelocid {
            get {
                return this.rejqueconscreatelocidField;
            }
            set {
                // The field is written before the notification. A PropertyChanged handler that
                // reads rejqueconscreatelocid back therefore already sees the new value. If the
                // notification path throws, the new value stays stored.
                this.rejqueconscreatelocidField = value;
                // The literal is the C# property name, not the XML element name, so a listener
                // filtering on "rej-que-cons-create-loc-id" never matches. The compiler does not
                // check this string, so renaming the property without it breaks such listeners
                // silently.
                this.RaisePropertyChanged("rejqueconscreatelocid");
            }
        }

        /// <summary>
        /// The date is held as plain text and is not parsed, so whatever arrives is stored and
        /// written back verbatim. Ordering two of these values with string comparison is textual.
        /// It only tracks time order if every value uses one fixed-width format with the largest
        /// unit first.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("rej-que-cons-create-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rejqueconscreatedate {
            get {
                return this.rejqueconscreatedateField;
            }
            set {
                // The setter never compares against the current value, so assigning the same date
                // twice produces two notifications.
                this.rejqueconscreatedateField = value;
                this.RaisePropertyChanged("rejqueconscreatedate");
            }
        }

        /// <summary>
        /// The flag is a string, not a bool, so any text is accepted. For example, "Y", "y" and "1"
        /// are three distinct stored values, and nothing here normalises them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("commercial-food-shipment-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commercialfoodshipmentflag {
            get {
                return this.commercialfoodshipmentflagField;
            }
            set {
                // XmlSerializer calls this setter while deserializing, so this notification fires
                // once per element read, even while the rest of the object is still being filled.
                this.commercialfoodshipmentflagField = value;
                this.RaisePropertyChanged("commercialfoodshipmentflag");
            }
        }

        /// <summary>
        /// A null value is left out of the output entirely, because IsNullable defaults to false on
        /// XmlElementAttribute. An empty string is written as an empty element, and reading that
        /// empty element gives back "" rather than null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("customs-shipment-packaging-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customsshipmentpackagingtypecd {
            get {
                return this.customsshipmentpackagingtypecdField;
            }
            set {
                this.customsshipmentpackagingtypecdField = value;
                this.RaisePropertyChanged("customsshipmentpackagingtypecd");
            }
        }

        /// <summary>
        /// Element matching is case-sensitive. An element spelled "Operational-Pickup-Stop-Type"
        /// would not bind here and would be treated by XmlSerializer as unknown content.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("operational-pickup-stop-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string operationalpickupstoptype {
            get {
                return this.operationalpickupstoptypeField;
            }
            set {
                this.operationalpickupstoptypeField = value;
                this.RaisePropertyChanged("operationalpickupstoptype");
            }
        }

        /// <summary>
        /// Keeping this number as a string preserves its exact digits. For example, "0042"
        /// round-trips as "0042", where an integer property would write 42.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prior-notice-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string priornoticenbr {
            get {
                return this.priornoticenbrField;
            }
            set {
                this.priornoticenbrField = value;
                this.RaisePropertyChanged("priornoticenbr");
            }
        }

        /// <summary>
        /// This is a nested group, serialized as a child element whose contents come from that
        /// type's own members. Replacing the whole object goes through this setter and notifies.
        /// Changing a member of the object already held does not pass through here, so that edit
        /// raises no shprrefnotesgroup notification from this class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shpr-ref-notes-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListShprrefnotesgroup shprrefnotesgroup {
            get {
                return this.shprrefnotesgroupField;
            }
            set {
                // The setter accepts null, and a null group omits the "shpr-ref-notes-group"
                // element on write. Code reading this property after loading XML that lacks the
                // element must allow for null.
                this.shprrefnotesgroupField = value;
                this.RaisePropertyChanged("shprrefnotesgroup");
            }
        }

        /// <summary>
        /// If "msg-trace-audit-group" is absent from the input, XmlSerializer never calls this
        /// setter. The property keeps whatever the object held when it was created, and no
        /// notification is raised for it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("msg-trace-audit-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListMsgtraceauditgroup msgtraceauditgroup {
            get {
                return this.msgtraceauditgroupField;
            }
            set {
                this.msgtraceauditgroupField = value;
                this.RaisePropertyChanged("msgtraceauditgroup");
            }
        }

        /// <summary>
        /// The digit in "intl-mail-item-1-nbr" is kept in the property name as intlmailitem1nbr.
        /// This value is stored independently of intlmailitem2nbr below, and nothing links the two.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("intl-mail-item-1-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string intlmailitem1nbr {
            get {
                return this.intlmailitem1nbrField;
            }
            set {
                this.intlmailitem1nbrField = value;
                this.RaisePropertyChanged("intlmailitem1nbr");
            }
        }

        /// <summary>
        /// Setting this number does not touch intlmailitem1nbr. Each of the pair notifies on its
        /// own, so filling both gives two separate notifications.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("intl-mail-item-2-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string intlmailitem2nbr {
            get {
                return this.intlmailitem2nbrField;
            }
            set {
                this.intlmailitem2nbrField = value;
                this.RaisePropertyChanged("intlmailitem2nbr");
            }
        }

        /// <summary>
        /// The unit number is stored as given, without any length or digit check, so non-numeric
        /// text is accepted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("intl-mail-unit-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string intlmailunitnbr {
            get {
                return this.intlmailunitnbrField;
            }
            set {
                this.intlmailunitnbrField = value;
                this.RaisePropertyChanged("intlmailunitnbr");
            }
        }

        /// <summary>
        /// Although the element name ends in "grp", this property is a plain string. It is written
        /// as a text-only element, unlike the group properties whose types are not string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pstl-vldtn-imprinter-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pstlvldtnimprintergrp {
            get {
                return this.pstlvldtnimprintergrpField;
            }
            set {
                this.pstlvldtnimprintergrpField = value;
                this.RaisePropertyChanged("pstlvldtnimprintergrp");
            }
        }

        /// <summary>
        /// The total is carried as text and is never computed or checked here. A value such as "3"
        /// is stored as supplied and is not compared against any other property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("address-total", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string addresstotal {
            get {
                return this.addresstotalField;
            }
            set {
                this.addresstotalField = value;
                this.RaisePropertyChanged("addresstotal");
            }
        }

        /// <summary>
        /// Like the other flags, this is free text. Its meaning is left entirely to the code that
        /// reads it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("counter-rate-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string counterrateflag {
            get {
                return this.counterrateflagField;
            }
            set {
                this.counterrateflagField = value;
                this.RaisePropertyChanged("counterrateflag");
            }
        }

        /// <summary>
        /// The indicator is stored verbatim, and no set of allowed values is enforced by this
        /// setter.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("idf-master-child-indicator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string idfmasterchildindicator {
            get {
                return this.idfmasterchildindicatorField;
            }
            set {
                this.idfmasterchildindicatorField = value;
                this.RaisePropertyChanged("idfmasterchildindicator");
            }
        }

        /// <summary>
        /// The weight is kept as text, so "12.50" and "12.5" are different strings. Equality checks
        /// on mbwratedweight compare characters, not quantities.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("mbw-rated-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mbwratedweight {
            get {
                return this.mbwratedweightField;
            }
            set {
                this.mbwratedweightField = value;
                this.RaisePropertyChanged("mbwratedweight");
            }
        }

        /// <summary>
        /// The code is stored as given. Assigning null later removes "min-charge-cd" from
        /// subsequently written XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("min-charge-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string minchargecd {
            get {
                return this.minchargecdField;
            }
            set {
                this.minchargecdField = value;
                this.RaisePropertyChanged("minchargecd");
            }
        }

        /// <summary>
        /// This class does no culture-dependent parsing, so "1,25" and "1.25" both pass through
        /// untouched. Converting the rate to a number is left to whoever reads the property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("payor-exchange-rate", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string payorexchangerate {
            get {
                return this.payorexchangerateField;
            }
            set {
                this.payorexchangerateField = value;
                this.RaisePropertyChanged("payorexchangerate");
            }
        }

        /// <summary>
        /// The tracking number is held as a string, so leading zeros and long digit runs are kept
        /// exactly. A numeric type could drop the zeros or overflow on a value longer than it can
        /// hold.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("return-to-shipper-tracking-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string returntoshippertrackingnbr {
            get {
                return this.returntoshippertrackingnbrField;
            }
            set {
                this.returntoshippertrackingnbrField = value;
                this.RaisePropertyChanged("returntoshippertrackingnbr");
            }
        }

        /// <summary>
        /// The setter neither trims nor changes case. A code with a trailing space is therefore a
        /// different value from the same code without it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("dispatch-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dispatchlocationcode {
            get {
                return this.dispatchlocationcodeField;
            }
            set {
                this.dispatchlocationcodeField = value;
                this.RaisePropertyChanged("dispatchlocationcode");
            }
        }

        /// <summary>
        /// This element name and its C# name differ only by the removed hyphens, which is the
        /// pattern every property here follows.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("famis-reporting-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string famisreportinglocationcode {
            get {
                return this.famisreportinglocationcodeField;
            }
            set {
                this.famisreportinglocationcodeField = value;
                this.RaisePropertyChanged("famisreportinglocationcode");
            }
        }

        /// <summary>
        /// The barcode text is kept exactly as received. No check digit or length is validated in
        /// this setter.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("grnd-package-barcode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string grndpackagebarcode {
            get {
                return this.grndpackagebarcodeField;
            }
            set {
                this.grndpackagebarcodeField = value;
                this.RaisePropertyChanged("grndpackagebarcode");
            }
        }

        /// <summary>
        /// The code is stored as text and never converted to a time value here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ready-time-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string readytimecode {
            get {
                return this.readytimecodeField;
            }
            set {
                this.readytimecodeField = value;
                this.RaisePropertyChanged("readytimecode");
            }
        }

        /// <summary>
        /// A reason code of "" is written as an empty element, while null omits the element.
        /// Downstream readers can therefore tell "present but blank" from "absent".
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("mbg-exclusion-reason-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mbgexclusionreasoncode {
            get {
                return this.mbgexclusionreasoncodeField;
            }
            set {
                this.mbgexclusionreasoncodeField = value;
                this.RaisePropertyChanged("mbgexclusionreasoncode");
            }
        }

        /// <summary>
        /// This description and pickupaddressvldndesc below are separate fields with separate
        /// notifications, and assigning one leaves the other unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("recipient-address-vldn-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaddressvldndesc {
            get {
                return this.recipientaddressvldndescField;
            }
            set {
                this.recipientaddressvldndescField = value;
                this.RaisePropertyChanged("recipientaddressvldndesc");
            }
        }

        /// <summary>
        /// As with every setter in this file, the notification fires even when the new description
        /// equals the old one.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pickup-address-vldn-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pickupaddressvldndesc {
            get {
                return this.pickupaddressvldndescField;
            }
            set {
                this.pickupaddressvldndescField = value;
                this.RaisePropertyChanged("pickupaddressvldndesc");
            }
        }

        /// <summary>
        /// The split number is not parsed, so "01" and "1" remain different values.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("split-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string splitnbr {
            get {
                return this.splitnbrField;
            }
            set {
                this.splitnbrField = value;
                this.RaisePropertyChanged("splitnbr");
            }
        }

        /// <summary>
        /// The element name "sqi-group" comes from the attribute, not from the type name SQIgrp.
        /// This property's type follows a different naming pattern from the MasterList-prefixed
        /// groups but serializes the same way, as a nested child element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("sqi-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SQIgrp sqigroup {
            get {
                return this.sqigroupField;
            }
            set {
                // Only replacing the SQIgrp reference reaches this line. Edits made through a
                // reference obtained from the getter are not announced under "sqigroup".
                this.sqigroupField = value;
                this.RaisePropertyChanged("sqigroup");
            }
        }

        /// <summary>
        /// The sub-type code is plain text with no enforced range.
        /// </summary>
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

        /// <summary>
        /// The commit trace group is nested. A null value drops the whole "commit-trace-group"
        /// element, including all its children, from the output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("commit-trace-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListCommittracegroup committracegroup {
            get {
                return this.committracegroupField;
            }
            set {
                this.committracegroupField = value;
                this.RaisePropertyChanged("committracegroup");
            }
        }

        /// <summary>
        /// The element is bound by the attribute string "lpar-express-sqi-grp", so the type name
        /// LPAReSQIgrp has no effect on the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("lpar-express-sqi-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAReSQIgrp lparexpresssqigrp {
            get {
                return this.lparexpresssqigrpField;
            }
            set {
                this.lparexpresssqigrpField = value;
                this.RaisePropertyChanged("lparexpresssqigrp");
            }
        }

        /// <summary>
        /// This is the first of three "drop-" properties. Each is stored and announced
        /// independently, so setting all three raises three notifications in the order the calls
        /// are made.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("drop-access-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dropaccesstypecd {
            get {
                return this.dropaccesstypecdField;
            }
            set {
                this.dropaccesstypecdField = value;
                this.RaisePropertyChanged("dropaccesstypecd");
            }
        }

        /// <summary>
        /// The channel code is accepted as any string, including empty.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("drop-channel-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dropchannelcd {
            get {
                return this.dropchannelcdField;
            }
            set {
                this.dropchannelcdField = value;
                this.RaisePropertyChanged("dropchannelcd");
            }
        }

        /// <summary>
        /// The location code is kept verbatim, and no case folding takes place.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("drop-location-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string droplocationcd {
            get {
                return this.droplocationcdField;
            }
            set {
                this.droplocationcdField = value;
                this.RaisePropertyChanged("droplocationcd");
            }
        }

        /// <summary>
        /// The code is stored without any mapping to a fixed set of values.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("usdom-intl-intracntry-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string usdomintlintracntrycode {
            get {
                return this.usdomintlintracntrycodeField;
            }
            set {
                this.usdomintlintracntrycodeField = value;
                this.RaisePropertyChanged("usdomintlintracntrycode");
            }
        }

        /// <summary>
        /// Assigning a new adjustment group replaces the reference held in the field. Afterwards,
        /// the getter returns whatever object was last assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("commit-adjustment-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListCommitadjustmentgroup commitadjustmentgroup {
            get {
                return this.commitadjustmentgroupField;
            }
            set {
                this.commitadjustmentgroupField = value;
                this.RaisePropertyChanged("commitadjustmentgroup");
            }
        }

        /// <summary>
        /// The reference type code is free text here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("group-ref-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string groupreftypecd {
            get {
                return this.groupreftypecdField;
            }
            set {
                this.groupreftypecdField = value;
                this.RaisePropertyChanged("groupreftypecd");
            }
        }

        /// <summary>
        /// The flag is a string, so this class never applies daylight-saving logic to any of the
        /// date or time strings it holds.
        /// </summary>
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

        /// <summary>
        /// The flag value is stored as supplied. Note that famisflg and famisreportinglocationcode
        /// are independent of each other.
        /// </summary>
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

        /// <summary>
        /// The element name comes from "mainframe-edit-group", and Mainframeeditgrp is only the
        /// type used to read and write its contents.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("mainframe-edit-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Mainframeeditgrp mainframeeditgroup {
            get {
                return this.mainframeeditgroupField;
            }
            set {
                this.mainframeeditgroupField = value;
                this.RaisePropertyChanged("mainframeeditgroup");
            }
        }

        /// <summary>
        /// The unique id is a string, so uniqueness is not checked here. Two MasterList objects can
        /// hold the same value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("regular-pickup-unique-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string regularpickupuniqueid {
            get {
                return this.regularpickupuniqueidField;
            }
            set {
                this.regularpickupuniqueidField = value;
                this.RaisePropertyChanged("regularpickupuniqueid");
            }
        }

        /// <summary>
        /// This is a text flag. No numeric arithmetic takes place in this property, and its value
        /// is just stored.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("overflow-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string overflowflg {
            get {
                return this.overflowflgField;
            }
            set {
                this.overflowflgField = value;
                this.RaisePropertyChanged("overflowflg");
            }
        }

        /// <summary>
        /// The district code, like the region code below, is stored without cross-checking against
        /// the other location properties.
        /// </summary>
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

        /// <summary>
        /// The region code is kept as text. Whether it agrees with districtlocationcode is never
        /// tested in this class.
        /// </summary>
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

        /// <summary>
        /// The pickup type code is stored as given, separately from operationalpickupstoptype.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pickup-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pickuptypecd {
            get {
                return this.pickuptypecdField;
            }
            set {
                this.pickuptypecdField = value;
                this.RaisePropertyChanged("pickuptypecd");
            }
        }

        /// <summary>
        /// The event type code is free text. This setter does not change eventdesc or
        /// eventinfogroup.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("event-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventtypecd {
            get {
                return this.eventtypecdField;
            }
            set {
                this.eventtypecdField = value;
                this.RaisePropertyChanged("eventtypecd");
            }
        }

        /// <summary>
        /// The serial code is kept as a string, so any leading zeros survive a round trip.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("fklft-scale-serial-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fklftscaleserialcd {
            get {
                return this.fklftscaleserialcdField;
            }
            set {
                this.fklftscaleserialcdField = value;
                this.RaisePropertyChanged("fklftscaleserialcd");
            }
        }

        /// <summary>
        /// The count is a string, so sorting counts as text puts "10" before "9". Convert the value
        /// before comparing counts as numbers.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("operational-scan-count", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string operationalscancount {
            get {
                return this.operationalscancountField;
            }
            set {
                this.operationalscancountField = value;
                this.RaisePropertyChanged("operationalscancount");
            }
        }

        /// <summary>
        /// The date and prevsvccommittime below are set separately. A listener reacting to the
        /// date's notification may still see the old time, because the time setter has not run yet.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prev-svc-commit-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevsvccommitdate {
            get {
                return this.prevsvccommitdateField;
            }
            set {
                this.prevsvccommitdateField = value;
                this.RaisePropertyChanged("prevsvccommitdate");
            }
        }

        /// <summary>
        /// Storing the time as a string means no time zone or format is applied or checked here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prev-svc-commit-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevsvccommittime {
            get {
                return this.prevsvccommittimeField;
            }
            set {
                this.prevsvccommittimeField = value;
                this.RaisePropertyChanged("prevsvccommittime");
            }
        }

        /// <summary>
        /// A null old-service-packaging group leaves the element out of the XML. A non-null group
        /// is written with whatever contents that object holds at serialization time.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("old-service-packaging-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Oldservicepackaginggrp oldservicepackaginggroup {
            get {
                return this.oldservicepackaginggroupField;
            }
            set {
                this.oldservicepackaginggroupField = value;
                this.RaisePropertyChanged("oldservicepackaginggroup");
            }
        }

        /// <summary>
        /// The barcode group is nested. Serialization reads the object through this getter at write
        /// time, so later edits to that object appear in the next output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("track-item-barcode-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListTrackitembarcodegroup trackitembarcodegroup {
            get {
                return this.trackitembarcodegroupField;
            }
            set {
                this.trackitembarcodegroupField = value;
                this.RaisePropertyChanged("trackitembarcodegroup");
            }
        }

        /// <summary>
        /// This is the first of three barcode strings. Each is stored independently of the others
        /// and of trackitembarcodegroup.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("barcode-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string barcodedesc {
            get {
                return this.barcodedescField;
            }
            set {
                this.barcodedescField = value;
                this.RaisePropertyChanged("barcodedesc");
            }
        }

        /// <summary>
        /// The state code is accepted as any text, and no transition between states is enforced.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("barcode-state-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string barcodestatecd {
            get {
                return this.barcodestatecdField;
            }
            set {
                this.barcodestatecdField = value;
                this.RaisePropertyChanged("barcodestatecd");
            }
        }

        /// <summary>
        /// The symbology code is stored as given and is not used here to interpret
        /// grndpackagebarcode or any other barcode value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("barcode-symbology-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string barcodesymbologycd {
            get {
                return this.barcodesymbologycdField;
            }
            set {
                this.barcodesymbologycdField = value;
                this.RaisePropertyChanged("barcodesymbologycd");
            }
        }

        /// <summary>
        /// The property name thisisatestdesc follows the element name "this-is-a-test-desc" with
        /// the hyphens dropped. Its value is handled like every other string here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("this-is-a-test-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string thisisatestdesc {
            get {
                return this.thisisatestdescField;
            }
            set {
                this.thisisatestdescField = value;
                this.RaisePropertyChanged("thisisatestdesc");
            }
        }

        /// <summary>
        /// The position description is kept verbatim.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("msg-position-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msgpositiondesc {
            get {
                return this.msgpositiondescField;
            }
            set {
                this.msgpositiondescField = value;
                this.RaisePropertyChanged("msgpositiondesc");
            }
        }

        /// <summary>
        /// This setter does not compute or verify the hash description. It stores whatever string
        /// the caller or the XML supplies.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("msg-hash-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msghashdesc {
            get {
                return this.msghashdescField;
            }
            set {
                this.msghashdescField = value;
                this.RaisePropertyChanged("msghashdesc");
            }
        }

        /// <summary>
        /// The reroute destination code is plain text, independent of the other location codes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cour-reroute-dest-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string courreroutedestlocationcode {
            get {
                return this.courreroutedestlocationcodeField;
            }
            set {
                this.courreroutedestlocationcodeField = value;
                this.RaisePropertyChanged("courreroutedestlocationcode");
            }
        }

        /// <summary>
        /// The event info group follows the same reference-replacement rule as the other groups.
        /// Only assigning a new object raises "eventinfogroup".
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("event-info-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListEventinfogroup eventinfogroup {
            get {
                return this.eventinfogroupField;
            }
            set {
                this.eventinfogroupField = value;
                this.RaisePropertyChanged("eventinfogroup");
            }
        }

        /// <summary>
        /// The element name "dispatch-header-group" is fixed by the attribute. The type
        /// Dispatchheadergrp only determines what is written inside it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("dispatch-header-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Dispatchheadergrp dispatchheadergroup {
            get {
                return this.dispatchheadergroupField;
            }
            set {
                this.dispatchheadergroupField = value;
                this.RaisePropertyChanged("dispatchheadergroup");
            }
        }

        /// <summary>
        /// The flag is stored as text with no allowed-value check.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("power-station-pup-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string powerstationpupflag {
            get {
                return this.powerstationpupflagField;
            }
            set {
                this.powerstationpupflagField = value;
                this.RaisePropertyChanged("powerstationpupflag");
            }
        }

        /// <summary>
        /// Version numbers stay strings, so "2.10" and "2.9" compare textually. A string ordering
        /// would place "2.10" first.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ursa-version-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ursaversionnbr {
            get {
                return this.ursaversionnbrField;
            }
            set {
                this.ursaversionnbrField = value;
                this.RaisePropertyChanged("ursaversionnbr");
            }
        }

        /// <summary>
        /// The version is kept as text in the same way as ursaversionnbr, and the two are unrelated
        /// in this code.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("rom-version-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string romversionnbr {
            get {
                return this.romversionnbrField;
            }
            set {
                this.romversionnbrField = value;
                this.RaisePropertyChanged("romversionnbr");
            }
        }

        /// <summary>
        /// The description is free text. Setting it does not alter eventtypecd.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("event-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventdesc {
            get {
                return this.eventdescField;
            }
            set {
                this.eventdescField = value;
                this.RaisePropertyChanged("eventdesc");
            }
        }

        /// <summary>
        /// The day quantity is a string, so "03" and "3" are distinct values and are written back
        /// exactly as stored.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("comit-days-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string comitdaysqty {
            get {
                return this.comitdaysqtyField;
            }
            set {
                this.comitdaysqtyField = value;
                this.RaisePropertyChanged("comitdaysqty");
            }
        }

        /// <summary>
        /// No relation to maxdeliveryspanminuteqty is enforced. For example, a span of "90" with a
        /// maximum of "60" is accepted without complaint.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("delivery-span-minute-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliveryspanminuteqty {
            get {
                return this.deliveryspanminuteqtyField;
            }
            set {
                this.deliveryspanminuteqtyField = value;
                this.RaisePropertyChanged("deliveryspanminuteqty");
            }
        }

        /// <summary>
        /// The maximum is stored independently of deliveryspanminuteqty and totalspanminuteqty, and
        /// none of them is derived from the others here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("max-delivery-span-minute-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string maxdeliveryspanminuteqty {
            get {
                return this.maxdeliveryspanminuteqtyField;
            }
            set {
                this.maxdeliveryspanminuteqtyField = value;
                this.RaisePropertyChanged("maxdeliveryspanminuteqty");
            }
        }

        /// <summary>
        /// The eligibility code is stored verbatim.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("piece-elig-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pieceeligcode {
            get {
                return this.pieceeligcodeField;
            }
            set {
                this.pieceeligcodeField = value;
                this.RaisePropertyChanged("pieceeligcode");
            }
        }

        /// <summary>
        /// This flag and shipmentfailureflag are separate strings. Setting one never changes the
        /// other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("piece-failure-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string piecefailureflag {
            get {
                return this.piecefailureflagField;
            }
            set {
                this.piecefailureflagField = value;
                this.RaisePropertyChanged("piecefailureflag");
            }
        }

        /// <summary>
        /// The minute quantity is kept as text and is not summed into totalspanminuteqty by this
        /// class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("piece-span-minute-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string piecespanminuteqty {
            get {
                return this.piecespanminuteqtyField;
            }
            set {
                this.piecespanminuteqtyField = value;
                this.RaisePropertyChanged("piecespanminuteqty");
            }
        }

        /// <summary>
        /// The eligibility flag is free text with no normalisation.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shipment-elig-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmenteligflag {
            get {
                return this.shipmenteligflagField;
            }
            set {
                this.shipmenteligflagField = value;
                this.RaisePropertyChanged("shipmenteligflag");
            }
        }

        /// <summary>
        /// The unit is carried as text. Nothing here converts any volume value between units.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("dim-volume-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dimvolumeuom {
            get {
                return this.dimvolumeuomField;
            }
            set {
                this.dimvolumeuomField = value;
                this.RaisePropertyChanged("dimvolumeuom");
            }
        }

        /// <summary>
        /// The failure flag is stored as given and notified on every assignment.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shipment-failure-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentfailureflag {
            get {
                return this.shipmentfailureflagField;
            }
            set {
                this.shipmentfailureflagField = value;
                this.RaisePropertyChanged("shipmentfailureflag");
            }
        }

        /// <summary>
        /// The total is not calculated from the other span fields. Whatever value is assigned or
        /// read from XML is the value returned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("total-span-minute-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string totalspanminuteqty {
            get {
                return this.totalspanminuteqtyField;
            }
            set {
                this.totalspanminuteqtyField = value;
                this.RaisePropertyChanged("totalspanminuteqty");
            }
        }

        /// <summary>
        /// The association type code is plain text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("association-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string associationtypecode {
            get {
                return this.associationtypecodeField;
            }
            set {
                this.associationtypecodeField = value;
                this.RaisePropertyChanged("associationtypecode");
            }
        }

        /// <summary>
        /// The business entity group is written under "business-entity-grp-md" when non-null and
        /// omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("business-entity-grp-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListBusinessentitygrpmd businessentitygrpmd {
            get {
                return this.businessentitygrpmdField;
            }
            set {
                this.businessentitygrpmdField = value;
                this.RaisePropertyChanged("businessentitygrpmd");
            }
        }

        /// <summary>
        /// The old packaging type and the old base service code below are independent strings, each
        /// with its own notification.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("rex-old-packaging-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rexoldpackagingtype {
            get {
                return this.rexoldpackagingtypeField;
            }
            set {
                this.rexoldpackagingtypeField = value;
                this.RaisePropertyChanged("rexoldpackagingtype");
            }
        }

        /// <summary>
        /// The service code is stored without validation against any list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("rex-old-base-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rexoldbaseservicecd {
            get {
                return this.rexoldbaseservicecdField;
            }
            set {
                this.rexoldbaseservicecdField = value;
                this.RaisePropertyChanged("rexoldbaseservicecd");
            }
        }

        /// <summary>
        /// This flag is text, so the setter accepts values other than a yes/no pair.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("copied-label-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string copiedlabelflag {
            get {
                return this.copiedlabelflagField;
            }
            set {
                this.copiedlabelflagField = value;
                this.RaisePropertyChanged("copiedlabelflag");
            }
        }

        /// <summary>
        /// The delivery group is nested. The getter returns whatever was last stored, and null
        /// means the element is not written.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shipment-delivery-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListShipmentdeliverygroup shipmentdeliverygroup {
            get {
                return this.shipmentdeliverygroupField;
            }
            set {
                this.shipmentdeliverygroupField = value;
                this.RaisePropertyChanged("shipmentdeliverygroup");
            }
        }

        /// <summary>
        /// The arrival scan group follows the same rule. Replacing it notifies, but editing its
        /// members does not notify through this property.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("arrival-scan-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListArrivalscangroup arrivalscangroup {
            get {
                return this.arrivalscangroupField;
            }
            set {
                this.arrivalscangroupField = value;
                this.RaisePropertyChanged("arrivalscangroup");
            }
        }

        /// <summary>
        /// The quantity is a string, so no arithmetic or range check applies here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("freight-handling-unit-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string freighthandlingunitqty {
            get {
                return this.freighthandlingunitqtyField;
            }
            set {
                this.freighthandlingunitqtyField = value;
                this.RaisePropertyChanged("freighthandlingunitqty");
            }
        }

        /// <summary>
        /// The description is stored verbatim.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cod-payable-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codpayabledesc {
            get {
                return this.codpayabledescField;
            }
            set {
                this.codpayabledescField = value;
                this.RaisePropertyChanged("codpayabledesc");
            }
        }

        /// <summary>
        /// The message version is text, so "01" keeps its leading zero on output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("msg-version-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string msgversionnbr {
            get {
                return this.msgversionnbrField;
            }
            set {
                this.msgversionnbrField = value;
                this.RaisePropertyChanged("msgversionnbr");
            }
        }

        /// <summary>
        /// The verification quantity is not compared with any piece count held elsewhere in this
        /// class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("piece-verification-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pieceverificationqty {
            get {
                return this.pieceverificationqtyField;
            }
            set {
                this.pieceverificationqtyField = value;
                this.RaisePropertyChanged("pieceverificationqty");
            }
        }

        /// <summary>
        /// The tax id is held as a string so that leading zeros and any punctuation survive
        /// unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("recipient-tax-id-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipienttaxidnbr {
            get {
                return this.recipienttaxidnbrField;
            }
            set {
                this.recipienttaxidnbrField = value;
                this.RaisePropertyChanged("recipienttaxidnbr");
            }
        }

        /// <summary>
        /// The coverage code is stored as given, with no allowed-value check.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shipment-insurance-coverage-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentinsurancecoveragecode {
            get {
                return this.shipmentinsurancecoveragecodeField;
            }
            set {
                this.shipmentinsurancecoveragecodeField = value;
                this.RaisePropertyChanged("shipmentinsurancecoveragecode");
            }
        }

        /// <summary>
        /// This tax id is independent of recipienttaxidnbr. The two may even hold the same string.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shipper-tax-id-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shippertaxidnbr {
            get {
                return this.shippertaxidnbrField;
            }
            set {
                this.shippertaxidnbrField = value;
                this.RaisePropertyChanged("shippertaxidnbr");
            }
        }

        /// <summary>
        /// The currency code is plain text. Nothing here checks its length or letter case.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("payment-amount-currency-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paymentamountcurrencycode {
            get {
                return this.paymentamountcurrencycodeField;
            }
            set {
                this.paymentamountcurrencycodeField = value;
                this.RaisePropertyChanged("paymentamountcurrencycode");
            }
        }

        /// <summary>
        /// The timestamp is stored as text and never parsed here, so its format is whatever the
        /// sender used. It is written back unchanged.
        /// </summary>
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
    }
}
