/*
 * Plain data classes that XmlSerializer fills from a labelResponse XML document; the same classes
 * can also be written back out. ExpressLabelResponse is the root and holds a flat list of
 * Consignment elements plus broken rules and a fault. Each Consignment branches into per-piece
 * PieceLabel entries and per-consignment ConsignmentLabel entries, which in turn nest addresses,
 * depots and LabelRenderSettings text blocks. Every property follows one pattern: it stores the
 * value in a private field and then passes its own name to OnPropertyChanged from BaseModel. The
 * XML names in the attributes, not the C# names, decide which elements and attributes bind, and
 * several of them differ from the property names.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response
{
    /// <summary>
    /// Root of the response document: XmlRoot makes the serializer expect a top-level element named
    /// labelResponse, so any other root element name fails to deserialize.
    /// </summary>
    [XmlRoot(ElementName = "labelResponse")]
    public class ExpressLabelResponse : BaseModel
    {
        /// <summary>
        /// Backing fields start as null and change only through the property setters below; the
        /// serializer and callers both write through those setters.
        /// </summary>
        private List<Consignment> _Consignments;
        private List<BrokenRule> _BrokenRules;
        private Fault _Fault;

        /// <summary>
        /// XmlElement on a List makes each consignment element a direct child of labelResponse with
        /// no wrapper element, so two consignment siblings become a two-item list in document
        /// order.
        /// </summary>
        [XmlElement("consignment")]
        public List<Consignment> Consignments
        {
            get { return _Consignments; }
            // The getter hands out the stored list itself, so adding or removing items changes
            // this object without going through the setter and without any change notification.
            set
            {
                // The field is assigned before the notification so that handlers reading
                // Consignments already see the new list; the setter does not compare old and new
                // values, so assigning the same list still notifies.
                _Consignments = value;
                // The literal must match the property name exactly, because it is a plain string;
                // renaming the property without editing it leaves listeners watching the old name.
                OnPropertyChanged("Consignments");
            }
        }

        /// <summary>
        /// Repeated brokenRules children are flattened into this list the same way as consignments.
        /// </summary>
        [XmlElement("brokenRules")]
        public List<BrokenRule> BrokenRules
        {
            get { return _BrokenRules; }
            set
            {
                _BrokenRules = value;
                OnPropertyChanged("BrokenRules");
            }
        }

        /// <summary>
        /// A single fault child binds here; when the element is absent the property keeps whatever
        /// value it held before, null for a fresh object.
        /// </summary>
        [XmlElement("fault")]
        public Fault Fault
        {
            get { return _Fault; }
            set
            {
                _Fault = value;
                OnPropertyChanged("Fault");
            }
        }
    }

    /// <summary>
    /// One consignment in the response, identified by its key attribute and carrying two
    /// independent, flattened label lists.
    /// </summary>
    [Serializable]
    public class Consignment : BaseModel
    {
        private String _Key;
        private List<PieceLabel> _PieceLabels;
        private List<ConsignmentLabel> _ConsignmentLabels;
        
        /// <summary>
        /// Read from an XML attribute rather than a child element, as in consignment key="K1",
        /// which gives Key the value K1.
        /// </summary>
        [XmlAttribute("key")]
        public string Key
        {
            get { return _Key; }
            set
            {
                _Key = value;
                OnPropertyChanged("Key");
            }
        }

        /// <summary>
        /// Every pieceLabelData child becomes one PieceLabel, kept in document order; three
        /// pieceLabelData siblings give a three-item list.
        /// </summary>
        [XmlElement("pieceLabelData")]
        public List<PieceLabel> PieceLabels
        {
            get { return _PieceLabels; }
            set
            {
                _PieceLabels = value;
                OnPropertyChanged("PieceLabels");
            }
        }

        /// <summary>
        /// consignmentLabelData children bind here in the same flattened way, separate from the
        /// piece labels above.
        /// </summary>
        [XmlElement("consignmentLabelData")]
        public List<ConsignmentLabel> ConsignmentLabels
        {
            get { return _ConsignmentLabels; }
            set
            {
                _ConsignmentLabels = value;
                OnPropertyChanged("ConsignmentLabels");
            }
        }
    }

    /// <summary>
    /// Holds only the key attribute of a fault element; XmlSerializer skips child elements and text
    /// it has no member for, so any other fault content is not kept.
    /// </summary>
    [Serializable]
    public class Fault : BaseModel
    {
        private string _Key;

        [XmlAttribute("key")]
        public string Key
        {
            get { return _Key; }
            set
            {
                _Key = value;
                OnPropertyChanged("Key");
            }
        }
    }

    /// <summary>
    /// Carries a subset of ConsignmentLabel's fields plus an Error text; its properties have no Xml
    /// attributes, so XmlSerializer would use the property names themselves as element names.
    /// </summary>
    public class ErrorLabel : BaseModel
    {
        private string _ConsignmentNumber;
        private string _Reference;
        /// <summary>
        /// Sender and Delivery reuse the ContactAddress type from the Request namespace, so
        /// response and request share one address shape.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ContactAddress _Sender;
        private PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ContactAddress _Delivery;
        /// <summary>
        /// Same id-plus-text shape as the product element on ConsignmentLabel.
        /// </summary>
        private ElementWithAttribute _Product;
        private string _Error;

        public string ConsignmentNumber
        {
            get { return _ConsignmentNumber; }
            set
            {
                _ConsignmentNumber = value;
                OnPropertyChanged("ConsignmentNumber");
            }
        }

        public string Reference
        {
            get { return _Reference; }
            set
            {
                _Reference = value;
                OnPropertyChanged("Reference");
            }
        }

        public PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ContactAddress Sender
        {
            get { return _Sender; }
            set
            {
                _Sender = value;
                OnPropertyChanged("Sender");
            }
        }

        public PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ContactAddress Delivery
        {
            get { return _Delivery; }
            set
            {
                _Delivery = value;
                OnPropertyChanged("Delivery");
            }
        }

        public ElementWithAttribute Product
        {
            get { return _Product; }
            set
            {
                _Product = value;
                OnPropertyChanged("Product");
            }
        }

        /// <summary>
        /// Free text; nothing here checks or formats it.
        /// </summary>
        public string Error
        {
            get { return _Error; }
            set
            {
                _Error = value;
                OnPropertyChanged("Error");
            }
        }
    }

    /// <summary>
    /// Full label data for one consignment, mapped element by element from consignmentLabelData;
    /// nearly every value is kept as a raw string or a LabelRenderSettings block.
    /// </summary>
    [Serializable]
    public class ConsignmentLabel : BaseModel
    {
        private string _ConsignmentNumber;
        private string _CustomerReference;
        private PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ContactAddress _Sender;
        private PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ContactAddress _Delivery;
        private ElementWithAttribute _Product;
        private List<ElementWithAttribute> _Options;
        private PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.Account _Account;
        /// <summary>
        /// Counts, dates and depot codes are stored as strings, so the serializer does no number or
        /// date parsing and any text the service sends is accepted as is.
        /// </summary>
        private string _TotalNumberofPieces;
        private string _CollectionDate;
        private LabelRenderSettings _MarketDisplay;
        private LabelRenderSettings _TransportDisplay;
        private LabelRenderSettings _FreeCirculationDisplay;
        private string _SortSplitText;
        private LabelRenderSettings _XrayDisplay;
        private Depot _OriginDepot;
        /// <summary>
        /// Holds the transit routing as one Depots object whose Routing array mixes several depot
        /// element kinds.
        /// </summary>
        private Depots _Depots;
        private DestinationDepot _DestinationDepot;
        private LabelRenderSettings _Microzone;
        private string _ClusterCode;
        private string _LegalComments;
        private LabelRenderSettings _CashAmount;
        private string _SpecialInstructions;
        private LabelRenderSettings _BulkShipment;
        private string _OriginDepotNumericCode;
        private string _DestinationDepotNumericCode;
        private Ralrinia _Ralrinia;
        
        [XmlElement("consignmentNumber")]
        public string ConsignmentNumber
        {
            get { return _ConsignmentNumber; }
            set
            {
                _ConsignmentNumber = value;
                OnPropertyChanged("ConsignmentNumber");
            }
        }

        [XmlElement("customerReference")]
        public string CustomerReference
        {
            get { return _CustomerReference; }
            set
            {
                _CustomerReference = value;
                OnPropertyChanged("CustomerReference");
            }
        }

        /// <summary>
        /// Bound from the sender element using the ContactAddress type from the Request namespace.
        /// </summary>
        [XmlElement("sender")]
        public PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ContactAddress Sender
        {
            get { return _Sender; }
            set
            {
                _Sender = value;
                OnPropertyChanged("Sender");
            }
        }

        [XmlElement("delivery")]
        public PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.ContactAddress Delivery
        {
            get { return _Delivery; }
            set
            {
                _Delivery = value;
                OnPropertyChanged("Delivery");
            }
        }

        [XmlElement("product")]
        public ElementWithAttribute Product
        {
            get { return _Product; }
            set
            {
                _Product = value;
                OnPropertyChanged("Product");
            }
        }

        /// <summary>
        /// Flattened list: each option child becomes one ElementWithAttribute carrying its id
        /// attribute and text.
        /// </summary>
        [XmlElement("option")]
        public List<ElementWithAttribute> Options
        {
            get { return _Options; }
            set
            {
                _Options = value;
                OnPropertyChanged("Options");
            }
        }

        /// <summary>
        /// Uses the Account class from the Request namespace, declared further down this document.
        /// </summary>
        [XmlElement("account")]
        public PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.Account Account
        {
            get { return _Account; }
            set
            {
                _Account = value;
                OnPropertyChanged("Account");
            }
        }

        /// <summary>
        /// The XML name spells totalNumberOfPieces with a capital O while the property uses a
        /// lowercase f; only the attribute's spelling matters for binding, so it must not be
        /// changed to match the property.
        /// </summary>
        [XmlElement("totalNumberOfPieces")]
        public string TotalNumberofPieces
        {
            get { return _TotalNumberofPieces; }
            set
            {
                _TotalNumberofPieces = value;
                OnPropertyChanged("TotalNumberofPieces");
            }
        }

        /// <summary>
        /// Kept as text, so whatever date format the document holds passes through unchanged.
        /// </summary>
        [XmlElement("collectionDate")]
        public string CollectionDate
        {
            get { return _CollectionDate; }
            set
            {
                _CollectionDate = value;
                OnPropertyChanged("CollectionDate");
            }
        }

        /// <summary>
        /// Each display element binds to a LabelRenderSettings, which captures its code and
        /// renderInstructions attributes plus the element text.
        /// </summary>
        [XmlElement("marketDisplay")]
        public LabelRenderSettings MarketDisplay
        {
            get { return _MarketDisplay; }
            set
            {
                _MarketDisplay = value;
                OnPropertyChanged("MarketDisplay");
            }
        }

        [XmlElement("transportDisplay")]
        public LabelRenderSettings TransportDisplay
        {
            get { return _TransportDisplay; }
            set
            {
                _TransportDisplay = value;
                OnPropertyChanged("TransportDisplay");
            }
        }

        [XmlElement("freeCirculationDisplay")]
        public LabelRenderSettings FreeCirculationDisplay
        {
            get { return _FreeCirculationDisplay; }
            set
            {
                _FreeCirculationDisplay = value;
                OnPropertyChanged("FreeCirculationDisplay");
            }
        }

        [XmlElement("sortSplitText")]
        public string SortSplitText
        {
            get { return _SortSplitText; }
            set
            {
                _SortSplitText = value;
                OnPropertyChanged("SortSplitText");
            }
        }

        [XmlElement("xrayDisplay")]
        public LabelRenderSettings XrayDisplay
        {
            get { return _XrayDisplay; }
            set
            {
                _XrayDisplay = value;
                OnPropertyChanged("XrayDisplay");
            }
        }

        [XmlElement("originDepot")]
        public Depot OriginDepot
        {
            get { return _OriginDepot; }
            set
            {
                _OriginDepot = value;
                OnPropertyChanged("OriginDepot");
            }
        }

        /// <summary>
        /// The XML element is named transitDepots even though the property and type are named
        /// Depots.
        /// </summary>
        [XmlElement("transitDepots")]
        public Depots Depots
        {
            get { return _Depots; }
            set
            {
                _Depots = value;
                OnPropertyChanged("Depots");
            }
        }

        /// <summary>
        /// Typed as DestinationDepot, so the depotCode inherited from Depot and the due-date fields
        /// are all read from the one destinationDepot element.
        /// </summary>
        [XmlElement("destinationDepot")]
        public DestinationDepot DestinationDepot
        {
            get { return _DestinationDepot; }
            set
            {
                _DestinationDepot = value;
                OnPropertyChanged("DestinationDepot");
            }
        }

        /// <summary>
        /// Microzone reuses the LabelRenderSettings shape, so its code and renderInstructions
        /// arrive as attributes and its value as text.
        /// </summary>
        [XmlElement("microzone")]
        public LabelRenderSettings Microzone
        {
            get { return _Microzone; }
            set
            {
                _Microzone = value;
                OnPropertyChanged("Microzone");
            }
        }

        [XmlElement("clusterCode")]
        public string ClusterCode
        {
            get { return _ClusterCode; }
            set
            {
                _ClusterCode = value;
                OnPropertyChanged("ClusterCode");
            }
        }

        [XmlElement("legalComments")]
        public string LegalComments
        {
            get { return _LegalComments; }
            set
            {
                _LegalComments = value;
                OnPropertyChanged("LegalComments");
            }
        }

        [XmlElement("cashAmount")]
        public LabelRenderSettings CashAmount
        {
            get { return _CashAmount; }
            set
            {
                _CashAmount = value;
                OnPropertyChanged("CashAmount");
            }
        }

        [XmlElement("specialInstructions")]
        public string SpecialInstructions
        {
            get { return _SpecialInstructions; }
            set
            {
                _SpecialInstructions = value;
                OnPropertyChanged("SpecialInstructions");
            }
        }

        [XmlElement("bulkShipment")]
        public LabelRenderSettings BulkShipment
        {
            get { return _BulkShipment; }
            set
            {
                _BulkShipment = value;
                OnPropertyChanged("BulkShipment");
            }
        }

        /// <summary>
        /// The numeric codes are stored as strings, so leading zeros in the text are preserved.
        /// </summary>
        [XmlElement("originDepotNumericCode")]
        public string OriginDepotNumericCode
        {
            get { return _OriginDepotNumericCode; }
            set
            {
                _OriginDepotNumericCode = value;
                OnPropertyChanged("OriginDepotNumericCode");
            }
        }

        [XmlElement("destinationDepotNumericCode")]
        public string DestinationDepotNumericCode
        {
            get { return _DestinationDepotNumericCode; }
            set
            {
                _DestinationDepotNumericCode = value;
                OnPropertyChanged("DestinationDepotNumericCode");
            }
        }

        /// <summary>
        /// Bound from the ralrinia element into the Ralrinia class declared below.
        /// </summary>
        [XmlElement("ralrinia")]
        public Ralrinia Ralrinia
        {
            get { return _Ralrinia; }
            set
            {
                _Ralrinia = value;
                OnPropertyChanged("Ralrinia");
            }
        }
    }

    /// <summary>
    /// Pairs an id attribute with the element's text; for product id="P1" with text Alpha, ID
    /// becomes P1 and Value becomes Alpha.
    /// </summary>
    [Serializable]
    public class ElementWithAttribute : BaseModel
    {
        private String _ID;
        private String _Value;

        [XmlAttribute("id")]
        public string ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// XmlText binds the element's inner text rather than a child element; an empty element
        /// leaves Value as an empty string or null depending on how the serializer reads it, so
        /// callers should not rely on either.
        /// </summary>
        [XmlText]
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }
    }

    /// <summary>
    /// Generic block used for many label fields: two attributes plus inner text, for example
    /// code="C" renderInstructions="R" with text V gives Code C, RenderInstructions R and Value V.
    /// </summary>
    [Serializable]
    public class LabelRenderSettings : BaseModel
    {
        private string _Code;
        private string _RenderInstructions;
        private string _Value;

        [XmlAttribute("code")]
        public string Code
        {
            get { return _Code; }
            set
            {
                _Code = value;
                OnPropertyChanged("Code");
            }
        }

        [XmlAttribute("renderInstructions")]
        public string RenderInstructions
        {
            get { return _RenderInstructions; }
            set
            {
                _RenderInstructions = value;
                OnPropertyChanged("RenderInstructions");
            }
        }

        /// <summary>
        /// Only one member of a class may carry XmlText, so the visible value of the element lives
        /// here and nowhere else.
        /// </summary>
        [XmlText]
        public string Value
        {
            get { return _Value; }
            set
            {
                _Value = value;
                OnPropertyChanged("Value");
            }
        }
    }

    /// <summary>
    /// Label data for one physical piece inside a consignment, read from each pieceLabelData
    /// element.
    /// </summary>
    [Serializable]
    public class PieceLabel : BaseModel
    {
        private string _PieceNumber;
        private LabelRenderSettings _WeightDisplay;
        private string _PieceReference;
        private Barcode _Barcode;
        private Barcode _TwoDBarcode;
        private string _PieceConsignmentNumber;

        [XmlElement("pieceNumber")]
        public string PieceNumber
        {
            get { return _PieceNumber; }
            set
            {
                _PieceNumber = value;
                OnPropertyChanged("PieceNumber");
            }
        }

        [XmlElement("weightDisplay")]
        public LabelRenderSettings WeightDisplay
        {
            get { return _WeightDisplay; }
            set
            {
                _WeightDisplay = value;
                OnPropertyChanged("WeightDisplay");
            }
        }

        [XmlElement("pieceReference")]
        public string PieceReference
        {
            get { return _PieceReference; }
            set
            {
                _PieceReference = value;
                OnPropertyChanged("PieceReference");
            }
        }

        /// <summary>
        /// Barcode and TwoDBarcode share the Barcode type and differ only by element name, barcode
        /// versus twoDBarcode.
        /// </summary>
        [XmlElement("barcode")]
        public Barcode Barcode
        {
            get { return _Barcode; }
            set
            {
                _Barcode = value;
                OnPropertyChanged("Barcode");
            }
        }

        [XmlElement("twoDBarcode")]
        public Barcode TwoDBarcode
        {
            get { return _TwoDBarcode; }
            set
            {
                _TwoDBarcode = value;
                OnPropertyChanged("TwoDBarcode");
            }
        }

        /// <summary>
        /// A piece carries its own consignment number string, separate from the ConsignmentLabel's
        /// ConsignmentNumber; nothing here checks that the two agree.
        /// </summary>
        [XmlElement("pieceConsignmentNumber")]
        public string PieceConsignmentNumber
        {
            get { return _PieceConsignmentNumber; }
            set
            {
                _PieceConsignmentNumber = value;
                OnPropertyChanged("PieceConsignmentNumber");
            }
        }
    }

    /// <summary>
    /// Base depot shape with just depotCode; SortDepot and DestinationDepot derive from it and
    /// inherit that element.
    /// </summary>
    [Serializable]
    public class Depot : BaseModel
    {
        private string _DepotCode;
        
        [XmlElement("depotCode")]
        public string DepotCode
        {
            get { return _DepotCode; }
            set
            {
                _DepotCode = value;
                OnPropertyChanged("DepotCode");
            }
        }
    }

    /// <summary>
    /// Keeps a mixed sequence of depot elements in order and records, item by item, which element
    /// name each entry came from.
    /// </summary>
    [Serializable]
    public class Depots : BaseModel
    {
        /// <summary>
        /// The two arrays are parallel: Routing[i] holds the object and SupportedDepotOptions[i]
        /// names which of its element kinds it was.
        /// </summary>
        private Object[] _Routing;
        private DepotOptions[] _SupportedDepotOptions;

        /// <summary>
        /// Three element names map to three types, and XmlChoiceIdentifier points the serializer at
        /// SupportedDepotOptions to record or look up each item's name. On reading, sortDepot,
        /// transitDepot, sortDepot yields those three objects in order with matching identifiers.
        /// On writing, the two arrays must have equal length and each identifier must match its
        /// object's element kind, or the serializer cannot write the array.
        /// </summary>
        [XmlElement("transitDepot", typeof(Depot))]
        [XmlElement("sortDepot", typeof(SortDepot))]
        [XmlElement("actionDepot", typeof(ActionDepot))]
        [XmlChoiceIdentifier("SupportedDepotOptions")]
        public Object[] Routing
        {
            get { return _Routing; }
            set
            {
                _Routing = value;
                OnPropertyChanged("Routing");
            }
        }

        /// <summary>
        /// XmlIgnore keeps this array out of the XML itself; its values come only through the
        /// choice mechanism on Routing, so the XmlElement attribute here does not produce an
        /// element.
        /// </summary>
        [XmlIgnore]
        [XmlElement("SupportedDepotOptions")]
        public DepotOptions[] SupportedDepotOptions
        {
            get { return _SupportedDepotOptions; }
            set
            {
                _SupportedDepotOptions = value;
                OnPropertyChanged("SupportedDepotOptions");
            }
        }
    }

    /// <summary>
    /// A transit stop that adds a sort cell display block and a location code to the inherited
    /// depotCode.
    /// </summary>
    [Serializable]
    public class SortDepot : Depot
    {
        private LabelRenderSettings _SortCellIndicator;
        private string _SortLocationCode;

        /// <summary>
        /// Same LabelRenderSettings shape as the display fields on ConsignmentLabel.
        /// </summary>
        [XmlElement("sortCellIndicator")]
        public LabelRenderSettings SortCellIndicator
        {
            get { return _SortCellIndicator; }
            set
            {
                _SortCellIndicator = value;
                OnPropertyChanged("SortCellIndicator");
            }
        }

        [XmlElement("sortLocationCode")]
        public string SortLocationCode
        {
            get { return _SortLocationCode; }
            set
            {
                _SortLocationCode = value;
                OnPropertyChanged("SortLocationCode");
            }
        }
    }

    /// <summary>
    /// Destination depot adds due-day and due-date text to the inherited depotCode.
    /// </summary>
    [Serializable]
    public class DestinationDepot : Depot
    {
        private string _DueDayOfMonth;
        private string _DueDate;

        /// <summary>
        /// Both due values are raw strings, so the day of month and the date are not parsed or
        /// checked against each other.
        /// </summary>
        [XmlElement("dueDayOfMonth")]
        public string DueDayOfMonth
        {
            get { return _DueDayOfMonth; }
            set
            {
                _DueDayOfMonth = value;
                OnPropertyChanged("DueDayOfMonth");
            }
        }

        [XmlElement("dueDate")]
        public string DueDate
        {
            get { return _DueDate; }
            set
            {
                _DueDate = value;
                OnPropertyChanged("DueDate");
            }
        }
    }

    /// <summary>
    /// Flat block of strings under the ralrinia element, plus two contacts and a dimensions object.
    /// </summary>
    [Serializable]
    public class Ralrinia : BaseModel
    {
        /// <summary>
        /// Plain string here, unlike PieceLabel, where the barcode element binds to the Barcode
        /// class.
        /// </summary>
        private String _Barcode;
        private String _ProductID;
        private String _ProductCode;
        private String _Division;
        private String _InvoiceTerms;
        private String _ArticleLine1;
        private String _ArticleLine2;
        /// <summary>
        /// Five fixed instruction slots, each its own element; a sixth instructionsLine element
        /// would have no member and would be skipped.
        /// </summary>
        private String _InstructionsLine1;
        private String _InstructionsLine2;
        private String _InstructionsLine3;
        private String _InstructionsLine4;
        private String _InstructionsLine5;
        private String _Insurance;
        private String _SaturdayDelivery;
        private String _Currency;
        private String _CustomsValue;
        private String _TotalWeight;
        private String _TotalVolume;
        private String _CustomerReference;
        /// <summary>
        /// Sender and delivery contacts share the RalriniaContact shape and differ only by element
        /// name.
        /// </summary>
        private RalriniaContact _SenderContact;
        private RalriniaContact _DeliveryContact;
        /// <summary>
        /// Reuses PieceMeasurement from the Request namespace for the dimensions element.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.PieceMeasurement _Dimensions;

        [XmlElement("barcode")]
        public String Barcode
        {
            get { return _Barcode; }
            set
            {
                _Barcode = value;
                OnPropertyChanged("Barcode");
            }
        }

        [XmlElement("productID")]
        public string ProductID
        {
            get { return _ProductID; }
            set
            {
                _ProductID = value;
                OnPropertyChanged("ProductID");
            }
        }

        [XmlElement("productCode")]
        public string ProductCode
        {
            get { return _ProductCode; }
            set
            {
                _ProductCode = value;
                OnPropertyChanged("ProductCode");
            }
        }

        [XmlElement("division")]
        public string Division
        {
            get { return _Division; }
            set
            {
                _Division = value;
                OnPropertyChanged("Division");
            }
        }

        [XmlElement("invoiceTerms")]
        public string InvoiceTerms
        {
            get { return _InvoiceTerms; }
            set
            {
                _InvoiceTerms = value;
                OnPropertyChanged("InvoiceTerms");
            }
        }

        [XmlElement("articleLine1")]
        public string ArticleLine1
        {
            get { return _ArticleLine1; }
            set
            {
                _ArticleLine1 = value;
                OnPropertyChanged("ArticleLine1");
            }
        }

        [XmlElement("articleLine2")]
        public string ArticleLine2
        {
            get { return _ArticleLine2; }
            set
            {
                _ArticleLine2 = value;
                OnPropertyChanged("ArticleLine2");
            }
        }

        [XmlElement("instructionsLine1")]
        public string InstructionsLine1
        {
            get { return _InstructionsLine1; }
            set
            {
                _InstructionsLine1 = value;
                OnPropertyChanged("InstructionsLine1");
            }
        }

        [XmlElement("instructionsLine2")]
        public string InstructionsLine2
        {
            get { return _InstructionsLine2; }
            set
            {
                _InstructionsLine2 = value;
                OnPropertyChanged("InstructionsLine2");
            }
        }

        [XmlElement("instructionsLine3")]
        public string InstructionsLine3
        {
            get { return _InstructionsLine3; }
            set
            {
                _InstructionsLine3 = value;
                OnPropertyChanged("InstructionsLine3");
            }
        }

        [XmlElement("instructionsLine4")]
        public string InstructionsLine4
        {
            get { return _InstructionsLine4; }
            set
            {
                _InstructionsLine4 = value;
                OnPropertyChanged("InstructionsLine4");
            }
        }

        [XmlElement("instructionsLine5")]
        public string InstructionsLine5
        {
            get { return _InstructionsLine5; }
            set
            {
                _InstructionsLine5 = value;
                OnPropertyChanged("InstructionsLine5");
            }
        }

        [XmlElement("insurance")]
        public string Insurance
        {
            get { return _Insurance; }
            set
            {
                _Insurance = value;
                OnPropertyChanged("Insurance");
            }
        }

        [XmlElement("saturdayDelivery")]
        public string SaturdayDelivery
        {
            get { return _SaturdayDelivery; }
            set
            {
                _SaturdayDelivery = value;
                OnPropertyChanged("SaturdayDelivery");
            }
        }

        [XmlElement("currency")]
        public string Currency
        {
            get { return _Currency; }
            set
            {
                _Currency = value;
                OnPropertyChanged("Currency");
            }
        }

        [XmlElement("customsValue")]
        public string CustomsValue
        {
            get { return _CustomsValue; }
            set
            {
                _CustomsValue = value;
                OnPropertyChanged("CustomsValue");
            }
        }

        [XmlElement("totalWeight")]
        public string TotalWeight
        {
            get { return _TotalWeight; }
            set
            {
                _TotalWeight = value;
                OnPropertyChanged("TotalWeight");
            }
        }

        [XmlElement("totalVolume")]
        public string TotalVolume
        {
            get { return _TotalVolume; }
            set
            {
                _TotalVolume = value;
                OnPropertyChanged("TotalVolume");
            }
        }

        [XmlElement("customerReference")]
        public string CustomerReference
        {
            get { return _CustomerReference; }
            set
            {
                _CustomerReference = value;
                OnPropertyChanged("CustomerReference");
            }
        }

        [XmlElement("senderContact")]
        public RalriniaContact SenderContact
        {
            get { return _SenderContact; }
            set
            {
                _SenderContact = value;
                OnPropertyChanged("SenderContact");
            }
        }

        [XmlElement("deliveryContact")]
        public RalriniaContact DeliveryContact
        {
            get { return _DeliveryContact; }
            set
            {
                _DeliveryContact = value;
                OnPropertyChanged("DeliveryContact");
            }
        }

        [XmlElement("dimensions")]
        public PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request.PieceMeasurement Dimensions
        {
            get { return _Dimensions; }
            set
            {
                _Dimensions = value;
                OnPropertyChanged("Dimensions");
            }
        }
    }

    /// <summary>
    /// Name, phone and tax id strings for a contact inside the ralrinia block.
    /// </summary>
    [Serializable]
    public class RalriniaContact : BaseModel
    {
        private String _Name;
        private String _PhoneNumber;
        private String _TaxID;

        [XmlElement("name")]
        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// The XML element is telephoneNumber while the property is PhoneNumber; the attribute
        /// controls binding.
        /// </summary>
        [XmlElement("telephoneNumber")]
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set
            {
                _PhoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }

        [XmlElement("taxID")]
        public string TaxID
        {
            get { return _TaxID; }
            set
            {
                _TaxID = value;
                OnPropertyChanged("TaxID");
            }
        }
    }
}

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request
{
    /// <summary>
    /// Account details in the Request namespace, also used by ConsignmentLabel in the response.
    /// </summary>
    [Serializable]
    public class Account : BaseModel
    {
        private string _AccountNumber;
        private string _AccountCountryCode; 

        [XmlElement("accountNumber")]
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        /// <summary>
        /// Bound from accountCountry, not from an element named after the property; the value is
        /// stored as given with no length or format check.
        /// </summary>
        [XmlElement("accountCountry")]
        public string AccountCountryCode
        {
            get { return _AccountCountryCode; }
            set
            {
                _AccountCountryCode = value;
                OnPropertyChanged("AccountCountryCode");
            }
        }
    }
}
