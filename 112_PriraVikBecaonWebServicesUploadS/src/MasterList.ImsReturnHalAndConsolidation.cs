/*
 * Maps one block of a scan-upload master-list record to and from XML. Each public property ties an
 * unqualified XML element name to a backing field, so XmlSerializer reads and writes the element
 * through that property. Every setter stores the incoming value first and then calls
 * RaisePropertyChanged with the property's own name, so a PropertyChanged listener that reads the
 * property back already sees the new value. Most values are kept as raw strings, including counts,
 * flags, timestamps and amounts, and a few properties hold nested group objects that serialize as
 * child elements. No getter or setter validates, converts or compares values, so text arrives and
 * leaves unchanged. The XML names live only in the attributes, so a C# property can be renamed
 * without changing the wire format, but the string passed to RaisePropertyChanged must be renamed
 * with it.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace PriraVik.Becaon.WebServices.UploadScan
{
    public partial class MasterList : object, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Form = Unqualified makes XmlSerializer write and match this element without a namespace
        /// prefix. Every element in this class uses the same setting. Editing the quoted element
        /// name changes which incoming documents fill this property, even though the C# name stays
        /// the same.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("estimated-out-zulu-timestamp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string estimatedoutzulutimestamp
        {
            // The timestamp is returned exactly as it was read and is never parsed. Whatever
            // format or zone suffix the XML carried comes back unchanged, and nothing here
            // converts it to UTC.
            get => this.estimatedoutzulutimestampField;
            set
            {
                // The assignment runs before the notification. A handler that reads
                // estimatedoutzulutimestamp inside its PropertyChanged callback therefore gets the
                // new value, not the old one.
                this.estimatedoutzulutimestampField = value;
                // This literal must match the property name exactly, and the compiler does not
                // check it. If the property is renamed and this string is not, listeners bound to
                // the new name are never notified.
                this.RaisePropertyChanged("estimatedoutzulutimestamp");
            }
        }

        /// <summary>
        /// This is free text. XmlSerializer leaves the element out when the value is null and
        /// writes an empty element when it is "", so null and empty stay distinct in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("commit-error-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string commiterrordesc
        {
            get => this.commiterrordescField;
            set
            {
                // No equality check comes before the store. Assigning the same description twice
                // raises two notifications, and any listener that does work on each change will do
                // it twice.
                this.commiterrordescField = value;
                this.RaisePropertyChanged("commiterrordesc");
            }
        }

        /// <summary>
        /// Keeping the employee number as a string preserves leading zeros. For example, "00123"
        /// deserializes and reserializes as "00123", whereas an int property would turn it into
        /// 123.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("lpar-pof-van-employee-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string lparpofvanemployeenbr
        {
            get => this.lparpofvanemployeenbrField;
            set
            {
                this.lparpofvanemployeenbrField = value;
                this.RaisePropertyChanged("lparpofvanemployeenbr");
            }
        }

        /// <summary>
        /// This is a count, but the element is typed as string. Text such as "abc" deserializes
        /// without error. A caller that does arithmetic must parse it and must also handle null
        /// when the element was absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("arrival-scan-count", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string arrivalscancount
        {
            get => this.arrivalscancountField;
            set
            {
                this.arrivalscancountField = value;
                this.RaisePropertyChanged("arrivalscancount");
            }
        }

        /// <summary>
        /// This property holds an object rather than a string. When the reference is non-null,
        /// XmlSerializer writes it as a commit-sent-group child element containing that type's own
        /// members.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("commit-sent-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Commitsentgrp commitsentgroup
        {
            get => this.commitsentgroupField;
            set
            {
                // The setter keeps the reference it receives and makes no copy. Changing members
                // of that object later does not raise commitsentgroup; only assigning a different
                // object does.
                this.commitsentgroupField = value;
                this.RaisePropertyChanged("commitsentgroup");
            }
        }

        /// <summary>
        /// This cos2-event element and the plain ims-return-corp-base-service-cd element further
        /// down have separate fields. Setting one never changes the other, so a consumer must
        /// choose which one to read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-corp-base-service-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturncorpbaseservicecd
        {
            get => this.cos2eventimsreturncorpbaseservicecdField;
            set
            {
                this.cos2eventimsreturncorpbaseservicecdField = value;
                this.RaisePropertyChanged("cos2eventimsreturncorpbaseservicecd");
            }
        }

        /// <summary>
        /// Like the service-code pair, this packaging code and ims-return-packaging-type-cd are
        /// independent. A document may fill either one, both, or neither.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cos2-event-ims-return-packaging-type-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cos2eventimsreturnpackagingtypecd
        {
            get => this.cos2eventimsreturnpackagingtypecdField;
            set
            {
                this.cos2eventimsreturnpackagingtypecdField = value;
                this.RaisePropertyChanged("cos2eventimsreturnpackagingtypecd");
            }
        }

        /// <summary>
        /// This date is held as text with no date type involved. A malformed or partial date passes
        /// through deserialization and serialization untouched instead of raising an error.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("est-avail-for-delv-dt", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string estavailfordelvdt
        {
            get => this.estavailfordelvdtField;
            set
            {
                this.estavailfordelvdtField = value;
                this.RaisePropertyChanged("estavailfordelvdt");
            }
        }

        /// <summary>
        /// Flags here are strings, not bool. A bool property would accept only xs:boolean text such
        /// as "true" or "1". A string accepts any code the feed sends, which leaves interpreting it
        /// to the reader.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("spss-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string spssflag
        {
            get => this.spssflagField;
            set
            {
                this.spssflagField = value;
                this.RaisePropertyChanged("spssflag");
            }
        }

        /// <summary>
        /// An absent element leaves this flag null, and an empty element leaves it "". A caller
        /// testing the flag must treat these two cases separately.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("use-standard-rates-flg", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string usestandardratesflg
        {
            get => this.usestandardratesflgField;
            set
            {
                this.usestandardratesflgField = value;
                this.RaisePropertyChanged("usestandardratesflg");
            }
        }

        /// <summary>
        /// Unlike the cos2-event variant above, this element carries no prefix. Both service codes
        /// reach the wire under their own names.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ims-return-corp-base-service-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturncorpbaseservicecd
        {
            get => this.imsreturncorpbaseservicecdField;
            set
            {
                this.imsreturncorpbaseservicecdField = value;
                this.RaisePropertyChanged("imsreturncorpbaseservicecd");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-packaging-type-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnpackagingtypecd
        {
            get => this.imsreturnpackagingtypecdField;
            set
            {
                this.imsreturnpackagingtypecdField = value;
                this.RaisePropertyChanged("imsreturnpackagingtypecd");
            }
        }

        /// <summary>
        /// The origin address is spread over separate flat properties: country, location, city,
        /// state and postal code. None of the attributes passes an Order value, so element order
        /// does not come from an explicit setting.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ims-return-origin-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnorigincountrycode
        {
            get => this.imsreturnorigincountrycodeField;
            set
            {
                this.imsreturnorigincountrycodeField = value;
                this.RaisePropertyChanged("imsreturnorigincountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-origin-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnoriginlocationcode
        {
            get => this.imsreturnoriginlocationcodeField;
            set
            {
                this.imsreturnoriginlocationcodeField = value;
                this.RaisePropertyChanged("imsreturnoriginlocationcode");
            }
        }

        /// <summary>
        /// The ship date is stored verbatim. Comparing two ship dates as strings gives
        /// chronological order only if both use the same fixed-width format.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ims-return-ship-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnshipdate
        {
            get => this.imsreturnshipdateField;
            set
            {
                this.imsreturnshipdateField = value;
                this.RaisePropertyChanged("imsreturnshipdate");
            }
        }

        /// <summary>
        /// The commodity value is kept as one opaque string, with no length limit or character
        /// check.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ims-return-commodity", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturncommodity
        {
            get => this.imsreturncommodityField;
            set
            {
                this.imsreturncommodityField = value;
                this.RaisePropertyChanged("imsreturncommodity");
            }
        }

        /// <summary>
        /// The destination address parts are independent properties. Filling the city does not
        /// imply or require the state, postal code or country.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ims-return-dest-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturndestcityname
        {
            get => this.imsreturndestcitynameField;
            set
            {
                this.imsreturndestcitynameField = value;
                this.RaisePropertyChanged("imsreturndestcityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-dest-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturndestcountrycode
        {
            get => this.imsreturndestcountrycodeField;
            set
            {
                this.imsreturndestcountrycodeField = value;
                this.RaisePropertyChanged("imsreturndestcountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-dest-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturndestpostalcode
        {
            get => this.imsreturndestpostalcodeField;
            set
            {
                this.imsreturndestpostalcodeField = value;
                this.RaisePropertyChanged("imsreturndestpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-dest-service-area", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturndestservicearea
        {
            get => this.imsreturndestserviceareaField;
            set
            {
                this.imsreturndestserviceareaField = value;
                this.RaisePropertyChanged("imsreturndestservicearea");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-dest-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturndeststatecode
        {
            get => this.imsreturndeststatecodeField;
            set
            {
                this.imsreturndeststatecodeField = value;
                this.RaisePropertyChanged("imsreturndeststatecode");
            }
        }

        /// <summary>
        /// This flag is a string, so any two-way meaning the name suggests is not enforced. Any
        /// text the XML supplies is stored.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ims-return-doc-nondoc-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturndocnondocflag
        {
            get => this.imsreturndocnondocflagField;
            set
            {
                this.imsreturndocnondocflagField = value;
                this.RaisePropertyChanged("imsreturndocnondocflag");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-origin-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnorigincityname
        {
            get => this.imsreturnorigincitynameField;
            set
            {
                this.imsreturnorigincitynameField = value;
                this.RaisePropertyChanged("imsreturnorigincityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-origin-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnoriginstatecode
        {
            get => this.imsreturnoriginstatecodeField;
            set
            {
                this.imsreturnoriginstatecodeField = value;
                this.RaisePropertyChanged("imsreturnoriginstatecode");
            }
        }

        /// <summary>
        /// The element name ends in grp, but the property is a single string, not a nested group
        /// object. Any multiple codes it carries arrive as one text value that the caller must
        /// split.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ims-return-special-handling-cd-grp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnspecialhandlingcdgrp
        {
            get => this.imsreturnspecialhandlingcdgrpField;
            set
            {
                this.imsreturnspecialhandlingcdgrpField = value;
                this.RaisePropertyChanged("imsreturnspecialhandlingcdgrp");
            }
        }

        /// <summary>
        /// A missing interline-flg element leaves the field at its default of null, not at a "no"
        /// value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("interline-flg", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string interlineflg
        {
            get => this.interlineflgField;
            set
            {
                this.interlineflgField = value;
                this.RaisePropertyChanged("interlineflg");
            }
        }

        /// <summary>
        /// The manifest count is kept as text, like the other counts. "0" and an absent element are
        /// different states here: "0" versus null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("manifest-count", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string manifestcount
        {
            get => this.manifestcountField;
            set
            {
                this.manifestcountField = value;
                this.RaisePropertyChanged("manifestcount");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("mechanical-delay-shipment-flg", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mechanicaldelayshipmentflg
        {
            get => this.mechanicaldelayshipmentflgField;
            set
            {
                this.mechanicaldelayshipmentflgField = value;
                this.RaisePropertyChanged("mechanicaldelayshipmentflg");
            }
        }

        /// <summary>
        /// paa-count is a string count and is neither checked against nor combined with the other
        /// count properties.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("paa-count", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string paacount
        {
            get => this.paacountField;
            set
            {
                this.paacountField = value;
                this.RaisePropertyChanged("paacount");
            }
        }

        /// <summary>
        /// The pickup count is stored as text. It is separate from pickupgroup further down, and
        /// setting one does not update the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pickup-count", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pickupcount
        {
            get => this.pickupcountField;
            set
            {
                this.pickupcountField = value;
                this.RaisePropertyChanged("pickupcount");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pod-rjq-error-flg", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string podrjqerrorflg
        {
            get => this.podrjqerrorflgField;
            set
            {
                this.podrjqerrorflgField = value;
                this.RaisePropertyChanged("podrjqerrorflg");
            }
        }

        /// <summary>
        /// Keeping the payment amount as a string avoids decimal parsing. The amount keeps its
        /// exact text regardless of culture; "12,50" and "12.50" are both stored as received. Any
        /// conversion falls to the caller.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pux16-payment-amt", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pux16paymentamt
        {
            get => this.pux16paymentamtField;
            set
            {
                this.pux16paymentamtField = value;
                this.RaisePropertyChanged("pux16paymentamt");
            }
        }

        /// <summary>
        /// rex-count holds whatever text the element contained. Leading zeros such as "05" survive,
        /// and parsing is left to consumers.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("rex-count", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string rexcount
        {
            get => this.rexcountField;
            set
            {
                this.rexcountField = value;
                this.RaisePropertyChanged("rexcount");
            }
        }

        /// <summary>
        /// This origin postal code is declared apart from the other origin fields. It is still an
        /// ordinary sibling element and follows the same store-then-notify pattern.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ims-return-origin-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnoriginpostalcode
        {
            get => this.imsreturnoriginpostalcodeField;
            set
            {
                this.imsreturnoriginpostalcodeField = value;
                this.RaisePropertyChanged("imsreturnoriginpostalcode");
            }
        }

        /// <summary>
        /// The redirect flag is a string. Nothing here changes the hal-prefixed properties
        /// according to its value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("redirect-to-hal-flag", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string redirecttohalflag
        {
            get => this.redirecttohalflagField;
            set
            {
                this.redirecttohalflagField = value;
                this.RaisePropertyChanged("redirecttohalflag");
            }
        }

        /// <summary>
        /// Each part of the broker address (city, country, location, postal and state) has its own
        /// property and element. None of them is derived from brokeraddressgroup.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ims-return-broker-city-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnbrokercityname
        {
            get => this.imsreturnbrokercitynameField;
            set
            {
                this.imsreturnbrokercitynameField = value;
                this.RaisePropertyChanged("imsreturnbrokercityname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-broker-country-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnbrokercountrycode
        {
            get => this.imsreturnbrokercountrycodeField;
            set
            {
                this.imsreturnbrokercountrycodeField = value;
                this.RaisePropertyChanged("imsreturnbrokercountrycode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-broker-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnbrokerlocationcode
        {
            get => this.imsreturnbrokerlocationcodeField;
            set
            {
                this.imsreturnbrokerlocationcodeField = value;
                this.RaisePropertyChanged("imsreturnbrokerlocationcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-broker-postal-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnbrokerpostalcode
        {
            get => this.imsreturnbrokerpostalcodeField;
            set
            {
                this.imsreturnbrokerpostalcodeField = value;
                this.RaisePropertyChanged("imsreturnbrokerpostalcode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ims-return-broker-state-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturnbrokerstatecode
        {
            get => this.imsreturnbrokerstatecodeField;
            set
            {
                this.imsreturnbrokerstatecodeField = value;
                this.RaisePropertyChanged("imsreturnbrokerstatecode");
            }
        }

        /// <summary>
        /// The destination location code is declared away from the other destination fields but is
        /// a separate element with its own field.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ims-return-dest-location-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string imsreturndestlocationcode
        {
            get => this.imsreturndestlocationcodeField;
            set
            {
                this.imsreturndestlocationcodeField = value;
                this.RaisePropertyChanged("imsreturndestlocationcode");
            }
        }

        /// <summary>
        /// tde-count follows the other counts: it is textual, unchecked, and null when absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("tde-count", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string tdecount
        {
            get => this.tdecountField;
            set
            {
                this.tdecountField = value;
                this.RaisePropertyChanged("tdecount");
            }
        }

        /// <summary>
        /// The buildup date is opaque text. Nothing ties it to conscreatetmstp, and either may be
        /// present without the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cons-buildup-date", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consbuildupdate
        {
            get => this.consbuildupdateField;
            set
            {
                this.consbuildupdateField = value;
                this.RaisePropertyChanged("consbuildupdate");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cons-buildup-loc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consbuilduploc
        {
            get => this.consbuilduplocField;
            set
            {
                this.consbuilduplocField = value;
                this.RaisePropertyChanged("consbuilduploc");
            }
        }

        /// <summary>
        /// The nesting level is numeric in meaning but stored as text. Comparing two levels as
        /// strings puts "10" before "9", so they must be parsed before they are ordered.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cons-nesting-level", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consnestinglevel
        {
            get => this.consnestinglevelField;
            set
            {
                this.consnestinglevelField = value;
                this.RaisePropertyChanged("consnestinglevel");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cons-status-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string consstatusdesc
        {
            get => this.consstatusdescField;
            set
            {
                this.consstatusdescField = value;
                this.RaisePropertyChanged("consstatusdesc");
            }
        }

        /// <summary>
        /// The hal-address-line elements are flat strings numbered in their names. Each is read and
        /// written on its own.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("hal-address-line-2", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string haladdressline2
        {
            get => this.haladdressline2Field;
            set
            {
                this.haladdressline2Field = value;
                this.RaisePropertyChanged("haladdressline2");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("hal-address-line-3", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string haladdressline3
        {
            get => this.haladdressline3Field;
            set
            {
                this.haladdressline3Field = value;
                this.RaisePropertyChanged("haladdressline3");
            }
        }

        /// <summary>
        /// The hal company name, contact, country code, location id, location type and phone number
        /// are separate strings. The redirect flag neither fills nor clears them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("hal-company-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halcompanyname
        {
            get => this.halcompanynameField;
            set
            {
                this.halcompanynameField = value;
                this.RaisePropertyChanged("halcompanyname");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("hal-contact", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halcontact
        {
            get => this.halcontactField;
            set
            {
                this.halcontactField = value;
                this.RaisePropertyChanged("halcontact");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("hal-country-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halcountrycd
        {
            get => this.halcountrycdField;
            set
            {
                this.halcountrycdField = value;
                this.RaisePropertyChanged("halcountrycd");
            }
        }

        /// <summary>
        /// The location id is text, so "0012" and "12" count as different ids in any string
        /// comparison.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("hal-loc-id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hallocid
        {
            get => this.hallocidField;
            set
            {
                this.hallocidField = value;
                this.RaisePropertyChanged("hallocid");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("hal-location-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string hallocationtype
        {
            get => this.hallocationtypeField;
            set
            {
                this.hallocationtypeField = value;
                this.RaisePropertyChanged("hallocationtype");
            }
        }

        /// <summary>
        /// The phone number is stored unformatted as received. Separators and prefixes are neither
        /// added nor stripped.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("hal-phone-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string halphonenbr
        {
            get => this.halphonenbrField;
            set
            {
                this.halphonenbrField = value;
                this.RaisePropertyChanged("halphonenbr");
            }
        }

        /// <summary>
        /// This nested group serializes as a cons-scan-group child element. Assigning null removes
        /// the whole element from output rather than writing an empty one.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cons-scan-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListConsscangroup consscangroup
        {
            get => this.consscangroupField;
            set
            {
                this.consscangroupField = value;
                this.RaisePropertyChanged("consscangroup");
            }
        }

        /// <summary>
        /// The reattempt timestamp is a raw string with the same lack of parsing as the other
        /// timestamps.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("reattempt-tmstp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string reattempttmstp
        {
            get => this.reattempttmstpField;
            set
            {
                this.reattempttmstpField = value;
                this.RaisePropertyChanged("reattempttmstp");
            }
        }

        /// <summary>
        /// The hierarchy id is kept as text, so its exact characters take part in any equality
        /// check a consumer makes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cons-hierarchy-unique-id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conshierarchyuniqueid
        {
            get => this.conshierarchyuniqueidField;
            set
            {
                this.conshierarchyuniqueidField = value;
                this.RaisePropertyChanged("conshierarchyuniqueid");
            }
        }

        /// <summary>
        /// The property type's own members decide what appears inside the cons-enhancement element.
        /// This setter only swaps the reference and raises consenhancement.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cons-enhancement", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CONSEnhancement consenhancement
        {
            get => this.consenhancementField;
            set
            {
                this.consenhancementField = value;
                this.RaisePropertyChanged("consenhancement");
            }
        }

        /// <summary>
        /// The element name says array, but the property is one object. When it is non-null,
        /// XmlSerializer writes exactly one customer-notification-type-cd-array element, and any
        /// repetition lives inside that type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("customer-notification-type-cd-array", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListCustomernotificationtypecdarray customernotificationtypecdarray
        {
            get => this.customernotificationtypecdarrayField;
            set
            {
                this.customernotificationtypecdarrayField = value;
                this.RaisePropertyChanged("customernotificationtypecdarray");
            }
        }

        /// <summary>
        /// The create timestamp is opaque text. Ordering records by it works only when every value
        /// uses the same fixed-width format.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cons-create-tmstp", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string conscreatetmstp
        {
            get => this.conscreatetmstpField;
            set
            {
                this.conscreatetmstpField = value;
                this.RaisePropertyChanged("conscreatetmstp");
            }
        }

        /// <summary>
        /// The return-reason group is another nested object. Changing members of the held instance
        /// raises no returnreasongroup notification.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("return-reason-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListReturnreasongroup returnreasongroup
        {
            get => this.returnreasongroupField;
            set
            {
                this.returnreasongroupField = value;
                this.RaisePropertyChanged("returnreasongroup");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("danger-goods-emergency-contact-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dangergoodsemergencycontactname
        {
            get => this.dangergoodsemergencycontactnameField;
            set
            {
                this.dangergoodsemergencycontactnameField = value;
                this.RaisePropertyChanged("dangergoodsemergencycontactname");
            }
        }

        /// <summary>
        /// returntypecd is kept as a raw code string, and nothing here checks it against the
        /// return-reason group.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("return-type-cd", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string returntypecd
        {
            get => this.returntypecdField;
            set
            {
                this.returntypecdField = value;
                this.RaisePropertyChanged("returntypecd");
            }
        }

        /// <summary>
        /// The conveyance id and arrival location of the route leg are separate strings. Setting
        /// one leaves the other as it was.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("route-leg-conveyance-id", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegconveyanceid
        {
            get => this.routelegconveyanceidField;
            set
            {
                this.routelegconveyanceidField = value;
                this.RaisePropertyChanged("routelegconveyanceid");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("route-leg-arrival-location", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string routelegarrivallocation
        {
            get => this.routelegarrivallocationField;
            set
            {
                this.routelegarrivallocationField = value;
                this.RaisePropertyChanged("routelegarrivallocation");
            }
        }

        /// <summary>
        /// The quantity is textual. "3" and "03" are stored differently and count as different
        /// values in a string comparison.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("gel-pack-qty", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string gelpackqty
        {
            get => this.gelpackqtyField;
            set
            {
                this.gelpackqtyField = value;
                this.RaisePropertyChanged("gelpackqty");
            }
        }

        /// <summary>
        /// temperature-max, temperature-min and temperature-uom are three independent strings.
        /// Nothing checks that min is below max or that a unit is present, so max "2" with min "8"
        /// is stored as given.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("temperature-max", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string temperaturemax
        {
            get => this.temperaturemaxField;
            set
            {
                this.temperaturemaxField = value;
                this.RaisePropertyChanged("temperaturemax");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("temperature-min", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string temperaturemin
        {
            get => this.temperatureminField;
            set
            {
                this.temperatureminField = value;
                this.RaisePropertyChanged("temperaturemin");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("temperature-uom", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string temperatureuom
        {
            get => this.temperatureuomField;
            set
            {
                this.temperatureuomField = value;
                this.RaisePropertyChanged("temperatureuom");
            }
        }

        /// <summary>
        /// The destination and scanning locations are two separate elements. Neither is filled in
        /// from the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("radar-master-destination-location", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string radarmasterdestinationlocation
        {
            get => this.radarmasterdestinationlocationField;
            set
            {
                this.radarmasterdestinationlocationField = value;
                this.RaisePropertyChanged("radarmasterdestinationlocation");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("radar-master-scanning-location", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string radarmasterscanninglocation
        {
            get => this.radarmasterscanninglocationField;
            set
            {
                this.radarmasterscanninglocationField = value;
                this.RaisePropertyChanged("radarmasterscanninglocation");
            }
        }

        /// <summary>
        /// The reason code and the source scan type are separate strings. A reason code may be
        /// present with no source scan type, and the reverse.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("nak-reason-code", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nakreasoncode
        {
            get => this.nakreasoncodeField;
            set
            {
                this.nakreasoncodeField = value;
                this.RaisePropertyChanged("nakreasoncode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("nak-source-scan-type", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string naksourcescantype
        {
            get => this.naksourcescantypeField;
            set
            {
                this.naksourcescantypeField = value;
                this.RaisePropertyChanged("naksourcescantype");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("oda-agent-phone-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string odaagentphonenbr
        {
            get => this.odaagentphonenbrField;
            set
            {
                this.odaagentphonenbrField = value;
                this.RaisePropertyChanged("odaagentphonenbr");
            }
        }

        /// <summary>
        /// The value is kept byte for byte as text and is not transformed in any way by the getter
        /// or setter.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("pc-finger-print", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pcfingerprint
        {
            get => this.pcfingerprintField;
            set
            {
                this.pcfingerprintField = value;
                this.RaisePropertyChanged("pcfingerprint");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("secure-auth-3d-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string secureauth3ddesc
        {
            get => this.secureauth3ddescField;
            set
            {
                this.secureauth3ddescField = value;
                this.RaisePropertyChanged("secureauth3ddesc");
            }
        }

        /// <summary>
        /// Like the other flags, this one accepts any text, and null means the element was absent.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("settlement-timing-flg", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string settlementtimingflg
        {
            get => this.settlementtimingflgField;
            set
            {
                this.settlementtimingflgField = value;
                this.RaisePropertyChanged("settlementtimingflg");
            }
        }

        /// <summary>
        /// From here on, several group properties each hold a nested object that becomes one child
        /// element. Each setter raises a notification only when the reference itself is replaced.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("label-scan-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListLabelscangroup labelscangroup
        {
            get => this.labelscangroupField;
            set
            {
                this.labelscangroupField = value;
                this.RaisePropertyChanged("labelscangroup");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("commit-received-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListCommitreceivedgroup commitreceivedgroup
        {
            get => this.commitreceivedgroupField;
            set
            {
                this.commitreceivedgroupField = value;
                this.RaisePropertyChanged("commitreceivedgroup");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pickup-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListPickupgroup pickupgroup
        {
            get => this.pickupgroupField;
            set
            {
                this.pickupgroupField = value;
                this.RaisePropertyChanged("pickupgroup");
            }
        }

        /// <summary>
        /// The meter group is held by reference. Two MasterList instances given the same object
        /// share it, so changing it through one is visible through the other.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("meter-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListMetergroup metergroup
        {
            get => this.metergroupField;
            set
            {
                this.metergroupField = value;
                this.RaisePropertyChanged("metergroup");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("delivery-plan-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListDeliveryplangroup deliveryplangroup
        {
            get => this.deliveryplangroupField;
            set
            {
                this.deliveryplangroupField = value;
                this.RaisePropertyChanged("deliveryplangroup");
            }
        }

        /// <summary>
        /// The cons-detail-trace group is written only when non-null. A null here drops the element
        /// from serialized output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cons-detail-trace-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListConsdetailtracegroup consdetailtracegroup
        {
            get => this.consdetailtracegroupField;
            set
            {
                this.consdetailtracegroupField = value;
                this.RaisePropertyChanged("consdetailtracegroup");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("shipment-label-content-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListShipmentlabelcontentgroup shipmentlabelcontentgroup
        {
            get => this.shipmentlabelcontentgroupField;
            set
            {
                this.shipmentlabelcontentgroupField = value;
                this.RaisePropertyChanged("shipmentlabelcontentgroup");
            }
        }

        /// <summary>
        /// brokeraddressgroup is a nested object, while the broker line number and description
        /// below are flat string elements beside it. Assigning the group does not fill them, and
        /// they do not fill the group.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("broker-address-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListBrokeraddressgroup brokeraddressgroup
        {
            get => this.brokeraddressgroupField;
            set
            {
                this.brokeraddressgroupField = value;
                this.RaisePropertyChanged("brokeraddressgroup");
            }
        }

        /// <summary>
        /// The line number is text, so "2" and "02" are stored differently, and no link to entries
        /// inside brokeraddressgroup is kept.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("broker-address-line-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokeraddresslinenbr
        {
            get => this.brokeraddresslinenbrField;
            set
            {
                this.brokeraddresslinenbrField = value;
                this.RaisePropertyChanged("brokeraddresslinenbr");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("broker-address-line-desc", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string brokeraddresslinedesc
        {
            get => this.brokeraddresslinedescField;
            set
            {
                this.brokeraddresslinedescField = value;
                this.RaisePropertyChanged("brokeraddresslinedesc");
            }
        }

        /// <summary>
        /// The recipient name is a flat string, separate from the address group that follows.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-name", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitrecipientname
        {
            get => this.codremitrecipientnameField;
            set
            {
                this.codremitrecipientnameField = value;
                this.RaisePropertyChanged("codremitrecipientname");
            }
        }

        /// <summary>
        /// As with the broker group, this address group and the flat line-number element after it
        /// are independent. Each has its own field and notification.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-address-group", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MasterListCodremitrecipientaddressgroup codremitrecipientaddressgroup
        {
            get => this.codremitrecipientaddressgroupField;
            set
            {
                this.codremitrecipientaddressgroupField = value;
                this.RaisePropertyChanged("codremitrecipientaddressgroup");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("cod-remit-recipient-address-line-nbr", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codremitrecipientaddresslinenbr
        {
            get => this.codremitrecipientaddresslinenbrField;
            set
            {
                this.codremitrecipientaddresslinenbrField = value;
                // The notification name matches this property exactly. A listener filtering on
                // "codremitrecipientaddresslinenbr" sees it only after the new value has been
                // stored.
                this.RaisePropertyChanged("codremitrecipientaddresslinenbr");
            }
        }
    }
}
