using System.Xml.Serialization;

namespace PELVAVIO.Print.Models.Belrono
{
    // The routing (Belrono) label response as the label builder reads it: the labelResponse XML that
    // the shipping provider hands over in the print item (113's ExpressLabelResponse serialized),
    // with the element names as properties, in the form a schema tool gives them.

    [XmlRoot("labelResponse", Namespace = "", IsNullable = false)]
    public class labelResponse
    {
        [XmlElement("consignment")]
        public labelResponseConsignment[] consignment { get; set; }
    }

    public class labelResponseConsignment
    {
        [XmlAttribute]
        public string key { get; set; }

        [XmlElement("pieceLabelData")]
        public labelResponseConsignmentPieceLabelData[] pieceLabelData { get; set; }

        public labelResponseConsignmentConsignmentLabelData consignmentLabelData { get; set; }
    }

    public class labelResponseConsignmentPieceLabelData
    {
        public string pieceNumber { get; set; }

        public labelResponseRenderedText weightDisplay { get; set; }

        public string pieceReference { get; set; }

        public labelResponseBarcode barcode { get; set; }

        public labelResponseBarcode twoDBarcode { get; set; }

        public string pieceConsignmentNumber { get; set; }
    }

    public class labelResponseConsignmentConsignmentLabelData
    {
        public string consignmentNumber { get; set; }

        public string customerReference { get; set; }

        public labelResponseAddress sender { get; set; }

        public labelResponseAddress delivery { get; set; }

        public labelResponseCodedText product { get; set; }

        [XmlElement("option")]
        public labelResponseCodedText[] option { get; set; }

        public labelResponseAccount account { get; set; }

        public string totalNumberOfPieces { get; set; }

        public System.DateTime collectionDate { get; set; }

        public labelResponseRenderedText marketDisplay { get; set; }

        public labelResponseRenderedText transportDisplay { get; set; }

        public labelResponseRenderedText freeCirculationDisplay { get; set; }

        public string sortSplitText { get; set; }

        public labelResponseRenderedText xrayDisplay { get; set; }

        public labelResponseConsignmentConsignmentLabelDataOriginDepot originDepot { get; set; }

        public labelResponseConsignmentConsignmentLabelDataTransitDepots transitDepots { get; set; }

        public labelResponseConsignmentConsignmentLabelDataDestinationDepot destinationDepot { get; set; }

        public labelResponseRenderedText microzone { get; set; }

        public string clusterCode { get; set; }

        public string legalComments { get; set; }

        public labelResponseRenderedText cashAmount { get; set; }

        public string specialInstructions { get; set; }

        public labelResponseRenderedText bulkShipment { get; set; }

        public string originDepotNumericCode { get; set; }

        public string destinationDepotNumericCode { get; set; }
    }

    /// <summary>
    /// A sender or delivery address: name, up to three address lines, town, province, postcode and
    /// country.
    /// </summary>
    public class labelResponseAddress
    {
        public string name { get; set; }

        public string addressLine1 { get; set; }

        public string addressLine2 { get; set; }

        public string addressLine3 { get; set; }

        public string town { get; set; }

        public string province { get; set; }

        public string postcode { get; set; }

        public string country { get; set; }

        /// <summary>
        /// The address lines in order, for the label builder's addressLine[n].
        /// </summary>
        [XmlIgnore]
        public string[] addressLine
        {
            get { return new[] { addressLine1, addressLine2, addressLine3 }; }
        }
    }

    public class labelResponseAccount
    {
        public string accountNumber { get; set; }

        public string accountCountry { get; set; }
    }

    /// <summary>
    /// A value with its code in the id attribute (product, option).
    /// </summary>
    public class labelResponseCodedText
    {
        [XmlAttribute]
        public string id { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    /// <summary>
    /// Text the label shows, with the carrier's render instructions (yes/no/highlighted) and code.
    /// </summary>
    public class labelResponseRenderedText
    {
        [XmlAttribute]
        public string code { get; set; }

        [XmlAttribute]
        public string renderInstructions { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    public class labelResponseBarcode
    {
        [XmlAttribute]
        public string symbology { get; set; }

        [XmlText]
        public string Value { get; set; }
    }

    public class labelResponseConsignmentConsignmentLabelDataOriginDepot
    {
        public string depotCode { get; set; }
    }

    public class labelResponseConsignmentConsignmentLabelDataDestinationDepot
    {
        public string depotCode { get; set; }

        public string dueDayOfMonth { get; set; }

        public string dueDate { get; set; }
    }

    /// <summary>
    /// The depots a consignment passes through, in route order: transit, sort and action depots.
    /// </summary>
    public class labelResponseConsignmentConsignmentLabelDataTransitDepots
    {
        [XmlElement("transitDepot", typeof(labelResponseConsignmentConsignmentLabelDataTransitDepotsTransitDepot))]
        [XmlElement("sortDepot", typeof(labelResponseConsignmentConsignmentLabelDataTransitDepotsSortDepot))]
        [XmlElement("actionDepot", typeof(labelResponseConsignmentConsignmentLabelDataTransitDepotsActionDepot))]
        public object[] Items { get; set; }
    }

    public class labelResponseConsignmentConsignmentLabelDataTransitDepotsTransitDepot
    {
        public string depotCode { get; set; }
    }

    public class labelResponseConsignmentConsignmentLabelDataTransitDepotsSortDepot
    {
        public string depotCode { get; set; }

        public labelResponseRenderedText sortCellIndicator { get; set; }

        public string sortLocationCode { get; set; }
    }

    public class labelResponseConsignmentConsignmentLabelDataTransitDepotsActionDepot
    {
        public string depotCode { get; set; }

        public string actionDayOfWeek { get; set; }

        public string actionDate { get; set; }
    }
}
