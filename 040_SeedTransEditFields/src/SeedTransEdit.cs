/*
 * Database seed step that marks itself as applied, empties the FSMS field description table and
 * reloads it from a text file with one "ID~Description" pair per line. Seed resolves the
 * seed-record provider and the description provider from the Unity container. It skips the work
 * when a seed with the current SeedName already exists. Failures are logged and never thrown to
 * the caller, and the container and logger must be set before Seed runs.
 */
namespace SeedTransEditFields
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Prism.Events;

    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.DataProviders;

    public class SeedTransEdit : ISeedDatabase
    {
        #region ISeedDatabase Members

        public string DescriptiveText
        {
            get { return "Load list of known FSMS Field IDs and Descriptions into the FSMSFields table"; }
        }

        public string ID
        {
            // Fixed identifier that also forms this seed's registration key in the container.
            get { return "bb03434b-a978-4e07-b122-d1b0d2fa11a5"; }
        }

        public DateTime SeedCreateDate
        {
            get { return new DateTime( 2014 , 3 , 4 ); }
        }

        public string SeedName
        {
            // The current date and time are appended on every read, so each read can give a
            // different name.
            get { return "TransEdit_" + DateTime.Now; }
        }

        public string TableName
        {
            // Recorded in the seed record inserted by Seed.
            get { return "FSMSFieldDescriptions"; }
        }

        public SeedTransEdit( ILogger Logger , IUnityContainer Container , IEventAggregator EventAggregator )
        {
            this._logger = Logger;
            this._Container = Container;
            this._EventAggregator = EventAggregator;

            // Registers this type as a named ISeedDatabase mapping under "SEED_" plus ID.
            this._Container.RegisterType<ISeedDatabase , SeedTransEdit>( "SEED_" + ID );
        }
        public SeedTransEdit()
        {
            // No container has been assigned when this runs, so nothing is registered here.
            // Container and Logger have to be set through their properties before Seed is called.
            this._Container?.RegisterType<ISeedDatabase , SeedTransEdit>( "SEED_" + ID );
        }
        public void Seed( string seedID )
        {
            Exception error = null;

            // Both providers come from the container, so their registrations must exist when Seed
            // is called.
            IDatabaseUpdateSeedProvider seeduprovider = this._Container.Resolve<IDatabaseUpdateSeedProvider>();
            ITransEditProvider transeditprovider = this._Container.Resolve<ITransEditProvider>();
            if ( seeduprovider == null )
            {
                _logger.Log( "SeedTransEdit Database is missing." , "SeedTransEdit" , Priority.High , 556 , TraceEventType.Critical );
            }
            else if ( transeditprovider == null )
            {
                _logger.Log( "database is missing." , "SeedTransEdit" , Priority.High , 556 , TraceEventType.Critical );
            }
            else if ( seeduprovider.SeedExists( SeedName ) )
            {
                // don't need to do anything - seed already exists
            }
            else
            {
                // The path starts empty and only gets the fixed name with a leading backslash
                // appended. The same value goes into the error message if loading fails.
                string file = "";
                // 1) Frist Add seed to database so we don't do this executed in error multiple times.
                try
                {
                    DatabaseUpdateItem seed = new DatabaseUpdateItem()
                    {
                        AppliedDate = System.DateTime.Now ,
                        SeedName = SeedName ,
                        TableName = TableName
                    };
                    seeduprovider.Insert( seed );

                    // 2) Clear Out F data table
                    transeditprovider.Delete();

                    // 3) Populate Transit Data 
                    file += "\\FXRSFields.txt";
                    _logger.Log( file , "SeedTransEdit" , Priority.None , 0 , TraceEventType.Information );
                    // The reader is disposed when the block ends, including when an exception is
                    // thrown.
                    using ( TextReader tr = File.OpenText( file ) )
                    {
                        string line;
                        string[] fields;
                        List<FSMSFieldDescription> descriptions = new List<FSMSFieldDescription>();
                        while ( ( line = tr.ReadLine() ) != null )
                        {
                            fields = line.Split( '~' );
                            // A line is kept only when splitting on '~' gives exactly two parts.
                            // For example, "12~Weight" becomes ID "12" with Description "Weight",
                            // while "12" or "12~a~b" is skipped.
                            if ( fields.GetUpperBound( 0 ) == 1 )
                            {
                                descriptions.Add( new FSMSFieldDescription() { ID = fields[0] , Description = fields[1] } );
                            }
                        }
                        // All rows are inserted in one call after the whole file has been read, so
                        // a read error stops the load before anything is inserted.
                        transeditprovider.Insert( descriptions );
                    }
                }
                catch (Exception e)
                {
                    // The wrapped error is logged but not rethrown, so Seed always returns
                    // normally. By this point the seed record may already be stored and the table
                    // already cleared.
                    error = new Exception( "SEED error inserting item: " + e.Message.ToString() +"\n"+file, e );
                    LogItem( error.Message , Priority.High , TraceEventType.Error , 2 );
                }
            }
        }

        #endregion
        #region Logging code
        /// <summary>
        /// False when no logger is set, so LogItem does nothing without a logger.
        /// </summary>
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
        /// Writes under the source "SeedTransEdit" only when logging is enabled. By default it logs
        /// at low priority, as information, with id 1.
        /// </summary>
        private void LogItem( string message , Priority p = Priority.Low , TraceEventType e = TraceEventType.Information , int id = 1 )
        {
            if ( this.loggingEnabled )
            {
                this._logger.Log( message , "SeedTransEdit" , p , id , e );
            }
        }
        #endregion
        #region - Local Properties -
        PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
        public PriraVik.Client.Infrastructure.Adapters.Logging.ILogger Logger
        {
            get { return _logger; }
            set { this._logger = value; }
        }
        /// <summary>
        /// Set by the constructor or the property, and used by Seed to resolve both providers.
        /// </summary>
        Microsoft.Practices.Unity.IUnityContainer _Container;
        public Microsoft.Practices.Unity.IUnityContainer Container
        {
            get { return this._Container; }
            set { this._Container = value; }
        }
        Microsoft.Practices.Prism.Events.IEventAggregator _EventAggregator;
        public Microsoft.Practices.Prism.Events.IEventAggregator EventAggregator
        {
            get { return this._EventAggregator; }
            set { this._EventAggregator = value; }
        }
        #endregion
    }
}
