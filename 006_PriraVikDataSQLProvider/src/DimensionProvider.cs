/*
 * Stores box dimension records in a database through Entity Framework and converts them to and
 * from the BoxItem and DimensionItem business objects. The constructor reads the connection
 * settings once, and every operation then opens a fresh DimensionEntities context over a new
 * connection from the Connection property. Reads merge global, user and group rows. Inserts and
 * updates validate the item, clamp its sides, write the row, then log and publish a change event
 * on the UI dispatcher. Import sets a flag that suppresses those events for one call, and
 * PurgeSource maps import scopes onto the bulk Delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using PriraVik.BusinessObjects;
using System.Windows;
using PriraVik.Client.Infrastructure.Settings;
using System.Data.Entity;

using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using System.Data.Entity.Core.EntityClient;
using Enums = PriraVik.BusinessObjects.Enums;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Serves three provider interfaces from one table: IDimensionProvider works with
    /// DimensionItem, IBoxProvider with BoxItem, and IImportableProvider feeds imported objects
    /// into the same insert path.
    /// </summary>
    public class DimensionProvider : IDimensionProvider, IImportableProvider, IBoxProvider
    {
        /// <summary>
        /// Connection string and provider invariant name, copied from the loaded DatabaseConnection
        /// settings in the constructor and not changed afterwards.
        /// </summary>
        private string _connectionString;
        private string _provider;
        /// <summary>
        /// True only while Import runs; FireDatabaseEvent checks it and skips publishing, so
        /// imported rows raise no change events.
        /// </summary>
        private bool _Import = false;
        private ILogger _logger;
        /// <summary>
        /// May be null, in which case FireDatabaseEvent publishes nothing.
        /// </summary>
        private IEventAggregator _eventaggregator;

        public DimensionProvider(ILogger logger, IEventAggregator eventaggregator)
        {

            // Settings are read only here, so a provider created before the settings change keeps
            // the old connection until a new provider is built.
            DatabaseConnection dbsets = new DatabaseConnection();
            dbsets.Load();
            _eventaggregator = eventaggregator;
       
            _connectionString = dbsets.ConnectionString;
            _provider = dbsets.Provider;
            _logger = logger;
         
        
        }


        /// <summary>
        /// Each read builds a new, unopened connection from the provider factory named by
        /// _provider; every context below gets its own, and DeleteItem passes a further one to
        /// SecuredItemProvider.
        /// </summary>
        public DbConnection Connection
        {
            get
            {

                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;



            }
        }

        #region Helpers
        //helper loging boolean
        private bool loggingEnabled { get { if (_logger == null) return false; else return _logger.LoggingEnabled(); } }

        /// <summary>
        /// Publishes a DatabaseUpdateEvent describing a change to a table. Dimension entities are
        /// converted to BoxItem first so subscribers receive the business object, with no user or
        /// group ID set. Publishing is queued with BeginInvoke on the application dispatcher, so it
        /// runs later on the UI thread while the caller carries on.
        /// </summary>
        private void FireDatabaseEvent(string DatabaseName, object item, PriraVik.Client.Infrastructure.DataProviders.DatabaseAction action)
        {


            // Failures while building or queuing the event, such as having no current WPF
            // Application, are caught and dropped so event publishing does not turn a finished
            // database write into an error.
            try
            {
                //if the event aggregator doesn't exist, return
                if (_eventaggregator == null)
                    return;
                //If this is the import process, return
                if (_Import == true)
                    return;
                //create our event payload
                PriraVik.Client.Infrastructure.Events.DatabaseUpdatePayload payload = new Client.Infrastructure.Events.DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = DatabaseName;
                payload.Item = item;
                if (item is Dimension)
                {
                    PriraVik.BusinessObjects.BoxItem boxItem = FormatItem(((Dimension)item));
                    payload.Item = boxItem;
                }
                //publish the event
            
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                }));
            }
            catch (Exception ex)
            {

            }
        }

        //helper to log to ILogger
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {


            if (loggingEnabled)
            {

                // Every entry is tagged with the source "SQL Data Provider"; callers in this class
                // use id 2 for errors and 3 for validation warnings.
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }



        //Formats the object from what is stored in the database to the custom PriraVik Data Objects
        private BoxItem FormatItem(Dimension item, int? user = null, int? group = null)
        {

            // Builds a BoxItem from a Dimension row: the name column becomes ID and the row key
            // becomes DatabaseID, while user and group are whatever the caller passes, so Get sets
            // the user only for user rows and the group only for group rows.
            BoxItem dbitem = new BoxItem();

           
            dbitem.Length = item.Length;
            dbitem.Width = item.Width;
            dbitem.Height = item.Height;
            dbitem.DatabaseID = item.ID;
            dbitem.ID = item.Name;
            dbitem.UserID = user;
            dbitem.GroupID = group;
            // Units text is trimmed and upper-cased before it is compared, so " cm " reads as
            // centimeters while any other text, such as "IN", reads as inches.
            dbitem.Code = item.Code;
            //set units
            if (item.Units.ToUpper().Trim() == "CM")
                dbitem.Units = Enums.DimensionMeasurementType.Centimeters;
            else
                dbitem.Units = Enums.DimensionMeasurementType.Inches;

            // These presets survive only when the matching text column is null; a non-null string
            // that TryParse cannot read leaves the enum's zero value instead.
            PriraVik.BusinessObjects.Enums.CurrencyOptions currencyType = Enums.CurrencyOptions.UnknownCurrency;
            PriraVik.BusinessObjects.Enums.WeightType weightType = Enums.WeightType.Kilograms;
            Enums.VolumeType vtype = Enums.VolumeType.Unknown;

            //set declared value
            if (item.Amount.HasValue && item.Amount.Value > 0)
            {
                // Only a positive amount is kept; a zero, negative or missing amount gives a Money
                // of 0 with UnknownCurrency, so DeclaredValue is never null on the returned item.
                dbitem.DeclaredValue = new Money();
                dbitem.DeclaredValue.Amount = Convert.ToDecimal(item.Amount.Value);
                if (item.Currency != null)
                    Enum.TryParse<PriraVik.BusinessObjects.Enums.CurrencyOptions>(item.Currency, out currencyType);

                dbitem.DeclaredValue.Currency = currencyType;
            }
            else
            {
                dbitem.DeclaredValue = new Money();
                dbitem.DeclaredValue.Currency = PriraVik.BusinessObjects.Enums.CurrencyOptions.UnknownCurrency;
                dbitem.DeclaredValue.Amount = 0.0M;
            }

            //set weights
            if (item.Weight.HasValue && item.Weight.Value > 0)
            {
                // Weight follows the same rule: a missing or non-positive weight becomes 0
                // kilograms, and a positive one keeps its stored unit text if that parses.
                dbitem.Weight = new Weights();
                dbitem.Weight.Weight = Convert.ToDouble(item.Weight.Value);
                if (item.WeightType != null)
                    Enum.TryParse<PriraVik.BusinessObjects.Enums.WeightType>(item.WeightType, out weightType);

                dbitem.Weight.Units = weightType;
            }
            else
            {
                dbitem.Weight = new Weights();
                dbitem.Weight.Weight = 0.0;
                dbitem.Weight.Units = Enums.WeightType.Kilograms;
            }

            //set Volumes

            if (item.Volume.HasValue && item.Volume.Value > 0)
            {
                // Volume likewise: a missing or non-positive amount gives 0 with
                // VolumeType.Unknown, whatever the VolumeUnits column holds.
                dbitem.Volume = new Volume();
                dbitem.Volume.Amount = Convert.ToDouble(item.Volume.Value);
                if (item.VolumeUnits != null)
                    Enum.TryParse<PriraVik.BusinessObjects.Enums.VolumeType>(item.VolumeUnits, out vtype);

                dbitem.Volume.Units = vtype;
            }
            else
            {
                dbitem.Volume = new Volume();
                dbitem.Volume.Amount = 0.0;
                dbitem.Volume.Units = Enums.VolumeType.Unknown;
            }








            return dbitem;

        }


        //helper to reduce duplicated code.  

        private string ValidateFieldLength(ref DimensionItem item)
        {

            // Normalises and checks a DimensionItem, returning an empty string when it passes or a
            // message otherwise. The changes land on the caller's object: a null ID becomes empty
            // and any side below 1 is raised to 1, so a Height of 0 is stored as 1. Clamping
            // happens before the name check, so an item rejected for its name has already been
            // modified.
            string Message = "";

            if (item == null)
                return "cannot insert null object";
            if (item.ID == null)
                item.ID = "";


            if (item.Height < 1) item.Height = 1;
            if (item.Width < 1) item.Width = 1;
            if (item.Length < 1) item.Length = 1;



            // A name of exactly 40 characters passes; 41 or more returns the message.
            if (item.ID.Length > 40)
                return "Name cannot be more than 40 characters\n";
            return Message;
        }

        #endregion
        #region IDimensionProvider
        /// <summary>
        /// Wraps the item in a new BoxItem and hands it to the BoxItem overload, which does the
        /// validation, duplicate-name check, logging and event; a null item is ignored without
        /// error.
        /// </summary>
        public void Insert(DimensionItem item, int? user, int? group)
        {
            if (item != null)
            {


                PriraVik.BusinessObjects.BoxItem box = new PriraVik.BusinessObjects.BoxItem(item);
                this.Insert(box, user, group);


            }
        }



        /// <summary>
        /// Removes rows by scope: User selects that user's rows with no group, Group selects that
        /// group's rows with no user, and Global selects rows with neither. The scopes add up, so
        /// passing all three deletes all three sets, while rows that have both a user and a group
        /// set match none of them.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            // IDs are gathered first and this context is closed before any delete, because
            // DeleteItem opens its own context for each row.
            List<int> IDS = new List<int>();
            using (var ctx = new DimensionEntities(Connection))
            {

                if (User.HasValue)
                {
                    var result = ctx.Dimensions.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => a.ID);
                    if (result != null)
                    {
                        foreach (int r in result.ToList())
                        {
                            IDS.Add(r);
                        }

                    }



                }
                if (Group.HasValue)
                {
                    var result = ctx.Dimensions.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID);
                    if (result != null)
                    {
                        foreach (int r in result.ToList())
                        {
                            IDS.Add(r);
                        }

                    }
                }
                if (Global == true)
                {
                    var result = ctx.Dimensions.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);
                    if (result != null)
                    {
                        foreach (int r in result.ToList())
                        {
                            IDS.Add(r);
                        }

                    }
                }

            }


            // Each row is deleted on its own, and a failure is swallowed so the remaining IDs are
            // still tried; DeleteItem has already logged the error.
            foreach (int id in IDS)
            {
                try
                {

                    DeleteItem(id);
                }
                catch (Exception ex)
                {

                }
            }


        }
        /// <summary>
        /// Deletes the specified item based on the ID.
        /// </summary>
        /// <param name="id">ID of the item to be removed</param>
        public void Delete( int id)
        {
            // Only rows with this ID are removed, and an ID with no row removes nothing without
            // error.
            this.DeleteItem(id);

        }


        /// <summary>
        /// A null id removes every row in the table; otherwise only rows with that ID are removed.
        /// For each row the secured-item link is removed first through SecuredItemProvider, then
        /// the row is marked for removal, logged and announced, and the context is saved once after
        /// the loop.
        /// </summary>
        private void DeleteItem(int? id)
        {

            Exception error = null;
            using (DimensionEntities ctx = new DimensionEntities(Connection))
            {

                try
                {
                    List<Dimension> items = new List<Dimension>();
                    if (id == null)
                        items = ctx.Dimensions.ToList();
                    else
                        items = ctx.Dimensions.Where(a => a.ID == id).ToList();

                    foreach (var dimension in items)
                    {
                        SecuredItemProvider.RemoveSecuredConnection(Connection, SecuredTables.Dimensions, dimension.ID, _logger);
                        ctx.Dimensions.Remove(dimension);
                        LogItem("Dimension `" + dimension.ID.ToString() + "` deleted.", Priority.Medium, TraceEventType.Information);
                        FireDatabaseEvent("DIMENSIONS", dimension, PriraVik.Client.Infrastructure.DataProviders.DatabaseAction.Del);
                    }


                    ctx.SaveChanges();
                }
                catch (Exception e)
                {
                    // The error is wrapped with the original as inner exception and held until the
                    // context is disposed, then rethrown.
                    error = new Exception("Error deleting dimension: " + e.Message.ToString(), e);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);

                }

            }

            if (error != null)
                throw error;

        }




        /// <summary>
        /// returns a list of dimensions associated with the specified user or group ID
        /// </summary>
        /// <param name="User">User ID</param>
        /// <param name="Groups">Group IDS</param>
        /// <returns></returns>
        public List<DimensionItem> Get(int? User, List<int> Groups, bool returnGlobals)
        {

            // Same as the four-argument overload with no ID filter.
            return this.Get(null, User, Groups, returnGlobals);


        }


        public List<DimensionItem> Get(int? id, int? User, List<int> Groups, bool returnGlobals)
        {
            // Reads through the explicit IBoxProvider implementation and casts each BoxItem to
            // DimensionItem, keeping its order by name.
            List<BoxItem> results = ((IBoxProvider)this).Get(id, User, Groups, returnGlobals);
            List<DimensionItem> items = new List<DimensionItem>();
            foreach (BoxItem item in results)
            {
                items.Add((DimensionItem)item);
            }
            return items;


        }


        public void Update(DimensionItem item)
        {

            Exception error = null;
            // Both checks run before either result is tested, so ValidateFieldLength clamps the
            // sides even when Validate has already failed, and Validate's message is the one
            // reported first.
            string message = item.Validate();
            string messag = ValidateFieldLength(ref item);
            if (message.Length > 0)
            {
                string mes = "Dimension Item is not populated correctly\n" + message;
                LogItem(mes, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(mes);

            }
            if (messag.Length > 0)
            {
                string mes = "Dimension Item is not populated correctly\n" + messag;
                LogItem(mes, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(mes);

            }

            using (DimensionEntities ctx = new DimensionEntities(Connection))
            {


                try
                {

                    // Single throws when no row has this DatabaseID, and that is reported as an
                    // update error. Only the sides and units are written here; the row's weight,
                    // declared value, volume and code keep their old values, unlike in the BoxItem
                    // overload.
                    var dimentems = ctx.Dimensions.Single(k => k.ID == item.DatabaseID);

                    dimentems.Height = item.Height;
                    dimentems.Width = item.Width;
                    dimentems.Length = item.Length;
                    // Units are stored as the upper-cased enum member name; FormatItem maps only
                    // the text CM back to centimeters.
                    dimentems.Units = item.Units.MemberName().ToUpper();
                    ctx.SaveChanges();
                    LogItem("Dimension  `" + dimentems.ID.ToString() + "` Updated.", Priority.Medium, TraceEventType.Information);
                    FireDatabaseEvent("DIMENSIONS", dimentems, PriraVik.Client.Infrastructure.DataProviders.DatabaseAction.Update);
                    ctx.SaveChanges();
                }
                catch (Exception e)
                {
                    error = new Exception("Error updating dimension: " + e.Message, e);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);


                }



                if (error != null)
                    throw error;

            }
        }
        #endregion
        #region IImportable 
        /// <summary>
        /// Maps an import scope onto Delete. Negative IDs count as not given, and when neither user
        /// nor group remains only the global rows are purged. For example, user -1 with group 3
        /// deletes group 3's rows, and null with -5 deletes the global rows.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDatabaseType)
        {
            if (user.HasValue && user.Value < 0) user = null;
            if (group.HasValue && group.Value < 0) group = null;

            bool pur = false;
            if (!user.HasValue && !group.HasValue) pur = true;


            this.Delete(user, group, pur);
        }

        /// <summary>
        /// Stores one imported object: a BoxItem goes through the interface insert and a
        /// DimensionItem through the DimensionItem overload, and both reach Insert(BoxItem). Null
        /// is rejected with an exception, and any other type is logged and rejected.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {

            // The import flag is set for this call only and cleared in finally, so later
            // database events from this provider are still published.
            _Import = true;
            try
            {
                if (a == null)
                    throw new Exception("cannot null object into the data store");
                if (a is BoxItem)
                {

                    BoxItem item = (BoxItem)a;
                    ((IBoxProvider)this).Insert(item, user, group);
                }
                else if (a is DimensionItem)
                {
                    DimensionItem item = (DimensionItem)a;
                    this.Insert(item, user, group);
                }
                else
                {
                    LogItem("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.DimensionItem", Priority.High, TraceEventType.Error, 2);
                    throw new Exception("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.DimensionItem");

                }
            }
            finally
            {
                _Import = false;
            }
        }
        #endregion
        #region IBoxProvider
        /// <summary>
        /// Collects rows in three passes, globals first, then the user's own rows, then rows of the
        /// listed groups, and keeps only the first copy of each DatabaseID. The user pass runs only
        /// for IDs of 0 or more and the group pass only for a non-empty list, and rows with both a
        /// user and a group set appear in none of them.
        /// </summary>
        List<BoxItem> IBoxProvider.Get(int? id, int? User, List<int> Groups, bool returnGlobals)
        {
            List<BoxItem> rets = new List<BoxItem>();


            using (DimensionEntities ctx = new DimensionEntities(Connection))
            {



                if (returnGlobals == true)
                {

                    var global = ctx.Dimensions.Where(a => a.UserID == null && a.GroupID == null);
                    if (global != null)
                    {
                        foreach (Dimension item in global.ToList())
                        {
                            if (rets.Count(k => k.DatabaseID == item.ID) < 1)
                            {

                                rets.Add(this.FormatItem(item));

                            }

                        }

                    }
                }
                // A user of -1 or null means no user, so a caller can ask for globals and groups
                // only.
                if (User != null && User.Value > -1)
                {

                    var user = ctx.Dimensions.Where(a => a.UserID == User.Value && a.GroupID == null);
                    foreach (Dimension item in user.ToList())
                    {
                        if (rets.Count(k => k.DatabaseID == item.ID) < 1)
                        {

                            rets.Add(this.FormatItem(item, User.Value));



                        }

                    }

                }
                if (Groups != null && Groups.Count > 0)
                {
                    var groupse = ctx.Dimensions.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));

                    foreach (Dimension item in groupse)
                    {
                        if (rets.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            // Group rows carry their own GroupID on the returned item, while user
                            // rows carry the requested user ID.
                            rets.Add(this.FormatItem(item, null, item.GroupID));
                        }
                    }
                }
            }

            // The id filter is applied only after every visible row has been loaded: with id 7,
            // all rows in scope are read and then narrowed to DatabaseID 7, so an ID outside the
            // caller's scope gives an empty list. Results are sorted by the name held in ID.
            List<BoxItem> returns = rets.Where(k => !id.HasValue || k.DatabaseID == id).OrderBy(k => k.ID).ToList();


            return returns;

        }

        List<BoxItem> IBoxProvider.Get(int? User, List<int> Groups, bool returnGlobals)
        {
            return ((IBoxProvider)this).Get(null, User, Groups, returnGlobals);

        }

        /// <summary>
        /// Validates the item as a DimensionItem, rejects a name already present in any row, then
        /// writes a new row owned by the given user and group. After saving, the generated key is
        /// copied into the item's DatabaseID before the event and log entry are raised.
        /// </summary>
        public void Insert(BoxItem item, int? user, int? group)
        {
            Exception error = null;
            var st = item as DimensionItem;
            string message = ((DimensionItem)item).Validate();

            string messag = ValidateFieldLength(ref st);

            if (message.Length > 0)
            {
                string mes = "Dimension Item is not populated correctly\n" + message;
                LogItem(mes, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(mes);
            }
            if (messag.Length > 0)
            {
                string mes = "Dimension Item is not populated correctly\n" + messag;
                LogItem(mes, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(mes);
            }
            int? i = null;

            using (DimensionEntities ctx = new DimensionEntities(Connection))
            {
                try
                {


                    // The name check covers the whole table whatever the user or group, so two
                    // owners cannot store boxes with the same name; the duplicate is reported
                    // through the same error path once the context closes.
                    int count = ctx.Dimensions.Count(k => k.Name == item.ID);
                    if (count > 0)
                    {
                        string mes = "A box item with ID " + ((DimensionItem)item).ID + " already exists in the database.  Please resubmit with a different id.";
                        error = new Exception(mes);

                    }
                    else
                    {
                        Dimension dims = new Dimension();
                        dims.Name = ((DimensionItem)item).ID;
                        dims.Height = item.Height;
                        dims.Length = item.Length;
                        dims.Width = item.Width;
                        dims.Units = item.Units.MemberName().ToUpper();
                        // A missing weight, value or volume is stored as a null amount with a
                        // default unit text, which FormatItem reads back as zero.
                        if (item.Weight == null)
                        {
                            dims.WeightType = PriraVik.BusinessObjects.Enums.WeightType.Kilograms.MemberName();
                            dims.Weight = null;
                        }
                        else
                        {
                            dims.WeightType = item.Weight.Units.MemberName();
                            dims.Weight = Convert.ToDouble(item.Weight.Weight);
                        }

                        if (item.DeclaredValue == null)
                        {
                            dims.Amount = null;
                            dims.Currency = PriraVik.BusinessObjects.Enums.CurrencyOptions.UnknownCurrency.MemberName();
                        }
                        else
                        {
                            dims.Amount = Convert.ToDouble(item.DeclaredValue.Amount);
                            dims.Currency = item.DeclaredValue.Currency.MemberName();

                        }

                        dims.Code = item.Code;

                        if (item.Volume == null)
                        {
                            dims.Volume = null;
                            dims.VolumeUnits = PriraVik.BusinessObjects.Enums.VolumeType.CubicMeters.ToString();
                        }
                        else
                        {
                            dims.Volume = item.Volume.Amount;
                            dims.VolumeUnits = item.Volume.Units.MemberName();
                        }



                        dims.GroupID = group;
                        dims.UserID = user;
                        ctx.Dimensions.Add(dims);
                        ctx.SaveChanges();
                        // The generated key exists only after SaveChanges, which is why it is read
                        // here.
                        i = dims.ID;
                        ((DimensionItem)item).DatabaseID = i;
                        FireDatabaseEvent("DIMENSIONS", dims, Client.Infrastructure.DataProviders.DatabaseAction.Add);
                        LogItem("Dimension `" + ((DimensionItem)item).ID + "` Added.", Priority.Medium, TraceEventType.Information);
                    }
                }
                catch (Exception e)
                {
                    error = new Exception("Error adding dimension to the database." + e.Message.ToString(), e);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (error != null)
                throw error;

        }
        /// <summary>
        /// Validates like Insert, then overwrites every stored field of the row with this
        /// DatabaseID: sides, units, weight, declared value, code and volume. User and group
        /// ownership stay as stored, and errors are wrapped, logged and rethrown.
        /// </summary>
        public void Update(BoxItem item)
        {

            Exception error = null;
            var st = item as DimensionItem;
            string message = ((DimensionItem)item).Validate();

            string messag = ValidateFieldLength(ref st);
            if (message.Length > 0)
            {
                string mes = "Dimension Item is not populated correctly\n" + message;
                LogItem(mes, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(mes);

            }
            if (messag.Length > 0)
            {
                string mes = "Dimension Item is not populated correctly\n" + messag;
                LogItem(mes, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(mes);

            }

            using (DimensionEntities ctx = new DimensionEntities(Connection))
            {


                try
                {

                    var dimentems = ctx.Dimensions.Single(k => k.ID == item.DatabaseID);
                    dimentems.Height = item.Height;
                    dimentems.Width = item.Width;
                    dimentems.Length = item.Length;
                    dimentems.Units = item.Units.MemberName().ToUpper();
                  
                    // Null weight, value and volume are written with the same defaults that Insert
                    // uses.
                    if (item.Weight == null)
                    {
                        dimentems.WeightType = PriraVik.BusinessObjects.Enums.WeightType.Kilograms.MemberName();
                        dimentems.Weight = null;
                    }
                    else
                    {
                        dimentems.WeightType = item.Weight.Units.MemberName();
                        dimentems.Weight = Convert.ToDouble(item.Weight.Weight);
                    }

                    if (item.DeclaredValue == null)
                    {
                        dimentems.Amount = null;
                        dimentems.Currency = PriraVik.BusinessObjects.Enums.CurrencyOptions.UnknownCurrency.MemberName();
                    }
                    else
                    {
                        dimentems.Amount = Convert.ToDouble(item.DeclaredValue.Amount);
                        dimentems.Currency = item.DeclaredValue.Currency.MemberName();

                    }
                   
                    dimentems.Code = item.Code;

                    if (item.Volume == null)
                    {
                        dimentems.Volume = null;
                        dimentems.VolumeUnits = PriraVik.BusinessObjects.Enums.VolumeType.CubicMeters.ToString();
                    }
                    else
                    {
                        dimentems.Volume = item.Volume.Amount;
                        dimentems.VolumeUnits = item.Volume.Units.MemberName();
                    }
                    ctx.SaveChanges();
                    LogItem("Dimension  `" + dimentems.ID.ToString() + "` Updated.", Priority.Medium, TraceEventType.Information);
                    FireDatabaseEvent("DIMENSIONS", dimentems, PriraVik.Client.Infrastructure.DataProviders.DatabaseAction.Update);
                    ctx.SaveChanges();
                }
                catch (Exception e)
                {
                    error = new Exception("Error updating dimension: " + e.Message, e);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);


                }



                if (error != null)
                    throw error;

            }

        }
        #endregion


    }
}
