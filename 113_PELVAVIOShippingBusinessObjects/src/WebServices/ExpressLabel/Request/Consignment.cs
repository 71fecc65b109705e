/*
 * Builds the object graph that XmlSerializer turns into a labelRequest XML document.
 * ExpressLabelRequest holds consignments, and each Consignment nests its identity, sender and
 * delivery addresses, delivery contact, product, account and piece lines; each piece line nests
 * one measurement and its pieces. Every property carries an XmlElement or XmlAttribute name that
 * fixes the tag it is written under. Every setter stores the field before calling BaseModel's
 * OnPropertyChanged with the property's own name. Most values, including counts, amounts and
 * dates, are plain strings passed through unchanged, and reference-typed properties left null are
 * left out of the output.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request
{    
    /// <summary>
    /// XmlRoot makes the document element labelRequest instead of the class name.
    /// </summary>
    [XmlRoot("labelRequest")]
    [System.SerializableAttribute()]    
    public class ExpressLabelRequest:BaseModel
    {       
        private List<Consignment> _Consignments;

        /// <summary>
        /// Each entry is written as its own consignment element directly under labelRequest, with
        /// no wrapper; two entries give two consignment siblings.
        /// </summary>
        [XmlElement("consignment")]      
        public List<Consignment> Consignments
        {
            get { return _Consignments; }
            set { _Consignments = value; OnPropertyChanged("Consignments"); }
        }
    }

    /// <summary>
    /// Used for both Consignment.Sender and Consignment.Delivery, so both addresses produce the
    /// same child tags, under sender and delivery respectively.
    /// </summary>
    [System.SerializableAttribute()]
    public class ContactAddress : BaseModel
    {        
        private string _Name;        
        private string _ContactName;        
        private string _AddressLine1;        
        private string _AddressLine2;        
        private string _AddressLine3;        
        private string _Town;        
        private string _ExactMatch;        
        private string _Province;        
        private string _Postalcode;        
        private string _CountryCode;
        [XmlElement("name")]        
        public string Name
        {
            get { return _Name; }
            set { _Name = value;OnPropertyChanged("Name"); }
        }
        [XmlElement("contactName")]        
        public string ContactName
        {
            get { return _ContactName; }
            set { _ContactName = value;OnPropertyChanged("ContactName"); }
        }
        [XmlElement("addressLine1")]        
        public string AddressLine1
        {
            get { return _AddressLine1; }
            set { _AddressLine1 = value;OnPropertyChanged("AddressLine1"); }
        }
        [XmlElement("addressLine2")]        
        public string AddressLine2
        {
            get { return _AddressLine2; }
            set { _AddressLine2 = value;OnPropertyChanged("AddressLine2"); }
        }
        [XmlElement("addressLine3")]        
        public string AddressLine3
        {
            get { return _AddressLine3; }
            set { _AddressLine3 = value;OnPropertyChanged("AddressLine3"); }
        }
        [XmlElement("town")]        
        public string Town
        {
            get { return _Town; }
            set { _Town = value;OnPropertyChanged("Town"); }
        }
        [XmlElement("exactMatch")]        
        public string ExactMatch
        {
            get { return _ExactMatch; }
            set { _ExactMatch = value;OnPropertyChanged("ExactMatch"); }
        }
        [XmlElement("province")]        
        public string Province
        {
            get { return _Province; }
            set { _Province = value;OnPropertyChanged("Province"); }
        }
        /// <summary>
        /// The property Postalcode is written under the tag postcode. The string passed to
        /// OnPropertyChanged is the property name, not the tag.
        /// </summary>
        [XmlElement("postcode")]        
        public string Postalcode
        {
            get { return _Postalcode; }
            set { _Postalcode = value; OnPropertyChanged("Postalcode"); }
        }
        /// <summary>
        /// CountryCode is written under the tag country.
        /// </summary>
        [XmlElement("country")]        
        public string CountryCode
        {
            get { return _CountryCode; }
            set { _CountryCode = value;OnPropertyChanged("CountryCode"); }
        }
    }

    /// <summary>
    /// Maps to one consignment element. Key becomes an attribute, while every other member becomes
    /// a child element and is skipped when null.
    /// </summary>
    [System.SerializableAttribute()]
    public class Consignment : BaseModel
    {


        private string _Key;

        private ConsignmentIdentity _ConsignmentIdentity;

        private string _CollectionDateTime;

        private ContactAddress _Sender;

        private ContactAddress _Delivery;

        private Contact _DeliveryContact;

        private Product _Product;

        private Account _Account;

        private string _SpecialInstructions;

        private string _CashAmount;

        private string _CashCurrency;

        private string _CashType;

        private string _NcolNumber;

        private string _BulkShipment;
        private string _CustomControlled;

        private string _TermsOfPayment;

        private string _TotalNumberOfPieces;

        private List<PieceLine> _PieceLines;

        public Consignment()
        {
        }

        /// <summary>
        /// Written as a key attribute on the consignment start tag rather than as a child element;
        /// a null Key leaves the attribute out.
        /// </summary>
        [XmlAttribute("key")]
        public string Key
        {
            get { return _Key; }
            set {  _Key = value; OnPropertyChanged("Key"); }
        }

        /// <summary>
        /// The consignment number and customer reference sit inside a consignmentIdentity child,
        /// not directly on consignment.
        /// </summary>
        [XmlElement("consignmentIdentity")]
        public ConsignmentIdentity ConsignmentIdentity
        {
            get { return _ConsignmentIdentity; }
            set { _ConsignmentIdentity = value;OnPropertyChanged("ConsignmentIdentity"); }
        }

        /// <summary>
        /// The collection date and time travel as a preformatted string: no DateTime parsing or
        /// formatting happens here, so the assigned text is emitted unchanged.
        /// </summary>
        [XmlElement("collectionDateTime")]
        public string CollectionDateTime
        {
            get { return _CollectionDateTime; }
            set { _CollectionDateTime = value;OnPropertyChanged("CollectionDateTime");}
        }


        /// <summary>
        /// Sender and Delivery share the ContactAddress type. If one instance is assigned to both,
        /// both tags carry identical content and an edit through either property shows in both.
        /// </summary>
        [XmlElement("sender")]
        public ContactAddress Sender
        {
            get { return _Sender; }
            set { _Sender = value;OnPropertyChanged("Sender"); }
        }

        [XmlElement("delivery")]
        public ContactAddress Delivery
        {
            get { return _Delivery; }
            set { _Delivery = value; OnPropertyChanged("Delivery"); }
        }

        /// <summary>
        /// The property DeliveryContact is written under the tag contact, separate from the
        /// contactName text inside the delivery address.
        /// </summary>
        [XmlElement("contact")]
        public Contact DeliveryContact
        {
            get { return _DeliveryContact; }
            set { _DeliveryContact = value; OnPropertyChanged("DeliveryContact"); }
        }

        /// <summary>
        /// Product and Account are single nested objects, and a null value drops the whole product
        /// or account element.
        /// </summary>
        [XmlElement("product")]
        public Product Product
        {
            get { return _Product; }
            set { _Product = value; OnPropertyChanged("Product"); }
        }

        [XmlElement("account")]
        public Account Account
        {
            get { return _Account; }
            set { _Account = value; OnPropertyChanged("Account"); }
        }

        /// <summary>
        /// The tag specialinstructions is all lowercase, unlike the camelCase tags around it, and
        /// it is written exactly as spelled here.
        /// </summary>
        [XmlElement("specialinstructions")]
        public string SpecialInstructions
        {
            get { return _SpecialInstructions; }
            set { _SpecialInstructions = value;OnPropertyChanged("SpecialInstructions"); }
        }

        /// <summary>
        /// CashAmount, CashCurrency and CashType are independent strings, and nothing here requires
        /// them to be set together.
        /// </summary>
        [XmlElement("cashAmount")]
        public string CashAmount
        {
            get { return _CashAmount; }
            set { _CashAmount = value;OnPropertyChanged("CashAmount"); }
        }

        [XmlElement("cashCurrency")]
        public string CashCurrency
        {
            get { return _CashCurrency; }
            set { _CashCurrency = value; OnPropertyChanged("CashCurrency"); }
        }

        [XmlElement("cashType")]
        public string CashType
        {
            get { return _CashType; }
            set { _CashType = value;OnPropertyChanged("CashType"); }
        }

        [XmlElement("ncolNumber")]
        public string NcolNumber
        {
            get { return _NcolNumber; }
            set { _NcolNumber = value;OnPropertyChanged("NcolNumber"); }
        }

        /// <summary>
        /// BulkShipment and CustomControlled are held as strings, so whatever text is assigned is
        /// exactly what appears in the XML.
        /// </summary>
        [XmlElement("bulkShipment")]
        public string BulkShipment
        {
            get { return _BulkShipment; }
            set { _BulkShipment = value;OnPropertyChanged("BulkShipment"); }
        }

        [XmlElement("customControlled")]
        public string CustomControlled
        {
            get { return _CustomControlled; }
            set { _CustomControlled = value; OnPropertyChanged("CustomControlled"); }
        }

        [XmlElement("termsOfPayment")]
        public string TermsOfPayment
        {
            get { return _TermsOfPayment; }
            set { _TermsOfPayment = value;OnPropertyChanged("TermsOfPayment"); }
        }

        /// <summary>
        /// The count is text and is not derived from PieceLines. A consignment with two piece lines
        /// still shows whatever value was assigned here.
        /// </summary>
        [XmlElement("totalNumberOfPieces")]
        public string TotalNumberOfPieces
        {
            get { return _TotalNumberOfPieces; }
            set { _TotalNumberOfPieces = value;OnPropertyChanged("TotalNumberOfPieces"); }
        }

        /// <summary>
        /// Each PieceLine becomes its own repeated pieceLine element under consignment.
        /// </summary>
        [XmlElement("pieceLine")]
        public List<PieceLine> PieceLines
        {
            get { return _PieceLines; }
            set { _PieceLines = value; OnPropertyChanged("PieceLines"); }
        }
    }



    [System.SerializableAttribute()]
    public class ConsignmentIdentity : BaseModel
    {        
        private string _ConsignmentNumber;        
        private string _CustomerReference;
        [XmlElement("consignmentNumber")]        
        public string ConsignmentNumber
        {
            get { return _ConsignmentNumber; }
            set { _ConsignmentNumber = value; OnPropertyChanged("ConsignmentNumber"); }
        }
        [XmlElement("customerReference")]        
        public string CustomerReference
        {
            get { return _CustomerReference; }
            set { _CustomerReference = value; OnPropertyChanged("CustomerReference"); }
        }
    }

    /// <summary>
    /// Holds the name, telephone and e-mail children of the contact element. Its name tag is
    /// independent of ContactAddress.Name because each class maps its own children.
    /// </summary>
    [System.SerializableAttribute()]
    public class Contact : BaseModel
    {        
        private string _Name;        
        private string _TelephoneNumber;        
        private string _EmailAddress;
        [XmlElement("name")]        
        public string Name
        {
            get { return _Name; }
            set { _Name = value;OnPropertyChanged("Name"); }
        }
        [XmlElement("telephoneNumber")]        
        public string TelephoneNumber
        {
            get { return _TelephoneNumber; }
            set { _TelephoneNumber = value;OnPropertyChanged("TelephoneNumber"); }
        }
        [XmlElement("emailAddress")]        
        public string EmailAddress
        {
            get { return _EmailAddress; }
            set { _EmailAddress = value;OnPropertyChanged("EmailAddress"); }
        }
    }

    /// <summary>
    /// Maps to one pieceLine element with three text children, a single pieceMeasurements child and
    /// repeated pieces children.
    /// </summary>
    [System.SerializableAttribute()]
    public class PieceLine : BaseModel
    {        
        private string _Identifier;        
        private string _GoodsDescription;        
        private string _BarcodeForCustomer;        
        private PieceMeasurement _PieceMeasurement;        
        private List<Piece> _Pieces;
        [XmlElement("identifier")]        
        public string Identifier
        {
            get { return _Identifier; }
            set { _Identifier = value;OnPropertyChanged("Identifier"); }
        }
        [XmlElement("goodsDescription")]        
        public string GoodsDescription
        {
            get { return _GoodsDescription; }
            set { _GoodsDescription = value;OnPropertyChanged("GoodsDescription"); }
        }
        [XmlElement("barcodeForCustomer")]        
        public string BarcodeForCustomer
        {
            get { return _BarcodeForCustomer; }
            set { _BarcodeForCustomer = value;OnPropertyChanged("BarcodeForCustomer"); }
        }
        /// <summary>
        /// A single object is mapped to the plural tag pieceMeasurements, so changing this name
        /// changes the document structure.
        /// </summary>
        [XmlElement("pieceMeasurements")]        
        public PieceMeasurement PieceMeasurement
        {
            get { return _PieceMeasurement; }
            set { _PieceMeasurement = value; OnPropertyChanged("PieceMeasurement"); }
        }
        /// <summary>
        /// Each Piece entry is written as its own pieces element; three entries yield three pieces
        /// siblings.
        /// </summary>
        [XmlElement("pieces")]        
        public List<Piece> Pieces
        {
            get { return _Pieces; }
            set { _Pieces = value; OnPropertyChanged("Pieces"); }
        }
    }

    /// <summary>
    /// Unlike the other request types, these members are doubles, so they are always written and an
    /// unset dimension appears as 0. XmlSerializer formats them culture-invariantly, so 12.5 is
    /// written as 12.5 whatever the machine's locale.
    /// </summary>
    [System.SerializableAttribute()]
    public class PieceMeasurement : BaseModel
    {        
        private double _Length;        
        private double _Height;        
        private double _Width;        
        private double _Weight;
        [XmlElement("length")]        
        public double Length
        {
            get { return _Length; }
            set { _Length = value;OnPropertyChanged("Length"); }
        }
        [XmlElement("height")]        
        public double Height
        {
            get { return _Height; }
            set { _Height = value;OnPropertyChanged("Height"); }
        }
        [XmlElement("width")]        
        public double Width
        {
            get { return _Width; }
            set { _Width = value;OnPropertyChanged("Width"); }
        }
        [XmlElement("weight")]        
        public double Weight
        {
            get { return _Weight; }
            set { _Weight = value;OnPropertyChanged("Weight"); }
        }
    }

    [System.SerializableAttribute()]
    public class Piece : BaseModel
    {        
        /// <summary>
        /// SequenceNumbers is a single string despite its plural name, and it is copied as is.
        /// </summary>
        private string _SequenceNumbers;        
        private string _PieceReference;
        [XmlElement("sequenceNumbers")]        
        public string SequenceNumbers
        {
            get { return _SequenceNumbers; }
            set { _SequenceNumbers = value; OnPropertyChanged("SequenceNumbers"); }
        }
        [XmlElement("pieceReference")]        
        public string PieceReference
        {
            get { return _PieceReference; }
            set { _PieceReference = value;OnPropertyChanged("PieceReference"); }
        }
    }

    /// <summary>
    /// Holds product identification fields, all as text, plus a repeatable option list.
    /// </summary>
    [System.SerializableAttribute()]
    public class Product : BaseModel
    {        
        private string _LineOfBusiness;        
        private string _GroupId;        
        private string _SubGroupId;        
        private string _ID;        
        private string _Type;        
        /// <summary>
        /// Each string in the list is emitted as a separate option element, and an empty or null
        /// list produces no option elements.
        /// </summary>
        private List<string> _Option;
        [XmlElement("lineOfBusiness")]        
        public string LineOfBusiness
        {
            get { return _LineOfBusiness; }
            set { _LineOfBusiness = value;OnPropertyChanged("LineOfBusiness"); }
        }
        [XmlElement("groupId")]        
        public string GroupId
        {
            get { return _GroupId; }
            set { _GroupId = value;OnPropertyChanged("GroupId"); }
        }
        [XmlElement("subGroupId")]        
        public string SubGroupId
        {
            get { return _SubGroupId; }
            set { _SubGroupId = value;OnPropertyChanged("SubGroupId"); }
        }
        [XmlElement("id")]        
        public string ID
        {
            get { return _ID; }
            set { _ID = value; OnPropertyChanged("ID"); }
        }
        [XmlElement("type")]        
        public string Type
        {
            get { return _Type; }
            set { _Type = value; OnPropertyChanged("Type"); }
        }
        [XmlElement("option")]        
        public List<string> Option
        {
            get { return _Option; }
            set { _Option = value;OnPropertyChanged("Option"); }
        }
    }

    
}
