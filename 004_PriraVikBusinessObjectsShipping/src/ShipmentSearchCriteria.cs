using System;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// One condition of a shipment search: the field, how it is compared, and the value (value2
    /// is the upper bound of a range).
    /// </summary>
    [Serializable]
    public class ShipmentSearchCriteria
    {
        public SearchType searchField;
        public SearchQualifier searchType;
        public object value1;
        public object value2;

        public ShipmentSearchCriteria()
        {
            searchField = SearchType.TrackingNumber;
            searchType = SearchQualifier.Equals;
            value1 = "";
            value2 = "";
        }

        public ShipmentSearchCriteria(SearchType field, SearchQualifier qualifier, object val1, object val2 = null)
        {
            searchField = field;
            searchType = qualifier;
            value1 = val1;
            value2 = val2;
        }
    }
}
