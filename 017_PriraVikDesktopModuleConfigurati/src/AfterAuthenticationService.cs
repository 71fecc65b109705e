/*
 * Reacts to two login events published through the Prism event aggregator. When authentication is
 * requested, it uses reflection to clear the restricted flag on configuration screen items whose
 * names contain "TOOLBOX RESTORE". Once authentication completes and the databases are loaded, it
 * reads the current sender's meter value, turns the reporting service setting off and records that
 * in a marker file. Settings are loaded once in the constructor and shared by every method that
 * reads or saves them. Changing the reporting flag both saves the settings and restarts through
 * MigrationHelper.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Windows;
using PriraVik.Desktop.ModuleConfigurationRepair.Models;

namespace PriraVik.Desktop.ModuleConfigurationRepair
{
    public class AfterAuthenticationService : IAfterAuthenticationService
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Holds the meter value captured in CallItemsAfterLogin; it stays null until a login
        /// supplies a complete sender chain.
        /// </summary>
        private string _CurrentSenderMeterNumber;
        /// <summary>
        /// Loaded once here; SetLastUpdateDate and EnableThisSystem change this same instance and
        /// save it back whole.
        /// </summary>
        private Settings _Settings;

        public AfterAuthenticationService(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // The subscriptions exist only once this service has been resolved. ModuleBootstrapper
            // registers it with a container-controlled lifetime and resolves it right away, so
            // there is a single instance and each event reaches one handler.
            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(CallItemsAfterLogin);
            _EventAggregator.GetEvent<AuthenticationRequested>().Subscribe(CallAfterAuthenticationRequested);

            _Settings = SettingsHelper.LoadSettings();
        }

        private void CallAfterAuthenticationRequested(string s)
        {
            //Correct for a problem after restoring a database backup, the password is cleared which creates issues in some places with the other module.

            CorrectPasswordOnDatabaseRestore();

        }

        private void CallItemsAfterLogin(string s)
        {
            ICurrentSender csender = _Container.Resolve<ICurrentSender>();
            // Each nested check guards one link of the sender chain; if any link is null the
            // method does nothing and the reporting setting is left as it is.
            if (csender != null)
                if (csender.CurrentSender != null)
                    if (csender.CurrentSender.WebServicesMeter != null)
                        if (csender.CurrentSender.WebServicesMeter.Meter != null)
                        {
                            _CurrentSenderMeterNumber = csender.CurrentSender.WebServicesMeter.Meter;
                            ReportingServiceEnablement(_CurrentSenderMeterNumber);
                        }

        }

        /// <summary>
        /// Returns true only when SQL CE is in use, at least one calendar day has passed since
        /// LastUpdateDate, and CheckForSQLiteFiles returns no text. Dates are compared without
        /// time, so 23:59 yesterday and 00:01 today give days = 1 and pass, while any two times on
        /// the same day give 0 and return false.
        /// </summary>
        private bool ReadyForMigration()
        {
            DateTime lud = _Settings.LastUpdateDate;
            int days = (DateTime.Now.Date - lud.Date).Days;

            Boolean LabelCustomDBExists = false;
            
            if (MigrationHelper.UsingSqlCE())
                LabelCustomDBExists = true;
            else
                return false;

            if (days > 0)
            {
                string siteFiles = MigrationHelper.CheckForSQLiteFiles();
                if (siteFiles == "")
                {
                    return LabelCustomDBExists;
                }
                else
                {
                    // Any text returned by the file check is logged, and the method still returns
                    // false.
                    _Logger.Log(siteFiles, "SQLite migration", Priority.Low, 0, TraceEventType.Critical);
                }
            }
            return false;
        }

        public void repair()
        {
            // IStartupItems is registered without a lifetime manager, so each call resolves a
            // fresh StartupItemsMigration.
            IStartupItems startUpItems = _Container.Resolve<IStartupItems>();
            startUpItems.MigrateStartupItems();
        }
        
        public void ReportingServiceEnablement(string meterNumber)
        {
            //The reporting service is no longer in the return toolbox as a default behavior.
            EnableThisSystem(false);

            string file = System.IO.Path.Combine(Paths.LoggingPath, "RemoveReportingService.txt");
            // TryWrite skips existing files, so the marker keeps the date and meter of the first
            // disable only.
            TryWrite(file, "Disable: " + DateTime.Now.ToLongDateString() + "  for meter: " + meterNumber);
        }

        /// <summary>
        /// Writes the file only if it does not exist yet. Any exception from the existence check or
        /// the write is discarded, so a failure leaves no file and never reaches the caller.
        /// </summary>
        private void TryWrite(string file, string data)
        {
            try
            {
                if (System.IO.File.Exists(file)) return;
                File.WriteAllText(file, data);
            }
            catch (Exception) { }
        }

        private void SetLastUpdateDate(DateTime date)
        {
            _Settings.LastUpdateDate = date;
            SettingsHelper.SaveSettings(_Settings);
        }

        /// <summary>
        /// The iDev flag switches the lookup from the test host to the development host; the meter
        /// number becomes the file name.
        /// </summary>
        private bool CheckForEnablementFile(string meterNumber, bool iDev)
        {
            bool result = false;

            string Url = "https://wwwtest.toolbox.example/speedteam/Toolbox/ReportingServiceEnablement/" + meterNumber + ".txt";
            if (iDev) Url = "http://devhost.corp.example/Development%20Repository/ReportingServiceEnablement/" + meterNumber + ".txt";

            result = CheckForFile(Url);

            return result;
        }

        private bool CheckForDisablementFile(bool iDev)
        {
            bool result = false;

            string Url = "https://wwwtest.toolbox.example/speedteam/Toolbox/ReportingServiceEnablement/DisableAll.txt";
            if (iDev) Url = "http://devhost.corp.example/Development%20Repository/ReportingServiceEnablement/DisableAll.txt";

            result = CheckForFile(Url);

            return result;
        }

        /// <summary>
        /// Saves and restarts only when the requested value differs from the stored one. For
        /// example, stored true and enable false saves false and restarts; stored false and enable
        /// false does nothing.
        /// </summary>
        private void EnableThisSystem(bool enable = false)
        {
            bool logged = _Settings.ReportingServiceEnabled;

            if (logged == true && enable == false || logged == false && enable == true)
            {
                _Settings.ReportingServiceEnabled = enable;
                SettingsHelper.SaveSettings(_Settings);

                MigrationHelper.Restart(_EventAggregator, _Container);
            }
        }

        /// <summary>
        /// Sends a HEAD request with a 5 second timeout and returns true only for an OK status.
        /// HttpWebResponse throws WebException for error statuses and timeouts, and those become
        /// false. An invalid URL throws from Create, before the try, and reaches the caller.
        /// </summary>
        private bool CheckForFile(string url)
        {
            bool result = false;

            WSSettings settings = WebServiceSettings.GetSettings(_Container);

            WebProxy p = new WebProxy();
            HttpWebResponse objResponse = null;
            HttpWebRequest _http = (HttpWebRequest)HttpWebRequest.Create(url);

            _http.Timeout = 5000;
            _http.Method = "HEAD";


            // Redirect and decompression options are set only in this proxy branch; without a
            // configured proxy the request uses the defaults.
            if (settings != null && settings.ProxyEnabled == true)
            {
                p.Address = new Uri(settings.Proxy.Address.OriginalString);
                _http.AllowAutoRedirect = true;
                _http.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                _http.Proxy = p;
            }

            try
            {
                objResponse = (HttpWebResponse)_http.GetResponse();

                if (objResponse.StatusCode == HttpStatusCode.OK)
                {
                    result = true;
                }
            }
            catch (WebException)
            {
                result = false;
            }
            finally
            {
                // Closing the response frees the connection even when the status was not OK.
                if (objResponse != null)
                {
                    objResponse.Close();
                }
            }

            return result;
        }

        private void CorrectPasswordOnDatabaseRestore()
        {
            try
            {
                Type cstype = typeof(ConfigurationScreenService);
                IConfigurationScreenService cs = _Container.Resolve<IConfigurationScreenService>();                
                // Reads the service's non-public instance field "_Items" by reflection and casts
                // it to List<ConfigurationScreenItem>. If that field is missing, has another type,
                // or an item name is null, the exception is caught below.
                object Items = ((object)cs).GetType().GetField("_Items", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(cs);

                foreach(var item in (List<ConfigurationScreenItem>)Items)
                {
                    // ToUpper makes the name match case-insensitive.
                    if (item.Name.ToUpper().Contains("TOOLBOX RESTORE") )
                    {
                        item.PriraVikRestricted = false;
                    }
                }
                
            }
            catch(Exception e)
            {
                // Errors are logged only when a logger is present and reports logging as enabled;
                // otherwise they are dropped.
                if(_Logger != null)
                {
                    if (_Logger.LoggingEnabled())
                    {
                        _Logger.Log("Error correcting password on restore. " + e.Message, "Module Configuration and Repair", Priority.High, 12, TraceEventType.Critical);
                    }
                }
            }
        }

    }
}
