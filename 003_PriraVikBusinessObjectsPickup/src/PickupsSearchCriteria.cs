namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// One filter of a stored pickups search: the field, how it compares, and the value (value2
    /// closes a date range).
    /// </summary>
    public class PickupsSearchCriteria
    {
        public SearchType searchField;
        public SearchQualifier searchType;
        public object value1;
        public object value2;

        public PickupsSearchCriteria(SearchType field, SearchQualifier qualifier, object value1, object value2 = null)
        {
            this.searchField = field;
            this.searchType = qualifier;
            this.value1 = value1;
            this.value2 = value2;
        }
    }
}
