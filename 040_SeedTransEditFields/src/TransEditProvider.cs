/*
 * Database access for FSMS field descriptions. The constructor loads the provider name and
 * connection string once. Every method then opens its own AllEntities context on a fresh
 * connection from Connection and disposes it before returning. Insert, Update and Delete(ID) wrap
 * failures in a new exception, log it, and rethrow it after the context is disposed. Delete()
 * ignores per-row failures. Through IImportableProvider, PurgeSource clears the table and Import
 * inserts a single description.
 */
namespace SeedTransEditFields
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Common;
    using System.Linq;

    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Client.Infrastructure.Settings;

    /// <summary>
    /// TransEditProvider handles the database activity for FSMS field descriptions
    /// </summary>
    public class TransEditProvider : IImportableProvider, ITransEditProvider
    {
        #region - Construtors -
        /// <summary>
        /// The WebApp-level settings are read only here. Later changes to them affect only
        /// providers created afterwards.
        /// </summary>
        public TransEditProvider( ILogger logger )
        {
            DatabaseConnection newsettings = new DatabaseConnection();
            newsettings.Load( SettingsImplementationLevel.WebApp );
            _connectionString = newsettings.ConnectionString;
            _provider = newsettings.Provider;

            this._logger = logger;
        }
        #endregion
        #region - Public Methods -
        #region - Ship -
        public void Delete(string ID)
        {
            Exception error = null;
            // Connection is evaluated outside the try, so a failure to get the provider factory
            // propagates unwrapped and unlogged.
            using (AllEntities allEntities = new AllEntities(this.Connection))
            {
                try
                {
                    // Every row with this ID is removed and then saved with a single SaveChanges.
                    // An ID with no rows saves nothing and does not throw.
                    var results = from k in allEntities.FSMSFieldDescriptions
                                  where k.ID == ID
                                  select k;
                    foreach ( var result in results)
                    {
                        allEntities.FSMSFieldDescriptions.Remove( result );
                    }
                    allEntities.SaveChanges();
                }
                catch (Exception e)
                {
                    error = new Exception( "Error deleting shipment: " + e.Message.ToString(), e );
                    LogItem( error.Message , Priority.High , TraceEventType.Error , 2 );
                }
            }
            if ( error != null )
                throw error;
        }
        /// <summary>
        /// Clears the table in two phases. First it reads all IDs in one context and closes it.
        /// Then it calls Delete(ID) for each, with its own context and save. For IDs "1" and "2"
        /// that makes two contexts and two saves. A failure on one ID is ignored, so the remaining
        /// IDs are still processed.
        /// </summary>
        public void Delete()
        {
            List<string> empties = new List<string>();
            using (AllEntities allEntities = new AllEntities( this.Connection ))
            {
                var results = (from transit in allEntities.FSMSFieldDescriptions
                                select transit.ID);
                if ( results != null )
                {
                    foreach ( string item in results.ToList() )
                    {
                        empties.Add( item );
                    }
                }
            }
            foreach ( string item in empties )
            {
                try
                {
                    Delete( item ); 
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
        #region - test db seed error logging
        private Boolean loggingEnabled
        {
            get
            {
                if ( this._logger == null )
                    return false;
                else
                    return this._logger.LoggingEnabled();
            }
        }
        /// <summary>
        /// Writes under the source "SEEDTransEdit" only when a logger is set and reports logging as
        /// enabled.
        /// </summary>
        private void LogItem( string message , Priority p = Priority.Low , TraceEventType e = TraceEventType.Information , int id = 1 )
        {
            if ( this.loggingEnabled )
            {
                this._logger.Log( message , "SEEDTransEdit" , p , id , e );
            }
        }
        #endregion
        #region - Query - Included to Preview SEED
        /// <summary>
        /// Issues one query per input field, looking up the description by FieldNumber. It writes
        /// the result into the caller's own FSMSField objects and adds them to a new collection.
        /// For fields "10" and "99" where only "10" is stored, "10" gets its description and "99"
        /// gets "[Unknown]". On an exception, the collection built so far is returned after logging
        /// through _logger directly.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<FSMSField> Get(List<FSMSField> fields)
        {
            System.Collections.ObjectModel.ObservableCollection<FSMSField> records = new System.Collections.ObjectModel.ObservableCollection<FSMSField>();
            using (AllEntities allEntities = new AllEntities(this.Connection))
            {
                try
                {
                    for (int i = 0; i < fields.Count(); i++)
                    {
                        string fieldNo = fields[i].FieldNumber;
                        var field = allEntities.FSMSFieldDescriptions.FirstOrDefault(k => k.ID == fieldNo);
                        if (field != null)
                            fields[i].FieldDescription = field.Description;
                        else
                            fields[i].FieldDescription = "[Unknown]";

                        records.Add(fields[i]);
                    }
                }
                catch (Exception e)
                {
                    _logger.Log("Get error: " + e.Message, "SEEDTransEdit", Priority.None, 0, TraceEventType.Information);
                }
            }
            return records;
        }
        /// <summary>
        /// Loads every row and keeps only the first one the query returns for each ID. For rows
        /// (A,x), (A,y), (B,z) in that order, the result is (A,x), (B,z). No ordering is applied,
        /// so which duplicate wins depends on the database. The membership check scans the list for
        /// each row, so cost grows with the square of the row count.
        /// </summary>
        public List<FSMSFieldDescription> Get()
        {
            List<FSMSFieldDescription> TransEdits = new List<FSMSFieldDescription>();
            using (AllEntities allEntities = new AllEntities(this.Connection))
            {
                var results = from a in allEntities.FSMSFieldDescriptions
                              select a;
                if ( results != null )
                {
                    foreach ( FSMSFieldDescription item in results.ToList() )
                    {
                        if ( TransEdits.Count( k => k.ID == item.ID ) < 1 )
                        {
                            TransEdits.Add( item );
                        }
                    }
                }
            }
            return TransEdits;
        }
        /// <summary>
        /// Adds and saves one entity. Any failure, such as a duplicate key, is wrapped, logged and
        /// rethrown.
        /// </summary>
        public void Insert( FSMSFieldDescription field )
        {
            Exception error = null;
            using (AllEntities allEntities = new AllEntities( this.Connection ))
            {
                try
                {
                    FSMSFieldDescription expr = allEntities.FSMSFieldDescriptions.Add( field );
                    allEntities.SaveChanges();
                }
                catch (Exception e)
                {
                    error = new Exception( "Error adding YourItem. " + e.Message.ToString(), e );
                    LogItem( error.Message, Priority.High, TraceEventType.Error, 2 );
                }
            }
            if ( error != null )
                throw error;
        }
        /// <summary>
        /// Every item is added to the context before a single SaveChanges call. An empty list saves
        /// nothing.
        /// </summary>
        public void Insert( List<FSMSFieldDescription> fields )
        {
            Exception error = null;
            using (AllEntities dbc = new AllEntities( this.Connection ))
            {
                try
                {
                    foreach ( FSMSFieldDescription item in fields )
                    {
                        FSMSFieldDescription expr = dbc.FSMSFieldDescriptions.Add( item );
                    }
                    dbc.SaveChanges();
                }
                catch (Exception e)
                {
                    error = new Exception( "Error adding FSMSFieldDescriptions: " + e.Message.ToString() , e );
                    LogItem( error.Message , Priority.High , TraceEventType.Error , 2 );
                }
            }
            if ( error != null )
                throw error;
        }
        public void Update( FSMSFieldDescription field )
        {
            Exception error = null;
            using (AllEntities allEntities = new AllEntities( this.Connection ))
            {
                try
                {
                    // Single throws when no row or more than one row has this ID. That exception
                    // is wrapped and rethrown like any other. The ID is matched, not changed, so
                    // only Description is effectively updated.
                    var oldfield = allEntities.FSMSFieldDescriptions.Single( k => k.ID == field.ID );
                    oldfield.ID = field.ID;
                    oldfield.Description = field.Description;
                    allEntities.SaveChanges();
                    LogItem( "Shipment  `" + oldfield.ID + "` Updated.", Priority.Low, TraceEventType.Information, 1 );
                }
                catch (Exception e)
                {
                    error = new Exception( "Error updating shipment: " + e.Message, e );
                    LogItem( error.Message, Priority.High, TraceEventType.Error, 2 );
                }
            }
            if ( error != null )
                throw error;
        }
        #endregion
        #endregion
        #region - Import Methods -
        #region - IImportableProvider Methods -
        /// <summary>
        /// The user, group and source-type arguments are ignored, and the whole table is cleared.
        /// </summary>
        public void PurgeSource( int? user , int? group , object AdditionalDataSourceType )
        {
            this.Delete();
        }
        /// <summary>
        /// Null input throws. An FSMSFieldDescription is inserted through Insert. Any other type is
        /// logged as an error and then throws.
        /// </summary>
        public void Import( object a, int? user, int? group )
        {
            if ( a == null )
            {
                throw new Exception( "Cannot import null object into the data store" );
            }
            else if ( a is FSMSFieldDescription )
            {
                FSMSFieldDescription btt = (FSMSFieldDescription)a;
                this.Insert( btt );
            }
            else
            {
                LogItem( "Cannot import " + a.GetType() + " into an FSMSFields datastore!", Priority.High, TraceEventType.Error, 2 );
                throw new Exception( "Cannot import " + a.GetType() + " into an FSMSFields datastore!" );
            }
        }
        #endregion
        #endregion
        #region - Local Properties -
        private string _connectionString;
        /// <summary>
        /// Builds a new, unopened connection on every read, so each context gets its own
        /// connection.
        /// </summary>
        public DbConnection Connection
        {
            get 
            {
                // GetFactory throws when the provider name loaded in the constructor is not
                // registered with DbProviderFactories.
                DbProviderFactory fact = System.Data.Common.DbProviderFactories.GetFactory(_provider);
                DbConnection con = fact.CreateConnection();
                con.ConnectionString =_connectionString;
                return con;
            }
        }
        private string _provider;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
        #endregion
    }
}
