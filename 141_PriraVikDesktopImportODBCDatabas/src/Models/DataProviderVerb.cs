/*
 * Holds one connection setting, such as a server or user name, with the value the user picked and
 * flags that choose which input control shows it. Each setter stores its field and raises
 * PropertyChanged under the property's own name, so bound controls refresh. The populated
 * constructor copies a VerbItem and builds the combo list from its allowed values. It then sets
 * exactly one control flag, or none when a file or folder browser is used instead. ODBCConnection
 * later writes each instance's Verb and SelectedValue as a pair in the connection string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    /// <summary>
    /// Database Connection Verb (Server, Port, User, etc.)
    /// </summary>
    [Serializable()]
    public class DataProviderVerb : BaseModel
    {
        #region private
        /// <summary>
        /// Backing fields for the notifying properties below; setting them directly skips
        /// PropertyChanged.
        /// </summary>
        private int? _DatabaseID;
        private string _Verb;
        private string _Description;
        private bool _Encrypt;
        private bool _Required;
        private int? _ProviderID;
        /// <summary>
        /// Both constructors start this as an empty list, so it is null only if the property is
        /// later set to null.
        /// </summary>
        private List<string> _AllowedValues;
        private string _SelectedValue;
        private bool _File;
        private bool _Folder;
        private bool _PasswordBox;
        private bool _ComboBox;
        /// <summary>
        /// After the populated constructor, at most one of _PasswordBox, _ComboBox and _TextBox is
        /// true, while _File and _Folder come straight from the source item.
        /// </summary>
        private bool _TextBox;
        #endregion

        /// <summary>
        /// Folder
        /// </summary>
        public bool Folder
        {
            get
            {
                return _Folder;
            }
            set
            {
                _Folder = value;
                OnPropertyChanged("Folder");
            }
        }

        /// <summary>
        /// File
        /// </summary>
        public bool File
        {
            get
            {
                return _File;
            }
            set
            {
                _File = value;
                OnPropertyChanged("File");
            }
        }
        /// <summary>
        /// Selected Value
        /// </summary>
        public string SelectedValue
        {
            get
            {
                return _SelectedValue;
            }
            // This is the raw text handed to the connection string, and ODBCConnection replaces a
            // null here with an empty string when it builds the string.
            set
            {
                _SelectedValue = value;
                OnPropertyChanged("SelectedValue");
            }
        }

        /// <summary>
        /// Id
        /// </summary>
        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
                OnPropertyChanged("DatabaseID");
            }
        }

        /// <summary>
        /// Verb
        /// </summary>
        public string Verb
        {
            get
            {
                return _Verb;
            }
            set
            {
                _Verb = value;
                OnPropertyChanged("Verb");
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Encrypt
        /// </summary>
        public bool Encrypt
        {
            get
            {
                return _Encrypt;
            }
            set
            {
                _Encrypt = value;
                OnPropertyChanged("Encrypt");
            }
        }

        /// <summary>
        /// Required
        /// </summary>
        public bool Required
        {
            get
            {
                return _Required;
            }
            set
            {
                _Required = value;
                OnPropertyChanged("Required");
            }
        }

        /// <summary>
        /// ProviderID
        /// </summary>
        public int? ProviderID
        {
            get
            {
                return _ProviderID;
            }
            set
            {
                _ProviderID = value;
                OnPropertyChanged("ProviderID");
            }
        }

        /// <summary>
        /// Allowed Values for Combo Box
        /// </summary>
        public List<string> AllowedValues
        {
            get
            {
                return _AllowedValues;
            }
            set
            {
                _AllowedValues = value;
                OnPropertyChanged("AllowedValues");
            }
        }

        /// <summary>
        /// Password Box
        /// </summary>
        public bool PasswordBox
        {
            get
            {
                return _PasswordBox;
            }
            set
            {
                _PasswordBox = value;
                OnPropertyChanged("PasswordBox");
            }
        }

        /// <summary>
        /// Combo Box
        /// </summary>
        public bool ComboBox
        {
            get
            {
                return _ComboBox;
            }
            set
            {
                _ComboBox = value;
                OnPropertyChanged("ComboBox");
            }
        }

        /// <summary>
        /// Show Text Box
        /// </summary>
        public bool TextBox
        {
            get
            {
                return _TextBox;
            }
            set
            {
                _TextBox = value;
                OnPropertyChanged("TextBox");
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DataProviderVerb()
        {
            // Every assignment goes through the setters, so each one raises PropertyChanged as it
            // runs.
            DatabaseID = null;
            Verb = "";
            Description = "";
            Encrypt = false;
            Required = false;
            ProviderID = null;
            AllowedValues = new List<string>();
            SelectedValue = "";
            PasswordBox = false;
            ComboBox = false;
            TextBox = false;
            File = false;
            Folder = false;
        }

        /// <summary>
        /// Populated Constructor
        /// </summary>
        public DataProviderVerb(VerbItem verb, string selectedValue = "")
        {
            // Copy Data
            DatabaseID = verb.DatabaseID;
            Verb = verb.Verb;
            Description = verb.Description;
            Encrypt = verb.Encrypt;
            Required = verb.Required;
            ProviderID = verb.ProviderID;
            // A fresh list, so the VerbItem's own list is neither shared nor altered by the
            // sorting and the blank entry added below.
            AllowedValues = new List<string>();
            File = verb.FileBrowser;
            Folder = verb.FolderBrowser;
            // The blank first entry lets the combo box show no choice and is only added when the
            // source has values, e.g. source ["b","a"] gives ["", "a", "b"].
            if (verb.AllowedValues != null && verb.AllowedValues.Count > 0)
            {
                AllowedValues.Add("");
            }
            // A null source list is treated as empty, and values are sorted with the default
            // string ordering.
            foreach (var val in (verb.AllowedValues ?? new List<string>()).OrderBy(k => k))
            {
                AllowedValues.Add(val);
            }

            // Set Up Screen
            SelectedValue = selectedValue;
            // All three flags are cleared before the choice below sets at most one of them.
            PasswordBox = false;
            ComboBox = false;
            TextBox = false;

            // Determine Control to Display
            if (AllowedValues != null && AllowedValues.Count > 0)
            {
                // The combo box wins over all other settings, even when Encrypt is true, because
                // any allowed value makes the list non-empty.
                ComboBox = true;
                return;
            }
            else if (Encrypt)
            {
                // Encrypted settings without fixed choices are entered in a masked box.
                PasswordBox = true;
                return;
            }
            else if (!File && !Folder)
            {
                // This is plain text entry. When File or Folder is set, none of the three flags is
                // true and a browser is expected instead.
                TextBox = true;
                return;
            }
        }
    }
}
