/*
 * Stores, reads, updates and deletes shipping articles through an Entity Framework context. Each
 * article row is paired with a commodity row that holds most of its data, and the context is
 * opened on a connection built from saved database settings. Insert and Update check the business
 * article, copy its fields onto the entity and its commodity, save, log, and then publish a change
 * event on the UI dispatcher. Reads join each article to its commodity and turn the pair back into
 * a business article through FormatItem. Deletes remove the commodity and then the article, one id
 * at a time or for a whole owner scope. Import reuses Insert and sets a shared flag that keeps
 * change events quiet while it runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using System.Text.RegularExpressions;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects;
using System.Data.Common;
using PriraVik.Encryption;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using PriraVik.Database.BaseDBContext;
using Unity;
using System.Reflection;
using PriraVik.Data.SQLProvider;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using Languages = PriraVik.Languages;

namespace PELVAVIO.Shipping.DataProvider
{
    /// <summary>
    /// Ownership is encoded in two nullable columns: UserID set with GroupID null marks a user's
    /// article, GroupID set with UserID null marks a group's, and both null marks a global one;
    /// every scoped query and delete below relies on this.
    /// </summary>
    public class PELVAVIOArticlesProvider : ITNTArticlesProvider, IImportableProvider
    {
        #region Private Members

        /// <summary>
        /// Read once in the constructor; each get of Connection builds a new connection from this
        /// value and _provider.
        /// </summary>
        private string _connectionString;
        private string _provider;
        /// <summary>
        /// Set only by Import around its Insert call and read by FireDatabaseEvent to skip
        /// publishing.
        /// </summary>
        private bool _Importing = false;
        /// <summary>
        /// May be null; loggingEnabled then reports false and LogItem writes nothing.
        /// </summary>
        private ILogger _logger = null;
        private IEventAggregator _eventaggregator;
        #endregion
        #region Constructors

        public PELVAVIOArticlesProvider(
          ILogger logger, IEventAggregator eventaggregator
          )
        {
            // Settings are loaded once at the non-user level, so a later change to the stored
            // connection only reaches provider instances created afterwards.
            DatabaseConnection setting = new DatabaseConnection();
            setting.Load(SettingsImplementationLevel.NonUserSetting, "");
            _eventaggregator = eventaggregator;
            _connectionString = setting.ConnectionString;
            _provider = setting.Provider;
            _logger = logger;
        }

        #endregion
        #region Local Methods

        /// <summary>
        /// For a DbEntityValidationException, joins every validation message, one per line; any
        /// other exception, or null, yields an empty string. With errors "A" and "B" the result is
        /// newline, "A", newline, "B", newline.
        /// </summary>
        private string ProcessException(Exception ex)
        {
            string ErrorMessage = "";
            if (ex != null && ex is System.Data.Entity.Validation.DbEntityValidationException)
            {
                System.Data.Entity.Validation.DbEntityValidationException e = (System.Data.Entity.Validation.DbEntityValidationException)ex;
                foreach (System.Data.Entity.Validation.DbEntityValidationResult eve in e.EntityValidationErrors)
                {
                    foreach (System.Data.Entity.Validation.DbValidationError ve in eve.ValidationErrors)
                        ErrorMessage += ve.ErrorMessage + Environment.NewLine;
                }
            }
            if (!string.IsNullOrEmpty(ErrorMessage))
                ErrorMessage = Environment.NewLine + ErrorMessage;
            return ErrorMessage;
        }
        /// <summary>
        /// Returns one localized line for each field over its limit, or an empty string when all
        /// fit. The parameter is by ref so that a null Code, replaced with "", also reaches the
        /// caller's article.
        /// </summary>
        private string ValidateFieldLength(ref PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle article)
        {
            string Errors = "";

            // A null article yields a single message instead of an exception.
            if (article == null) return Languages.Resources.PELVAVIODatabaseProvider.CannotInsertEmptyArticle;

            // Only Code is defaulted; the other checked strings are dereferenced directly, so they
            // are expected to be non-null.
            if (article.Code == null) article.Code = "";
            // Code and HarmonizedCode are measured untrimmed, so a 10-character code plus a
            // trailing space fails, while the other fields are measured after Trim.
            if (article.Code.Length > 10)
                Errors += Languages.Resources.PELVAVIODatabaseProvider.ArticleCodeCannotExceed10Characters + Environment.NewLine;
            if (article.Description.Trim().Length > 30)
                Errors += Languages.Resources.PELVAVIODatabaseProvider.ArticleDescriptionCannotExceed30Characters + Environment.NewLine;
            if (article.HarmonizedCode.Length > 15)
                Errors += Languages.Resources.PELVAVIODatabaseProvider.ArticleHarmonizedCodeCannotExceed15Characters + Environment.NewLine;
            if (article.OriginCountryCode.Trim().Length > 4)
                Errors += Languages.Resources.PELVAVIODatabaseProvider.ArticleOriginCountryCodeCannotExceed4Characters + Environment.NewLine;
            // The licence number is checked only when a licence is attached.
            if (article.ExportLicense != null && article.ExportLicense.LicenseNumber.Trim().Length > 10)
                Errors += Languages.Resources.PELVAVIODatabaseProvider.ArticleExportLicenseCannotExceed10Characters + Environment.NewLine;
            if (article.UNNumber.Trim().Length > 4)
                Errors += Languages.Resources.PELVAVIODatabaseProvider.ArticleUNNumberCannotExceed4Characters + Environment.NewLine;
            if (article.InvoiceDescription1.Trim().Length > 78)
                Errors += Languages.Resources.PELVAVIODatabaseProvider.ArticleInvoiceDescription1CannotExceed78Characters + Environment.NewLine;
            if (article.InvoiceDescription2.Trim().Length > 78)
                Errors += Languages.Resources.PELVAVIODatabaseProvider.ArticleInvoiceDescription2CannotExceed78Characters + Environment.NewLine;
            if (article.InvoiceDescription3.Trim().Length > 78)
                Errors += Languages.Resources.PELVAVIODatabaseProvider.ArticleInvoiceDescription3CannotExceed78Characters + Environment.NewLine;

            return Errors;
        }

        #endregion
        #region ITNTShippingDataSourceProvider Members

        /// <summary>
        /// Builds a DatabaseUpdatePayload and queues its publication on the UI dispatcher with
        /// BeginInvoke, so subscribers run on the UI thread after the caller has moved on. Every
        /// exception, including a missing Application.Current, is swallowed, so a failed publish
        /// never fails a save that has already committed.
        /// </summary>
        private void FireDatabaseEvent(string DatabaseName, object item, DatabaseAction action)
        {
            // While an import is running no change events are published, so bulk imports do not
            // flood listeners; Import clears the flag once its insert finishes.
            if (_Importing)
                return;
            try
            {
                // Without an aggregator no event is published, and the operation still succeeds.
                if (_eventaggregator == null)
                    return;
                DatabaseUpdatePayload upd = new DatabaseUpdatePayload();
                upd.Action = action;
                upd.DatabaseName = DatabaseName;
                upd.Item = item;
                // Article entities are reformatted into business articles before publishing; a
                // failure here is caught below and drops the event.
                if (item is PELVAVIOArticle)
                {
                    upd.Item = FormatItem((PELVAVIOArticle)item);
                }
                System.Windows.Application.Current.Dispatcher.BeginInvoke(
                    (Action)(() =>
                    {
                        _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(upd);
                    }), null);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Each get creates a new, unopened connection; every method hands it to its own
        /// short-lived context. GetFactory throws when the stored provider name is not a registered
        /// provider.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);

                //now we have the provider use the CreateConnection method
                DbConnection dbcon = factory.CreateConnection();

                //set connection strings
                dbcon.ConnectionString = _connectionString;
                return dbcon;
            }
        }
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;
                return _logger.LoggingEnabled();
            }
        }
        /// <summary>
        /// Returns the new article's ID. Errors from validation, duplicate codes and saving are
        /// collected in Error and thrown only after the context is disposed.
        /// </summary>
        public int Insert(PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle article, int? user, int? group)
        {
            Exception Error = null;
            int? ID = null;
            // Validate runs before ValidateFieldLength, so it sees a null Code as given. Its
            // message takes precedence, and field-length errors are reported only when it returns
            // empty.
            String Validation = article.Validate();
            string fieldValidation = ValidateFieldLength(ref article);

            if (Validation.Length > 0)
            {
                string s = Languages.Resources.PELVAVIODatabaseProvider.ArticleIsNotPopulatedCorrectly + Environment.NewLine + Validation;
                LogItem(s, Priority.Medium, TraceEventType.Warning, 3);
                Error = new Exception(s);
            }
            else if (fieldValidation.Length > 0)
            {
                string s = Languages.Resources.PELVAVIODatabaseProvider.ArticleIsNotPopulatedCorrectly + Environment.NewLine + fieldValidation;
                LogItem(s, Priority.Medium, TraceEventType.Warning, 3);
                Error = new Exception(s);
            }
            else
            {
                using (var context = new PELVAVIOArticlesEntities(Connection))
                {
                    try
                    {
                        // The duplicate check matches Code against every row, whatever its user,
                        // group or global scope, so one code can exist only once in the table.
                        if (context.PELVAVIOArticles.Count(k => k.Code == article.Code) > 0)
                        {
                            // The duplicate-code error is the code followed by localized text and,
                            // unlike the save error, is not logged.
                            string s = article.Code + Languages.Resources.PELVAVIODatabaseProvider.AlreadyExistsInTheDatabase;
                            Error = new Exception(s);
                        }
                        else
                        {
                            // The new commodity is attached to the new entity, so adding the
                            // article below saves both rows in one SaveChanges.
                            PELVAVIOArticle a = new PELVAVIOArticle();
                            a.Commodity = new PriraVik.Data.SQLProvider.Commodity();
                            if (user != null) { a.UserID = user.Value; }
                            if (group != null) { a.GroupID = group.Value; }
                            a.Code = Strings.CheckLength(article.Code, 10);
                            // The code is also stored as the commodity name; FormatItem reads Code
                            // back from Commodity.Name, not from the article's own Code column.
                            a.Commodity.Name = Strings.CheckLength(article.Code, 50);
                            a.Commodity.Description = Strings.CheckLength(article.Description, 451);
                            // Insert always stores one unit, whatever article.Quantity holds, so a
                            // freshly inserted article reads back with Quantity 1; only Update
                            // writes the real quantity.
                            a.Commodity.NumberOfUnits = 1;
                            // A failing conversion here is ignored, and the commodity keeps its
                            // default weight while the insert continues.
                            try
                            {
                                // A zero weight is stored as 1.0; for example 0 becomes 1.0 and
                                // 2.5 stays 2.5.
                                a.Commodity.Weight = (double)article.ItemWeight == 0 ? 1.0 : (double)article.ItemWeight;
                                WeightType t = WeightType.KG;
                                Enum.TryParse(a.Commodity.WeightType, out t);
                                a.Commodity.WeightType = t.ToString();
                            }
                            catch (Exception ex) { }
                            // A zero amount is likewise stored as 1.0; a null ItemValue throws
                            // inside the try and leaves UnitValue at its default.
                            try { a.Commodity.UnitValue = Convert.ToDouble(article.ItemValue.Amount) == 0 ? 1.0 : Convert.ToDouble(article.ItemValue.Amount); }
                            catch (Exception ex) { }
                            a.Commodity.HarmonizedCode = article.HarmonizedCode;
                            a.Commodity.CountryOfManufacture = article.OriginCountryCode;
                            // Unit of measure and currency are fixed on every insert; the business
                            // article's currency is not stored.
                            a.Commodity.UnitOfMeasure = "E"; // EACH
                            a.Commodity.CurrencyType = "USD";
                            if (article.ExportLicense != null)
                            {
                                a.Commodity.ExportLicenseNumber = Strings.CheckLength(article.ExportLicense.LicenseNumber, 20);
                            }
                            a.UNNumber = Strings.CheckLength(article.UNNumber, 4);
                            a.PackingGroup = Strings.CheckLength(article.PackingGroup, 5);
                            a.InvoiceDescription1 = Strings.CheckLength(article.InvoiceDescription1, 78);
                            a.InvoiceDescription2 = Strings.CheckLength(article.InvoiceDescription2, 78);
                            a.InvoiceDescription3 = Strings.CheckLength(article.InvoiceDescription3, 78);

                            // SaveChanges must run before a.ID is read, because the ID comes from
                            // the stored row.
                            context.PELVAVIOArticles.Add(a);
                            context.SaveChanges();

                            LogItem("PELVAVIO Article `" + article.Code + "` Added.", Priority.Medium, TraceEventType.Information, 1);

                            // The event carries the entity, which FireDatabaseEvent reformats into
                            // a business article.
                            FireDatabaseEvent("PELVAVIOArticles", a, DatabaseAction.Insert);
                            ID = a.ID;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure inside the context, whether from the count query or from
                        // saving, is wrapped with a localized prefix and keeps the original as its
                        // inner exception.
                        Error = new Exception(Languages.Resources.PELVAVIODatabaseProvider.ErrorAddingArticle + ex.Message.ToString(), ex);
                        LogItem(Error.Message, Priority.High, TraceEventType.Error, 2);
                    }
                }
            }


            // ID.Value is reached only when Error is null, and that happens only on the
            // successful-save path, which always sets ID.
            if (Error != null)
                throw Error;
            return ID.Value;
        }
        /// <summary>
        /// Deletes one article and its commodity. An unknown id makes cons null, and the resulting
        /// exception is wrapped and rethrown like any other failure.
        /// </summary>
        public void Delete(int id)
        {
            Exception Error = null;

            using (var context = new PELVAVIOArticlesEntities(Connection))
            {
                try
                {
                    PELVAVIOArticle cons;
                    cons = context.PELVAVIOArticles.Where(k => k.ID == id).FirstOrDefault();
                    int Comm = cons.CommodityID;
                    // The commodity removal is committed by its own SaveChanges before the article
                    // rows are removed, so the two deletes are not one transaction.
                    foreach (PriraVik.Data.SQLProvider.Commodity com in context.Commodities.Where(k => k.ID == Comm).ToList())
                        context.Commodities.Remove(com);
                    context.SaveChanges();
                    // d ends as the last article row removed, or as this blank entity if the loop
                    // finds none.
                    PELVAVIOArticle d = new PELVAVIOArticle();
                    foreach (var con in context.PELVAVIOArticles.Where(k => k.ID == id))
                    {
                        context.PELVAVIOArticles.Remove(con);
                        LogItem("PELVAVIO Article `" + con.ID + "` deleted.", Priority.Medium, TraceEventType.Information, 1);
                        d = con;
                    }
                    context.SaveChanges();
                    FireDatabaseEvent("PELVAVIOArticles", d, DatabaseAction.Delete);
                    // Published directly on the calling thread with an empty string, unlike the
                    // dispatched DatabaseUpdateEvent.
                    _eventaggregator.GetEvent<UpdateArticleIDsEvent>().Publish("");
                }
                catch (Exception ex)
                {
                    Error = new Exception(Languages.Resources.PELVAVIODatabaseProvider.ErrorDeletingArticle + ": " + ex.Message.ToString(), ex);
                    LogItem(Error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (Error != null)
                throw Error;

        }
        /// <summary>
        /// Across the calls in this class, id 1 marks information, 2 errors and 3 validation
        /// warnings, all under one fixed source name.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "PELVAVIO SQL Provider", p, id, e);
            }
        }
        /// <summary>
        /// Collects the IDs of every article in the requested scopes and deletes them one by one.
        /// For example, User 5, Group null and Global false removes only rows with UserID 5 and no
        /// group.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> arts = new List<int>();
            using (var context = new PELVAVIOArticlesEntities(Connection))
            {
                if (User.HasValue)
                {
                    // Only a user's own articles match; rows that also carry a group are left
                    // alone.
                    var a = context.PELVAVIOArticles.Where(a1 => a1.UserID == User.Value && a1.GroupID == null).Select(a1 => a1.ID);

                    if (a != null)
                    {
                        foreach (var d in a.ToList())
                        {
                            arts.Add(d);
                        }
                    }
                }
                if (Group.HasValue)
                {
                    var g = context.PELVAVIOArticles.Where(a1 => a1.UserID == null && a1.GroupID == Group.Value).Select(a => a.ID);

                    if (g != null)
                    {
                        foreach (var d in g.ToList())
                        {
                            arts.Add(d);
                        }
                    }
                }
                if (Global)
                {
                    var g = context.PELVAVIOArticles.Where(a1 => a1.UserID == null && a1.GroupID == null).Select(a => a.ID);

                    if (g != null)
                    {
                        foreach (var d in g.ToList())
                        {
                            arts.Add(d);
                        }
                    }
                }
            }
            // The reading context is already disposed here; each Delete(id) opens its own context
            // and fires its own events. A failure on one article is swallowed so that the rest are
            // still removed.
            foreach (var art in arts)
            {
                try
                {
                    Delete(art);
                }
                catch (Exception ex) { }
            }
        }

        /// <summary>
        /// Results are merged from globals, then the user's own, then the listed groups; an entry
        /// whose article ID is already present is skipped, so the first source wins, and the
        /// final list is sorted by Code.
        /// </summary>
        public List<PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            List<PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle> items = new List<PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle>();
            using (var context = new PELVAVIOArticlesEntities(Connection))
            {
                if (returnGlobals)
                {
                    // Rows are matched on CommodityID, so an article without a matching commodity
                    // row is left out of the results.
                    var list = (from a in context.PELVAVIOArticles
                                join c in context.Commodities.DefaultIfEmpty() on a.CommodityID equals c.ID
                                where a.UserID == null && a.GroupID == null
                                select new { tntarticles = a, commodity = c }).ToList();
                    if (list != null)
                    {
                        foreach (var item in list.ToList())
                        {
                            // Duplicates are detected by comparing DatabaseID, which FormatItem
                            // fills from the article ID, with the article ID.
                            if (items.Count(k => k.DatabaseID == item.tntarticles.ID) < 1)
                            {
                                // FormatItem reads everything through Commodity, so the joined row
                                // is attached before formatting.
                                item.tntarticles.Commodity = item.commodity;
                                // No user or group is passed, so list results carry null UserID
                                // and GroupID; only the single-item Get overloads fill them.
                                items.Add(FormatItem(item.tntarticles));
                            }
                        }
                    }
                }
                // A user id of -1 or lower means no user; 0 is still queried.
                if (User.HasValue && User.Value > -1)
                {
                    var list = (from a in context.PELVAVIOArticles
                                join c in context.Commodities.DefaultIfEmpty() on a.CommodityID equals c.ID
                                where a.UserID == User.Value && a.GroupID == null
                                select new { tntarticles = a, commodity = c }).ToList();
                    if (list != null)
                    {
                        foreach (var item in list.ToList())
                        {
                            if (items.Count(k => k.DatabaseID == item.tntarticles.ID) < 1)
                            {
                                item.tntarticles.Commodity = item.commodity;
                                items.Add(FormatItem(item.tntarticles));
                            }
                        }
                    }
                }
                if (Groups != null && Groups.Count > 0)
                {
                    // Groups.Contains is translated into an IN list over the given group IDs.
                    var list = (from a in context.PELVAVIOArticles
                                join c in context.Commodities.DefaultIfEmpty() on a.CommodityID equals c.ID
                                where a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value)
                                select new { tntarticles = a, commodity = c }).ToList();
                    if (list != null)
                    {
                        foreach (var item in list.ToList())
                        {
                            if (items.Count(k => k.DatabaseID == item.tntarticles.ID) < 1)
                            {
                                item.tntarticles.Commodity = item.commodity;
                                items.Add(FormatItem(item.tntarticles));
                            }
                        }
                    }
                }
            }
            // Sorts with the default string comparer, which is culture-sensitive.
            var riter = items.OrderBy(k => k.Code).ToList();
            return riter;
        }
        /// <summary>
        /// Throws unless exactly one joined row comes back, which also happens when the article's
        /// commodity row is missing.
        /// </summary>
        public PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle Get(int id)
        {
            PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle toReturn = null;
            using (var context = new PELVAVIOArticlesEntities(Connection))
            {
                var r1 = (from a in context.PELVAVIOArticles
                                join c in context.Commodities.DefaultIfEmpty() on a.CommodityID equals c.ID
                                where a.ID == id
                                select new { tntarticles = a, commodity = c });
                var r = r1.ToList();
                if(r.Count() == 1)
                {
                    r[0].tntarticles.Commodity = r[0].commodity;
                    toReturn = FormatItem(r[0].tntarticles, r[0].tntarticles.UserID, r[0].tntarticles.GroupID);
                }
                else
                {
                    throw new Exception("A unique PELVAVIO Article was not returned from the database.");
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Throws ArticleNotFound when nothing matches. When several rows share the code, the first
        /// returned row is used, and without an ordering the database decides which row that is.
        /// </summary>
        public PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle Get(string code)
        {
            PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle toReturn = null;
            using (var context = new PELVAVIOArticlesEntities(Connection))
            {
                var r1 = (from a in context.PELVAVIOArticles
                                join c in context.Commodities.DefaultIfEmpty() on a.CommodityID equals c.ID
                                where a.Code == code
                                select new { pelvavioArticles = a, commodity = c });
                var r = r1.ToList();
                if (r.Count() < 1)
                {
                    throw new Exception(Languages.Resources.PELVAVIODatabaseProvider.ArticleNotFound);
                }

                r[0].pelvavioArticles.Commodity = r[0].commodity;
                toReturn = FormatItem(r[0].pelvavioArticles, r[0].pelvavioArticles.UserID, r[0].pelvavioArticles.GroupID);
                
            }
            return toReturn;
        }

        /// <summary>
        /// Unlike Insert, validation failures are thrown at once, before any context is opened.
        /// </summary>
        public void Update(PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle article)
        {
            Exception Error = null;
            string validation = article.Validate();
            string fieldValidation = ValidateFieldLength(ref article);

            if (validation.Length > 0)
            {
                string s = Languages.Resources.PELVAVIODatabaseProvider.ArticleNotPopulatedCorrectly + Environment.NewLine + validation;
                LogItem(s, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(s);
            }
            else if (fieldValidation.Length > 0)
            {
                string s = Languages.Resources.PELVAVIODatabaseProvider.ArticleNotPopulatedCorrectly + Environment.NewLine + fieldValidation;
                LogItem(s, Priority.Medium, TraceEventType.Warning, 3);
                throw new Exception(s);
            }
            using (var context = new PELVAVIOArticlesEntities(Connection))
            {
                try
                {
                    // Single throws when no row, or more than one row, has the article's
                    // DatabaseID; that exception is wrapped below.
                    PELVAVIOArticle art = context.PELVAVIOArticles.Where(k => k.ID == article.DatabaseID).Single();
                    // The commodity fields are set on a new Commodity object, so any field not
                    // assigned below keeps that object's default instead of the stored value.
                    art.Commodity = new PriraVik.Data.SQLProvider.Commodity();
                    art.Code = article.Code;

                    art.Commodity.Name = article.Code;
                    art.Commodity.Description = article.Description;
                    // Quantity, weight and value are written as given; the zero-to-1.0 defaults
                    // used by Insert do not apply here.
                    art.Commodity.NumberOfUnits = (double)article.Quantity;
                    try
                    {
                        art.Commodity.Weight = (double)article.ItemWeight;
                        WeightType t = WeightType.KG;
                        Enum.TryParse(art.Commodity.WeightType, out t);
                        art.Commodity.WeightType = t.ToString();
                    }
                    catch (Exception ex) { }
                    try { art.Commodity.UnitValue = Convert.ToDouble(article.ItemValue.Amount); }
                    catch (Exception ex) { }
                    art.Commodity.HarmonizedCode = article.HarmonizedCode;
                    art.Commodity.CountryOfManufacture = article.OriginCountryCode;
                    if (article.ExportLicense != null)
                    {
                        art.Commodity.ExportLicenseNumber = article.ExportLicense.LicenseNumber;
                    }
                    art.UNNumber = article.UNNumber;
                    art.PackingGroup = article.PackingGroup;
                    art.InvoiceDescription1 = article.InvoiceDescription1;
                    art.InvoiceDescription2 = article.InvoiceDescription2;
                    art.InvoiceDescription3 = article.InvoiceDescription3;
                    art.Commodity.UnitOfMeasure = "E"; // EACH
                    art.Commodity.CurrencyType = "USD";
                    context.SaveChanges();
                    LogItem("PELVAVIO Articles  `" + art.ID + "` Updated.", Priority.Medium, TraceEventType.Information, 1);
                    // Published only after SaveChanges succeeds; a save failure skips the event
                    // and is rethrown after disposal.
                    FireDatabaseEvent("PELVAVIOArticles", art, DatabaseAction.Update);
                }
                catch (Exception ex)
                {
                    Error = new Exception(Languages.Resources.PELVAVIODatabaseProvider.ErrorUpdatingArticle + " " + ex.Message, ex);
                    LogItem(Error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (Error != null)
                throw Error;
        }

        #endregion
        /// <summary>
        /// Converts an entity, with its Commodity already attached, into a business article; a null
        /// entity gives null, and a null Commodity throws. Owner IDs come from the arguments, not
        /// from the entity.
        /// </summary>
        private PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle FormatItem(PELVAVIOArticle a, int? user = null, int? group = null, string ownedBy = "")
        {
            if (a == null)
                return null;
            PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle toReturn = new PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle();
            toReturn.DatabaseID = a.ID;
            toReturn.UserID = user;
            toReturn.GroupID = group;
            toReturn.Code = a.Commodity.Name;
            toReturn.Description = a.Commodity.Description;
            // The int cast truncates, so 2.7 units become Quantity 2.
            toReturn.Quantity = (int)a.Commodity.NumberOfUnits;
            try
            {
                // Set to zero first, so ItemWeight stays 0 if reading the stored weight throws.
                toReturn.ItemWeight = (double)0;
                toReturn.ItemWeight = (double)a.Commodity.Weight;
                WeightType t = WeightType.KG;
                Enum.TryParse(a.Commodity.WeightType, out t);
            }
            catch (Exception ex) { }
            try { toReturn.ItemValue = new PELVAVIO.Shipping.BusinessObjects.PELVAVIOMoney();
                toReturn.ItemValue.Amount = Convert.ToDecimal(a.Commodity.UnitValue);
                toReturn.CustomsValue = new PELVAVIO.Shipping.BusinessObjects.PELVAVIOMoney(); 
                toReturn.CustomsValue.Currency = toReturn.ItemValue.Currency;
                // The customs value is quantity times unit value, for example 3 units at 4.5 give
                // 13.5. Its currency is copied from ItemValue, not from the stored CurrencyType.
                toReturn.CustomsValue.Amount = Convert.ToDecimal(toReturn.Quantity) * toReturn.ItemValue.Amount;
            }
            catch (Exception ex) { }
            toReturn.HarmonizedCode = a.Commodity.HarmonizedCode;
            toReturn.OriginCountryCode = a.Commodity.CountryOfManufacture;
            // A licence object is created whenever the stored number is non-null, even when it is
            // empty.
            if (a.Commodity.ExportLicenseNumber != null)
            {
                toReturn.ExportLicense = new PriraVik.BusinessObjects.ExportLicense();
                toReturn.ExportLicense.LicenseNumber = a.Commodity.ExportLicenseNumber;
            }
            toReturn.UNNumber = a.UNNumber;
            toReturn.PackingGroup = a.PackingGroup;
            toReturn.InvoiceDescription1 = a.InvoiceDescription1;
            toReturn.InvoiceDescription2 = a.InvoiceDescription2;
            toReturn.InvoiceDescription3 = a.InvoiceDescription3;

            return toReturn;
        }


        private EmailFormat ParseFormat(string s)
        {
            EmailFormat t = EmailFormat.HTML;
            // This TryParse overload is case-sensitive and also accepts numeric strings.
            Enum.TryParse(s, out t);
            return t;
        }

        private EmailLanguage ParseLanguage(string s)
        {
            EmailLanguage t = EmailLanguage.EN;
            Enum.TryParse(s, out t);
            return t;
        }

        /// <summary>
        /// Negative IDs are treated as absent, and when both are absent the global articles are
        /// purged. For example, user -1 and group 7 delete only group 7's articles, while user 3
        /// and group 7 delete both scopes but not the globals.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if (user.HasValue && user.Value < 0) user = null;
            if (group.HasValue && group.Value < 0) group = null;
            bool Global = false;
            if (user == null && group == null) Global = true;
            Delete(user, group, Global);
        }

        #region IImportableProvider Members

        /// <summary>
        /// Inserts one business article with change events suppressed; a null object or a wrong
        /// type throws, and errors from Insert propagate.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception(Languages.Resources.PELVAVIODatabaseProvider.ObjectImportingIsNull);
            }
            if (a is PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle)
            {
                PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle d = (PELVAVIO.Shipping.BusinessObjects.PELVAVIOArticle)a;
                // Set before Insert so the new article raises no DatabaseUpdateEvent; it is reset
                // once the insert finishes.
                _Importing = true;
                try
                {
                    Insert(d, user, group);
                }
                finally
                {
                    // Runs even when Insert throws, so events are not left switched off after a
                    // failed import.
                    _Importing = false;
                }
            }
            else
            {
                LogItem("cannot import " + a.GetType() + " into a data store made for PriraVik.BusinessObjects.PELVAVIOArticle", Priority.High, TraceEventType.Error, 2);
                throw new Exception(Languages.Resources.PELVAVIODatabaseProvider.ObjectIsWrongType + " " + a.GetType());
            }
        }

        #endregion
    }
}
