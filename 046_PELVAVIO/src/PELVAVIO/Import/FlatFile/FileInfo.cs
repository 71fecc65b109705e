/*
 * Describes one import file with an import file ID, a schema ID, and data type, file name and
 * RecID strings, held as plain get/set properties. The parameterless constructor keeps the
 * empty-string defaults, while the full constructor overwrites every field.
 */
using System.IO;
using Microsoft.Practices.Prism.Mvvm;

namespace PELVAVIO.Import.FlatFile
{
    /// <summary>
    /// Inside PELVAVIO.Import.FlatFile, the name FileInfo binds to this class rather than to
    /// System.IO.FileInfo. C# looks in the enclosing namespace before types brought in by using
    /// directives.
    /// </summary>
    public class FileInfo
    {
        private int _importFileID;
        private int _importSchemaID;
        /// <summary>
        /// The empty-string initializers mean a FileInfo built without arguments returns non-null
        /// strings, but the full constructor can still store null.
        /// </summary>
        private string _dataType = "";
        private string _fileName = "";
        private string _recID = "";
        /// <summary>
        /// The parameter order differs from the property order: importSchemaID comes last, after
        /// recID.
        /// </summary>
        public FileInfo(int importFileID, string dataType, string fileName, string recID, int importSchemaID)
        {
            ImportFileID = importFileID;
            DataType = dataType;
            FileName = fileName;
            RecID = recID;
            ImportSchemaID =importSchemaID;
        }

        public FileInfo()
        {
        }
        public int ImportFileID
        {
            get { return _importFileID; }
            set { _importFileID = value; }
        }

        public string DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public string RecID
        {
            get { return _recID; }
            set { _recID = value; }
        }

        public int ImportSchemaID
        {
            get
            {
                return _importSchemaID;
            }
            set
            {
                _importSchemaID = value;
            }
        }
    }
}
