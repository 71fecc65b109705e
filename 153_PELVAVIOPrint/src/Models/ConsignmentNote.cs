/*
 * Maps a consignment batch XML document onto objects, so that XmlSerializer can read it in and
 * write it back out. CONSIGNMENTBATCH is the root element: it holds three batch-level strings and
 * one CONSIGNMENT. The consignment owns a HEADER, which carries the SENDER and COLLECTION
 * addresses, plus RECEIVER and DELIVERY addresses and TOTALVOLUME and TOTALWEIGHT measures. Each
 * type is a plain set of public get/set properties over private fields, with no validation,
 * trimming or defaults, so readers get exactly what the serializer or a caller stored. Only
 * TOTALITEMS and last are parsed from text; every other value is kept as a string.
 */
namespace PELVAVIO.Print.Models
{
    public partial class ConsignmentNote
    {

        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
        public partial class CONSIGNMENTBATCH
        {

            /// <summary>
            /// Like every private field here, this one has no effect on the XML. The element name
            /// comes from the public property, so renaming a field is harmless but renaming a
            /// property renames its element. A string property stays null when its element is
            /// absent and becomes an empty string when the element is present but empty.
            /// XmlSerializer leaves a null string out of the output altogether.
            /// </summary>
            private string bARCODEURLField;

            /// <summary>
            /// HOST and IMAGESDIR sit on the root beside BARCODEURL, outside the consignment, so
            /// they apply to the batch as a whole. They are stored as given, and nothing in these
            /// classes joins them into a path or URL.
            /// </summary>
            private string hOSTField;

            private string iMAGESDIRField;

            /// <summary>
            /// The batch holds a single consignment object, not an array or list. A batch with more
            /// than one consignment cannot be represented by this type.
            /// </summary>
            private CONSIGNMENTBATCHCONSIGNMENT cONSIGNMENTField;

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
            /// When the CONSIGNMENT element is missing, this stays null, because no constructor
            /// creates an empty instance. Code that reaches HEADER, RECEIVER or the totals through
            /// it must check for null first.
            /// </summary>
            public CONSIGNMENTBATCHCONSIGNMENT CONSIGNMENT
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

        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class CONSIGNMENTBATCHCONSIGNMENT
        {

            /// <summary>
            /// The nested type names, such as CONSIGNMENTBATCHCONSIGNMENTHEADER, never appear in
            /// the XML. Each element is named after the property that holds it, so this one is
            /// written as HEADER inside CONSIGNMENT. HEADER, RECEIVER, DELIVERY, TOTALVOLUME and
            /// TOTALWEIGHT are object-valued and remain null when their elements are absent.
            /// </summary>
            private CONSIGNMENTBATCHCONSIGNMENTHEADER hEADERField;

            private CONSIGNMENTBATCHCONSIGNMENTRECEIVER rECEIVERField;

            private CONSIGNMENTBATCHCONSIGNMENTDELIVERY dELIVERYField;

            /// <summary>
            /// The volume and weight totals are small types, each with a units attribute and a text
            /// value. They are kept as two separate types even though their shape is the same.
            /// </summary>
            private CONSIGNMENTBATCHCONSIGNMENTTOTALVOLUME tOTALVOLUMEField;

            private CONSIGNMENTBATCHCONSIGNMENTTOTALWEIGHT tOTALWEIGHTField;

            /// <summary>
            /// CUSTOMERREF, CONSIGNMENTTYPE, CONNUMBER, SERVICE and CONREF are identifiers or codes
            /// held as text. Values keep their exact spelling, including leading zeros such as
            /// 000123, which would be lost if the value were parsed as a number.
            /// </summary>
            private string cUSTOMERREFField;

            private string cONSIGNMENTTYPEField;

            private string cONNUMBERField;

            private string sERVICEField;

            /// <summary>
            /// Monetary amounts are strings, so the serializer does no number parsing and no
            /// culture conversion. "12,50" and "12.50" both load exactly as written. Any arithmetic
            /// or comparison must parse them under a chosen culture.
            /// </summary>
            private string iNSURANCEVALUEField;

            private string gOODSDESC1Field;

            /// <summary>
            /// The only numeric field in the consignment. XmlSerializer parses the element text as
            /// an xs:int, so non-numeric or empty text makes Deserialize throw an
            /// InvalidOperationException. A missing element leaves the default 0, so an absent
            /// count cannot be told apart from a count of zero. Because it is a value type with no
            /// default marker, it is always written on output, even when it is 0.
            /// </summary>
            private int tOTALITEMSField;

            private string gOODSVALUEField;

            private string dELIVERYINSTField;

            /// <summary>
            /// Five fixed option slots, each mapped to its own OPTIONn element, rather than a
            /// collection. A sixth option has nowhere to go unless a property is added.
            /// </summary>
            private string oPTION1Field;

            private string oPTION2Field;

            private string oPTION3Field;

            private string oPTION4Field;

            private string oPTION5Field;

            /// <summary>
            /// Held as text rather than as a bool, so whatever marker the XML carries is kept
            /// unchanged. Any yes/no decision based on it is left to the code that reads it.
            /// </summary>
            private string dANGEROUSGOODSField;

            /// <summary>
            /// CURRENCY and INSURANCECURRENCY are independent strings. Nothing here links
            /// INSURANCEVALUE to INSURANCECURRENCY or GOODSVALUE to CURRENCY, or checks that the
            /// two currencies agree.
            /// </summary>
            private string cURRENCYField;

            private string iNSURANCECURRENCYField;

            private string pAYMENTINDField;

            private string cONREFField;

            private string sTATCODEField;

            /// <summary>
            /// originCountry and marketType are attributes on the CONSIGNMENT element itself, not
            /// child elements. Their lower-case property names are used as the attribute names as
            /// they stand.
            /// </summary>
            private string originCountryField;

            private string marketTypeField;

            public CONSIGNMENTBATCHCONSIGNMENTHEADER HEADER
            {
                get
                {
                    return this.hEADERField;
                }
                set
                {
                    this.hEADERField = value;
                }
            }

            public CONSIGNMENTBATCHCONSIGNMENTRECEIVER RECEIVER
            {
                get
                {
                    return this.rECEIVERField;
                }
                set
                {
                    this.rECEIVERField = value;
                }
            }

            public CONSIGNMENTBATCHCONSIGNMENTDELIVERY DELIVERY
            {
                get
                {
                    return this.dELIVERYField;
                }
                set
                {
                    this.dELIVERYField = value;
                }
            }

            public CONSIGNMENTBATCHCONSIGNMENTTOTALVOLUME TOTALVOLUME
            {
                get
                {
                    return this.tOTALVOLUMEField;
                }
                set
                {
                    this.tOTALVOLUMEField = value;
                }
            }

            public CONSIGNMENTBATCHCONSIGNMENTTOTALWEIGHT TOTALWEIGHT
            {
                get
                {
                    return this.tOTALWEIGHTField;
                }
                set
                {
                    this.tOTALWEIGHTField = value;
                }
            }

            public string CUSTOMERREF
            {
                get
                {
                    return this.cUSTOMERREFField;
                }
                set
                {
                    this.cUSTOMERREFField = value;
                }
            }

            public string CONSIGNMENTTYPE
            {
                get
                {
                    return this.cONSIGNMENTTYPEField;
                }
                set
                {
                    this.cONSIGNMENTTYPEField = value;
                }
            }

            public string CONNUMBER
            {
                get
                {
                    return this.cONNUMBERField;
                }
                set
                {
                    this.cONNUMBERField = value;
                }
            }

            public string SERVICE
            {
                get
                {
                    return this.sERVICEField;
                }
                set
                {
                    this.sERVICEField = value;
                }
            }

            public string INSURANCEVALUE
            {
                get
                {
                    return this.iNSURANCEVALUEField;
                }
                set
                {
                    this.iNSURANCEVALUEField = value;
                }
            }

            public string GOODSDESC1
            {
                get
                {
                    return this.gOODSDESC1Field;
                }
                set
                {
                    this.gOODSDESC1Field = value;
                }
            }

            public int TOTALITEMS
            {
                get
                {
                    return this.tOTALITEMSField;
                }
                set
                {
                    this.tOTALITEMSField = value;
                }
            }

            public string GOODSVALUE
            {
                get
                {
                    return this.gOODSVALUEField;
                }
                set
                {
                    this.gOODSVALUEField = value;
                }
            }

            public string DELIVERYINST
            {
                get
                {
                    return this.dELIVERYINSTField;
                }
                set
                {
                    this.dELIVERYINSTField = value;
                }
            }

            public string OPTION1
            {
                get
                {
                    return this.oPTION1Field;
                }
                set
                {
                    this.oPTION1Field = value;
                }
            }

            public string OPTION2
            {
                get
                {
                    return this.oPTION2Field;
                }
                set
                {
                    this.oPTION2Field = value;
                }
            }

            public string OPTION3
            {
                get
                {
                    return this.oPTION3Field;
                }
                set
                {
                    this.oPTION3Field = value;
                }
            }

            public string OPTION4
            {
                get
                {
                    return this.oPTION4Field;
                }
                set
                {
                    this.oPTION4Field = value;
                }
            }

            public string OPTION5
            {
                get
                {
                    return this.oPTION5Field;
                }
                set
                {
                    this.oPTION5Field = value;
                }
            }

            public string DANGEROUSGOODS
            {
                get
                {
                    return this.dANGEROUSGOODSField;
                }
                set
                {
                    this.dANGEROUSGOODSField = value;
                }
            }

            public string CURRENCY
            {
                get
                {
                    return this.cURRENCYField;
                }
                set
                {
                    this.cURRENCYField = value;
                }
            }

            public string INSURANCECURRENCY
            {
                get
                {
                    return this.iNSURANCECURRENCYField;
                }
                set
                {
                    this.iNSURANCECURRENCYField = value;
                }
            }

            public string PAYMENTIND
            {
                get
                {
                    return this.pAYMENTINDField;
                }
                set
                {
                    this.pAYMENTINDField = value;
                }
            }

            public string CONREF
            {
                get
                {
                    return this.cONREFField;
                }
                set
                {
                    this.cONREFField = value;
                }
            }

            public string STATCODE
            {
                get
                {
                    return this.sTATCODEField;
                }
                set
                {
                    this.sTATCODEField = value;
                }
            }

            /// <summary>
            /// A missing attribute leaves this null, and a null value is left off the element on
            /// output. Renaming the property would rename the attribute.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string originCountry
            {
                get
                {
                    return this.originCountryField;
                }
                set
                {
                    this.originCountryField = value;
                }
            }

            /// <summary>
            /// Works the same way as originCountry: a plain attribute string with no check against
            /// any list of allowed values.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string marketType
            {
                get
                {
                    return this.marketTypeField;
                }
                set
                {
                    this.marketTypeField = value;
                }
            }
        }

        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class CONSIGNMENTBATCHCONSIGNMENTHEADER
        {

            /// <summary>
            /// The shipment date is kept as text, so no date parsing happens on load. The value
            /// keeps whatever format the source wrote, and turning it into a date is left to
            /// whoever reads it.
            /// </summary>
            private string sHIPMENTDATEField;

            /// <summary>
            /// SENDER and COLLECTION sit under HEADER, while RECEIVER and DELIVERY sit directly
            /// under CONSIGNMENT. The sender is therefore reached as CONSIGNMENT.HEADER.SENDER, and
            /// the receiver as CONSIGNMENT.RECEIVER.
            /// </summary>
            private CONSIGNMENTBATCHCONSIGNMENTHEADERSENDER sENDERField;

            private CONSIGNMENTBATCHCONSIGNMENTHEADERCOLLECTION cOLLECTIONField;

            /// <summary>
            /// Held as a string like the other flags here; whatever value the XML holds is passed
            /// through unchanged.
            /// </summary>
            private string cARRIAGEFORWARDField;

            /// <summary>
            /// A bool attribute on HEADER, parsed by the XML schema boolean rules. It accepts true,
            /// false, 1 or 0, and any other text makes Deserialize throw. A missing attribute
            /// leaves false. Because it is a non-nullable value type, it is always written, as
            /// "true" or "false".
            /// </summary>
            private bool lastField;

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

            /// <summary>
            /// The lower-case property name is the attribute name, so renaming this property would
            /// rename the attribute.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public bool last
            {
                get
                {
                    return this.lastField;
                }
                set
                {
                    this.lastField = value;
                }
            }
        }

        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class CONSIGNMENTBATCHCONSIGNMENTHEADERSENDER
        {

            /// <summary>
            /// The sender address has an ACCOUNT but no VAT. Its fields match the other three
            /// address types by name, but there is no shared base type, so values cannot be
            /// assigned across types.
            /// </summary>
            private string cOMPANYNAMEField;

            private string sTREETADDRESS1Field;

            private string sTREETADDRESS2Field;

            private string sTREETADDRESS3Field;

            private string cITYField;

            /// <summary>
            /// Sender, collection, receiver and delivery all have PROVINCE.
            /// </summary>
            private string pROVINCEField;

            /// <summary>
            /// POSTCODE is text, so postcodes containing letters or spaces, or starting with zero,
            /// are kept exactly as given.
            /// </summary>
            private string pOSTCODEField;

            private string cOUNTRYField;

            private string cONTACTNAMEField;

            /// <summary>
            /// The dial code and the telephone number are separate elements. Any joining, such as
            /// putting the dial code in front of the local number, is left to the code that prints
            /// them.
            /// </summary>
            private string cONTACTDIALCODEField;

            private string cONTACTTELEPHONEField;

            private string cONTACTEMAILField;

            /// <summary>
            /// Both the sender and the receiver carry their own ACCOUNT, held independently;
            /// COLLECTION and DELIVERY have none. Nothing here checks whether either account is
            /// present.
            /// </summary>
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

        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class CONSIGNMENTBATCHCONSIGNMENTHEADERCOLLECTION
        {

            /// <summary>
            /// The collection address has the same address and contact fields as SENDER, without
            /// ACCOUNT. Because the types are unrelated, filling COLLECTION from SENDER means
            /// copying each property one by one.
            /// </summary>
            private string cOMPANYNAMEField;

            private string sTREETADDRESS1Field;

            private string sTREETADDRESS2Field;

            private string sTREETADDRESS3Field;

            private string cITYField;

            private string pROVINCEField;

            /// <summary>
            /// Postcodes here, as in every address type, are plain strings with no format check.
            /// </summary>
            private string pOSTCODEField;

            private string cOUNTRYField;

            private string cONTACTNAMEField;

            /// <summary>
            /// The contact fields follow the same split as in SENDER: dial code, telephone and
            /// email are held separately, and any of them may be null when its element is absent.
            /// </summary>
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

        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class CONSIGNMENTBATCHCONSIGNMENTRECEIVER
        {

            /// <summary>
            /// The receiver has VAT and ACCOUNT. It is a separate type from the
            /// other address classes with no shared base, so address-printing code needs one path
            /// per type.
            /// </summary>
            private string cOMPANYNAMEField;

            /// <summary>
            /// The three street lines are independent. An empty STREETADDRESS2 does not move
            /// STREETADDRESS3 up, so any line skipping when printing has to happen elsewhere.
            /// </summary>
            private string sTREETADDRESS1Field;

            private string sTREETADDRESS2Field;

            private string sTREETADDRESS3Field;

            private string cITYField;

            private string pROVINCEField;

            private string pOSTCODEField;

            /// <summary>
            /// COUNTRY on each address is separate from the consignment's originCountry attribute.
            /// The two are not compared or kept in step here.
            /// </summary>
            private string cOUNTRYField;

            private string cONTACTNAMEField;

            private string cONTACTDIALCODEField;

            private string cONTACTTELEPHONEField;

            private string cONTACTEMAILField;

            /// <summary>
            /// VAT appears only on RECEIVER and DELIVERY. It is declared after CONTACTEMAIL and
            /// before ACCOUNT, and its element name is VAT.
            /// </summary>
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

            /// <summary>
            /// In this type, ACCOUNT is the last property, declared after VAT.
            /// </summary>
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

        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class CONSIGNMENTBATCHCONSIGNMENTDELIVERY
        {

            /// <summary>
            /// The delivery address has VAT but no ACCOUNT. Where delivery goes to
            /// the receiver's address, the XML still has to repeat the fields, because nothing here
            /// falls back to RECEIVER when DELIVERY is empty.
            /// </summary>
            private string cOMPANYNAMEField;

            /// <summary>
            /// Every DELIVERY field is kept separate from its RECEIVER counterpart, so a change to
            /// one does not affect the other.
            /// </summary>
            private string sTREETADDRESS1Field;

            private string sTREETADDRESS2Field;

            private string sTREETADDRESS3Field;

            private string cITYField;

            private string pROVINCEField;

            private string pOSTCODEField;

            private string cOUNTRYField;

            private string cONTACTNAMEField;

            private string cONTACTDIALCODEField;

            private string cONTACTTELEPHONEField;

            private string cONTACTEMAILField;

            /// <summary>
            /// The last field of the delivery address. Unlike the receiver, there is no ACCOUNT
            /// after it.
            /// </summary>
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
            /// If the delivery VAT is absent it stays null; it is not filled from RECEIVER.VAT.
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
        }

        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class CONSIGNMENTBATCHCONSIGNMENTTOTALVOLUME
        {

            /// <summary>
            /// TOTALVOLUME carries its unit as an attribute and its amount as the element text. For
            /// example, &lt;TOTALVOLUME units="m3"&gt;0.25&lt;/TOTALVOLUME&gt; loads as units "m3"
            /// and Value "0.25".
            /// </summary>
            private string unitsField;

            /// <summary>
            /// The amount is a string, so "0.25" is stored as written, with no parsing, rounding or
            /// culture handling.
            /// </summary>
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
            /// XmlText maps this property to the text content of the element. Since the type has no
            /// child elements, this is the only place where the element's body goes.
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

        [System.SerializableAttribute()]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public partial class CONSIGNMENTBATCHCONSIGNMENTTOTALWEIGHT
        {

            /// <summary>
            /// Same shape as TOTALVOLUME but a separate type. Nothing here converts between units
            /// or checks that units is set when Value is.
            /// </summary>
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
            /// Holds the weight text as written. For example, &lt;TOTALWEIGHT
            /// units="kg"&gt;12.5&lt;/TOTALWEIGHT&gt; loads as Value "12.5" with units "kg", and an
            /// empty element loads as an empty string.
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


    }
}
