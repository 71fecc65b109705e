/*
 * Stores and reads file translation records through an Entity Framework context, each built on a
 * fresh connection from the provider name and connection string that the constructor loads from
 * DatabaseConnection. Each public method opens its own context and maps between the
 * TranslationItem business object and the FileTranslation row, converting ExportType to a
 * one-letter code and back. Insert and Update apply the same defaults, trimming and length limits
 * before saving. Deleting a translation first removes its linked import and export settings
 * through providers resolved from the Unity container, and the list methods delete leftover
 * placeholder rows as a side effect. Insert, Update and Delete(int) log failures and rethrow them
 * wrapped.
 */
using PriraVik.DataSourceTranslation.BusinessObjects;
using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.Entity;
namespace PriraVik.Desktop.File.Translator
{
    public class FileTranslationProvider : IDataSourceTranslationProvider
    {
        /// <summary>
        /// Both values are read once in the constructor, and every later Connection access reuses
        /// them.
        /// </summary>
        private string _connectionString = "";
        private string _provider = "";
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _logger;
        /// <summary>
        /// Loads the connection settings at once, so constructing the provider reads
        /// DatabaseConnection even if no query is ever made.
        /// </summary>
        public FileTranslationProvider(ILogger logger, IEventAggregator eventAggregator, IUnityContainer container)
        {
            DatabaseConnection c = new DatabaseConnection();
            c.Load();
            _EventAggregator = eventAggregator;
            _Container = container;
            _connectionString = c.ConnectionString;
            _provider = c.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Each get builds a new, unopened connection from the provider invariant name via
        /// DbProviderFactories. Callers pass it straight into a FileTranslationEntities context and
        /// never share one between calls.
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
        
        /// <summary>
        /// False when no logger was injected, so LogItem does nothing rather than dereferencing a
        /// null logger.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                {
                    return false;
                }
                return _logger.LoggingEnabled();
            }
        }
       
        /// <summary>
        /// Reads the stored one-letter code: "a" or "A" gives Data_file, "b" or "B" gives Database,
        /// and null or any other text falls back to Database.
        /// </summary>
        private PriraVik.Client.Infrastructure.Services.ExportType ConvertImportDataSourceType(string c)
        {
            if (c == null)
            {
                return ExportType.Database;
            }

            switch (c)
            {
                case "b":
                case "B":
                    return ExportType.Database;
                case "a":
                case "A":
                    return ExportType.Data_file;
            }
            return ExportType.Database;
        }
        /// <summary>
        /// Writes the code stored in the row: Database becomes "B" and Data_file becomes "A". Any
        /// other ExportType value becomes "c", which the string overload reads back as Database.
        /// </summary>
        private string ConvertImportDataSourceType(PriraVik.Client.Infrastructure.Services.ExportType c)
        {
            switch (c)
            {
                case ExportType.Database:
                    return "B";
                case ExportType.Data_file:
                    return "A";
            }
            return "c";
        }
        /// <summary>
        /// Returns the ID of the saved row. A failure is logged and then rethrown outside the using
        /// block, wrapped with the original as inner exception, so -1 never reaches a caller.
        /// </summary>
        public int Insert(TranslationItem o)
        {
            Exception saveerror = null;
            int returnvalue = -1;
            using (FileTranslationEntities db = new FileTranslationEntities(Connection))
            {
                try
                {
                    FileTranslation fi = new FileTranslation();
                    fi.Description = o.Description;
                    fi.Name = o.Name;
                    // A null ImportID or ExportID leaves the new row's property unassigned.
                    if (o.ImportID.HasValue)
                    {
                        fi.ImportID = o.ImportID.Value;
                    }

                    if (o.ExportID.HasValue)
                    {
                        fi.ExportID = o.ExportID.Value;
                    }
                    fi.ModifyDate = DateTime.Now;

                    // The null defaults must come before the Trim calls below, which would throw
                    // on null.
                    if (fi.Name == null)
                    {
                        fi.Name = "No name given";
                    }

                    if (fi.Description == null)
                    {
                        fi.Description = "No Description Given.";
                    }
                    fi.ImportDataSourceType = ConvertImportDataSourceType(o.ImportDatasourceType);
                    fi.ExportDataSourceType = ConvertImportDataSourceType(o.ExportDatasourceType);
                    // Trimming happens before the length checks, so the limits apply to the
                    // trimmed text.
                    fi.Description = fi.Description.Trim();
                    fi.Name = fi.Name.Trim();
                    fi.AppendDate = o.AppendDate;
                    fi.Owner = o.Owner;
                    // A null, empty or whitespace-only owner is stored as "Core", the same default
                    // that the owner-based Get and the service use.
                    if (fi.Owner == null || fi.Owner.Trim() == "")
                    {
                        fi.Owner = "Core";
                    }
                    
                    // Description is cut to its first 240 characters; for example, a 300-character
                    // description keeps characters 0 to 239.
                    if (fi.Description.Length > 240)
                    {
                        fi.Description = fi.Description.Substring(0, 240);
                    }

                    // Names longer than 40 characters are cut to 39, not 40. A 45-character name
                    // is stored as its first 39 characters, while a name of exactly 40 is kept
                    // whole.
                    if (fi.Name.Length > 40)
                    {
                        fi.Name = fi.Name.Substring(0, 39);
                    }
                    db.FileTranslations.Add(fi);
                    db.SaveChanges();
                    // fi.ID is read after SaveChanges, which is when Entity Framework fills in a
                    // store-generated key.
                    returnvalue = fi.ID;
                    LogItem("File Translation `" + fi.ID + "` Added.");
                }
                catch (Exception ex)
                {
                    // Wraps the failure with the original as InnerException and logs it at High
                    // priority as an Error with event id 2, the same pattern that Update and
                    // Delete(int) use.
                    saveerror = new Exception("Error adding File Translation. " + ex.Message.ToString(), ex);
                    LogItem(saveerror.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 2);
                }
            }
            if (saveerror != null)
            {
                throw saveerror;
            }
            return returnvalue;
        }
        /// <summary>
        /// A blank owner deletes nothing, even though Get(string) would map it to "Core". Get also
        /// runs RemoveBadOnes, so placeholder rows for this owner are already deleted and dropped
        /// from the list before this loop sees them.
        /// </summary>
        public void Delete(string OwnerName)
        {
            if (OwnerName == null || OwnerName.Trim() == "")
            {
                return;
            }
            OwnerName = OwnerName.Trim();
            List<TranslationItem> c = Get(OwnerName);
            foreach (TranslationItem i in c)
            {
                // Each deletion goes through Delete(int), so the linked import and export settings
                // are removed too.
                if (i.DatabaseID != null)
                {
                    Delete(i.DatabaseID.Value);
                }
            }
        }
        /// <summary>
        /// IDs of zero or less, or null, delete nothing. The type picks which setting store gets
        /// the delete: a simple (basic) mapping goes to ISettingFileProvider, anything else to
        /// IDataSourceSettingFileProvider.
        /// </summary>
        private void DeleteImportExport(int? id, ExportType datasourceType)
        {
            // Both providers are resolved on every call, even when id is null and nothing is
            // deleted.
            IDataSourceSettingFileProvider _DatasourceProvider = _Container.Resolve<IDataSourceSettingFileProvider>();
            ISettingFileProvider _SettingFileProvider = _Container.Resolve<ISettingFileProvider>();
            if (id != null)
            {
                if (id > 0 && id != null)
                {
                    // Database maps to ISettingFileProvider. CloneImportExport in the service
                    // makes the same choice when copying these settings, so copies and deletes
                    // reach the same store.
                    if (datasourceType == ExportType.Database)
                    {
                        _SettingFileProvider.Delete(id.Value);
                    }
                    else
                    {
                        _DatasourceProvider.Delete(id.Value);
                    }
                }
            }
        }
        /// <summary>
        /// Get(ID) throws unless exactly one row has this ID, so a missing translation fails before
        /// anything is removed. The linked settings are deleted next, each through its own
        /// provider. Only then is the row removed, in a new context, so the settings deletions are
        /// not part of the same SaveChanges.
        /// </summary>
        public void Delete(int ID)
        {
            Exception deleteerror = null;
            TranslationItem i = Get(ID);
            DeleteImportExport(i.ImportID, i.ImportDatasourceType);
            DeleteImportExport(i.ExportID, i.ExportDatasourceType);
            FileTranslationEntities _DatabaseContext = new FileTranslationEntities(Connection);
            try
            {
                // Removes every row with this ID and logs each one before saving. Because the log
                // line is written before SaveChanges, it appears even if the save then fails.
                foreach (FileTranslation i2 in _DatabaseContext.FileTranslations.Where(p => p.ID == ID))
                {
                    _DatabaseContext.FileTranslations.Remove(i2);
                    LogItem("File Translation `" + ID + "` deleted.");
                }
                _DatabaseContext.SaveChanges();
            }
            catch (Exception dep)
            {
                deleteerror = new Exception("Error File Translation: " + dep.Message.ToString(), dep);
                LogItem(deleteerror.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 2);
            }
            finally
            {
                // The context is created outside the try and disposed here whether the removal
                // succeeded or failed.
                if (_DatabaseContext != null)
                {
                    _DatabaseContext.Dispose();
                }
            }
            if (deleteerror != null)
            {
                throw deleteerror;
            }
        }
        /// <summary>
        /// Writes only when loggingEnabled is true, under the category "File Translator". The
        /// defaults give routine messages Low priority, Information type and event id 1; failures
        /// pass High, Error and 2.
        /// </summary>
        private void LogItem(string message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority p = PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType e = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "File Translator", p, id, e);
            }
        }
        /// <summary>
        /// Deletes every translation. The IDs are read into a list and the context is closed first,
        /// because each Delete(int) opens its own contexts. A failure on one ID is swallowed so the
        /// rest are still tried, and the caller gets no sign of which ones remained.
        /// </summary>
        public void Delete()
        {
            List<int> ids = new List<int>();
            using (FileTranslationEntities _DatabaseContext = new FileTranslationEntities(Connection))
            {
                IQueryable<int> q = _DatabaseContext.FileTranslations.Select(a => a.ID);
                ids = q.ToList();
            }
            foreach (int i in ids)
            {
                try
                {
                    Delete(i);
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Maps every row to a TranslationItem and closes the context. RemoveBadOnes then deletes
        /// placeholder rows, so this read can also write to the database.
        /// </summary>
        public List<TranslationItem> Get()
        {
            List<TranslationItem> returnvalues = new List<TranslationItem>();
            using (FileTranslationEntities _DatabaseContext = new FileTranslationEntities(Connection))
            {
                IQueryable<FileTranslation> q = _DatabaseContext.FileTranslations.Select(a => a);
                foreach (FileTranslation i in q)
                {
                    returnvalues.Add(FormatItem(i));
                }
            }
            RemoveBadOnes(ref returnvalues);
            return returnvalues;
        }
        /// <summary>
        /// Drops items whose Name is exactly the placeholder text that the service's CreateNew
        /// gives new rows, and deletes each from the database too. Matches are collected first and
        /// removed from the list afterwards, because changing a List&lt;T&gt; during foreach
        /// throws. Any exception is swallowed and skips the list removal, so rows deleted before
        /// the failure still appear in the returned list.
        /// </summary>
        private void RemoveBadOnes(ref List<TranslationItem> items)
        {
            try
            {
                if (items == null)
                {
                    return;
                }
                List<TranslationItem> toremove = new List<TranslationItem>();
                foreach (TranslationItem i in items)
                {
                    // This is an exact, case-sensitive comparison. The placeholder is 35
                    // characters, under the 40-character name limit, so Insert stores it unchanged
                    // and this match still succeeds.
                    if (i.Name == "New mapping does not have name yet.")
                    {
                        if (i.DatabaseID != null)
                        {
                            // Items without a DatabaseID stay in the list.
                            Delete(i.DatabaseID.Value);
                            toremove.Add(i);
                        }
                    }
                }
                foreach (TranslationItem l in toremove)
                {
                    items.Remove(l);
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// A blank owner reads "Core" rows, matching the default that Insert and Update give a
        /// blank owner. A non-blank owner is used untrimmed here, while Delete(string) and the
        /// service trim before calling. The same placeholder cleanup as Get() runs afterwards.
        /// </summary>
        public List<TranslationItem> Get(string owner)
        {
            if (owner == null || owner.Trim() == "")
            {
                owner = "Core";
            }
            List<TranslationItem> returnvalues = new List<TranslationItem>();
            using (FileTranslationEntities _DatabaseContext = new FileTranslationEntities(Connection))
            {
                IQueryable<FileTranslation> q = _DatabaseContext.FileTranslations.Where(a => a.Owner == owner);
                foreach (FileTranslation i in q)
                {
                    returnvalues.Add(FormatItem(i));
                }
            }
            RemoveBadOnes(ref returnvalues);
            return returnvalues;
        }
        /// <summary>
        /// Loads the matches into a list and checks for exactly one row. Zero rows and several rows
        /// both produce the same exception, thrown after the context is disposed. No placeholder
        /// cleanup runs here, so a placeholder row can still be read by ID.
        /// </summary>
        public TranslationItem Get(int ID)
        {
            Exception geterror = null;
            TranslationItem returnvalue = null;
            using (FileTranslationEntities _DatabaseContext = new FileTranslationEntities(Connection))
            {
                
                IQueryable<FileTranslation> q = _DatabaseContext.FileTranslations.Where(a => a.ID == ID);
                List<FileTranslation> sl = q.ToList();
                if(sl.Count == 1)
                {
                    returnvalue = FormatItem(sl[0]);
                }
                else
                {
                    geterror = new Exception("A unique item was not returned from the database.");
                }
            }
            if (geterror != null)
            {
                throw geterror;
            }
            return returnvalue;
        }
        /// <summary>
        /// Needs o.DatabaseID set: a null DatabaseID, no matching row or more than one makes the
        /// lookup throw, and that failure is wrapped, logged and rethrown. Applies the same
        /// defaults and limits as Insert. A null ImportID or ExportID keeps the stored value, while
        /// Name, Description, Owner, AppendDate and both types are always overwritten.
        /// </summary>
        public void Update(TranslationItem o)
        {
            Exception updateerror = null;
            FileTranslationEntities _DatabaseContext = new FileTranslationEntities(Connection);
            try
            {
                FileTranslation i = _DatabaseContext.FileTranslations.Single(a => a.ID == o.DatabaseID.Value);
                i.Description = o.Description;
                i.Name = o.Name;
                if (o.ImportID.HasValue)
                {
                    i.ImportID = o.ImportID.Value;
                }

                if (o.ExportID.HasValue)
                {
                    i.ExportID = o.ExportID.Value;
                }
                // ModifyDate comes from the local clock on every update, as in Insert.
                i.ModifyDate = DateTime.Now;

                if (i.Name == null)
                {
                    i.Name = "No name given";
                }

                if (i.Description == null)
                {
                    i.Description = "No Description Given.";
                }
                i.Description = i.Description.Trim();
                i.Name = i.Name.Trim();

                i.ImportDataSourceType = ConvertImportDataSourceType(o.ImportDatasourceType);
                i.ExportDataSourceType = ConvertImportDataSourceType(o.ExportDatasourceType);
                i.AppendDate = o.AppendDate;
                if (i.Description.Length > 240)
                {
                    i.Description = i.Description.Substring(0, 240);
                }
                i.Owner = o.Owner;
                if (i.Owner == null || i.Owner.Trim() == "")
                {
                    i.Owner = "Core";
                }
                if (i.Name.Length > 40)
                {
                    i.Name = i.Name.Substring(0, 39);
                }
                _DatabaseContext.SaveChanges();
                LogItem("File Translation Item  `" + i.ID + "` Updated.");
            }
            catch (Exception up)
            {
                updateerror = new Exception("Error updating File Translation Item: " + up.Message, up);
                LogItem(updateerror.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 2);
            }
            finally
            {
                if (_DatabaseContext != null)
                {
                    _DatabaseContext.Dispose();
                }
            }
            if (updateerror != null)
            {
                throw updateerror;
            }
        }
        /// <summary>
        /// Null in gives null out. Otherwise this reverses the field copies in Insert and Update,
        /// taking DatabaseID from the row ID and turning the stored letter codes back into
        /// ExportType values.
        /// </summary>
        private TranslationItem FormatItem(FileTranslation a)
        {
            if (a == null)
            {
                return null;
            }
            TranslationItem TranslationItem = new TranslationItem()
            {
                DatabaseID = a.ID,
                Description = a.Description,
                Name = a.Name,
                ImportID = a.ImportID,
                ExportID = a.ExportID,
                ImportDatasourceType = ConvertImportDataSourceType(a.ImportDataSourceType),
                ExportDatasourceType = ConvertImportDataSourceType(a.ExportDataSourceType),
                ModifyDate = a.ModifyDate,
                AppendDate = a.AppendDate,
                Owner = a.Owner
            };
            return TranslationItem;
        }
    }

}
