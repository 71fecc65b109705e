/*
 * Holds one template search condition with a field, a qualifier and up to two values; the
 * parameterless constructor matches Name by Equal with both values empty.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects
{
    public class TemplateSearchCriteria
    {
        public TemplateFieldSearchNames searchField;
        public string value1;
        public string value2;
        public SearchQualifier searchType;

        public TemplateSearchCriteria()
        {
            this.searchType = SearchQualifier.Equal;
            this.value1 = "";
            this.value2 = "";
            this.searchField = TemplateFieldSearchNames.Name;
        }

        /// <summary>
        /// value2 defaults to null here, unlike the empty string the parameterless constructor
        /// sets.
        /// </summary>
        public TemplateSearchCriteria(TemplateFieldSearchNames fld, SearchQualifier type, String val1, String val2 = null)
        {
            this.searchType = type;
            this.value1 = val1;
            this.value2 = val2;
            this.searchField = fld;
        }
    }
}
