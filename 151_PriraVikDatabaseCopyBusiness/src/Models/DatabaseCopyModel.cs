/*
 * Defines the list of known driver names and the copy job model: a source and a destination
 * DatabaseSetting plus the tables chosen for copying. The model round-trips through XmlSerializer
 * to and from an XmlDocument. It raises change notifications and implements INotifyDataErrorInfo
 * for data binding. Its validation state is a dictionary of error lists keyed by property name,
 * which the interface members read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections.ObjectModel;





namespace PriraVik.DatabaseCopy.Business.Models
{
    public static class DriverType
    {
        public static string SQLServer;
        public static string SQLCE;
        public static string SQLAccess;
        public static string PELVAVIOExpressManager;
        public static string PriraVikToolbox;
        public static string PriraVikProvidedSQLExpress;
        public static string[] Drivers;

        /// <summary>
        /// Runs once before any DriverType member is used; Drivers holds the six names in this
        /// order, so index 0 is SQL Server and index 5 is the provided SQL Express entry.
        /// </summary>
        static DriverType()
        {
            SQLServer = "SQL Server";
            SQLCE = "SQL CE";
            SQLAccess = "Microsoft Access";
            PELVAVIOExpressManager = "PELVAVIO Express Manager";
            PriraVikToolbox = "PriraVik Toolbox";
            PriraVikProvidedSQLExpress = "PriraVik Provided SQL Express DB";
            Drivers = new string[6] { SQLServer, SQLCE, SQLAccess, PELVAVIOExpressManager, PriraVikToolbox, PriraVikProvidedSQLExpress };

            
        }

    }


    public class DatabaseCopyModel : IDatabaseCopy, INotifyPropertyChanged, INotifyDataErrorInfo
    {
        public string FileName { get; set; }



        Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();
        ObservableCollection<TableInfo> _SelectedTables = new ObservableCollection<TableInfo>();
        EventHandler<DataErrorsChangedEventArgs> _errorsChanged;

        /// <summary>
        /// Replacing the whole collection raises PropertyChanged so bound views rebind; adding or
        /// removing items is reported by the ObservableCollection itself, not by this setter.
        /// </summary>
        [Description("Selected Tables to Copy")]
        public ObservableCollection<TableInfo> SelectedTables { get { return _SelectedTables; } set { _SelectedTables = value; OnPropertyChanged("SelectedTables"); } }

        private DatabaseSetting _SourceDatabase;
        /// <summary>
        /// Unlike SelectedTables, this setter and the destination one raise no change notification,
        /// so a bound view will not see a replaced settings object.
        /// </summary>
        [Description("Source Database Settings")]
        public DatabaseSetting SourceDatabase { get { return _SourceDatabase; } set { _SourceDatabase = value; } }


        private DatabaseSetting _DestinationDatabase;
        [Description("Destination Database Settings")]
        public DatabaseSetting DestinationDatabase { get { return _DestinationDatabase; } set { _DestinationDatabase = value; } }

        /// <summary>
        /// Both settings start as empty objects so callers can set their properties without a null
        /// check.
        /// </summary>
        public DatabaseCopyModel()
        {

            _SourceDatabase = new DatabaseSetting();
            _DestinationDatabase = new DatabaseSetting();
           

        }

        #region Interface Implementations
        event EventHandler<DataErrorsChangedEventArgs> INotifyDataErrorInfo.ErrorsChanged
        {
            add { _errorsChanged += value; }
            remove { _errorsChanged -= value; }
        }

        /// <summary>
        /// Returns the stored list for the property, or null when none is recorded; a null
        /// propertyName throws from Dictionary.ContainsKey.
        /// </summary>
        IEnumerable INotifyDataErrorInfo.GetErrors(string propertyName)
        {
            if (_errors.ContainsKey(propertyName))
                return _errors[propertyName];
            return null;
        }

        /// <summary>
        /// True as soon as any property has an entry, even if that entry's list is empty.
        /// </summary>
        bool INotifyDataErrorInfo.HasErrors
        {
            get { return _errors.Count > 0; }
        }

        /// <summary>
        /// Writes every public read/write property, including both settings' Password values, into
        /// memory, then rewinds the stream so XmlDocument.Load reads from the start; without the
        /// Seek, Load would find no content.
        /// </summary>
        public static XmlDocument Serialize(DatabaseCopyModel model)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(DatabaseCopyModel));
            var memoryStream = new MemoryStream();
            StreamWriter writer = new StreamWriter(memoryStream);
            xmlSerializer.Serialize(memoryStream, model);
            memoryStream.Seek(0, SeekOrigin.Begin);

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.Load(memoryStream);
            return xmlDocument;
        }

        public XmlDocument Serialize()
        {
            return Serialize(this);
        }

        /// <summary>
        /// Saves the document into a memory stream and rewinds it before reading, returning the
        /// model XmlSerializer builds; malformed or mismatched XML throws
        /// InvalidOperationException.
        /// </summary>
        public static DatabaseCopyModel DeSerialize(XmlDocument xmlDoc)
        {
            var retModel = new DatabaseCopyModel();

            XmlSerializer xmlDeserializer = new XmlSerializer(typeof(DatabaseCopyModel));
            var memoryStream = new MemoryStream();

            xmlDoc.Save(memoryStream);

            memoryStream.Seek(0, SeekOrigin.Begin);

            retModel = (DatabaseCopyModel)xmlDeserializer.Deserialize(memoryStream);
            return retModel;
        }



        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
