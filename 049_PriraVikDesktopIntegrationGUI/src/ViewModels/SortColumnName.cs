/*
 * Holds one entry of the sort column picker: the DataTable column name plus the mapping
 * destinations that read it, with a display text and equality on both strings.
 */
using System;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class SortColumnName
    {
        public string DataSetColumnName { get; set; }
        public string MappingName { get; set; }
        public SortColumnName()
        {
            DataSetColumnName = "";
            MappingName = "";
        }
        /// <summary>
        /// Shows the column name with the mapping names in brackets when there are any, e.g. "Qty
        /// (Order Quantity)"; with both names empty it shows "Select Column".
        /// </summary>
        public string Display
        {
            get
            {
                if (string.IsNullOrEmpty(DataSetColumnName) && string.IsNullOrEmpty(MappingName))
                    return "Select Column";

                return DataSetColumnName + (string.IsNullOrEmpty(MappingName)?"":" (" + MappingName + ")");
            }
        }
        public override string ToString()
        {
            return Display;
        }
        /// <summary>
        /// Equal when both names match; otherwise falls back to the base comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as SortColumnName;
            if (other != null && this.DataSetColumnName == other.DataSetColumnName && this.MappingName == other.MappingName)
                return true;

            return base.Equals(obj);
        }
    }
}
