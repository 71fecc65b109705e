/*
 * Describes one bindable wizard field by its path, label, data type name and editor kind. New
 * instances default to System.String and "textbox".
 */
using System;

namespace PriraVik.Integration.Business
{
    [Serializable]
    public class IntegrationWizardField
    {
        public string FieldName { get; set; } //Bound Field Name, e.g. Order.Customer.CompanyName
        public string Description { get; set; }
        public string FieldDataType { get; set; }
        public string FieldType { get; set; } //textbox, combobox, checkbox
        public IntegrationWizardField()
        {
            FieldName = "";
            Description = "";
            FieldDataType = typeof(string).FullName;
            FieldType = "textbox";
        }
    }

}
