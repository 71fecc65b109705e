/*
 * Describes one document to be printed: its reference, types, file location, printer, manifest
 * number, free-form Data objects and key/value ExtendedFields. Every property setter stores the
 * value and calls OnPropertyChanged with the property name, so change listeners hear of each
 * assignment, including those made in the constructor. CloneObject builds a copy whose lists and
 * strings can be changed without touching the source, and Clone wraps it for ICloneable.
 * PrintResponse derives from this class and inherits both the defaults and the cloning.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [Serializable]
    public class PrintItem : BaseModel, System.ICloneable
    {
        #region Declarations

        private string _DocumentReference;
        private PrintItemType _PrintItemType;
        private DocumentFormatType _DocumentFormatType;
        private string _FilePath;
        private string _FileBaseName;
        private DateTime _PrintItemDateTime;
        private string _From;
        private DocumentType _DocumentType;
        private PrintedAccountType _PrintedAccountType;
        private string _Printer;
        private List<object> _Data;
        private string _ManifestNumber;
        private PELVAVIOAccountType _PELVAVIOAccountType;
        private List<PrintItemExtendedField> _ExtendedFields;
        /// <summary>
        /// Copied as-is by CloneObject; nothing in this class sets it to true, so code that clones
        /// must set it itself.
        /// </summary>
        private bool _IsCloned;

        #endregion

        #region Constructors

        /// <summary>
        /// Sets every field to a non-null default of empty strings, None or NONE enum values and
        /// empty lists, so the getters do not return null unless a caller assigns null later.
        /// </summary>
        public PrintItem() 
        {
            this.DocumentReference = string.Empty;
            this.PrintItemType = PrintItemType.None;
            this.DocumentFormatType = DocumentFormatType.None;
            this.FilePath = string.Empty;
            this.FileBaseName = string.Empty;
            // Local time at the moment of construction; CloneObject overwrites the clone's own
            // timestamp with the source's, so a copy keeps the original time.
            this.PrintItemDateTime = DateTime.Now;
            this.From = string.Empty;
            this.DocumentType = DocumentType.NONE;
            this.PrintedAccountType = PrintedAccountType.None;
            this.Printer = string.Empty;
            this.Data = new List<object>();
            this.ManifestNumber = string.Empty;
            this.PELVAVIOAccountType = PELVAVIOAccountType.None;
            this.ExtendedFields = new List<PrintItemExtendedField>();
            this.IsCloned = false;
        }

        #endregion

        #region Properties

        public string DocumentReference
        {
            get { return _DocumentReference; }
            set
            {
                this._DocumentReference = value;
                OnPropertyChanged("DocumentReference");
            }
        }

        public PrintItemType PrintItemType
        {
            get { return _PrintItemType; }
            set
            {
                this._PrintItemType = value;
                OnPropertyChanged("PrintItemType");
            }
        }

        public DocumentFormatType DocumentFormatType
        {
            get { return _DocumentFormatType; }
            set
            {
                this._DocumentFormatType = value;
                OnPropertyChanged("DocumentFormatType");
            }
        }

        public string FilePath
        {
            get { return _FilePath; }
            set
            {
                this._FilePath = value;
                OnPropertyChanged("FilePath");
            }
        }

        public string FileBaseName
        {
            get { return _FileBaseName; }
            set
            {
                this._FileBaseName = value;
                OnPropertyChanged("FileBaseName");
            }
        }

        public DateTime PrintItemDateTime
        {
            get { return _PrintItemDateTime; }
            set
            {
                this._PrintItemDateTime = value;
                OnPropertyChanged("PrintItemDateTime");
            }
        }

        public string From
        {
            get { return _From; }
            set
            {
                this._From = value;
                OnPropertyChanged("From");
            }
        }

        public DocumentType DocumentType
        {
            get { return _DocumentType; }
            set
            {
                this._DocumentType = value;
                OnPropertyChanged("DocumentType");
            }
        }

        public PrintedAccountType PrintedAccountType
        {
            get { return _PrintedAccountType; }
            set
            {
                this._PrintedAccountType = value;
                OnPropertyChanged("PrintedAccountType");
            }
        }

        public string Printer
        {
            get { return _Printer; }
            set
            {
                this._Printer = value;
                OnPropertyChanged("Printer");
            }
        }

        public List<object> Data
        {
            get { return _Data; }
            set
            {
                this._Data = value;
                OnPropertyChanged("Data");
            }
        }

        public string ManifestNumber
        {
            get { return _ManifestNumber; }
            set
            {
                this._ManifestNumber = value;
                OnPropertyChanged("ManifestNumber");
            }
        }

        public PELVAVIOAccountType PELVAVIOAccountType
        {
            get { return _PELVAVIOAccountType; }
            set
            {
                this._PELVAVIOAccountType = value;
                OnPropertyChanged("PELVAVIOAccountType");
            }
        }

        /// <summary>
        /// A key value pair collection to hold extra information
        /// </summary>
        public List<PrintItemExtendedField> ExtendedFields
        {
            get { return _ExtendedFields; }
            set
            {
                this._ExtendedFields = value;
                OnPropertyChanged("ExtendedFields");
            }
        }

        /// <summary>
        /// TRUE = This PrintItem has already been cloned
        /// FALSE = This PrintItem has not already been cloned
        /// </summary>
        public bool IsCloned
        {
            get { return _IsCloned; }
            set
            {
                this._IsCloned = value;
                OnPropertyChanged("IsCloned");
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Clone method from IClonable Interface
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Returns the same result as CloneObject, typed as object for ICloneable; callers that
            // need a PrintItem can call CloneObject directly and skip the cast.
            return CloneObject();
        }

        /// <summary>
        /// CloneObject to fully clone every property in this object
        /// </summary>
        /// <returns></returns>
        public PrintItem CloneObject()
        {
            // Starts from the default constructor, so any property not assigned below keeps its
            // default; each property is then set explicitly.
            PrintItem _clone = new PrintItem();
            // Null strings in the source become empty strings in the copy, e.g. a null Printer
            // clones to an empty string, so the copy keeps the constructor's non-null defaults.
            _clone.DocumentReference = this.DocumentReference != null ? this.DocumentReference : string.Empty;
            // Each enum is turned into its name and parsed back, which gives the same value as the
            // source, e.g. a DocumentFormatType of None clones to None.
            _clone.PrintItemType = (PrintItemType)Enum.Parse(typeof(PrintItemType), this.PrintItemType.ToString());
            _clone.DocumentFormatType = (DocumentFormatType)Enum.Parse(typeof(DocumentFormatType), this.DocumentFormatType.ToString());
            _clone.FilePath = this.FilePath != null ? this.FilePath : string.Empty;
            _clone.FileBaseName = this.FileBaseName != null ? this.FileBaseName : string.Empty;
            // DateTime is a value type, so plain assignment gives the copy its own value.
            _clone.PrintItemDateTime = this.PrintItemDateTime;
            _clone.From = this.From != null ? this.From : string.Empty;
            _clone.DocumentType = (DocumentType)Enum.Parse(typeof(DocumentType), this.DocumentType.ToString());
            _clone.PrintedAccountType = (PrintedAccountType)Enum.Parse(typeof(PrintedAccountType), this.PrintedAccountType.ToString());
            _clone.Printer = this.Printer != null ? this.Printer : string.Empty;
            // The flag is carried over unchanged; the clone is not marked as cloned here.
            _clone.IsCloned = this.IsCloned;
            _clone.ManifestNumber = this.ManifestNumber != null ? this.ManifestNumber : string.Empty;
            _clone.PELVAVIOAccountType = (PELVAVIOAccountType)Enum.Parse(typeof(PELVAVIOAccountType), this.PELVAVIOAccountType.ToString());

            // The copy always gets a fresh list, even when the source list is null or empty, so
            // the clone never shares the Data list with the source.
            _clone.Data = new List<object>();
            if (this.Data != null && this.Data.Count > 0)
            {
                foreach (object item in this.Data)
                {
                    // Items are added by reference: the list is new, but each object in it is the
                    // same instance as in the source, so changing an item's state shows through
                    // both.
                    _clone.Data.Add(item);
                }
            }

            // Extended fields get a fresh list and each field is copied through its own
            // CloneObject, giving new Key/Value objects with nulls turned into empty strings.
            _clone.ExtendedFields = new List<PrintItemExtendedField>();
            if (this.ExtendedFields != null && this.ExtendedFields.Count > 0)
            {
                foreach (PrintItemExtendedField item in this.ExtendedFields)
                {
                    _clone.ExtendedFields.Add(item.CloneObject());
                }
            }
            return _clone;
        }

        #endregion
    }
}
