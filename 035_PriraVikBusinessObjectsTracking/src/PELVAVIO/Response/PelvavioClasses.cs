/*
 * Maps an XML tracking reply onto an object graph for XmlSerializer. TrackResponse is the root and
 * holds an Error, repeated Consignment elements and a ContinuationKey string. Each Consignment
 * nests status events, package and shipment summaries, countries, accounts and an address wrapper,
 * and small value-plus-attribute classes hold text that comes with a format, unit or currency.
 * Every class derives from BaseModel, and every property wraps a private field whose setter stores
 * the value, then calls OnPropertyChanged with the property's name. IPelvavioTrack.PelvavioTrack
 * returns a list of these TrackResponse objects.
 */
using System; 
using System.CodeDom; 
using System.Xml.Serialization;  
using System.Xml; 
using System.Collections.Generic;




namespace PriraVik.BusinessObjects.Tracking.PELVAVIO.Response
{
    /// <summary>
    /// One consignment read from a Consignment element. Identifiers, depot and delivery details are
    /// kept as text, and dates come either as strings or as value-with-format pairs. It also holds
    /// two Country and two AccountDetails children, a list of Status events, package and shipment
    /// summaries, and an address wrapper.
    /// </summary>
    [System.Serializable()] 
    public class Consignment : BaseModel
    {
        /// <summary>
        /// All backing fields start null. XmlSerializer sets only the properties whose element or
        /// attribute appears in the input, so missing data reads back as null rather than an empty
        /// value.
        /// </summary>
        private string _Access;
        private string _ConsignmentNumber;
        private string _AltConsignmentNumber;
        private string _OriginDepot;
        private string _OriginDepotName;
        private string _CustomerReference;
        private ElementWithAttribute _CollectionDate;
        private string _DeliveryTown;
        private string _DeliveryDate;
        private string _DeliveryTime;
        private string _Signatory;
        private string _SummaryCode;
        private Country _DestinationCountry;
        private Country _OriginCountry;
        private AccountDetails _TermsOfPaymentAccount;
        private AccountDetails _SenderAccount;
        private string _PieceQuantity;
        private List<Status> _Statuses;
        private Package _PackageSummary;
        private Shipment _ShipmentSummary;
        private AddressElement _Addresses;
        private string _POD;

        /// <summary>
        /// Bound to a lowercase access attribute on the Consignment element. XML names are
        /// case-sensitive, so an attribute spelled Access would be ignored and leave this property
        /// null.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("access")] 
        public string Access
        {
            get
            {
                return this._Access;
            }
            // Every setter in these classes follows this pattern: store the value, then call
            // OnPropertyChanged with a literal name. There is no equality check, so assigning the
            // same value again still makes the call. XmlSerializer goes through these setters
            // while reading, so the call also happens during deserialization. The literal does not
            // follow a rename of the property.
            set
            {
                this._Access = value;
                OnPropertyChanged("Access");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("ConsignmentNumber")] 
        public string ConsignmentNumber
        {
            get
            {
                return this._ConsignmentNumber;
            }
            set
            {
                this._ConsignmentNumber = value;
                OnPropertyChanged("ConsignmentNumber");    
            }
        }
        
        /// <summary>
        /// The XML name AlternativeConsignmentNumber differs from the property name. Renaming the
        /// property leaves the mapping intact, but changing the string stops this element from
        /// being read.
        /// </summary>
        [System.Xml.Serialization.XmlElement("AlternativeConsignmentNumber")] 
        public string AltConsignmentNumber
        {
            get
            {
                return this._AltConsignmentNumber;
            }
            set
            {
                this._AltConsignmentNumber = value;
                OnPropertyChanged("AltConsignmentNumber");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("OriginDepot")] 
        public string OriginDepot
        {
            get
            {
                return this._OriginDepot;
            }
            set
            {
                this._OriginDepot = value;
                OnPropertyChanged("OriginDepot");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("OriginDepotName")] 
        public string OriginDepotName
        {
            get
            {
                return this._OriginDepotName;
            }
            set
            {
                this._OriginDepotName = value;
                OnPropertyChanged("OriginDepotName");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("CustomerReference")] 
        public string CustomerReference
        {
            get
            {
                return this._CustomerReference;
            }
            set
            {
                this._CustomerReference = value;
                OnPropertyChanged("CustomerReference");    
            }
        }
        
        /// <summary>
        /// Read as an ElementWithAttribute: a CollectionDate element whose format attribute is A
        /// and whose text is 12 gives Format "A" and Value "12". The date is not parsed here.
        /// </summary>
        [System.Xml.Serialization.XmlElement("CollectionDate")] 
        public ElementWithAttribute CollectionDate
        {
            get
            {
                return this._CollectionDate;
            }
            set
            {
                this._CollectionDate = value;
                OnPropertyChanged("CollectionDate");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("DeliveryTown")] 
        public string DeliveryTown
        {
            get
            {
                return this._DeliveryTown;
            }
            set
            {
                this._DeliveryTown = value;
                OnPropertyChanged("DeliveryTown");    
            }
        }
        
        /// <summary>
        /// DeliveryDate and DeliveryTime are plain strings, unlike CollectionDate. Any text
        /// deserializes without error, and any format attribute on these elements is not kept.
        /// </summary>
        [System.Xml.Serialization.XmlElement("DeliveryDate")] 
        public string DeliveryDate
        {
            get
            {
                return this._DeliveryDate;
            }
            set
            {
                this._DeliveryDate = value;
                OnPropertyChanged("DeliveryDate");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("DeliveryTime")] 
        public string DeliveryTime
        {
            get
            {
                return this._DeliveryTime;
            }
            set
            {
                this._DeliveryTime = value;
                OnPropertyChanged("DeliveryTime");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("Signatory")] 
        public string Signatory
        {
            get
            {
                return this._Signatory;
            }
            set
            {
                this._Signatory = value;
                OnPropertyChanged("Signatory");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("SummaryCode")] 
        public string SummaryCode
        {
            get
            {
                return this._SummaryCode;
            }
            set
            {
                this._SummaryCode = value;
                OnPropertyChanged("SummaryCode");    
            }
        }
        
        /// <summary>
        /// Origin and destination are separate Country objects, each read from its own element.
        /// Either one is null when its element is missing.
        /// </summary>
        [System.Xml.Serialization.XmlElement("DestinationCountry")] 
        public Country DestinationCountry
        {
            get
            {
                return this._DestinationCountry;
            }
            set
            {
                this._DestinationCountry = value;
                OnPropertyChanged("DestinationCountry");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("OriginCountry")] 
        public Country OriginCountry
        {
            get
            {
                return this._OriginCountry;
            }
            set
            {
                this._OriginCountry = value;
                OnPropertyChanged("OriginCountry");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("TermsOfPaymentAccount")] 
        public AccountDetails TermsOfPaymentAccount
        {
            get
            {
                return this._TermsOfPaymentAccount;
            }
            set
            {
                this._TermsOfPaymentAccount = value;
                OnPropertyChanged("TermsOfPaymentAccount");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("SenderAccount")] 
        public AccountDetails SenderAccount
        {
            get
            {
                return this._SenderAccount;
            }
            set
            {
                this._SenderAccount = value;
                OnPropertyChanged("SenderAccount");    
            }
        }
        
        /// <summary>
        /// Kept as a string, so empty or non-numeric text deserializes without error. Converting it
        /// with int.Parse would throw FormatException on such text.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PieceQuantity")] 
        public string PieceQuantity
        {
            get
            {
                return this._PieceQuantity;
            }
            set
            {
                this._PieceQuantity = value;
                OnPropertyChanged("PieceQuantity");    
            }
        }
        
        /// <summary>
        /// Each StatusData child of Consignment becomes one Status in this list, in document order
        /// and with no wrapper element. The name Statuses never appears in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlElement("StatusData")] 
        public List<Status> Statuses
        {
            get
            {
                return this._Statuses;
            }
            set
            {
                this._Statuses = value;
                OnPropertyChanged("Statuses");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("PackageSummary")] 
        public Package PackageSummary
        {
            get
            {
                return this._PackageSummary;
            }
            set
            {
                this._PackageSummary = value;
                OnPropertyChanged("PackageSummary");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("ShipmentSummary")] 
        public Shipment ShipmentSummary
        {
            get
            {
                return this._ShipmentSummary;
            }
            set
            {
                this._ShipmentSummary = value;
                OnPropertyChanged("ShipmentSummary");    
            }
        }
        
        /// <summary>
        /// Unlike the status events, addresses sit inside one Addresses element. That element
        /// becomes an AddressElement whose own list holds each Address child.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Addresses")] 
        public AddressElement Addresses
        {
            get
            {
                return this._Addresses;
            }
            set
            {
                this._Addresses = value;
                OnPropertyChanged("Addresses");    
            }
        }
        
        /// <summary>
        /// Stored as the raw element text; nothing in these classes decodes or interprets it.
        /// </summary>
        [System.Xml.Serialization.XmlElement("POD")] 
        public string POD
        {
            get
            {
                return this._POD;
            }
            set
            {
                this._POD = value;
                OnPropertyChanged("POD");    
            }
        }
    }
    
    /// <summary>
    /// Pairs an account number with a country code. Consignment uses this class for both
    /// TermsOfPaymentAccount and SenderAccount, so a change here affects both.
    /// </summary>
    [System.Serializable()] 
    public class AccountDetails : BaseModel
    {
        private string _Number;
        private string _CountryCode;

        [System.Xml.Serialization.XmlElement("Number")] 
        public string Number
        {
            get
            {
                return this._Number;
            }
            set
            {
                this._Number = value;
                OnPropertyChanged("Number");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("CountryCode")] 
        public string CountryCode
        {
            get
            {
                return this._CountryCode;
            }
            set
            {
                this._CountryCode = value;
                OnPropertyChanged("CountryCode");    
            }
        }
    }
    
    /// <summary>
    /// Holds an element's text content in Value and its format attribute in Format. CollectionDate,
    /// LocalEventDate, LocalEventTime and DueDate all use this class, so a change here alters how
    /// all four are read.
    /// </summary>
    [System.Serializable()] 
    public class ElementWithAttribute : BaseModel
    {
        private string _Format;
        private string _Value;

        [System.Xml.Serialization.XmlAttribute("format")] 
        public string Format
        {
            get
            {
                return this._Format;
            }
            set
            {
                this._Format = value;
                OnPropertyChanged("Format");    
            }
        }
        
        /// <summary>
        /// XmlText binds this property to the element's character content rather than to a child
        /// element named Value.
        /// </summary>
        [System.Xml.Serialization.XmlText()] 
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this._Value = value;
                OnPropertyChanged("Value");    
            }
        }
    }
    
    /// <summary>
    /// Same shape as ElementWithAttribute, but the attribute is currency. An InvoiceAmount element
    /// with currency EUR and text 99.50 gives Currency "EUR" and Value "99.50". The amount stays a
    /// string, so no decimal parsing happens here.
    /// </summary>
    [System.Serializable()] 
    public class InvoiceAttribute : BaseModel
    {
        private string _Currency;
        private string _Value;

        [System.Xml.Serialization.XmlAttribute("currency")] 
        public string Currency
        {
            get
            {
                return this._Currency;
            }
            set
            {
                this._Currency = value;
                OnPropertyChanged("Currency");    
            }
        }
        
        [System.Xml.Serialization.XmlText()] 
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this._Value = value;
                OnPropertyChanged("Value");    
            }
        }
    }
    
    /// <summary>
    /// One tracking event read from a StatusData element: code and description text, a local date
    /// and a local time each with its own format attribute, and a depot code and name.
    /// </summary>
    [System.Serializable()] 
    public class Status : BaseModel
    {
        private string _StatusCode;
        private string _StatusDescription;
        private ElementWithAttribute _LocalEventDate;
        private ElementWithAttribute _LocalEventTime;
        private string _Depot;
        private string _DepotName;

        [System.Xml.Serialization.XmlElement("StatusCode")] 
        public string StatusCode
        {
            get
            {
                return this._StatusCode;
            }
            set
            {
                this._StatusCode = value;
                OnPropertyChanged("StatusCode");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("StatusDescription")] 
        public string StatusDescription
        {
            get
            {
                return this._StatusDescription;
            }
            set
            {
                this._StatusDescription = value;
                OnPropertyChanged("StatusDescription");    
            }
        }
        
        /// <summary>
        /// Date and time are separate ElementWithAttribute values with independent formats. Nothing
        /// in this class combines them into one moment, and either can be null when its element is
        /// absent.
        /// </summary>
        [System.Xml.Serialization.XmlElement("LocalEventDate")] 
        public ElementWithAttribute LocalEventDate
        {
            get
            {
                return this._LocalEventDate;
            }
            set
            {
                this._LocalEventDate = value;
                OnPropertyChanged("LocalEventDate");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("LocalEventTime")] 
        public ElementWithAttribute LocalEventTime
        {
            get
            {
                return this._LocalEventTime;
            }
            set
            {
                this._LocalEventTime = value;
                OnPropertyChanged("LocalEventTime");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("Depot")] 
        public string Depot
        {
            get
            {
                return this._Depot;
            }
            set
            {
                this._Depot = value;
                OnPropertyChanged("Depot");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("DepotName")] 
        public string DepotName
        {
            get
            {
                return this._DepotName;
            }
            set
            {
                this._DepotName = value;
                OnPropertyChanged("DepotName");    
            }
        }
    }
    
    /// <summary>
    /// Read from the PackageSummary element: the piece count as text, a WeightAttribute, two
    /// description strings and an InvoiceAttribute amount.
    /// </summary>
    [System.Serializable()] 
    public class Package : BaseModel
    {
        private string _NumberOfPieces;
        private WeightAttribute _Weight;
        private string _PackageDescription;
        private string _GoodsDescription;
        private InvoiceAttribute _InvoiceAmount;

        [System.Xml.Serialization.XmlElement("NumberOfPieces")] 
        public string NumberOfPieces
        {
            get
            {
                return this._NumberOfPieces;
            }
            set
            {
                this._NumberOfPieces = value;
                OnPropertyChanged("NumberOfPieces");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("Weight")] 
        public WeightAttribute Weight
        {
            get
            {
                return this._Weight;
            }
            set
            {
                this._Weight = value;
                OnPropertyChanged("Weight");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("PackageDescription")] 
        public string PackageDescription
        {
            get
            {
                return this._PackageDescription;
            }
            set
            {
                this._PackageDescription = value;
                OnPropertyChanged("PackageDescription");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("GoodsDescription")] 
        public string GoodsDescription
        {
            get
            {
                return this._GoodsDescription;
            }
            set
            {
                this._GoodsDescription = value;
                OnPropertyChanged("GoodsDescription");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("InvoiceAmount")] 
        public InvoiceAttribute InvoiceAmount
        {
            get
            {
                return this._InvoiceAmount;
            }
            set
            {
                this._InvoiceAmount = value;
                OnPropertyChanged("InvoiceAmount");    
            }
        }
    }
    
    /// <summary>
    /// Weight text with its units attribute. A Weight element with units KG and text 12.5 gives
    /// Units "KG" and Value "12.5", and no unit conversion happens here.
    /// </summary>
    [System.Serializable()] 
    public class WeightAttribute : BaseModel
    {
        private string _Units;
        private string _Value;

        [System.Xml.Serialization.XmlAttribute("units")] 
        public string Units
        {
            get
            {
                return this._Units;
            }
            set
            {
                this._Units = value;
                OnPropertyChanged("Units");    
            }
        }
        
        [System.Xml.Serialization.XmlText()] 
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this._Value = value;
                OnPropertyChanged("Value");    
            }
        }
    }
    
    /// <summary>
    /// Read from ShipmentSummary: terms of payment and service as text, plus a DueDate that carries
    /// its own format attribute.
    /// </summary>
    [System.Serializable()] 
    public class Shipment : BaseModel
    {
        private string _TermsOfPayment;
        private ElementWithAttribute _DueDate;
        private string _Service;

        [System.Xml.Serialization.XmlElement("TermsOfPayment")] 
        public string TermsOfPayment
        {
            get
            {
                return this._TermsOfPayment;
            }
            set
            {
                this._TermsOfPayment = value;
                OnPropertyChanged("TermsOfPayment");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("DueDate")] 
        public ElementWithAttribute DueDate
        {
            get
            {
                return this._DueDate;
            }
            set
            {
                this._DueDate = value;
                OnPropertyChanged("DueDate");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("Service")] 
        public string Service
        {
            get
            {
                return this._Service;
            }
            set
            {
                this._Service = value;
                OnPropertyChanged("Service");    
            }
        }
    }
    
    /// <summary>
    /// Wrapper for the Addresses element. Each Address child is appended to the list in document
    /// order, so two Address children give a list of two.
    /// </summary>
    [System.Serializable()] 
    public class AddressElement : BaseModel
    {
        private List<Address> _Address;
        
        [System.Xml.Serialization.XmlElement("Address")] 
        public List<Address> Address
        {
        	get
            {
                return this._Address;
            }
            set
            {
                this._Address = value;
                OnPropertyChanged("Address");    
            }
        }
    }
    
    /// <summary>
    /// Root of the reply. XmlRoot fixes the root element name, so deserializing XML whose root has
    /// another name makes XmlSerializer throw InvalidOperationException.
    /// </summary>
    [System.Serializable()] 
    [System.Xml.Serialization.XmlRootAttribute("TrackResponse")] 
    public class TrackResponse : BaseModel
    {
        private Error _Error;
        private List<Consignment> _Consignment;
        private string _ContinuationKey;

        /// <summary>
        /// Mapped to an Error child of the root. When that element is absent this stays null, so it
        /// must be checked before Code or Message is read.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Error")] 
        public Error Error
        {
            get
            {
                return this._Error;
            }
            set
            {
                this._Error = value;
                OnPropertyChanged("Error");    
            }
        }
        
        /// <summary>
        /// Consignment elements directly under the root become items of this list in document
        /// order, with no wrapper element around them.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Consignment")] 
        public List<Consignment> Consignment
        {
            get
            {
                return this._Consignment;
            }
            set
            {
                this._Consignment = value;
                OnPropertyChanged("Consignment");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("ContinuationKey")] 
        public string ContinuationKey
        {
            get
            {
                return this._ContinuationKey;
            }
            set
            {
                this._ContinuationKey = value;
                OnPropertyChanged("ContinuationKey");    
            }
        }
    }
    
    /// <summary>
    /// Code and message text from the Error element. Code stays a string, so codes with letters or
    /// leading zeros are kept exactly as sent.
    /// </summary>
    [System.Serializable()] 
    public class Error : BaseModel
    {
        private string _Code;
        private string _Message;
        
        [System.Xml.Serialization.XmlElement("Code")] 
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
                OnPropertyChanged("Code");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("Message")] 
        public string Message
        {
            get
            {
                return this._Message;
            }
            set
            {
                this._Message = value;
                OnPropertyChanged("Message");    
            }
        }
    }
    
    /// <summary>
    /// Pairs a country code with a country name. Consignment uses this class for both OriginCountry
    /// and DestinationCountry. Its CountryCode element has the same name as the one in
    /// AccountDetails, but the two classes are separate.
    /// </summary>
    [System.Serializable()] 
    public class Country : BaseModel
    {
        private string _CountryCode;
        private string _CountryName;
        
        [System.Xml.Serialization.XmlElement("CountryCode")] 
        public string CountryCode
        {
            get
            {
                return this._CountryCode;
            }
            set
            {
                this._CountryCode = value;
                OnPropertyChanged("CountryCode");    
            }
        }
        
        [System.Xml.Serialization.XmlElement("CountryName")] 
        public string CountryName
        {
            get
            {
                return this._CountryName;
            }
            set
            {
                this._CountryName = value;
                OnPropertyChanged("CountryName");    
            }
        }
    }
}
