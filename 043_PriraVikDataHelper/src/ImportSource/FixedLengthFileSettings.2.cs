/*
 * Describes fixed-width layouts: an ordered list of fields, each with a width and a name, plus a
 * flag for a header row.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.DataHelper.ImportSource
{
    /// <summary>
    /// Each field gets a read-only ID at construction, made from a fixed prefix and
    /// UniqueID.UniqueIDValue.
    /// </summary>
    [Serializable()]
    public class FixedLengthField
    {
        private string _ID;
        public int FieldLength { get; set; }
        public string FieldName { get; set; }
        public string ID
        {
            get { return _ID; }
        }
        public FixedLengthField()
        {
            FieldLength = 0;
            FieldName = "";
            _ID = "FixedLengthField" + UniqueID.UniqueIDValue;
        }
        /// <summary>
        /// Used for display, giving for example "Field Length: 10   Name: Zip".
        /// </summary>
        public override string ToString()
        {
            return "Field Length: " + FieldLength.ToString() + "   Name: " + FieldName;
        }
    }

    [Serializable()]
    public class FixedLengthFileSettings : IFileSettings
    {

        private bool _colunnHeaders;

        private List<FixedLengthField> _fields;

        public List<FixedLengthField> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }

        public bool ColumnHeaders
        {
            get { return _colunnHeaders; }
            set { _colunnHeaders = value; }
        }

        /// <summary>
        /// Starts with no header row and an empty field list; the list is never null unless Fields
        /// is set to null.
        /// </summary>
        public FixedLengthFileSettings()
        {
            this._colunnHeaders = false;
            this._fields = new List<FixedLengthField>();
        }
    }
}
