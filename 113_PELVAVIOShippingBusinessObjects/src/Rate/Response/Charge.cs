/*
 * Describes, as XmlSerializer-mapped classes, the pricing reply that the pricing API manager
 * returns and that ParsePriceResponse reads. Document is the root element "document", holding an
 * errors block, a request id and a priceResponse whose ratedServices list carries per-service
 * prices and charge breakdowns. Every property pairs a private field with a setter that stores the
 * value and then calls OnPropertyChanged with the property's own name, so renaming a property
 * means changing that string too. Amounts and dates arrive as raw strings; ParsePriceResponse
 * converts prices and charge values with the en-US culture and the arrival date with
 * Convert.ToDateTime.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Schema;

namespace PELVAVIO.Shipping.BusinessObjects.Rate.Response
{
    /// <summary>
    /// One line of a rated service's price breakdown, read from a chargeElement. ParsePriceResponse
    /// turns Type, Code, Description and Value into the simplified Charges model, in that argument
    /// order.
    /// </summary>
    [System.SerializableAttribute()]
    public class Charge : BaseModel
    {

        private string _Item;

        private string _Type;

        private string _Code;

        private string _Description;

        private string _Value;

        private string _VatIndicator;

        /// <summary>
        /// Here and in most properties below the XML element name differs from the C# name;
        /// XmlElementAttribute alone decides the wire name, so renaming the property leaves
        /// deserialization unchanged as long as the attribute string stays.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("chargeItem")]
        public string Item
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Item;
            }
            set
            {
                this._Item = value;
                OnPropertyChanged("Item");
            }
        }
        /// <summary>
        /// Filled from chargeCategory, not from an element named type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("chargeCategory")]

        public string Type
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
                OnPropertyChanged("Type");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("chargeCode")]
        public string Code
        {
            [System.Diagnostics.DebuggerStepThrough]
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

        [System.Xml.Serialization.XmlElementAttribute("description")]
        public string Description
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Kept as text so an odd amount does not stop deserialization; it is parsed later by
        /// Convert.ToDecimal with en-US, so "12.50" becomes 12.5, and a parse failure is thrown
        /// there and caught by RateShipment, which reports it as an error message.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("chargeValue")]
        public string Value
        {
            [System.Diagnostics.DebuggerStepThrough]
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

        [System.Xml.Serialization.XmlElementAttribute("vatIndicator")]
        public string VatIndicator
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._VatIndicator;
            }
            set
            {
                this._VatIndicator = value;
                OnPropertyChanged("VatIndicator");
            }
        }

    }

    /// <summary>
    /// Wrapper for the chargeElements element of a rated service.
    /// </summary>
    [System.SerializableAttribute()]
    public class Charges : BaseModel
    {
        private List<Charge> _Charge;
        /// <summary>
        /// Marked with XmlElementAttribute rather than XmlArray, so each chargeElement sits
        /// directly inside chargeElements with no extra list element between them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("chargeElement")]
        public List<Charge> Charge
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Charge;
            }
            set
            {
                this._Charge = value;
                OnPropertyChanged("Charge");
            }
        }
    }

    /// <summary>
    /// Gathers the three kinds of failure a reply can carry. ParsePriceResponse sets the reply's
    /// Error flag for a non-empty BrokenRule list, for a ParseErr and for a RunTime, and reports
    /// all that are present from one document.
    /// </summary>
    [System.SerializableAttribute()]
    public class Errors : BaseModel
    {

        private List<RuleError> _BrokenRule;

        private RunTimeError _RunTime;

        private ParseError _ParseErr;


        /// <summary>
        /// Each brokenRule element becomes one entry; ParsePriceResponse maps MessageType "I", "W"
        /// and "E" to information, warning and error and any other value to none, after CleanError
        /// has tidied the description.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("brokenRule")]
        public List<RuleError> BrokenRule
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._BrokenRule;
            }
            set
            {
                this._BrokenRule = value;
                OnPropertyChanged("BrokenRule");
            }
        }

        /// <summary>
        /// Only ErrReason from this block reaches the caller, as an error-type message; ErrText is
        /// not read there.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("runtimeError")]
        public RunTimeError RunTime
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._RunTime;
            }
            set
            {
                this._RunTime = value;
                OnPropertyChanged("RunTime");
            }
        }

        /// <summary>
        /// Typed as ParseError, which extends RunTimeError, so it reads errorReason and
        /// errorSrcText as well as the line position fields.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("parseError")]
        public ParseError ParseErr
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ParseErr;
            }
            set
            {
                this._ParseErr = value;
                OnPropertyChanged("ParseErr");
            }
        }

    }

    /// <summary>
    /// An option echoed back for a rated product, with its code and description.
    /// </summary>
    [System.SerializableAttribute()]
    public class OptionOut : BaseModel
    {

        private string _OptionCode;

        private string _OptionDesc;

        [System.Xml.Serialization.XmlElementAttribute("optionCode")]
        public string OptionCode
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._OptionCode;
            }
            set
            {
                this._OptionCode = value;
                OnPropertyChanged("OptionCode");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("optionDesc")]
        public string OptionDesc
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._OptionDesc;
            }
            set
            {
                this._OptionDesc = value;
                OnPropertyChanged("OptionDesc");
            }
        }
    }
    
    [System.SerializableAttribute()]
    public class OptionsOut : BaseModel
    {
        private List<OptionOut> _SvcOption;
        /// <summary>
        /// Repeated option elements sit directly inside options, the same flat list mapping used
        /// for charges and rated services.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("option")]
        public List<OptionOut> SvcOption
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._SvcOption;
            }
            set
            {
                this._SvcOption = value;
                OnPropertyChanged("SvcOption");
            }
        }
    }

    /// <summary>
    /// Inherits ErrReason and ErrText, and through RunTimeError the BaseModel notification;
    /// ParsePriceResponse reads only the inherited ErrReason.
    /// </summary>
    [System.SerializableAttribute()]
    public class ParseError : RunTimeError
    {

        private string _ErrorLine;

        private string _ErrorLinePosition;

        [System.Xml.Serialization.XmlElementAttribute("errorLine")]
        public string ErrorLine
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ErrorLine;
            }
            set
            {
                this._ErrorLine = value;
                OnPropertyChanged("ErrorLine");
            }
        }

        /// <summary>
        /// Maps to errorLinepos with a lower-case "pos"; XML element names are case-sensitive, so
        /// the attribute string must match the reply exactly.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("errorLinepos")]
        public string ErrorLinePosition
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ErrorLinePosition;
            }
            set
            {
                this._ErrorLinePosition = value;
                OnPropertyChanged("ErrorLinePosition");
            }
        }

    }


    /// <summary>
    /// Body of priceResponse. ParsePriceResponse reads only RatedSvcs from it and leaves the rates
    /// untouched when it or its RatedService list is null.
    /// </summary>
    [System.SerializableAttribute()]
    public class PriceReply : BaseModel
    {

        private RatedServices _RatedSvcs;

        [System.Xml.Serialization.XmlElementAttribute("ratedServices")]
        public RatedServices RatedSvcs
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._RatedSvcs;
            }
            set
            {
                this._RatedSvcs = value;
                OnPropertyChanged("RatedSvcs");
            }
        }
    }


    /// <summary>
    /// Product returned for a rated service, with its id, description and any options under an
    /// options element.
    /// </summary>
    [System.SerializableAttribute()]
    public class ProductOut : BaseModel
    {

        private string _ID;

        private string _Description;

        private OptionsOut _ServiceOptions;

        [System.Xml.Serialization.XmlElementAttribute("id")]
        public string ID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
                OnPropertyChanged("ID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("productDesc")]
        public string Description
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                OnPropertyChanged("Description");
            }
        }
        [XmlElement("options")]
        public OptionsOut ServiceOptions
        {
            get
            {
                return this._ServiceOptions;
            }
            set
            {
                this._ServiceOptions = value;
                OnPropertyChanged("ServiceOptions");
            }
        }
    }

    /// <summary>
    /// Contents of ratedServices; RateID and Currency apply to the whole list, and
    /// ParsePriceResponse reads neither of them, only RatedService.
    /// </summary>
    [System.SerializableAttribute()]
    public class RatedServices : BaseModel
    {
        private string _RateID;

        private string _Currency;

        private List<RatedSvc> _RatedService;

        [System.Xml.Serialization.XmlElementAttribute("rateId")]
        public string RateID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._RateID;
            }
            set
            {
                this._RateID = value;
                OnPropertyChanged("RateID");
            }
        }
        [System.Xml.Serialization.XmlElementAttribute("currency")]
        public string Currency
        {
            [System.Diagnostics.DebuggerStepThrough]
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
        /// <summary>
        /// For each entry ParsePriceResponse assigns the shipment rate, VAT charge and arrival
        /// date, so with several entries the values of the last one remain, while charges from
        /// every entry are appended to one list; with two services priced "10.00" and "12.00" the
        /// reply's ShipmentRate ends as 12.00.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ratedService")]
        public List<RatedSvc> RatedService
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._RatedService;
            }
            set
            {
                this._RatedService = value;
                OnPropertyChanged("RatedService");
            }
        }
    }

    /// <summary>
    /// One priced service, with the product it applies to, its arrival estimate, totals and charge
    /// breakdown.
    /// </summary>
    [System.SerializableAttribute()]
    public class RatedSvc : BaseModel
    {
        private ProductOut _Product;
        [XmlElement("product")]
        public ProductOut Product
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Product;
            }
            set
            {
                this._Product = value;
                OnPropertyChanged("Product");
            }
        }

        /// <summary>
        /// Converted with Convert.ToDateTime, which uses the running thread's culture rather than
        /// en-US, so the text the API sends has to be readable under that culture.
        /// </summary>
        private string _EstimatedDelivery;
        [XmlElement("estimatedTimeOfArrival")]
        public string EstimatedDelivery
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._EstimatedDelivery;
            }
            set
            {
                this._EstimatedDelivery = value;
                OnPropertyChanged("EstimatedDelivery");
            }
        }

        /// <summary>
        /// Read from serviceCallCutOffTimes; ParsePriceResponse does not read it.
        /// </summary>
        private TransitTime _Transit;

        [XmlElement("serviceCallCutOffTimes")]
        public TransitTime Transit
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Transit;
            }
            set
            {
                this._Transit = value;
                OnPropertyChanged("Transit");
            }
        }

        private string _TotalPrice;

        [XmlElement("totalPrice")]
        public string TotalPrice
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._TotalPrice;
            }
            set
            {
                this._TotalPrice = value;
                OnPropertyChanged("TotalPrice");
            }
        }

        /// <summary>
        /// ParsePriceResponse stores this as the shipment rate and VatAmount as the VAT charge;
        /// TotalPrice is not read, so the caller's rate excludes VAT. With en-US parsing "1,234.50"
        /// gives 1234.50, while a comma-decimal "12,50" is taken as grouping and gives 1250.
        /// </summary>
        private string _TotalPriceNoVat;

        [XmlElement("totalPriceExclVat")]
        public string TotalPriceNoVat
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._TotalPriceNoVat;
            }
            set
            {
                this._TotalPriceNoVat = value;
                OnPropertyChanged("TotalPriceNoVat");
            }
        }

        private string _VatAmount;

        [XmlElement("vatAmount")]
        public string VatAmount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._VatAmount;
            }
            set
            {
                this._VatAmount = value;
                OnPropertyChanged("VatAmount");
            }
        }

        /// <summary>
        /// ParsePriceResponse walks Charges.Charge for every rated service it processes, adding one
        /// simplified charge per element.
        /// </summary>
        private Charges _Charges;

        [XmlElement("chargeElements")]
        public Charges Charges
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Charges;
            }
            set
            {
                this._Charges = value;
                OnPropertyChanged("Charges");
            }
        }
        
    }

    /// <summary>
    /// Root type the API manager's reply is deserialized into; the XmlRoot name "document" must
    /// match the reply's top element or deserialization fails.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("document")]
    public class Document : BaseModel
    {

        private Errors _Errors;

        /// <summary>
        /// Carried through from the reply but not read by ParsePriceResponse.
        /// </summary>
        private string _RequestID;

        private PriceReply _PriceResponse;

        [System.Xml.Serialization.XmlElementAttribute("errors")]
        public Errors Errors
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Errors;
            }
            set
            {
                this._Errors = value;
                OnPropertyChanged("Errors");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("requestId")]
        public string RequestID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._RequestID;
            }
            set
            {
                this._RequestID = value;
                OnPropertyChanged("RequestID");
            }
        }

        [XmlElement("priceResponse")]
        public PriceReply PriceResponse
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._PriceResponse;
            }
            set
            {
                this._PriceResponse = value;
                OnPropertyChanged("PriceResponse");
            }
        }
    }

    /// <summary>
    /// One broken business rule from the errors block, turned into a single reply message.
    /// </summary>
    [System.SerializableAttribute()]
    public class RuleError : BaseModel
    {

        private string _RateID;

        /// <summary>
        /// A single-letter severity; only "I", "W" and "E" get a specific message type, everything
        /// else, null included, falls to none.
        /// </summary>
        private string _MessageType;

        private string _Code;

        private string _Description;

        /// <summary>
        /// When this is non-empty and appears in Description, CleanError removes "RATEID:" and then
        /// every occurrence of this id; for instance "RATEID:R1 invalid postcode" with RateID "R1"
        /// becomes " invalid postcode", leading space kept.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("rateId")]
        public string RateID
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._RateID;
            }
            set
            {
                this._RateID = value;
                OnPropertyChanged("RateID");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("messageType")]
        public string MessageType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._MessageType;
            }
            set
            {
                this._MessageType = value;
                OnPropertyChanged("MessageType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("code")]
        public string Code
        {
            [System.Diagnostics.DebuggerStepThrough]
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

        /// <summary>
        /// Used as the message text after CleanError; if RateID is empty or absent from it, the
        /// text passes through unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("description")]
        public string Description
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                OnPropertyChanged("Description");
            }
        }
    }


    /// <summary>
    /// Processing failure reported by the API, and the base of ParseError, so both share the reason
    /// and source text fields.
    /// </summary>
    [System.SerializableAttribute()]
    public class RunTimeError : BaseModel
    {

        private string _ErrReason;

        private string _ErrText;

        /// <summary>
        /// The only field of this type, or of ParseError, that ParsePriceResponse copies into the
        /// reply's messages.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("errorReason")]
        public string ErrReason
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ErrReason;
            }
            set
            {
                this._ErrReason = value;
                OnPropertyChanged("ErrReason");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("errorSrcText")]
        public string ErrText
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this._ErrText;
            }
            set
            {
                this._ErrText = value;
                OnPropertyChanged("ErrText");
            }
        }
    }


}
