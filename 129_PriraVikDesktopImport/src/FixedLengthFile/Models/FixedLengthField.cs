/*
 * Describes one column of a fixed-length record: its width in characters, its name and an optional
 * filter value, plus a read-only ID fixed at construction. CloneObject copies the width, name and
 * filter, and the copy gets its own new ID from its constructor.
 */
using System;

namespace PriraVik.Desktop.Import.FixedLengthFile.Models
{
    [Serializable()]
    public class FixedLengthField 
    {
        #region Instance Variables

        private string _ID;
        private string _FilterValue;

        #endregion

        #region Methods

        public FixedLengthField CloneObject()
        {
            FixedLengthField field = new FixedLengthField();

            field.FieldLength = FieldLength;
            field.FieldName = FieldName;
            field.FilterValue = FilterValue;

            return field;
        }
        #endregion


        #region Properties

        public int FieldLength
        {
            get;
            set;

        }

        public string FieldName
        {
            get;
            set;

        }

        public string ID
        {
            get
            {
                return _ID;
            }
        }

        /// <summary>
        /// An empty value means the field does not filter rows; FixedLengthFileSettings keeps only
        /// fields with a non-empty value as filters.
        /// </summary>
        public string FilterValue
        {
            get
            {
                return _FilterValue;
            }
            set
            {
                _FilterValue = value;
            }
        }
        #endregion

        #region Constructors

        public FixedLengthField()
        {
            FieldLength = 0;
            FieldName = "";
            // The ID is set once here and has no setter, so it can change only through a new
            // instance.
            _ID = "FixedLengthField" + UniqueID.UniqueIDValue;
            FilterValue = "";
        }
        #endregion

        #region Base Overrided methods
        public override string ToString()
        {
            return "Field Length: " + FieldLength.ToString() + "   Name: " + FieldName;
           }
        #endregion Base Overrided methods
    }
}
