/*
 * Stores, reads, updates and deletes commodities in the SQL database, converting between the
 * business Commodity object and the entity row. The constructor loads the shared connection
 * settings once, and every operation opens a new CommodityEntities over a fresh connection built
 * from them. Writes first validate and normalise the business object, then copy its fields onto
 * the row, save, publish a DatabaseUpdateEvent on the UI dispatcher and log. Rows are scoped by
 * UserID and GroupID, and a row with neither set is global. Import goes through Insert with a flag
 * set that silences the update events.
 */
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Data.SQLProvider
{
    public class CommodityProvider : ICommodityProvider, IImportableProvider
    {
        /// <summary>
        /// Read from the saved settings in the constructor only, so later changes to the settings
        /// are not seen by this instance.
        /// </summary>
        string _connectionString;
        string _provider;
        /// <summary>
        /// True only while Import runs Insert; FireDatabaseEvent returns early while it is set.
        /// </summary>
        bool _Import;
        IEventAggregator _eventaggregator;
        ILogger _logger;

        public CommodityProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection sharedConnectionInfo = new DatabaseConnection();
            sharedConnectionInfo.Load();
            _eventaggregator = eventaggregator;
            _connectionString = sharedConnectionInfo.ConnectionString;
            _provider = sharedConnectionInfo.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Publishes changes for listeners. A Commodity entity is converted to the business object
        /// with no user or group attached, and other items pass as given. The publish is queued on
        /// the application dispatcher, so this returns before listeners run. Any exception raised
        /// while building or queuing the payload is swallowed, and callers never see an error from
        /// notification.
        /// </summary>
        void FireDatabaseEvent(string DatabaseName, object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null)
                    return;
                if (_Import)
                    return;
                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = DatabaseName;
                payload.Item = item;
                if (item is Commodity)
                {
                    payload.Item = FormatItem((Commodity)item);
                }
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                }));
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Each read builds a new connection from the cached provider name and connection string;
        /// callers wrap it in a CommodityEntities inside a using block.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection conn = factory.CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn;
            }
        }

        /// <summary>
        /// False when no logger was injected, in which case LogItem does nothing.
        /// </summary>
        bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                else return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Normalises the business object in place, then returns one line for each field that
        /// exceeds its stored length; an empty string means it passed. Missing parts are filled
        /// first. A blank country becomes US, null strings become empty, null money, weight and
        /// license objects become new instances, and a negative unit count becomes 1. Example: a
        /// 51-character ID together with a 3-letter country returns two lines.
        /// </summary>
        string ValidateFieldLength(ref PriraVik.BusinessObjects.Commodity c)
        {
            string s = "";
            if (c.CountryOfManufacture == null || c.CountryOfManufacture.Trim() == "") c.CountryOfManufacture = "US";
            if (c.CustomsValue == null) c.CustomsValue = new PriraVik.BusinessObjects.Money();
            if (c.ID == null) c.ID = "";
            if (c.Description == null) c.Description = "";
            if (c.ExportLicenseInfo == null) c.ExportLicenseInfo = new PriraVik.BusinessObjects.ExportLicense();
            if (c.HarmonizedCode == null) c.HarmonizedCode = "";
            if (c.ItemWeight == null) c.ItemWeight = new PriraVik.BusinessObjects.Weights();
            if (c.MarksAndNumbers == null) c.MarksAndNumbers = "";
            // Zero is kept; only negative counts are replaced.
            if (c.NumberOfUnits < 0) c.NumberOfUnits = 1;
            if (c.PartNumber == null) c.PartNumber = "";
            if (c.SmartPostDescriptiveURL == null) c.SmartPostDescriptiveURL = "";
            if (c.UnitValue == null) c.UnitValue = new PriraVik.BusinessObjects.Money();
            if (c.ID.Length > 50) s += "Commodity ID cannot be more than 50 characters\n";
            if (c.Description.Length > 450) s += "Description cannot be more than 450 characters\n";
            if (c.PartNumber.Length > 255) s += "Part Number cannot be more than 255 characters\n";
            if (c.MarksAndNumbers.Length > 255) s += "Marks and Numbers cannot be more than 255 characters\n";
            if (c.SmartPostDescriptiveURL.Length > 255) s += "SmartPost URL cannot be more than 255 characters\n";
            if (c.ExportLicenseInfo.LicenseNumber.Length > 20) s += "Export Lic. Number cannot be more than 20 characters\n";
            // Countries are held as two-letter codes, such as the US default filled in above.
            if (c.CountryOfManufacture.Length > 2) s += "Country Of Manufacture cannot be more than 2 characters\n";
            return s;
        }

        /// <summary>
        /// Removes every non-digit character, so 8471.30-01 becomes 84713001; null or blank input
        /// is returned unchanged.
        /// </summary>
        string NumericOnly(string s)
        {
            if (s == null || s.Trim() == "") return s;
            Regex re = new Regex(@"[^\d]");
            return re.Replace(s, "");
        }

        /// <summary>
        /// Adds a commodity owned by the given user and/or group and returns the new row's
        /// generated key. Validation failures are logged and thrown before the database is touched.
        /// A duplicate name or a save failure is held in error and thrown only after the context is
        /// disposed.
        /// </summary>
        public int Insert(PriraVik.BusinessObjects.Commodity com, int? user, int? group)
        {
            Exception error = null;
            int? Result = null;
            // Business-level checks run first and report their problems as a string, empty when
            // valid.
            string valid = com.Validate();
            string tempValid;
            if (valid.Length > 0)
            {
                tempValid = "Commodity is not populated correctly\n" + valid;
                LogItem(tempValid, Priority.Medium, TraceEventType.Error, 3);
                throw new Exception(tempValid);
            }
            // Also fills defaults on com, so the field copies below work on non-null parts.
            tempValid = ValidateFieldLength(ref com);
            if (tempValid.Length > 0)
            {
                string errMessage = "Commodity is not populated correctly\n" + tempValid;
                LogItem(errMessage, Priority.Medium, TraceEventType.Error, 3);
                throw new Exception(errMessage);
            }
            using (PriraVik.Data.SQLProvider.CommodityEntities entities = new PriraVik.Data.SQLProvider.CommodityEntities(Connection))
            {
                try
                {
                    // The business ID is stored in Name, so an existing row with the same Name
                    // blocks the insert; this exception is thrown as built, without the wrapping
                    // applied in the catch below.
                    if(entities.Commodities.Count(k => k.Name == com.ID)>0)
                    {
                        string er = "An item with ID " + com.ID + " already exists in the database.  Please resubmit with a different Name.";
                        error = new Exception(er);
                    }
                    else
                    { 
                    Commodity newItem = new Commodity();
                    newItem.CountryOfManufacture = com.CountryOfManufacture;
                    if (com.UnitValue != null)
                    {
                        // Currency, unit and weight enums are stored by name, and FormatItem
                        // parses them back.
                        newItem.CurrencyType = com.UnitValue.Currency.ToString();
                        newItem.UnitValue = Convert.ToDouble(com.UnitValue.Amount);
                    }
                    newItem.Description = com.Description;
                    if (com.ExportLicenseInfo != null && com.ExportLicenseInfo.LicenseNumber != null && com.ExportLicenseInfo.LicenseNumber != "")
                    {
                        newItem.ExportLicenseExpirationDate = com.ExportLicenseInfo.ExpireDate;
                        newItem.ExportLicenseNumber = com.ExportLicenseInfo.LicenseNumber;
                    }
                    newItem.HarmonizedCode = NumericOnly(com.HarmonizedCode);
                    newItem.MarksAndNumbers = com.MarksAndNumbers;
                    newItem.Name = com.ID;
                    newItem.NumberOfUnits = com.NumberOfUnits;
                    newItem.PartNumber = com.PartNumber;
                    newItem.SmartpostURL = com.SmartPostDescriptiveURL;
                    newItem.UnitOfMeasure = com.UnitsOfMeasure.ToString();
                    if (com.ItemWeight != null)
                    {
                        newItem.Weight = com.ItemWeight.Weight;
                        newItem.WeightType = com.ItemWeight.Units.ToString();
                    }
                    // A null argument leaves that ownership column null; with both null the row is
                    // global.
                    if (user != null)
                        newItem.UserID = user;
                    if (group != null)
                        newItem.GroupID = group;

                    entities.Commodities.Add(newItem);
                    // After SaveChanges the generated key is on newItem.ID, which the log line and
                    // the return value both read.
                    entities.SaveChanges();
                    FireDatabaseEvent("COMMODITY", newItem, DatabaseAction.AddCommodity);
                    LogItem(("Commodity `" + newItem.ID.ToString() + "` Added."), Priority.Medium, TraceEventType.Information, 1);
                    Result = newItem.ID;
                }
                }
                catch (Exception ex)
                {
                    // Failures are wrapped with the cause's message appended, and the original
                    // exception is kept as the inner exception.
                    error = new Exception("Error adding commodity." + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Critical, 2);
                }

            }
            if (error != null) throw error;
            return (int)Result;
        }
        /// <summary>
        /// Removes the row with this database key, logging and publishing a RemoveCommodity event
        /// for each matched row. The events are queued before SaveChanges runs, and an unknown key
        /// deletes nothing but still saves. Failures are logged and rethrown wrapped after the
        /// context closes.
        /// </summary>
        public void Delete(int id)
        {
            Exception error = null;
            using (PriraVik.Data.SQLProvider.CommodityEntities entities = new PriraVik.Data.SQLProvider.CommodityEntities(Connection))
            {
                try
                {
                    foreach (Commodity com in entities.Commodities.Where(k => k.ID == id))
                    {
                        entities.Commodities.Remove(com);
                        LogItem("Commodity item `" + com.ID.ToString() + "` deleted.", Priority.Medium, TraceEventType.Information, 1);
                        FireDatabaseEvent("COMMODITY", com, DatabaseAction.RemoveCommodity);
                    }
                    entities.SaveChanges();
                }
                catch (Exception ex)
                {
                    error = new Exception("Error deleting commodity: " + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (error != null) throw error;
        }
        /// <summary>
        /// Every provider message goes out under the SQL Data Provider source; callers pass id 1
        /// for information, 2 for critical failures and 3 for validation errors.
        /// </summary>
        void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }
        /// <summary>
        /// Deletes every row in the chosen scopes: the user's rows with no group, the group's rows
        /// with no user, and rows owned by neither. IDs are collected into a list inside one
        /// context, then each is removed through Delete(int), so each removal logs and publishes
        /// its own event. A failure on one ID is swallowed and the rest still run. Rows that have
        /// both a user and a group match none of these filters.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> Ids = new List<int>();
            using (PriraVik.Data.SQLProvider.CommodityEntities entities = new PriraVik.Data.SQLProvider.CommodityEntities(Connection))
            {
                if (User != null)
                {
                    var users = entities.Commodities.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => a.ID);
                    if (users != null)
                    {
                        foreach (int id in users.ToList())
                        {
                            Ids.Add(id);
                        }
                    }
                }
                if (Group != null)
                {
                    var groups = entities.Commodities.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID);
                    if (groups != null)
                    {
                        foreach (int id in groups.ToList())
                        {
                            Ids.Add(id);
                        }
                    }
                }
                if (Global)
                {
                    var gbls = entities.Commodities.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);
                    if (gbls != null)
                    {
                        foreach (int id in gbls.ToList())
                        {
                            Ids.Add(id);
                        }
                    }
                }
            }
            // Runs after the collecting context is disposed, so each Delete opens its own context.
            foreach (int id in Ids)
            {
                try
                {
                    Delete(id);
                }
                catch (Exception) { };
            }
        }

        /// <summary>
        /// Returns the commodities visible from the given scopes, ordered by business ID. Global
        /// rows come back with no owner, the user's rows carry that UserID, and group rows carry
        /// their stored GroupID. Example: User 5, Groups [2, 3] and returnGlobals true return
        /// unowned rows, rows with UserID 5 and no group, and rows with no user and GroupID 2 or 3.
        /// </summary>
        public List<PriraVik.BusinessObjects.Commodity> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            List<PriraVik.BusinessObjects.Commodity> result = new List<PriraVik.BusinessObjects.Commodity>();
            int count;

            using (PriraVik.Data.SQLProvider.CommodityEntities entities = new PriraVik.Data.SQLProvider.CommodityEntities(Connection))
            {
                #region Globals

                if (returnGlobals)
                {
                    var Globals = entities.Commodities.Where(a => a.UserID == null && a.GroupID == null);
                    if (Globals != null)
                    {
                        foreach (var item in Globals.ToList())
                        {
                            // Skips a row whose DatabaseID is already in the result, so no key
                            // appears twice.
                            count = result.Count(k => k.DatabaseID == item.ID);
                            if (count < 1) result.Add(FormatItem(item));
                        }
                    }
                }
                #endregion
                #region Users
                // A negative user, such as -1, is treated as no user.
                if (User != null && User > -1)
                {
                    var Users = entities.Commodities.Where(a => a.UserID == User.Value && a.GroupID == null);
                    foreach (var item in Users.ToList())
                    {
                        count = result.Count(k => k.DatabaseID == item.ID);
                        if (count < 1) result.Add(FormatItem(item, User));
                    }
                }
                #endregion
                #region Groups
                if (Groups != null && Groups.Count > 0)
                {
                    // Contains on the supplied list becomes an IN filter over those group IDs; the
                    // query is enumerated while the context is still open.
                    var Groupz = entities.Commodities.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                    foreach (var item in Groupz)
                    {
                        count = result.Count(k => k.DatabaseID == item.ID);
                        if (count < 1) result.Add(FormatItem(item, null, item.GroupID));
                    }
                }
                #endregion
            }
            // Sorting is by the business ID string, not by the database key.
            List<PriraVik.BusinessObjects.Commodity> Results = result.OrderBy(k => k.ID).ToList();
            return Results;
        }
        /// <summary>
        /// Loads one row by database key and keeps its stored UserID and GroupID on the result.
        /// Anything other than exactly one match throws.
        /// </summary>
        public PriraVik.BusinessObjects.Commodity Get(int id)
        {
            PriraVik.BusinessObjects.Commodity item = null;
            using (PriraVik.Data.SQLProvider.CommodityEntities entities = new PriraVik.Data.SQLProvider.CommodityEntities(Connection))
            {
                var res = entities.Commodities.Where(a => a.ID == id);
                List<Commodity> temp = res.ToList();
                if (temp.Count == 1)
                {
                    item= FormatItem(temp[0], temp[0].UserID, temp[0].GroupID);
                }
                else
                {
                    throw new Exception("A unique commodity was not returned from the database.");
                }
            }
            return item;
        }

        /// <summary>
        /// Overwrites the row whose key equals com.DatabaseID with the business object's fields,
        /// after the same two validation steps as Insert. The ownership columns are left as stored.
        /// A missing row makes Single throw, which is logged and rethrown as an update error.
        /// </summary>
        public void Update(PriraVik.BusinessObjects.Commodity com)
        {
            Exception error = null;
            string valid = com.Validate();
            string tempValid;

            if (valid.Length > 0)
            {
                string errMessage = "Commodity is not populated correctly\n" + valid;
                LogItem(errMessage, Priority.Medium, TraceEventType.Error, 3);
                throw new Exception(errMessage);
            }
            tempValid = ValidateFieldLength(ref com);
            if (tempValid.Length > 0)
            {
                string errMessage = "Commodity is not populated correctly\n" + tempValid;
                LogItem(errMessage, Priority.Medium, TraceEventType.Error, 3);
                throw new Exception(errMessage);
            }
            using (PriraVik.Data.SQLProvider.CommodityEntities entities = new PriraVik.Data.SQLProvider.CommodityEntities(Connection))
            {
                try
                {
                    Commodity newItem = entities.Commodities.Single(k => k.ID == com.DatabaseID);
                    newItem.CountryOfManufacture = com.CountryOfManufacture;
                    if (com.UnitValue != null)
                    {
                        newItem.CurrencyType = com.UnitValue.Currency.ToString();
                        newItem.UnitValue = Convert.ToDouble(com.UnitValue.Amount);
                    }
                    newItem.Description = com.Description;
                    // A blank license number leaves the stored license fields as they were.
                    if (com.ExportLicenseInfo != null && com.ExportLicenseInfo.LicenseNumber != null && com.ExportLicenseInfo.LicenseNumber != "")
                    {
                        newItem.ExportLicenseExpirationDate = com.ExportLicenseInfo.ExpireDate;
                        newItem.ExportLicenseNumber = com.ExportLicenseInfo.LicenseNumber;
                    }
                    newItem.HarmonizedCode = NumericOnly(com.HarmonizedCode);
                    newItem.MarksAndNumbers = com.MarksAndNumbers;
                    newItem.Name = com.ID;
                    newItem.NumberOfUnits = com.NumberOfUnits;
                    newItem.PartNumber = com.PartNumber;
                    newItem.SmartpostURL = com.SmartPostDescriptiveURL;
                    newItem.UnitOfMeasure = com.UnitsOfMeasure.ToString();
                    if (com.ItemWeight != null)
                    {
                        newItem.Weight = com.ItemWeight.Weight;
                        newItem.WeightType = com.ItemWeight.Units.ToString();
                    }
                    // The row was loaded by this context and is tracked, so the assignments above
                    // are detected here without any attach or state change.
                    entities.SaveChanges();
                    FireDatabaseEvent("COMMODITY", newItem, DatabaseAction.UpdateCommodity);
                    LogItem(("Commodity  `" + newItem.ID.ToString() + "` Updated."), Priority.Medium, TraceEventType.Information, 1);
                }
                catch (Exception ex)
                {
                    error = new Exception("Error updating commodity: " + ex.Message, ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (error != null) throw error;
        }

        /// <summary>
        /// Converts a row into a business Commodity, with user and group taken from the caller's
        /// arguments rather than from the row. Text columns that hold enum names are parsed back
        /// into enums. Null input returns null.
        /// </summary>
        PriraVik.BusinessObjects.Commodity FormatItem(Commodity a, int? user = null, int? group = null)
        {
            if (a == null) return null;
            PriraVik.BusinessObjects.Commodity result = new PriraVik.BusinessObjects.Commodity();
            result.GroupID = group;
            result.UserID = user;
            result.DatabaseID = a.ID;
            result.CountryOfManufacture = a.CountryOfManufacture;
            result.NumberOfUnits = a.NumberOfUnits;
            result.Description = a.Description;
            // Any failure while building the money values is swallowed, leaving whatever was set
            // before it.
            try
            {
                result.UnitValue = new PriraVik.BusinessObjects.Money();
                result.UnitValue.Amount = Convert.ToDecimal(a.UnitValue);
                CurrencyOptions currency = default(CurrencyOptions);
                // A currency name that doesn't parse leaves the enum's default value.
                Enum.TryParse(a.CurrencyType, out currency);
                result.UnitValue.Currency = currency;
                result.CustomsValue = new PriraVik.BusinessObjects.Money();
                result.CustomsValue.Currency = result.UnitValue.Currency;
                // Customs value is derived, not stored: 3 units at 12.50 give 37.50 in the same
                // currency.
                result.CustomsValue.Amount = Convert.ToDecimal(result.NumberOfUnits) * result.UnitValue.Amount;
            }
            catch (Exception) { }

            // When there is no license number, ExportLicenseInfo is left unset on the result.
            if (a.ExportLicenseNumber != null)
            {
                result.ExportLicenseInfo = new PriraVik.BusinessObjects.ExportLicense();
                result.ExportLicenseInfo.LicenseNumber = a.ExportLicenseNumber;
                if (a.ExportLicenseExpirationDate != null)
                    result.ExportLicenseInfo.ExpireDate = a.ExportLicenseExpirationDate;
            }
            try
            {
                result.ItemWeight = new PriraVik.BusinessObjects.Weights();
                result.ItemWeight.Weight = a.Weight;
                WeightType wt = default(WeightType);
                Enum.TryParse(a.WeightType, out wt);
                result.ItemWeight.Units = wt;
            }
            catch (Exception) { }
            result.HarmonizedCode = a.HarmonizedCode;
            // The stored Name comes back as the business ID.
            result.ID = a.Name;
            result.MarksAndNumbers = a.MarksAndNumbers;
            result.PartNumber = a.PartNumber;
            result.SmartPostDescriptiveURL = a.SmartpostURL;
            UnitOfMeasure uoom = UnitOfMeasure.BOX;
            Enum.TryParse(a.UnitOfMeasure, out uoom);
            result.UnitsOfMeasure = uoom;
            return result;
        }

        /// <summary>
        /// Clears one scope, treating negative IDs as absent; with neither a user nor a group left,
        /// only global rows are deleted. Example: user -1 with group 4 deletes group 4's rows that
        /// have no user. User 7 with group -1 deletes user 7's rows that have no group.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if (user != null)
                if (user.Value < 0)
                    user = null;
            if (group != null)
                if (group.Value < 0)
                    group = null;
            bool Gl = false;
            if(user == null && group == null)
                Gl = true;
            Delete(user, group, Gl);
        }

        /// <summary>
        /// Inserts one business Commodity into the given scope without publishing update events.
        /// Null input, or an object of any other type, throws. The flag is reset in finally, so a
        /// failed insert does not leave events silenced.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }
            if (a is PriraVik.BusinessObjects.Commodity)
            {
                PriraVik.BusinessObjects.Commodity aa = (PriraVik.BusinessObjects.Commodity)a;
                _Import = true;
                try
                {
                    Insert(aa, user, group);
                }
                finally
                {
                    _Import = false;
                }
            }
            else
            {
                LogItem("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.Commodity", Priority.High, TraceEventType.Critical, 2);
                throw new Exception("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.Commodity");
            }
        }
    }
}
