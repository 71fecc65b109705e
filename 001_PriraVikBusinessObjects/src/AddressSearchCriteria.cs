/*
 * Describes one address search as a field, a qualifier and a text value; the parameterless form
 * defaults to an Equals match on ID with an empty value.
 */
namespace PriraVik.BusinessObjects {
    public class AddressSearchCriteria
    {
        public AddressSearchType searchField;
        public string value;
        public SearchQualifier searchType;



        public AddressSearchCriteria()
        {
            searchType = SearchQualifier.Equals;
            value = "";
            searchField =  AddressSearchType.ID;
        }

        public AddressSearchCriteria(AddressSearchType fld, SearchQualifier type, string val1)
        {
            searchType = type;
            value = val1;
            searchField = fld;
        }
    }




   
}
