using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.DataSource;
using System.IO;

namespace PriraVik.Desktop.Import.TextFile.Models
{
    /// <summary>
    /// This class implements IFileSettings from the client infrastructure;
    /// it can keep track of the file settings for import of a delimited file.
    /// Can handle importing files with UTF-8 and ANSI encodings,
    /// as well as a custom column layout (CustomColumns is a list of names matched to
    /// column numbers found in the file).
    /// </summary>
    [Serializable]
    public class TextFile : IFileSettings
    {
        #region Privates
        /// <summary>
        /// Private text value for the source name.
        /// This source name links back to the Source for this file.
        /// </summary>
        private string _SourceName = "";

        /// <summary>
        /// Private text value of the qualifier for the file
        /// </summary>
        private string _Qualifier = "";

        /// <summary>
        /// Private delimiter, holds the delimiter for the file
        /// </summary>
        private string _Delimiter = ",";

        /// <summary>
        /// Private value for the file name.
        /// This hold the full path and file name as to where the file resides.
        /// </summary>
        private string _FileName = "";

        /// <summary>
        /// Private boolean value for the column header.
        /// This type of file has column headers it will read 
        /// before the rows of data are loaded into the import.
        /// </summary>
        private bool _ColumnHeader = false;

        /// <summary>
        /// Private string value for unique ID
        /// It should be GUID but this is used internally
        /// to link a delimited file to a Source.
        /// </summary>
        private string _UniqueID = Guid.NewGuid().ToString();

        /// <summary>
        /// Private boolean value, true when a custom column layout is used.
        /// </summary>
        private bool _CustomLayout = false;

        /// <summary>
        /// Private list of strings, holds the names of the match
        /// column names mapped to their index, when reading and
        /// re-arranging columns - this list holds the column names.
        /// </summary>
        private List<string> _CustomColumns = null;

        /// <summary>
        /// Private string value, holds the 
        /// FileType - the file type can be "ANSI" or "UTF-8"
        /// Constants for this are in the FileImportTool Constants class.
        /// </summary>
        private string _FileType = "";

        /// <summary>
        /// Private holds the readonly columns.
        /// This is the list of name mapped to their index.
        /// When reading the files in, the names are used
        /// to map the columns to the DataTable built to read
        /// the file and import the rows.
        /// </summary>
        private List<string> _ReadColumns = null;

        #endregion

        #region Properties
        ////////////////
        //////FILE TYPE

        /// <summary>
        /// Get or Set the File Type
        /// This value can be ANSI or UTF-8
        /// </summary>
        public string FileType
        {
            // Readers only test for equality with Constants.ANSI. Any other value, including an
            // empty one, is read as UTF-8.
            get { return _FileType; }
            set { _FileType = value; }
        }

        /// <summary>
        /// Get or Set the ReadColumns property
        /// This is a list of name matched to their column index.
        /// When this is loaded, when the file is read, the custom
        /// columns will be re-read by the tools using the DataTable
        /// built to hold the data being loaded.  The names match the 
        /// data column being built on import.
        /// </summary>
        public List<string> ReadColumns
        {
            get { return _ReadColumns; }
            set { _ReadColumns = value; }
        } // End property ReadColumns

        /// <summary>
        /// Get or Set the CustomColumns property
        /// This is a list of name matched to their column index.
        /// When reading the files in, the names are used
        /// to map the columns to the DataTable built to read
        /// the file and import the rows.
        /// </summary>
        public List<string> CustomColumns
        {
            // Stays null until set. The constructor allocates ReadColumns but not this list.
            get { return _CustomColumns; }
            set { _CustomColumns = value; }
        } // End property CustomColumns

        /// <summary>
        /// Get or Set the CustomLayout property
        /// Reads as true or false.  When Custom Layout is true,
        /// we are using a custom layout with columns to matched
        /// against the layout.  When false, the columns will be in 
        /// the order found in the file, no analysis will be done
        /// on mapping the columns to certain columns
        /// </summary>
        public bool CustomLayout
        {
            get { return _CustomLayout; }
            set { _CustomLayout = value; }
        } // End property CustomLayout
        

        #endregion

        /// <summary>
        /// Validate method that takes the settings and validates to make sure they
        /// are valid.  Returns the text of any issues or problems found with the settings.
        /// </summary>
        public string Validate()
        {
            StringBuilder sb = new StringBuilder();
            // Returns an empty string when the settings are valid, otherwise one line per problem,
            // each ending in "\n". Qualifier and delimiter are not checked. The existence check
            // means the result can change if the file is moved.
            if (SourceName == null || SourceName.Trim() == "")
                sb.Append("Source name must be populated.").Append("\n");

            if (FileName == null || FileName.Trim() == "")
            {
                sb.Append("File name must be populated.").Append("\n");
            }
            else
            {
                if (!File.Exists(FileName))
                {
                    sb.Append("File does not exist.  Please verify that the path is valid and that you have permissions to access the file.").Append("\n");
                }
            }

            if (UniqueID == null || UniqueID.Trim() == "")
                sb.Append("Unique ID must be populated.").Append("\n");

            return sb.ToString();
        }

        /// <summary>
        /// Constructor, defaults to having column headers (true) with a qualifier of "'"
        /// and delimiter of ","
        /// </summary>
        public TextFile()
        {
            //allocate for default empty settings
            _SourceName = "Unknown";
            // These replace the field defaults: qualifier ', headers on, UTF-8, source "Unknown".
            Qualifier = "'";
            Delimiter = ",";
            FileName = "";
            ColumnHeaders = true;
            UniqueID = Guid.NewGuid().ToString();

            //Allocate to make sure they are never null
            ReadColumns = new List<string>();

            //Default to UTF-8
            FileType = Constants.UTF8;
        }//End Constructor

        /// <summary>
        /// UniqueID - returns the UniqueID for the Source object
        /// Used internally to link a delimited file setting to
        /// a Source name.
        /// </summary>
        public string UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; }
        }

        /// <summary>
        /// ColumnHeaders - Get/Set the boolean value for if 
        /// data file contains column headers
        /// </summary>
        public bool ColumnHeaders
        {
            get { return _ColumnHeader; }
            set { _ColumnHeader = value; }
        }

        /// <summary>
        /// Filename - get/set the filename for the file with the 
        /// complete path.
        /// </summary>
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        /// <summary>
        /// Return the file name withouth the leading path
        /// </summary>
        public string CleanFileName
        {
            get
            {
                if (FileName == null || FileName.Trim() == "")
                    return "";
                else
                {
                    try
                    {
                        // Path.GetFileName can throw on characters invalid in a path; those names
                        // are returned as empty here.
                        return Path.GetFileName(FileName);
                    }
                    catch (Exception)
                    {
                        return "";
                    }
                }
            }
        }

        /// <summary>
        /// Delimiter - gets or sets the delimiter for thie settings
        /// </summary>
        public string Delimiter
        {
            get { return _Delimiter; }
            set
            {
                // "tab" in any case, a real tab character, or the two-character text \t in any
                // case are all stored as "TAB". Readers turn it back into a tab. Null is stored
                // as-is.
                if (value != null)
                {
                    if (value.ToUpper() == "TAB" || value == "\t")
                        value = "TAB";

                    if (value.ToUpper() == "\\T")
                        value = "TAB";
                }

                _Delimiter = value;
            }
        }

        /// <summary>
        /// Qualifier - gets or sets the per column qualifier value
        /// for the complete dataset (ex. this would be a " or ')
        /// </summary>
        public string Qualifier
        {
            get { return _Qualifier; }
            // Readers treat only the empty string as "no qualifier". FileClean recognises only a
            // single-character qualifier.
            set { _Qualifier = value; }
        }

        /// <summary>
        /// SourceName - text field of the association name to a source
        /// from this text file.
        /// </summary>
        public string SourceName
        {
            get { return _SourceName; }
            // All spaces are removed: "My Source" is stored as "MySource". A null value throws.
            set { _SourceName = value.Replace(" ", ""); }
        }
    }
}
