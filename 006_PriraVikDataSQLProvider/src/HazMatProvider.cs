using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// SQL-backed store for hazardous material items owned by no one (shared), by one user or by
    /// one group, in the manner of CommodityProvider. Every call opens its own context.
    /// </summary>
    public class HazMatProvider : IHazMatProvider, IImportableProvider
    {
        string _connectionString;
        string _provider;
        bool _Import;
        IEventAggregator _eventaggregator;
        ILogger _logger;

        public HazMatProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection sharedConnectionInfo = new DatabaseConnection();
            sharedConnectionInfo.Load();
            _eventaggregator = eventaggregator;
            _connectionString = sharedConnectionInfo.ConnectionString;
            _provider = sharedConnectionInfo.Provider;
            _logger = logger;
        }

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

        void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (_logger != null && _logger.LoggingEnabled())
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Publishes on the UI dispatcher; nothing is sent without an aggregator or during an
        /// import, and a failure never fails the save.
        /// </summary>
        void FireDatabaseEvent(HazardousMaterial item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null || _Import)
                    return;
                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = DatabaseNames.HAZMAT;
                payload.Item = FormatItem(item);
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                }));
            }
            catch (Exception) { }
        }

        static void CopyItem(HazardousItem from, HazardousMaterial to)
        {
            to.Name = from.ID;
            to.UNNAType = ((int)from.IdentificationType).ToString();
            to.UNIdentificationNumber = from.UNIdentificationNumber;
            to.TechnicalName = from.TechnicalName;
            to.Quantity = from.Quantity;
            to.UnitOfMeasure = from.UnitOfMeasure.MemberName();
            to.PackingGroup = from.PackingGroup.ToString();
            to.HazardousClass = from.HazardousClass;
            to.ShippingNameOfMaterial = from.ShippingNameOfMaterial;
            to.ExemptionNumber = from.ExemptionNumber;
            to.PackageQuantityAndType = from.PackageQuantityAndType;
        }

        HazardousItem FormatItem(HazardousMaterial a, int? user = null, int? group = null)
        {
            if (a == null) return null;
            HazardousItem result = new HazardousItem();
            result.DatabaseID = a.ID;
            result.UserID = user;
            result.GroupID = group;
            result.ID = a.Name;
            int idType;
            if (int.TryParse(a.UNNAType, out idType))
                result.IdentificationType = (HazIdentificationType)idType;
            result.UNIdentificationNumber = a.UNIdentificationNumber;
            result.TechnicalName = a.TechnicalName;
            result.Quantity = a.Quantity;
            HazardousMaterialUnitOfMeasure uom;
            if (Enum.TryParse(a.UnitOfMeasure, out uom))
                result.UnitOfMeasure = uom;
            HazardousMaterialPackingGroup pg;
            if (Enum.TryParse(a.PackingGroup, out pg))
                result.PackingGroup = pg;
            result.HazardousClass = a.HazardousClass;
            result.ShippingNameOfMaterial = a.ShippingNameOfMaterial;
            result.ExemptionNumber = a.ExemptionNumber;
            result.PackageQuantityAndType = a.PackageQuantityAndType;
            return result;
        }

        /// <summary>
        /// Returns the new row's key. An item that fails its own validation, or whose ID is already
        /// stored, is refused.
        /// </summary>
        public int Insert(HazardousItem address, int? user, int? group)
        {
            Exception error = null;
            int result = -1;
            string valid = address.Validate();
            if (valid.Length > 0)
            {
                string message = "Hazardous material is not populated correctly\n" + valid;
                LogItem(message, Priority.Medium, TraceEventType.Error, 3);
                throw new Exception(message);
            }
            using (HazMatEntities entities = new HazMatEntities(Connection))
            {
                try
                {
                    if (entities.HazardousMaterials.Count(k => k.Name == address.ID) > 0)
                    {
                        error = new Exception("An item with ID " + address.ID + " already exists in the database.  Please resubmit with a different ID.");
                    }
                    else
                    {
                        HazardousMaterial newItem = new HazardousMaterial();
                        CopyItem(address, newItem);
                        newItem.UserID = user;
                        newItem.GroupID = group;
                        entities.HazardousMaterials.Add(newItem);
                        entities.SaveChanges();
                        FireDatabaseEvent(newItem, DatabaseAction.Add);
                        LogItem("Hazardous material `" + newItem.ID.ToString() + "` Added.");
                        result = newItem.ID;
                    }
                }
                catch (Exception ex)
                {
                    error = new Exception("Error adding hazardous material. " + ex.Message, ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (error != null) throw error;
            return result;
        }

        public void Update(HazardousItem address)
        {
            Exception error = null;
            string valid = address.Validate();
            if (valid.Length > 0)
            {
                string message = "Hazardous material is not populated correctly\n" + valid;
                LogItem(message, Priority.Medium, TraceEventType.Error, 3);
                throw new Exception(message);
            }
            using (HazMatEntities entities = new HazMatEntities(Connection))
            {
                try
                {
                    HazardousMaterial item = entities.HazardousMaterials.Single(k => k.ID == address.DatabaseID);
                    CopyItem(address, item);
                    entities.SaveChanges();
                    FireDatabaseEvent(item, DatabaseAction.Update);
                    LogItem("Hazardous material `" + item.ID.ToString() + "` Updated.");
                }
                catch (Exception ex)
                {
                    error = new Exception("Error updating hazardous material: " + ex.Message, ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (error != null) throw error;
        }

        public void Delete(int id)
        {
            Exception error = null;
            using (HazMatEntities entities = new HazMatEntities(Connection))
            {
                try
                {
                    foreach (HazardousMaterial item in entities.HazardousMaterials.Where(k => k.ID == id).ToList())
                    {
                        entities.HazardousMaterials.Remove(item);
                        LogItem("Hazardous material `" + item.ID.ToString() + "` deleted.");
                        FireDatabaseEvent(item, DatabaseAction.Delete);
                    }
                    entities.SaveChanges();
                }
                catch (Exception ex)
                {
                    error = new Exception("Error deleting hazardous material: " + ex.Message, ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Critical, 2);
                }
            }
            if (error != null) throw error;
        }

        /// <summary>
        /// Deletes the user's own items, the group's items and, when Global is set, the shared
        /// items; one failing row does not stop the rest.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> ids = new List<int>();
            using (HazMatEntities entities = new HazMatEntities(Connection))
            {
                if (User != null)
                    ids.AddRange(entities.HazardousMaterials.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => a.ID).ToList());
                if (Group != null)
                    ids.AddRange(entities.HazardousMaterials.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID).ToList());
                if (Global)
                    ids.AddRange(entities.HazardousMaterials.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID).ToList());
            }
            foreach (int id in ids)
            {
                try
                {
                    Delete(id);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Throws unless exactly one row has this key.
        /// </summary>
        public HazardousItem Get(int id)
        {
            using (HazMatEntities entities = new HazMatEntities(Connection))
            {
                List<HazardousMaterial> items = entities.HazardousMaterials.Where(a => a.ID == id).ToList();
                if (items.Count != 1)
                    throw new Exception("A unique hazardous material was not returned from the database.");
                return FormatItem(items[0], items[0].UserID, items[0].GroupID);
            }
        }

        /// <summary>
        /// Shared, personal and group items, each once, sorted by item ID.
        /// </summary>
        public List<HazardousItem> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            List<HazardousItem> result = new List<HazardousItem>();
            using (HazMatEntities entities = new HazMatEntities(Connection))
            {
                if (returnGlobals)
                {
                    foreach (var item in entities.HazardousMaterials.Where(a => a.UserID == null && a.GroupID == null).ToList())
                        if (result.Count(k => k.DatabaseID == item.ID) < 1) result.Add(FormatItem(item));
                }
                if (User != null && User > -1)
                {
                    foreach (var item in entities.HazardousMaterials.Where(a => a.UserID == User.Value && a.GroupID == null).ToList())
                        if (result.Count(k => k.DatabaseID == item.ID) < 1) result.Add(FormatItem(item, User));
                }
                if (Groups != null && Groups.Count > 0)
                {
                    foreach (var item in entities.HazardousMaterials.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value)).ToList())
                        if (result.Count(k => k.DatabaseID == item.ID) < 1) result.Add(FormatItem(item, null, item.GroupID));
                }
            }
            return result.OrderBy(k => k.ID).ToList();
        }

        /// <summary>
        /// A negative user or group counts as absent; with neither, the shared items are purged.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if (user != null && user.Value < 0) user = null;
            if (group != null && group.Value < 0) group = null;
            Delete(user, group, user == null && group == null);
        }

        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }
            if (a is HazardousItem)
            {
                _Import = true;
                try
                {
                    Insert((HazardousItem)a, user, group);
                }
                finally
                {
                    _Import = false;
                }
            }
            else
            {
                LogItem("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.HazardousItem", Priority.High, TraceEventType.Critical, 2);
                throw new Exception("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.HazardousItem");
            }
        }
    }
}
