/*
 * Holds batch import settings as field-backed properties with no validation, so any value,
 * including null, is stored as given. ConnectionString is the only derived member. It builds an
 * OLE DB Excel connection string from FilePath and xlsVersion, and no other property takes part.
 * The constructor gives every field a non-null starting value, so a fresh instance can be read
 * without null checks.
 */
using PriraVik.MIBEVIO.BusinessObjects.Enums;
using PriraVik.Integration.Business;
using System;
using System.Linq;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    /// <summary>
    /// Marks the private fields for runtime serialization, so renaming or retyping a field changes
    /// what previously stored data maps onto.
    /// </summary>
    [Serializable]
    public class MIBEVIO_BatchTransitSettings
    {
        /// <summary>
        /// Every string field starts empty and every bool false, the residential status starts as
        /// None and the Excel version as xls9x_2003, so a new instance produces the Jet branch of
        /// ConnectionString.
        /// </summary>
        public MIBEVIO_BatchTransitSettings()
        {
            _Qualifier = string.Empty;
            _FilePath = string.Empty;
            _Delimnter = string.Empty;
            _ColumnHeaders = false;
            _DefaultSenderEnabled = false;
            _DefaultSenderZip = string.Empty;
            _SenderZip = string.Empty;
            _RecipientZip = string.Empty;
            _DefaultResidentialStatus = Enums.ResidentialStatusType.None;
            _Residential = string.Empty;
            _ResidentialConversion = string.Empty;
            _SQLBatch = false;
            _SQLStatement = string.Empty;
            _SQLUser = string.Empty;
            _SQLDSN = string.Empty;
            _IncludeDays = false;
            _ExpressFreight = false;
            _SmallPackage = false;
            _ExcelFile = false;
            _WorksheetName = string.Empty;
            _xlsVersion = ExcelVersion.xls9x_2003;
            _SQLPass = string.Empty;
            _ToolboxBatchProfileName = string.Empty;
        }

        #region from business objects

        private string _Qualifier;
        /// <summary>
        /// Plain pass-through; nothing in this class reads it, so its meaning is set by callers.
        /// </summary>
        public string Qualifier
        {
            get
            {
                return _Qualifier;
            }
            set
            {
                _Qualifier = value;
            }
        }

        private string _FilePath;

        /// <summary>
        /// Read by ConnectionString after trimming; keep it non-null once set, or that getter
        /// throws.
        /// </summary>
        public string FilePath
        {
            get
            {
                return _FilePath;
            }
            set
            {
                _FilePath = value;
            }
        }

        /// <summary>
        /// Derived on each read and never stored. Only xlsVersion and FilePath feed it; ExcelFile,
        /// WorksheetName and ColumnHeaders are not consulted. Reading it throws if FilePath has
        /// been set to null, because Trim is called on it; the constructor's empty value gives
        /// "Data Source=;".
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Only xls9x_2003 selects the Jet 4.0 provider; every other ExcelVersion value
                // falls through to ACE 12.0.
                if (_xlsVersion == ExcelVersion.xls9x_2003)
                {
                    // IMEX=1 makes the provider read mixed-type columns as text. Example: FilePath
                    // " orders.xls " becomes Data Source=orders.xls after trimming.
                    return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _FilePath.Trim() + ";Extended Properties='Excel 8.0;IMEX=1'";
                }
                else
                {
                    // Unlike the Jet string, this one states HDR=Yes, so the first row is read as
                    // column names.
                    return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + _FilePath.Trim() + ";Extended Properties='Excel 12.0;IMEX=1;HDR=Yes;';";
                }
            }
        }

        private string _Delimnter;
        public string Delimnter
        {
            get
            {
                return _Delimnter;
            }
            set
            {
                _Delimnter = value;
            }
        }

        private bool _ColumnHeaders;
        public bool ColumnHeaders
        {
            get
            {
                return _ColumnHeaders;
            }
            set
            {
                _ColumnHeaders = value;
            }
        }

        private bool _DefaultSenderEnabled;
        public bool DefaultSenderEnabled
        {
            get
            {
                return _DefaultSenderEnabled;
            }
            set
            {
                _DefaultSenderEnabled = value;
            }
        }

        private string _DefaultSenderZip;
        public string DefaultSenderZip
        {
            get
            {
                return _DefaultSenderZip;
            }
            set
            {
                _DefaultSenderZip = value;
            }
        }

        private string _SenderZip;
        public string SenderZip
        {
            get
            {
                return _SenderZip;
            }
            set
            {
                _SenderZip = value;
            }
        }

        private string _RecipientZip;
        public string RecipientZip
        {
            get
            {
                return _RecipientZip;
            }
            set
            {
                _RecipientZip = value;
            }
        }

        private ResidentialStatusType _DefaultResidentialStatus;
        public ResidentialStatusType DefaultResidentialStatus
        {
            get
            {
                return _DefaultResidentialStatus;
            }
            set
            {
                _DefaultResidentialStatus = value;
            }
        }

        private string _Residential;
        public string Residential
        {
            get
            {
                return _Residential;
            }
            set
            {
                _Residential = value;
            }
        }

        private string _ResidentialConversion;
        public string ResidentialConversion
        {
            get
            {
                return _ResidentialConversion;
            }
            set
            {
                _ResidentialConversion = value;
            }
        }

        /// <summary>
        /// A flag only; nothing in this class switches ConnectionString to SQL when it is set, and
        /// SQLStatement, SQLUser, SQLDSN and SQLPass are plain stored strings.
        /// </summary>
        private bool _SQLBatch;
        public bool SQLBatch
        {
            get
            {
                return _SQLBatch;
            }
            set
            {
                _SQLBatch = value;
            }
        }

        private string _SQLStatement;
        public string SQLStatement
        {
            get
            {
                return _SQLStatement;
            }
            set
            {
                _SQLStatement = value;
            }
        }

        private string _SQLUser;
        public string SQLUser
        {
            get
            {
                return _SQLUser;
            }
            set
            {
                _SQLUser = value;
            }
        }

        private string _SQLDSN;
        public string SQLDSN
        {
            get
            {
                return _SQLDSN;
            }
            set
            {
                _SQLDSN = value;
            }
        }

        private bool _IncludeDays;
        public bool IncludeDays
        {
            get
            {
                return _IncludeDays;
            }
            set
            {
                _IncludeDays = value;
            }
        }

        private bool _ExpressFreight;
        public bool ExpressFreight
        {
            get
            {
                return _ExpressFreight;
            }
            set
            {
                _ExpressFreight = value;
            }
        }

        private bool _SmallPackage;
        public bool SmallPackage
        {
            get
            {
                return _SmallPackage;
            }
            set
            {
                _SmallPackage = value;
            }
        }

        /// <summary>
        /// Independent of xlsVersion and ConnectionString; setting it false does not stop
        /// ConnectionString from returning an Excel string.
        /// </summary>
        private bool _ExcelFile;
        public bool ExcelFile
        {
            get
            {
                return _ExcelFile;
            }
            set
            {
                _ExcelFile = value;
            }
        }

        /// <summary>
        /// Stored only; the worksheet name never appears in ConnectionString.
        /// </summary>
        private string _WorksheetName;
        public string WorksheetName
        {
            get
            {
                return _WorksheetName;
            }
            set
            {
                _WorksheetName = value;
            }
        }

        /// <summary>
        /// Chooses the OLE DB provider and Excel format string in ConnectionString; see its two
        /// branches.
        /// </summary>
        private ExcelVersion _xlsVersion;
        public ExcelVersion xlsVersion
        {
            get
            {
                return _xlsVersion;
            }
            set
            {
                _xlsVersion = value;
            }
        }

        private string _SQLPass;
        public string SQLPass
        {
            get
            {
                return _SQLPass;
            }
            set
            {
                _SQLPass = value;
            }
        }
        /// <summary>
        /// Serialized with the rest of the fields; like every other setter here, this one accepts
        /// null.
        /// </summary>
        private string _ToolboxBatchProfileName;
        public string ToolboxBatchProfileName
        {
            get
            {
                return _ToolboxBatchProfileName;
            }
            set
            {
                _ToolboxBatchProfileName = value;
            }
        }
        #endregion
    }
}
