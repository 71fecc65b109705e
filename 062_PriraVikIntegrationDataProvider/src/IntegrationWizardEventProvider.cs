using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Integration.Business.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace PriraVik.Integration.DataProvider
{
    /// <summary>
    /// The IntegrationWizard is the data provider for the Database, it's used to provide DAL access
    /// </summary>
    public class IntegrationWizardEventProvider : IIntegrationWizardEventProvider, IUpdateDate
    {
        #region Member Variables

        private string _connectionString;
        private string _provider;
        private ILogger _logger;
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public IntegrationWizardEventProvider(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _logger = logger;

            //Lookup the database connection string from the settings save file.
            DatabaseConnection l_dc = new DatabaseConnection();
            l_dc.Load(SettingsImplementationLevel.Global, "");
            _connectionString = l_dc.ConnectionString;
            _provider = l_dc.Provider;
        }

        #endregion

        #region Public Properties

        public DbConnection Connection
        {
            get
            {
                // Each read of this property makes a new, unopened connection from the provider
                // name and connection string loaded in the constructor. Every data context here
                // takes its own connection.
                DbConnection l_c = DbProviderFactories.GetFactory(_provider).CreateConnection();
                l_c.ConnectionString = _connectionString;
                return l_c;
            }
        }

        /// <summary>
        /// With no logger set, logging is turned off instead of failing.
        /// </summary>
        private bool loggingEnabled { get { return (object)_logger == null ? false : _logger.LoggingEnabled(); } }

        #endregion

        #region Protected Methods

        #region Implementing IIntegrationWizardEventProvider

        public int Insert(WizardEvent evt)
        {
            Exception lastex = null;
            int newID = -1;
            using (IntegrationWizardEventEntities item = new IntegrationWizardEventEntities(this.Connection))
            {
                try
                {
                    IntegrationWizardEvent evtItem = new IntegrationWizardEvent();

                    evtItem.Description = EventText(evt);
                    // ListeningEventID is always written with the fixed value "Obsolete".
                    // Listened-for triggers are loaded through the sub item provider instead.
                    evtItem.ListeningEventID = "Obsolete";
                    // Text over 320 characters is cut to 319, so text of exactly 320 is kept. This
                    // is the limit FormatItem relies on when it splits title and text again.
                    if (evtItem.Description.Length > 320)
                    {
                        evtItem.Description = evtItem.Description.Substring(0, 319);
                    }

                    //Log the title to the description field.
                    if (evt.Description.Trim().Length > 80) { evt.Description = evt.Description.Trim().Substring(0, 78); }
                    // The title goes first, then "^~^", then the event text, so FormatItem can
                    // split them back apart. A title of at most 78 characters plus the 3-character
                    // marker and at most 319 characters of text gives at most 400 characters.
                    evtItem.Description = evt.Description.Trim() + "^~^" + evtItem.Description;
                    evtItem.InsertDate = evt.CreateDate;
                    evtItem.IntegrationID = evt.IntegrationID;
                    item.IntegrationWizardEvents.Add(evtItem);
                    // SaveChanges fills in the database-generated ID, so newID is read only after
                    // it. A failure leaves newID at -1, but the exception is rethrown after the
                    // context is disposed.
                    item.SaveChanges();
                    newID = evtItem.ID;

                    //Logging
                    LogItem($"Integration Wizard Event `{evtItem.ID}` Added.", Priority.Medium, TraceEventType.Information);
                }
                catch (Exception ex)
                {
                    // The wrapped message lists every nested exception message, because Entity
                    // Framework often places the useful detail in an inner exception.
                    lastex = new Exception(GetException(ex), ex);
                    LogItem(lastex.Message, Priority.Critical, TraceEventType.Error, 2); //Critical Error
                }
            }
            if (lastex != null) { throw lastex; }
            return newID;
        }

        /// <summary>
        /// Builds one "Error: ..." line for each exception in the InnerException chain, outermost
        /// first, each on its own new line.
        /// </summary>
        public static string GetException(Exception ex)
        {
            string strExceptions = "";

            strExceptions = Environment.NewLine + "Error: " + ex.Message + Environment.NewLine;

            if (ex.InnerException != null)
            {
                strExceptions += GetException(ex.InnerException);
            }

            return strExceptions;
        }

        /// <summary>
        /// This deletes the item from the DB.
        /// </summary>
        /// <param name="ID"></param>
        public void Delete(int ID)
        {
            Exception lastex = null;
            using (IntegrationWizardEventEntities item = new IntegrationWizardEventEntities(this.Connection))
            {
                try
                {
                    // ID is the key, so this finds at most one row. If there are none, SaveChanges
                    // does nothing and no error is raised.
                    List<IntegrationWizardEvent> l_items = item.IntegrationWizardEvents.Where(x => x.ID == ID).ToList();

                    foreach (IntegrationWizardEvent l_evt in l_items)
                    {
                        //Remove the Parent item from the Master Table
                        item.IntegrationWizardEvents.Remove(l_evt);

                        //Log
                        LogItem($"Integration Event Item `{ID}` deleted.", Priority.Medium, TraceEventType.Information);
                    }
                    // The delete is done in a single SaveChanges after the loop. The log entry
                    // above is written before the save, so it can appear even when the save fails.
                    item.SaveChanges();
                }
                catch (Exception ex)
                {
                    lastex = new Exception("Error deleting Integration Event Item: " + ex.Message + GetException(ex), ex);
                    LogItem(lastex.Message, Priority.Critical, TraceEventType.Error, 2); //Critical Error
                }
            }
            if (lastex != null) { throw lastex; }
        }

        /// <summary>
        /// This LogItem method passes data of the current task/events to the Logger. 
        /// </summary>
        /// <param name="message"></param>
        /// <param name="p"></param>
        /// <param name="e"></param>
        /// <param name="id"></param>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message,
                         "Link Data Provider",
                         p,
                         id,
                         e
                         );
            }
        }

        /// <summary>
        /// This method gets all records from Integration Wizard Event.
        /// </summary>
        /// <returns></returns>
        public List<WizardEvent> Get()
        {
            //Create a collection of WizardEvent to store all records.
            List<WizardEvent> l_item = new List<WizardEvent>();

            using (IntegrationWizardEventEntities item = new IntegrationWizardEventEntities(Connection))
            {
                //The var list selects all records.
                var list = from a in item.IntegrationWizardEvents
                           select a;

                foreach (var itm in list)
                {
                    l_item.Add(FormatItem(itm));
                }
            }
            return l_item;
        }

        public List<WizardEvent> LoadIntegrationEvents(int integrationID)
        {
            //Create a collection of WizardEvent to store the records of the integration.
            List<WizardEvent> l_item = new List<WizardEvent>();

            IIntegrationWizardEventSubItemProvider SubProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            using (IntegrationWizardEventEntities items = new IntegrationWizardEventEntities(Connection))
            {
                l_item = (from a in items.IntegrationWizardEvents
                          where a.IntegrationID == integrationID
                          select a).ToList().Select(x => FormatItem(x)).ToList();
            }

            foreach (WizardEvent item in l_item)
            {
                //Now we look up and populate the event collection by traversing the various tables and populating
                //the collection dynamically. 
                if (item.DatabaseID.HasValue)
                {
                    List<WizardEventSubItem> l_events = SubProvider.GetEvent(item.DatabaseID.Value);
                    foreach (WizardEventSubItem l_event in l_events)
                    {
                        // Sub item types other than these three are ignored.
                        switch (l_event.ItemType)
                        {
                            case SubItemType.ActionItem:
                                item.ActionSettings.Add(l_event.Item);
                                break;
                            case SubItemType.Event:
                                ListeningEventItem listeningEvent = new ListeningEventItem
                                {
                                    EventDescription = l_event.Name,
                                    EventListeningID = l_event.UniqueID,
                                    EventSettings = l_event.Item
                                };
                                item.Events.Add(listeningEvent);
                                break;
                            case SubItemType.LogicItem:
                                var l_logic = new LogicItem();
                                l_logic.Setting = l_event.Item;
                                l_logic.JoinType = l_event.JoinType;
                                item.LogicSettings.Add(l_logic);
                                break;
                        }
                    }
                }
            }
            return l_item;
        }

        /// <summary>
        /// This retrieves a record from the database for complex traversal.
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public WizardEvent Get(int ID)
        {
            Exception lastex = null;
            WizardEvent l_item = null;
            using (IntegrationWizardEventEntities items = new IntegrationWizardEventEntities(Connection))
            {
                List<IntegrationWizardEvent> l_items = items.IntegrationWizardEvents.Where(a => a.ID == ID).ToList();
                // Both zero rows and duplicate rows are treated as an error. The exception is
                // thrown only after the context is disposed.
                if (l_items.Count == 1)
                {
                    l_item = FormatItem(l_items[0]);
                }
                else
                {
                    lastex = new Exception("A unique item was not returned from the database.");
                }
            }
            if (lastex != null) { throw lastex; }

            // Sub items are read after the context is closed, so the sub item provider uses its
            // own connection.
            IIntegrationWizardEventSubItemProvider SubProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            //Now we look up and populate the event collection by traversing the various tables and populating
            //the collection dynamically. 
            List<WizardEventSubItem> l_events = SubProvider.GetEvent(ID);
            foreach (WizardEventSubItem l_event in l_events)
            {
                switch (l_event.ItemType)
                {
                    case SubItemType.ActionItem:
                        l_item.ActionSettings.Add(l_event.Item);
                        break;
                    case SubItemType.Event:
                        var listeningEvent = new ListeningEventItem();
                        listeningEvent.EventDescription = l_event.Name;
                        listeningEvent.EventListeningID = l_event.UniqueID;
                        listeningEvent.EventSettings = l_event.Item;
                        l_item.Events.Add(listeningEvent);
                        break;
                    case SubItemType.LogicItem:
                        var logicItem = new LogicItem();
                        logicItem.JoinType = l_event.JoinType;
                        // As in LoadIntegrationEvents, this stores l_event.Item as the
                        // Setting.
                        logicItem.Setting = l_event.Item;
                        l_item.LogicSettings.Add(logicItem);
                        break;
                }
            }

            return l_item;
        }

        public void UpdateDate(int id)
        {
            Exception lastex = null;
            using (IntegrationWizardEventEntities item = new IntegrationWizardEventEntities(this.Connection))
            {
                try
                {
                    //The var evt is the record with the given ID.
                    var evt = (from a in item.IntegrationWizardEvents
                               where a.ID == id
                               select a).Single();

                    // Only the timestamp changes. Single throws if no row, or more than one row,
                    // has this id.
                    evt.InsertDate = DateTime.Now;

                    item.SaveChanges();

                    //Logging
                    LogItem($"Update DateIntegration Wizard Event  `{evt.ID}` Updated.", Priority.Medium, TraceEventType.Information);
                }
                catch (Exception ex)
                {
                    lastex = new Exception(GetException(ex) + "Error updating Integration Wizard Parent ID: " + ex.Message, ex);
                    LogItem(lastex.Message, Priority.Critical, TraceEventType.Error, 2); //Critical Error
                }
            }
            if (lastex != null) { throw lastex; }
        }

        public void Update(WizardEvent evt)
        {
            Exception lastex = null;
            using (IntegrationWizardEventEntities item = new IntegrationWizardEventEntities(this.Connection))
            {
                try
                {
                    //The var evtItem is the record with the event's database ID.
                    var evtItem = (from a in item.IntegrationWizardEvents
                                   where a.ID == evt.DatabaseID
                                   select a).Single();
                    evtItem.Description = EventText(evt);
                    // The 400 cut can never matter here, because any text over 320 is then cut to
                    // 319. The stored result is the same as in Insert.
                    if (evtItem.Description.Length > 400)
                    {
                        evtItem.Description = evtItem.Description.Substring(0, 399);
                    }

                    if (evtItem.Description.Length > 320)
                    {
                        evtItem.Description = evtItem.Description.Substring(0, 319);
                    }

                    if (evt.Description.Trim().Length > 80) { evt.Description = evt.Description.Trim().Substring(0, 78); }
                    evtItem.Description = evt.Description.Trim() + "^~^" + evtItem.Description;

                    evtItem.IntegrationID = evt.IntegrationID;
                    // Update always stamps the current time and drops the caller's CreateDate,
                    // unlike Insert, which stores evt.CreateDate.
                    evtItem.InsertDate = DateTime.Now;

                    item.SaveChanges();

                    //Logging
                    LogItem($"Integration Wizard Event  `{evtItem.ID}` Updated.", Priority.Medium, TraceEventType.Information);
                }
                catch (Exception ex)
                {
                    lastex = new Exception(GetException(ex) + "Error updating Integration Wizard Parent ID: " + ex.Message, ex);
                    LogItem(lastex.Message, Priority.Critical, TraceEventType.Error, 2); //Critical Error
                }
            }
            if (lastex != null) { throw lastex; }
        }

        /// <summary>
        /// The event text stored after the title: the event's own text or, as the event editor and
        /// the quick creates give none, the descriptions of what it listens to and runs.
        /// </summary>
        private static string EventText(WizardEvent evt)
        {
            if (!string.IsNullOrEmpty(evt.EventDescriptions)) { return evt.EventDescriptions; }
            return string.Join(", ", evt.Events.Select(k => k.EventDescription));
        }

        private WizardEvent FormatItem(IntegrationWizardEvent a)
        {
            if (a == null) { return null; }

            var l_item = new WizardEvent();
            l_item.CreateDate = a.InsertDate;
            l_item.DatabaseID = a.ID;
            l_item.EventDescriptions = a.Description;
            l_item.IntegrationID = a.IntegrationID;

            // The stored Description is the title and the event text joined by "^~^", either of
            // which may be empty. Rows without the marker keep the whole text in EventDescriptions
            // and no title. Example: "Nightly sync^~^Runs at close" gives title "Nightly sync" and
            // text "Runs at close"; "Nightly sync^~^" gives the title and no text.
            if (l_item.EventDescriptions.Contains("^~^"))
            {
                string[] items = l_item.EventDescriptions.Split(new string[] { "^~^" }, StringSplitOptions.None);
                if (items.Length > 1)
                {
                    l_item.Description = items[0];
                    l_item.EventDescriptions = items[1];
                }
            }

            return l_item;
        }

        /// <summary>
        /// This deletes a group of records from the Integration Event table.
        /// </summary>
        /// <param name="id"></param>
        public void DeleteParent(int id)
        {
            //The ids to be deleted.
            List<int> ids = new List<int>();

            Exception lastex = null;

            using (IntegrationWizardEventEntities item = new IntegrationWizardEventEntities(this.Connection))
            {
                try
                {
                    //The var list is to collect all the records to delete.
                    var list = from a in item.IntegrationWizardEvents
                               select a;
                    // Every row is read and filtered in memory on IntegrationID.
                    foreach (IntegrationWizardEvent evt in list)
                    {
                        if (evt.IntegrationID == id)
                        {
                            ids.Add(evt.ID);
                        }
                    }
                }
                catch (Exception ex)
                {
                    lastex = new Exception("Error updating Integration Wizard Parent ID: " + ex.Message + GetException(ex), ex);
                    LogItem(lastex.Message, Priority.Critical, TraceEventType.Error, 2); //Critical Error
                }
            }
            // The collected IDs are deleted one at a time after the reading context is closed,
            // each with its own context. If one Delete fails it throws, and the IDs after it are
            // not deleted.
            foreach (int myID in ids)
            {
                Delete(myID);
            }

            // An error while reading is thrown only after any IDs collected before it have been
            // deleted.
            if (lastex != null) { throw lastex; }
        }

        #endregion

        #endregion
    }
}
