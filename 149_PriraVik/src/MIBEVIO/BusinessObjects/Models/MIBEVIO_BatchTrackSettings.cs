/*
 * Holds the settings for one batch tracking run. They cover the row source (delimited file, Excel
 * worksheet or SQL statement), the search mode and value, an optional default date, an SPOD
 * download switch and path, and a third-party account. The constructor gives every member a
 * starting value. Strings start empty and flags false, SearchType starts on tracking number or
 * door tag, xlsVersion on xls9x_2003, and DefaultDate on the moment of construction.
 * ConnectionString is the one computed member. It builds the same two OLE DB Excel strings as the
 * rating settings, from xlsVersion and FilePath read at call time.
 */
using System;
using System.Data.SqlClient;
using PriraVik.MIBEVIO.BusinessObjects.Enums;
using PriraVik.MIBEVIO.BusinessObjects.Models;
using PriraVik.Integration.Business;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    /// <summary>
    /// This class has no base class, unlike MIBEVIO_BatchRateSettings. Its serialized state is only
    /// the private fields declared below.
    /// </summary>
    [Serializable]
    public class MIBEVIO_BatchTrackSettings
    {
        #region Declarations
        private string _Qualifier;
        private string _FilePath;
        private string _Delimnter;
        private bool _ColumnHeaders;
        private TrackingType _SearchType;
        private string _SearchValue;
        /// <summary>
        /// _SearchDate is a string while _DefaultDate is a DateTime, and nothing in this class
        /// converts between them.
        /// </summary>
        private string _SearchDate;
        private DateTime _DefaultDate;
        private bool _DefaultDateEnabled;
        private bool _DownloadSPOD;
        private string _SPODPath;
        /// <summary>
        /// _DefaultThirdPartyAccount is the flag paired with the _ThirdPartyAccount string. They
        /// start as false and empty.
        /// </summary>
        private bool _DefaultThirdPartyAccount;
        private string _ThirdPartyAccount;
        private bool _TrackingScans;

        private bool _SQLBatch;
        private string _SQLStatement;
        private string _SQLUser;
        private string _SQLDSN;
        private bool _ExcelFile;
        private string _WorksheetName;
        private ExcelVersion _xlsVersion;
        private string _SQLPass;
        private string _ToolboxBatchProfileName;
        #endregion Declarations

        #region Constructor
        public MIBEVIO_BatchTrackSettings()
        {
            Qualifier = string.Empty;
            FilePath = string.Empty;
            Delimnter = string.Empty; 
            ColumnHeaders = false;
            // Tracking number or door tag is the starting search mode, and SearchValue starts
            // empty.
            SearchType = TrackingType.TRACKING_NUMBER_OR_DOORTAG;
            SearchValue = string.Empty;
            SearchDate = string.Empty;
            // DateTime.Now is read once, in local time, when the object is built. An object kept
            // for a long time still holds that moment until DefaultDate is assigned again.
            DefaultDate = DateTime.Now;
            // With this flag false, the date above is only a starting value.
            DefaultDateEnabled = false;
            DownloadSPOD = false;
            SPODPath = string.Empty;
            DefaultThirdPartyAccount = false;
            ThirdPartyAccount = string.Empty;
            TrackingScans = false;
            SQLBatch = false;
            SQLStatement = string.Empty;
            SQLUser = string.Empty;
            SQLDSN = string.Empty;
            ExcelFile = false;
            WorksheetName = string.Empty;
            xlsVersion = ExcelVersion.xls9x_2003;
            SQLPass = string.Empty;
            ToolboxBatchProfileName = string.Empty;
        }
        #endregion Constructor

        #region Properties
        public string Qualifier
        {
            get { return _Qualifier; }
            set { _Qualifier = value; }
        }
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        public string Delimnter
        {
            get { return _Delimnter; }
            set { _Delimnter = value; }
        }
        public bool ColumnHeaders
        {
            get { return _ColumnHeaders; }
            set { _ColumnHeaders = value; }
        }
        public TrackingType SearchType
        {
            get { return _SearchType; }
            set { _SearchType = value; }
        }
        public string SearchValue
        {
            get { return _SearchValue; }
            set { _SearchValue = value; }
        }
        public string SearchDate
        {
            get { return _SearchDate; }
            set { _SearchDate = value; }
        }
        public DateTime DefaultDate
        {
            get { return _DefaultDate; }
            set { _DefaultDate = value; }
        }
        public bool DefaultDateEnabled
        {
            get { return _DefaultDateEnabled; }
            set { _DefaultDateEnabled = value; }
        }
        public bool DownloadSPOD
        {
            get { return _DownloadSPOD; }
            set { _DownloadSPOD = value; }
        }
        public string SPODPath
        {
            get { return _SPODPath; }
            set { _SPODPath = value; }
        }
        public bool DefaultThirdPartyAccount
        {
            get { return _DefaultThirdPartyAccount; }
            set { _DefaultThirdPartyAccount = value; }
        }
        public string ThirdPartyAccount
        {
            get { return _ThirdPartyAccount; }
            set { _ThirdPartyAccount = value; }
        }
        public bool TrackingScans
        {
            get { return _TrackingScans; }
            set { _TrackingScans = value; }
        }

        public bool SQLBatch
        {
            get { return _SQLBatch; }
            set { _SQLBatch = value; }
        }

        public string SQLStatement
        {
            get { return _SQLStatement; }
            set { _SQLStatement = value; }
        }

        public string SQLUser
        {
            get { return _SQLUser; }
            set { _SQLUser = value; }
        }

        public string SQLDSN
        {
            get { return _SQLDSN; }
            set { _SQLDSN = value; }
        }

        public bool ExcelFile
        {
            get { return _ExcelFile; }
            set { _ExcelFile = value; }
        }

        public string WorksheetName
        {
            get { return _WorksheetName; }
            set { _WorksheetName = value; }
        }

        public ExcelVersion xlsVersion
        {
            get { return _xlsVersion; }
            set { _xlsVersion = value; }
        }

        /// <summary>
        /// Xls9x_2003 gives the Jet 4.0 string with Excel 8.0; any other ExcelVersion gives the ACE
        /// 12.0 string with Excel 12.0 and HDR=Yes. Example: FilePath " D:\track.xlsx " with
        /// another version yields "Data Source=D:\track.xlsx" inside the ACE string.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                if (_xlsVersion == ExcelVersion.xls9x_2003)
                {
                    // FilePath must be non-null here, because Trim is called on it. The
                    // constructor's empty string produces "Data Source=;".
                    return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _FilePath.Trim() + ";Extended Properties='Excel 8.0;IMEX=1'";
                }
                else
                {
                    // HDR=Yes is fixed in the string, so the first row is read as column names.
                    // The ColumnHeaders property is not consulted.
                    return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + _FilePath.Trim() + ";Extended Properties='Excel 12.0;IMEX=1;HDR=Yes;';";
                }
            }
        }

        public string SQLPass
        {
            get { return _SQLPass; }
            set { _SQLPass = value; }
        }

        public string ToolboxBatchProfileName
        {
            get { return _ToolboxBatchProfileName; }
            set { _ToolboxBatchProfileName = value; }
        }
        #endregion Properties
    }
}
