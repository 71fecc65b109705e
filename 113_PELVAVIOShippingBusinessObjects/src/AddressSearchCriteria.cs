/*
 * Holds one address search condition as public fields: which field to match, the value text and
 * the qualifier. The parameterless constructor defaults to an Equal match on AddressID with an
 * empty value, and the other constructor stores its arguments unchanged, null included.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class AddressSearchCriteria
    {
        public AddressSearchType searchField;
        public string value;
        public SearchQualifier searchType;

        public AddressSearchCriteria()
        {
            this.searchType = SearchQualifier.Equal;
            this.value = "";
            this.searchField = AddressSearchType.AddressID;
        }

        public AddressSearchCriteria(AddressSearchType fld, SearchQualifier type, String val1)
        {
            this.searchType = type;
            this.value = val1;
            this.searchField = fld;
        }
    }
}
