/*
 * Maps a consignment batch XML document onto a tree of plain classes so that XmlSerializer can
 * read or write it. A CONSIGNMENTBATCH root holds batch-wide text values and repeated CONSIGNMENT
 * elements. Each consignment holds a header with sender and collection addresses, receiver and
 * delivery addresses, totals and repeated PACKAGE elements, and each package holds dimensions and
 * repeated ARTICLE elements. The classes hold no logic: the serializer reaches every value through
 * the public properties, and every leaf value is a string, so numbers, dates and flags arrive
 * exactly as written and are neither checked nor parsed here. Element and attribute names come
 * from property names unless an attribute overrides them, and XML matching is case-sensitive, so
 * renaming a property changes the XML that is accepted and produced.
 */
namespace PELVAVIO.Print.Models
{
    using System.Xml.Serialization;

    /// <summary>
    /// Has no members of its own and only scopes the nested types. The XmlRoot setting is on the
    /// nested CONSIGNMENTBATCH, so a serializer meant for the manifest document has to be built for
    /// DetailedManifest.CONSIGNMENTBATCH; one built for this outer class would expect a
    /// DetailedManifest root element instead.
    /// </summary>
    public class DetailedManifest
    {
        /// <summary>
        /// Root of the document. The empty namespace means the serializer accepts only an
        /// unqualified CONSIGNMENTBATCH element, and a root carrying a default xmlns makes
        /// Deserialize throw an InvalidOperationException. IsNullable = false keeps the root from
        /// being written as an xsi:nil element, and AnonymousType affects only how the type appears
        /// in a generated schema.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
        public class CONSIGNMENTBATCH
        {

            /// <summary>
            /// Backing fields start as null and are filled only through the public properties,
            /// which is the path XmlSerializer uses. A value missing from the document leaves its
            /// field null, while an element that is present but empty gives an empty string, so
            /// callers may need to handle both cases.
            /// </summary>
            private string bARCODEURLField;

            private string hOSTField;

            private string iMAGESDIRField;

            private CONSIGNMENTBATCHCONSIGNMENT[] cONSIGNMENTField;

            /// <summary>
            /// Batch-level text is stored once on the root rather than per consignment. Nothing
            /// here checks that it is a well-formed URL; it is copied verbatim from the element
            /// text.
            /// </summary>
            public string BARCODEURL
            {
                get
                {
                    return this.bARCODEURLField;
                }
                set
                {
                    this.bARCODEURLField = value;
                }
            }

            /// <summary>
            /// HOST and IMAGESDIR are independent strings. Nothing in these classes combines them
            /// with each other or with BARCODEURL, so any joining into paths or addresses is left
            /// to the code that reads them.
            /// </summary>
            public string HOST
            {
                get
                {
                    return this.hOSTField;
                }
                set
                {
                    this.hOSTField = value;
                }
            }

            public string IMAGESDIR
            {
                get
                {
                    return this.iMAGESDIRField;
                }
                set
                {
                    this.iMAGESDIRField = value;
                }
            }

            /// <summary>
            /// XmlElement on the array makes each consignment a direct CONSIGNMENT child of the
            /// root, with no wrapper element. Without it, the serializer would expect a single
            /// CONSIGNMENT wrapper holding items named CONSIGNMENTBATCHCONSIGNMENT. For example,
            /// three sibling CONSIGNMENT elements become an array of length 3 in document order.
            /// The property has no initial value, so code reading it should allow for null.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("CONSIGNMENT")]
            public CONSIGNMENTBATCHCONSIGNMENT[] CONSIGNMENT
            {
                get
                {
                    return this.cONSIGNMENTField;
                }
                set
                {
                    this.cONSIGNMENTField = value;
                }
            }
        }

        /// <summary>
        /// One consignment. It uses auto-properties instead of explicit backing fields, which makes
        /// no difference to the serializer: each public read-write property without an attribute is
        /// read and written as a child element named exactly like the property, in the same letter
        /// case.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENT
        {
            /// <summary>
            /// Nested sections are separate objects that stay null when their element is missing
            /// and are left out on write when null. A chain such as HEADER.SENDER.COMPANYNAME
            /// therefore needs a null check at each step.
            /// </summary>
            public CONSIGNMENTBATCHCONSIGNMENTHEADER HEADER { get; set; }

            public CONSIGNMENTBATCHCONSIGNMENTRECEIVER RECEIVER { get; set; }

            public CONSIGNMENTBATCHCONSIGNMENTDELIVERY DELIVERY { get; set; }

            /// <summary>
            /// The totals use small types that carry a units attribute next to the text value, so
            /// the unit travels with the number instead of being implied. Volume and weight have
            /// separate types with the same shape.
            /// </summary>
            public CONSIGNMENTBATCHCONSIGNMENTTOTALVOLUME TOTALVOLUME { get; set; }

            public CONSIGNMENTBATCHCONSIGNMENTTOTALWEIGHT TOTALWEIGHT { get; set; }

            /// <summary>
            /// CUSTOMERREF, CONNUMBER and CONREF are three distinct elements. These classes do not
            /// relate them or validate them against each other, and any one of them can be absent
            /// while the others are present.
            /// </summary>
            public string CUSTOMERREF { get; set; }

            public string CONSIGNMENTTYPE { get; set; }

            public string CONNUMBER { get; set; }

            public string SERVICE { get; set; }

            public string DIVISION { get; set; }

            public string PDF417FORMAT { get; set; }

            /// <summary>
            /// Amount and count values such as INSURANCEVALUE, TOTALITEMS and GOODSVALUE are
            /// strings, so a malformed number does not make deserialization fail. Parsing,
            /// including any culture-dependent decimal separator, is left to callers. For example,
            /// the text 1,50 is kept as the string 1,50 and becomes a number only when some caller
            /// parses it.
            /// </summary>
            public string INSURANCEVALUE { get; set; }

            public string GOODSDESC1 { get; set; }

            public string TOTALITEMS { get; set; }

            public string GOODSVALUE { get; set; }

            public string DELIVERYINST { get; set; }

            /// <summary>
            /// These are five fixed OPTION elements rather than a list. The serializer maps only
            /// OPTION1 to OPTION5; an element such as OPTION6 has no matching property and is
            /// skipped on read without an error.
            /// </summary>
            public string OPTION1 { get; set; }

            public string OPTION2 { get; set; }

            public string OPTION3 { get; set; }

            public string OPTION4 { get; set; }

            public string OPTION5 { get; set; }

            /// <summary>
            /// DANGEROUSGOODS is text, not a bool, so whatever literal the document uses is kept as
            /// it is and callers must compare it themselves. No conversion to true or false happens
            /// here.
            /// </summary>
            public string DANGEROUSGOODS { get; set; }

            /// <summary>
            /// CURRENCY and INSURANCECURRENCY are separate elements, so the insurance amount can
            /// carry a different code from the other values. Nothing here pairs either currency
            /// with a specific amount field.
            /// </summary>
            public string CURRENCY { get; set; }

            public string INSURANCECURRENCY { get; set; }

            public string PAYMENTIND { get; set; }

            public string CONREF { get; set; }
            public string STATCODE { get; set; }

            /// <summary>
            /// Packages repeat as direct PACKAGE children of the consignment, unwrapped in the same
            /// way as CONSIGNMENT under the root, and the array keeps document order.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("PACKAGE")]
            public CONSIGNMENTBATCHCONSIGNMENTPACKAGE[] PACKAGE { get; set; }

            /// <summary>
            /// These two are XML attributes on the CONSIGNMENT start tag, not child elements. An
            /// attribute whose value is null is simply omitted when writing, and a missing
            /// attribute leaves the property null on read.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string originCountry { get; set; }

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string marketType { get; set; }
            /// <summary>
            /// Each XmlAttribute applies only to the property directly after it. So
            /// originDepotNumericCode and destinationDepotNumericCode, despite sharing the
            /// camel-case style of the attributes above, are child elements, and an attribute of
            /// the same name in the document would not be mapped to them.
            /// </summary>
            public string originDepotNumericCode { get; set; }
            public string destinationDepotNumericCode { get; set; }

            /// <summary>
            /// The COD values are child elements like the rest. CODAMOUNT is a string, so no
            /// arithmetic and no check against CODTYPE or CODCURRENCY happens here.
            /// </summary>
            public string CODTYPE { get; set; }
            public string CODAMOUNT { get; set; }
            public string CODCURRENCY { get; set; }
        }

        /// <summary>
        /// Header section of a consignment. It groups the shipment date, the sender block, the
        /// collection block and the carriage-forward value, and it appears once per consignment
        /// rather than as a repeated element.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTHEADER
        {

            /// <summary>
            /// Fields are null until the serializer or calling code assigns them; an absent child
            /// element leaves its field at null.
            /// </summary>
            private string sHIPMENTDATEField;

            private CONSIGNMENTBATCHCONSIGNMENTHEADERSENDER sENDERField;

            private CONSIGNMENTBATCHCONSIGNMENTHEADERCOLLECTION cOLLECTIONField;

            private string cARRIAGEFORWARDField;

            /// <summary>
            /// SHIPMENTDATE is kept as raw text. No date format is enforced or parsed, so
            /// converting it to DateTime, and choosing the format for that, belongs to the caller,
            /// and a bad date fails only there.
            /// </summary>
            public string SHIPMENTDATE
            {
                get
                {
                    return this.sHIPMENTDATEField;
                }
                set
                {
                    this.sHIPMENTDATEField = value;
                }
            }

            /// <summary>
            /// SENDER and COLLECTION are different classes with overlapping fields, so one cannot
            /// be assigned to the other; copying an address between them means copying field by
            /// field.
            /// </summary>
            public CONSIGNMENTBATCHCONSIGNMENTHEADERSENDER SENDER
            {
                get
                {
                    return this.sENDERField;
                }
                set
                {
                    this.sENDERField = value;
                }
            }

            public CONSIGNMENTBATCHCONSIGNMENTHEADERCOLLECTION COLLECTION
            {
                get
                {
                    return this.cOLLECTIONField;
                }
                set
                {
                    this.cOLLECTIONField = value;
                }
            }

            /// <summary>
            /// CARRIAGEFORWARD is plain text with no flag meaning applied here; any value the
            /// document holds, or null when absent, is passed through.
            /// </summary>
            public string CARRIAGEFORWARD
            {
                get
                {
                    return this.cARRIAGEFORWARDField;
                }
                set
                {
                    this.cARRIAGEFORWARDField = value;
                }
            }
        }

        /// <summary>
        /// Sender address block, which carries both PROVINCE and ACCOUNT. Among the other blocks,
        /// COLLECTION has PROVINCE but no ACCOUNT, RECEIVER has ACCOUNT but no PROVINCE, and
        /// DELIVERY has neither. Generic handling of the four blocks therefore cannot assume one
        /// shared set of fields.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTHEADERSENDER
        {

            /// <summary>
            /// There is one backing field per child element. Each starts null and is set through
            /// its property, so an absent element and a never-assigned value look the same.
            /// </summary>
            private string cOMPANYNAMEField;

            private string sTREETADDRESS1Field;

            private string sTREETADDRESS2Field;

            private string sTREETADDRESS3Field;

            private string cITYField;

            private string pROVINCEField;

            private string pOSTCODEField;

            private string cOUNTRYField;

            private string cOUNTRYCODEField;

            private string cONTACTNAMEField;

            private string cONTACTDIALCODEField;

            private string cONTACTTELEPHONEField;

            private string cONTACTEMAILField;

            private string aCCOUNTField;

            public string COMPANYNAME
            {
                get
                {
                    return this.cOMPANYNAMEField;
                }
                set
                {
                    this.cOMPANYNAMEField = value;
                }
            }

            /// <summary>
            /// The street address is split over three fixed elements. Lines that are not used stay
            /// null, and a fourth line in the document has no property and is skipped on read.
            /// </summary>
            public string STREETADDRESS1
            {
                get
                {
                    return this.sTREETADDRESS1Field;
                }
                set
                {
                    this.sTREETADDRESS1Field = value;
                }
            }

            public string STREETADDRESS2
            {
                get
                {
                    return this.sTREETADDRESS2Field;
                }
                set
                {
                    this.sTREETADDRESS2Field = value;
                }
            }

            public string STREETADDRESS3
            {
                get
                {
                    return this.sTREETADDRESS3Field;
                }
                set
                {
                    this.sTREETADDRESS3Field = value;
                }
            }

            public string CITY
            {
                get
                {
                    return this.cITYField;
                }
                set
                {
                    this.cITYField = value;
                }
            }

            public string PROVINCE
            {
                get
                {
                    return this.pROVINCEField;
                }
                set
                {
                    this.pROVINCEField = value;
                }
            }

            /// <summary>
            /// POSTCODE is a string, so leading zeros and letters survive a read-write round trip
            /// unchanged.
            /// </summary>
            public string POSTCODE
            {
                get
                {
                    return this.pOSTCODEField;
                }
                set
                {
                    this.pOSTCODEField = value;
                }
            }

            /// <summary>
            /// COUNTRY and COUNTRYCODE are independent elements, and nothing checks that the name
            /// and the code agree.
            /// </summary>
            public string COUNTRY
            {
                get
                {
                    return this.cOUNTRYField;
                }
                set
                {
                    this.cOUNTRYField = value;
                }
            }

            public string COUNTRYCODE
            {
                get
                {
                    return this.cOUNTRYCODEField;
                }
                set
                {
                    this.cOUNTRYCODEField = value;
                }
            }

            public string CONTACTNAME
            {
                get
                {
                    return this.cONTACTNAMEField;
                }
                set
                {
                    this.cONTACTNAMEField = value;
                }
            }

            /// <summary>
            /// The dial code and the telephone number are stored apart, and no code here joins them
            /// into one number.
            /// </summary>
            public string CONTACTDIALCODE
            {
                get
                {
                    return this.cONTACTDIALCODEField;
                }
                set
                {
                    this.cONTACTDIALCODEField = value;
                }
            }

            public string CONTACTTELEPHONE
            {
                get
                {
                    return this.cONTACTTELEPHONEField;
                }
                set
                {
                    this.cONTACTTELEPHONEField = value;
                }
            }

            /// <summary>
            /// CONTACTEMAIL is kept as text without any format check.
            /// </summary>
            public string CONTACTEMAIL
            {
                get
                {
                    return this.cONTACTEMAILField;
                }
                set
                {
                    this.cONTACTEMAILField = value;
                }
            }

            public string ACCOUNT
            {
                get
                {
                    return this.aCCOUNTField;
                }
                set
                {
                    this.aCCOUNTField = value;
                }
            }
        }

        /// <summary>
        /// Collection address block, with the sender's field set minus ACCOUNT. An ACCOUNT element
        /// placed under COLLECTION is ignored on read and is never written.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTHEADERCOLLECTION
        {

            private string cOMPANYNAMEField;

            private string sTREETADDRESS1Field;

            private string sTREETADDRESS2Field;

            private string sTREETADDRESS3Field;

            private string cITYField;

            private string pROVINCEField;

            private string pOSTCODEField;

            private string cOUNTRYField;

            private string cOUNTRYCODEField;

            private string cONTACTNAMEField;

            private string cONTACTDIALCODEField;

            private string cONTACTTELEPHONEField;

            private string cONTACTEMAILField;

            public string COMPANYNAME
            {
                get
                {
                    return this.cOMPANYNAMEField;
                }
                set
                {
                    this.cOMPANYNAMEField = value;
                }
            }

            public string STREETADDRESS1
            {
                get
                {
                    return this.sTREETADDRESS1Field;
                }
                set
                {
                    this.sTREETADDRESS1Field = value;
                }
            }

            public string STREETADDRESS2
            {
                get
                {
                    return this.sTREETADDRESS2Field;
                }
                set
                {
                    this.sTREETADDRESS2Field = value;
                }
            }

            public string STREETADDRESS3
            {
                get
                {
                    return this.sTREETADDRESS3Field;
                }
                set
                {
                    this.sTREETADDRESS3Field = value;
                }
            }

            public string CITY
            {
                get
                {
                    return this.cITYField;
                }
                set
                {
                    this.cITYField = value;
                }
            }

            /// <summary>
            /// PROVINCE exists only here and in the sender block, so a value set here has no
            /// counterpart on the receiver or delivery side.
            /// </summary>
            public string PROVINCE
            {
                get
                {
                    return this.pROVINCEField;
                }
                set
                {
                    this.pROVINCEField = value;
                }
            }

            public string POSTCODE
            {
                get
                {
                    return this.pOSTCODEField;
                }
                set
                {
                    this.pOSTCODEField = value;
                }
            }

            public string COUNTRY
            {
                get
                {
                    return this.cOUNTRYField;
                }
                set
                {
                    this.cOUNTRYField = value;
                }
            }

            public string COUNTRYCODE
            {
                get
                {
                    return this.cOUNTRYCODEField;
                }
                set
                {
                    this.cOUNTRYCODEField = value;
                }
            }

            public string CONTACTNAME
            {
                get
                {
                    return this.cONTACTNAMEField;
                }
                set
                {
                    this.cONTACTNAMEField = value;
                }
            }

            public string CONTACTDIALCODE
            {
                get
                {
                    return this.cONTACTDIALCODEField;
                }
                set
                {
                    this.cONTACTDIALCODEField = value;
                }
            }

            public string CONTACTTELEPHONE
            {
                get
                {
                    return this.cONTACTTELEPHONEField;
                }
                set
                {
                    this.cONTACTTELEPHONEField = value;
                }
            }

            public string CONTACTEMAIL
            {
                get
                {
                    return this.cONTACTEMAILField;
                }
                set
                {
                    this.cONTACTEMAILField = value;
                }
            }
        }

        /// <summary>
        /// Receiver address block, which has VAT and ACCOUNT but no PROVINCE. A PROVINCE element
        /// under RECEIVER is skipped by the serializer and is therefore lost on a read-write round
        /// trip.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTRECEIVER
        {

            private string cOMPANYNAMEField;

            private string sTREETADDRESS1Field;

            private string sTREETADDRESS2Field;

            private string sTREETADDRESS3Field;

            private string cITYField;

            private string pOSTCODEField;

            private string cOUNTRYField;

            private string cOUNTRYCODEField;

            private string cONTACTNAMEField;

            private string cONTACTDIALCODEField;

            private string cONTACTTELEPHONEField;

            private string cONTACTEMAILField;

            private string vATField;

            private string aCCOUNTField;

            public string COMPANYNAME
            {
                get
                {
                    return this.cOMPANYNAMEField;
                }
                set
                {
                    this.cOMPANYNAMEField = value;
                }
            }

            public string STREETADDRESS1
            {
                get
                {
                    return this.sTREETADDRESS1Field;
                }
                set
                {
                    this.sTREETADDRESS1Field = value;
                }
            }

            public string STREETADDRESS2
            {
                get
                {
                    return this.sTREETADDRESS2Field;
                }
                set
                {
                    this.sTREETADDRESS2Field = value;
                }
            }

            public string STREETADDRESS3
            {
                get
                {
                    return this.sTREETADDRESS3Field;
                }
                set
                {
                    this.sTREETADDRESS3Field = value;
                }
            }

            public string CITY
            {
                get
                {
                    return this.cITYField;
                }
                set
                {
                    this.cITYField = value;
                }
            }

            public string POSTCODE
            {
                get
                {
                    return this.pOSTCODEField;
                }
                set
                {
                    this.pOSTCODEField = value;
                }
            }

            public string COUNTRY
            {
                get
                {
                    return this.cOUNTRYField;
                }
                set
                {
                    this.cOUNTRYField = value;
                }
            }

            public string COUNTRYCODE
            {
                get
                {
                    return this.cOUNTRYCODEField;
                }
                set
                {
                    this.cOUNTRYCODEField = value;
                }
            }

            public string CONTACTNAME
            {
                get
                {
                    return this.cONTACTNAMEField;
                }
                set
                {
                    this.cONTACTNAMEField = value;
                }
            }

            public string CONTACTDIALCODE
            {
                get
                {
                    return this.cONTACTDIALCODEField;
                }
                set
                {
                    this.cONTACTDIALCODEField = value;
                }
            }

            public string CONTACTTELEPHONE
            {
                get
                {
                    return this.cONTACTTELEPHONEField;
                }
                set
                {
                    this.cONTACTTELEPHONEField = value;
                }
            }

            public string CONTACTEMAIL
            {
                get
                {
                    return this.cONTACTEMAILField;
                }
                set
                {
                    this.cONTACTEMAILField = value;
                }
            }

            /// <summary>
            /// VAT is text, so its format is not checked. It exists on the RECEIVER and DELIVERY
            /// blocks but not on the sender or collection blocks.
            /// </summary>
            public string VAT
            {
                get
                {
                    return this.vATField;
                }
                set
                {
                    this.vATField = value;
                }
            }

            public string ACCOUNT
            {
                get
                {
                    return this.aCCOUNTField;
                }
                set
                {
                    this.aCCOUNTField = value;
                }
            }
        }

        /// <summary>
        /// Delivery address block, with the receiver's field set minus ACCOUNT. Its values are held
        /// independently of RECEIVER, and nothing here copies the receiver across; when the
        /// DELIVERY element is absent, the consignment's DELIVERY stays null.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTDELIVERY
        {

            private string cOMPANYNAMEField;

            private string sTREETADDRESS1Field;

            private string sTREETADDRESS2Field;

            private string sTREETADDRESS3Field;

            private string cITYField;

            private string pOSTCODEField;

            private string cOUNTRYField;

            private string cOUNTRYCODEField;

            private string cONTACTNAMEField;

            private string cONTACTDIALCODEField;

            private string cONTACTTELEPHONEField;

            private string cONTACTEMAILField;

            private string vATField;

            public string COMPANYNAME
            {
                get
                {
                    return this.cOMPANYNAMEField;
                }
                set
                {
                    this.cOMPANYNAMEField = value;
                }
            }

            public string STREETADDRESS1
            {
                get
                {
                    return this.sTREETADDRESS1Field;
                }
                set
                {
                    this.sTREETADDRESS1Field = value;
                }
            }

            public string STREETADDRESS2
            {
                get
                {
                    return this.sTREETADDRESS2Field;
                }
                set
                {
                    this.sTREETADDRESS2Field = value;
                }
            }

            public string STREETADDRESS3
            {
                get
                {
                    return this.sTREETADDRESS3Field;
                }
                set
                {
                    this.sTREETADDRESS3Field = value;
                }
            }

            public string CITY
            {
                get
                {
                    return this.cITYField;
                }
                set
                {
                    this.cITYField = value;
                }
            }

            public string POSTCODE
            {
                get
                {
                    return this.pOSTCODEField;
                }
                set
                {
                    this.pOSTCODEField = value;
                }
            }

            public string COUNTRY
            {
                get
                {
                    return this.cOUNTRYField;
                }
                set
                {
                    this.cOUNTRYField = value;
                }
            }

            public string COUNTRYCODE
            {
                get
                {
                    return this.cOUNTRYCODEField;
                }
                set
                {
                    this.cOUNTRYCODEField = value;
                }
            }

            public string CONTACTNAME
            {
                get
                {
                    return this.cONTACTNAMEField;
                }
                set
                {
                    this.cONTACTNAMEField = value;
                }
            }

            public string CONTACTDIALCODE
            {
                get
                {
                    return this.cONTACTDIALCODEField;
                }
                set
                {
                    this.cONTACTDIALCODEField = value;
                }
            }

            public string CONTACTTELEPHONE
            {
                get
                {
                    return this.cONTACTTELEPHONEField;
                }
                set
                {
                    this.cONTACTTELEPHONEField = value;
                }
            }

            public string CONTACTEMAIL
            {
                get
                {
                    return this.cONTACTEMAILField;
                }
                set
                {
                    this.cONTACTEMAILField = value;
                }
            }

            public string VAT
            {
                get
                {
                    return this.vATField;
                }
                set
                {
                    this.vATField = value;
                }
            }
        }

        /// <summary>
        /// Total volume, where the units attribute and the element text together form one measured
        /// value. For example, a TOTALVOLUME element with units m3 and text 0.25 reads as units =
        /// m3 and Value = 0.25, both as strings.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTTOTALVOLUME
        {

            private string unitsField;

            private string valueField;

            /// <summary>
            /// XmlAttribute maps this property to an attribute on the enclosing element. The
            /// property name is lower case, so the attribute must be spelled units exactly, in
            /// lower case.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string units
            {
                get
                {
                    return this.unitsField;
                }
                set
                {
                    this.unitsField = value;
                }
            }

            /// <summary>
            /// XmlText maps Value to the element's text content. Child elements inside the element
            /// have no property and are not read, and when Value is null the element is written
            /// with no text.
            /// </summary>
            [System.Xml.Serialization.XmlTextAttribute()]
            public string Value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }
        }

        /// <summary>
        /// Total weight has the same units-plus-text shape as total volume but is a separate type,
        /// so a value cannot be assigned across the two without copying both strings.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTTOTALWEIGHT
        {

            private string unitsField;

            private string valueField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string units
            {
                get
                {
                    return this.unitsField;
                }
                set
                {
                    this.unitsField = value;
                }
            }

            /// <summary>
            /// As in the volume type, Value holds the element text and units holds the attribute,
            /// and each can be present without the other.
            /// </summary>
            [System.Xml.Serialization.XmlTextAttribute()]
            public string Value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }
        }

        /// <summary>
        /// One package within a consignment. Its dimensions, weight and volume each use a
        /// units-plus-text type, and its ARTICLE children repeat without a wrapper.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTPACKAGE
        {

            private string gOODSDESCField;

            /// <summary>
            /// Backs the REFERENCE property. The XML element name comes from the property, not from
            /// this field's name, so the element read and written is REFERENCE.
            /// </summary>
            private string rEREFENCEField;

            private CONSIGNMENTBATCHCONSIGNMENTPACKAGELENGTH lENGTHField;

            private CONSIGNMENTBATCHCONSIGNMENTPACKAGEHEIGHT hEIGHTField;

            private CONSIGNMENTBATCHCONSIGNMENTPACKAGEWIDTH wIDTHField;

            private CONSIGNMENTBATCHCONSIGNMENTPACKAGEWEIGHT wEIGHTField;

            private string iTEMSField;

            private CONSIGNMENTBATCHCONSIGNMENTPACKAGEVOLUME vOLUMEField;

            private string pACKAGEINDEXField;

            private string pACKAGEMAXField;

            private string pREVIOUSPACKAGEITEMCOUNTField;

            private CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLE[] aRTICLEField;

            /// <summary>
            /// GOODSDESC belongs to the package and is separate from GOODSDESC1 on the consignment;
            /// nothing copies one into the other.
            /// </summary>
            public string GOODSDESC
            {
                get
                {
                    return this.gOODSDESCField;
                }
                set
                {
                    this.gOODSDESCField = value;
                }
            }

            public string REFERENCE
            {
                get
                {
                    return this.rEREFENCEField;
                }
                set
                {
                    this.rEREFENCEField = value;
                }
            }

            /// <summary>
            /// LENGTH, HEIGHT and WIDTH use three distinct types with identical shapes, each with
            /// its own units attribute, so the three dimensions may carry different units. Nothing
            /// here converts them, multiplies them or derives VOLUME from them.
            /// </summary>
            public CONSIGNMENTBATCHCONSIGNMENTPACKAGELENGTH LENGTH
            {
                get
                {
                    return this.lENGTHField;
                }
                set
                {
                    this.lENGTHField = value;
                }
            }

            public CONSIGNMENTBATCHCONSIGNMENTPACKAGEHEIGHT HEIGHT
            {
                get
                {
                    return this.hEIGHTField;
                }
                set
                {
                    this.hEIGHTField = value;
                }
            }

            public CONSIGNMENTBATCHCONSIGNMENTPACKAGEWIDTH WIDTH
            {
                get
                {
                    return this.wIDTHField;
                }
                set
                {
                    this.wIDTHField = value;
                }
            }

            public CONSIGNMENTBATCHCONSIGNMENTPACKAGEWEIGHT WEIGHT
            {
                get
                {
                    return this.wEIGHTField;
                }
                set
                {
                    this.wEIGHTField = value;
                }
            }

            /// <summary>
            /// ITEMS is a count held as a string. Nothing checks it against the number of ARTICLE
            /// elements or against each article's own ITEMS.
            /// </summary>
            public string ITEMS
            {
                get
                {
                    return this.iTEMSField;
                }
                set
                {
                    this.iTEMSField = value;
                }
            }

            public CONSIGNMENTBATCHCONSIGNMENTPACKAGEVOLUME VOLUME
            {
                get
                {
                    return this.vOLUMEField;
                }
                set
                {
                    this.vOLUMEField = value;
                }
            }

            /// <summary>
            /// PACKAGEINDEX, PACKAGEMAX and PREVIOUSPACKAGEITEMCOUNT are stored as text exactly as
            /// read. These classes neither compute them nor check that the index lies within the
            /// maximum, so any such rule must be kept by the code that fills or reads them.
            /// </summary>
            public string PACKAGEINDEX
            {
                get
                {
                    return this.pACKAGEINDEXField;
                }
                set
                {
                    this.pACKAGEINDEXField = value;
                }
            }

            public string PACKAGEMAX
            {
                get
                {
                    return this.pACKAGEMAXField;
                }
                set
                {
                    this.pACKAGEMAXField = value;
                }
            }

            public string PREVIOUSPACKAGEITEMCOUNT
            {
                get
                {
                    return this.pREVIOUSPACKAGEITEMCOUNTField;
                }
                set
                {
                    this.pREVIOUSPACKAGEITEMCOUNTField = value;
                }
            }

            /// <summary>
            /// Articles repeat as direct ARTICLE children of the package in document order. The
            /// property has no initial value, so code that iterates it should allow for null.
            /// </summary>
            [System.Xml.Serialization.XmlElementAttribute("ARTICLE")]
            public CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLE[] ARTICLE
            {
                get
                {
                    return this.aRTICLEField;
                }
                set
                {
                    this.aRTICLEField = value;
                }
            }
        }

        /// <summary>
        /// Package length as a units attribute plus text. For example, units cm with text 40 gives
        /// units = cm and Value = 40, with no numeric conversion.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTPACKAGELENGTH
        {

            private string unitsField;

            private string valueField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string units
            {
                get
                {
                    return this.unitsField;
                }
                set
                {
                    this.unitsField = value;
                }
            }

            [System.Xml.Serialization.XmlTextAttribute()]
            public string Value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }
        }

        /// <summary>
        /// Uses the same mapping as length. A HEIGHT element whose units attribute is missing still
        /// reads, with units left null.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTPACKAGEHEIGHT
        {

            private string unitsField;

            private string valueField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string units
            {
                get
                {
                    return this.unitsField;
                }
                set
                {
                    this.unitsField = value;
                }
            }

            [System.Xml.Serialization.XmlTextAttribute()]
            public string Value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }
        }

        /// <summary>
        /// Uses the same units-plus-text mapping as LENGTH and HEIGHT. The attribute and the text
        /// are independent, so either can be present without the other.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTPACKAGEWIDTH
        {

            private string unitsField;

            private string valueField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string units
            {
                get
                {
                    return this.unitsField;
                }
                set
                {
                    this.unitsField = value;
                }
            }

            [System.Xml.Serialization.XmlTextAttribute()]
            public string Value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }
        }

        /// <summary>
        /// Package weight, a type distinct from TOTALWEIGHT and from the article weight. Nothing
        /// here sums package weights into the consignment total.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTPACKAGEWEIGHT
        {

            private string unitsField;

            private string valueField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string units
            {
                get
                {
                    return this.unitsField;
                }
                set
                {
                    this.unitsField = value;
                }
            }

            [System.Xml.Serialization.XmlTextAttribute()]
            public string Value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }
        }

        /// <summary>
        /// Package volume is taken as given in the document rather than derived from the three
        /// dimensions.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTPACKAGEVOLUME
        {

            private string unitsField;

            private string valueField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string units
            {
                get
                {
                    return this.unitsField;
                }
                set
                {
                    this.unitsField = value;
                }
            }

            [System.Xml.Serialization.XmlTextAttribute()]
            public string Value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }
        }

        /// <summary>
        /// Article line inside a package. All of its values are text, and its weight uses its own
        /// units-plus-text type.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLE
        {

            private string pACKAGECODEField;

            private string iNVOICEDESCField;

            private string iNVOICEVALUEField;

            private string iTEMSField;

            private string dESCRIPTIONField;

            private CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLEWEIGHT wEIGHTField;

            private string hTSField;

            private string oRIGINCOUNTRYField;

            public string PACKAGECODE
            {
                get
                {
                    return this.pACKAGECODEField;
                }
                set
                {
                    this.pACKAGECODEField = value;
                }
            }

            public string INVOICEDESC
            {
                get
                {
                    return this.iNVOICEDESCField;
                }
                set
                {
                    this.iNVOICEDESCField = value;
                }
            }

            /// <summary>
            /// INVOICEVALUE is a string. No total across articles is computed here, and no currency
            /// field exists at the article level.
            /// </summary>
            public string INVOICEVALUE
            {
                get
                {
                    return this.iNVOICEVALUEField;
                }
                set
                {
                    this.iNVOICEVALUEField = value;
                }
            }

            public string ITEMS
            {
                get
                {
                    return this.iTEMSField;
                }
                set
                {
                    this.iTEMSField = value;
                }
            }

            public string DESCRIPTION
            {
                get
                {
                    return this.dESCRIPTIONField;
                }
                set
                {
                    this.dESCRIPTIONField = value;
                }
            }

            public CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLEWEIGHT WEIGHT
            {
                get
                {
                    return this.wEIGHTField;
                }
                set
                {
                    this.wEIGHTField = value;
                }
            }

            /// <summary>
            /// HTS is stored as text, so any leading zeros it contains are kept.
            /// </summary>
            public string HTS
            {
                get
                {
                    return this.hTSField;
                }
                set
                {
                    this.hTSField = value;
                }
            }

            /// <summary>
            /// ORIGINCOUNTRY is a child element of ARTICLE and is distinct from the originCountry
            /// attribute on CONSIGNMENT. The two names differ in case and kind, so the serializer
            /// maps them separately and never fills one from the other.
            /// </summary>
            public string ORIGINCOUNTRY
            {
                get
                {
                    return this.oRIGINCOUNTRYField;
                }
                set
                {
                    this.oRIGINCOUNTRYField = value;
                }
            }
        }

        /// <summary>
        /// Article weight, with the same attribute-and-text mapping as the other measured values.
        /// It is its own type, so it cannot be swapped with the package or total weight types.
        /// </summary>
        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLEWEIGHT
        {

            private string unitsField;

            private string valueField;

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string units
            {
                get
                {
                    return this.unitsField;
                }
                set
                {
                    this.unitsField = value;
                }
            }

            [System.Xml.Serialization.XmlTextAttribute()]
            public string Value
            {
                get
                {
                    return this.valueField;
                }
                set
                {
                    this.valueField = value;
                }
            }
        }

    }
}
