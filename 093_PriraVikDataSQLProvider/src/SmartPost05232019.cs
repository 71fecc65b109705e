/*
 * Replaces the whole contents of the SmartPost hub table with a fixed list of hub IDs and names,
 * as a one-time database seed. Seed resolves a seed-record provider and a hub provider from the
 * container and returns early if either is null or the seed name is already recorded. Otherwise it
 * stamps the hub provider with the job GUID, deletes every stored hub, inserts the list, and then
 * records a DatabaseUpdateItem so later runs see the seed as applied. Container, and Logger for
 * the error paths, must be set before Seed is called, either through the three-argument
 * constructor or through the properties.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.BusinessObjects;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Seed name, table name and ID are constants, so every instance describes the same seed.
    /// </summary>
    public class SmartPost05232019 : ISeedDatabase
    {
        /// <summary>
        /// These fields back the public properties and stay null when the parameterless constructor
        /// is used.
        /// </summary>
        ILogger _logger;
        IUnityContainer _Container;
        IEventAggregator _EventAggregator;
        /// <summary>
        /// Logger object
        /// </summary>
        public PriraVik.Client.Infrastructure.Adapters.Logging.ILogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }
        /// <summary>
        /// Container object
        /// </summary>
        public IUnityContainer Container
        {
            get { return _Container; }
            set { _Container = value; }
        }

        /// <summary>
        /// Event Aggregator object
        /// </summary>
        public IEventAggregator EventAggregator
        {
            get { return _EventAggregator; }
            set { _EventAggregator = value; }
        }
        /// <summary>
        /// A Date Stamp to determine if the seed has been applied to the database.
        /// </summary>
        public DateTime SeedCreateDate 
        { 
            get 
            {
                // A fixed stamp rather than the current time; DescriptiveText formats it as
                // month/day/year.
                return new DateTime(2019, 5, 23);
            }
        }
        /// <summary>
        /// The name of the seed. Typically the Tablename plus the date.
        /// </summary>
        public string SeedName
        {
            get
            {
                // SeedExists checks for this key and the update record stores it, so changing it
                // makes the seed run again on databases that already hold it.
                return "SmartPostHubs_20190523";
            }
        }
        /// <summary>
        /// The name of the table which is updated by this seed.
        /// </summary>
        public string TableName
        {
            get
            {
                return "SmartPostHubs";
            }
        }

        /// <summary>
        /// Leaves logger, container and aggregator null; Seed then fails on _Container unless
        /// Container is assigned first.
        /// </summary>
        public SmartPost05232019()
        {
        }

        public SmartPost05232019(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {
            _logger = logger;
            _Container = container;
            _EventAggregator = eventAggregator;
        }


        /// <summary>
        /// A value identifying the seed. 
        /// </summary>
        public string ID
        {
            get
            {
                return "SP_20190523_NZ";
            }
        }
        /// <summary>
        /// Descriptive text detailing what is done to the database tables.
        /// </summary>
        public string DescriptiveText
        {
            get
            {
                return "Populates SmartPost Hubs as of " + this.SeedCreateDate.ToString("MM/dd/yyyy");
            }
        }
        /// <summary>
        /// Initialize data items in the tables that are created by the schema scripts.
        /// </summary>
        public void Seed(string GUID)
        {
            // Both providers are resolved before either check, so a missing one can be reported on
            // its own.
            IDatabaseUpdateSeedProvider dbUpdateProvider = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            ISmartPostHubProvider hubProvider = _Container.Resolve<ISmartPostHubProvider>();

            if (dbUpdateProvider == null)
            {
                // Logs at high priority with event id 556, then returns without touching any data.
                _logger.Log("Seed Database is missing.", "Shell", Priority.High, 556, TraceEventType.Error);
                return;
            }
            if ( hubProvider == null )
            {
                _logger.Log("SmartPost Hub Database is missing.", "Shell", Priority.High, 556, TraceEventType.Error);
                return;
            }
            // Makes the seed idempotent: once the record inserted at the end of this method
            // exists, later calls return here.
            if (dbUpdateProvider.SeedExists(SeedName))
            {
                return;
            }
            // Set before any delete or insert so those writes are tagged with this job's GUID.
            hubProvider.JobUpdateGUID = GUID;

            // Delete all hubs
            IEnumerable<SmartPostHub> hubs = hubProvider.Get();
            foreach (SmartPostHub h in hubs)
            {
                // Reads DatabaseID.Value, so a stored hub without a database ID throws here,
                // before any insert.
                hubProvider.Delete(h.DatabaseID.Value);
            }

            // Add all items
            AddItem(5186,"Scranton PA (SCPA)",hubProvider);
            AddItem(5602,"Wheeling IL (WHIL)",hubProvider);
            AddItem(5097,"South Brunswick NJ (SBNJ)",hubProvider);
            AddItem(5303,"Atlanta GA (ATGA)",hubProvider);
            AddItem(5281,"Charlotte NC (CHNC)",hubProvider);
            AddItem(5648,"Kansas City MO (KCKS)",hubProvider);
            AddItem(5751,"Dallas TX (DLTX)",hubProvider);
            AddItem(5771,"Houston TX (HOTX)",hubProvider);
            AddItem(5802,"Denver CO (DNCO)",hubProvider);
            AddItem(5843,"Salt Lake City UT (SCUT)",hubProvider);
            AddItem(5854,"Phoenix AZ (PHAZ)",hubProvider);
            AddItem(5902,"Los Angeles CA (LACA)",hubProvider);
            AddItem(5929,"Chino CA (CACO)",hubProvider);
            AddItem(5958,"Sacramento CA (SACA)",hubProvider);
            AddItem(5983,"Seattle WA (SEWA)",hubProvider);
            AddItem(5015,"Northborough MA (NOMA)",hubProvider);
            AddItem(5087,"Edison NJ (EDNJ)",hubProvider);
            AddItem(5150,"Pittsburgh PA (PTPA)",hubProvider);
            AddItem(5185,"Allentown PA (ALPA)",hubProvider);
            AddItem(5254,"Martinsburg WV (MAWV)",hubProvider);
            AddItem(5327,"Orlando FL (ORFL)",hubProvider);
            AddItem(5379,"Memphis TN (METN)",hubProvider);
            AddItem(5431,"Grove City OH (GCOH)",hubProvider);
            AddItem(5465,"Indianapolis IN (ININ)",hubProvider);
            AddItem(5481,"Detroit MI (DTMI)",hubProvider);
            AddItem(5531,"New Berlin WI (NTWI)",hubProvider);
            AddItem(5552,"Minneapolis MN (MPMN)",hubProvider);
            AddItem(5631,"Saint Louis MO (STMO)",hubProvider);
            AddItem(5336,"Tampa FL (TAFL)",hubProvider);
            AddItem(5061,"Windsor CT (WICT)",hubProvider);
            AddItem(5893,"Reno NV (RENV)",hubProvider);
            AddItem(5436,"Groveport OH (GPOH)",hubProvider);
            
            // Written only after every insert has succeeded; AppliedDate is local time, not UTC.
            DatabaseUpdateItem updateItem = new DatabaseUpdateItem();
            updateItem.AppliedDate = System.DateTime.Now;
            updateItem.SeedName = SeedName;
            updateItem.TableName = TableName;
            dbUpdateProvider.Insert(updateItem);
        }

        /// <summary>
        /// Inserts one hub from an ID and display name; any exception from the provider is rethrown
        /// to Seed, which stops the remaining inserts.
        /// </summary>
        private void AddItem(int hubID, string city, ISmartPostHubProvider provider)
        {
            try
            {
                provider.Insert(new SmartPostHub()
                {
                    HubID = hubID,
                    HubName = city
                });
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Logs only when a logger is set and reports logging enabled. Defaults are Medium
        /// priority, the Stop event type and id 1, under the "Shell" category.
        /// </summary>
        void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Stop, int id = 1)
        {
            if (_logger != null && _logger.LoggingEnabled())
            {
                _logger.Log(message, "Shell", p, id, e);
            }
        }
    }
}
