/*
 * Holds shipment-scan values of MasterList as public properties that XmlSerializer maps to
 * hyphenated XML elements with no namespace, and that announce each assignment through
 * INotifyPropertyChanged. Each getter returns its private backing field as is. Each setter stores
 * the incoming value first and then calls RaisePropertyChanged with the C# property name, so a
 * handler that reads the property already sees the new value. When XmlSerializer reads a
 * MasterList it goes through these same setters, so notifications also fire during
 * deserialization. No setter checks, trims, parses or compares its value; most values are strings,
 * and a few are of other group types.
 */
namespace PriraVik.Becaon.WebServices.UploadScan {
    using System.Xml.Serialization;

    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-shipment-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryiceshipmentweight {
            // The weight is kept as a string, so XmlSerializer writes back exactly the text it
            // read. A value such as "012.50" keeps its leading and trailing zeros because nothing
            // here converts it to a number.
            get {
                // The backing field is returned unchanged; an element absent from the XML never
                // reaches the setter, so the field keeps its earlier content, which is null unless
                // something else assigned it.
                return this.dryiceshipmentweightField;
            }
            set {
                // Storing before notifying matters: a PropertyChanged handler that reads
                // dryiceshipmentweight would otherwise get the previous value.
                this.dryiceshipmentweightField = value;
                // This literal must match the property name exactly. A binding listening for
                // "dryiceshipmentweight" hears nothing if the change is announced under another
                // spelling, and the compiler does not check the string.
                this.RaisePropertyChanged("dryiceshipmentweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-package-weight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryicepackageweight {
            get {
                return this.dryicepackageweightField;
            }
            // No comparison with the current value is made, so assigning the same text twice
            // raises two notifications.
            set {
                this.dryicepackageweightField = value;
                // The notification goes out after the field holds the new value, the same order
                // every setter here keeps.
                this.RaisePropertyChanged("dryicepackageweight");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dry-ice-package-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dryicepackageweightuom {
            // Any text is accepted, including an empty string, which XmlSerializer writes as an
            // empty "dry-ice-package-weight-uom" element.
            get {
                return this.dryicepackageweightuomField;
            }
            set {
                // The unit is stored apart from the weight it goes with. A caller that sets both
                // will send listeners two separate notifications, one per property.
                this.dryicepackageweightuomField = value;
                this.RaisePropertyChanged("dryicepackageweightuom");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("package-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string packageweightuom {
            // Because XmlSerializer uses the attribute name "package-weight-uom" on the wire,
            // renaming this C# property would not change the XML. The literal passed to
            // RaisePropertyChanged would still have to be renamed with it.
            get {
                return this.packageweightuomField;
            }
            set {
                this.packageweightuomField = value;
                this.RaisePropertyChanged("packageweightuom");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("danger-goods-net-qty-gross-mass-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsnetqtygrossmassuom {
            // A null value is stored as is. With default XmlSerializer settings an element whose
            // string property is null is left out when writing, while "" produces an empty
            // element, so null and empty serialize differently.
            get {
                return this.dangergoodsnetqtygrossmassuomField;
            }
            set {
                this.dangergoodsnetqtygrossmassuomField = value;
                this.RaisePropertyChanged("dangergoodsnetqtygrossmassuom");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("sep-gmt-post-timestamp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sepgmtposttimestamp {
            // The timestamp is text, not DateTime, so its format and any zone suffix stay exactly
            // as received. Comparing two of these values compares characters, not instants.
            get {
                return this.sepgmtposttimestampField;
            }
            set {
                this.sepgmtposttimestampField = value;
                this.RaisePropertyChanged("sepgmtposttimestamp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-location-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaylocationcode {
            // The getter does no lookup or defaulting; it returns whatever code string was last
            // assigned or read from XML.
            get {
                return this.servicedelaylocationcodeField;
            }
            set {
                // Assignment replaces the previous value outright; there is no history of earlier
                // values.
                this.servicedelaylocationcodeField = value;
                this.RaisePropertyChanged("servicedelaylocationcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaytype {
            // The four service-delay properties that start here are independent fields. Setting
            // one neither clears nor checks the others.
            get {
                return this.servicedelaytypeField;
            }
            set {
                this.servicedelaytypeField = value;
                this.RaisePropertyChanged("servicedelaytype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-level-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string servicedelaylevelcd {
            // Held as free text, so no set of allowed values is enforced here.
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
            // The value comes straight from the "service-delay-movement-type-cd" element on read
            // and is written back under that name.
            get {
                return this.servicedelaymovementtypecdField;
            }
            set {
                this.servicedelaymovementtypecdField = value;
                this.RaisePropertyChanged("servicedelaymovementtypecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("non-shipper-block-visibility-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nonshipperblockvisibilityflag {
            // The flag is a string rather than a bool, so values are not limited to two states.
            // Whatever characters arrive, for example "Y", "1" or "", are stored and echoed back
            // unchanged.
            get {
                return this.nonshipperblockvisibilityflagField;
            }
            set {
                this.nonshipperblockvisibilityflagField = value;
                this.RaisePropertyChanged("nonshipperblockvisibilityflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("package-lpar-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LPAREnhancement packagelparenhancement {
            // The stored LPAREnhancement object itself is returned. A caller that edits its
            // members changes this MasterList without passing through this setter and without a
            // notification from it.
            get {
                return this.packagelparenhancementField;
            }
            set {
                // Only replacing the whole object raises a notification here. Assigning null
                // clears the group, and with default XmlSerializer settings the
                // "package-lpar-enhancement" element is then left out when writing.
                this.packagelparenhancementField = value;
                this.RaisePropertyChanged("packagelparenhancement");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-three-char-postal", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsthreecharpostal {
            // No length is enforced, so a string longer or shorter than three characters is stored
            // and serialized unchanged.
            get {
                return this.uspsthreecharpostalField;
            }
            set {
                this.uspsthreecharpostalField = value;
                this.RaisePropertyChanged("uspsthreecharpostal");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-mail-class", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsmailclass {
            // Returns the mail class text exactly as stored, with no mapping to any code table.
            get {
                return this.uspsmailclassField;
            }
            set {
                this.uspsmailclassField = value;
                this.RaisePropertyChanged("uspsmailclass");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-route-index", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsrouteindex {
            // The index is text, so it is never treated as a number here. An index such as "0042"
            // keeps its zeros.
            get {
                return this.uspsrouteindexField;
            }
            set {
                this.uspsrouteindexField = value;
                this.RaisePropertyChanged("uspsrouteindex");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-day-of-month", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsdayofmonth {
            // No range such as 1 to 31 is enforced; "32" or "" would be stored and written back as
            // given.
            get {
                return this.uspsdayofmonthField;
            }
            set {
                this.uspsdayofmonthField = value;
                this.RaisePropertyChanged("uspsdayofmonth");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-unique-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsuniqueid {
            // Uniqueness is not checked here; two MasterList instances can hold the same value.
            get {
                return this.uspsuniqueidField;
            }
            set {
                this.uspsuniqueidField = value;
                this.RaisePropertyChanged("uspsuniqueid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("container-usage-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string containerusagecd {
            // Stored as free text with no validation, like the other code properties in this
            // class.
            get {
                return this.containerusagecdField;
            }
            set {
                this.containerusagecdField = value;
                this.RaisePropertyChanged("containerusagecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-window-definition-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public USPSwindowdefgrp uspswindowdefinitionmd {
            // XmlSerializer names the element from the attribute, "usps-window-definition-md", and
            // takes the element's content from the members of USPSwindowdefgrp.
            get {
                return this.uspswindowdefinitionmdField;
            }
            set {
                // Replacing the group reference raises the notification even if the new object has
                // the same content as the old one.
                this.uspswindowdefinitionmdField = value;
                this.RaisePropertyChanged("uspswindowdefinitionmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("usps-dest-airport-mail-center", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string uspsdestairportmailcenter {
            // Plain text pass-through; the getter neither formats nor defaults the value.
            get {
                return this.uspsdestairportmailcenterField;
            }
            set {
                this.uspsdestairportmailcenterField = value;
                this.RaisePropertyChanged("uspsdestairportmailcenter");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("test-group-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListTestgroupmd testgroupmd {
            // The getter returns the stored group object, so edits through it bypass this setter's
            // notification.
            get {
                return this.testgroupmdField;
            }
            set {
                this.testgroupmdField = value;
                this.RaisePropertyChanged("testgroupmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("uld-position-detail-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListUldpositiondetailmd uldpositiondetailmd {
            // A null return means no "uld-position-detail-md" element was read and nothing was
            // assigned since.
            get {
                return this.uldpositiondetailmdField;
            }
            set {
                this.uldpositiondetailmdField = value;
                this.RaisePropertyChanged("uldpositiondetailmd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("event-agency-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string eventagencyid {
            // The next few agency-id and carrier properties are separate strings. Changing one
            // does not update the others.
            get {
                return this.eventagencyidField;
            }
            set {
                this.eventagencyidField = value;
                this.RaisePropertyChanged("eventagencyid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("current-possession-carrier", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string currentpossessioncarrier {
            get {
                return this.currentpossessioncarrierField;
            }
            set {
                // Stored without trimming, so surrounding spaces from the XML stay in the value.
                this.currentpossessioncarrierField = value;
                this.RaisePropertyChanged("currentpossessioncarrier");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("current-possession-agency-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string currentpossessionagencyid {
            get {
                return this.currentpossessionagencyidField;
            }
            set {
                // The notification name must stay "currentpossessionagencyid" for listeners bound
                // to this property.
                this.currentpossessionagencyidField = value;
                this.RaisePropertyChanged("currentpossessionagencyid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipment-label-agency-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentlabelagencyid {
            get {
                return this.shipmentlabelagencyidField;
            }
            set {
                // Written back as the "shipment-label-agency-id" element on serialization.
                this.shipmentlabelagencyidField = value;
                this.RaisePropertyChanged("shipmentlabelagencyid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipment-label-company", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentlabelcompany {
            get {
                return this.shipmentlabelcompanyField;
            }
            set {
                // Free text; no length limit is applied here.
                this.shipmentlabelcompanyField = value;
                this.RaisePropertyChanged("shipmentlabelcompany");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("derived-track-loc-info-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Derivedtracklocinfogrp derivedtracklocinfogroup {
            // This group is of type Derivedtracklocinfogrp. Only replacing the whole object
            // through this setter raises a change notification for it.
            get {
                return this.derivedtracklocinfogroupField;
            }
            set {
                this.derivedtracklocinfogroupField = value;
                this.RaisePropertyChanged("derivedtracklocinfogroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("total-ground-pieces", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string totalgroundpieces {
            // The count is a string, so adding two counts as strings would concatenate: "3" + "4"
            // gives "34", not 7. A caller must parse the value before doing arithmetic.
            get {
                return this.totalgroundpiecesField;
            }
            set {
                this.totalgroundpiecesField = value;
                this.RaisePropertyChanged("totalgroundpieces");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("scheduled-pickup-company", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string scheduledpickupcompany {
            // The pickup company and pickup agency id that follow are stored independently, each
            // with its own notification.
            get {
                return this.scheduledpickupcompanyField;
            }
            set {
                this.scheduledpickupcompanyField = value;
                this.RaisePropertyChanged("scheduledpickupcompany");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("scheduled-pickup-agency-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string scheduledpickupagencyid {
            get {
                return this.scheduledpickupagencyidField;
            }
            set {
                this.scheduledpickupagencyidField = value;
                this.RaisePropertyChanged("scheduledpickupagencyid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rdl-minute-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rdlminuteqty {
            // Minutes are kept as text, so "90" and "090" are different stored values although
            // they denote the same number.
            get {
                return this.rdlminuteqtyField;
            }
            set {
                this.rdlminuteqtyField = value;
                this.RaisePropertyChanged("rdlminuteqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("door-tag-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string doortagid {
            // Returned exactly as last set or read, with no normalization.
            get {
                return this.doortagidField;
            }
            set {
                this.doortagidField = value;
                this.RaisePropertyChanged("doortagid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("alternate-emerge-destination-locations", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListAlternateemergedestinationlocations alternateemergedestinationlocations {
            // The element name "alternate-emerge-destination-locations" is fixed by the attribute;
            // the content comes from the members of MasterListAlternateemergedestinationlocations.
            get {
                return this.alternateemergedestinationlocationsField;
            }
            set {
                this.alternateemergedestinationlocationsField = value;
                this.RaisePropertyChanged("alternateemergedestinationlocations");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("revenue-upload-indicator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string revenueuploadindicator {
            // Indicator text is stored as received; no allowed values are checked.
            get {
                return this.revenueuploadindicatorField;
            }
            set {
                this.revenueuploadindicatorField = value;
                this.RaisePropertyChanged("revenueuploadindicator");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("document-obsolete-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string documentobsoleteflag {
            // Like other flags here, it is a string, so any text is accepted as the flag value.
            get {
                return this.documentobsoleteflagField;
            }
            set {
                this.documentobsoleteflagField = value;
                this.RaisePropertyChanged("documentobsoleteflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("special-handling-code-array", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListSpecialhandlingcodearray specialhandlingcodearray {
            // Despite "array" in the element name, the property holds one
            // MasterListSpecialhandlingcodearray object, and XmlSerializer writes a single
            // "special-handling-code-array" element for it.
            get {
                return this.specialhandlingcodearrayField;
            }
            set {
                this.specialhandlingcodearrayField = value;
                this.RaisePropertyChanged("specialhandlingcodearray");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("reject-queue-error-code-md", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListRejectqueueerrorcodemd rejectqueueerrorcodemd {
            // The returned group object can be edited in place without this class raising a
            // notification.
            get {
                return this.rejectqueueerrorcodemdField;
            }
            set {
                this.rejectqueueerrorcodemdField = value;
                this.RaisePropertyChanged("rejectqueueerrorcodemd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("enhancement-deletion-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string enhancementdeletionflag {
            // Setting this flag only records text; nothing in this setter removes or changes any
            // other property.
            get {
                return this.enhancementdeletionflagField;
            }
            set {
                this.enhancementdeletionflagField = value;
                this.RaisePropertyChanged("enhancementdeletionflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("reassign-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reassignflag {
            // A plain string assignment followed by a notification; there is no side effect on
            // other fields.
            get {
                return this.reassignflagField;
            }
            set {
                this.reassignflagField = value;
                this.RaisePropertyChanged("reassignflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("booking-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string bookingid {
            // Stored as text, so an id with leading zeros keeps them.
            get {
                return this.bookingidField;
            }
            set {
                this.bookingidField = value;
                this.RaisePropertyChanged("bookingid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("damage-accept-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string damageacceptflag {
            // The two damage flags that start here are separate strings, and setting one leaves
            // the other as it was.
            get {
                return this.damageacceptflagField;
            }
            set {
                this.damageacceptflagField = value;
                this.RaisePropertyChanged("damageacceptflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("damage-concealed-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string damageconcealedflag {
            get {
                return this.damageconcealedflagField;
            }
            set {
                this.damageconcealedflagField = value;
                this.RaisePropertyChanged("damageconcealedflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("damaged-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string damagedqty {
            // The quantity is text; nothing compares it with deliveryqty or checks that it is not
            // negative.
            get {
                return this.damagedqtyField;
            }
            set {
                this.damagedqtyField = value;
                this.RaisePropertyChanged("damagedqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliveryqty {
            // The delivered quantity is stored as given. For example "5" with damagedqty "7" is
            // accepted without complaint.
            get {
                return this.deliveryqtyField;
            }
            set {
                this.deliveryqtyField = value;
                this.RaisePropertyChanged("deliveryqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("skid-intact-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string skidintactflag {
            get {
                return this.skidintactflagField;
            }
            set {
                this.skidintactflagField = value;
                this.RaisePropertyChanged("skidintactflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipment-info-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListShipmentinfogroup shipmentinfogroup {
            get {
                return this.shipmentinfogroupField;
            }
            set {
                this.shipmentinfogroupField = value;
                this.RaisePropertyChanged("shipmentinfogroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("quantity-observed-flag", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string quantityobservedflag {
            get {
                return this.quantityobservedflagField;
            }
            set {
                this.quantityobservedflagField = value;
                this.RaisePropertyChanged("quantityobservedflag");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("delivery-variance-qty", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string deliveryvarianceqty {
            // The variance is stored on its own; nothing here computes it from deliveryqty or
            // damagedqty, so keeping the three consistent is up to the caller.
            get {
                return this.deliveryvarianceqtyField;
            }
            set {
                this.deliveryvarianceqtyField = value;
                this.RaisePropertyChanged("deliveryvarianceqty");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("package-trackingsummary-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TrackingSummaryEnhancement packagetrackingsummaryenhancement {
            // The getter returns the stored TrackingSummaryEnhancement object, so edits made
            // through that reference raise no notification from this class.
            get {
                return this.packagetrackingsummaryenhancementField;
            }
            set {
                this.packagetrackingsummaryenhancementField = value;
                this.RaisePropertyChanged("packagetrackingsummaryenhancement");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("package-possession-enhancement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PossessionEnhancement packagepossessionenhancement {
            // Replacing the possession group announces "packagepossessionenhancement"; edits
            // inside the object are not announced by this setter.
            get {
                return this.packagepossessionenhancementField;
            }
            set {
                this.packagepossessionenhancementField = value;
                this.RaisePropertyChanged("packagepossessionenhancement");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipment-weight-uom", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentweightuom {
            // The weight unit is kept apart from any weight value and is not checked against a
            // list.
            get {
                return this.shipmentweightuomField;
            }
            set {
                this.shipmentweightuomField = value;
                this.RaisePropertyChanged("shipmentweightuom");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-prealert-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codprealertnbr {
            // Held as text; an empty string and null serialize differently, as with the other
            // string properties.
            get {
                return this.codprealertnbrField;
            }
            set {
                this.codprealertnbrField = value;
                this.RaisePropertyChanged("codprealertnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-status", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codstatus {
            // Status is free text with no transition rules; any value may replace any other.
            get {
                return this.codstatusField;
            }
            set {
                this.codstatusField = value;
                this.RaisePropertyChanged("codstatus");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("requestor-account-number", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string requestoraccountnumber {
            // Kept as a string so account numbers with leading zeros survive serialization
            // unchanged.
            get {
                return this.requestoraccountnumberField;
            }
            set {
                this.requestoraccountnumberField = value;
                this.RaisePropertyChanged("requestoraccountnumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("keyer-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string keyerid {
            get {
                return this.keyeridField;
            }
            set {
                this.keyeridField = value;
                this.RaisePropertyChanged("keyerid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("service-delay-fields-grp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ServiceDelayFieldsGrp servicedelayfieldsgrp {
            // The group is typed ServiceDelayFieldsGrp and is stored apart from the individual
            // service-delay strings above. Setting one does not fill in the other.
            get {
                return this.servicedelayfieldsgrpField;
            }
            set {
                this.servicedelayfieldsgrpField = value;
                this.RaisePropertyChanged("servicedelayfieldsgrp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("staging-location", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string staginglocation {
            get {
                return this.staginglocationField;
            }
            set {
                this.staginglocationField = value;
                this.RaisePropertyChanged("staginglocation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("revenue-data-source", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string revenuedatasource {
            // Returned as is; no default is supplied when the element was absent.
            get {
                return this.revenuedatasourceField;
            }
            set {
                this.revenuedatasourceField = value;
                this.RaisePropertyChanged("revenuedatasource");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("requestor-reference-notes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string requestorreferencenotes {
            // Notes are stored with their whitespace and length untouched.
            get {
                return this.requestorreferencenotesField;
            }
            set {
                this.requestorreferencenotesField = value;
                this.RaisePropertyChanged("requestorreferencenotes");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("customer-reference-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string customerreferenceid {
            get {
                return this.customerreferenceidField;
            }
            set {
                this.customerreferenceidField = value;
                this.RaisePropertyChanged("customerreferenceid");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("export-origin-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string exportorigincode {
            get {
                return this.exportorigincodeField;
            }
            set {
                this.exportorigincodeField = value;
                this.RaisePropertyChanged("exportorigincode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("document-folder-system", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string documentfoldersystem {
            // The folder-system string and the three document group properties that follow are
            // independent, each notifying under its own name.
            get {
                return this.documentfoldersystemField;
            }
            set {
                this.documentfoldersystemField = value;
                this.RaisePropertyChanged("documentfoldersystem");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("document-folder-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListDocumentfoldergroup documentfoldergroup {
            // The getter returns the stored MasterListDocumentfoldergroup object, so edits through
            // that reference are not announced here.
            get {
                return this.documentfoldergroupField;
            }
            set {
                this.documentfoldergroupField = value;
                this.RaisePropertyChanged("documentfoldergroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("document-type-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListDocumenttypegroup documenttypegroup {
            get {
                return this.documenttypegroupField;
            }
            set {
                this.documenttypegroupField = value;
                this.RaisePropertyChanged("documenttypegroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("document-unique-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListDocumentuniquegroup documentuniquegroup {
            // Replacing the group with null makes XmlSerializer, by default, leave out the
            // "document-unique-group" element when writing.
            get {
                return this.documentuniquegroupField;
            }
            set {
                this.documentuniquegroupField = value;
                this.RaisePropertyChanged("documentuniquegroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("label-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string labeltypecode {
            get {
                return this.labeltypecodeField;
            }
            set {
                this.labeltypecodeField = value;
                this.RaisePropertyChanged("labeltypecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("printer-type-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string printertypecode {
            // The printer and label type codes are separate strings; the setter does not relate
            // one to the other.
            get {
                return this.printertypecodeField;
            }
            set {
                this.printertypecodeField = value;
                this.RaisePropertyChanged("printertypecode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("recipient-address-checked-code", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string recipientaddresscheckedcode {
            get {
                return this.recipientaddresscheckedcodeField;
            }
            set {
                this.recipientaddresscheckedcodeField = value;
                this.RaisePropertyChanged("recipientaddresscheckedcode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("common-label-barcode-data", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commonlabelbarcodedata {
            // The barcode data is kept as a string and written back character for character. No
            // decoding or length check happens here.
            get {
                return this.commonlabelbarcodedataField;
            }
            set {
                this.commonlabelbarcodedataField = value;
                this.RaisePropertyChanged("commonlabelbarcodedata");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shpmt-decval-curr-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shpmtdecvalcurrcd {
            // The currency code is stored apart from any amount; nothing pairs or validates them.
            get {
                return this.shpmtdecvalcurrcdField;
            }
            set {
                this.shpmtdecvalcurrcdField = value;
                this.RaisePropertyChanged("shpmtdecvalcurrcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("cod-rtrn-ab-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codrtrnabnbr {
            get {
                return this.codrtrnabnbrField;
            }
            set {
                this.codrtrnabnbrField = value;
                this.RaisePropertyChanged("codrtrnabnbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("first-unsucs-del-atmpt-tmstp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string firstunsucsdelatmpttmstp {
            // The timestamp is text, so its format is whatever the XML supplied. Two values
            // compare by characters, not by time.
            get {
                return this.firstunsucsdelatmpttmstpField;
            }
            set {
                this.firstunsucsdelatmpttmstpField = value;
                this.RaisePropertyChanged("firstunsucsdelatmpttmstp");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("self-inv-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string selfinvcd {
            get {
                return this.selfinvcdField;
            }
            set {
                this.selfinvcdField = value;
                this.RaisePropertyChanged("selfinvcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("postage-pd-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string postagepdamt {
            // The amount and its currency code in postagepdamtcurrencycd are set separately. A
            // listener can observe the amount change before the currency when a caller sets both.
            get {
                return this.postagepdamtField;
            }
            set {
                this.postagepdamtField = value;
                this.RaisePropertyChanged("postagepdamt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("postage-pd-amt-currency-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string postagepdamtcurrencycd {
            get {
                return this.postagepdamtcurrencycdField;
            }
            set {
                this.postagepdamtcurrencycdField = value;
                this.RaisePropertyChanged("postagepdamtcurrencycd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("postage-ins-pd-amt", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string postageinspdamt {
            // The amount is kept as text, so "10.0" and "10.00" are different stored values.
            get {
                return this.postageinspdamtField;
            }
            set {
                this.postageinspdamtField = value;
                this.RaisePropertyChanged("postageinspdamt");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("postage-ins-pd-currency-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string postageinspdcurrencycd {
            // Assigned independently of postageinspdamt, with its own notification.
            get {
                return this.postageinspdcurrencycdField;
            }
            set {
                this.postageinspdcurrencycdField = value;
                this.RaisePropertyChanged("postageinspdcurrencycd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-group", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListRouteleggroup routeleggroup {
            // MasterListRouteleggroup is returned as the stored object; a caller that edits its
            // members bypasses this setter's notification.
            get {
                return this.routeleggroupField;
            }
            set {
                this.routeleggroupField = value;
                this.RaisePropertyChanged("routeleggroup");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dest-pstl-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string destpstlcd {
            get {
                return this.destpstlcdField;
            }
            set {
                this.destpstlcdField = value;
                this.RaisePropertyChanged("destpstlcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("shipment-accpt-circumstance-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string shipmentaccptcircumstancecd {
            get {
                return this.shipmentaccptcircumstancecdField;
            }
            set {
                this.shipmentaccptcircumstancecdField = value;
                this.RaisePropertyChanged("shipmentaccptcircumstancecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("validated-route-leg-sequence-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string validatedroutelegsequencenbr {
            // Sequence numbers are strings, so ordering them as text puts "10" before "9". Parse
            // them before comparing.
            get {
                return this.validatedroutelegsequencenbrField;
            }
            set {
                this.validatedroutelegsequencenbrField = value;
                this.RaisePropertyChanged("validatedroutelegsequencenbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("on-route-flg", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string onrouteflg {
            // Any string is accepted as the flag; nothing ties it to the route-leg fields.
            get {
                return this.onrouteflgField;
            }
            set {
                this.onrouteflgField = value;
                this.RaisePropertyChanged("onrouteflg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-sequence-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegsequencenbr {
            // Stored independently of validatedroutelegsequencenbr; setting one never copies into
            // or checks the other.
            get {
                return this.routelegsequencenbrField;
            }
            set {
                this.routelegsequencenbrField = value;
                this.RaisePropertyChanged("routelegsequencenbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("gnsl-service-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gnslservicecd {
            // Free text with no lookup against any service list.
            get {
                return this.gnslservicecdField;
            }
            set {
                this.gnslservicecdField = value;
                this.RaisePropertyChanged("gnslservicecd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("prev-alpha-service-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string prevalphaservicetype {
            // Holds its own value; nothing here copies alphaservicetype into it when that property
            // changes.
            get {
                return this.prevalphaservicetypeField;
            }
            set {
                this.prevalphaservicetypeField = value;
                this.RaisePropertyChanged("prevalphaservicetype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rej-que-last-five-org-cd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rejquelastfiveorgcd {
            get {
                return this.rejquelastfiveorgcdField;
            }
            set {
                this.rejquelastfiveorgcdField = value;
                this.RaisePropertyChanged("rejquelastfiveorgcd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("alpha-service-type", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string alphaservicetype {
            get {
                return this.alphaservicetypeField;
            }
            set {
                // Assigning a new alphaservicetype leaves prevalphaservicetype untouched, so a
                // caller that wants the old value kept must set that property itself.
                this.alphaservicetypeField = value;
                this.RaisePropertyChanged("alphaservicetype");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rej-que-cons-create-employee-nbr", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rejqueconscreateemployeenbr {
            // The employee number is text, so leading zeros are preserved.
            get {
                return this.rejqueconscreateemployeenbrField;
            }
            set {
                this.rejqueconscreateemployeenbrField = value;
                this.RaisePropertyChanged("rejqueconscreateemployeenbr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("rej-que-cons-destination-loc-id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rejqueconsdestinationlocid {
            get {
                return this.rejqueconsdestinationlocidField;
            }
            set {
                // Like every setter in this class, it stores the value before raising the
                // notification. A handler reading rejqueconsdestinationlocid therefore sees the
                // new location id.
                this.rejqueconsdestinationlocidField = value;
                this.RaisePropertyChanged("rejqueconsdestinationlocid");
            }
        }
    }
}
