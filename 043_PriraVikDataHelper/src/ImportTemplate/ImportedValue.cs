using System;

namespace PriraVik.DataHelper.ImportTemplate
{
    /// <summary>
    /// Used in mapping to another object (like an combo box)
    /// </summary>
    [Serializable]
    public class ImportedValue
    {
        public string Key { get; set; }
        public string Value { get; set; }


        public ImportedValue()
        {
            // Key and value start empty, not null.
            Key = "";
            Value = "";
        }


    }
}
