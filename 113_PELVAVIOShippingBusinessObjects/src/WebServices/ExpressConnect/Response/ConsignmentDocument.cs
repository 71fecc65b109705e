/*
 * Maps one consignment from an ExpressConnect response onto properties through XmlSerializer. It
 * reads two attributes on the element itself, then child elements for the header, parties, totals,
 * service, routing, barcode, options, packages, COD and instructions. Almost every value stays a
 * string, so nothing here parses or validates. A missing element leaves its property null, and an
 * empty one gives an empty string. Each setter stores the value and then calls OnPropertyChanged
 * with a hard-coded copy of the property name, so renaming a property means changing that string
 * too.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
    [System.Serializable]
    public class ConsignmentDocument : ConsignmentBase
    {
        #region Member Variables
        /// <summary>
        /// OriginCountry and MarketType come from attributes of the consignment element, not from
        /// child elements.
        /// </summary>
        private string _OriginCountry;
        private string _MarketType;
        /// <summary>
        /// Nested HEADER block holding the shipment date, sender, collection contact and
        /// carriage-forward value; see Header.
        /// </summary>
        private Header _Header;
        /// <summary>
        /// RECEIVER and DELIVERY are deserialized independently, so one can be filled while the
        /// other stays null.
        /// </summary>
        private Contact _Receiver;
        private Contact _Delivery;
        private string _CustomerRef;
        private string _ConsignmentType;
        /// <summary>
        /// The name says kilograms, but the unit travels in the units attribute of TOTALWEIGHT and
        /// nothing converts it, so read Units before assuming kg.
        /// </summary>
        private UnitsElement _TotalWeightInKg;
        /// <summary>
        /// The same applies to TOTALVOLUME: the name says cubic metres, but the units attribute
        /// decides and the text is not converted.
        /// </summary>
        private UnitsElement _TotalVolumeInCubicMeters;
        /// <summary>
        /// Indicator and description are separate elements, and nothing checks that they agree.
        /// </summary>
        private string _PaymentIndicator;
        private string _PaymentIndicatorDescription;
        private string _DangerousGoodsDescription;
        /// <summary>
        /// Held as text like the other totals. Callers that need a number must parse it and handle
        /// an empty or missing value themselves.
        /// </summary>
        private string _TotalItems;
        /// <summary>
        /// Goods value and insurance value each have their own currency field, so the two amounts
        /// can carry different currencies. Neither amount is parsed.
        /// </summary>
        private string _Currency;
        private string _GoodsValue;
        private string _InsuranceValue;
        private string _InsuranceCurrency;
        private string _Service;
        private string _Division;
        private string _ProductCode;
        /// <summary>
        /// Format and content of a PDF417 barcode are both kept exactly as received; nothing here
        /// decodes or renders them.
        /// </summary>
        private string _PDF417Format;
        private string _PDF417Barcode;
        private string _ServiceDescription;
        /// <summary>
        /// Each depot appears twice, as a numeric code and as an alphabetic code, in four
        /// independent fields. Nothing checks that the pairs match.
        /// </summary>
        private string _OriginDepotNumericCode;
        private string _DestinationDepotNumericCode;
        private string _OriginDepotAlphaCode;
        private string _DestinationDepotAlphaCode;
        private string _StatCode;
        private string _GoodsDescription1;
        private string _DeliveryInstructions;
        private string _DangerousGoods;
        /// <summary>
        /// Five fixed option slots map to OPTION1 through OPTION5. XmlSerializer skips unknown
        /// elements by default, so a sixth option would be dropped silently.
        /// </summary>
        private string _Option1;
        private string _Option2;
        private string _Option3;
        private string _Option4;
        private string _Option5;
        /// <summary>
        /// Because XmlElement sits on a list, each PACKAGE child becomes one entry in document
        /// order with no wrapping element. For example, three PACKAGE elements give a list with
        /// Count 3.
        /// </summary>
        private List<Package> _Packages;
        /// <summary>
        /// CODType, CODAmount and CODCurrency are three unrelated strings; the amount is not
        /// parsed.
        /// </summary>
        private string _CODType;
        private string _CODAmount;
        private string _CODCurrency;
        /// <summary>
        /// The four instruction lines are stored separately and nothing joins them. A caller that
        /// wants the whole text concatenates them and skips nulls.
        /// </summary>
        private string _SpecialInstructionsLine1;
        private string _SpecialInstructionsLine2;
        private string _SpecialInstructionsLine3;
        private string _SpecialInstructionsLine4;
        #endregion

        #region Constructors
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the object before it
        /// fills the properties.
        /// </summary>
        public ConsignmentDocument()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The XmlAttribute name, not the property name, must match the response; the same holds
        /// for every XmlElement string below.
        /// </summary>
        [XmlAttribute("originCountry")]
        public string OriginCountry { get { return _OriginCountry; } set { _OriginCountry = value; OnPropertyChanged("OriginCountry"); } }

        [XmlAttribute("marketType")]
        public string MarketType { get { return _MarketType; } set { _MarketType = value; OnPropertyChanged("MarketType"); } }

        [XmlElement("HEADER")]
        public Header Header { get { return _Header; } set { _Header = value; OnPropertyChanged("Header"); } }

        [XmlElement("RECEIVER")]
        public Contact Receiver { get { return _Receiver; } set { _Receiver = value; OnPropertyChanged("Receiver"); } }

        [XmlElement("DELIVERY")]
        public Contact Delivery { get { return _Delivery; } set { _Delivery = value; OnPropertyChanged("Delivery"); } }

        [XmlElement("CUSTOMERREF")]
        public string CustomerRef { get { return _CustomerRef; } set { _CustomerRef = value; OnPropertyChanged("CustomerRef"); } }

        [XmlElement("CONSIGNMENTTYPE")]
        public string ConsignmentType { get { return _ConsignmentType; } set { _ConsignmentType = value; OnPropertyChanged("ConsignmentType"); } }

        /// <summary>
        /// Property and element names differ here (TotalWeightInKg against TOTALWEIGHT), so a
        /// search for the XML name finds only the attribute.
        /// </summary>
        [XmlElement("TOTALWEIGHT")]
        public UnitsElement TotalWeightInKg { get { return _TotalWeightInKg; } set { _TotalWeightInKg = value; OnPropertyChanged("TotalWeightInKg"); } }

        [XmlElement("TOTALVOLUME")]
        public UnitsElement TotalVolumeInCubicMeters { get { return _TotalVolumeInCubicMeters; } set { _TotalVolumeInCubicMeters = value; OnPropertyChanged("TotalVolumeInCubicMeters"); } }

        [XmlElement("PAYMENTIND")]
        public string PaymentIndicator { get { return _PaymentIndicator; } set { _PaymentIndicator = value; OnPropertyChanged("PaymentIndicator"); } }

        [XmlElement("PAYMENTINDDESC")]
        public string PaymentIndicatorDescription { get { return _PaymentIndicatorDescription; } set { _PaymentIndicatorDescription = value; OnPropertyChanged("PaymentIndicatorDescription"); } }

        [XmlElement("DANGEROUSGOODSDESC")]
        public string DangerousGoodsDescription { get { return _DangerousGoodsDescription; } set { _DangerousGoodsDescription = value; OnPropertyChanged("DangerousGoodsDescription"); } }

        [XmlElement("TOTALITEMS")]
        public string TotalItems { get { return _TotalItems; } set { _TotalItems = value; OnPropertyChanged("TotalItems"); } }

        [XmlElement("CURRENCY")]
        public string Currency { get { return _Currency; } set { _Currency = value; OnPropertyChanged("Currency"); } }

        [XmlElement("GOODSVALUE")]
        public string GoodsValue { get { return _GoodsValue; } set { _GoodsValue = value; OnPropertyChanged("GoodsValue"); } }

        [XmlElement("INSURANCEVALUE")]
        public string InsuranceValue { get { return _InsuranceValue; } set { _InsuranceValue = value; OnPropertyChanged("InsuranceValue"); } }

        [XmlElement("INSURANCECURRENCY")]
        public string InsuranceCurrency { get { return _InsuranceCurrency; } set { _InsuranceCurrency = value; OnPropertyChanged("InsuranceCurrency"); } }

        [XmlElement("SERVICE")]
        public string Service { get { return _Service; } set { _Service = value; OnPropertyChanged("Service"); } }

        [XmlElement("DIVISION")]
        public string Division { get { return _Division; } set { _Division = value; OnPropertyChanged("Division"); } }

        [XmlElement("PRODUCTCODE")]
        public string ProductCode { get { return _ProductCode; } set { _ProductCode = value; OnPropertyChanged("ProductCode"); } }

        [XmlElement("PDF417FORMAT")]
        public string PDF417Format { get { return _PDF417Format; } set { _PDF417Format = value; OnPropertyChanged("PDF417Format"); } }

        [XmlElement("PDF417BARCODE")]
        public string PDF417Barcode { get { return _PDF417Barcode; } set { _PDF417Barcode = value; OnPropertyChanged("PDF417Barcode"); } }

        [XmlElement("SERVICEDESCRIPTION")]
        public string ServiceDescription { get { return _ServiceDescription; } set { _ServiceDescription = value; OnPropertyChanged("ServiceDescription"); } }

        [XmlElement("ORIGINDEPOTNUMERICCODE")]
        public string OriginDepotNumericCode { get { return _OriginDepotNumericCode; } set { _OriginDepotNumericCode = value; OnPropertyChanged("OriginDepotNumericCode"); } }

        [XmlElement("DESTINATIONDEPOTNUMERICCODE")]
        public string DestinationDepotNumericCode { get { return _DestinationDepotNumericCode; } set { _DestinationDepotNumericCode = value; OnPropertyChanged("DestinationDepotNumericCode"); } }

        [XmlElement("ORIGINDEPOTALPHACODE")]
        public string OriginDepotAlphaCode { get { return _OriginDepotAlphaCode; } set { _OriginDepotAlphaCode = value; OnPropertyChanged("OriginDepotAlphaCode"); } }

        [XmlElement("DESTINATIONDEPOTALPHACODE")]
        public string DestinationDepotAlphaCode { get { return _DestinationDepotAlphaCode; } set { _DestinationDepotAlphaCode = value; OnPropertyChanged("DestinationDepotAlphaCode"); } }

        [XmlElement("STATCODE")]
        public string StatCode { get { return _StatCode; } set { _StatCode = value; OnPropertyChanged("StatCode"); } }

        [XmlElement("GOODSDESC1")]
        public string GoodsDescription1 { get { return _GoodsDescription1; } set { _GoodsDescription1 = value; OnPropertyChanged("GoodsDescription1"); } }

        [XmlElement("DELIVERYINST")]
        public string DeliveryInstructions { get { return _DeliveryInstructions; } set { _DeliveryInstructions = value; OnPropertyChanged("DeliveryInstructions"); } }

        [XmlElement("DANGEROUSGOODS")]
        public string DangerousGoods { get { return _DangerousGoods; } set { _DangerousGoods = value; OnPropertyChanged("DangerousGoods"); } }

        [XmlElement("OPTION1")]
        public string Option1 { get { return _Option1; } set { _Option1 = value; OnPropertyChanged("Option1"); } }

        [XmlElement("OPTION2")]
        public string Option2 { get { return _Option2; } set { _Option2 = value; OnPropertyChanged("Option2"); } }

        [XmlElement("OPTION3")]
        public string Option3 { get { return _Option3; } set { _Option3 = value; OnPropertyChanged("Option3"); } }

        [XmlElement("OPTION4")]
        public string Option4 { get { return _Option4; } set { _Option4 = value; OnPropertyChanged("Option4"); } }

        [XmlElement("OPTION5")]
        public string Option5 { get { return _Option5; } set { _Option5 = value; OnPropertyChanged("Option5"); } }

        /// <summary>
        /// Assigning a new list raises a change notification, but Add or Remove on the existing
        /// list does not pass through this setter.
        /// </summary>
        [XmlElement("PACKAGE")]
        public List<Package> Packages { get { return _Packages; } set { _Packages = value; OnPropertyChanged("Packages"); } }

        [XmlElement("CODTYPE")]
        public string CODType { get { return _CODType; } set { _CODType = value; OnPropertyChanged("CODType"); } }

        [XmlElement("CODAMOUNT")]
        public string CODAmount { get { return _CODAmount; } set { _CODAmount = value; OnPropertyChanged("CODAmount"); } }

        [XmlElement("CODCURRENCY")]
        public string CODCurrency { get { return _CODCurrency; } set { _CODCurrency = value; OnPropertyChanged("CODCurrency"); } }

        /// <summary>
        /// A line that is absent stays null rather than empty, so joining code must check each one.
        /// </summary>
        [XmlElement("SPECIALINSTRUCTIONSLINE1")]
        public string SpecialInstructionsLine1 { get { return _SpecialInstructionsLine1; } set { _SpecialInstructionsLine1 = value; OnPropertyChanged("SpecialInstructionsLine1"); } }

        [XmlElement("SPECIALINSTRUCTIONSLINE2")]
        public string SpecialInstructionsLine2 { get { return _SpecialInstructionsLine2; } set { _SpecialInstructionsLine2 = value; OnPropertyChanged("SpecialInstructionsLine2"); } }

        [XmlElement("SPECIALINSTRUCTIONSLINE3")]
        public string SpecialInstructionsLine3 { get { return _SpecialInstructionsLine3; } set { _SpecialInstructionsLine3 = value; OnPropertyChanged("SpecialInstructionsLine3"); } }

        [XmlElement("SPECIALINSTRUCTIONSLINE4")]
        public string SpecialInstructionsLine4 { get { return _SpecialInstructionsLine4; } set { _SpecialInstructionsLine4 = value; OnPropertyChanged("SpecialInstructionsLine4"); } }

        #endregion
    }
}
