/*
 * Holds the settings of one flat-file field: a name, numeric column, position, length and table
 * index, and the table name, file name and RecID strings. It is a plain data holder with get/set
 * properties over private fields and no validation, events or other behaviour.
 */
using Microsoft.Practices.Prism.Mvvm;

namespace PELVAVIO.Import.FlatFile
{
    public class FieldInfo
    {
        private string _FieldName;
        private int _ColumnId;
        private int _TextPosition;
        private int _Length;
        private int _TableIndex;
        private string _TableName;
        private string _FileName;
        private string _recID;

        /// <summary>
        /// Leaves the string fields null and the integers zero until they are set, because none of
        /// the backing fields here has an initializer.
        /// </summary>
        public FieldInfo()
        {
        }

        /// <summary>
        /// Assigns each argument through its property. The result is the same as calling the
        /// parameterless constructor and then setting every property.
        /// </summary>
        public FieldInfo(string fieldName, int columnId, int textPosition, int length, int tableIndex, string tableName, string fileName, string recID)
        {
            FieldName = fieldName;
            ColumnId = columnId;
            TextPosition = textPosition;
            Length = length;
            TableIndex = tableIndex;
            TableName = tableName;
            FileName = fileName;
            RecID = recID;
        }

        public string FieldName
        {
            get { return _FieldName; }
            set { _FieldName = value; }
        }

        public int ColumnId
        {
            get { return _ColumnId; }
            set { _ColumnId = value; }
        }

        /// <summary>
        /// TextPosition and Length are stored exactly as given, and nothing here checks them
        /// against each other or against zero.
        /// </summary>
        public int TextPosition
        {
            get { return _TextPosition; }
            set { _TextPosition = value; }
        }

        public int Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        public int TableIndex
        {
            get { return _TableIndex; }
            set { _TableIndex = value; }
        }

        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

         public string RecID
        {
            get { return _recID; }
            set { _recID = value; }
        }

    }
}
