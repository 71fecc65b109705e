/*
 * Stores and reads accepted EULA records in a SQL database through Entity Framework, mapping
 * between the AcceptedEULA business object and the EULAAcceptance entity. Connection settings are
 * read once in the constructor. Every operation then opens a fresh AllEntities context on a new
 * connection built from those settings and disposes it afterwards. Write operations capture any
 * exception, log it at highest priority, and rethrow a wrapping exception only after the context
 * is disposed. The import interface reuses DeleteAll and Insert, so a store is replaced by purging
 * it and then inserting items one at a time.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.EULA.BusinessObjects;
using PriraVik.EULA.BusinessObjects.DataProviders;
using Microsoft.Practices.Prism.Events;
using System;
using System.Data.Common;
using System.Linq;
using System.Collections.Generic;

namespace PriraVik.EULA.SQLProvider.Providers
{
    public class EULAProvider : IImportableProvider, IEULAProvider
	{
		/// <summary>
		/// These fields hold the provider invariant name and connection string captured from
		/// settings at construction, and Connection combines them on each access.
		/// </summary>
		private string _connectionString;
		private string _provider;
        private IEventAggregator _eventaggregator;
		private ILogger _logger;

		/// <summary>
		/// Settings are loaded only here, so an existing instance does not see later changes to the
		/// saved connection settings.
		/// </summary>
		public EULAProvider(ILogger logger, IEventAggregator eventaggregator)
		{
            DatabaseConnection settings = new DatabaseConnection();
            settings.Load();

            _eventaggregator = eventaggregator;

			_connectionString = settings.ConnectionString;
			_provider = settings.Provider;

			_logger = logger;
		}

		private void FireDatabaseEvent(object item, DatabaseAction action)
		{
			try
			{
			}
			catch (Exception ex)
			{
			}
		}

		#region Delete
		/// <summary>
		/// Removes every row whose ID matches and logs each one. All removals are committed
		/// together by a single SaveChanges, and an id that matches nothing saves nothing.
		/// </summary>
		public void Delete(int id)
		{
			// The error is held until the using block ends, so the context is disposed before the
			// wrapped exception is thrown.
			Exception error = null;
            using (var db = new AllEntities(Connection))
			{
				try
				{
					foreach(var item in db.EULAs.Where(k=>k.ID == id))
                        {
						db.EULAs.Remove(item);

                        LogItem("EULA item `" + item.ID + "` deleted.");

                        this.FireDatabaseEvent(item, DatabaseAction.Deleted);
						}

					db.SaveChanges();

				}
				catch (Exception x)
				{
					error = new Exception ("Error deleting FSM Cafe: "+x.Message.ToString(), x);
					LogItem(error.Message, Priority.Highest, TraceEventType.Error, 2);
				}
			}

			if (error != null) throw error;
		}

        /// <summary>
        /// A null, empty or whitespace-only machine name returns at once without opening a context,
        /// so a blank name deletes nothing.
        /// </summary>
        public void DeleteMachine(string machineName)
		{
			Exception error = null;
            if (machineName == null || machineName.Trim() == "") return;
            using (var db = new AllEntities(Connection))
			{
				try
				{
                    foreach (var item in db.EULAs.Where(k => k.MachineName == machineName))
					{
                        db.EULAs.Remove(item);

                        LogItem("EULA item `" + item.ID + "` deleted.");

                        this.FireDatabaseEvent(item, DatabaseAction.Deleted);
						}

					db.SaveChanges();

				}
				catch (Exception x)
				{
                    error = new Exception("Error deleting EULA " + x.Message.ToString(), x);
					LogItem(error.Message, Priority.Highest, TraceEventType.Error, 2);
				}
			}

			if (error != null) throw error;
		}

        /// <summary>
        /// Same pattern as DeleteMachine, but keyed on the EULA group ID.
        /// </summary>
        public void DeleteEULAGroup(string eulaGroup)
        {
            Exception error = null;
            if (eulaGroup == null || eulaGroup.Trim() == "") return;
            using (var db = new AllEntities(Connection))
            {
                try
                {
                    foreach (var item in db.EULAs.Where(k => k.EULAGroupID == eulaGroup))
                    {
                        db.EULAs.Remove(item);

                        LogItem("EULA item `" + item.ID + "` deleted.");

                        this.FireDatabaseEvent(item, DatabaseAction.Deleted);
                    }

                    db.SaveChanges();

                }
                catch (Exception x)
                {
                    error = new Exception("Error deleting EULA " + x.Message.ToString(), x);
                    LogItem(error.Message, Priority.Highest, TraceEventType.Error, 2);
                }
            }

            if (error != null) throw error;
        }

        /// <summary>
        /// Same pattern again, keyed on the EULA ID rather than the database row ID.
        /// </summary>
        public void DeleteEULA(string eulaUniqueID)
        {
            Exception error = null;
            if (eulaUniqueID == null || eulaUniqueID.Trim() == "") return;
            using (var db = new AllEntities(Connection))
            {
                try
                {
                    foreach (var item in db.EULAs.Where(k => k.EULAID == eulaUniqueID))
                    {
                        db.EULAs.Remove(item);

                        LogItem("EULA item `" + item.ID + "` deleted.");

                        this.FireDatabaseEvent(item, DatabaseAction.Deleted);
                    }

                    db.SaveChanges();

                }
                catch (Exception x)
                {
                    error = new Exception("Error deleting EULA " + x.Message.ToString(), x);
                    LogItem(error.Message, Priority.Highest, TraceEventType.Error, 2);
                }
            }

            if (error != null) throw error;
        }

        /// <summary>
        /// Loads every row into the context and marks each one deleted before a single SaveChanges.
        /// An empty table logs nothing and saves nothing.
        /// </summary>
        public void DeleteAll()
        {
            Exception error = null;
            using (var db = new AllEntities(Connection))
            {
                try
                {
                    foreach (var item in db.EULAs)
                    {
                        db.EULAs.Remove(item);

                        LogItem("EULA item `" + item.ID + "` deleted.");

                        this.FireDatabaseEvent(item, DatabaseAction.Deleted);
                    }

                    db.SaveChanges();

                }
                catch (Exception x)
                {
                    error = new Exception("Error deleting EULA " + x.Message.ToString(), x);
                    LogItem(error.Message, Priority.Highest, TraceEventType.Error, 2);
                }
            }

            if (error != null) throw error;
        }
		#endregion
		#region Get
		/// <summary>
		/// Single throws when no row or more than one row has this id, and that exception reaches
		/// the caller unwrapped and unlogged.
		/// </summary>
		public AcceptedEULA Get(int id)
		{
			AcceptedEULA result = null;
            Entities.EULAAcceptance item;
            using (var db = new AllEntities(Connection))
			{
				item = db.EULAs.Single(k => k.ID == id);
				result = FormatItem(item);
			}
			return result;
		}

		/// <summary>
		/// Returns every acceptance for the machine, one entry per database ID, sorted ascending by
		/// version. An unknown machine gives an empty list.
		/// </summary>
		public List<AcceptedEULA> Get(string MachineName)
		{
            List<AcceptedEULA> result = new List<AcceptedEULA>();
            IQueryable<Entities.EULAAcceptance> items;
            using (var db = new AllEntities(Connection))
			{
                items = db.EULAs.Where(a => a.MachineName == MachineName);
                foreach (var item in items)
                {
                    // Keeps only the first entry seen for each database ID.
                    if (result.Count(k => k.DatabaseID == item.ID) < 1)
                    {
                        result.Add(FormatItem(item));
                    }
                }
			}
            return result.OrderBy(k => k.Version).ToList();
		}

        /// <summary>
        /// Copies the entity fields onto a new AcceptedEULA and parses the stored version string
        /// back into a ModuleVersion, reversing the ToString used by Insert and Update.
        /// </summary>
        private AcceptedEULA FormatItem(Entities.EULAAcceptance s)
		{
			AcceptedEULA item = new AcceptedEULA();
			item.DatabaseID = s.ID;
			item.AcceptedDate = s.AcceptDate;
			item.EULAGroupID = s.EULAGroupID;
			item.EULAID = s.EULAID;
			item.MachineName = s.MachineName;
			item.Title = s.Title;
			item.Version = new ModuleVersion (s.Version);
			return item;
		}

		#endregion

		#region Insert
		/// <summary>
		/// Returns the database-generated ID, which Entity Framework writes into the entity once
		/// SaveChanges succeeds.
		/// </summary>
		public int Insert(AcceptedEULA item)
		{
			Exception error = null;
			int? resultID = null;
            using (var db = new AllEntities(Connection))
			{
				try
				{

                    Entities.EULAAcceptance banner = new Entities.EULAAcceptance() { EULAID = item.EULAID, AcceptDate = item.AcceptedDate, EULAGroupID = item.EULAGroupID,
                        MachineName = item.MachineName, Title = item.Title, Version = item.Version.ToString()};
                    // Text fields are cut down before saving: the IDs and the title to 50
                    // characters, the machine name to 140. For example, a 60-character title keeps
                    // characters 0 to 49. A null field throws here and is reported as an add
                    // error.
                    if(banner.EULAID.Length > 50)
                        banner.EULAID = banner.EULAID.Substring(0,50);
                    if(banner.EULAGroupID.Length > 50)
                        banner.EULAGroupID = banner.EULAGroupID.Substring(0,50);
                    if(banner.MachineName.Length > 140)
                        banner.MachineName = banner.MachineName.Substring(0,140);
                    if(banner.Title.Length > 50)
                        banner.Title = banner.Title.Substring(0,50);
                    db.EULAs.Add(banner);
					db.SaveChanges();

					FireDatabaseEvent(item, DatabaseAction.Added);
					LogItem("EULA `" + banner.ID + "` Added.");
					resultID = banner.ID;
				}
				catch (Exception x)
				{
                    error = new Exception("Error adding EULA.\n" + x.Message.ToString(), x);
					LogItem(error.Message, Priority.Highest, TraceEventType.Error, 2);
				}
			}

			// resultID is set only after a successful save, so Value is read only when no error
			// was captured.
			if (error == null) return resultID.Value;
			throw error;
		}

        public ModuleVersion AcceptedVersion(string machineName, string eulaGroupID)
        {
            ModuleVersion result = new ModuleVersion(0, 0, 0, 0);
            List<AcceptedEULA> items;
            IQueryable<Entities.EULAAcceptance> eulas;
            try
            {
                items = new List<AcceptedEULA>();
                using (var db = new AllEntities(Connection))
                {
                    eulas = db.EULAs.Where(a => a.MachineName == machineName && a.EULAGroupID == eulaGroupID);
                    foreach (var item in eulas)
                    {
                        if (items.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            items.Add(FormatItem(item));
                        }
                    }
                }
                // Descending order places the highest version at index 0.
                items = items.OrderByDescending(k => k.Version).ToList();
                result = items[0].Version;
            }
            catch (Exception ex)
            {
            }
            return result;
        }

		#endregion

		#region Update
		/// <summary>
		/// Finds the row by the item's DatabaseID, overwrites all of its fields, applies the same
		/// truncation as Insert and saves. A missing or null DatabaseID makes Single throw, and
		/// that exception is wrapped as an update error.
		/// </summary>
		public void Update(AcceptedEULA item)
		{
			Exception error = null;
			int? resultID = null;
            using (var db = new AllEntities(Connection))
			{
				try
				{

                    Entities.EULAAcceptance banner = db.EULAs.Single(k => k.ID == item.DatabaseID);
                    banner.EULAID = item.EULAID;
                    banner.AcceptDate = item.AcceptedDate;
                    banner.EULAGroupID = item.EULAGroupID;
                    banner.MachineName = item.MachineName;
                    banner.Title = item.Title;
                    banner.Version = item.Version.ToString();
                    if (banner.EULAID.Length > 50)
                        banner.EULAID = banner.EULAID.Substring(0, 50);
                    if (banner.EULAGroupID.Length > 50)
                        banner.EULAGroupID = banner.EULAGroupID.Substring(0, 50);
                    if (banner.MachineName.Length > 140)
                        banner.MachineName = banner.MachineName.Substring(0, 140);
                    if (banner.Title.Length > 50)
                        banner.Title = banner.Title.Substring(0, 50);

					db.SaveChanges();

                    LogItem("EULA `" + item.DatabaseID.Value + "` Updated.");

					resultID = item.DatabaseID.Value;
					FireDatabaseEvent(item, DatabaseAction.Updated);
				}
				catch (Exception x)
				{
                    error = new Exception("Error updating EULA.\n" + x.Message.ToString(), x);
					LogItem(error.Message, Priority.Highest, TraceEventType.Error, 2);
				}

			}

			if (error != null) throw error;
		}
		#endregion


		/// <summary>
		/// Each access builds a new, unopened connection from the stored provider name and
		/// connection string, so every context gets its own connection.
		/// </summary>
		public DbConnection Connection
		{
			get
			{
				System.Data.Common.DbProviderFactory factory = System.Data.Common.DbProviderFactories.GetFactory(_provider);
				DbConnection connection = factory.CreateConnection();
				connection.ConnectionString = _connectionString;
				return connection;
			}
		}
		#region Logging

		/// <summary>
		/// Returns false when no logger was injected, so LogItem does nothing instead of
		/// dereferencing null.
		/// </summary>
		private bool loggingEnabled
		{
			get
			{
				if (_logger == null) return false;
				return _logger.LoggingEnabled();
			}
		}

		/// <summary>
		/// The defaults mark routine messages as Info with id 1, while the error paths pass
		/// Highest, Error and id 2.
		/// </summary>
		private void LogItem(string message, Priority p = Priority.Info, TraceEventType e = TraceEventType.Information,
			int id = 1)
		{

			if (loggingEnabled)
			{
				_logger.Log(message, "EULA SQLProvider", p, id, e);
			}
		}
		#endregion

		#region IImportableProvider
        /// <summary>
        /// Ignores the user, group and source type arguments and deletes every row in the table.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
		{
			this.DeleteAll();
		}

		/// <summary>
		/// Only AcceptedEULA items are accepted, and they go through Insert, so its truncation and
		/// error wrapping apply. Null is rejected, and any other type is logged and then rejected.
		/// </summary>
		public void Import(object item, int? user, int? group)
		{
			if (item == null) { throw new Exception("Can not null object into the data store"); }

            if (item is AcceptedEULA)
            {
                AcceptedEULA banner = (AcceptedEULA)item;
                this.Insert(banner);
            }
            else
            {
                LogItem("Can not import " + item.GetType() + " into a data store made for PriraVik.EULA.BusinessObjects.AcceptedEULA", Priority.Highest, TraceEventType.Error, 2);
                throw new Exception("Can not import " + item.GetType() + " into a data store made for PriraVik.EULA.BusinessObjects.AcceptedEULA");
            }
		}
		#endregion
	}
}
