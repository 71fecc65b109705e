/*
 * Declares a run of XML-bound properties on MasterList. Each one ties a hyphenated, unqualified
 * XML element to a backing field and reports every assignment through RaisePropertyChanged.
 * XmlSerializer uses the XmlElementAttribute names to map elements such as prev-ship-date onto
 * properties such as prevshipdate. It calls the setters while reading a document and the getters
 * while writing one. Most members are strings, so timestamps, flags, counts, weights and codes
 * pass through as raw text with no parsing or checks. The enhancement members and the
 * MasterList-prefixed detail members hold nested objects that serialize as child elements. No
 * property reads or updates another, so they can be assigned in any order.
 */
namespace PriraVik.Becaon.WebServices.UploadScan {
    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {

        /// <summary>
        /// The string "shared-employee-number" is the name matched against documents, and XML
        /// element names compare case-sensitively. Renaming the C# property leaves the wire format
        /// unchanged, but editing this string stops existing documents from binding here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shared-employee-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedemployeenumber {
            get {
                // Returns the stored value as is, with no fallback or trimming. When XmlSerializer
                // writes the object and this returns null, the element is left out entirely rather
                // than written empty.
                return this.sharedemployeenumberField;
            }
            set {
                // The value is stored before the notification is sent. A listener that reads
                // sharedemployeenumber from its handler therefore already sees the new value;
                // reversing the two lines would show it the old one.
                this.sharedemployeenumberField = value;
                // This literal must equal the property name exactly, because
                // INotifyPropertyChanged consumers such as data bindings match on it. A rename
                // that misses the literal leaves notifications that no binding recognizes.
                this.RaisePropertyChanged("sharedemployeenumber");
            }
        }
        
        /// <summary>
        /// Form Unqualified gives shared-step-code no namespace. It is written without one, and on
        /// reading only an element outside any namespace binds here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shared-step-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedstepcode {
            get {
                return this.sharedstepcodeField;
            }
            set {
                // There is no comparison with the current value, so assigning the same string
                // again still reaches RaisePropertyChanged and listeners are told of a change that
                // didn't happen.
                this.sharedstepcodeField = value;
                this.RaisePropertyChanged("sharedstepcode");
            }
        }
        
        /// <summary>
        /// Any string is accepted, including an empty one. Unlike null, an empty sharedgroup is
        /// still written, as an empty shared-group element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shared-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedgroup {
            get {
                return this.sharedgroupField;
            }
            set {
                this.sharedgroupField = value;
                this.RaisePropertyChanged("sharedgroup");
            }
        }
        
        /// <summary>
        /// While reading, XmlSerializer calls this setter for the shared-section element it finds.
        /// If the element is absent, the setter is never called and the property keeps whatever the
        /// object held before.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shared-section", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedsection {
            get {
                return this.sharedsectionField;
            }
            set {
                this.sharedsectionField = value;
                this.RaisePropertyChanged("sharedsection");
            }
        }
        
        /// <summary>
        /// XmlSerializer handles only public properties with both a getter and a setter. Making
        /// this setter non-public would drop shared-rule from both reading and writing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shared-rule", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedrule {
            get {
                return this.sharedruleField;
            }
            set {
                this.sharedruleField = value;
                this.RaisePropertyChanged("sharedrule");
            }
        }
        
        /// <summary>
        /// A string rather than DateTime, so the text round-trips exactly. No culture or time-zone
        /// conversion happens, and a malformed value is kept and written back out unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shared-fail-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedfaildate {
            get {
                return this.sharedfaildateField;
            }
            set {
                this.sharedfaildateField = value;
                this.RaisePropertyChanged("sharedfaildate");
            }
        }
        
        /// <summary>
        /// No list of permitted codes is enforced here. Whatever text arrives in cage-reason-code
        /// is stored and notified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cage-reason-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cagereasoncode {
            get {
                return this.cagereasoncodeField;
            }
            set {
                this.cagereasoncodeField = value;
                this.RaisePropertyChanged("cagereasoncode");
            }
        }
        
        /// <summary>
        /// The attribute is the only link between sort-delay-loc-code and sortdelayloccode. A
        /// serializer that ignores XmlElementAttribute, such as System.Text.Json, would use the
        /// property name instead.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("sort-delay-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sortdelayloccode {
            get {
                return this.sortdelayloccodeField;
            }
            set {
                this.sortdelayloccodeField = value;
                this.RaisePropertyChanged("sortdelayloccode");
            }
        }
        
        /// <summary>
        /// pofshipdate and prevshipdate are separate fields. Nothing here moves the current value
        /// into the previous one when either changes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pof-ship-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofshipdate {
            get {
                return this.pofshipdateField;
            }
            set {
                this.pofshipdateField = value;
                this.RaisePropertyChanged("pofshipdate");
            }
        }
        
        /// <summary>
        /// Assigning null clears the value and still notifies. The next serialization then leaves
        /// pof-timestamp out of the output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pof-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string poftimestamp {
            get {
                return this.poftimestampField;
            }
            set {
                this.poftimestampField = value;
                this.RaisePropertyChanged("poftimestamp");
            }
        }
        
        /// <summary>
        /// Stored as text with no link to the other timestamps. Nothing compares
        /// finaldispositiontimestamp with firstattempttimestamp, so any pairing of the two is
        /// accepted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("final-disposition-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string finaldispositiontimestamp {
            get {
                return this.finaldispositiontimestampField;
            }
            set {
                this.finaldispositiontimestampField = value;
                this.RaisePropertyChanged("finaldispositiontimestamp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("first-attempt-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstattempttimestamp {
            get {
                return this.firstattempttimestampField;
            }
            set {
                this.firstattempttimestampField = value;
                this.RaisePropertyChanged("firstattempttimestamp");
            }
        }
        
        /// <summary>
        /// Whatever combinations this element carries arrive as one string. This class does not
        /// split or validate it; callers that need the individual entries must parse the text
        /// themselves.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("loc-date-combos", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string locdatecombos {
            get {
                return this.locdatecombosField;
            }
            set {
                this.locdatecombosField = value;
                this.RaisePropertyChanged("locdatecombos");
            }
        }
        
        /// <summary>
        /// Updating locdatecombos does not shift its old value into prevlocdatecombos. To keep the
        /// old value, a caller must copy it here before overwriting locdatecombos.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prev-loc-date-combos", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevlocdatecombos {
            get {
                return this.prevlocdatecombosField;
            }
            set {
                this.prevlocdatecombosField = value;
                this.RaisePropertyChanged("prevlocdatecombos");
            }
        }
        
        /// <summary>
        /// The previous origin and destination are two independent properties, so changing both
        /// raises two separate notifications, one per property name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prev-origin-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevoriginlocation {
            get {
                return this.prevoriginlocationField;
            }
            set {
                this.prevoriginlocationField = value;
                this.RaisePropertyChanged("prevoriginlocation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-destination-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevdestinationlocation {
            get {
                return this.prevdestinationlocationField;
            }
            set {
                this.prevdestinationlocationField = value;
                this.RaisePropertyChanged("prevdestinationlocation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-ship-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevshipdate {
            get {
                return this.prevshipdateField;
            }
            set {
                this.prevshipdateField = value;
                this.RaisePropertyChanged("prevshipdate");
            }
        }
        
        /// <summary>
        /// Each prev- member is assigned on its own. Updating prevcommitment without
        /// prevproducttype leaves the two describing different states, because nothing here groups
        /// them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prev-commitment", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevcommitment {
            get {
                return this.prevcommitmentField;
            }
            set {
                this.prevcommitmentField = value;
                this.RaisePropertyChanged("prevcommitment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-product-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevproducttype {
            get {
                return this.prevproducttypeField;
            }
            set {
                this.prevproducttypeField = value;
                this.RaisePropertyChanged("prevproducttype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-pof-class", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevpofclass {
            get {
                return this.prevpofclassField;
            }
            set {
                this.prevpofclassField = value;
                this.RaisePropertyChanged("prevpofclass");
            }
        }
        
        /// <summary>
        /// prevcategory and sharedprevcategory are distinct elements, prev-category and
        /// shared-prev-category, and setting one does not fill in the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prev-category", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevcategory {
            get {
                return this.prevcategoryField;
            }
            set {
                this.prevcategoryField = value;
                this.RaisePropertyChanged("prevcategory");
            }
        }
        
        /// <summary>
        /// Like prevcategory, this has a shared- counterpart, sharedprevcause. The two are
        /// serialized and notified independently.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prev-cause", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevcause {
            get {
                return this.prevcauseField;
            }
            set {
                this.prevcauseField = value;
                this.RaisePropertyChanged("prevcause");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shared-prev-category", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedprevcategory {
            get {
                return this.sharedprevcategoryField;
            }
            set {
                this.sharedprevcategoryField = value;
                this.RaisePropertyChanged("sharedprevcategory");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shared-prev-cause", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedprevcause {
            get {
                return this.sharedprevcauseField;
            }
            set {
                this.sharedprevcauseField = value;
                this.RaisePropertyChanged("sharedprevcause");
            }
        }
        
        /// <summary>
        /// prevlocation and prevdate are kept as two strings with no pairing check. A location
        /// without a date, or the reverse, is serialized as given.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prev-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevlocation {
            get {
                return this.prevlocationField;
            }
            set {
                this.prevlocationField = value;
                this.RaisePropertyChanged("prevlocation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevdate {
            get {
                return this.prevdateField;
            }
            set {
                this.prevdateField = value;
                this.RaisePropertyChanged("prevdate");
            }
        }
        
        /// <summary>
        /// The shared- previous location and date mirror prevlocation and prevdate in shape only.
        /// No value flows between the two sets.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shared-prev-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedprevlocation {
            get {
                return this.sharedprevlocationField;
            }
            set {
                this.sharedprevlocationField = value;
                this.RaisePropertyChanged("sharedprevlocation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("shared-prev-date", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sharedprevdate {
            get {
                return this.sharedprevdateField;
            }
            set {
                this.sharedprevdateField = value;
                this.RaisePropertyChanged("sharedprevdate");
            }
        }
        
        /// <summary>
        /// Special handling is held in four fixed slots, not a collection. The position lives in
        /// the element name, from prev-special-handling-1 to prev-special-handling-4, so a fifth
        /// value has nowhere to go.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prev-special-handling-1", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevspecialhandling1 {
            get {
                return this.prevspecialhandling1Field;
            }
            set {
                this.prevspecialhandling1Field = value;
                this.RaisePropertyChanged("prevspecialhandling1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-special-handling-2", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevspecialhandling2 {
            get {
                return this.prevspecialhandling2Field;
            }
            set {
                this.prevspecialhandling2Field = value;
                this.RaisePropertyChanged("prevspecialhandling2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("prev-special-handling-3", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevspecialhandling3 {
            get {
                return this.prevspecialhandling3Field;
            }
            set {
                this.prevspecialhandling3Field = value;
                this.RaisePropertyChanged("prevspecialhandling3");
            }
        }
        
        /// <summary>
        /// The last of the four slots. Leaving any slot null omits just that element, so a document
        /// can carry slots 1 and 4 without 2 and 3.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("prev-special-handling-4", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevspecialhandling4 {
            get {
                return this.prevspecialhandling4Field;
            }
            set {
                this.prevspecialhandling4Field = value;
                this.RaisePropertyChanged("prevspecialhandling4");
            }
        }
        
        /// <summary>
        /// poforiginlocation and pofdestinationlocation are separate from prevoriginlocation and
        /// prevdestinationlocation. They use their own pof- element names.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pof-origin-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string poforiginlocation {
            get {
                return this.poforiginlocationField;
            }
            set {
                this.poforiginlocationField = value;
                this.RaisePropertyChanged("poforiginlocation");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("pof-destination-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofdestinationlocation {
            get {
                return this.pofdestinationlocationField;
            }
            set {
                this.pofdestinationlocationField = value;
                this.RaisePropertyChanged("pofdestinationlocation");
            }
        }
        
        /// <summary>
        /// Kept as plain text like the other pof- members, with no format checked on assignment.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pof-intl-product", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofintlproduct {
            get {
                return this.pofintlproductField;
            }
            set {
                this.pofintlproductField = value;
                this.RaisePropertyChanged("pofintlproduct");
            }
        }
        
        /// <summary>
        /// siptimestamp and vantimestamp are unrelated strings. The setter does not check the order
        /// or format of either.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("sip-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string siptimestamp {
            get {
                return this.siptimestampField;
            }
            set {
                this.siptimestampField = value;
                this.RaisePropertyChanged("siptimestamp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("van-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string vantimestamp {
            get {
                return this.vantimestampField;
            }
            set {
                this.vantimestampField = value;
                this.RaisePropertyChanged("vantimestamp");
            }
        }
        
        /// <summary>
        /// Flags are strings, not booleans. "Y", "true" and "1" are each stored exactly as given,
        /// and what counts as set is left to whoever reads the value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("damaged-rts-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string damagedrtsflag {
            get {
                return this.damagedrtsflagField;
            }
            set {
                this.damagedrtsflagField = value;
                this.RaisePropertyChanged("damagedrtsflag");
            }
        }
        
        /// <summary>
        /// For a flag, null and empty are different on the wire. Null omits supplies-flag, while an
        /// empty string writes an empty element that a reader may treat differently.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("supplies-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string suppliesflag {
            get {
                return this.suppliesflagField;
            }
            set {
                this.suppliesflagField = value;
                this.RaisePropertyChanged("suppliesflag");
            }
        }
        
        /// <summary>
        /// Holds only the unit text, which is not checked against any list of accepted values.
        /// </summary>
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
        
        /// <summary>
        /// Another text flag. Assigning it does not touch any of the other flags in this class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("first-possession-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstpossessionflag {
            get {
                return this.firstpossessionflagField;
            }
            set {
                this.firstpossessionflagField = value;
                this.RaisePropertyChanged("firstpossessionflag");
            }
        }
        
        /// <summary>
        /// A nested object serialized as a package-pof-enhancement child element containing that
        /// type's own members. When the property is null, the whole subtree is left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("package-pof-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public POFEnhancement packagepofenhancement {
            get {
                return this.packagepofenhancementField;
            }
            set {
                // Only assigning the property runs this setter. Changing members inside the nested
                // object raises no packagepofenhancement notification from this class.
                this.packagepofenhancementField = value;
                this.RaisePropertyChanged("packagepofenhancement");
            }
        }
        
        /// <summary>
        /// The generation timestamp is opaque text, serialized exactly as assigned.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ese-generation-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string esegenerationtimestamp {
            get {
                return this.esegenerationtimestampField;
            }
            set {
                this.esegenerationtimestampField = value;
                this.RaisePropertyChanged("esegenerationtimestamp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("gnsl-exclusion-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gnslexclusionflag {
            get {
                return this.gnslexclusionflagField;
            }
            set {
                this.gnslexclusionflagField = value;
                this.RaisePropertyChanged("gnslexclusionflag");
            }
        }
        
        /// <summary>
        /// ftbdflag and ftbdltlflag are independent. Any combination of the two, including both set
        /// or neither, is stored without complaint.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ftbd-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ftbdflag {
            get {
                return this.ftbdflagField;
            }
            set {
                this.ftbdflagField = value;
                this.RaisePropertyChanged("ftbdflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ftbd-ltl-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ftbdltlflag {
            get {
                return this.ftbdltlflagField;
            }
            set {
                this.ftbdltlflagField = value;
                this.RaisePropertyChanged("ftbdltlflag");
            }
        }
        
        /// <summary>
        /// Assigning a new MovementEnhancement replaces the previous object as a whole. Nothing
        /// merges old and new nested values.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("package-movement-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MovementEnhancement packagemovementenhancement {
            get {
                return this.packagemovementenhancementField;
            }
            set {
                this.packagemovementenhancementField = value;
                this.RaisePropertyChanged("packagemovementenhancement");
            }
        }
        
        /// <summary>
        /// The declared type ContractEnhancement fixes what XmlSerializer expects here. An instance
        /// of a derived type serializes only if the serializer has been told about that type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("package-contract-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ContractEnhancement packagecontractenhancement {
            get {
                return this.packagecontractenhancementField;
            }
            set {
                this.packagecontractenhancementField = value;
                this.RaisePropertyChanged("packagecontractenhancement");
            }
        }
        
        /// <summary>
        /// A nested member like the other enhancement properties, written as
        /// package-noi-enhancement when not null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("package-noi-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NOIEnhancement packagenoienhancement {
            get {
                return this.packagenoienhancementField;
            }
            set {
                this.packagenoienhancementField = value;
                this.RaisePropertyChanged("packagenoienhancement");
            }
        }
        
        /// <summary>
        /// Account numbers stay strings, so leading zeros survive. "00123" is written back as
        /// "00123", where an integer type would produce 123.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shipper-national-acct-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shippernationalacctnumber {
            get {
                return this.shippernationalacctnumberField;
            }
            set {
                this.shippernationalacctnumberField = value;
                this.RaisePropertyChanged("shippernationalacctnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-national-acct-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientnationalacctnumber {
            get {
                return this.recipientnationalacctnumberField;
            }
            set {
                this.recipientnationalacctnumberField = value;
                this.RaisePropertyChanged("recipientnationalacctnumber");
            }
        }
        
        /// <summary>
        /// bill-to-national-acct-number is a different element from bill-to-account-number. Filling
        /// one leaves the other unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("bill-to-national-acct-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string billtonationalacctnumber {
            get {
                return this.billtonationalacctnumberField;
            }
            set {
                this.billtonationalacctnumberField = value;
                this.RaisePropertyChanged("billtonationalacctnumber");
            }
        }
        
        /// <summary>
        /// A text flag whose value is stored as given and not converted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("package-record-create-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packagerecordcreateflag {
            get {
                return this.packagerecordcreateflagField;
            }
            set {
                this.packagerecordcreateflagField = value;
                this.RaisePropertyChanged("packagerecordcreateflag");
            }
        }
        
        /// <summary>
        /// The package number and count are stored independently. A number of "5" with a count of
        /// "3" is accepted as is.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shipment-pkg-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentpkgnumber {
            get {
                return this.shipmentpkgnumberField;
            }
            set {
                this.shipmentpkgnumberField = value;
                this.RaisePropertyChanged("shipmentpkgnumber");
            }
        }
        
        /// <summary>
        /// Because the count is a string, ordinal comparison puts "10" before "9": '1' (0x31) is
        /// below '9' (0x39). Numeric ordering requires parsing first.
        /// </summary>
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
        
        [System.Xml.Serialization.XmlElementAttribute("truck-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string trucktype {
            get {
                return this.trucktypeField;
            }
            set {
                this.trucktypeField = value;
                this.RaisePropertyChanged("trucktype");
            }
        }
        
        /// <summary>
        /// cashonlycustomer and paymentmethodcode are not cross-checked. Any payment code can sit
        /// beside any cash-only value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cash-only-customer", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cashonlycustomer {
            get {
                return this.cashonlycustomerField;
            }
            set {
                this.cashonlycustomerField = value;
                this.RaisePropertyChanged("cashonlycustomer");
            }
        }
        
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
        
        /// <summary>
        /// Plain text naming the event source, with no enumeration enforced on assignment.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("event-system-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventsystemname {
            get {
                return this.eventsystemnameField;
            }
            set {
                this.eventsystemnameField = value;
                this.RaisePropertyChanged("eventsystemname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("gsa-account-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gsaaccountflag {
            get {
                return this.gsaaccountflagField;
            }
            set {
                this.gsaaccountflagField = value;
                this.RaisePropertyChanged("gsaaccountflag");
            }
        }
        
        /// <summary>
        /// The origin and destination admin location codes are separate strings, each notified
        /// under its own name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("origin-admin-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string originadminloccode {
            get {
                return this.originadminloccodeField;
            }
            set {
                this.originadminloccodeField = value;
                this.RaisePropertyChanged("originadminloccode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dest-admin-loc-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destadminloccode {
            get {
                return this.destadminloccodeField;
            }
            set {
                this.destadminloccodeField = value;
                this.RaisePropertyChanged("destadminloccode");
            }
        }
        
        /// <summary>
        /// eventcreationtimestamp is independent of esegenerationtimestamp and the other
        /// timestamps. The code applies no ordering between them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("event-creation-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventcreationtimestamp {
            get {
                return this.eventcreationtimestampField;
            }
            set {
                this.eventcreationtimestampField = value;
                this.RaisePropertyChanged("eventcreationtimestamp");
            }
        }
        
        /// <summary>
        /// deviceid and devicetype are separate elements. Setting one does not imply or validate
        /// the other.
        /// </summary>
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
        
        [System.Xml.Serialization.XmlElementAttribute("astra-printer-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string astraprinterid {
            get {
                return this.astraprinteridField;
            }
            set {
                this.astraprinteridField = value;
                this.RaisePropertyChanged("astraprinterid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("turnover-to-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string turnovertoflag {
            get {
                return this.turnovertoflagField;
            }
            set {
                this.turnovertoflagField = value;
                this.RaisePropertyChanged("turnovertoflag");
            }
        }
        
        /// <summary>
        /// The nested packagenedenhancement object and the nedtype string are distinct members.
        /// Nothing keeps them consistent with each other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("package-ned-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NEDEnhancement packagenedenhancement {
            get {
                return this.packagenedenhancementField;
            }
            set {
                this.packagenedenhancementField = value;
                this.RaisePropertyChanged("packagenedenhancement");
            }
        }
        
        /// <summary>
        /// paymentpayorcode is kept apart from paymentmethodcode. Each has its own element and
        /// notification.
        /// </summary>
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
        
        [System.Xml.Serialization.XmlElementAttribute("address-correction-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string addresscorrectionflag {
            get {
                return this.addresscorrectionflagField;
            }
            set {
                this.addresscorrectionflagField = value;
                this.RaisePropertyChanged("addresscorrectionflag");
            }
        }
        
        /// <summary>
        /// The revenue enhancement is a nested object. As with the other enhancement members, only
        /// replacing the reference notifies.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("package-revenue-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public REVEnhancement packagerevenueenhancement {
            get {
                return this.packagerevenueenhancementField;
            }
            set {
                this.packagerevenueenhancementField = value;
                this.RaisePropertyChanged("packagerevenueenhancement");
            }
        }
        
        /// <summary>
        /// Shipper and recipient departments are independent text values that can be set in either
        /// order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("shipper-department", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipperdepartment {
            get {
                return this.shipperdepartmentField;
            }
            set {
                this.shipperdepartmentField = value;
                this.RaisePropertyChanged("shipperdepartment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("recipient-department", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientdepartment {
            get {
                return this.recipientdepartmentField;
            }
            set {
                this.recipientdepartmentField = value;
                this.RaisePropertyChanged("recipientdepartment");
            }
        }
        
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
        
        /// <summary>
        /// The ship time stays as text, so no time-of-day parsing happens and the original
        /// formatting is kept.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ship-time", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shiptime {
            get {
                return this.shiptimeField;
            }
            set {
                this.shiptimeField = value;
                this.RaisePropertyChanged("shiptime");
            }
        }
        
        /// <summary>
        /// Another string flag, interpreted by consumers rather than by this class.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("alcohol-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string alcoholflag {
            get {
                return this.alcoholflagField;
            }
            set {
                this.alcoholflagField = value;
                this.RaisePropertyChanged("alcoholflag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ned-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nedtype {
            get {
                return this.nedtypeField;
            }
            set {
                this.nedtypeField = value;
                this.RaisePropertyChanged("nedtype");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("lec-data-type-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lecdatatypecd {
            get {
                return this.lecdatatypecdField;
            }
            set {
                this.lecdatatypecdField = value;
                this.RaisePropertyChanged("lecdatatypecd");
            }
        }
        
        /// <summary>
        /// Holds a single MasterListCustcontactmd object rather than a list. The cust-contact-md
        /// element maps to one instance.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cust-contact-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListCustcontactmd custcontactmd {
            get {
                return this.custcontactmdField;
            }
            set {
                this.custcontactmdField = value;
                this.RaisePropertyChanged("custcontactmd");
            }
        }
        
        /// <summary>
        /// The hal- address is split over four independent strings: address, city name, state code
        /// and postal code. Changing one raises a notification for that name only.
        /// </summary>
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
        
        [System.Xml.Serialization.XmlElementAttribute("hal-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halcityname {
            get {
                return this.halcitynameField;
            }
            set {
                this.halcitynameField = value;
                this.RaisePropertyChanged("halcityname");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("hal-state-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halstatecode {
            get {
                return this.halstatecodeField;
            }
            set {
                this.halstatecodeField = value;
                this.RaisePropertyChanged("halstatecode");
            }
        }
        
        /// <summary>
        /// As text, the postal code keeps leading zeros and any letters or spaces exactly as
        /// supplied.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("hal-postal-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halpostalcode {
            get {
                return this.halpostalcodeField;
            }
            set {
                this.halpostalcodeField = value;
                this.RaisePropertyChanged("halpostalcode");
            }
        }
        
        /// <summary>
        /// The weight is text, so "2.5" and "2,5" are each stored as given. No decimal separator is
        /// interpreted.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryiceweight {
            get {
                return this.dryiceweightField;
            }
            set {
                this.dryiceweightField = value;
                this.RaisePropertyChanged("dryiceweight");
            }
        }
        
        /// <summary>
        /// Kept apart from dryiceweight. A listener that needs both must handle both property
        /// names.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryiceweightuom {
            get {
                return this.dryiceweightuomField;
            }
            set {
                this.dryiceweightuomField = value;
                this.RaisePropertyChanged("dryiceweightuom");
            }
        }
        
        /// <summary>
        /// Another nested enhancement. Assigning null removes package-reassign-enhancement from the
        /// next serialized output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("package-reassign-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReAssignEnhancement packagereassignenhancement {
            get {
                return this.packagereassignenhancementField;
            }
            set {
                this.packagereassignenhancementField = value;
                this.RaisePropertyChanged("packagereassignenhancement");
            }
        }
        
        /// <summary>
        /// awbcommoditylineitemmd and commoditylineitemmd have different types and element names.
        /// Filling one does not populate the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("awb-commodity-line-item-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListAwbcommoditylineitemmd awbcommoditylineitemmd {
            get {
                return this.awbcommoditylineitemmdField;
            }
            set {
                this.awbcommoditylineitemmdField = value;
                this.RaisePropertyChanged("awbcommoditylineitemmd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("pof-emp-nbr-org-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pofempnbrorgcode {
            get {
                return this.pofempnbrorgcodeField;
            }
            set {
                this.pofempnbrorgcodeField = value;
                this.RaisePropertyChanged("pofempnbrorgcode");
            }
        }
        
        /// <summary>
        /// The broker identifier is stored as text, so its leading zeros and formatting are
        /// preserved.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("broker-id-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokeridnumber {
            get {
                return this.brokeridnumberField;
            }
            set {
                this.brokeridnumberField = value;
                this.RaisePropertyChanged("brokeridnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("country-of-ultimate-destination", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string countryofultimatedestination {
            get {
                return this.countryofultimatedestinationField;
            }
            set {
                this.countryofultimatedestinationField = value;
                this.RaisePropertyChanged("countryofultimatedestination");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("broker-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokeraccountnumber {
            get {
                return this.brokeraccountnumberField;
            }
            set {
                this.brokeraccountnumberField = value;
                this.RaisePropertyChanged("brokeraccountnumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("broker-company-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokercompanyname {
            get {
                return this.brokercompanynameField;
            }
            set {
                this.brokercompanynameField = value;
                this.RaisePropertyChanged("brokercompanyname");
            }
        }
        
        /// <summary>
        /// The broker address has two fixed slots, brokeraddressdesc and brokeraddladdressdesc.
        /// Longer text is not split across them automatically.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("broker-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokeraddressdesc {
            get {
                return this.brokeraddressdescField;
            }
            set {
                this.brokeraddressdescField = value;
                this.RaisePropertyChanged("brokeraddressdesc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("broker-addl-address-desc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokeraddladdressdesc {
            get {
                return this.brokeraddladdressdescField;
            }
            set {
                this.brokeraddladdressdescField = value;
                this.RaisePropertyChanged("brokeraddladdressdesc");
            }
        }
        
        /// <summary>
        /// Holds one MasterListCommoditylineitemmd instance, written as the commodity-line-item-md
        /// child element when not null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("commodity-line-item-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListCommoditylineitemmd commoditylineitemmd {
            get {
                return this.commoditylineitemmdField;
            }
            set {
                this.commoditylineitemmdField = value;
                this.RaisePropertyChanged("commoditylineitemmd");
            }
        }
        
        /// <summary>
        /// Like the other members, the origin city name is accepted without checks and reported
        /// under its own literal name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("origin-city-name", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string origincityname {
            get {
                return this.origincitynameField;
            }
            set {
                this.origincitynameField = value;
                this.RaisePropertyChanged("origincityname");
            }
        }
    }
}
