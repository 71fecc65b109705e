/*
 * One part of a concatenation, either literal text or a column reference that carries its own
 * manipulations. Each item gets a fresh GUID string as its ID.
 */
using System;

namespace PriraVik.DataHelper.Translation
{
    [Serializable]
    public class ConcatenationItem
    {
        public ConcatendatedItemType ItemType { get; set; }

        public string TextValue { get; set; }

        public DataColumn ColumnValue { get; set; }

        public string ID { get; set; }

        /// <summary>
        /// For a string item this returns TextValue. For a column item it returns the source column
        /// name, with the column's manipulation text in parentheses when that text is not empty, so
        /// column Amount with text X gives Amount(X). Any exception while building the name, such
        /// as one from a null ColumnValue, yields an empty string.
        /// </summary>
        public string Name
        {
            get
            {
                if (ItemType == ConcatendatedItemType.String)
                {
                    return TextValue;
                }
                try
                {
                    string name = "";
                    name = ColumnValue.SourceColumnName;
                    string translation = ColumnValue.Manipulations.ValToString;
                    if (translation.Length > 0)
                    {
                        name = name + "(" + translation + ")";
                    }
                    return name;
                }
                catch (Exception) { }
                return "";
            }
        }

        public ConcatenationItem()
        {
            ItemType = ConcatendatedItemType.String;
            TextValue = "";
            ColumnValue = new DataColumn();
            ID = Guid.NewGuid().ToString();
        }
    }
}
