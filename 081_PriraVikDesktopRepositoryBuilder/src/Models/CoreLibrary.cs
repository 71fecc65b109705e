/*
 * A bindable description of one library file in the repository. Each setter stores its value and
 * raises a change notification through BaseModel's OnPropertyChanged, and Validate reports missing
 * required fields as text. The constructor fills in defaults, including separate new GUID strings
 * for both identifiers, so a fresh instance fails Validate only on its empty FileName.
 */
using System;

namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public class CoreLibrary : BaseModel
    {
        private string _FileName;
        private string _LibraryName;
        private string _LibraryUniqueID;
        private DateTime? _PublishDate;
        private string _SubFolder;
        private string _Version;
        private string _ItemUniqueID;
        private bool _Retired;

        /// <summary>
        /// Returns an empty string when the instance is valid. Otherwise it returns one
        /// newline-terminated message per failure; for example, a blank FileName alone yields "File
        /// name must be populated.\n". Because of Trim, whitespace-only values count as blank.
        /// </summary>
        public string Validate
        {
            get
            {
                string Ret = "";
                if (FileName == null || FileName.Trim() == "") Ret += "File name must be populated.\n";
                if (LibraryUniqueID == null || LibraryUniqueID.Trim() == "") Ret += "Unique ID must be populated.\n";
                
                return Ret;

            }
        }

        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
                OnPropertyChanged("FileName");
            }
        }
        public string LibraryName
        {
            get
            {
                return _LibraryName;
            }
            set
            {
                _LibraryName = value;
                OnPropertyChanged("LibraryName");
            }
        }
        public string LibraryUniqueID
        {
            get
            {
                return _LibraryUniqueID;
            }
            set
            {
                _LibraryUniqueID = value;
                OnPropertyChanged("LibraryUniqueID");
            }
        }
        public DateTime? PublishDate
        {
            get
            {
                return _PublishDate;
            }
            set
            {
                _PublishDate = value;
                OnPropertyChanged("PublishDate");
            }
        }
        public string SubFolder
        {
            get
            {
                return _SubFolder;
            }
            set
            {
                _SubFolder = value;
                OnPropertyChanged("SubFolder");
            }
        }
        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                _Version = value;
                OnPropertyChanged("Version");
            }
        }
        public string ItemUniqueID
        {
            get
            {
                return _ItemUniqueID;
            }
            set
            {
                _ItemUniqueID = value;
                OnPropertyChanged("ItemUniqueID");
            }
        }
        public bool Retired
        {
            get { return _Retired; }
            set { _Retired = value; OnPropertyChanged("Retired"); }
        }

        public CoreLibrary()
        {
            _FileName = "";
            _Version = "0.0.0.1";
            PublishDate = DateTime.Now;
            SubFolder = "";

            LibraryUniqueID = System.Guid.NewGuid().ToString();
            ItemUniqueID = System.Guid.NewGuid().ToString();

            Retired = false;
        }

    }
}
