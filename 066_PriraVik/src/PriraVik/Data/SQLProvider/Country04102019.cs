/*
 * Applies a one-time country data seed. It resolves its providers from the Unity container and
 * assigns Canadian cities that have no province to QC, ON or NT by postal-code prefix, using raw
 * SQL. It then deletes four country codes and updates or inserts a fixed tab-separated list of
 * countries. Progress goes out on the StatusDialogUpdate event and details go to the logger. On
 * success a DatabaseUpdateItem named by SeedName is inserted, so later runs find SeedExists true
 * and return early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using SeedCountries;

namespace PriraVik.Data.SQLProvider
{
    public class Country04102019 : ISeedDatabase
    {

        private ILogger _logger;
        private IUnityContainer _Container = null;
        private IEventAggregator _EventAggregator = null;
        /// <summary>
        /// Leaves the logger, container and aggregator null; Seed uses the container and aggregator
        /// directly, so they must be assigned through the properties before Seed is called.
        /// </summary>
        public Country04102019() { }
        public ILogger Logger { get { return _logger; } set { _logger = value; } }
        public IUnityContainer Container { get { return _Container; } set { _Container = value; } }
        public IEventAggregator EventAggregator { get { return _EventAggregator; } set { _EventAggregator = value; } }
        public Country04102019(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {
            _logger = logger;
            _Container = container;
            _EventAggregator = eventAggregator;
        }

        public string ID
        {
            get { return "649B6EF3-F2ED-4546-B4BF-52B934E74128"; }
        }

        public string DescriptiveText
        {
            // Carries the creation date formatted MMddyyyy, while SeedName formats the same date
            // as yyyyMMdd.
            get { return "Populates Countries and States/Provinces - " + SeedCreateDate.ToString("MMddyyyy"); }
        }

        /// <summary>
        /// An exception in the update block is logged and the step is not stamped, so it runs
        /// again later. A missing provider is logged and the step is still stamped as applied
        /// below. The early return for an existing seed also skips the stamp.
        /// </summary>
        public void Seed(string GUID)
        {
            try
            {

                var databaseSeedprovider = _Container.Resolve<IDatabaseUpdateSeedProvider>();
                var locationprovider = _Container.Resolve<ILocationProvider>();
                var sqlCommands = _Container.Resolve<DatabaseSQL>();
                StatusUpdateMessage update = new StatusUpdateMessage();
                locationprovider.JobUpdateGUID = GUID;
                // The checks are ordered, so when several providers are missing only the first
                // matching message is logged.
                if(databaseSeedprovider == null || sqlCommands == null )
                {
                    _logger.Log("Seed Database is missing.", "Shell", Priority.High, 556, TraceEventType.Critical);
                }
                else if(locationprovider == null)
                {
                    _logger.Log("Location Database is missing.", "Shell", Priority.High, 556, TraceEventType.Critical);
                }
                else
                {
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = GUID, Message = "Updating Countries and Canada Cities" });
                    // This check comes after the status message is published, so an
                    // already-applied seed still shows the dialog text before returning.
                    if(databaseSeedprovider.SeedExists(SeedName))
                    {
                        return;
                    }

                    var cities = locationprovider.City_GetByCountry("CA").FindAll(c => c.State.Code == "");
                    // Canadian provinces, used below only to look up the database IDs for QC, ON
                    // and NT.
                    var provinces = locationprovider.State_Get().FindAll(p => p.CountryCode == "CA");

                    // update city/state
                    string sql = "";
                    // First throws if the list has no QC row, and that exception reaches the outer
                    // catch. The ID is passed as a string and ExecuteSqlCommand substitutes it for
                    // {0} as a command parameter.
                    string qc = provinces.First(p => p.Code == "QC").DatabaseID.ToString();
                    // Only Canadian cities whose StateCode is empty are touched, so rows that
                    // already have a province keep it. A postal code beginning with G, H or J
                    // becomes QC.
                    sql = "UPDATE [Cities] SET [StateCode] ='QC', [State_Id] = {0} WHERE [countrycode] = 'CA'  AND [statecode] = '' AND ([PostalCode] LIKE 'G%' OR [PostalCode] LIKE 'H%' OR [PostalCode] LIKE 'J%')";
                    update.Message = "Updating QC";
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(update);
                    // RunNonQuery logs and swallows SQL errors and returns 0, so a failed province
                    // update does not stop the remaining steps.
                    int upd = sqlCommands.RunNonQuery(sql, qc);

                    string on = provinces.First(p => p.Code == "ON").DatabaseID.ToString();
                    // Prefixes K, L, M, N and P map to ON. The three prefix sets do not overlap
                    // and each statement requires an empty StateCode, so the order of the three
                    // updates does not change the outcome.
                    sql = "UPDATE [Cities] SET [StateCode] = 'ON', [State_ID] = {0} WHERE [CountryCode] = 'CA'  AND [StateCode] = '' AND ([PostalCode] LIKE 'K%' OR PostalCode LIKE 'L%' OR PostalCode LIKE 'M%' OR PostalCode LIKE 'N%' OR PostalCode LIKE 'P%')";
                    update.Message = "Updating ON";
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(update);
                    upd = sqlCommands.RunNonQuery(sql, on);

                    string nt = provinces.First(p => p.Code == "NT").DatabaseID.ToString();
                    // Prefix X maps to NT; Canadian cities with an empty province and any other
                    // prefix are left unchanged.
                    sql = "UPDATE [Cities] Set StateCode = 'NT', state_ID = {0} WHere [CountryCode] = 'CA' AND  [StateCode] = '' AND ([PostalCode] LIKE 'X%')";
                    update.Message = "Updating NT";
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(update);
                    upd = sqlCommands.RunNonQuery(sql, nt);

                   // Each row holds name, postal-aware flag and code, separated by tabs. The first
                   // row is a header, which the line counter below skips.
                   List<string> u = new List<string>();
                    u.Add("Country/Territory\tPostal Aware\tCode");
                    u.Add("TAIWAN, CHINA\tN\tTW");
                    u.Add("HONG KONG SAR, CHINA\tN\tHK");
                    u.Add("MACAU SAR, CHINA\tN\tMO");
                    u.Add("CHRISTMAS ISLAND\tN\tCX");
                    u.Add("WESTERN SAHARA\tN\tEH");
                    u.Add("FALKLAND ISLANDS\tN\tFK");
                    u.Add("SOUTH GEORGIA AND SOUTH SANDWICH ISLANDS\tN\tGS");
                    u.Add("HEARD AND MCDONALD ISLANDS\tN\tHM");
                    u.Add("BRITISH INDIAN OCEAN TERRITORY\tN\tIO");
                    u.Add("COMOROS\tN\tKM");
                    u.Add("ST. MARTIN (FRENCH CONTROL)\tN\tMF");
                    u.Add("NORTHERN MARIANA ISLANDS\tN\tMP");
                    u.Add("NORFOLK ISLAND\tN\tNF");
                    u.Add("ST. PIERRE\tN\tPM");
                    u.Add("PITCAIRN\tN\tPN");
                    u.Add("ST. HELENA\tN\tSH");
                    u.Add("SVALBARD AND JAN MAYEN ISLAND\tN\tSJ");
                    u.Add("SAO TOME AND PRINCIPE\tN\tST");
                    u.Add("ST. MAARTEN (DUTCH CONTROL)\tN\tSX");
                    u.Add("FRENCH SOUTHERN TERRITORIES\tN\tTF");
                    u.Add("TAJIKISTAN\tN\tTJ");
                    u.Add("TOKELAU\tN\tTK");
                    u.Add("U.S. MINOR OUTLYING ISLANDS\tN\tUM");
                    u.Add("MAYOTTE\tN\tYT");
                    u.Add("CARIBBEAN NETHERLANDS\tN\tBQ");
                    u.Add("BOUVET ISLAND\tN\tBV");
                    u.Add("CENTRAL AFRICAN REPUBLIC\tN\tCF");
                    u.Add("GUINEA-BISSAU\tN\tGW");
                    u.Add("MYANMAR/BURMA\tN\tMM");

                    //US: Update, leave country code, change postal-aware to N
                    u.Add("ANDORRA\tN\tAD"); 
                    u.Add("CUBA\tN\tCU");
                    u.Add("CURACAO\tN\tCW");
                    u.Add("REUNION\tN\tRE");
                    u.Add("TRINIDAD AND TOBAGO\tN\tTT");
                    u.Add("WALLIS AND FUTUNA\tN\tWF");

                    string[] Array = u.ToArray();
                    // These codes are removed before the upsert. Each delete has its own try, so a
                    // failure is logged and the remaining codes are still attempted.
                    string[] arrToDelete = { "CS", "SM", "VA", "KT" };

                    foreach (var i in arrToDelete)
                    {
                        try
                        {
                            LogItem("Deleting Country "+i+".");
                            update.Message = "Deleting " + i;
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(update);
                            locationprovider.Country_Delete(i);
                            LogItem("Country " + i + " deleted.");
                        }
                        catch (Exception e)
                        {
                            string wholeMessage = "";
                            GetWholeException(e, ref wholeMessage);
                            LogItem("Unable to delete " + i+".\n"+ wholeMessage);
                        }
                    }
                    // Read once, after the deletes. It decides for every row whether the country
                    // is updated or inserted, by matching Code.
                    var allCountries = locationprovider.Country_Get();
                    int line = 0;
                    foreach(var q in Array)
                    {
                        // line starts at 0, so only the header at index 0 is skipped.
                        if(line > 0)
                        {
                            // Convert.ToChar(9) is the tab character; rows without a tab are
                            // passed over.
                            if(q.Contains(Convert.ToChar(9)))
                            {
                                Country c = new Country();
                                bool ins;
                                try
                                {
                                    var array = q.Split(Convert.ToChar(9));
                                    // Only an exact "Y" enables postal awareness, and every row
                                    // here has "N". For example, "CUBA\tN\tCU" gives Name CUBA,
                                    // Code CU and Enabled false.
                                    bool Postal = (array[1] == "Y") ? true : false;
                                     c = new Country() { PostalAware = new PostalAware() { Enabled = Postal }, Code = array[2], Name = array[0].ToUpper() };

                                }
                                catch (Exception e)
                                {
                                    LogItem("Data: "+q+"\n" + e, Priority.High, TraceEventType.Information);
                                }
                                // Codes already present are updated rather than inserted, so a
                                // country that already exists is not added twice.
                                ins = allCountries.Any(country => country.Code == c.Code);
                                if(ins)
                                {
                                    try
                                    {
                                        // The same message object is reused for every status
                                        // publish; only its Message text changes.
                                        update.Message = "Updating: " + c.Code;
                                        LogItem(update.Message + ", " + c.Name + ", Postal Aware = " + c.PostalAware.Enabled.ToString());
                                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(update);
                                        locationprovider.Country_Update(c);
                                        LogItem(c.Code + " updated.");
                                    }
                                    catch
                                    {
                                        LogItem("Unable to update country "+c.Code+", "+c.Name+", Postal Aware = "+c.PostalAware.Enabled.ToString());
                                    }
                                }
                                else
                                {
                                    // This insert path logs its progress but publishes no status
                                    // update.
                                    try
                                    {
                                        update.Message = "Inserting: " + c.Code;
                                        LogItem(update.Message + ", " + c.Name + ", Postal Aware = " + c.PostalAware.Enabled.ToString());
                                        locationprovider.Country_Insert(c);
                                        LogItem(c.Code + " Inserted.");
                                    }
                                    catch
                                    {
                                        LogItem("Unable to insert country " + c.Code + ", " + c.Name + ", Postal Aware = " + c.PostalAware.Enabled.ToString());
                                    }
                                }


                            }
                        }
                        line++;
                    }
                }
            }
            catch (Exception e)
            {
                // Flattens the exception chain so the messages of inner exceptions also reach the
                // critical log entry.
                string wholeMessage = "";
                GetWholeException(e, ref wholeMessage);

                _logger.Log("Seed Error" + wholeMessage, "Shell", Priority.High, 556, TraceEventType.Critical);
                return;

            }

            // stamp seed completion.
            // update the seed province to say its complete (so we dont run it again)
            try
            {
                // Resolved again because the earlier variable is scoped to the first try. A
                // failure here is logged only at low priority through LogItem.
                var databaseSeedprovider = _Container.Resolve<IDatabaseUpdateSeedProvider>();
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { JobGUID = GUID, Message = "Updating SEED ID" });

                DatabaseUpdateItem SeedApplied = new DatabaseUpdateItem();
                // Records the local time of this run, while SeedName ties the record to the fixed
                // seed date.
                SeedApplied.AppliedDate = DateTime.Now;
                SeedApplied.SeedName = SeedName;
                SeedApplied.TableName = TableName;
                databaseSeedprovider.Insert(SeedApplied);
            }
            catch (Exception)
            {
                LogItem("Can not update the SEEDS DB.");
            }
        }

        /// <summary>
        /// Appends the message of ex and of each nested inner exception, one per line, recursing
        /// until InnerException is null. An outer "A" wrapping an inner "B" appends "A\nB\n" to s.
        /// </summary>
        private void GetWholeException(Exception ex, ref string s)
        {
            s += ex.Message + "\n";
            if (ex.InnerException != null)
                GetWholeException(ex.InnerException, ref s);
        }

        /// <summary>
        /// Writes only when a logger is set and reports logging enabled. The defaults are low
        /// priority, Information and event id 1.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (_logger != null)
                if (_logger.LoggingEnabled())
                {
                    _logger.Log(message, "Shell", p, id, e);
                }
        }

        /// <summary>
        /// Feeds both SeedName and DescriptiveText. Changing it gives the step a new SeedName, so
        /// SeedExists no longer finds the earlier record and the step runs again.
        /// </summary>
        public DateTime SeedCreateDate { get { return new DateTime(2019, 10, 19); } }
        /// <summary>
        /// The key passed to SeedExists and stored on the completion record, so the same value must
        /// be used for both the check and the stamp.
        /// </summary>
        public string SeedName { get { return "Country Update_" + SeedCreateDate.ToString("yyyyMMdd"); } }
        public string TableName { get { return "Countries"; } }
    }
}
