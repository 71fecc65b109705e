/*
 * Registers a dBase/FoxPro ODBC data provider and its connection verbs in the application
 * database, recorded as a one-time seed. Seed resolves the seed, provider and verb stores from the
 * Unity container and stops with a critical log entry if any is missing. If the seed name is
 * already recorded it returns; otherwise it deletes any earlier provider row with this ID together
 * with its verbs, inserts a fresh provider and three verbs, and finally records the seed. The
 * logger, container and event aggregator come from the first constructor or from the settable
 * properties, and Seed needs the container and logger set before it runs.
 */
using System;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Models;

namespace PriraVik.Desktop.Import.ODBCDatabase.SEEDS
{
    
    public class DataProvider_dBase : ISeedDatabase
    {
         private ILogger _logger;
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;

        public string DescriptiveText
        {
            get { return "dBase-FoxPro"; }
        }

        public string ID
        {
            get { return "DbaseFoxPro-0514-8D226A616"; }
        }

        public DateTime SeedCreateDate
        {
            get { return new DateTime(2014, 6, 16); }
        }

        public string SeedName
        {
            // Gives "SEED_DbaseFoxPro-0514-8D226A616", the key that Seed checks with SeedExists
            // and stores in the DatabaseUpdateItem it inserts.
            get { return "SEED_" + ID; }
        }

        public string TableName
        {
            // Stored as the TableName of the seed record written at the end of Seed.
            get { return "Data Providers, Verbs"; }
        }

        public DataProvider_dBase(ILogger Logger, IUnityContainer Container, IEventAggregator EventAggregator)
        {
            this._logger = Logger;
            this._Container = Container;
            this._EventAggregator = EventAggregator;
        }

        /// <summary>
        /// Leaves all three dependencies null, so Container and Logger must be assigned through the
        /// properties before Seed dereferences them.
        /// </summary>
        public DataProvider_dBase()
        {

        }

        public void Seed(string seedID)
        {
            var sdp = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            var pdb = _Container.Resolve<IDataProviderProvider>();
            var vdb = _Container.Resolve<IDataProviderVerbProvider>();

            // The three checks run before anything is deleted or written, so a missing store
            // leaves the database untouched; all of them log with the same priority, id and event
            // type.
            if (sdp == null)
            {
                _logger.Log("DataProvider_SQLServer Database is missing.",
                    "SQL Data Provider",
                    Priority.High,
                    0x22C,
                    TraceEventType.Critical);
                return;
            }

            if (pdb == null)
            {
                _logger.Log("database is missing.",
                    "SQL Data Provider",
                    Priority.High,
                    0x22C,
                    TraceEventType.Critical);
                return;
            }

            if (vdb == null)
            {
                _logger.Log("verb database is missing.",
                    "SQL Data Provider",
                    Priority.High,
                    0x22C,
                    TraceEventType.Critical);
                return;
            }




            // Makes Seed run its work once: after the seed record exists, later calls return here.
            if (sdp.SeedExists(SeedName))
                return;

            //1st time seeds are called, doesn't hurt to try and clean out data to ensure its exactly as we need it
            try
            {
                // The provider is looked up by the same string that AddItem stores as
                // ProviderGUID. Its verbs are deleted before the provider row they point to
                // through ProviderID, and any error here is swallowed so seeding still goes on.
                var pItem = pdb.Get(ID);
                if (pItem != null)
                   if (pItem.DatabaseID != null)
                    {
                        vdb.DeleteProvider(pItem.DatabaseID.Value);
                        pdb.Delete(pItem.DatabaseID.Value);
                    }
                    
            }
            catch (Exception exc)
            {
                 //If it fails, it really doesn't matter
            }


            // Exceptions from AddItem or from sdp.Insert are not caught. The seed record is
            // written last, so if an insert fails the seed stays unrecorded, and the next call
            // cleans up and tries again.
            this.AddItem(pdb, vdb);

            var obj = new DatabaseUpdateItem() { AppliedDate = DateTime.Now, SeedName = this.SeedName, TableName = this.TableName };
            sdp.Insert(obj);
             
        }

        private void AddItem(IDataProviderProvider pdb, IDataProviderVerbProvider vdb)
        {
            // Builds the provider description. With DateFormat "MM/dd/yyyy", June 16, 2014 formats
            // as 06/16/2014, and DateEncloser and StringEncloser are both a single quote.
            DataProviderType dp = new DataProviderType();
            dp.Driver = "Microsoft dBASE Driver (*.dbf)";
            dp.InsertAllowed = true;
            dp.InsertDate = DateTime.Now;
            dp.Name = "Dbase-FoxPro";
            dp.NumericEncloser = "";
            dp.StoredProcedureAllowed = true;
            dp.StringEncloser = "'";
            dp.DateFormat = "MM/dd/yyyy";
            dp.DateEncloser = "'";
            dp.DriverKeyWords = new string[3] { "Microsoft dBASE Driver (*.dbf)", "dBase", "FoxPro" };
            dp.TableNameRequiredOnFields = true;
            dp.TableQualifier = "";
            dp.UpdateAllowed = true;
            dp.ProviderGUID = this.ID;

            // The key returned by Insert becomes the ProviderID of every verb inserted below.
            var id = pdb.Insert(dp);

            // Only the DriverID, Dbq and Datasource verbs are attached to this provider.
            vdb.Insert(this.DriverID(id));
            vdb.Insert(this.Dbq(id));
            vdb.Insert(this.Datasource(id));
            

        }


        VerbItem UID(int id)
        {
            VerbItem vb = new VerbItem();
            vb.ProviderID = id;
            vb.Description = "User Name";
            vb.Encrypt = false;
            vb.Required = false;
            vb.Verb = "UID";
            return vb;
        }

        VerbItem PWD(int id)
        {
            VerbItem vb = new VerbItem();
            vb.ProviderID = id;
            vb.Description = "Password";
            // Marks the password value for encryption, unlike the other verb builders.
            vb.Encrypt = true;
            vb.Required = false;
            vb.Verb = "Pwd";
            return vb;
        }

        VerbItem DriverID(int id)
        {
            VerbItem vb = new VerbItem();
            vb.ProviderID = id;
            vb.Description = "Driver ID";
            vb.Encrypt = false;
            vb.Required = false;
            vb.Verb = "Driver ID";
            return vb;
        }

        VerbItem Dbq(int id)
        {
            VerbItem vb = new VerbItem();
            vb.ProviderID = id;
            vb.Description = "Dbq Path";
            vb.Encrypt = false;
            vb.Required = false;
            // Dbq is the only verb built here with FileBrowser set.
            vb.FileBrowser = true;
            vb.Verb = "Dbq"; 
            return vb;
        }


        VerbItem Datasource(int id)
        {
            VerbItem vb = new VerbItem();
            vb.ProviderID = id;
            vb.Description = "datasource";
            vb.Encrypt = false;
            vb.Required = false;
            vb.Verb = "datsource";
            return vb;
        }


        // ReSharper disable InconsistentNaming
        private bool loggingEnabled
        {
            get
            {
                // Returns false when no logger is set, so LogItem skips logging instead of calling
                // through a null reference.
                if (this._logger == null)
                    return false;

                return this._logger.LoggingEnabled();

            }

        }

        /// <summary>
        /// By default this logs at low priority as a verbose event with id 1, and only when the
        /// logger reports that logging is enabled.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Verbose, int id = 1)
        {
            if (this.loggingEnabled)
                this._logger.Log(message, "Import Provider ODBC", p, id, e);

        }


        public ILogger Logger
        {
            get
            { return this._logger; }
            // This setter, along with the two below it, fills the dependencies that the
            // parameterless constructor leaves null.
            set
            {
                this._logger = value;
            }
        }


        public IUnityContainer Container
        {
            get
            { return this._Container; }
            set
            {
                this._Container = value;
            }
        }



        public IEventAggregator EventAggregator
        {
            get
            { return this._EventAggregator; }
            set
            {
                this._EventAggregator = value;
            }
        }

        // ReSharper restore InconsistentNaming

    }
}
