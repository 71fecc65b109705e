/*
 * Converts between stored LTLItem rows and PriraVikFreightLineItem objects, and handles create,
 * read, update and delete for them through an Entity Framework LTLItemsEntities context. Each
 * query or save runs in its own short-lived context on a fresh connection built from the global
 * database settings read in the constructor. Reads map rows through formatItem, and writes map
 * fields back through paired convert helpers that turn enums into short text codes and back.
 * Inserts, updates and deletes log through the optional logger and publish a DatabaseUpdateEvent
 * on the WPF dispatcher. Failures are wrapped, logged and rethrown once the context has been
 * disposed, and bulk deletes first collect IDs, then remove each one through Delete(int).
 */
using PriraVik.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.Enums;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Data.SQLProvider
{
    public class LTLItemsProvider : IImportableProvider, IFreightLineItemsProvider
    {
        /// <summary>
        /// Name placed in every DatabaseUpdatePayload so subscribers can tell which store changed.
        /// </summary>
        const string LTL_LINE_ITEMS = "LTL_LINE_ITEMS";
        /// <summary>
        /// Connection string and provider name are read once in the constructor; later changes to
        /// the saved settings are not seen by an existing instance.
        /// </summary>
        private string _connectionString;
        private string _provider;
        /// <summary>
        /// Both the logger and the event aggregator may be null; loggingEnabled and
        /// FireDatabaseEvent check for that, so the provider still works without them.
        /// </summary>
        private ILogger _logger;
        private IEventAggregator _eventaggregator;

        public LTLItemsProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection payloadcontext = new DatabaseConnection();
            // Loads the global-level settings; user or group level settings are not consulted
            // here.
            payloadcontext.Load(SettingsImplementationLevel.Global, "");
            _connectionString = payloadcontext.ConnectionString;
            _provider = payloadcontext.Provider;
            _logger = logger;
            _eventaggregator = eventaggregator;
        }

        /// <summary>
        /// Each read builds a new, unopened connection from the provider factory, so every context
        /// created with it gets its own connection rather than sharing one.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                // GetFactory throws if the provider name is not registered, so a bad setting
                // surfaces on the first database call rather than in the constructor.
                var factory = DbProviderFactories.GetFactory(_provider);
                var connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        /// <summary>
        /// False when no logger was supplied, so LogItem never calls through a null _logger.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;
                else
                    return _logger.LoggingEnabled();
            }
        }

        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            // Any exception here, for example when Application.Current is null because no WPF
            // application is running, is caught and ignored, so a notification problem never fails
            // a database change that has already been saved.
            try
            {
                // Without an aggregator there is nobody to notify, so the event is skipped without
                // error.
                if (_eventaggregator == null)
                    return;

                Client.Infrastructure.Events.DatabaseUpdatePayload payload = new Client.Infrastructure.Events.DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = LTL_LINE_ITEMS;
                payload.Item = item;
                // Entity rows are converted to PriraVikFreightLineItem so subscribers receive the
                // same shape that Get returns; other objects pass through as given.
                if (item is LTLItem)
                {
                    payload.Item = formatItem((LTLItem)item);
                }
                // BeginInvoke queues the publish on the UI dispatcher and returns at once, so
                // subscribers run later on the UI thread, after the calling method has moved on.
                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() => _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload)));
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Removes every row whose ID matches; no match is not an error, and then nothing is saved
        /// and no event is fired.
        /// </summary>
        public void Delete(int ID)
        {
            Exception exp = null;
            using (var db = new LTLItemsEntities(Connection))
            {
                List<LTLItem> deletedItems = new List<LTLItem>();
                try
                {
                    foreach (LTLItem remLine in db.LTLItems.Where(k => k.ID == ID))
                    {
                        db.LTLItems.Remove(remLine);
                        deletedItems.Add(remLine);
                        // Logged for each removed row before SaveChanges, so the message is
                        // written even if the save then fails.
                        LogItem("LTL Item ID `" + ID.ToString() + "` deleted.");
                    }
                    db.SaveChanges();

                    // At most one Delete event is published per call, carrying the first removed
                    // row.
                    if (deletedItems.Count > 0)
                        FireDatabaseEvent(deletedItems[0], DatabaseAction.Delete);
                }
                catch (Exception e)
                {
                    // Failures from the query or SaveChanges are wrapped with the original as
                    // InnerException, logged as a high-priority error with id 2, and held until
                    // the context is disposed.
                    exp = new Exception("Error deleting LTL Item: " + e.Message.ToString(), e);
                    LogItem(exp.Message, p: Priority.High, e: TraceEventType.Error, id: 2);
                }
            }
            // Throwing outside the using block means the caller sees the wrapped exception only
            // after the context has been released.
            if (exp != null)
                throw exp;
        }

        /// <summary>
        /// Informational entries default to medium priority, Information and id 1; every error path
        /// passes high priority, Error and id 2. Nothing is written while logging is disabled.
        /// </summary>
        private void LogItem(string message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority p= Priority.Medium, TraceEventType e = TraceEventType.Information, int id=1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id,e ); 
            }
        }
        
        /// <summary>
        /// Deletes every row in the store, one ID at a time, regardless of user or group.
        /// </summary>
        public void Delete()
        {
            List<int> intList = new List<int>();
            //We're going othrough each seperatly, to delete so we have no 'cascade' issues with or SQL
            using (var db = new LTLItemsEntities(Connection))
            {
                var res = from r in db.LTLItems
                          select r.ID;
                // IDs are materialized and this context closed before any delete starts, so each
                // Delete(int) call runs in its own context.
                intList = res.ToList();
            }
            foreach (int i in intList)
            {
                // A failing ID is skipped and the loop continues; Delete(int) has already logged
                // the error, and nothing reaches the caller.
                try
                {
                    Delete(i);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns every row regardless of user or group, in the order the database yields them.
        /// </summary>
        public List<PriraVikFreightLineItem> Get()
        {
            List<PriraVikFreightLineItem> resultItems = new List<PriraVikFreightLineItem>();
            IQueryable<LTLItem> result;
            using (var db = new LTLItemsEntities(Connection))
            {
                result = from r in db.LTLItems
                         select r;
                // Conversion happens inside the using block because enumerating the query needs
                // the context still open.
                foreach (LTLItem item in result)
                {
                    resultItems.Add(formatItem(item));
                }
            }
            return resultItems;
        }

        public PriraVikFreightLineItem Get(int ID)
        {
            Exception exp = null;
            PriraVikFreightLineItem rv = null;
            using (var db = new LTLItemsEntities(Connection))
            {
                var result = from r in db.LTLItems
                             where r.ID == ID
                             select r;

                // Zero or several matches both end in the same exception; an unknown ID gives an
                // empty list and throws rather than returning null.
                var items = result.ToList();
                if (items.Count == 1)
                {
                    rv = formatItem(items[0]);
                }
                else
                {
                    exp = new Exception("A unique item was not returned from the database.");
                }
            }
            if (exp != null)
                throw exp;

            return rv;
        }

        /// <summary>
        /// Negative IDs mean none. With user 7 and group -1, group becomes null, Global stays
        /// false, and only rows owned by user 7 with no group are deleted; with both negative or
        /// null, only rows with neither user nor group are deleted.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            //if we are here, and the passed value is -1 for user make it a null
            if (user.HasValue && user.Value < 0)
                user = null;
            if (group.HasValue && group.Value < 0)
                group = null;
            bool Global = false;

            //if they are null, then we know we need to set global to TRUE;
            if (!user.HasValue && !group.HasValue)
                Global = true;

            Delete(user, group, Global);

        }

        /// <summary>
        /// Collects IDs from up to three disjoint scopes, rows owned only by User, rows owned only
        /// by Group, and rows with neither, then deletes them one by one. Rows that carry both a
        /// user and a group match none of the three and are never selected.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> intList = new List<int>();
            //We're going othrough each seperatly, to delete so we have no 'cascade' issues with or SQL
            using (var db = new LTLItemsEntities(Connection))
            {
                if (User.HasValue)
                {
                    var res = from r in db.LTLItems
                              where r.UserID == User.Value && r.GroupID == null
                              select r.ID;

                    if (res != null)
                    {
                        foreach (int i in res.ToList())
                        {
                            intList.Add(i);
                        }
                    }
                }
                if (Group.HasValue)
                {
                    var res = from r in db.LTLItems
                              where r.UserID == null && r.GroupID == Group.Value
                              select r.ID;
                    if (res != null)
                    {
                        foreach (int i in res.ToList())
                        {
                            intList.Add(i);
                        }
                    }
                }

                if (Global)
                {
                    var res = from r in db.LTLItems
                              where r.UserID == null && r.GroupID == null
                              select r.ID;
                    if (res != null)
                    {
                        foreach (int i in res.ToList())
                        {
                            intList.Add(i);
                        }
                    }
                }
            }
            // Deletion runs after the collecting context is disposed; per-ID failures are caught
            // and ignored as in Delete().
            foreach (int i in intList)
            {
                try
                {
                    Delete(i);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Only PriraVikFreightLineItem can be imported. Any other type is logged and rejected, and
        /// null is rejected before that.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }

            PriraVikFreightLineItem item;
            if (a is PriraVikFreightLineItem)
            {
                item = (PriraVikFreightLineItem)a;

                // user and group go to Insert unchanged; unlike PurgeSource, negative values are
                // not turned into null here.
                Insert(item, user, group);
            }
            else
            {
                // The rejection is logged as an error with the same text that is then thrown.
                LogItem("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.PriraVikFreightLineItem", p: Priority.High, e: TraceEventType.Error, id: 2);
                throw new Exception("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.PriraVikFreightLineItem");
            }
        }

        /// <summary>
        /// Builds a new item on every call; a null row yields an item holding only its default
        /// values. Text fields get fallbacks, an empty Description and NMFC item number and Unknown
        /// Line Item for Name, while numeric fields are copied only when positive.
        /// </summary>
        private PriraVikFreightLineItem formatItem(LTLItem item)
        {
            PriraVikFreightLineItem rv = new PriraVikFreightLineItem();
            // Any exception during mapping is caught and the partly filled item is returned, so
            // callers such as Get and FireDatabaseEvent do not fail on a single row.
            try
            {
                if (item != null)
                {
                    rv.Description = item.Description;
                    if (rv.Description == null)
                        rv.Description = "";

                    rv.GroupID = item.GroupID;
                    rv.UserID = item.UserID;
                    rv.DatabaseID = item.ID;
                    // Stored codes become enums through the string overloads of the convert
                    // helpers, each of which falls back to a default on unknown text.
                    rv.GuaranteedServicesUpgrade = ConvertGuarnteedType(item.GuaranteedServiceType);
                    rv.HazMatFlag = item.HazardousMaterials;
                    rv.Packaging = convertFreightPackageType(item.PackageType);
                    rv.Weight = new Weights();
                    rv.Weight.Units = convertWeightType(item.WeightType);
                    // A zero or missing weight leaves Weight at the Weights default; Units are set
                    // either way.
                    if (item.Weight.HasValue && item.Weight.Value > 0d)
                        rv.Weight.Weight = item.Weight.Value;

                    rv.Dimensions = new Dimensions();
                    // Insert writes -1 for every size when Dimensions is null; those -1 values
                    // fail this test, so reading the row back gives a Dimensions object with
                    // default sizes rather than -1.
                    if (item.Height > 0)
                        rv.Dimensions.Height = item.Height;
                    if (item.Width > 0)
                        rv.Dimensions.Width = item.Width;
                    if (item.Length > 0)
                        rv.Dimensions.Length = item.Length;
                    rv.Dimensions.Units = convertMeasureMeasurementType(item.SizeUnits);

                    rv.Name = item.Name;
                    if (rv.Name == null)
                        rv.Name = "Unknown Line Item";
                    rv.NMFCClass = convertNMFCClass(item.NMFCClass);
                    rv.NMFCItemNumber = item.NMFCItemNumber;
                    if (rv.NMFCItemNumber == null)
                        rv.NMFCItemNumber = "";
                    // Likewise a NumberOfPackages stored as -1 by Insert is not copied back,
                    // leaving whatever value the new item holds.
                    if (item.NumberOfHandlingUnits.HasValue && item.NumberOfHandlingUnits.Value > 0)
                        rv.NumberOfHandlingUnits = item.NumberOfHandlingUnits.Value;
                    if (item.NumberOfPackages > 0)
                        rv.NumberOfPackages = item.NumberOfPackages;
                    rv.ShipmentVolume = new Volume();
                    rv.ShipmentVolume.Units = convertVolume(item.VolumeUnits);
                    if (item.ShipmentVolume.HasValue && item.ShipmentVolume.Value > 0d)
                        rv.ShipmentVolume.Amount = item.ShipmentVolume.Value;
                }
            }
            catch (Exception) { }
            return rv;
        }

        /// <summary>
        /// Merges three scopes: rows with no owner when returnGlobals is true, rows owned only by
        /// User when User is 0 or more, and rows owned only by one of Groups. For example User -1,
        /// an empty Groups list and returnGlobals false give an empty list.
        /// </summary>
        public List<PriraVikFreightLineItem> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            List<PriraVikFreightLineItem> rv = new List<PriraVikFreightLineItem>();

            IQueryable<LTLItem> result;
            using (var db = new LTLItemsEntities(Connection))
            {
                if (returnGlobals)
                {
                    result = from r in db.LTLItems
                             where r.UserID == null && r.GroupID == null
                             select r;

                    if (result != null)
                    {
                        foreach (LTLItem item in result.ToList())
                        {
                            // Skips a row already present in the result, matched by DatabaseID, so
                            // each row appears once.
                            if (rv.Where(k => k.DatabaseID == item.ID).Count() < 1)
                            {
                                rv.Add(formatItem(item));
                            }
                        }
                    }

                }
                if (User.HasValue && User.Value > -1)
                {
                    result = from r in db.LTLItems
                             where r.UserID == User.Value
                              && r.GroupID == null
                             select r;

                    foreach (LTLItem item in result.ToList())
                    {
                        if (rv.Where(k => k.DatabaseID == item.ID).Count() < 1)
                        {
                            rv.Add(formatItem(item));
                        }
                    }
                }
                if (Groups != null && Groups.Count > 0)
                {
                    // Entity Framework turns Groups.Contains into an IN list; only rows with no
                    // user and a group listed in Groups match.
                    result = from r in db.LTLItems where r.UserID == null && r.GroupID != null && Groups.Contains(r.GroupID.Value) select r;
                    // This query is enumerated directly rather than through ToList, still inside
                    // the open context.
                    foreach (LTLItem item in result)
                    {
                        if (rv.Where(k => k.DatabaseID == item.ID).Count() < 1)
                        {
                            rv.Add(formatItem(item));
                        }
                    }
                }
            }
            // Sorting by Name happens in memory after all scopes are merged.
            return rv.OrderBy(k => k.Name).ToList();
        }
        /// <summary>
        /// Reads a stored service code: A and C map to the two 2-day types, while empty, N or any
        /// other code gives 1-day freight. Input is trimmed and upper-cased, so a lower-case a with
        /// spaces still gives 2-day AM.
        /// </summary>
        private PriraVikFreightGuarnteedServiceTypes ConvertGuarnteedType(string s)
        {
            if (string.IsNullOrEmpty( s))
                return PriraVikFreightGuarnteedServiceTypes.PRIRAVIK_1_DAY_FREIGHT;
            switch (s.Trim().ToUpper())
            {
                case "A":
                    return PriraVikFreightGuarnteedServiceTypes.PRIRAVIK_2_DAY_AM;
                case "C":
                    return PriraVikFreightGuarnteedServiceTypes.PRIRAVIK_2_DAY_FREIGHT;
                default:
                    return PriraVikFreightGuarnteedServiceTypes.PRIRAVIK_1_DAY_FREIGHT;
            }
        }
        /// <summary>
        /// Writes the codes read back by the string overload; 1-day and any unlisted value become
        /// N, so a round trip returns 1-day freight.
        /// </summary>
        private string ConvertGuarnteedType(PriraVikFreightGuarnteedServiceTypes s)
        {
            switch (s)
            {
                case PriraVikFreightGuarnteedServiceTypes.PRIRAVIK_1_DAY_FREIGHT:
                    return "N";
                case PriraVikFreightGuarnteedServiceTypes.PRIRAVIK_2_DAY_AM:
                    return "A";
                case PriraVikFreightGuarnteedServiceTypes.PRIRAVIK_2_DAY_FREIGHT:
                    return "C";
                default:
                    return "N";
            }
        }

        /// <summary>
        /// VolumeType.E is stored as M; VolumeType.C and every other value as F.
        /// </summary>
        private string convertVolume(VolumeType t)
        {
            switch (t)
            {
                case VolumeType.C:
                    return "F";
                case VolumeType.E:
                    return "M";
                default:
                    return "F";
            }
        }
        /// <summary>
        /// Only M, after trimming and upper-casing, reads back as VolumeType.E; empty, F and
        /// anything else give VolumeType.C.
        /// </summary>
        private VolumeType convertVolume(string s)
        {
            if (string.IsNullOrEmpty(s))
                return VolumeType.C;
            switch (s.Trim().ToUpper())
            {
                case "M":
                    return VolumeType.E;
                default:
                    return VolumeType.C;
            }
        }

        private int ConvertNumber(int? i)
        {
            if (i.HasValue && i.Value > 0)
                return i.Value;
            else
                return -1;
        }

        private int? convertNumber(int i)
        {
            if (i < 0)
                return default(int?);
            else
                return (int?)i;
        }

        /// <summary>
        /// Only CM is stored as C; IN and any other unit are stored as I.
        /// </summary>
        private string convertMeasureMeasurementType(DimensionMeasurementType t)
        {
            switch (t)
            {
                case DimensionMeasurementType.CM:
                    return "C";
                default:
                    return "I";
            }
        }
        /// <summary>
        /// C reads back as CM; blank or any other code defaults to IN.
        /// </summary>
        private DimensionMeasurementType convertMeasureMeasurementType(string t)
        {
            if (string.IsNullOrWhiteSpace(t))
                return DimensionMeasurementType.IN;

            switch (t.Trim().ToUpper())
            {
                case "C":
                    return DimensionMeasurementType.CM;
                default:
                    return DimensionMeasurementType.IN;
            }


        }
        /// <summary>
        /// L and unknown codes both reach the final LB return; only K yields KG, and blank input
        /// also gives LB.
        /// </summary>
        private WeightType convertWeightType(string t)
        {
            if (string.IsNullOrWhiteSpace(t))
                return WeightType.LB;

            switch (t.Trim().ToUpper())
            {
                case "L":
                    break;
                case "K":
                    return WeightType.KG;
            }
            return WeightType.LB;
        }
        /// <summary>
        /// KG is written as K, every other unit as L, matching the string overload.
        /// </summary>
        private string convertWeightType(WeightType t)
        {
            switch (t)
            {
                case WeightType.KG:
                    return "K";
                default:
                    return "L";
            }
        }

        /// <summary>
        /// Stores the enum member name upper-cased, with NON written as NON; the string overload
        /// matches these names back.
        /// </summary>
        private string convertFreightPackageType(PriraVikFreightPackageTypes p)
        {
            if (p == PriraVikFreightPackageTypes.NON)
                return "NON";
            else
                return p.ToString().ToUpper().Trim();
        }
        /// <summary>
        /// Returns the first member, in enum order, whose derived text equals the trimmed,
        /// upper-cased input. The derived text drops a CLASS_0 or CLASS_ prefix and turns remaining
        /// underscores into dots; when MemberName gives the member's own name, Class_050 becomes
        /// CLASS_050 and then 50, because CLASS_0 is replaced first. Blank or unmatched text falls
        /// back to Class_050.
        /// </summary>
        private NMFCClassType convertNMFCClass(string t)
        {
            if (string.IsNullOrWhiteSpace(t))
                return NMFCClassType.Class_050;

            foreach (var nmfc in Enum.GetValues(typeof(NMFCClassType)))
            {
                var classText = ((Enum)nmfc).MemberName().ToUpper().Replace("CLASS_0", "").Replace("CLASS_", "").Replace("_", ".").Trim();
                if (classText == t.ToUpper().Trim())
                    return (NMFCClassType)nmfc;
            }
            return NMFCClassType.Class_050;
        }
        /// <summary>
        /// Uses the same derivation as the string overload, so a stored class reads back as the
        /// same member as long as no two members derive the same text.
        /// </summary>
        private string convertNMFCClass(NMFCClassType t)
        {
            return t.MemberName().ToUpper().Replace("CLASS_0", "").Replace("CLASS_", "").Replace("_", ".").Trim();
        }
        /// <summary>
        /// Compares upper-cased member names with the trimmed, upper-cased code; no match returns
        /// NON.
        /// </summary>
        private PriraVikFreightPackageTypes convertFreightPackageType(string s)
        {

            foreach (var freightType in Enum.GetValues(typeof(PriraVikFreightPackageTypes)))
            {
                if (freightType.ToString().ToUpper() == s.Trim().ToUpper())
                    return (PriraVikFreightPackageTypes)freightType;
            }
            return PriraVikFreightPackageTypes.NON;
        }

        /// <summary>
        /// Copies the item into a new row with the same defaults and length limits as Update, saves
        /// it, and writes the row's ID back into item.DatabaseID. Null Dimensions, Weight and
        /// ShipmentVolume are stored as -1 sizes in inches, 0 pounds, and 0 in the VolumeType.C
        /// unit.
        /// </summary>
        public void Insert(PriraVikFreightLineItem item, int? user, int? group)
        {
            Exception exp = null;
            using (var db = new LTLItemsEntities(Connection))
            {

                try
                {
                    LTLItem dbitem = new LTLItem();

                    if (item.Description == null)
                        dbitem.Description = "";
                    else
                        dbitem.Description = item.Description;

                    dbitem.GuaranteedServiceType = ConvertGuarnteedType(item.GuaranteedServicesUpgrade);
                    dbitem.HazardousMaterials = item.HazMatFlag;

                    if (item.Dimensions == null)
                    {
                        dbitem.Height = -1;
                        dbitem.Width = -1;
                        dbitem.Length = -1;
                        dbitem.SizeUnits = convertMeasureMeasurementType(DimensionMeasurementType.IN);
                    }
                    else
                    {
                        dbitem.Height = item.Dimensions.Height;
                        dbitem.Length = item.Dimensions.Length;
                        dbitem.Width = item.Dimensions.Width;
                        dbitem.SizeUnits = convertMeasureMeasurementType(item.Dimensions.Units);
                    }
                    dbitem.InsertDate = DateTime.Now;

                    if (item.Weight == null)
                    {
                        dbitem.Weight = 0d;
                        dbitem.WeightType = convertWeightType(WeightType.LB);
                    }
                    else
                    {
                        dbitem.Weight = item.Weight.Weight;
                        dbitem.WeightType = convertWeightType(item.Weight.Units);
                    }

                    if (item.ShipmentVolume == null)
                    {
                        dbitem.ShipmentVolume = 0d;
                        dbitem.VolumeUnits = convertVolume(VolumeType.C);
                    }
                    else
                    {
                        dbitem.ShipmentVolume = item.ShipmentVolume.Amount;
                        dbitem.VolumeUnits = convertVolume(item.ShipmentVolume.Units);
                    }
                    dbitem.PackageType = convertFreightPackageType(item.Packaging);
                    // Name is trimmed and cut to its first 40 characters, and Description below to
                    // 440; a 45-character name is stored as its first 40.
                    dbitem.Name = item.Name.Trim();
                    if (dbitem.Name.Length > 40)
                        dbitem.Name = dbitem.Name.Substring(0, 40);
                    // This trims the Description set above, so a null Description is stored as an
                    // empty string.
                    dbitem.Description = dbitem.Description.Trim();
                    if (dbitem.Description.Length > 440)
                        dbitem.Description = dbitem.Description.Substring(0, 440);

                    dbitem.NMFCItemNumber = item.NMFCItemNumber;
                    dbitem.NMFCClass = convertNMFCClass(item.NMFCClass);
                    // Normalizes the NMFC item number on the caller's object too: null becomes
                    // empty, it is trimmed and cut to 10 characters, and that value replaces the
                    // one assigned above.
                    if (item.NMFCItemNumber == null)
                        item.NMFCItemNumber = "";
                    item.NMFCItemNumber = item.NMFCItemNumber.Trim();
                    if (item.NMFCItemNumber.Trim().Length > 10)
                        item.NMFCItemNumber = item.NMFCItemNumber.Substring(0, 10);
                    dbitem.NMFCItemNumber = item.NMFCItemNumber;

                    dbitem.NumberOfHandlingUnits = item.NumberOfHandlingUnits;

                    // A missing package count is stored as -1, which formatItem treats as unset
                    // when reading back.
                    if (item.NumberOfPackages.HasValue)
                        dbitem.NumberOfPackages = item.NumberOfPackages.Value;
                    else
                        dbitem.NumberOfPackages = -1;
                    // Ownership columns are set only when supplied, so null user and group give a
                    // row with neither, which Get(int?, List<int>, bool) returns as a global item.
                    if (user.HasValue)
                        dbitem.UserID = user.Value;
                    if (group.HasValue)
                        dbitem.GroupID = group.Value;

                    var dbline = db.LTLItems.Add(dbitem);
                    db.SaveChanges();
                    // dbitem.ID is read after SaveChanges so that a key assigned on save is
                    // included, letting the caller later Update or Delete this item.
                    item.DatabaseID = dbitem.ID;
                    // The event carries the saved row, which FireDatabaseEvent converts to a
                    // business object before publishing.
                    FireDatabaseEvent(dbitem, DatabaseAction.Insert);
                    LogItem("LTL Item `" + dbitem.ID.ToString() + "` Added.");
                }
                catch (Exception e)
                {
                    // Errors are wrapped, logged as high priority and rethrown after the context
                    // is disposed, as in Delete(int).
                    exp = new Exception("Error adding YourItem. " + e.Message.ToString(), e);
                    LogItem(exp.Message, p: Priority.High, e: TraceEventType.Error, id: 2);
                }
            }
            if (exp != null)
                throw exp;
        }

        /// <summary>
        /// Overwrites every mapped column of an existing row with the item's values, using the same
        /// defaults and limits as Insert; UserID and GroupID are left unchanged, and InsertDate is
        /// set to the current time on each update.
        /// </summary>
        public void Update(PriraVikFreightLineItem item)
        {
            Exception exp = null;
            // Checked before any context opens, so this exception reaches the caller directly and
            // is not logged.
            if (!item.DatabaseID.HasValue)
                throw new Exception("cannot update Freight Item without a valid database ID.");
            using (var db = new LTLItemsEntities(Connection))
            {
                try
                {
                    // Single throws when no row or more than one row has this ID; that lands in
                    // the catch and is rethrown wrapped.
                    var result = db.LTLItems.Single(k => k.ID == item.DatabaseID.Value);
                    if (item.Description == null)
                        result.Description = "";
                    else
                        result.Description = item.Description;

                    result.GuaranteedServiceType = ConvertGuarnteedType(item.GuaranteedServicesUpgrade);
                    result.HazardousMaterials = item.HazMatFlag;

                    if (item.Dimensions == null)
                    {
                        result.Height = -1;
                        result.Width = -1;
                        result.Length = -1;
                        result.SizeUnits = convertMeasureMeasurementType(DimensionMeasurementType.IN);
                    }
                    else
                    {
                        result.Height = item.Dimensions.Height;
                        result.Length = item.Dimensions.Length;
                        result.Width = item.Dimensions.Width;
                        result.SizeUnits = convertMeasureMeasurementType(item.Dimensions.Units);
                    }
                    result.InsertDate = DateTime.Now;

                    if (item.Weight == null)
                    {
                        result.Weight = 0d;
                        result.WeightType = convertWeightType(WeightType.LB);
                    }
                    else
                    {
                        result.Weight = item.Weight.Weight;
                        result.WeightType = convertWeightType(item.Weight.Units);
                    }

                    if (item.ShipmentVolume == null)
                    {
                        result.ShipmentVolume = 0d;
                        result.VolumeUnits = convertVolume(VolumeType.C);
                    }
                    else
                    {

                        result.ShipmentVolume = item.ShipmentVolume.Amount;
                        result.VolumeUnits = convertVolume(item.ShipmentVolume.Units);
                    }
                    result.PackageType = convertFreightPackageType(item.Packaging);
                    result.Name = item.Name.Trim();
                    if (result.Name.Length > 40)
                        result.Name = result.Name.Substring(0, 40);
                    result.Description = result.Description.Trim();
                    if (result.Description.Length > 440)
                        result.Description = result.Description.Substring(0, 440);

                    result.NMFCItemNumber = item.NMFCItemNumber;
                    result.NMFCClass = convertNMFCClass(item.NMFCClass);
                    // As in Insert, the caller's NMFCItemNumber is normalized in place before
                    // being stored.
                    if (item.NMFCItemNumber == null)
                        item.NMFCItemNumber = "";
                    item.NMFCItemNumber = item.NMFCItemNumber.Trim();
                    if (item.NMFCItemNumber.Trim().Length > 10)
                        item.NMFCItemNumber = item.NMFCItemNumber.Substring(0, 10);
                    result.NMFCItemNumber = item.NMFCItemNumber;

                    result.NumberOfHandlingUnits = item.NumberOfHandlingUnits;

                    if (item.NumberOfPackages.HasValue)
                        result.NumberOfPackages = item.NumberOfPackages.Value;
                    else
                        result.NumberOfPackages = -1;
                    // The row was loaded through this context, so SaveChanges writes the changes
                    // made to it above.
                    db.SaveChanges();
                    FireDatabaseEvent(result, DatabaseAction.Update);
                    LogItem("LTL Item  `" + result.ID.ToString() + "` Updated.");
                }
                catch (Exception e)
                {
                    exp = new Exception("Error updating Your Item: " + e.Message, e); 
                    LogItem(exp.Message, p: Priority.High, e: TraceEventType.Error, id: 2);
                }
            }
            if (exp != null)
                throw exp;
        }

    }
}
