/*
 * Implements the data source contract for an ODBC DSN connection by forwarding every read and
 * write to an inner ODBCConnectionStringConnection. That inner connection exists only after
 * Provider is assigned. Assigning Provider either deserializes the XML settings carried on the
 * ProviderSource, or, when that XML is empty, fetches the stored ProviderSource by DatabaseID
 * through the container and deserializes that instead. The deserialized settings then have their
 * embedded provider refreshed by GUID before a fresh inner connection is built. Until then, reads
 * return empty lists or tables and writes do nothing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataSource;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Constants;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Xml.Serialization;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using System.IO;
using PriraVik.Desktop.Import.ODBCDatabase.Views;
using PriraVik.Desktop.Import.ODBCDatabase.Events;
using PriraVik.Desktop.Import.ODBCDatabase.ViewModels;
using PriraVik.Desktop.Import.ODBCDatabase.Data;

namespace PriraVik.Desktop.Import.ODBCDatabase
{
    public class ODBCDSNConnection: IDataSource
    {
        /// <summary>
        /// Stays null until a Provider with usable settings is assigned; the null check in each
        /// member below is what makes calls made before that return empty results instead of
        /// throwing.
        /// </summary>
        private ODBCConnectionStringConnection _Connection = null;
        private ProviderSource _Provider;
        /// <summary>
        /// Settings deserialized from the provider's XML; reset to null at the start of each
        /// SetProvider(ProviderSource) call and then handed to the inner connection.
        /// </summary>
        private Models.ODBCDSNConnection _odbcConnection = null;

        /// <summary>
        /// Only stores the dependencies; the container is needed later to resolve the provider
        /// stores, and all three are passed on to each inner connection.
        /// </summary>
        public ODBCDSNConnection(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
        }

        public List<string> ColumnNames(string TableName)
        {
            if (_Connection != null)
                return _Connection.ColumnNames(TableName);

            return new List<string>();
        }

        /// <summary>
        /// With no connection this returns a new DataTable with no columns or rows, so callers see
        /// an empty result rather than null.
        /// </summary>
        public DataTable GetRecords(SelectionCriteria search)
        {
            if (_Connection != null)
                return _Connection.GetRecords(search);

            return new DataTable();
        }

        /// <summary>
        /// Silently does nothing when no provider has been set; the same holds for Insert and
        /// Update below.
        /// </summary>
        public void RunCommand(string sql)
        {
            if (_Connection != null)
                _Connection.RunCommand(sql);
        }

        public DataTable GetRecords(string command)
        {
            if (_Connection != null)
                return _Connection.GetRecords(command);

            return new DataTable();
        }

        public void Insert(Dictionary<string, object> insertItems)
        {
            if (_Connection != null)
                _Connection.Insert(insertItems);
        }

        public List<string> KeyNames(string TableName)
        {
            if (_Connection != null)
                return _Connection.KeyNames(TableName);

            return new List<string>();
        }

        public List<string> TableNames
        {
            get
            {
                if (_Connection != null)
                    return _Connection.TableNames;

                return new List<string>();
            }
        }

        public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns)
        {
            if (_Connection != null)
                _Connection.Update(insertItems, KeyColumns);
        }

        /// <summary>
        /// The setter stores the value before loading it, so the getter returns the new source even
        /// if loading then throws. A null value changes nothing else, so a previously built inner
        /// connection stays in use.
        /// </summary>
        public ProviderSource Provider
        {
            get
            {
                return _Provider;
            }
            set
            {
                _Provider = value;

                if (value != null)
                {
                    // Example: XML empty and DatabaseID 7 leads to SetProvider(7), which loads
                    // record 7 from the store and deserializes that record's XML; empty XML with a
                    // null DatabaseID throws.
                    if (value.XML == null || value.XML.Length == 0)
                    {
                        if (value.DatabaseID != null)
                            SetProvider((int)value.DatabaseID);
                        
                        else
                            throw new System.Exception("Provider settings were not set and the database ID of the provider source is null.");
                    }
                    else
                    {
                        SetProvider(value);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves IProviderSourceProvider on every call. It throws if the container is missing,
        /// the store cannot be resolved, or no record exists for the id, and otherwise continues
        /// with the loaded source.
        /// </summary>
        private void SetProvider(int databaseID)
        {
            if (_Container == null)
                throw new System.Exception("IUnityContainer was not populated.");

            IProviderSourceProvider _providerDatabase = _Container.Resolve<IProviderSourceProvider>();

            if (_providerDatabase == null)
                throw new System.Exception("Unable to resolve the providers database");

            ProviderSource providerSource = _providerDatabase.Get(databaseID);

            if (providerSource == null)
                throw new System.Exception("DataSource provider could not be found in the database");

            SetProvider(providerSource);
        }

        private void SetProvider(ProviderSource s)
        {
            _odbcConnection = null;

            if (s != null)
            {                
                // The XML is held as characters, which are turned into a string so XmlSerializer
                // can read the Models.ODBCDSNConnection settings from it.
                using (StringReader sr = new StringReader(new string(s.XML)))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(Models.ODBCDSNConnection));
                    _odbcConnection = (Models.ODBCDSNConnection)ser.Deserialize(sr);
                    // Set through the ODBCHelper type name, so the value is shared rather than
                    // held per instance, and it is overwritten by each source that is loaded.
                    ODBCHelper.DatabaseConnectionID = s.DatabaseID.ToString();
                }
                // When the settings name a provider GUID, the embedded provider is replaced with
                // the one currently in the data provider store. If resolving or fetching throws,
                // the exception is swallowed and the deserialized copy is kept.
                if (_odbcConnection.Provider != null && _odbcConnection.Provider.ProviderGUID != null)
                {
                    try
                    {
                        IDataProviderProvider dataProviderDatabase = _Container.Resolve<IDataProviderProvider>();
                        _odbcConnection.Provider = dataProviderDatabase.Get(_odbcConnection.Provider.ProviderGUID);
                    }
                    catch (Exception)
                    {
                    }
                }
                // A new inner connection is built every time a provider is loaded.
                InitilizeConnectionStringConnection();
            }
        }

        /// <summary>
        /// Creates a new inner connection and hands it the DSN settings; the previous connection,
        /// if any, is simply replaced.
        /// </summary>
        private void InitilizeConnectionStringConnection()
        {
            if (_odbcConnection != null)
            {
                _Connection = new ODBCConnectionStringConnection(_EventAggregator, _Container, _Logger);
                _Connection.SetDSNConnection(_odbcConnection);
            }
        }

        /// <summary>
        /// DSN sources need no file, so the file filter and default file are empty strings.
        /// </summary>
        public bool FileNameNeeded
        {
            get { return false; }
        }

        public string FileFilter
        {
            get { return ""; }
        }

        public string DefaultFile
        {
            get { return ""; }
        }

        /// <summary>
        /// Every capability flag of this source is a constant true, whatever the loaded settings
        /// say.
        /// </summary>
        public bool ParameterizedLookupAllowed
        {
            get { return true; }
        }

        public bool ParameterizedWritebackAllowed
        {
            get { return true; }
        }

        public bool UpdateAllowed
        {
            get { return true; }
        }

        public bool InsertAllowed
        {
            get { return true; }
        }

        public bool ReadAllowed
        {
            get { return true; }
        }
        #region Fields

        /// <summary>
        /// Injected through the constructor and forwarded unchanged to each
        /// ODBCConnectionStringConnection created in InitilizeConnectionStringConnection.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;

        #endregion
    }
}
