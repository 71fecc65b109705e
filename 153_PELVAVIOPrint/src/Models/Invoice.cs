/*
 * Defines the object tree that XmlSerializer maps to and from an XML document rooted at a
 * CONSIGNMENTBATCH element. That root holds one CONSIGNMENT, which contains a HEADER with SENDER
 * and COLLECTION blocks, RECEIVER and DELIVERY blocks, total volume and weight, many plain text
 * fields, and repeated PACKAGE elements. Each PACKAGE carries dimension, weight and volume values
 * plus repeated ARTICLE elements. Every property only reads or writes its backing field, with no
 * checks or conversion, so numbers and dates stay as the text found in the XML and any parsing is
 * left to the caller. Each measurement type pairs a units attribute with the element's text.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace PELVAVIO.Print.Models
{
	/// <summary>
	/// Serves only as an enclosing scope and has no members of its own, so the XML types are named
	/// from outside as Invoice.CONSIGNMENTBATCH and so on. To read or write a batch document, build
	/// the serializer for CONSIGNMENTBATCH, not for Invoice.
	/// </summary>
	public class Invoice
	{
		/// <summary>
		/// XmlRoot with an empty Namespace makes this the document root, written as a
		/// CONSIGNMENTBATCH element in no namespace; IsNullable=false means a null root is not
		/// written as an xsi:nil element. AnonymousType=true keeps the class name out of any
		/// generated schema as a named type. Serializable and DesignerCategory do not change what
		/// XmlSerializer reads or writes.
		/// </summary>
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
		[System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
		public class CONSIGNMENTBATCH
		{
			/// <summary>
			/// Holds the batch's single consignment. When it is null, the CONSIGNMENT element is
			/// left out on writing, and a document without that element deserializes with this
			/// still null.
			/// </summary>
			private CONSIGNMENTBATCHCONSIGNMENT cONSIGNMENTField;

			/// <summary>
			/// The property name, not the class name, gives the XML element name, so renaming this
			/// property changes the element that is read and written; the same holds for every
			/// property in this tree without an explicit name.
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

		/// <summary>
		/// Carries no XmlRoot, so it appears only as the CONSIGNMENT child of a batch. Child
		/// element names come from its property names, except that PACKAGE is mapped as repeated
		/// elements and originCountry and marketType as attributes.
		/// </summary>
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
		public class CONSIGNMENTBATCHCONSIGNMENT
		{
			/// <summary>
			/// Nested blocks such as HEADER, RECEIVER and DELIVERY are separate objects; each may
			/// be null, in which case its element is omitted on writing.
			/// </summary>
			private CONSIGNMENTBATCHCONSIGNMENTHEADER hEADERField;

			private CONSIGNMENTBATCHCONSIGNMENTRECEIVER rECEIVERField;

			private CONSIGNMENTBATCHCONSIGNMENTDELIVERY dELIVERYField;

			private CONSIGNMENTBATCHCONSIGNMENTTOTALVOLUME tOTALVOLUMEField;

			private CONSIGNMENTBATCHCONSIGNMENTTOTALWEIGHT tOTALWEIGHTField;

			/// <summary>
			/// The string fields from here on hold element content exactly as read: a GOODSVALUE of
			/// 12.50 stays the string "12.50", an empty element gives an empty string and an absent
			/// element leaves null, so callers must tell those cases apart before parsing.
			/// </summary>
			private string cUSTOMERREFField;

			private string cONSIGNMENTTYPEField;

			private string cONNUMBERField;

			private string sERVICEField;

			private string iNSURANCEVALUEField;

			private string gOODSDESC1Field;

			private string tOTALITEMSField;

			private string gOODSVALUEField;

			private string dELIVERYINSTField;

			private string oPTION1Field;

			private string oPTION2Field;

			private string oPTION3Field;

			private string oPTION4Field;

			private string oPTION5Field;

			/// <summary>
			/// DANGEROUSGOODS is text rather than a bool, so whatever value the XML holds is kept
			/// unchanged and any yes/no reading of it happens in the caller.
			/// </summary>
			private string dANGEROUSGOODSField;

			private string cURRENCYField;

			private string iNSURANCECURRENCYField;

			private string pAYMENTINDField;

			private string cONREFField;

			/// <summary>
			/// Stores every PACKAGE child of CONSIGNMENT in document order. The totals in
			/// TOTALITEMS, TOTALVOLUME and TOTALWEIGHT are kept separately, and nothing here
			/// recomputes them from this array.
			/// </summary>
			private CONSIGNMENTBATCHCONSIGNMENTPACKAGE[] pACKAGEField;

			/// <summary>
			/// Backs the originCountry attribute of CONSIGNMENT, which is separate from the
			/// ORIGINCOUNTRY element that each ARTICLE carries.
			/// </summary>
			private string originCountryField;

			/// <summary>
			/// Backs the marketType attribute; like originCountry, it is matched by its exact,
			/// case-sensitive name.
			/// </summary>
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

			public string TOTALITEMS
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

			/// <summary>
			/// XmlElement("PACKAGE") flattens the array: each entry becomes its own PACKAGE element
			/// directly inside CONSIGNMENT, so two packages give two sibling PACKAGE elements.
			/// Without it, the serializer would expect a single PACKAGE wrapper whose children are
			/// named after the item type.
			/// </summary>
			[System.Xml.Serialization.XmlElementAttribute("PACKAGE")]
			public CONSIGNMENTBATCHCONSIGNMENTPACKAGE[] PACKAGE
			{
				get
				{
					return this.pACKAGEField;
				}
				set
				{
					this.pACKAGEField = value;
				}
			}

			/// <summary>
			/// Mapped to an attribute on the CONSIGNMENT element rather than to a child element; a
			/// null value writes no attribute.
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
			/// Also an attribute of CONSIGNMENT; its lower-case name is the attribute name used on
			/// both read and write.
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

		/// <summary>
		/// Maps the HEADER element: the shipment date, the SENDER and COLLECTION address blocks, a
		/// CARRIAGEFORWARD text value and a last attribute.
		/// </summary>
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
		public class CONSIGNMENTBATCHCONSIGNMENTHEADER
		{
			/// <summary>
			/// Kept as raw text, so whatever date format the XML uses passes through unchanged and
			/// no DateTime parsing or validation happens here.
			/// </summary>
			private string sHIPMENTDATEField;

			private CONSIGNMENTBATCHCONSIGNMENTHEADERSENDER sENDERField;

			private CONSIGNMENTBATCHCONSIGNMENTHEADERCOLLECTION cOLLECTIONField;

			/// <summary>
			/// CARRIAGEFORWARD is plain text; nothing here turns it into a flag, so any
			/// interpretation of its values happens in the caller.
			/// </summary>
			private string cARRIAGEFORWARDField;

			/// <summary>
			/// The only non-string scalar in the tree; being a bool, it defaults to false.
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
			/// Written as a last attribute on HEADER. As a value type with no opt-out member, it is
			/// written every time, as "true" or "false". On reading, an absent attribute leaves
			/// false, and a value that is not a valid XML boolean (true, false, 1 or 0), such as
			/// "yes", makes deserialization fail.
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

		/// <summary>
		/// Maps the SENDER block and is the only address type with ACCOUNT. COLLECTION lacks
		/// ACCOUNT and VAT, and RECEIVER and DELIVERY lack PROVINCE, so the four types cannot be
		/// swapped and copying one address into another has to go property by property.
		/// </summary>
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
		public class CONSIGNMENTBATCHCONSIGNMENTHEADERSENDER
		{
			private string cOMPANYNAMEField;

			private string sTREETADDRESS1Field;

			private string sTREETADDRESS2Field;

			private string sTREETADDRESS3Field;

			private string cITYField;

			private string pROVINCEField;

			private string pOSTCODEField;

			/// <summary>
			/// COUNTRY is free text; no list of allowed values is checked here.
			/// </summary>
			private string cOUNTRYField;

			private string cONTACTNAMEField;

			/// <summary>
			/// The dial code and the telephone number are stored as two separate strings, so
			/// anything that shows a full number has to join them itself.
			/// </summary>
			private string cONTACTDIALCODEField;

			private string cONTACTTELEPHONEField;

			private string aCCOUNTField;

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
			/// An auto-property without the explicit backing field used elsewhere; XmlSerializer
			/// still treats it as a public read/write member and maps it to a CONTACTEMAIL child
			/// element.
			/// </summary>
			public string CONTACTEMAIL { get; set; }

		}

		/// <summary>
		/// Maps the COLLECTION block inside HEADER, with the same address and contact layout as
		/// SENDER except that it has no ACCOUNT or VAT.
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

			private string cONTACTNAMEField;

			private string cONTACTDIALCODEField;

			private string cONTACTTELEPHONEField;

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

			public string CONTACTEMAIL { get; set; }

		}

		/// <summary>
		/// Maps the RECEIVER element of CONSIGNMENT: an address without PROVINCE, plus contact
		/// details, VAT and CONTACTEMAIL.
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

			private string cONTACTNAMEField;

			private string cONTACTDIALCODEField;

			private string cONTACTTELEPHONEField;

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

			public string CONTACTEMAIL { get; set; }

		}

		/// <summary>
		/// Maps the DELIVERY element and has exactly the members RECEIVER has, yet it is a distinct
		/// type, so a RECEIVER object cannot be assigned here and its values must be copied across
		/// one by one.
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

			private string cONTACTNAMEField;

			private string cONTACTDIALCODEField;

			private string cONTACTTELEPHONEField;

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

			public string CONTACTEMAIL { get; set; }
		}

		/// <summary>
		/// Pairs a units attribute with the element's text, so &lt;TOTALVOLUME
		/// units="u"&gt;1.5&lt;/TOTALVOLUME&gt; reads as units "u" and Value "1.5". Neither part is
		/// parsed or converted between units here.
		/// </summary>
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
		public class CONSIGNMENTBATCHCONSIGNMENTTOTALVOLUME
		{
			private string unitsField;

			private string valueField;

			/// <summary>
			/// XmlAttribute puts this on the element's start tag; a null value writes no units
			/// attribute.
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
			/// XmlText maps this to the element's own text content rather than to a child element;
			/// a null value writes the element with no text.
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
		/// Has the same units-plus-text layout as TOTALVOLUME but is a separate type, so neither
		/// can be assigned to the other's property.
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
		/// Maps one PACKAGE element: a goods description, dimension, weight and volume values, an
		/// item count, three position and count strings, and repeated ARTICLE children.
		/// </summary>
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
		public class CONSIGNMENTBATCHCONSIGNMENTPACKAGE
		{
			private string gOODSDESCField;

			private CONSIGNMENTBATCHCONSIGNMENTPACKAGELENGTH lENGTHField;

			private CONSIGNMENTBATCHCONSIGNMENTPACKAGEHEIGHT hEIGHTField;

			private CONSIGNMENTBATCHCONSIGNMENTPACKAGEWIDTH wIDTHField;

			private CONSIGNMENTBATCHCONSIGNMENTPACKAGEWEIGHT wEIGHTField;

			/// <summary>
			/// ITEMS is text, not an integer; a value such as "3" must be parsed by the caller, and
			/// nothing ties it to the length of the ARTICLE array.
			/// </summary>
			private string iTEMSField;

			private CONSIGNMENTBATCHCONSIGNMENTPACKAGEVOLUME vOLUMEField;

			/// <summary>
			/// PACKAGEINDEX, PACKAGEMAX and PREVIOUSPACKAGEITEMCOUNT are strings set by whoever
			/// builds or reads the document; nothing in this type computes them or checks them
			/// against the package's place in the PACKAGE array.
			/// </summary>
			private string pACKAGEINDEXField;

			private string pACKAGEMAXField;

			private string pREVIOUSPACKAGEITEMCOUNTField;

			private CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLE[] aRTICLEField;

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
			/// Like PACKAGE on CONSIGNMENT, each entry is written as its own ARTICLE element
			/// directly inside PACKAGE, with no wrapper element around the list.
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
		/// LENGTH, HEIGHT, WIDTH, WEIGHT and VOLUME each get their own type with the same units
		/// attribute and text value. Code that handles dimensions generically therefore has to deal
		/// with each type separately or copy their two strings.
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
		/// Same shape as LENGTH: a units attribute and the element's text as Value.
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
		/// Same shape as LENGTH and HEIGHT, mapped to the package's WIDTH element.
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
		/// Package weight, a distinct type from TOTALWEIGHT and from the per-article weight, even
		/// though all three carry the same two strings.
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
		/// Package volume, with the same units-and-text pair as TOTALVOLUME but a different type.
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
		/// Maps one ARTICLE element within a package: package code, invoice description and value,
		/// item count, description, weight, HTS and origin country, all kept as text except the
		/// weight.
		/// </summary>
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
		public class CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLE
		{
			private string pACKAGECODEField;

			private string iNVOICEDESCField;

			/// <summary>
			/// INVOICEVALUE is kept as text, so a value such as "10.00" is not parsed here and no
			/// numeric format is enforced.
			/// </summary>
			private string iNVOICEVALUEField;

			private string iTEMSField;

			private string dESCRIPTIONField;

			private CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLEWEIGHT wEIGHTField;

			private string hTSField;

			/// <summary>
			/// A per-article ORIGINCOUNTRY element, separate from the consignment's originCountry
			/// attribute; the two are not reconciled here.
			/// </summary>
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
		/// Per-article weight, with the same units attribute and text value as the package and
		/// total weight types.
		/// </summary>
		[System.SerializableAttribute()]
		[System.ComponentModel.DesignerCategoryAttribute("code")]
		[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
		public class CONSIGNMENTBATCHCONSIGNMENTPACKAGEARTICLEWEIGHT
		{
			private string unitsField;

			private string valueField;

			/// <summary>
			/// Attribute on the article's WEIGHT element; a null value omits it.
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
			/// Text content of the article's WEIGHT element, kept as the string found in the XML.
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
