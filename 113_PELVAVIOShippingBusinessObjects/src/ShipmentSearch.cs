/*
 * Two small data holders for listing shipments. ShipmentSearchCriteria pairs a field and a
 * qualifier with up to two values. ShipmentDeleteInformation extends the grid row type
 * ShipmentWriteBackInformation.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// Shipment Search Criteria
    /// </summary>
    public class ShipmentSearchCriteria
    {
        public SearchType searchField;
        public object value1;
        public object value2;
        public SearchQualifier searchType;
        /// <summary>
        /// The default criterion is an equality test on ConsignmentNumber, with both values empty.
        /// </summary>
        public ShipmentSearchCriteria()
        {
            searchType = SearchQualifier.Equal;
            value1 = "";
            value2 = "";
            searchField = SearchType.ConsignmentNumber;
        }
        /// <summary>
        /// When val2 is omitted, value2 is null here rather than the empty string the default
        /// constructor uses.
        /// </summary>
        public ShipmentSearchCriteria(SearchType fld, SearchQualifier type, object val1, object val2 = null)
        {
            searchType = type;
            value1 = val1;
            value2 = val2;
            searchField = fld;
        }
    }

    /// <summary>
    /// Its private CanShip, CanPrint, CanDelete and Shipment properties share names with public
    /// members of the base class. Code outside this class still reads and writes the base class
    /// members.
    /// </summary>
    public class ShipmentDeleteInformation : ShipmentWriteBackInformation
    { 
        /// <summary>
        /// Tells the UI if it is possible to ship, print or delete each particular shipment
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        private bool CanShip { get; set; }

        [DescriptionAttribute("NOTIMPORTABLE")]
        private bool CanPrint { get; set; }

        [DescriptionAttribute("NOTIMPORTABLE")]
        private bool CanDelete { get; set; }

        [DescriptionAttribute("NOTIMPORTABLE")]
        private Shipment Shipment { get; set; }

    }
}
