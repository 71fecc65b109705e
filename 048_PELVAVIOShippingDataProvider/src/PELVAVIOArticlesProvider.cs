/*
 * Persists customs articles through an Entity Framework context, where each article row points by
 * CommodityID to a commodity row holding most of its data: name, description, weight, value,
 * harmonized code, origin and export license. Insert and Update check the business object, write
 * both rows, log the outcome and announce the change on the Prism event aggregator. Reads turn
 * entities back into business objects with FormatItem. Rows are scoped by UserID and GroupID, with
 * both null meaning global, and the Get and bulk Delete overloads filter on those combinations.
 * Each operation opens a new context on a connection built from settings loaded once in the
 * constructor, and Import sets a shared flag that silences change events while it inserts.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Data.SQLProvider;
using PriraVik.Languages;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Windows;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using Resources = PriraVik.Languages.Resources;
using Commodity = PriraVik.Data.SQLProvider.Commodity;

namespace PELVAVIO.Shipping.DataProvider
{
    /// <summary>
    /// Stores customs articles as an article row plus a linked commodity row, and maps them to and
    /// from the business-object PELVAVIOArticle.
    /// </summary>
    public class PELVAVIOArticlesProvider : ITNTArticlesProvider, IImportableProvider
    {
        /// <summary>
        /// Connection string and provider invariant name, read once from DatabaseConnection in the
        /// constructor; the Connection property combines them into each new connection.
        /// </summary>
        private string _connectionString;
        private string _provider;
        /// <summary>
        /// True only while Import is running Insert; FireDatabaseEvent checks it and publishes
        /// nothing during an import.
        /// </summary>
        private bool _Importing = false;
        /// <summary>
        /// May be null; loggingEnabled then reports false and LogItem writes nothing.
        /// </summary>
        private ILogger _logger;
        /// <summary>
        /// May be null; FireDatabaseEvent then skips publishing. Delete(int) calls it directly
        /// without a null check.
        /// </summary>
        private IEventAggregator _eventaggregator;

        public PELVAVIOArticlesProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            // Settings are loaded here once, so a change to the stored connection settings only
            // takes effect in a new provider instance.
            DatabaseConnection dc = new DatabaseConnection();
            dc.Load();
            _eventaggregator = eventaggregator;
            _connectionString = dc.ConnectionString;
            _provider = dc.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Joins every entity-validation error message into one newline-separated string. Any other
        /// exception type, or null, yields an empty string.
        /// </summary>
        private string ProcessException(Exception ex)
        {
            string returnMessage = "";
            if ((ex != null) && (ex is DbEntityValidationException))
            {
                DbEntityValidationException val = (DbEntityValidationException)ex;
                foreach (var dbEntityValidationResult in val.EntityValidationErrors)
                    foreach (var validationError in dbEntityValidationResult.ValidationErrors)
                        returnMessage += validationError.ErrorMessage + Environment.NewLine;
            }
            // A non-empty result gets a leading newline so it can be appended directly after a
            // caller's own message.
            if (string.IsNullOrEmpty(returnMessage) == false)
                returnMessage = Environment.NewLine + returnMessage;

            return returnMessage;
        }

        /// <summary>
        /// Returns one localized line for each field that is over its limit, or an empty string
        /// when all fit. The ref parameter lets a null Code be replaced by "" in the caller's
        /// object as well.
        /// </summary>
        private string ValidateFieldLength(ref PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle Article)
        {
            string sMsg = "";
            // A null article short-circuits with a single message, and no other check runs.
            if (Article == null)
                return Resources.PELVAVIODatabaseProvider.CannotInsertEmptyArticle;
            if (Article.Code == null )
                Article.Code = "";

            // Code and HarmonizedCode are measured untrimmed; the other fields are trimmed before
            // measuring, so trailing spaces do not count against their limits.
            if (Article.Code.Length > 10)
                sMsg += Resources.PELVAVIODatabaseProvider.ArticleCodeCannotExceed10Characters + Environment.NewLine;
            if (Article.Description.Trim().Length > 30)
                sMsg += Resources.PELVAVIODatabaseProvider.ArticleDescriptionCannotExceed30Characters + Environment.NewLine;
            if (Article.HarmonizedCode.Length > 15)
                sMsg += Resources.PELVAVIODatabaseProvider.ArticleHarmonizedCodeCannotExceed15Characters + Environment.NewLine;
            if (Article.OriginCountryCode.Trim().Length > 4)
                sMsg += Resources.PELVAVIODatabaseProvider.ArticleOriginCountryCodeCannotExceed4Characters + Environment.NewLine;
            // The limits here are stricter than some truncation lengths in Insert (export license
            // 10 here versus 20 there), so a value that passes this check is never shortened by
            // those CheckLength calls.
            if (Article.ExportLicense.LicenseNumber.Trim().Length > 10)
                sMsg += Resources.PELVAVIODatabaseProvider.ArticleExportLicenseCannotExceed10Characters + Environment.NewLine;
            if (Article.UNNumber.Trim().Length > 4)
                sMsg += Resources.PELVAVIODatabaseProvider.ArticleUNNumberCannotExceed4Characters + Environment.NewLine;
            if (Article.InvoiceDescription1.Trim().Length > 78)
                sMsg += Resources.PELVAVIODatabaseProvider.ArticleInvoiceDescription1CannotExceed78Characters + Environment.NewLine;
            if (Article.InvoiceDescription2.Trim().Length > 78)
                sMsg += Resources.PELVAVIODatabaseProvider.ArticleInvoiceDescription2CannotExceed78Characters + Environment.NewLine;
            if (Article.InvoiceDescription3.Trim().Length > 78)
                sMsg += Resources.PELVAVIODatabaseProvider.ArticleInvoiceDescription3CannotExceed78Characters + Environment.NewLine;

            return sMsg;
        }

        /// <summary>
        /// Publishes a DatabaseUpdateEvent describing an add, edit or delete. It returns silently
        /// during an import or when there is no event aggregator, and any exception is swallowed so
        /// a notification failure never fails the database operation that triggered it.
        /// </summary>
        private void FireDatabaseEvent(string DatabaseName, Object item, DatabaseAction action)
        {
            if (_Importing)
                return;
            try
            {
                if (_eventaggregator == null)
                    return;

                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = DatabaseName;
                payload.Item = item;
                // Entity articles are converted to the business-object form so subscribers never
                // receive the database entity. The converted copy carries no UserID or GroupID
                // because FormatItem is called without them.
                if (item is PELVAVIOArticle)
                {
                    payload.Item = FormatItem((PELVAVIOArticle)item);
                }

                // Publishing is queued on the WPF application dispatcher, so subscribers run later
                // on the UI thread, not inside this call or the open context.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                }));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Each read builds a new, unopened connection from the provider factory; callers pass it
        /// to a context, which owns it from then on.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory dbFactory = DbProviderFactories.GetFactory(_provider);
                DbConnection connect = dbFactory.CreateConnection();
                connect.ConnectionString = _connectionString;

                return connect;
            }
        }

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

        /// <summary>
        /// Returns the new article's database ID. Problems are collected into ReturnException and
        /// thrown only after the context has been disposed, so the connection is released before
        /// the caller sees the error.
        /// </summary>
        public int Insert(PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle article, int? user, int? group)
        {
            Exception ReturnException = null;
            int? returnKey = null;

            // Both checks run, but only one message is reported: the business object's own
            // Validate message takes precedence over the length message.
            string sMsg = article.Validate();
            string sLenMsg = ValidateFieldLength(ref article);
            if (sMsg.Length > 0)
            {
                string Msg = Resources.PELVAVIODatabaseProvider.ArticleIsNotPopulatedCorrectly + Environment.NewLine + sMsg;
                LogItem(Msg, Priority.Low, TraceEventType.Warning, 3);
                
                ReturnException = new Exception(Msg);
            }
            else if (sLenMsg.Length > 0)
            {
                string Msg = Resources.PELVAVIODatabaseProvider.ArticleIsNotPopulatedCorrectly + Environment.NewLine + sLenMsg;
                LogItem(Msg, Priority.Low, TraceEventType.Warning, 3);
                ReturnException = new Exception(Msg);
            }
            else
            {
                using (PELVAVIOArticlesEntities context = new PELVAVIOArticlesEntities(this.Connection))
                {
                    try
                    {
                        // Codes must be unique across all rows, whatever their user or group, so
                        // an existing code blocks the insert even if it belongs to another owner.
                        if (context.PELVAVIOArticles.Count(k => k.Code == article.Code) > 0)
                        {
                            string Msg = article.Code + Resources.PELVAVIODatabaseProvider.AlreadyExistsInTheDatabase;
                            
                            ReturnException = new Exception(Msg);
                        }
                        else
                        {
                            PELVAVIOArticle ln = new PELVAVIOArticle();
                            ln.Commodity = new Commodity();
                            if (user.HasValue) ln.UserID = user.Value;
                            if (group.HasValue) ln.GroupID = group.Value;

                            // Code is stored twice: cut to 10 characters on the article and to 50
                            // on the commodity's Name. FormatItem reads the Code back from
                            // Commodity.Name.
                            ln.Code = PELVAVIO.Shipping.BusinessObjects.Strings.CheckLength(article.Code, 10);
                            ln.Commodity.Name = PELVAVIO.Shipping.BusinessObjects.Strings.CheckLength(article.Code, 50);
                            ln.Commodity.Description = PELVAVIO.Shipping.BusinessObjects.Strings.CheckLength(article.Description, 451);
                            // A new article always starts with one unit, whatever Quantity the
                            // business object carries; only Update writes Quantity.
                            ln.Commodity.NumberOfUnits = 1;
                            try
                            {
                                // A zero weight is stored as 1. For example, ItemWeight 0 is saved
                                // as 1.0 and ItemWeight 2.5 as 2.5.
                                ln.Commodity.Weight = (article.ItemWeight == 0 ? 1 : (double)article.ItemWeight);
                                PriraVik.BusinessObjects.Enums.WeightType wt = PriraVik.BusinessObjects.Enums.WeightType.LB;
                                // WeightType is round-tripped through the WeightType enum: the
                                // commodity's current string is parsed and written back as the
                                // enum name.
                                Enum.TryParse<PriraVik.BusinessObjects.Enums.WeightType>(ln.Commodity.WeightType, out wt);
                                ln.Commodity.WeightType = wt.ToString();
                            }
                            catch (Exception)
                            {
                            }
                            try
                            {
                                // A zero item value is stored as 1, in the same way as weight. If
                                // the conversion throws, the whole assignment is skipped and
                                // UnitValue keeps its initial value.
                                ln.Commodity.UnitValue = (Convert.ToDouble(article.ItemValue.Amount) == 0 ? 1 : Convert.ToDouble(article.ItemValue.Amount));
                            }
                            catch (Exception)
                            {
                            }
                            ln.Commodity.HarmonizedCode = article.HarmonizedCode;
                            ln.Commodity.CountryOfManufacture = article.OriginCountryCode;
                            // Unit of measure and currency are fixed values on every insert;
                            // Update writes the same two values.
                            ln.Commodity.UnitOfMeasure = "E";
                            ln.Commodity.CurrencyType = "USD";
                            if (article.ExportLicense != null)
                            {

                                ln.Commodity.ExportLicenseNumber = PELVAVIO.Shipping.BusinessObjects.Strings.CheckLength(article.ExportLicense.LicenseNumber, 20);
                            }
                            ln.UNNumber = PELVAVIO.Shipping.BusinessObjects.Strings.CheckLength(article.UNNumber, 4);
                            ln.PackingGroup = PELVAVIO.Shipping.BusinessObjects.Strings.CheckLength(article.PackingGroup, 5);

                            ln.InvoiceDescription1 = PELVAVIO.Shipping.BusinessObjects.Strings.CheckLength(article.InvoiceDescription1, 78);
                            ln.InvoiceDescription2 = PELVAVIO.Shipping.BusinessObjects.Strings.CheckLength(article.InvoiceDescription2, 78);
                            ln.InvoiceDescription3 = PELVAVIO.Shipping.BusinessObjects.Strings.CheckLength(article.InvoiceDescription3, 78);

                            context.PELVAVIOArticles.Add(ln);

                            // A single SaveChanges writes the commodity and the article together,
                            // so ln.ID holds the generated key afterward. It is read only after
                            // the log entry and the event.
                            context.SaveChanges();
                            LogItem("PELVAVIO Article `" + article.Code + "` Added.");
                            FireDatabaseEvent("PELVAVIOArticles", ln, DatabaseAction.Add);
                            returnKey = ln.ID;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The original exception is kept as the inner exception, and its message
                        // is appended to the localized prefix.
                        ReturnException = new Exception(Resources.PELVAVIODatabaseProvider.ErrorAddingArticle + ex.Message.ToString(), ex);
                        LogItem(ReturnException.Message, Priority.High, TraceEventType.Error, 2);
                    }
                }
            }
            if (ReturnException != null)
                throw ReturnException;

            // Reached only when no exception was recorded, and in that case the insert branch has
            // set returnKey.
            return returnKey.Value;
        }

        /// <summary>
        /// Removes the article with this ID and its commodity, then publishes a delete event and
        /// UpdateArticleIDsEvent. If no article has this ID, target is null and reading CommodityID
        /// throws; that exception is wrapped, logged and rethrown like any other failure.
        /// </summary>
        public void Delete(int id)
        {
            Exception _returnEx = null;
            using (PELVAVIOArticlesEntities context = new PELVAVIOArticlesEntities(this.Connection))
            {
                try
                {
                    PELVAVIOArticle target = context.PELVAVIOArticles.Where(k => k.ID == id).FirstOrDefault();

                    int commID = target.CommodityID;
                    // The commodity rows are removed and saved before the article row; the article
                    // is then removed in a second SaveChanges.
                    foreach (var cor in context.Commodities.Where(k => k.ID == commID).ToList())
                    {
                        context.Commodities.Remove(cor);
                    }
                    context.SaveChanges();

                    PELVAVIOArticle articleOriginal = new PELVAVIOArticle();
                    // The payload is the last row removed. If no row matches, it is an empty
                    // PELVAVIOArticle.
                    foreach (PELVAVIOArticle ln in context.PELVAVIOArticles.Where(k => k.ID == id))
                    {
                        context.PELVAVIOArticles.Remove(ln);
                        LogItem("PELVAVIO Article `" + ln.ID.ToString() + "` deleted.");
                        articleOriginal = ln;
                    }
                    context.SaveChanges();
                    FireDatabaseEvent("PELVAVIOArticles", articleOriginal, DatabaseAction.Delete);
                    // This event is published synchronously and is not suppressed during an
                    // import, unlike FireDatabaseEvent.
                    _eventaggregator.GetEvent<UpdateArticleIDsEvent>().Publish("");
                }
                catch (Exception exDelete)
                {
                    _returnEx = new Exception(Resources.PELVAVIODatabaseProvider.ErrorDeletingArticle + ": " + exDelete.Message.ToString(), exDelete);
                    LogItem(_returnEx.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (_returnEx != null)
                throw _returnEx;
        }

        /// <summary>
        /// Sends the message to the logger under a fixed source name, only when a logger is present
        /// and reports logging enabled. Warnings use id 3 and errors id 2 elsewhere in this class.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "PELVAVIO SQL Provider", p, id, e);
            }
        }

        /// <summary>
        /// Bulk delete by scope: user-only rows (GroupID null), group-only rows (UserID null) and
        /// global rows (both null). The three filters cannot overlap, so no ID is collected twice.
        /// A row with both UserID and GroupID set matches none of them.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> deleteIDs = new List<int>();
            // IDs are gathered and the context is disposed before deleting, because each
            // Delete(int) call opens its own context.
            using (var context = new PELVAVIOArticlesEntities(Connection))
            {
                if (User.HasValue)
                {
                    IQueryable<int> usr = context.PELVAVIOArticles.Where(a => a.UserID ==User.Value && a.GroupID == null).Select(a => a.ID);
                    if (usr != null)
                    {
                        foreach (int i in usr.ToList())
                        {
                            deleteIDs.Add(i);
                        }
                    }
                }

                if (Group.HasValue)
                {
                    IQueryable<int> grp = context.PELVAVIOArticles.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID);
                    if (grp != null)
                    {
                        foreach (int i in grp.ToList())
                        {
                            deleteIDs.Add(i);
                        }
                    }
                }
                if (Global)
                {
                    IQueryable<int> global = context.PELVAVIOArticles.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);
                    if (global != null)
                    {
                        foreach (int i in global.ToList())
                        {
                            deleteIDs.Add(i);
                        }
                    }
                }
            }
            // Each ID is deleted on its own and failures are ignored, so one bad row does not stop
            // the rest; the caller gets no signal of a partial purge.
            foreach (int i in deleteIDs)
            {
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
        /// Combines globals (when requested), the user's own rows (only for a user ID of 0 or more)
        /// and rows of any listed group, then sorts them by Code. For example, globals "C" and "A"
        /// plus user row "B" return A, B, C. The returned items have null UserID and GroupID
        /// because FormatItem is called without them.
        /// </summary>
        public List<PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            List<PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle> allArticles = new List<PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle>();
            using (PELVAVIOArticlesEntities context = new PELVAVIOArticlesEntities(this.Connection))
            {

                if (returnGlobals)
                {
                    // SQL for the global query only is echoed to the console.
                    context.Database.Log = Console.Write;
                    // The DefaultIfEmpty cross join, filtered on a.CommodityID == c.ID, acts as an
                    // inner join: an article with no matching commodity produces no row and is
                    // left out.
                    var results = from a in context.PELVAVIOArticles
                                  from c in context.Commodities.DefaultIfEmpty()
                                  where (a.CommodityID == c.ID)
                                  where (a.UserID == null && a.GroupID == null)
                                  select new { tntarticles = a, commodity = c };

                    if (results != null)
                    {
                        foreach (var item in results.ToList())
                        {
                            // An article already in the list is skipped, so it appears at most
                            // once even if more than one query or joined row returns it.
                            if (allArticles.Count(k => k.DatabaseID == item.tntarticles.ID) < 1)
                            {
                                // The matched commodity is attached before conversion because
                                // FormatItem reads almost every field through a.Commodity.
                                item.tntarticles.Commodity = item.commodity;
                                allArticles.Add(FormatItem(item.tntarticles));
                            }
                        }
                    }
                }
                if (User.HasValue && User.Value > -1)
                {
                    var results = from a in context.PELVAVIOArticles
                                  from c in context.Commodities.DefaultIfEmpty()
                                  where (a.CommodityID == c.ID)
                                  where (a.UserID == User.Value && a.GroupID == null)
                                  select new { tntarticles = a, commodity = c };

                    if (results != null)
                    {
                        foreach (var item in results.ToList())
                        {
                            if (allArticles.Count(k => k.DatabaseID == item.tntarticles.ID) < 1)
                            {
                                item.tntarticles.Commodity = item.commodity;
                                allArticles.Add(FormatItem(item.tntarticles));
                            }
                        }
                    }
                }
                // An empty or null group list skips this query, so no group rows are returned in
                // that case.
                if (Groups != null && Groups.Count > 0)
                {
                    var results = from a in context.PELVAVIOArticles
                                  from c in context.Commodities.DefaultIfEmpty()
                                  where (a.CommodityID == c.ID)
                                  where (a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value))
                                  select new { tntarticles = a, commodity = c };

                    if (results != null)
                    {
                        foreach (var item in results.ToList())
                        {
                            if (allArticles.Count(k => k.DatabaseID == item.tntarticles.ID) < 1)
                            {
                                item.tntarticles.Commodity = item.commodity;
                                allArticles.Add(FormatItem(item.tntarticles));
                            }
                        }
                    }
                }
            }
            // Sorting uses Code, which FormatItem takes from Commodity.Name.
            List<PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle> orderedArticles = allArticles.OrderBy(k => k.Code).ToList();
            return orderedArticles;
        }

        /// <summary>
        /// Exactly one joined row must exist; zero or several rows throw. Unlike the list overload,
        /// the result carries the row's UserID and GroupID.
        /// </summary>
        public PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle Get(int id)
        {
            PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle allArticles = null;
            using (PELVAVIOArticlesEntities context = new PELVAVIOArticlesEntities(this.Connection))
            {
                var results = from a in context.PELVAVIOArticles
                              from c in context.Commodities.DefaultIfEmpty()
                              where (a.CommodityID == c.ID)
                              where (a.ID == id)
                              select new { tntarticles = a, commodity = c };

                var myResults = results.ToList();
                if (myResults.Count == 1)
                {
                    myResults[0].tntarticles.Commodity = myResults[0].commodity;
                    allArticles = FormatItem(myResults[0].tntarticles, myResults[0].tntarticles.UserID, myResults[0].tntarticles.GroupID);
                }
                else
                {
                    throw new Exception("A unique PELVAVIO Article was not returned from the database.");
                }
            }
            return allArticles;
        }

        /// <summary>
        /// Matches on the article's Code column. Zero rows throw ArticleNotFound, and if several
        /// match, the first returned row is used.
        /// </summary>
        public PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle Get(string code)
        {
            PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle allArticles = null;
            using (PELVAVIOArticlesEntities context = new PELVAVIOArticlesEntities(this.Connection))
            {
                var results = from a in context.PELVAVIOArticles
                              from c in context.Commodities.DefaultIfEmpty()
                              where (a.CommodityID == c.ID)
                              where (a.Code == code)
                              select new { tntarticles = a, commodity = c };

                var myResults = results.ToList();
                if (myResults.Count < 1)
                {
                    throw new Exception(Resources.PELVAVIODatabaseProvider.ArticleNotFound);
                }
                else
                {
                    myResults[0].tntarticles.Commodity = myResults[0].commodity;
                    allArticles = FormatItem(myResults[0].tntarticles, myResults[0].tntarticles.UserID, myResults[0].tntarticles.GroupID);
                }
            }
            return allArticles;
        }


        /// <summary>
        /// Invalid input throws at once, before any context is opened. Database errors are wrapped
        /// and thrown after disposal, as in Insert. UserID and GroupID of the row are left
        /// unchanged.
        /// </summary>
        public void Update(PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle article)
        {
            Exception ReturnException = null;
            string sMsg = article.Validate();
            string sLenMsg = ValidateFieldLength(ref article);
            if (sMsg.Length > 0)
            {
                string Msg = Resources.PELVAVIODatabaseProvider.ArticleNotPopulatedCorrectly + Environment.NewLine + sMsg;
                LogItem(Msg, Priority.Low, TraceEventType.Warning, 3);
                throw new Exception(Msg);
            }
            if (sLenMsg.Length > 0)
            {
                string Msg = Resources.PELVAVIODatabaseProvider.ArticleNotPopulatedCorrectly + Environment.NewLine + sLenMsg;
                LogItem(Msg, Priority.Low, TraceEventType.Warning, 3);
                throw new Exception(Msg);
            }
            using (PELVAVIOArticlesEntities context = new PELVAVIOArticlesEntities(this.Connection))
            {
                try
                {
                    // Single throws when no row, or more than one row, has this DatabaseID; that
                    // exception is wrapped by the catch below.
                    PELVAVIOArticle ln = context.PELVAVIOArticles.Single(k => k.ID == article.DatabaseID);

                    // The article's Commodity is replaced by a new object filled from the business
                    // object, not edited in place.
                    ln.Commodity = new Commodity();
                    // Unlike Insert, nothing here is truncated and no zero becomes 1. Values rely
                    // on ValidateFieldLength having passed, and NumberOfUnits takes Quantity.
                    ln.Code = article.Code;
                    ln.Commodity.Name = article.Code;
                    ln.Commodity.Description = article.Description;
                    ln.Commodity.NumberOfUnits = (double)article.Quantity;
                    try
                    {
                        ln.Commodity.Weight = (double)article.ItemWeight;
                        PriraVik.BusinessObjects.Enums.WeightType wt = PriraVik.BusinessObjects.Enums.WeightType.LB;
                        Enum.TryParse<PriraVik.BusinessObjects.Enums.WeightType>(ln.Commodity.WeightType, out wt);
                        ln.Commodity.WeightType = wt.ToString();
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        ln.Commodity.UnitValue = Convert.ToDouble(article.ItemValue.Amount);
                    }
                    catch (Exception)
                    {
                    }
                    ln.Commodity.HarmonizedCode = article.HarmonizedCode;
                    ln.Commodity.CountryOfManufacture = article.OriginCountryCode;
                    if (article.ExportLicense != null)
                    {
                        ln.Commodity.ExportLicenseNumber = article.ExportLicense.LicenseNumber;
                    }
                    ln.UNNumber = article.UNNumber;
                    ln.PackingGroup = article.PackingGroup;

                    ln.InvoiceDescription1 = article.InvoiceDescription1;
                    ln.InvoiceDescription2 = article.InvoiceDescription2;
                    ln.InvoiceDescription3 = article.InvoiceDescription3;

                    ln.Commodity.UnitOfMeasure = "E";
                    ln.Commodity.CurrencyType = "USD";

                    context.SaveChanges();
                    LogItem("PELVAVIO Articles  `" + ln.ID.ToString() + "` Updated.");
                    FireDatabaseEvent("PELVAVIOArticles", ln, DatabaseAction.Edit);
                }
                catch (Exception exUpdate)
                {
                    ReturnException = new Exception(Resources.PELVAVIODatabaseProvider.ErrorUpdatingArticle + " " + exUpdate.Message, exUpdate);
                    LogItem(ReturnException.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ReturnException != null)
                throw ReturnException;
        }

        /// <summary>
        /// Builds a business object from an entity whose Commodity is already loaded; a null entity
        /// returns null. Code comes from Commodity.Name, not the article's Code column.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle FormatItem(PELVAVIOArticle a, int? user = null, int? group = null, string ownedBy = "")
        {
            if (a == null)
                return null;

            PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle c = new PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle();

            c.DatabaseID = a.ID;
            c.UserID = user;
            c.GroupID = group;
            c.Code = a.Commodity.Name;
            c.Description = a.Commodity.Description;
            // The cast drops any fraction of the stored unit count, so 2.7 units becomes Quantity
            // 2.
            c.Quantity = (Int32)a.Commodity.NumberOfUnits;
            try
            {
                // Zero is set first so ItemWeight stays 0 if reading the commodity weight throws.
                c.ItemWeight = 0;
                c.ItemWeight = a.Commodity.Weight;
                PriraVik.BusinessObjects.Enums.WeightType wt = PriraVik.BusinessObjects.Enums.WeightType.LB;
                Enum.TryParse<PriraVik.BusinessObjects.Enums.WeightType>(a.Commodity.WeightType, out wt);
            }
            catch (Exception)
            {
            }
            try
            {
                c.ItemValue = new PELVAVIOMoney();
                c.ItemValue.Amount = Convert.ToDecimal(a.Commodity.UnitValue);

                // Customs value is quantity times unit value, with the item's currency. For
                // example, 3 units at 12.50 give 37.50.
                c.CustomsValue = new PELVAVIOMoney();
                c.CustomsValue.Currency = c.ItemValue.Currency;
                c.CustomsValue.Amount = Convert.ToDecimal(c.Quantity) * c.ItemValue.Amount;
            }
            catch (Exception)
            {
            }
            c.HarmonizedCode = a.Commodity.HarmonizedCode;
            c.OriginCountryCode = a.Commodity.CountryOfManufacture;
            // ExportLicense is created only when a license number is stored, and stays at its
            // default otherwise.
            if (a.Commodity.ExportLicenseNumber != null)
            {
                c.ExportLicense = new ExportLicense();
                c.ExportLicense.LicenseNumber = a.Commodity.ExportLicenseNumber;
            }
            c.UNNumber = a.UNNumber;
            c.PackingGroup = a.PackingGroup;
            c.InvoiceDescription1 = a.InvoiceDescription1;
            c.InvoiceDescription2 = a.InvoiceDescription2;
            c.InvoiceDescription3 = a.InvoiceDescription3;

            return c;
        }

        /// <summary>
        /// Converts a stored string to the EmailFormat enum with TryParse and returns the result of
        /// that parse.
        /// </summary>
        private PriraVik.BusinessObjects.Enums.EmailFormat ParseFormat(string s)
        {
            PriraVik.BusinessObjects.Enums.EmailFormat res = PriraVik.BusinessObjects.Enums.EmailFormat.HTML;
            Enum.TryParse<PriraVik.BusinessObjects.Enums.EmailFormat>(s, out res);
            return res;
        }

        /// <summary>
        /// Converts a stored string to the EmailLanguage enum with TryParse, in the same way as
        /// ParseFormat.
        /// </summary>
        private PriraVik.BusinessObjects.Enums.EmailLanguage ParseLanguage(string s)
        {
            PriraVik.BusinessObjects.Enums.EmailLanguage res = PriraVik.BusinessObjects.Enums.EmailLanguage.English;
            Enum.TryParse<PriraVik.BusinessObjects.Enums.EmailLanguage>(s, out res);
            return res;
        }

        /// <summary>
        /// Negative IDs are treated as absent. With both absent, only global rows are purged. For
        /// example, user -1 and group 5 purge group 5's rows, and user -1 with group -1 purges
        /// globals. The data-source argument is not used.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if (user.HasValue && user.Value < 0)
                user = null;
            if (group.HasValue && group.Value < 0)
                group = null;

            Boolean Global = false;
            if (user == null && group == null)
                Global = true;

            Delete(user, group, Global);
        }

        /// <summary>
        /// Only PELVAVIOArticle objects are accepted. A null object or any other type throws, and
        /// the wrong-type case is also logged.
        /// </summary>
        public void Import(Object o, int? user, int? group)
        {
            // Null input throws without logging; the wrong-type branch below logs before throwing.
            if (o == null)
            {
                throw new Exception(Resources.PELVAVIODatabaseProvider.ObjectImportingIsNull);
            }
            else if (o is PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle)
            {
                PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle p = (PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle)o;
                // The flag stays set for the whole Insert, so Insert's add event is suppressed.
                _Importing = true;
                try
                {
                    Insert(p, user, group);
                }
                finally
                {
                    // Cleared in finally so a failed insert does not leave later events silenced.
                    _Importing = false;
                }
            }
            else
            {
                LogItem("cannot import " + o.GetType() + " into a data store made for PriraVik.BusinessObjects.PELVAVIOArticle", Priority.High, TraceEventType.Error, 2);
                throw new Exception(Resources.PELVAVIODatabaseProvider.ObjectIsWrongType +" " + o.GetType());
            }
        }
    }
}
