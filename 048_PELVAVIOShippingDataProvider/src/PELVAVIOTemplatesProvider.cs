/*
 * Keeps shipping templates in a PELVAVIOTemplates table. Each row holds name and address text
 * columns plus the whole Shipment serialised into TemplateXML. Writes serialise the shipment
 * through GetXML, and the reads that need it parse it back through FormatItem and FromXML, while
 * the list reads project only the text columns and leave Shipment unset. Many operations come as a
 * blocking and a Task-returning pair that follow the same field rules. The Import/Merge members
 * let an integration layer enumerate, fetch and purge templates, mostly by blocking on the async
 * forms, and the search combines field criteria with user, group and global scopes built as
 * LinqKit predicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PELVAVIO.Shipping.BusinessObjects;
using PriraVik.Client.Infrastructure.Settings;
using System.Data.Entity.Infrastructure.Annotations;
using PriraVik.Client.Infrastructure.Integration;
using PELVAVIO.Shipping.BusinessObjects.Events;
using Microsoft.Practices.Prism.Events;
using System.Threading.Tasks;
using System.Data.Entity;
using PriraVik.Languages;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using LinqKit;

namespace PELVAVIO.Shipping.DataProvider
{
    /// <summary>
    /// Template store built on Entity Framework. Every operation opens its own
    /// PELVAVIOTemplatesEntities over a new connection and catches any exception. It logs the error
    /// and reports it in a DatabaseMessage for the async forms, or as a fallback value for the sync
    /// forms. Successful changes outside an import publish PELVAVIOTemplateAddedEvent on the UI
    /// dispatcher.
    /// </summary>
    public class PELVAVIOTemplatesProvider : IImportableProvider, ITNTTemplatesProvider, ITemplateMergeable
    {
        /// <summary>
        /// The connection string and provider name are read once in the constructor from the
        /// user-level DatabaseConnection settings. Every Connection access combines them again, so
        /// settings changed after construction are not seen by this instance.
        /// </summary>
        private string _connectionString;
        private string _provider;
        /// <summary>
        /// May be null; LogItem checks it through loggingEnabled before each use, so a provider
        /// built without a logger simply writes no log entries.
        /// </summary>
        ILogger _logger;
        /// <summary>
        /// Used only to publish PELVAVIOTemplateAddedEvent from callbacks queued on the UI
        /// dispatcher after a successful change.
        /// </summary>
        IEventAggregator _eventaggregator;
        /// <summary>
        /// While true, every insert, update and delete skips publishing PELVAVIOTemplateAddedEvent;
        /// it has no other effect in this class.
        /// </summary>
        private bool _Importing = false;

        /// <summary>
        /// Nothing is opened here. Only the two settings strings and the two services are stored,
        /// and each later operation builds its own connection and context from them.
        /// </summary>
        public PELVAVIOTemplatesProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            DatabaseConnection settingsConnection = new DatabaseConnection();
            settingsConnection.Load(SettingsImplementationLevel.User, "");
            _connectionString = settingsConnection.ConnectionString;
            _provider = settingsConnection.Provider;
            _logger = logger;
            _eventaggregator = eventaggregator;
        }

        #region Import/Merge

        public string StartingObjectName
        {
            get { return "PELVAVIO Shipping Template"; }
        }

        public string UniqueID
        {
            get { return "pelvavio_template_mergeprovider_20191106"; }
        }

        /// <summary>
        /// Blocks on GetAsync, so it runs the full list query and turns a failed DatabaseMessage
        /// into a thrown Exception. Each row becomes an integration TemplateItem carrying only
        /// DatabaseID and Name, and the list keeps the name order that GetAsync applied.
        /// </summary>
        public List<PriraVik.Client.Infrastructure.Integration.TemplateItem> GetObjectList
        {
            get
            {

                DatabaseMessage<List<BusinessObjects.TemplateItem>> items = GetAsync().GetAwaiter().GetResult();
                if (!items.Status)
                {
                    // The outer message is the DatabaseMessage Message and the inner exception's
                    // message is DetailedError, so a caller catching this sees both the short and
                    // the full error text.
                    throw new Exception(items.Message, new Exception(items.DetailedError));
                }
                List<PriraVik.Client.Infrastructure.Integration.TemplateItem> newItems = new List<PriraVik.Client.Infrastructure.Integration.TemplateItem>();
                foreach (BusinessObjects.TemplateItem item in items.Result)
                {
                    // GetAsync sets DatabaseID from the row ID for every item it returns, so
                    // .Value is never read from a null here.
                    newItems.Add(new PriraVik.Client.Infrastructure.Integration.TemplateItem("", -42) { DatabaseID = item.DatabaseID.Value, Name = item.Name });
                }
                return newItems;
            }
        }

        /// <summary>
        /// Loads one template with its parsed shipment through GetAsync(id) and wraps the shipment
        /// for integration. A failed read is rethrown the same way as in GetObjectList, with
        /// DetailedError as the inner message.
        /// </summary>
        public BusinessObjects.PELVAVIOIntegrationShipment GetIntegrationObject(int id)
        {
            DatabaseMessage <BusinessObjects.TemplateItem> t = GetAsync(id).GetAwaiter().GetResult();
            BusinessObjects.PELVAVIOIntegrationShipment ship = null;
            if (!t.Status)
            {
                throw new Exception(t.Message, new Exception(t.DetailedError));
            }
            BusinessObjects.TemplateItem item = t.Result;
            BusinessObjects.Shipment shipment = item.Shipment;
            // A ship date in the past is moved up to the current time; a future date is kept. For
            // example, a template saved with last week's date comes back dated now. The change is
            // made on the loaded object only and is not saved to the table.
            if (shipment.ShipDate < DateTime.Now) shipment.ShipDate = DateTime.Now;
            ship = new BusinessObjects.PELVAVIOIntegrationShipment(shipment);

            return ship;

        }

        /// <summary>
        /// Untyped entry point for callers that work with object; it returns the same
        /// PELVAVIOIntegrationShipment as GetIntegrationObject.
        /// </summary>
        public object GetObject(int id)
        {
            return GetIntegrationObject(id);
        }



        #endregion


        /// <summary>
        /// Each get creates a new, unopened DbConnection through DbProviderFactories using the
        /// stored provider invariant name, then sets the stored connection string on it. Callers
        /// that read this property twice, as the bulk deletes do, get two separate instances.
        /// </summary>
        public System.Data.Common.DbConnection Connection
        {
            get
            {
                System.Data.Common.DbProviderFactory f = System.Data.Common.DbProviderFactories.GetFactory(_provider);
                System.Data.Common.DbConnection connection = f.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        /// <summary>
        /// False when no logger was injected, which keeps LogItem from calling into a null _logger.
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
        /// Maps the business item onto a new row, saves it, and reports the new key. Text fields
        /// are trimmed and passed through Strings.CheckLength, a missing field gets a placeholder
        /// such as NO CONTACT or XX, and the shipment is serialised through GetXML.
        /// </summary>
        public async Task<DatabaseMessage<string>> InsertAsync(BusinessObjects.TemplateItem template)
        {

            // -5 stands for not inserted in the blocking Insert; here, on failure, msg.ID and
            // RecordID are not set at all, so callers must rely on Status.
            int id = -5;
            DatabaseMessage<string> msg = new DatabaseMessage<string>();
            Exception ex = null;
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    PELVAVIOTemplate t = new PELVAVIOTemplate();

                    // Names are stored trimmed and upper-cased. UniqueName and the name-based
                    // deletes compare against that stored form. A null name becomes an empty name
                    // rather than a placeholder.
                    t.Name = BusinessObjects.Strings.CheckLength((template.Name ?? "").ToUpper().Trim(), 40);
                    t.Contact = BusinessObjects.Strings.CheckLength((template.Contact ?? "NO CONTACT").Trim(), 40);
                    t.Company = BusinessObjects.Strings.CheckLength((template.Company ?? "NO COMPANY").Trim(), 40);
                    t.Address1 = BusinessObjects.Strings.CheckLength((template.Address1 ?? "NO ADDRESS").Trim(), 40);
                    t.City = BusinessObjects.Strings.CheckLength((template.City  ?? "NO CITY").Trim(), 40);
                    // Country is limited to 3 characters; every other text field here is limited
                    // to 40.
                    t.Country = BusinessObjects.Strings.CheckLength((template.Country ?? "XX").Trim(), 3);
                    t.Reference = BusinessObjects.Strings.CheckLength((template.Reference ?? "NO REF").Trim(), 40);
                    t.TemplateXML = GetXML(template.Shipment);
                    db.PELVAVIOTemplates.Add(t);
                    await db.SaveChangesAsync();
                    // t.ID is read only after SaveChangesAsync, which is when Entity Framework
                    // writes a store-generated key back into the tracked entity.
                    id = t.ID;

                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            // The result is built after the using block, so logging and message building happen
            // only once the context has been disposed.
            if (ex != null)
            {
                msg.Status = false;
                msg.Message = ex.Message;
                msg.DetailedError = FormatException(ex);
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                // ID carries the key as text and RecordID as an int; both are filled only on this
                // success path.
                msg.ID = id.ToString();
                msg.RecordID = id;
                msg.Message = "Template " + template.Name + " inserted.";
                msg.Status = true;
                msg.Result = msg.Message;
                // Awaiting the DispatcherOperation resumes only after the UI thread has run the
                // publish, so subscribers have already seen Insert when the message is returned.
                if (!_Importing) await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _eventaggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Publish("Insert"); }));
            }
            return msg;
        }

        /// <summary>
        /// Blocking form of InsertAsync with the same field rules. It returns the new ID, or -5
        /// when anything failed; the failure itself is only logged.
        /// </summary>
        public int Insert(BusinessObjects.TemplateItem template)
        {
            int id = -5;
            Exception ex = null;
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    PELVAVIOTemplate t = new PELVAVIOTemplate();

                    t.Name = BusinessObjects.Strings.CheckLength((template.Name ?? "").ToUpper().Trim(), 40);
                    t.Contact = BusinessObjects.Strings.CheckLength((template.Contact ?? "NO CONTACT").Trim(), 40);
                    t.Company = BusinessObjects.Strings.CheckLength((template.Company ?? "NO COMPANY").Trim(), 40);
                    t.Address1 = BusinessObjects.Strings.CheckLength((template.Address1 ?? "NO ADDRESS").Trim(), 40);
                    t.City = BusinessObjects.Strings.CheckLength((template.City ?? "NO CITY").Trim(), 40);
                    t.Country = BusinessObjects.Strings.CheckLength((template.Country ?? "XX").Trim(), 3);
                    t.Reference = BusinessObjects.Strings.CheckLength((template.Reference ?? "NO REF").Trim(), 40);
                    t.TemplateXML = GetXML(template.Shipment);
                    db.PELVAVIOTemplates.Add(t);
                    db.SaveChanges();
                    id = t.ID;

                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                // BeginInvoke is not waited on here, so the publish may run on the UI thread after
                // Insert has already returned.
                if (!_Importing) System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _eventaggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Publish("Insert"); }));
            }
            return id;
        }

        /// <summary>
        /// Removes every row whose upper-cased Name equals the trimmed, upper-cased argument.
        /// Duplicates are all removed together, and the case of the stored name does not matter.
        /// The success message echoes the name exactly as it was passed.
        /// </summary>
        public async Task<DatabaseMessage<string>> DeleteAsync(string name)
        {

            DatabaseMessage<string> msg = new DatabaseMessage<string>();
            Exception ex = null;
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    // The Where is translated to SQL and runs in the database. Each returned row
                    // is marked for removal in the context, and the following save issues the
                    // deletes.
                    foreach (PELVAVIOTemplate item in db.PELVAVIOTemplates.Where(k => k.Name.ToUpper() == name.Trim().ToUpper()))
                    {
                        db.PELVAVIOTemplates.Remove(item);
                    }
                    // When no row matches, the save has nothing to do and the call is still
                    // reported as a success.
                    await db.SaveChangesAsync();
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                msg.Status = false;
                msg.Message = ex.Message;
                msg.DetailedError = FormatException(ex);
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                msg.Status = true;
                msg.Message = "Deleted " + name;
                msg.Result = msg.Message;
                msg.DetailedError = "";
                // Published as Delete, the same tag the ID-based deletes use, so subscribers
                // cannot tell which kind of delete happened.
                if (!_Importing) await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _eventaggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Publish("Delete"); }));
            }
            return msg;
        }

        /// <summary>
        /// Blocking form of the name delete. It returns Deleted plus the name on success, or the
        /// bare exception message on failure, so the string alone does not show whether the delete
        /// succeeded.
        /// </summary>
        public string Delete(string name)
        {

            string returnString = "";
            Exception ex = null;
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    foreach (PELVAVIOTemplate item in db.PELVAVIOTemplates.Where(k => k.Name.ToUpper() == name.Trim().ToUpper()))
                    {
                        db.PELVAVIOTemplates.Remove(item);
                    }
                    db.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                returnString = ex.Message;
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                returnString = "Deleted " + name;
                if (!_Importing) System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _eventaggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Publish("Delete"); }));
            }
            return returnString;
        }

        /// <summary>
        /// Same flow keyed by the row ID. An ID that matches no row still saves nothing and reports
        /// success.
        /// </summary>
        public async Task<DatabaseMessage<string>> DeleteAsync(int id)
        {
            DatabaseMessage<string> msg = new DatabaseMessage<string>();
            Exception ex = null;
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    foreach (PELVAVIOTemplate item in db.PELVAVIOTemplates.Where(k => k.ID == id))
                    {
                        db.PELVAVIOTemplates.Remove(item);
                    }
                    await db.SaveChangesAsync();
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                msg.Status = false;
                msg.Message = ex.Message;
                msg.DetailedError = FormatException(ex);
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                msg.Status = true;
                msg.Message = "Deleted " + id.ToString();
                msg.Result = msg.Message;
                msg.DetailedError = "";
                if (!_Importing) await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _eventaggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Publish("Delete"); }));
            }
            return msg;
        }

        /// <summary>
        /// Blocking form of the ID delete. It returns Deleted plus the ID, or the exception message
        /// on failure.
        /// </summary>
        public string Delete(int id)
        {

            Exception ex = null;
            string returnString = "";
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    foreach (PELVAVIOTemplate item in db.PELVAVIOTemplates.Where(k => k.ID == id))
                    {
                        db.PELVAVIOTemplates.Remove(item);
                    }
                    db.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                returnString = ex.Message;
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                returnString = "Deleted " + id.ToString();
                if (!_Importing) System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _eventaggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Publish("Delete"); }));
            }
            return returnString;
        }

        /// <summary>
        /// Publishes Purge rather than Delete, so subscribers can tell a full wipe from single
        /// removals.
        /// </summary>
        public async Task<DatabaseMessage<string>> DeleteAsync()
        {
            DatabaseMessage<string> msg = new DatabaseMessage<string>();
            List<int> itemsToDelete = new List<int>();
            Exception ex = null;
            // Deletes all rows with one SQL statement and no change tracking, so no entities are
            // loaded. SQL Server Compact and SQLite have no dbo schema, so the dbo prefix is dropped
            // when the connection type name contains sqlce or sqlite.
            string sql = "DELETE FROM [dbo].[PELVAVIOTemplates]";
            // GetType gives the concrete connection class of the configured provider. For example,
            // a class named SqlCeConnection lower-cases to a name containing sqlce, which selects
            // the unprefixed statement.
            string dbType = Connection.GetType().ToString().ToLower();
            if (dbType.Contains("sqlce") || dbType.Contains("sqlite"))
            {
                sql = "DELETE FROM [PELVAVIOTemplates]";
            }
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    // The command runs outside the change tracker, so the deleted rows are never
                    // loaded and the context has nothing left to save afterwards.
                    await (db.Database.ExecuteSqlCommandAsync(sql));
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                msg.Status = false;
                msg.Message = ex.Message;
                msg.DetailedError = FormatException(ex);
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                msg.Status = true;
                msg.Message = "All Templates Deleted ";
                msg.Result = msg.Message;
                msg.DetailedError = "";
                if (!_Importing) await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _eventaggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Publish("Purge"); }));
            }
            return msg;
        }

        /// <summary>
        /// Blocking form of DeleteAsync() with the same dbo prefix handling. It returns All
        /// Templates Deleted, or the exception message on failure.
        /// </summary>
        public string Delete()
        {
            List<int> itemsToDelete = new List<int>();
            Exception ex = null;
            string returnString = "";
            string sql = "DELETE FROM [dbo].[PELVAVIOTemplates]";
            // This Connection instance is used only for its type name; the context below is given
            // a second, separate instance.
            string dbType = Connection.GetType().ToString().ToLower();
            if (dbType.Contains("sqlce") || dbType.ToLower().Contains("sqlite")  )
            {
                sql = "DELETE FROM [PELVAVIOTemplates]";
            }
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    db.Database.ExecuteSqlCommand(sql);
                   
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                returnString = ex.Message;
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {

                returnString = "All Templates Deleted ";
                if (!_Importing) System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _eventaggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Publish("Purge"); }));
            }
            return returnString;
        }

        /// <summary>
        /// Result true means no stored template has this name. The argument is trimmed and
        /// upper-cased to match how Insert and Update store names, then compared with plain
        /// equality. For example, with a row named DEPOT, the argument ' depot ' becomes DEPOT, the
        /// count is 1, and the result is false.
        /// </summary>
        public async Task<DatabaseMessage<bool>> UniqueNameAsync(string name)
        {
            DatabaseMessage<bool> msg = new DatabaseMessage<bool>();
            Exception ex = null;
            // A null argument becomes an empty string, so it can match only rows whose stored Name
            // is empty.
            name = (name ?? "").Trim().ToUpper();
            int count = -1;
            List<BusinessObjects.TemplateItem> items = new List<BusinessObjects.TemplateItem>();
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    // The first Count is a separate query. On an empty table the second query is
                    // skipped and count stays -1, which the result check below treats the same as
                    // zero matches: unique.
                    if (db.PELVAVIOTemplates.Count() > 0) count = await db.PELVAVIOTemplates.CountAsync(k => k.Name == name);
                }

                catch (Exception e)
                {
                    ex = e;
                }

            }
            if (ex != null)
            {
                msg.Status = false;
                msg.Message = ex.Message;
                msg.DetailedError = FormatException(ex);
                // On failure Result is true but Status is false, so a caller that reads only
                // Result would treat the name as available.
                msg.Result = true;
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                msg.Message = "Unique Name Complete";
                msg.Status = true;
                msg.Result = (count > 0 ? false : true);

            }
            return msg;
        }

        /// <summary>
        /// Blocking form, but it returns false on failure, the opposite fallback from the Result
        /// that UniqueNameAsync sets on failure.
        /// </summary>
        public bool UniqueName(string name)
        {
            Exception ex = null;
            bool returnValue = false;
            name = (name ?? "").Trim().ToUpper();
            int count = -1;
            List<BusinessObjects.TemplateItem> items = new List<BusinessObjects.TemplateItem>();
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    if (db.PELVAVIOTemplates.Count() > 0) count = db.PELVAVIOTemplates.Count(k => k.Name == name);
                }

                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                returnValue = false;
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                returnValue = (count > 0 ? false : true);
            }
            return returnValue;
        }

        /// <summary>
        /// Lists all templates without their shipments. The projection reads only ID and the text
        /// columns, so TemplateXML is never loaded and Shipment stays unset. Null columns become
        /// empty strings, and the list is sorted by Name. On failure the error is only logged and
        /// the list built so far is returned, which is empty if the query itself failed.
        /// </summary>
        public List<BusinessObjects.TemplateItem> Get()
        {
            Exception ex = null;
            List<BusinessObjects.TemplateItem> items = new List<BusinessObjects.TemplateItem>();
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    // Selecting into an anonymous type limits the SQL to these columns and yields
                    // plain objects that the context does not track.
                    var Querry = from a in db.PELVAVIOTemplates
                                 select new { a.Address1, a.City, a.Contact, a.Company, a.Country, a.ID, a.Name, a.Reference };
                    var results = Querry.ToList();
                    foreach (var item in results)
                    {
                        BusinessObjects.TemplateItem tItem = new BusinessObjects.TemplateItem();
                        tItem.Address1 = item.Address1 ?? "";
                        tItem.City = item.City ?? "";
                        tItem.Company = item.Company ?? "";
                        tItem.Contact = item.Contact ?? "";
                        tItem.Country = item.Country ?? "";
                        tItem.DatabaseID = item.ID;
                        tItem.Name = item.Name ?? "";
                        tItem.Reference = item.Reference ?? "";
                        items.Add(tItem);
                    }
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            // Sorting happens in memory with the default string comparer for OrderBy, not the
            // database collation.
            return items.OrderBy(k => k.Name).ToList();
        }

        /// <summary>
        /// Async form of Get() with the same projection and mapping. The sorted list is placed in
        /// Result only on success; on failure Result is left unset.
        /// </summary>
        public async Task<DatabaseMessage<List<BusinessObjects.TemplateItem>>> GetAsync()
        {
            DatabaseMessage<List<BusinessObjects.TemplateItem>> msg = new DatabaseMessage<List<BusinessObjects.TemplateItem>>();
            Exception ex = null;
            List<BusinessObjects.TemplateItem> items = new List<BusinessObjects.TemplateItem>();
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    var Querry = from a in db.PELVAVIOTemplates
                                 select new { a.Address1, a.City, a.Contact, a.Company, a.Country, a.ID, a.Name, a.Reference };
                    // The projected rows are fully read before the mapping loop runs.
                    var results = await Querry.ToListAsync();
                    foreach (var item in results)
                    {
                        BusinessObjects.TemplateItem tItem = new BusinessObjects.TemplateItem();
                        tItem.Address1 = item.Address1 ?? "";
                        tItem.City = item.City ?? "";
                        tItem.Company = item.Company ?? "";
                        tItem.Contact = item.Contact ?? "";
                        tItem.Country = item.Country ?? "";
                        tItem.DatabaseID = item.ID;
                        tItem.Name = item.Name ?? "";
                        tItem.Reference = item.Reference ?? "";
                        items.Add(tItem);
                    }
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                msg.Status = false;
                msg.Message = ex.Message;
                msg.DetailedError = FormatException(ex);
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                msg.Message = "Get Items Complete";
                msg.Status = true;
                msg.Result = items.OrderBy(k => k.Name).ToList();

            }
            return msg;
        }

        

        /// <summary>
        /// Loads the whole row, so FormatItem also parses TemplateXML in non-strict mode. An ID
        /// that matches no row is not an error: Status is true and Result is null.
        /// </summary>
        public async Task<DatabaseMessage<BusinessObjects.TemplateItem>> GetAsync(int id)
        {
            DatabaseMessage<BusinessObjects.TemplateItem> msg = new DatabaseMessage<BusinessObjects.TemplateItem>();
            Exception ex = null;
            BusinessObjects.TemplateItem toReturn = null;
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    PELVAVIOTemplate q = await db.PELVAVIOTemplates.FirstOrDefaultAsync(k => k.ID == id);
                    toReturn = FormatItem(q);
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                msg.Status = false;
                msg.Message = ex.Message;
                msg.DetailedError = FormatException(ex);
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                msg.Message = "Get item ID " + id.ToString() + " Complete";
                msg.Status = true;
                msg.Result = toReturn;
            }
            return msg;
        }

        /// <summary>
        /// Blocking form of the single read. It returns null both for an ID that matches no row and
        /// for a failed read, which is only logged.
        /// </summary>
        public PELVAVIO.Shipping.BusinessObjects.TemplateItem Get(int id)
        {
            Exception ex = null;
            BusinessObjects.TemplateItem toReturn = null;
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    var q = db.PELVAVIOTemplates.FirstOrDefault(k => k.ID == id);
                    toReturn = FormatItem(q);
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            return toReturn;
        }



        /// <summary>
        /// Explicit interface implementation, reachable only through an ITNTTemplatesProvider
        /// reference. All field criteria are ANDed together, the requested scopes are ORed
        /// together, and the two parts are ANDed at the end. If no scope at all is requested, the
        /// None scope lets every row through, so only the criteria filter.
        /// </summary>
        async Task<DatabaseMessage<List<BusinessObjects.TemplateItem>>> ITNTTemplatesProvider.GetAsync(List<BusinessObjects.TemplateSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals)//retrieve items that belong to a user based on groups
        {

            Exception ex = null;
            DatabaseMessage<List<BusinessObjects.TemplateItem>> msg = new DatabaseMessage<List<BusinessObjects.TemplateItem>>();
            List<BusinessObjects.TemplateItem> items = new List<BusinessObjects.TemplateItem>();
            List<Searchtypes> types = new List<Searchtypes>();
            // Only a non-null User of 0 or more becomes a User scope; a value of -1 or below is
            // treated the same as no user.
            if (User != null)
            {
                if (User.Value > -1)
                {
                    Searchtypes st = new Searchtypes();
                    st.t = searchType.User;
                    st.value = User.Value;
                    types.Add(st);
                }
            }
            // A null or empty Groups list adds no Group scope at all, rather than a scope that
            // matches nothing.
            if (Groups != null && Groups.Count > 0)
            {
                Searchtypes st = new Searchtypes();
                st.t = searchType.Group;
                st.value = Groups;
                types.Add(st);
            }
            if (returnGlobals)
            {
                Searchtypes st = new Searchtypes();
                st.t = searchType.Global;
                types.Add(st);
            }
            try
            {
                using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
                {
                    // predicate starts as true, so an empty criteria list filters nothing. scope
                    // starts as true AND false, which is false, so each Or added below contributes
                    // exactly the rows of one scope.
                    var predicate = PredicateBuilder.True<PELVAVIOTemplate>();
                    var scope = PredicateBuilder.True<PELVAVIOTemplate>().And(k => false);
                    // For example, User null, Groups empty and returnGlobals false leave types
                    // empty, so None is added and the scope becomes false OR true.
                    if (types.Count == 0) types.Add(new Searchtypes { t = searchType.None });

                    // The criteria loop sits inside the scope loop, so with two scope types every
                    // criterion is ANDed in twice. Repeating a conjunct does not change which rows
                    // match.
                    foreach (Searchtypes st in types)
                    {
                        foreach (BusinessObjects.TemplateSearchCriteria c1 in criteria)
                        {
                            // Each lambda captures val exactly as passed. The column side is
                            // trimmed and upper-cased, except under Contains, which only
                            // upper-cases; the search text itself gets no trimming or case change
                            // here.
                            string val = c1.value1;
                            // A searchField or searchType outside the listed cases adds no
                            // condition.
                            switch (c1.searchField)
                            {
                                case BusinessObjects.TemplateFieldSearchNames.Address1:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Address1.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Address1.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Address1.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Address1.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Address1.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.City:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.City.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.City.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.City.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.City.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.City.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.Company:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Company.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Company.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Company.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Company.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Company.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.Contact:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Contact.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Contact.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Contact.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Contact.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Contact.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.Country:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Country.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Country.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Country.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Country.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Country.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.Name:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Name.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Name.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Name.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Name.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Name.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.Reference:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Reference.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Reference.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Reference.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Reference.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Reference.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                            }

                        }
                        // For example, User 7, Groups 3 and 5, and returnGlobals true give:
                        // (UserID 7 with no group) OR (GroupID 3 or 5 with no user) OR (neither
                        // group nor user).
                        switch (st.t)
                        {
                            case searchType.Global:
                                // Global rows are those with neither a GroupID nor a UserID.
                                scope = scope.Or(k => k.GroupID == null && k.UserID == null);
                                break;
                            case searchType.Group:
                                if (st.value is List<int>)
                                {
                                    // predicateGroup also starts as false, so it matches only the
                                    // listed groups. The extra condition added below keeps rows
                                    // that also carry a UserID out of group results.
                                    var predicateGroup = PredicateBuilder.True<PELVAVIOTemplate>().And(k => false);
                                    foreach (int group in (List<int>)st.value)
                                    {
                                        // Since C# 5 a foreach variable is fresh in each
                                        // iteration, so each lambda keeps its own group number.
                                        predicateGroup = predicateGroup.Or(k => k.GroupID == group);
                                    }
                                    scope = scope.Or(predicateGroup.And(k => k.GroupID != null && k.UserID == null));

                                }
                                break;
                            case searchType.User:
                                if (st.value is int)
                                {
                                    int us = (int)st.value;
                                    // The User scope matches only rows with no GroupID. A row
                                    // holding both a user and a group therefore falls into none of
                                    // the three scopes and appears only under None.
                                    scope = scope.Or(k => k.UserID == us && k.GroupID == null);
                                }
                                break;
                            case searchType.None:
                                // ORing in true makes the scope match every row, so only the field
                                // criteria decide.
                                scope = scope.Or(k => true);
                                break;
                        }

                    }
                    // The scope is ANDed in once after the loop, so the field criteria apply
                    // whichever scopes were ORed in.
                    predicate = predicate.And(scope);
                    // Compile turns the expression into a delegate, so Where binds to the
                    // IEnumerable overload. Every row, including TemplateXML, is read from the
                    // table and filtered in memory. A row whose searched column is null makes Trim
                    // or ToUpper throw there, and the outer catch reports that as a failed search.
                    var query = db.PELVAVIOTemplates.Where(predicate.Compile()).Select(s => s);
                    // ToList runs synchronously. Task.FromResult only wraps the finished list, so
                    // the await completes at once without yielding.
                    List<PELVAVIOTemplate> results = await Task.FromResult(query.ToList());
                    if (results != null)
                    {
                        foreach (var item in results)
                        {
                            // FormatItem parses each row's TemplateXML in non-strict mode. The
                            // results keep table order and are not sorted, unlike Get().
                            items.Add(FormatItem(item));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ex = e;
            }
            if (ex != null)
            {
                msg.Status = false;
                msg.Message = ex.Message;
                msg.DetailedError = FormatException(ex);
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {

                msg.Message = "Search Templates Complete";
                msg.Status = true;
                msg.Result = items;

            }
            return msg;
        }
 

        /// <summary>
        /// Blocking form of the async search with the same predicate building and in-memory
        /// filtering. On failure it only logs the error and returns the list built so far.
        /// </summary>
        List<BusinessObjects.TemplateItem> ITNTTemplatesProvider.Get(List<BusinessObjects.TemplateSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals)//retrieve items that belong to a user based on groups
        {
            
            Exception ex = null;
            List<BusinessObjects.TemplateItem> items = new List<BusinessObjects.TemplateItem>();
            List<Searchtypes> types = new List<Searchtypes>();
            if (User != null)
            {
                if (User.Value > -1)
                {
                    Searchtypes st = new Searchtypes();
                    st.t = searchType.User;
                    st.value = User.Value;
                    types.Add(st);
                }
            }
            if (Groups != null && Groups.Count > 0)
            {
                Searchtypes st = new Searchtypes();
                st.t = searchType.Group;
                st.value = Groups;
                types.Add(st);
            }
            if (returnGlobals)
            {
                Searchtypes st = new Searchtypes();
                st.t = searchType.Global;
                types.Add(st);
            }
            try
            {
                using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
                {
                    var predicate = PredicateBuilder.True<PELVAVIOTemplate>();
                    var scope = PredicateBuilder.True<PELVAVIOTemplate>().And(k => false);
                    if (types.Count == 0) types.Add(new Searchtypes { t = searchType.None });

                    foreach (Searchtypes st in types)
                    {
                        foreach (BusinessObjects.TemplateSearchCriteria c1 in criteria)
                        {
                            string val = c1.value1;
                            switch (c1.searchField)
                            {
                                case BusinessObjects.TemplateFieldSearchNames.Address1:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Address1.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Address1.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Address1.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Address1.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                             predicate = predicate.And(e => e.Address1.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.City:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.City.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.City.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.City.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.City.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.City.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.Company:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Company.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Company.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Company.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Company.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Company.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.Contact:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Contact.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Contact.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Contact.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Contact.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Contact.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.Country:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Country.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Country.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Country.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Country.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Country.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.Name:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Name.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Name.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Name.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Name.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Name.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                                case BusinessObjects.TemplateFieldSearchNames.Reference:
                                    switch (c1.searchType)
                                    {
                                        case BusinessObjects.SearchQualifier.EndsWith:
                                            predicate = predicate.And(e => e.Reference.Trim().ToUpper().EndsWith(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.Equal:
                                            predicate = predicate.And(e => e.Reference.Trim().ToUpper() == val);
                                            break;
                                        case BusinessObjects.SearchQualifier.Contains:
                                            predicate = predicate.And(e => e.Reference.ToUpper().Contains(val));
                                            break;
                                        case BusinessObjects.SearchQualifier.NotEqual:
                                            predicate = predicate.And(e => e.Reference.Trim().ToUpper() != val);
                                            break;
                                        case BusinessObjects.SearchQualifier.StartsWith:
                                            predicate = predicate.And(e => e.Reference.Trim().ToUpper().StartsWith(val));
                                            break;
                                    }
                                    break;
                            }

                        }
                        switch (st.t)
                        {
                            case searchType.Global:
                                scope = scope.Or(k => k.GroupID == null && k.UserID == null);
                                break;
                            case searchType.Group:
                                if (st.value is List<int>)
                                {
                                    var predicateGroup = PredicateBuilder.True<PELVAVIOTemplate>().And(k => false);
                                    foreach (int group in (List<int>)st.value)
                                    {
                                        predicateGroup = predicateGroup.Or(k => k.GroupID == group);
                                    }
                                    scope = scope.Or(predicateGroup.And(k => k.GroupID != null && k.UserID == null));

                                }
                                break;
                            case searchType.User:
                                if (st.value is int)
                                {
                                    int us = (int)st.value;
                                    scope = scope.Or(k => k.UserID == us && k.GroupID == null);
                                }
                                break;
                            case searchType.None:
                                scope = scope.Or(k => true);
                                break;
                        }


                    }
                    predicate = predicate.And(scope);
                    var query = db.PELVAVIOTemplates.Where(predicate.Compile()).Select(s => s);
                    List<PELVAVIOTemplate> results = query.ToList();
                    if (results != null)
                    {
                        foreach (var item in results)
                        {
                            items.Add(FormatItem(item));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ex = e;
            }
            if (ex != null)
            {
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            return items;
        }
        /// <summary>
        /// Overwrites the row whose ID equals DatabaseID with the item's fields and a freshly
        /// serialised shipment. Values are trimmed and defaulted as in Insert but are not passed
        /// through CheckLength. If no row has that ID, toUpdate is null, the first assignment
        /// throws inside the try, and the result is a failed message.
        /// </summary>
        public async Task<DatabaseMessage<string>> UpdateAsync(BusinessObjects.TemplateItem itemToUpdate)
        {
            DatabaseMessage<string> msg = new DatabaseMessage<string>();
            Exception ex = null;
            PELVAVIOTemplate toUpdate = new PELVAVIOTemplate();
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    toUpdate = db.PELVAVIOTemplates.FirstOrDefault(k => k.ID == itemToUpdate.DatabaseID);
                    // ?? binds more loosely than +, so the fallback for a null Name is NO NAME
                    // followed by the current date as eight yyyyMMdd digits; the result is then
                    // upper-cased and trimmed.
                    toUpdate.Name = (itemToUpdate.Name ?? "NO NAME" + DateTime.Now.ToString("yyyyMMdd")).ToUpper().Trim();
                    toUpdate.Contact = (itemToUpdate.Contact ?? "NO CONTACT").Trim();
                    toUpdate.Company = (itemToUpdate.Company ?? "NO COMPANY").Trim();
                    toUpdate.Address1 = (itemToUpdate.Address1 ?? "NO ADDRESS").Trim();
                    toUpdate.City   = (itemToUpdate.City ?? "NO CITY").Trim();
                    toUpdate.Country = (itemToUpdate.Country ?? "XX").Trim();
                    toUpdate.Reference = (itemToUpdate.Reference??"NO REF").Trim();
                    toUpdate.TemplateXML = GetXML(itemToUpdate.Shipment);
                    await db.SaveChangesAsync();
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                msg.Status = false;
                msg.Message = ex.Message;
                msg.DetailedError = FormatException(ex);
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                msg.Message = "Update item ID " + itemToUpdate.DatabaseID.ToString() + " Complete";
                msg.Status = true;
                msg.Result = msg.Message;
                // Published as Update after the UI thread has run it, as in InsertAsync.
                if (!_Importing) await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _eventaggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Publish("Update"); }));
            }
            return msg;
        }

        /// <summary>
        /// Blocking form of UpdateAsync. It returns DatabaseID.Value whether or not the save
        /// succeeded, so a failure shows only in the log. A null DatabaseID ends in an
        /// InvalidOperationException from .Value, after the failed lookup has been logged.
        /// </summary>
        public int Update(BusinessObjects.TemplateItem itemToUpdate)
        {
            Exception ex = null;
            PELVAVIOTemplate toUpdate = new PELVAVIOTemplate();
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    toUpdate = db.PELVAVIOTemplates.FirstOrDefault(k => k.ID == itemToUpdate.DatabaseID);
                    toUpdate.Name = (itemToUpdate.Name ?? "NO NAME" + DateTime.Now.ToString("yyyyMMdd")).ToUpper().Trim();
                    toUpdate.Contact = (itemToUpdate.Contact ?? "NO CONTACT").Trim();
                    toUpdate.Company = (itemToUpdate.Company ?? "NO COMPANY").Trim();
                    toUpdate.Address1 = (itemToUpdate.Address1 ?? "NO ADDRESS").Trim();
                    toUpdate.City = (itemToUpdate.City ?? "NO CITY").Trim();
                    toUpdate.Country = (itemToUpdate.Country ?? "XX").Trim();
                    toUpdate.Reference = (itemToUpdate.Reference ?? "NO REF").Trim();
                    toUpdate.TemplateXML = GetXML(itemToUpdate.Shipment);
                    db.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                if (!_Importing) System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => { _eventaggregator.GetEvent<PELVAVIOTemplateAddedEvent>().Publish("Update"); }));
            }
            return itemToUpdate.DatabaseID.Value;
        }

         /// <summary>
         /// Rewrites the stored XML of every row that has any. It reads each row back strictly and
         /// saves it through UpdateAsync, so every row passes through the current GetXML rules and
         /// the current field defaults. Status reflects only the outer query; per-row failures do
         /// not change it.
         /// </summary>
         public async Task<DatabaseMessage<string>> PurgeXML()
        {
            DatabaseMessage<string> msg = new DatabaseMessage<string>();
            Exception ex = null;
            List<BusinessObjects.TemplateItem> items = new List<BusinessObjects.TemplateItem>();
            using (PELVAVIOTemplatesEntities db = new PELVAVIOTemplatesEntities(Connection))
            {
                try
                {
                    // Whole rows are loaded, and the list is fully read before the first update
                    // starts.
                    IQueryable<PELVAVIOTemplate> itemz = db.PELVAVIOTemplates.Where(k=> k.TemplateXML != null).Select(a => a);
                    List<PELVAVIOTemplate> results = await itemz.ToListAsync();
                    foreach (PELVAVIOTemplate item in results)
                    {
                        // Each call opens its own context and, outside an import, publishes one
                        // Update event per row. The returned DatabaseMessage is not inspected, so
                        // a row that fails is reported only through UpdateAsync's own logging.
                        // A row whose XML cannot be read is logged and left as stored.
                        BusinessObjects.TemplateItem t;
                        try { t = FormatItem(item, true); }
                        catch (Exception e) { LogItem(e.Message, Priority.High, TraceEventType.Error, 2); continue; }
                        // FormatItem keeps null text columns as null, so UpdateAsync applies its
                        // fallbacks. For example, a row with a null Contact is saved with NO
                        // CONTACT, and one with a null Name is saved with NO NAME plus the date.
                        await UpdateAsync(t);
                    }
               
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }
            if (ex != null)
            {
                msg.Status = false;
                msg.Message = ex.Message;
                msg.DetailedError = FormatException(ex);
                LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
            }
            else
            {
                msg.Message = "PurgeXML Complete";
                msg.Status = true;
                msg.Result = msg.Message;

            }
            return msg;
        }

        /// <summary>
        /// Ignores user, group and AdditionalDatabaseType and blocks on DeleteAsync(), so every
        /// template is removed. The returned message is discarded.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDatabaseType)
        {
            DeleteAsync().GetAwaiter().GetResult();
        }


        #region Private Members


        /// <summary>
        /// The defaults describe an informational entry, but every call in this class passes High,
        /// Error and id 2. The source name written with each entry is fixed.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Normal, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "PELVAVIO SQL Provider", p, id, e);
            }
        }

        /// <summary>
        /// Expects a PELVAVIOTemplate typed as object; any other non-null type throws
        /// InvalidCastException. Unlike the list queries, null text columns stay null here, and
        /// Shipment is parsed from TemplateXML.
        /// </summary>
        private BusinessObjects.TemplateItem FormatItem(object a, bool strict = false)
        {
            if (a == null) return null;
            PELVAVIOTemplate item = new PELVAVIOTemplate();
            item = (PELVAVIOTemplate)a;
            BusinessObjects.TemplateItem tItem = new BusinessObjects.TemplateItem();
            tItem.Address1 = item.Address1;
            tItem.City = item.City;
            tItem.Company = item.Company;
            tItem.Contact = item.Contact;
            tItem.Country = item.Country;
            tItem.DatabaseID = item.ID;
            tItem.Name = item.Name;
            tItem.Reference = item.Reference;
            // strict is passed through, so PurgeXML can skip a row whose XML does not parse, while
            // the normal reads fall back to a plain Shipment instead.
            tItem.Shipment = FromXML(item.TemplateXML, strict);
            return tItem;
        }

        /// <summary>
        /// Builds the DetailedError text. It joins the messages of the exception and all its inner
        /// exceptions with no separator, then appends any entity validation messages. For example,
        /// an outer message A wrapping an inner message B gives AB; a validation failure with
        /// errors X and Y then adds a newline, X, a newline, Y and a final newline.
        /// </summary>
        private string FormatException(Exception e)
        {
            string fullError = "";
            FormatException(e, ref fullError);
            fullError += ProcessException(e);
            return fullError;

        }

        /// <summary>
        /// Only the outermost exception is tested, so validation errors wrapped inside another
        /// exception are not listed. Each validation message ends with a newline, and one leading
        /// newline is added only when at least one message was found.
        /// </summary>
        private string ProcessException(Exception ex)
        {
            string extraInfo = "";
            if (ex != null && ex is System.Data.Entity.Validation.DbEntityValidationException)
            {
                System.Data.Entity.Validation.DbEntityValidationException ADF = (System.Data.Entity.Validation.DbEntityValidationException)ex;

                foreach (System.Data.Entity.Validation.DbEntityValidationResult res in ADF.EntityValidationErrors)
                    foreach (System.Data.Entity.Validation.DbValidationError err in res.ValidationErrors)
                        extraInfo += err.ErrorMessage + System.Environment.NewLine;

            }
            if (!string.IsNullOrEmpty(extraInfo))
                extraInfo = System.Environment.NewLine + extraInfo;
            return extraInfo;
        }



        /// <summary>
        /// Recurses down the InnerException chain, appending each message in order. Every caller in
        /// this class passes a non-null e, and the recursion happens only on a non-null
        /// InnerException.
        /// </summary>
        private void FormatException(Exception e, ref string s)
        {
            if (e != null) s += e.Message;
            if (e.InnerException != null) FormatException(e.InnerException, ref s);
        }


        /// <summary>
        /// Serialises a shipment for TemplateXML. Addresses that are missing or disabled are set to
        /// null on the object returned by CloneObject, not on ship, so they are left out of the
        /// XML. A null shipment is stored as an empty string, not as a null column.
        /// </summary>
        private string GetXML(BusinessObjects.Shipment ship)
        {
            if (ship == null) return "";
            BusinessObjects.Shipment s = ship.CloneObject();
            if (s.Receiver == null || !s.Receiver.Enabled) s.Receiver = null;
            if (s.Sender == null || !s.Sender.Enabled) s.Sender = null;
            if (s.Pickup == null || !s.Pickup.Enabled) s.Pickup = null;
            if (s.Delivery == null || !s.Delivery.Enabled) s.Delivery = null;
            return BusinessObjects.ReflectionCopy.ObjectAsXML(s);
        }

        private BusinessObjects.Shipment FromXML(string xml, bool strict = false)
        {
            // Only a null column gives a null shipment. The empty string that GetXML writes for a
            // null shipment gives a freshly constructed Shipment without the placeholder addresses
            // below; so does other text that cannot be parsed, unless strict, when it throws.
            if (xml == null) return null;
            BusinessObjects.Shipment s = new BusinessObjects.Shipment();
            try
            {
                using (System.IO.StringReader rd = new System.IO.StringReader(xml))
                {
                    // The serializer is built for the runtime type of the fresh object, which is
                    // Shipment.
                    System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(s.GetType());


                    s = (BusinessObjects.Shipment)reader.Deserialize(rd);
                }
                // After a successful parse, each of the four address slots that is missing or
                // IsEmpty gets a new Address of its own type with Enabled set to false, so callers
                // find all four slots filled. For example, XML that GetXML wrote for a shipment
                // with a disabled Pickup has no Pickup and reads back with a disabled Pickup
                // address.
                if (s.Pickup == null || s.Pickup.IsEmpty)
                {
                    s.Pickup = new BusinessObjects.Address(BusinessObjects.Enums.PELVAVIOAddressTypes.Pickup);
                    s.Pickup.Enabled = false;
                }
                if (s.Receiver == null || s.Receiver.IsEmpty)
                {
                    s.Receiver = new BusinessObjects.Address(BusinessObjects.Enums.PELVAVIOAddressTypes.Receiver);
                    s.Receiver.Enabled = false;
                }
                if (s.Sender == null || s.Sender.IsEmpty)
                {
                    s.Sender = new BusinessObjects.Address(BusinessObjects.Enums.PELVAVIOAddressTypes.Sender);
                    s.Sender.Enabled = false;
                }
                if (s.Delivery == null || s.Delivery.IsEmpty)
                {
                    s.Delivery = new BusinessObjects.Address(BusinessObjects.Enums.PELVAVIOAddressTypes.Delivery);
                    s.Delivery.Enabled = false;
                }
            }
            catch (Exception)
            {
                // The length check keeps strict mode from rethrowing for an empty string.
                if (strict && xml.Length > 0) throw;
            }
            return s;
        }

        #endregion

        #region Import/Merge
        /// <summary>
        /// Rejects a null object by throwing with the localized ObjectImportingIsNull text. For a
        /// non-null object, nothing further is done with the arguments here.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception(PriraVik.Languages.Resources.PELVAVIODatabaseProvider.ObjectImportingIsNull);
            }
        }
        #endregion

        /// <summary>
        /// One requested scope: t selects its kind and value carries its argument, an int for User
        /// and a List&lt;int&gt; for Group, while Global and None leave it null. The search checks
        /// the type of value before casting, so a value of the wrong type adds no scope.
        /// </summary>
        public struct Searchtypes
        {
            public searchType t;
            public object value;
        }

        /// <summary>
        /// None is added by the search only when no other scope was requested, and it makes the
        /// scope match every row.
        /// </summary>
        public enum searchType : int
        {
            Global = 0,
            User = 1,
            Group = 2,
            None = 3,
        }

    }
}
