/*
 * Runs the database and file purges for the desktop client and keeps their settings in an XML
 * file. Once authentication and database loading are announced, it waits 30 seconds. It then
 * either purges or starts a one-second timer that purges when the clock reaches the configured
 * time of day, and in every mode starts the label-file, module and shell cleanups. Each kind of
 * purge runs on its own BackgroundWorker, so they overlap rather than run in sequence. A database
 * purge deletes rows older than each section's day count and records the purge dates in the shared
 * PurgeSettings. It then saves the file, which reloads the settings and rebuilds the timer.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Purge.Enums;
using PriraVik.Desktop.Purge.Events;
using PriraVik.Desktop.Purge.Services;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System.Windows.Controls;

namespace PriraVik.Desktop.Purge.Models
{
    public class PurgeService : IPurgeService
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private Client.Infrastructure.Adapters.Logging.ILogger _Logger;       
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Every LoadSettings call replaces this with a fresh clone, including the call inside
        /// SaveSettings, so code holding the old instance no longer sees the values in use.
        /// </summary>
        private PurgeSettings _PurgeSettings;
        /// <summary>
        /// Non-null only while AutoPurgeType is AtSpecifiedTime; StartTimer disposes it and
        /// replaces it each time it runs.
        /// </summary>
        private System.Timers.Timer _timer;

        /// <summary>
        /// Settings are loaded before the subscription, so SystemStarted finds them set when the
        /// event fires.
        /// </summary>
        public PurgeService(IEventAggregator eventaggregator, IUnityContainer container, Client.Infrastructure.Adapters.Logging.ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            LoadSettings();

            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(SystemStarted);
        }

        /// <summary>
        /// Built fresh on each read from Paths.SettingsPath; LoadSettings and SaveSettings both use
        /// it, so changing it moves where settings are both read and written.
        /// </summary>
        public string PurgeSettingsFilePath
        {
            get
            {
                return (Paths.SettingsPath + @"\DatatbasePurgeSettings.xml");
            }
            
        }

        public PurgeSettings PurgeSettings
        {
            get
            {
                return _PurgeSettings;
            }
            set
            {
                _PurgeSettings = value;
            }
        }

        /// <summary>
        /// A missing file yields the PurgeSettings constructor defaults. A read or deserialize
        /// error is logged and keeps the previous PurgeSettings, or the defaults when none was
        /// loaded yet, because the assignment in the try block is never reached.
        /// </summary>
        public void LoadSettings()
	    {
            try
            {
                PurgeSettings myPurgeSettings = new PurgeSettings();
                
                if (File.Exists(this.PurgeSettingsFilePath))
                {
                    string xml = File.ReadAllText(this.PurgeSettingsFilePath);

                    using (StringReader sr = new StringReader(xml))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(PurgeSettings));
                        myPurgeSettings = (PurgeSettings)serializer.Deserialize(sr);
                    }
                }

                // Cloning means PurgeSettings receives a new instance here even when the file
                // deserialized without error.
                this.PurgeSettings = myPurgeSettings.CloneObject();
            }
            catch (Exception)
            {
                _Logger.Log("Error loading Database Purge settings file `" + PurgeSettingsFilePath + "`",
                        "Database Purge", Client.Infrastructure.Adapters.Logging.Priority.High,
                        624, Client.Infrastructure.Adapters.Logging.TraceEventType.Error);

                if (this.PurgeSettings == null)
                    this.PurgeSettings = new PurgeSettings().CloneObject();
            }
        }

        /// <summary>
        /// Handles AuthenticationCompletedAndDatabasesLoaded. The payload is ignored, and the work
        /// runs on a thread-pool task that is not awaited, so the handler returns at once.
        /// </summary>
        void SystemStarted(string payload)
        {
            var ts = Task.Run(async () =>
                {
                    //on startup give the system an intial 30 seconds for items to load up
                    await Task.Delay(new TimeSpan(0, 0, 30));

                    // NONE matches neither branch, so with purging disabled only the file, module
                    // and shell cleanups below still run.
                    if (PurgeSettings.AutoPurgeType == AutoPurgeType.AtSpecifiedTime)
                        StartTimer();
                    else if (PurgeSettings.AutoPurgeType == AutoPurgeType.AtStartup)
                        Purge();

                    // Each of these three starts its own BackgroundWorker and returns at once, so
                    // they run alongside any database purge started above.
                    PurgeLabelFiles();
                    PurgeModules();
                    PurgeShells();                
                });            
        }

        
        /// <summary>
        /// Called from SystemStarted and after every save. Any existing timer is disabled and
        /// disposed first, so a repeated call replaces the previous timer instead of adding a
        /// second one.
        /// </summary>
        private void StartTimer()
        {
            if (_timer != null)
            {
                _timer.Enabled = false;
                _timer.Dispose();
            }

            // Checked again here because SaveSettings calls this in every mode; switching away
            // from AtSpecifiedTime leaves _timer null.
            if (PurgeSettings.AutoPurgeType == AutoPurgeType.AtSpecifiedTime)
            {                
                _timer = new System.Timers.Timer(1000); //1 sec intervals
                _timer.Elapsed += new System.Timers.ElapsedEventHandler(_timer_Elapsed);
                _timer.Enabled = true;
            }
            else
            {
                _timer = null;
            }

           
        }

        /// <summary>
        /// Raised on a thread-pool thread about once a second. Only the time-of-day part of
        /// PurgeTime is compared, and its date part is ignored.
        /// </summary>
        private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            DateTime lastpurge = this.PurgeSettings.PurgeTime;
            DateTime nextpurge = this.PurgeSettings.PurgeTime.AddSeconds(1);
            DateTime cur = DateTime.Now;                       
            // The window is one second wide. With PurgeTime 02:00:00, a tick at 02:00:00.4 purges,
            // while ticks at 01:59:59.9 or 02:00:01.0 do not.
            if ((cur.TimeOfDay >= lastpurge.TimeOfDay) && (cur.TimeOfDay < nextpurge.TimeOfDay))
            {                
                Purge();               
            }
        }


        /// <summary>
        /// An explicit implementation is needed because the public Purge has an optional parameter
        /// and so does not satisfy the parameterless interface member. Calling it with no table
        /// name purges all three sections.
        /// </summary>
        void IPurgeService.Purge()
        {
            Purge();
        }

        /// <summary>
        /// manually execute a purge        
        /// </summary>
        public void Purge(string tableName = "")
        {
            //setup a background worker thread to go through and delete old shipping, pelvavio shipping
            //and pickups            
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            // The same ID goes on the open, update and close status messages so the dialog can
            // match them to this job.
            string processID = Guid.NewGuid().ToString();

            // Resolved on the calling thread and then used from inside the worker thread.
            var sqlProvider = _Container.Resolve<ISQLConnection>();

            // Cutoffs are fixed before the worker starts and equal midnight today minus each day
            // count. On the 20th with ShippingPurgeInterval 15, the shipping cutoff is midnight of
            // the 5th, so rows whose ShipDate falls later in the day on the 5th are kept.
            DateTime purgeShippingBeforeDate = DateTime.Now.Date.AddDays(-PurgeSettings.ShippingPurgeInterval);
            DateTime purgePELVAVIOShippingBeforeDate = DateTime.Now.Date.AddDays(-PurgeSettings.PELVAVIOShippingPurgeInterval);            

            // Run on the 20th with PickupsPurgeInterval 14, pickups inserted on or before midnight
            // of the 6th are deleted.
            DateTime purgePickupsBeforeDate = DateTime.Now.Date.AddDays(-PurgeSettings.PickupsPurgeInterval);

            // Sections run in a fixed order: shipping, PELVAVIO shipping, then pickups. An empty
            // tableName runs all three, one of the three table names runs just that section, and
            // any other value runs none but still saves settings and closes the dialog.
            worker.DoWork += (s, args) =>
            {
                //open up the status update dialog to let the user know what is going on.                
                PriraVik.Client.Infrastructure.Events.OpenStatusEvent os = new Client.Infrastructure.Events.OpenStatusEvent();
                os.AllowCancel = false;
                os.JobGUID = processID;
                os.Message = "Purging Shipping Tables";
                os.Title = "Purging Database";

                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(os);

                #region Shipping
                if (tableName == "ShipmentItems" || tableName == "")
                {
                    try
                    {
                        // The ShipmentItems section also clears OpenShipmentItems, using the same
                        // cutoff and date format.
                        string sql = "DELETE from OpenShipmentItems WHERE ShipDate <= '" + purgeShippingBeforeDate.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "'";                        
                        string sql2 = "DELETE from ShipmentItems WHERE ShipDate <= '" + purgeShippingBeforeDate.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "'";

                        _Logger.Log("Purging OpenShipmentItems table. " + Environment.NewLine +  "Query: " + sql,
                              "Database Purge",
                              Client.Infrastructure.Adapters.Logging.Priority.High,
                              624,
                              Client.Infrastructure.Adapters.Logging.TraceEventType.Verbose);

                        _Logger.Log("Purging ShipmentItems table. " + Environment.NewLine +  "Query: " + sql2,
                              "Database Purge",
                              Client.Infrastructure.Adapters.Logging.Priority.High,
                              624,
                              Client.Infrastructure.Adapters.Logging.TraceEventType.Verbose);


                        // OpenShipmentItems is deleted first; if that query throws, ShipmentItems
                        // is not touched.
                        sqlProvider.RunNonQuery(sql);
                        sqlProvider.RunNonQuery(sql2);
                    }
                    catch (Exception ex)
                    {
                        _Logger.Log("Error Purging Shipping tables. /nError: " + ex.Message,
                              "Database Purge",
                              Client.Infrastructure.Adapters.Logging.Priority.High,
                              624,
                              Client.Infrastructure.Adapters.Logging.TraceEventType.Error);

                        // Returning ends DoWork, so later sections are skipped and their
                        // last-purged dates stay unchanged. RunWorkerCompleted still runs, saving
                        // settings and publishing completion.
                        return;
                    }


                    // Reached only when both deletes returned. The date is written on the worker
                    // thread into the shared settings object and persisted by SaveSettings in the
                    // completion handler.
                    PurgeSettings.ShippingLastPurgedDate = DateTime.Now.Date; //keep track of when the shipping tables were last purged
                }
                #endregion

                #region PELVAVIO Shipping
                if (tableName == "PELVAVIOShipmentItems" || tableName == "")
                {
                    try
                    {
                        // The PELVAVIO cutoff defaults to 90 days before today.
                        string qry = "DELETE from PELVAVIOShipmentItems WHERE ShipDate <= '" + purgePELVAVIOShippingBeforeDate.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "'";

                        _Logger.Log("Purging PELVAVIOShipmentItems table. " + Environment.NewLine + "Query: " + qry,
                             "Database Purge",
                             Client.Infrastructure.Adapters.Logging.Priority.High,
                             624,
                             Client.Infrastructure.Adapters.Logging.TraceEventType.Verbose);

                        int i = sqlProvider.RunNonQuery(qry);
                    }
                    catch (Exception ex)
                    {
                        _Logger.Log("Error Purging PELVAVIO Shipping tables. /nError: " + ex.Message,
                              "Database Purge",
                              Client.Infrastructure.Adapters.Logging.Priority.High,
                              624,
                              Client.Infrastructure.Adapters.Logging.TraceEventType.Error);

                        return;
                    }


                    PurgeSettings.PELVAVIOShippingLastPurgedDate = DateTime.Now.Date; //keep track of when the shipping tables were last purged
                }

                #endregion

                #region Pickups
                // Pickups is the only section that changes the dialog text; the two shipping
                // sections run under the opening "Purging Shipping Tables" message.
                if (tableName == "PickupItems" || tableName == "")
                {
                    //update status dialog
                    PriraVik.Client.Infrastructure.Events.StatusUpdateMessage sm2 = new Client.Infrastructure.Events.StatusUpdateMessage();
                    sm2.JobGUID = processID;
                    sm2.Message = "Purging Pickup Table";
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(sm2);


                    try
                    {
                        // Pickups are aged by InsertDate rather than ShipDate.
                        string sql = "DELETE FROM PickupItems WHERE InsertDate <= '" + purgePickupsBeforeDate.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + "'";

                        _Logger.Log("Purging Pickups table. " + Environment.NewLine + "Query: " + sql,
                          "Database Purge",
                          Client.Infrastructure.Adapters.Logging.Priority.High,
                          624,
                          Client.Infrastructure.Adapters.Logging.TraceEventType.Verbose);
                        sqlProvider.RunNonQuery(sql);
                    }
                    catch (Exception ex)
                    {
                        _Logger.Log("Error Purging Pickups tables. /nError: " + ex.Message,
                              "Database Purge",
                              Client.Infrastructure.Adapters.Logging.Priority.High,
                              624,
                              Client.Infrastructure.Adapters.Logging.TraceEventType.Error);

                        return;
                    }


                    PurgeSettings.PickupsLastPurgedDate = DateTime.Now.Date; //keep track of when the pickups table was last purged
                }
                #endregion
      
            }; //end of doWork

             //worker thread complete
            worker.RunWorkerCompleted += (s, args) =>
            {
                // Runs after DoWork ends, whether it finished or returned early. Saving writes the
                // new last-purged dates, reloads the settings from disk and restarts the timer.
                SaveSettings();

                // Completion is published for each requested section, whether or not that
                // section's delete succeeded.
                if (tableName == "ShipmentItems" || tableName == "")
                    _EventAggregator.GetEvent<PurgeCompleteEvent>().Publish("Shipping");

                if (tableName == "PELVAVIOShipmentItems" || tableName == "")
                    _EventAggregator.GetEvent<PurgeCompleteEvent>().Publish("PELVAVIOShipping");

                if (tableName == "PickupItems" || tableName == "")
                    _EventAggregator.GetEvent<PurgeCompleteEvent>().Publish("Pickups");

                //close the status dialog if it is still open
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new Client.Infrastructure.Events.StatusCancel() { JobGUID = processID });

            };
            //start worker thread
            worker.RunWorkerAsync();                               
        }

        /// <summary>
        /// Deletes dated files from three places: the local labels folder, the local documents
        /// folder, and the Labels share of the current sender's active server when it has an
        /// address. Files are gathered first and deleted at the end. A file whose name fails to
        /// parse is only logged and kept.
        /// </summary>
        public void PurgeLabelFiles()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;

            string processID = Guid.NewGuid().ToString();

            worker.DoWork += (s, args) =>
            {
                try
                {
                    // If this folder is missing, GetFiles throws into the outer catch and nothing
                    // is deleted, including files in the other two locations.
                    string[] files = Directory.GetFiles(Paths.LabelsPath, "*.*");
                    List<string> filesToDelete = new List<string>();

                    foreach (string f in files)
                    {
                        try
                        {
                            string fname = Path.GetFileName(f);

                            // The first six characters are read as month, day and a two-digit year
                            // with 2000 added. A name that is shorter, holds non-digits or gives
                            // an impossible date throws; the error is logged and the file stays in
                            // place.
                            int m = Convert.ToInt32(fname.Substring(0, 2));
                            int d = Convert.ToInt32(fname.Substring(2, 2));
                            int y = Convert.ToInt32(fname.Substring(4, 2)) + 2000;
                            DateTime filedate = new DateTime(y, m, d);

                            // Label files dated before today are deleted; files dated today are
                            // kept.
                            if (DateTime.Now.Date > filedate)
                            {
                                filesToDelete.Add(f);
                            }


                        }
                        catch (Exception ex)
                        {
                            _Logger.Log("Error Purging Label Files. /nError: " + ex.Message,
                              "Database Purge",
                              Client.Infrastructure.Adapters.Logging.Priority.High,
                              624,
                              Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                        }
                    }


                    //Document files that are to be archived
                    files = Directory.GetFiles(Paths.DocumentPath, "*.*");

                    foreach (string f in files)
                    {
                        try
                        {
                            string fname = Path.GetFileName(f);

                            int m = Convert.ToInt32(fname.Substring(0, 2));
                            int d = Convert.ToInt32(fname.Substring(2, 2));
                            int y = Convert.ToInt32(fname.Substring(4, 2)) + 2000;
                            DateTime filedate = new DateTime(y, m, d);
                            DateTime purglimit = DateTime.Now.Date.AddDays(-30);

                            // Documents are kept longer because the test is filedate + 7 < today −
                            // 30. A file dated 38 days ago gives 31 days ago and is deleted, while
                            // one dated 37 days ago lands exactly on the limit and is kept.
                            if (purglimit > filedate.AddDays(7))
                            {
                                filesToDelete.Add(f);
                            }
                        }
                        catch(Exception ex)
                        {
                            _Logger.Log("Error Purging Label Files. /nError: " + ex.Message,
                              "Database Purge",
                              Client.Infrastructure.Adapters.Logging.Priority.High,
                              624,
                              Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                        }
                    }

                    var cs = _Container.Resolve<ICurrentSender>();
                    if (cs != null)
                    {
                        string path = "";
                        // With no active server or an empty address, path stays empty,
                        // Directory.Exists returns false for it, and the share is skipped.
                        if (cs.CurrentSender.ActiveFSMSServer != null && cs.CurrentSender.ActiveFSMSServer.Address != "")
                            path = "\\\\" + cs.CurrentSender.ActiveFSMSServer.Address + "\\Labels";

                        if (Directory.Exists(path))
                        {
                            string[] networkfiles = Directory.GetFiles(path, "*.*");
                            foreach (string f in networkfiles)
                            {
                                try
                                {
                                    string fname = Path.GetFileName(f);

                                    // Names starting with BATCH, in any letter case, are aged by
                                    // creation date instead of by name. A name shorter than five
                                    // characters throws here and is logged.
                                    if (fname.Substring(0, 5).ToUpper() == "BATCH")
                                    {
                                        DateTime dt = File.GetCreationTime(f).Date;
                                        if (dt < DateTime.Now.Date)
                                            filesToDelete.Add(f);

                                    }
                                    else
                                    {
                                        int m = Convert.ToInt32(fname.Substring(0, 2));
                                        int d = Convert.ToInt32(fname.Substring(2, 2));
                                        int y = Convert.ToInt32(fname.Substring(4, 2)) + 2000;
                                        DateTime filedate = new DateTime(y, m, d);

                                        if (DateTime.Now.Date > filedate)
                                        {
                                            filesToDelete.Add(f);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _Logger.Log("Error Purging Label Files. /nError: " + ex.Message,
                                      "Database Purge",
                                      Client.Infrastructure.Adapters.Logging.Priority.High,
                                      624,
                                      Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                                }
                            }
                        }
                    }

                    // Deletion happens only after all three scans. An error on one file jumps to
                    // the outer catch, and the remaining listed files stay in place.
                    foreach (var item in filesToDelete)
                        File.Delete(item);

                }
                catch(Exception ex)
                {
                    _Logger.Log("Error Purging Label Files. /nError: " + ex.Message,
                              "Database Purge",
                              Client.Infrastructure.Adapters.Logging.Priority.High,
                              624,
                              Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                }
                

            };

            worker.RunWorkerCompleted += (s, args) =>
            {
            };

            //start worker thread
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs the module-catalog cleaner on a worker thread; the cleaner is resolved first, on
        /// the calling thread.
        /// </summary>
        public void PurgeModules()
        {
            var cleaner = _Container.Resolve<IModuleCatalogCleaner>();

            // Carries an exception from DoWork to the completion handler, which runs after DoWork
            // ends and logs it. Without this catch, BackgroundWorker would report the exception in
            // args.Error instead.
            Exception exOutput = null;

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (s, args) =>
                {
                    try
                    {
                        cleaner.RemoveOldItems("", 2);
                    }
                    catch (Exception ex)
                    {
                        exOutput = ex;
                    }
                };

            worker.RunWorkerCompleted += (s, args) =>
                {
                    if (exOutput != null)
                    {
                        string methodname = MethodBase.GetCurrentMethod().Name;
                        // Failures here are logged at Verbose level with Priority.None, unlike the
                        // purge errors above.
                        _Logger.Log(methodname + Environment.NewLine + exOutput.Message, "Database Purge", Client.Infrastructure.Adapters.Logging.Priority.None, 0, Client.Infrastructure.Adapters.Logging.TraceEventType.Verbose);
                    }
                };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Follows the same pattern as PurgeModules, but calls the shell cleaner's CleanShells
        /// overload that takes a count.
        /// </summary>
        public void PurgeShells()
        {
            var cleaner = _Container.Resolve<INewInstallCleanUp>();

            Exception exOutput = null;

            BackgroundWorker worker = new BackgroundWorker();

            worker.DoWork += (s, args) =>
            {
                try
                {
                    cleaner.CleanShells(2);
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                if (exOutput != null)
                {
                    string methodname = MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(methodname + Environment.NewLine + exOutput.Message, "Database Purge", Client.Infrastructure.Adapters.Logging.Priority.None, 0, Client.Infrastructure.Adapters.Logging.TraceEventType.Verbose);
                }
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Replaces the settings file with the current PurgeSettings, then reloads from disk and
        /// restarts the timer. Any failure is logged and not thrown to the caller.
        /// </summary>
        public void SaveSettings()
        {
            try
            {
                if (File.Exists(this.PurgeSettingsFilePath))
                {
                    //this path exists, try to delete it to overwrite it
                    try
                    {
                        // The old file is deleted first. If that delete fails, the save stops,
                        // leaving the old file in place and skipping the reload and the timer
                        // restart.
                        File.Delete(this.PurgeSettingsFilePath);
                    }
                    catch (Exception)
                    {
                        _Logger.Log("Error deleting Database Purge settings file `" + this.PurgeSettingsFilePath + "`",
                               "Database Purge",
                               Client.Infrastructure.Adapters.Logging.Priority.High,
                               624,
                               Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                        return;
                    }
                }

                // The settings are serialized to an in-memory string first, so the file is written
                // in a single WriteAllText call.
                StringBuilder sb = new StringBuilder();
                using (StringWriter sr = new StringWriter(sb))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(PurgeSettings));
                    serializer.Serialize(sr, this.PurgeSettings);
                }

                File.WriteAllText(this.PurgeSettingsFilePath, sb.ToString());

                //make sure the file isn't locked
                while (IsFileLocked(PurgeSettingsFilePath));

                // Reloading swaps in a fresh clone of what was just written, and StartTimer then
                // applies any change to AutoPurgeType or PurgeTime.
                LoadSettings();
                StartTimer();
            }            
            catch(Exception ex)
            {
                _Logger.Log("Error saving Database Purge settings file `" + PurgeSettingsFilePath + "` /nError: " + ex.Message,
                             "Database Purge",
                             Client.Infrastructure.Adapters.Logging.Priority.High,
                             624,
                             Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
        }


        /// <summary>
        /// Returns true when the file cannot be opened for exclusive read-write access. Any
        /// IOException counts as locked, and other exception types propagate to the caller.
        /// </summary>
        private bool IsFileLocked(string file)
        {
            FileStream stream = null;

            FileInfo fi = new FileInfo(file);

            try
            {
                stream = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {                
                return true;
            }
            finally
            {
                // Closed in finally so the probe itself does not leave the file held open.
                if (stream != null)
                    stream.Close();
            }

            return false;
        } 


        /// <summary>
        /// Counts rows by fetching every ID in the table and taking the row count, so the whole ID
        /// column is read into memory.
        /// </summary>
        public int GetTotalRecords(string tableName)
        {
            int val = 0;

            DataTable dt = new DataTable();

            var sqlProvider = _Container.Resolve<ISQLConnection>();

            string sql = "SELECT ID FROM " + tableName;
            try
            {
                // The name goes straight into the query text. Only letters, digits and underscores
                // pass; anything else is logged and yields 0.
                if (string.IsNullOrEmpty(tableName) || !tableName.All(c => char.IsLetterOrDigit(c) || c == '_'))
                {
                    _Logger.Log("Error getting total records from " + tableName + "/nError: Invalid table name",
                              "Database Purge",
                              Client.Infrastructure.Adapters.Logging.Priority.High,
                              624,
                              Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                    return val;
                }

                dt = sqlProvider.GetRows(sql);
                val = dt.Rows.Count;
                dt = null;

               
            }
            catch (Exception ex)
            {
                _Logger.Log("Error getting total records from " + tableName + "/nError: " + ex.Message,
                              "Database Purge",
                              Client.Infrastructure.Adapters.Logging.Priority.High,
                              624,
                              Client.Infrastructure.Adapters.Logging.TraceEventType.Error);                
            }

            // 0 is returned alike for an empty table, a rejected name and a query error.
            return val;
        }    
    }
}
