/*
 * Collects per-account, per-module transaction counts from transaction send/receive events and
 * uploads them once a day as a Device payload. HandleSendReceive classifies each sent transaction
 * (XML web service request, SOAP message, FXRS field record, or module-supplied
 * ReportingServiceData) into a TransactionWritebackInformation. Non-shipping writebacks are staged
 * at once, while shipping ones wait in _CurrentShipmentWriteback until a Receive confirms them. A
 * five-second timer moves staged writebacks into a concurrent queue, and a background worker
 * merges each one into the reporting database. At the configured transmit time BuildDailyPayload
 * turns the stored rows into a Device and PostDailyActivities posts it, deleting all rows on
 * success; SystemStarted must run first to load accounts and modules and start the timer.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Reporting.Service;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Data.SQLProvider;
using PriraVik.Reporting.Service.BusinessObjects;
using PriraVik.Reporting.Service.BusinessObjects.Enums;
using Unity;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Xml;
using System.Data;
using System.Net.Http;
using System.ComponentModel;
using System.Threading;
using System.Net.NetworkInformation;

using Newtonsoft.Json;
using Group = PriraVik.Client.Infrastructure.Authentication.Group;
using Sender = PriraVik.BusinessObjects.Sender;
using FSMSServer = PriraVik.BusinessObjects.FSMSServer;


namespace PriraVik.Reporting.Service
{
    public class ReportingService : IReportingService, IDisposable
    {
        #region Private Members

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Resolved once in the constructor and used by CheckLastTransmitDate, BuildDailyPayload
        /// and DeleteRecordsFromDB; WriteBackItem resolves its own instance for each item instead
        /// of reading this field.
        /// </summary>
        private IReportingServiceProvider _database;
        /// <summary>
        /// Used for raw SELECT statements against ShipmentItems and, through its Connection type
        /// name, for the connection type reported in each module entry.
        /// </summary>
        private SQLProvider _SQLProvider;
        /// <summary>
        /// True when more than one wizard integration exists (set in GetLinkIntegrations); together
        /// with _BatchProcessing it decides the ProcessingType stamped on writebacks.
        /// </summary>
        private bool _LinkIntegrations = false;
        /// <summary>
        /// Set by the BatchStarted event and cleared by BatchComplete, so it reflects whether a
        /// batch is running at the moment a transaction is classified.
        /// </summary>
        private bool _BatchProcessing = false;
        /// <summary>
        /// Staging list filled by AddWriteback from event handlers and emptied by
        /// SaveAndWritebackTransaction on timer ticks; every access goes through _WritebacksLock.
        /// </summary>
        private List<TransactionWritebackInformation> _WritebacksToQueque;
        /// <summary>
        /// Guards only _WritebacksToQueque; _WriteBackItems is a ConcurrentQueue and is read
        /// without this lock.
        /// </summary>
        private readonly object _WritebacksLock = new object();
        /// <summary>
        /// Holds the most recent shipping writeback between its Send and the matching Receive; a
        /// second Send before the Receive replaces it. Receive handling swaps in a fresh instance
        /// so ModuleName reads as unset.
        /// </summary>
        private TransactionWritebackInformation _CurrentShipmentWriteback;
        private string _MachineUniqueID;
        private bool _PriraVikUser;
        /// <summary>
        /// Time of the last flush of staged writebacks; the timer compares it with SaveInterval to
        /// decide when the next flush is due.
        /// </summary>
        private DateTime _LastDataSaveTime;
        /// <summary>
        /// Five-second timer created by StartTimer; its Elapsed handler drives both periodic saving
        /// and the daily transmit.
        /// </summary>
        private System.Timers.Timer _timer;
        /// <summary>
        /// Items are TransactionWritebackInformation stored as object and cast back in
        /// WriteBackQueue; several background workers may drain it at once.
        /// </summary>
        private ConcurrentQueue<object> _WriteBackItems;
        /// <summary>
        /// Filled asynchronously by LoadAccounts; BuildDailyPayload emits one AccountActivity per
        /// entry that has stored rows.
        /// </summary>
        private List<Account> _Accounts;
        /// <summary>
        /// Filled by LoadInstalledModules, ending with a module named Shell; BuildDailyPayload
        /// walks it in list order for every account.
        /// </summary>
        private List<ToolBoxModule> _InstalledModules;

        ~ReportingService()
        {
            _contineWriteBack = false;
        }

        private bool _contineWriteBack = true;
        /// <summary>
        /// Set at the end of SystemStarted; the first timer tick that sees it true clears it and
        /// runs CheckLastTransmitDate, so that check happens once per run.
        /// </summary>
        private bool _StartupComplete = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Loads settings before subscribing so handlers can read SettingsHelper.Settings, then
        /// subscribes the five handlers that Dispose later unsubscribes.
        /// </summary>
        public ReportingService(IEventAggregator eventaggregator,
                            IUnityContainer container,
                            ILogger logger,
                            IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Built from the same injected dependencies; it is separate from the
            // IReportingServiceProvider that stores the reporting rows.
            _SQLProvider = new SQLProvider(_EventAggregator, _Container, _Logger, _SecurityRegistry);

            SettingsHelper.LoadSettings(_Logger);
            // A date far in the past makes the first timer tick outside the transmit window
            // satisfy the SaveInterval check, so staged items are flushed on that first tick.
            LastDataSaveTime = new DateTime(1990, 01, 01);

            _database = _Container.Resolve<IReportingServiceProvider>();

            _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Subscribe(HandleSendReceive);
            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(SystemStarted);
            _EventAggregator.GetEvent<SaveSettingsEvent>().Subscribe(SaveToSettings);
            _EventAggregator.GetEvent<BatchStarted>().Subscribe(BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Subscribe(BatchComplete);

            // The staging list, queue and placeholder writeback are created here, after the
            // subscriptions above.
            _WritebacksToQueque = new List<TransactionWritebackInformation>();
            _WriteBackItems = new ConcurrentQueue<object>();
            // Placeholder so the Receive path can read ModuleName before any Send has stored a
            // shipping writeback.
            _CurrentShipmentWriteback = new TransactionWritebackInformation();
        }

        /// <summary>
        /// Counts the wizard integrations: for example two or more give LinkIntegrations true,
        /// while one or zero give false.
        /// </summary>
        private void GetLinkIntegrations()
        {
            IIntegrationWizardEngine wizard = _Container.Resolve<IIntegrationWizardEngine>();
            List<IntegrationWizardItem> integrations = wizard.GetWizardIntegrations();
            LinkIntegrations = integrations.Count > 1;
        }
        #endregion

        public bool LinkIntegrations
        {
            get
            {
                return _LinkIntegrations;
            }

            set
            {
                _LinkIntegrations = value;
            }
        }

        public bool BatchProcessing
        {
            get
            {
                return _BatchProcessing;
            }
            set
            {
                _BatchProcessing = value;
            }
        }

        /// <summary>
        /// For shipping or rating: Link and Batch both on give Both, Batch alone gives Batch, Link
        /// alone gives Link, neither gives None. For any other module only BatchProcessing matters,
        /// giving Batch or None. Callers treat None as keep the writeback's default ProcessingType.
        /// </summary>
        private ProcessingType GetProcessingType(bool shippingOrRating)
        {
            ProcessingType processing = ProcessingType.None;
            if (shippingOrRating)
            {
                if (LinkIntegrations && BatchProcessing) processing = ProcessingType.Both;
                else if (!LinkIntegrations && BatchProcessing) processing = ProcessingType.Batch; // Batch Decides
                else if (LinkIntegrations && !BatchProcessing) processing = ProcessingType.Link;
            }
            else
            {
                if (BatchProcessing) processing = ProcessingType.Batch;
            }
            return processing;
        }

        /// <summary>
        /// BatchStarted event handler; the string payload is ignored and only the flag is set.
        /// </summary>
        private void BatchStarted(String s)
        {
            BatchProcessing = true;
        }

        /// <summary>
        /// BatchComplete event handler; the event arguments are ignored and only the flag is
        /// cleared.
        /// </summary>
        private void BatchComplete(BatchCompleteEventArgs e)
        {
            BatchProcessing = false;
        }

        /// <summary>
        /// Works from the stored upload rows, not from the saved transmit date: the newest row's
        /// TransactionDate is subtracted from today's midnight and truncated to whole days. A row
        /// from three days ago at 09:00 gives 2.625, truncated to 2, which triggers an immediate
        /// post and an error log. A row from two days ago at 09:00 gives 1.625, truncated to 1, and
        /// nothing happens.
        /// </summary>
        private void CheckLastTransmitDate()
        {
            try
            {
                DateTime lastTransmit = SettingsHelper.Settings.LastTransmitDate;
                int numDays = 0;
                List<ReportingServiceUpload> list = _database.Get().OrderByDescending(k => k.TransactionDate).ToList();

                if (list != null && list.Count > 0)
                {
                    DateTime lastTransaction = list[0].TransactionDate;
                    // The cast truncates toward zero, so any row from yesterday or today yields 0
                    // days.
                    numDays = (int)(System.DateTime.Now.Date - lastTransaction).TotalDays;

                    if (numDays > 1 && numDays < 1000)
                    {
                        // Waits synchronously on Result, so this timer tick blocks until the post
                        // finishes; the error is logged whatever the post returns.
                        Task<bool> result = PostDailyActivities();
                        if (!result.Result && numDays > 3 && numDays < 1000)
                        {
                        }

                        _Logger.Log("ReportingService has not uploaded in " + numDays + " days.", "PriraVik Reporting Service",
                                Priority.Highest, 0, TraceEventType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a failing provider, is only logged, and only when logging
                // is enabled.
                if (_Logger != null)
                {
                    if (_Logger.LoggingEnabled())
                    {
                        _Logger.Log("ReportingService.CheckLastTransmitTime error:\n" + ex.Message + "\n", "PriraVik Reporting Service",
                                    Priority.Highest, 0, TraceEventType.Error);
                    }
                }
            }

        }

        #region Daily Activities Send

        /// <summary>
        /// Returns the lowercase full type name of the SQL provider's connection object, or an
        /// empty string if reading it throws; the value is copied into every module entry's
        /// Message.
        /// </summary>
        private String GetDBConnectionType()
        {
            String connectionType = "";

            try
            {
                connectionType = _SQLProvider.Connection.GetType().ToString().ToLower();
            }
            catch (Exception)
            {
            }

            return connectionType;
        }

        /// <summary>
        /// Takes the Container contents and builds a Payload object for posting
        /// </summary>
        private Device BuildDailyPayload()
        {
            // A missing provider yields null, which PostDailyActivities treats as nothing to send;
            // no stored rows and any exception also yield null.
            if (_database == null)
            {
                String message = "Reporting Service Provider Missing";
                _Logger.Log(message, "Error", Priority.High, 0, TraceEventType.Error);
                return null;
            }

            Device device = new Device();
            try
            {
                String connectionType = GetDBConnectionType();

                List<ReportingServiceUpload> uploads = new List<ReportingServiceUpload>();
                List<ReportingServiceUpload> accountList = new List<ReportingServiceUpload>();
                List<ReportingServiceUpload> moduleList = new List<ReportingServiceUpload>();
                List<ReportingServiceUpload> moduleTransctionList = new List<ReportingServiceUpload>();
                List<AccountActivity> accountActivityList = new List<AccountActivity>();
                List<ModuleActivity> moduleActivityList = new List<ModuleActivity>();

                // Reads every stored row; each row is one account/module/service combination with
                // its accumulated count.
                List<ReportingServiceUpload> activityList = _database.Get();

                if (activityList.Count > 0)
                {
                    // Decrypt the data
                    foreach (ReportingServiceUpload uploadItem in activityList)
                    {
                        // Encrypted rows are decrypted in place with a salt built from the row's
                        // InjectionIndex, so the account number can be matched against Accounts
                        // below.
                        if (uploadItem.Encrypt)
                        {
                            int iteration = uploadItem.InjectionIndex.Value;
                            String newSalt = DBEncryptionHelper.CreateNewSalt(iteration, 9);
                            uploadItem.AccountNumber = DBEncryptionHelper.Decrypt(uploadItem.AccountNumber, newSalt);
                        }
                        uploads.Add(uploadItem);
                    }

                    // Device identity comes from the saved UniqueID and the local machine and OS;
                    // the .NET and catalog values come from the registry and the auto-update file.
                    device.UniqueID = SettingsHelper.Settings.UniqueID;
                    device.ComputerName = Environment.MachineName;
                    device.OSVersion = Environment.OSVersion.ToString();
                    device.DotNetVersion = GetDotNetFramework();
                    // LoadInstalledModules adds this entry under the name Shell; the comparison
                    // upper-cases the module name.
                    ToolBoxModule shell = InstalledModules.FirstOrDefault(k => k.Name.ToUpper() == "SHELL");
                    device.ShellVersion = shell.VersionNumber;
                    device.LastCatalogUpdate = GetLastCatalogUpdate();

                    // Rows are grouped per configured account by decrypted account number; rows
                    // whose account is not in Accounts are left out, and accounts without rows are
                    // skipped entirely.
                    foreach (Account account in Accounts)
                    {
                        accountList = uploads.Where(k => k.AccountNumber == account.Number).ToList();
                        if (accountList.Count == 0) continue;

                        AccountActivity accountActivity = new AccountActivity();
                        accountActivity.AccountNumber = account.Number;
                        accountActivity.MeterNumber = account.WebServicesMeterNumber;

                        // Every installed module is considered for each account, in
                        // InstalledModules order, Shell included.
                        foreach (ToolBoxModule module in InstalledModules)
                        {
                            ModuleActivity modActivity = new ModuleActivity();
                            moduleTransctionList = accountList.Where(k => k.ModuleName == module.Name).ToList();

                            // These three modules get a single zero-count entry for any account
                            // that has rows, whether or not rows exist for the module itself.
                            if (module.Name == "Pick Ticket Designer" ||
                                module.Name == "Service Configuration" ||
                                module.Name == "Batch Address Checker")
                            {
                                modActivity.ModuleName = module.Name;
                                modActivity.ModuleVersion = module.VersionNumber;
                                modActivity.Message = connectionType;

                                if (module.Name == "Batch Address Checker")
                                    modActivity.IntegrationOrBatch = "BATCH";
                                else
                                    modActivity.IntegrationOrBatch = "NONE";

                                Transaction moduleOnly = new Transaction();
                                // The user is the current Windows identity name at upload time,
                                // not the user who made the transaction.
                                moduleOnly.UserID = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                                // This is bogus but needed for die hard Shipping module dependecies
                                if (module.Name == "Batch Address Checker")
                                    moduleOnly.TransactionSource = "WS";
                                else
                                    moduleOnly.TransactionSource = "UNKNOWN";

                                // A zero count marks the entry as presence-only; only the module
                                // name, version and source are meaningful.
                                moduleOnly.Count = 0;
                                modActivity.Transactions.Add(moduleOnly);
                                accountActivity.Modules.Add(modActivity);
                            }
                            else
                            {
                                // go to next module if no transactions for this account
                                if (moduleTransctionList.Count == 0) continue;

                                // Foreach processing type build a separate transcations object
                                modActivity.ModuleName = module.Name;
                                // IntegrationOrBatch for the whole module comes from the first
                                // matching row's ProcessingType, even if later rows were stored
                                // with a different one.
                                modActivity.ModuleVersion = module.VersionNumber;
                                modActivity.Message = connectionType;
                                modActivity.IntegrationOrBatch = moduleTransctionList[0].ProcessingType.ToUpper();

                                // Each stored row becomes its own Transaction; rows are not summed
                                // here because WriteBackItem already accumulated counts per row.
                                foreach (ReportingServiceUpload item in moduleTransctionList)
                                {
                                    // Service gets a suffix from the row flags, and ReturnLabel
                                    // wins over RalriNia: a Ground row with both flags set is sent
                                    // as Ground_Return.
                                    Transaction transaction = new Transaction();
                                    transaction.UserID = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                                    transaction.TransactionSource = item.Source.ToUpper();
                                    // Add RalriNia and Return tags to freight service type
                                    if (item.ReturnLabel) transaction.Service = item.Service + "_Return";
                                    else if (item.RalriNia) transaction.Service = item.Service + "_RalriNia";
                                    else transaction.Service = item.Service;

                                    // Get final count for FIMS because final count isn't known until after shipment completes
                                    if (module.Name == "Shipping" && item.Service.StartsWith("InternationalMail"))
                                    {
                                        // For Shipping rows whose service starts with
                                        // InternationalMail, the stored count is replaced by
                                        // today's count of Shipped ShipmentItems rows for that
                                        // service on this machine.
                                        transaction.Count = GetFIMSShipmentCount(item.Service);
                                    }
                                    else
                                    {
                                        transaction.Count = item.Count;
                                    }

                                    modActivity.Transactions.Add(transaction);
                                }

                                accountActivity.Modules.Add(modActivity);
                            }
                        }
                        // An account is added only after at least one of its rows matched, so the
                        // device lists only accounts that have activity.
                        device.Accounts.Add(accountActivity);
                    }
                }
                else
                    device = null;
            }
            catch (Exception ex)
            {
                if (_Logger != null)
                {
                    if (_Logger.LoggingEnabled())
                    {
                        _Logger.Log("ReportingService.BuildDailyPayload error:\n" + ex.Message + "\n", "PriraVik Reporting Service",
                                    Priority.Highest, 0, TraceEventType.Error);
                    }
                }
                // Any exception discards the partly built device, so a single bad row stops the
                // whole upload for that run.
                device = null;
            }

            return device;
        }
        #endregion

        /// <summary>
        /// Reads the Release value from the 32-bit registry view under LocalMachine and returns the
        /// first threshold it meets, testing from highest to lowest. A missing key or value leaves
        /// releaseKey at -1, which falls through to the final message.
        /// </summary>
        public string GetDotNetFramework()
        {
            int releaseKey = -1;

            using (var ndpKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                if (ndpKey != null && ndpKey.GetValue("Release") != null)
                {
                    // The registry value comes back as object and is unboxed to int.
                    releaseKey = (int)ndpKey.GetValue("Release");
                }

                if (releaseKey >= 528040)
                    return "4.8 or later";   //.NET Framework 4.8 installed
                if (releaseKey >= 461808)
                    return "4.7.2";   // .NET Framework 4.7.2 installed
                if (releaseKey >= 461308)
                    return "4.7.1";    //.NET Framework 4.7.1 installed
                if (releaseKey >= 460798)
                    return "4.7";    //.NET Framework 4.7 installed
                if (releaseKey >= 394802)
                    return "4.6.2";   //.NET Framework 4.6.2 installed
                if (releaseKey >= 394254)
                    return "4.6.1";   //.NET Framework 4.6.1 installed
                if (releaseKey >= 393295)
                    return "4.6";    // .NET Framework 4.6 installed
                if (releaseKey >= 379893)
                    return "4.5.2";   // .NET Framework 4.5.2 installed
                if (releaseKey >= 378675)
                    return "4.5.1";   // .NET Framework 4.5.1 installed
                if (releaseKey >= 378389)
                    return "4.5";     //.NET Framework 4.5 installed
                return "No 4.5 or later version detected";
            }
        }

        /// <summary>
        /// Reads the auto-update marker file, takes the text before the first '~', parses it as a
        /// date and reformats it as yyyy-MM-dd. Split always returns at least one element, so
        /// fields[0] exists even without a '~'. A missing file or unparsable text returns the
        /// fallback string unchanged.
        /// </summary>
        private string GetLastCatalogUpdate()
        {
            string lastCatalog = "01-01-1900";

            try
            {
                String lastUpdateFilePath = Paths.SettingsPath + "LastAutoUpdateTime.ini";

                if (System.IO.File.Exists(lastUpdateFilePath))
                {
                    string lastCatalogLine = System.IO.File.ReadAllText(lastUpdateFilePath);
                    string lastCatalogStr = "01-01-1900";
                    string[] fields = lastCatalogLine.Split('~');
                    if (fields.Length >= 1)
                        lastCatalogStr = fields[0];

                    lastCatalog = DateTime.Parse(lastCatalogStr).ToString("yyyy-MM-dd");
                }
            }
            catch (Exception)
            { }

            return lastCatalog;
        }


        #region Event Handlers
        /// <summary>
        /// On Send, builds a writeback describing the request and either stages it or holds it as
        /// the pending shipment. On Receive, stages the held shipment writeback when the response
        /// counts as success. Everything is skipped when ReportingServiceEnabled is off.
        /// </summary>
        private void HandleSendReceive(TransactionEventArgs e)
        {
            if (!SettingsHelper.Settings.ReportingServiceEnabled) return;

            // The current sender is resolved on every event, so account, meter and home country
            // reflect the sender selected at that moment.
            ICurrentSender _CurrentSender = _Container.Resolve<ICurrentSender>();

            if (e.TransacationType == TransacationType.Send)
            {
                TransactionWritebackInformation wb = new TransactionWritebackInformation();
                Transaction transaction = new Transaction();
                try
                {
                    // Sends whose source mentions SERVER are not recorded; for shipments, the
                    // server's Receive decides whether the held writeback is staged.
                    if (e.TransacationSource.ToUpper().Contains("SERVER")) return;

                    wb.AccountNumber = _CurrentSender.CurrentSender.AccountNumber;
                    wb.MeterNumber = _CurrentSender.CurrentSender.WebServicesMeter.Meter;
                    wb.UniqueID = MachineUniqueID;

                    // Module-supplied reporting data takes precedence over parsing the raw
                    // transaction text; its count is used as given.
                    if (e.ReportingServiceData.IsEnabled)
                    {
                        // PELVAVIO data is skipped on Send because the PELVAVIO writeback is built on
                        // Receive.
                        if (!e.ReportingServiceData.ModuleName.Contains("PELVAVIO"))
                        {
                            wb.ModuleName = e.ReportingServiceData.ModuleName;
                            transaction.TransactionSource = "NONE";
                            // include in Rating and Shipping xml count
                            transaction.Count = e.ReportingServiceData.Count;
                        }
                    }
                    else if (e.Transacation.ToUpper().StartsWith("<?XML"))
                    {
                        // XML requests are classified by their root element name; for example a
                        // RateRequest root maps to module Rates.
                        transaction.TransactionSource = "WS";

                        XmlDocument reportingServiceTracking = new XmlDocument();
                        reportingServiceTracking.LoadXml(e.Transacation);

                        XmlElement root = reportingServiceTracking.DocumentElement;
                        // Don't handle version capture requests
                        if (root.Name == "VersionCaptureRequest") return;

                        // Unrecognised root elements return before anything is stored.
                        wb.ModuleName = GetModuleNameFromXML(root.Name);
                        if (wb.ModuleName.ToUpper() == "UNKNOWN") return;

                        // Only the first ServiceType element anywhere in the document is used,
                        // mapped through GetWSServiceType.
                        XmlNodeList serviceNodeList = reportingServiceTracking.GetElementsByTagName("ServiceType");

                        if (serviceNodeList.Count >= 1)
                        {
                            transaction.Service = GetWSServiceType(serviceNodeList[0].InnerText);
                        }
                        else if (wb.ModuleName == "Rates")
                        {
                            // Rate requests without a ServiceType element are recorded as a spot
                            // quote for VolumeRateRequest and as AllServices otherwise.
                            if (root.Name.ToUpper() == "VOLUMERATEREQUEST")
                                transaction.Service = "Freight Spot Quote";
                            else if (serviceNodeList.Count == 0) transaction.Service = "AllServices";

                        }

                        // For Pickups the first CarrierCode element overrides any service found
                        // above.
                        if (wb.ModuleName == "Pickups")
                        {
                            XmlNodeList carrierCodeNodeList = reportingServiceTracking.GetElementsByTagName("CarrierCode");
                            if (carrierCodeNodeList.Count >= 1)
                            {
                                transaction.Service = carrierCodeNodeList[0].InnerText;
                            }
                        }

                        // A zero count becomes 1, so each XML request counts once.
                        if (transaction.Count == 0) transaction.Count = 1;

                        // delete
                        if (root.Name.ToUpper() == "DELETESHIPMENTREQUEST")
                        {
                            // DeleteShipmentRequest counts deleted items from ShipmentItems. It is
                            // a shipment delete (by master tracking number) only when a
                            // DeletionControl element exists and its text lacks ONE; otherwise it
                            // is a package delete by tracking number.
                            string trackingNumber = "";
                            bool shipmentDelete = false;
                            XmlNodeList trackingNumberList = reportingServiceTracking.GetElementsByTagName("TrackingNumber");
                            if (trackingNumberList.Count > 0)
                            {
                                trackingNumber = trackingNumberList[0].InnerText;
                            }

                            XmlNodeList deleteControlList = reportingServiceTracking.GetElementsByTagName("DeletionControl");
                            if (deleteControlList.Count > 0)
                            {
                                shipmentDelete = deleteControlList[0].InnerText.Contains("ONE") ? false : true;
                            }

                            // Delete writebacks are subtracted from the stored row by
                            // WriteBackItem rather than added.
                            wb.Delete = true;

                            DeleteInformation delInfo = new DeleteInformation();
                            delInfo = GetDeletedShipmentsCount(trackingNumber, shipmentDelete);
                            wb.DeleteCount = delInfo.Count;
                            transaction.Service = delInfo.ServiceType;
                        }
                    }
                    else if (e.Transacation.ToUpper().StartsWith("<SOAP"))
                    {
                        // SOAP messages are always treated as Shipping, with the service taken
                        // from the first labelType element.
                        transaction.TransactionSource = "FIMS";
                        XmlDocument reportingServiceTracking = new XmlDocument();
                        reportingServiceTracking.LoadXml(e.Transacation);

                        wb.ModuleName = "Shipping";

                        XmlNodeList serviceNodeList = reportingServiceTracking.GetElementsByTagName("labelType");
                        if (serviceNodeList.Count >= 1)
                        {
                            transaction.Service = GetFIMSServiceType(serviceNodeList[0].InnerText);
                        }
                    }
                    else if (e.TransacationSource.Contains("FXRS"))
                    {
                        // affects record version
                        transaction.TransactionSource = "FSMS";

                        // transmit flags
                        string tf = GetField(e.Transacation, "541");
                        // Field 541 holds transmit flags. A Y in the ninth position returns early,
                        // and the exact value YNNNNNNNN also returns. An empty or missing field
                        // skips both checks.
                        if (tf != "")
                        {
                            // update only, not shipment
                            if (tf.Substring(8, 1).ToUpper() == "Y") return;

                            // O-Tracking
                            if (tf.ToUpper() == "YNNNNNNNN") return;
                        }

                        // Field 0 is the record type. For type 020, a non-empty field 1282 means
                        // Shipping, otherwise Rates. A shipping record with field 1234 set
                        // returns, so only the first body of a shipment is counted.
                        if (GetField(e.Transacation, "0") == "020")
                        {
                            // if we have a trackingNumber, then we'll say it's a shipment
                            string trackingNumber = GetField(e.Transacation, "1282");
                            if (trackingNumber == "") wb.ModuleName = "Rates"; else
                            {
                                wb.ModuleName = "Shipping";

                                // first body (shipment body) has shipper ID
                                string bodyID = GetField(e.Transacation, "1234");
                                if (bodyID != "") return; // ignore records that come after the shipment                        
                            }

                            // The service code comes from field 1274, falling back to field 2417.
                            // International means field 50 differs from the sender's country: code
                            // 01 gives PriorityOvernight at home and InternationalPriority
                            // otherwise.
                            string serviceCode = GetField(e.Transacation, "1274");
                            if (serviceCode == "") serviceCode = GetField(e.Transacation, "2417"); // Future Day
                            string country = GetField(e.Transacation, "50");
                            bool intl = (country == _CurrentSender.CurrentSender.Country) ? false : true;
                            transaction.Service = GetFSMSServiceType(serviceCode, intl);
                        }
                        else if (GetField(e.Transacation, "0") == "023")
                        {
                            // Type 023 records are always Shipping. A Y in flag position eight
                            // means a shipment delete looked up by field 1123; otherwise a Y in
                            // position seven means a package delete by field 29. Without flags the
                            // writeback carries no service.
                            wb.ModuleName = "Shipping";
                            if (tf != "")
                            {
                                if (tf.Substring(7, 1).ToUpper() == "Y")
                                {
                                    // Shipment Delete
                                    string trackingNumber = GetField(e.Transacation, "1123");
                                    wb.Delete = true;

                                    DeleteInformation m_info = new DeleteInformation();
                                    m_info = GetDeletedShipmentsCount(trackingNumber, true);
                                    wb.DeleteCount = m_info.Count;
                                    transaction.Service = m_info.ServiceType;
                                }
                                else if (tf.Substring(6, 1).ToUpper() == "Y")
                                {
                                    // Package Delete
                                    string trackingNumber = GetField(e.Transacation, "29");
                                    wb.Delete = true;

                                    DeleteInformation m_info = new DeleteInformation();
                                    m_info = GetDeletedShipmentsCount(trackingNumber, false);
                                    wb.DeleteCount = m_info.Count;
                                    transaction.Service = m_info.ServiceType;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Text matching none of the formats above is ignored.
                        return;
                    }

                    // Contains also matches PELVAVIO Shipping. With ProcessingType.None, wb keeps its
                    // default processing type.
                    bool shippingOrRating = wb.ModuleName.Contains("Shipping") || wb.ModuleName.Contains("Rates");
                    // For example, with LinkIntegrations on and no batch running, a Rates
                    // writeback gets Link, while a Tracking writeback gets None and keeps its
                    // default.
                    ProcessingType processing = GetProcessingType(shippingOrRating);
                    if (processing != ProcessingType.None) wb.ProcessingType = processing;

                    wb.Transaction = transaction;

                    // Shipping writebacks wait for a successful Receive before being staged; all
                    // other modules are staged immediately.
                    if (wb.ModuleName == "Shipping" || wb.ModuleName == "PELVAVIO Shipping")
                    {
                        _CurrentShipmentWriteback = wb;
                    }
                    else
                    {
                        AddWriteback(wb);   // save 
                    }
                }
                catch (Exception ex)
                {
                    // On any exception the writeback is dropped and only logged; the held shipment
                    // writeback is left unchanged.
                    if (_Logger != null)
                    {
                        if (_Logger.LoggingEnabled())
                        {
                            _Logger.Log("ReportingService.HandleSendReceive error:\n" +
                                ex.Message + "\n" + ex.InnerException?.Message, "PriraVik Reporting Service",
                                Priority.Highest, 0, TraceEventType.Error);
                        }
                    }
                }
            }
            else if (e.TransacationType == TransacationType.Receive)
            {
                // For PELVAVIO our module has no context of the unique result, so we get it from sender
                // because transactions come in pairs
                if (e.ReportingServiceData.IsEnabled)
                {
                    // PELVAVIO writebacks are built on Receive, not Send, because the module data only
                    // arrives with the response. For other enabled data, whatever
                    // _CurrentShipmentWriteback holds is queued once, and it is then reset.
                    if (e.ReportingServiceData.ModuleName == "PELVAVIO Shipping" || e.ReportingServiceData.ModuleName == "PELVAVIO Rating")
                    {
                        // The account comes from the current sender because BuildPELVAVIOWriteback
                        // does not set it.
                        _CurrentShipmentWriteback = BuildPELVAVIOWriteback(e.ReportingServiceData, e.TransacationSource);
                        _CurrentShipmentWriteback.AccountNumber = _CurrentSender.CurrentSender.AccountNumber;
                    }
                    // Whatever is held is staged when it has a module name, including a Shipping
                    // writeback left by an earlier Send; the slot is then reset either way.
                    if (!String.IsNullOrEmpty(_CurrentShipmentWriteback.ModuleName)) AddWriteback(_CurrentShipmentWriteback);
                    _CurrentShipmentWriteback = new TransactionWritebackInformation();
                }
                else if (_CurrentShipmentWriteback.ModuleName == "Shipping")
                {
                    // For a held Shipping writeback, a server-sourced response is staged only when
                    // field 3 is absent. An XML response is staged when its concatenated text
                    // starts with SUCCESS. A SOAP response is always staged; any other format is
                    // dropped by the reset below.
                    if (e.TransacationSource.ToUpper().Contains("SERVER"))
                    {
                        // Special Dangerous Goods Fix because DG plugin only calls ShipApi twice for Shipment and Label
                        if (GetField(e.Transacation, "3") == "")
                        {
                            AddWriteback(_CurrentShipmentWriteback);
                        }
                    }
                    else if (e.Transacation.ToUpper().StartsWith("<?XML"))
                    {
                        XmlDocument receive = new XmlDocument();
                        receive.LoadXml(e.Transacation);

                        if (receive.InnerText.StartsWith("SUCCESS"))
                        {
                            AddWriteback(_CurrentShipmentWriteback);
                        }
                    }
                    else if (e.Transacation.ToUpper().StartsWith("<SOAP"))
                    {
                        // No response triggers success
                        AddWriteback(_CurrentShipmentWriteback);
                    }
                    // Reset TransactionWritebackInformation
                    _CurrentShipmentWriteback = new TransactionWritebackInformation();
                }
            }
        }

        /// <summary>
        /// Copies module name and count from the data into the given writeback and returns that
        /// same instance; null data leaves it unchanged, and exceptions are swallowed.
        /// </summary>
        private TransactionWritebackInformation GetWritebackFromReportingServiceData(ReportingServiceData data, TransactionWritebackInformation twi)
        {
            try
            {
                if (data != null)
                {
                    twi.ModuleName = data.ModuleName;
                    twi.Transaction.Count = data.Count;
                }
            }
            catch (Exception)
            {
 
            }
            return twi;
        }

        /// <summary>
        /// Builds a complete writeback from module-supplied data. RalriNia and ReturnLabel are set
        /// by case-insensitive searches of data.Source and can both be true. A transactionSource of
        /// exactly Delete turns it into a delete of data.Count items.
        /// </summary>
        private TransactionWritebackInformation BuildPELVAVIOWriteback(ReportingServiceData data, string transactionSource)
        {
            TransactionWritebackInformation wb = new TransactionWritebackInformation();
            wb.UniqueID = MachineUniqueID;
            wb.ModuleName = data.ModuleName;
            wb.Transaction.TransactionSource = "PELVAVIO";
            wb.Transaction.Service = data.Service;

            wb.Transaction.Count = data.Count;

            wb.RalriNia = data.Source.ToUpper().Contains("RALRINIA") ? true : false;
            wb.ReturnLabel = data.Source.ToUpper().Contains("RETURN") ? true : false;

            // PELVAVIO writebacks always use the shipping/rating processing rules.
            bool shippingOrRating = true;
            // Always passes true, so Link and Batch can both apply regardless of the PELVAVIO
            // module name.
            ProcessingType processing = GetProcessingType(shippingOrRating);
            if (processing != ProcessingType.None) wb.ProcessingType = processing;

            if (transactionSource == "Delete")
            {
                wb.Delete = true;
                wb.DeleteCount = data.Count;
            }
            return wb;
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside a quoted SQL literal: a'b becomes a''b.
        /// Null is returned as null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Shipment deletes count ShipmentItems rows sharing the master tracking number that are
        /// not already Deleted; package deletes count rows with that exact tracking number in any
        /// status. Count is the row count and ServiceType comes from the first row. With no rows
        /// the default DeleteInformation is returned.
        /// </summary>
        private DeleteInformation GetDeletedShipmentsCount(string trackingNumber, bool shipmentDelete)
        {
            DeleteInformation di = new DeleteInformation();

            string selectStmt = "";
            if (shipmentDelete)
            {
                selectStmt = "SELECT ServiceType FROM ShipmentItems WHERE MasterTrackingNumber = '" + EscapeSqlValue(trackingNumber) + "' AND Status <> 'Deleted'";
            }
            else
            {
                selectStmt = "SELECT ServiceType FROM ShipmentItems WHERE TrackingNumber = '" + EscapeSqlValue(trackingNumber) + "'";
            }

            // Built by string concatenation, so EscapeSqlValue above is what keeps the tracking
            // number inside its quotes.
            DataTable results = _SQLProvider.GetRows(selectStmt);
            if(results != null && results.Rows.Count > 0)
            {
                di.Count = results.Rows.Count;
                DataRow row = results.Rows[0];
                di.ServiceType = row.Field<String>(0);
            }

            return di;
        }

        /// <summary>
        /// Matching is on the upper-cased code. Codes 01, 03, 06 and 70 depend on intl. One-digit
        /// codes 1, 3 and 6 are separate cases from 01, 03 and 06 because they are compared as
        /// strings. Anything unlisted gives NONE.
        /// </summary>
        private string GetFSMSServiceType(String code, bool intl)
        {
            string sCode = code.ToUpper();
            switch (sCode)
            {
                case "2A":
                    return "InternationalPriorityExpress";
                case "2P":
                    return "InternationalPriority";
                case "EC":
                    return "PriraVikInternationalConnectPlus";
                case "01":
                    if (intl) return "InternationalPriority"; else return "PriorityOvernight";
                case "03":
                    if (intl) return "InternationalEconomy"; else return "TwoDay";
                case "05":
                    return "StandardOvernight";
                case "06":
                    if (intl) return "InternationalFirst"; else return "FirstOvernight";
                case "07":
                    return "SmartPostReturns";
                case "17":
                    return "InternationalEconomyDirectDistribution";
                case "18":
                    return "InternationalPriorityDirectDistribution";
                case "20":
                    return "ExpressSaver";
                case "22":
                    return "NextDayEarlyMorning";
                case "23":
                    return "NextDayMidMorning";
                case "24":
                    return "NextDayAfternoon";
                case "25":
                    return "NextDayEndOfDay";
                case "26":
                    return "DistanceDeferred";
                case "32":
                    return "PriraVikNextDayFreight";
                case "39":
                    return "FirstOvernightFreight";
                case "49":
                    return "TwoDayAM";
                case "57":
                    return "InternationalEuropeFirst";
                case "70":
                    if (intl) return "InternationalPriorityFreight"; else return "OneDayFreight";
                case "80":
                    return "TwoDayFreight";
                case "82":
                    return "InternationalDirectDistributionSurfaceSolutions";
                case "83":
                    return "ThreeDayFreight";
                case "84":
                    return "InternationalPriorityDirectDistributionFreight";
                case "86":
                    return "InternationalEconomyFreight";
                case "90":
                    return "HomeDelivery";
                case "92":
                    return "Ground";
                case "111":
                    return "PriraVikFreight";
                case "112":
                    return "PriraVikFreightPriority";
                case "113":
                    return "PriraVikFreightEconomy";
                case "121":
                    return "InternationalGroundDistribution";
                case "1":
                    return "SmartPostParcelSelect";
                case "6":
                    return "SmartPostParcelPost";
                case "3":
                    return "SmartPostBoundPrintedMatter";
                default:
                    return "NONE";
            }
        }

        /// <summary>
        /// Records look like "id,"value"; the anchor is the quote, field id, comma and opening
        /// quote, and the value runs to the next quote. For example, in text holding "50,"XY" the
        /// call GetField(text, "50") returns XY. Field 0 is anchored without the leading quote.
        /// Only the first occurrence is used, and a missing field gives "".
        /// </summary>
        public string GetField(string strTrans, string strField)
        {
            try
            {
                string sAnchor;
                if (strField == "0")
                {
                    sAnchor = strField + ",\"";
                }
                else
                {
                    sAnchor = "\"" + strField + ",\"";
                }

                int iIndex = strTrans.IndexOf(sAnchor);
                if (iIndex == -1)
                {
                    return "";
                }
                iIndex += sAnchor.Length;

                int iEndIndex = strTrans.IndexOf("\"", iIndex);
                int iSubStrLength = iEndIndex - iIndex;
                // If no closing quote follows, the length is negative and Substring throws; the
                // catch below then logs and returns "".
                return strTrans.Substring(iIndex, iSubStrLength);
            }
            catch (Exception ex)
            {
                if (_Logger != null)
                {
                    if (_Logger.LoggingEnabled())
                    {
                        _Logger.Log("ReportingService.GetField error:\n" +
                            ex.Message + "\n" + ex.InnerException?.Message, "PriraVik Reporting Service",
                            Priority.Highest, 0, TraceEventType.Error);
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the labelType code; unlisted codes give NONE.
        /// </summary>
        private string GetFIMSServiceType(string code)
        {
            switch (code)
            {
                case "21":
                case "22":
                    return "InternationalMailServicePremium";
                case "31":
                    return "InternationalMailServiceStandard";
                case "41":
                case "42":
                case "51":
                    return "InternationalMailServiceMailView";
                default:
                    return "NONE";
            }
        }

        /// <summary>
        /// Exact, case-sensitive match on the ServiceType text from web service XML; unlisted
        /// values give NONE, which is stored as the service name.
        /// </summary>
        private string GetWSServiceType(string code)
        {
            switch (code)
            {
                case "PRIORITY_OVERNIGHT":
                    return "PriorityOvernight";
                case "PRIRAVIK_PRIORITY_OVERNIGHT_EXTRA_HOURS":
                    return "PriorityOvernightExtraHours";
                case "STANDARD_OVERNIGHT":
                    return "StandardOvernight";
                case "PRIRAVIK_STANDARD_OVERNIGHT_EXTRA_HOURS":
                    return "StandardOvernightExtraHours";
                case "EUROPE_FIRST_INTERNATIONAL_PRIORITY":
                    return "InternationalEuropeFirst";
                case "FIRST_OVERNIGHT":
                    return "FirstOvernight";
                case "INTERNATIONAL_DISTRIBUTION_FREIGHT":
                    return "InternationalPriorityDirectDistributionFreight";
                case "INTERNATIONAL_PRIORITY":
                    return "InternationalPriority";
                case "INTERNATIONAL_PRIORITY_FREIGHT":
                    return "InternationalPriorityFreight";
                case "INTERNATIONAL_PRIORITY_DISTRIBUTION":
                    return "InternationalPriorityDirectDistribution";
                case "INTERNATIONAL_FIRST":
                    return "InternationalFirst";
                case "INTERNATIONAL_GROUND":
                    return "InternationalGround";
                case "PRIRAVIK_FIRST_OVERNIGHT_EXTRA_HOURS":
                    return "FirstOvernightExtraHours";
                case "GROUND_HOME_DELIVERY":
                    return "HomeDelivery";
                case "INTERNATIONAL_ECONOMY":
                    return "InternationalEconomy";
                case "INTERNATIONAL_ECONOMY_DISTRIBUTION":
                    return "InternationalEconomyDirectDistribution";
                case "PRIRAVIK_INTERNATIONAL_CONNECT_PLUS":
                    return "PriraVikInternationalConnectPlus";
                case "PRIRAVIK_INTERNATIONAL_PRIORITY_PLUS":
                    return "PriraVikInternationalPriorityPlus";
                case "PRIRAVIK_CUSTOM_CRITICAL_CHARTER_AIR":
                    return "PriraVikCustomCriticalCharterAir";
                case "PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE":
                    return "PriraVikCustomCriticalAirExpedite";
                case "PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE_EXCLUSIVE_USE":
                    return "PriraVikCustomCriticalAirExpediteExclusiveUse";
                case "PRIRAVIK_CUSTOM_CRITICAL_AIR_EXPEDITE_NETWORK":
                    return "PriraVikCustomCriticalAirExpediteNetwork";
                case "PRIRAVIK_CUSTOM_CRITICAL_POINT_TO_POINT":
                    return "PriraVikCustomCriticalPointToPoint";
                case "PRIRAVIK_CUSTOM_CRITICAL_SURFACE_EXPEDITE":
                    return "PriraVikCustomCriticalSurfaceExpedite";
                case "PRIRAVIK_CUSTOM_CRITICAL_SURFACE_EXPEDITE_EXCLUSIVE_USE":
                    return "PriraVikCustomCriticalSurfaceExpediteExclusiveUse";
                case "PRIRAVIK_CUSTOM_CRITICAL_TEMP_ASSURE_AIR":
                    return "PriraVikCustomCriticalTempAssureAir";
                case "PRIRAVIK_CUSTOM_CRITICAL_TEMP_ASSURE_VALIDATED_AIR":
                    return "PriraVikCustomCriticalTempAssureAssureValidatedAir";
                case "PRIRAVIK_CUSTOM_CRITICAL_WHITE_GLOVE_SERVICES":
                    return "PriraVikCustomCriticalWhiteGloveServices";
                case "PRIRAVIK_CARGO_INTERNATIONAL_PREMIUM":
                    return "PriraVikCargoInternationalPremium";
                case "PRIRAVIK_CARGO_MAIL":
                    return "PriraVikCargoMail";
                case "PRIRAVIK_CARGO_REGISTERED_MAIL":
                    return "PriraVikCargoRegisteredMail";
                case "PRIRAVIK_CARGO_SURFACE_MAIL":
                    return "PriraVikCargoSurfaceMail";
                case "PRIRAVIK_FIRST_FREIGHT":
                    return "FirstOvernightFreight";
                case "PRIRAVIK_1_DAY_FREIGHT":
                    return "OneDayFreight";
                case "PRIRAVIK_2_DAY":
                    return "TwoDay";
                case "PRIRAVIK_2_DAY_AM":
                    return "TwoDayAM";
                case "PRIRAVIK_2_DAY_FREIGHT":
                    return "TwoDayFreight";
                case "PRIRAVIK_3_DAY_FREIGHT":
                    return "ThreeDayFreight";
                case "PRIRAVIK_EXPRESS_SAVER":
                    return "ExpressSaver";
                case "PRIRAVIK_FREIGHT_ECONOMY":
                    return "PriraVikFreightEconomy";
                case "PRIRAVIK_FREIGHT_PRIORITY":
                    return "PriraVikFreightPriority";
                case "PRIRAVIK_GROUND":
                    return "Ground";
                case "PRIRAVIK_INTERNATIONAL_PRIORITY":
                    return "InternationalPriority";
                case "PRIRAVIK_INTERNATIONAL_PRIORITY_EXPRESS":
                    return "InternationalPriorityExpress";
                case "PRIRAVIK_REGIONAL_ECONOMY":
                    return "PriraVikRegionalEconomy";
                case "PRIRAVIK_REGIONAL_ECONOMY_FREIGHT":
                    return "PriraVikRegionalEconomyFreight";
                case "INTERNATIONAL_ECONOMY_FREIGHT":
                    return "InternationalEconomyFreight";
                case "TRANSBORDER_DISTRIBUTION_CONSOLIDATION":
                    return "TransborderDistributionConsolidation";
                case "SAME_DAY":
                    return "SameDay";
                case "SAME_DAY_CITY":
                    return "SameDayCity";
                case "SAME_DAY_METRO_AFTERNOON":
                    return "SameDayMetroAfternoon";
                case "SAME_DAY_METRO_MORNING":
                    return "SameDayMetroMorning";
                case "SAME_DAY_METRO_RUSH":
                    return "SameDayMetroRush";
                case "SMART_POST":
                    return "SmartPostParcelSelect";
                default:
                    return "NONE";
            }
        }

        /// <summary>
        /// The root element name is upper-cased before matching. Unknown roots return Unknown,
        /// which HandleSendReceive compares case-insensitively to discard the request.
        /// </summary>
        private string GetModuleNameFromXML(string requestType)
        {
            switch (requestType.ToUpper())
            {
                case "TRACKREQUEST":
                    return "Tracking";
                case "PROCESSSHIPMENTREQUEST":
                case "PROCESSTAGREQUEST":
                case "DELETESHIPMENTREQUEST":
                case "DELETETAGREQUEST":
                case "CREATEPENDINGSHIPMENTREQUEST":
                case "CANCELPENDINGSHIPMENTREQUEST":
                    return "Shipping";
                case "RATEREQUEST":
                case "VOLUMERATEREQUEST":
                    return "Rates";
                case "ADDRESSVALIDATIONREQUEST":
                    return "Address Checker";
                case "CREATEPICKUPREQUEST":
                case "CANCELPICKUPREQUEST":
                    return "Pickups";
                case "SEARCHLOCATIONSREQUEST":
                    return "Find Locations";
                default:
                    return "Unknown";
            }
        }

        #endregion

        # region Accessors

        /// <summary>
        /// Set from settings in SystemStarted and stamped into every writeback built afterwards.
        /// </summary>
        public string MachineUniqueID
        {
            get
            {
                return _MachineUniqueID;
            }
            set
            {
                _MachineUniqueID = value;
            }
        }

        #endregion


        /// <summary>
        /// Disposes any earlier timer first so a repeated startup event does not leave two timers
        /// firing. The interval is 5000 ms, and Elapsed runs on a thread-pool thread.
        /// </summary>
        private void StartTimer()
        {
            if (_timer != null)
            {
                _timer.Enabled = false;
                _timer.Dispose();
            }
            _timer = new System.Timers.Timer(1000 * 5);
            _timer.Elapsed += _timer_Elapsed;
            _timer.Enabled = true;
        }

        /// <summary>
        /// Startup order matters: accounts and modules must exist before BuildDailyPayload runs,
        /// and the timer starts the save/transmit cycle. LoadAccounts only starts a background
        /// load, so Accounts may still be empty when the timer first fires. _StartupComplete is set
        /// even when reporting is disabled, but then no timer exists to act on it.
        /// </summary>
        private void SystemStarted(string payload)
        {
            if (SettingsHelper.Settings.ReportingServiceEnabled)
            {
                LoadAccounts();
                LoadInstalledModules();
                MachineUniqueID = SettingsHelper.Settings.UniqueID;
                PriraVikUser = IsPriraVikUser();
                StartTimer();
                GetLinkIntegrations();
            }

            _StartupComplete = true;
        }

        public bool PriraVikUser
        {
            get
            {
                return _PriraVikUser;
            }
            set
            {
                _PriraVikUser = value;
            }
        }

        /// <summary>
        /// True when the machine's DNS domain name contains priravik, compared in lower case.
        /// </summary>
        private bool IsPriraVikUser()
        {
            string domain =  IPGlobalProperties.GetIPGlobalProperties().DomainName;
            return domain.ToLower().Contains("priravik");
        }

        public DateTime LastDataSaveTime
        {
            get { return _LastDataSaveTime; }
            set { _LastDataSaveTime = value; }
        }

        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Part 1 - Transmits
            TimeSpan t = SettingsHelper.Settings.TransmitTime;
            // The transmit window is TransmitTime through five seconds later, inclusive, matching
            // the timer interval. With TransmitTime 02:00:00, a tick at 02:00:03 transmits and
            // ticks at 01:59:58 or 02:00:08 do not.
            TimeSpan t1 = SettingsHelper.Settings.TransmitTime.Add(new TimeSpan(0, 0, 5));
            TimeSpan t2 = e.SignalTime.TimeOfDay;
            if (t2 >= t && t2 <= t1)
            {
                // Inside the window, staged items are flushed before posting so they reach the
                // database first.
                SaveAndWritebackTransaction(e.SignalTime);
                Task<bool> result = PostDailyActivities();
                // Blocks this timer thread until the post completes.
                bool success = result.GetAwaiter().GetResult();
            }
            else
            {
                // We do it this way so we don't smash the database at midnight
                // and to avoid probelms with timing and missing updates
                if (e.SignalTime >= LastDataSaveTime.AddSeconds(SettingsHelper.Settings.SaveInterval))
                {
                    // Outside the window, a flush happens once SaveInterval seconds have passed
                    // since the last one: with SaveInterval 60 and a save at T, the first tick at
                    // or after T+60 saves.
                    SaveAndWritebackTransaction(e.SignalTime);
                }
            }

            // Part 2 - Check Last Transmit  One time per run
            if (_StartupComplete)
            {
                // Cleared before the check so later ticks skip it even if the check throws or
                // takes long.
                _StartupComplete = false;
                CheckLastTransmitDate();
            }
        }

        /// <summary>
        /// Records the flush time, moves every staged writeback into the concurrent queue under the
        /// lock and clears the list, then drains the queue on a new BackgroundWorker. Three staged
        /// items become three queued items and an empty list. Workers started by earlier ticks may
        /// drain the same queue; TryDequeue gives each item to one worker only.
        /// </summary>
        private void SaveAndWritebackTransaction(DateTime d)
        {
            LastDataSaveTime = d;

            lock (_WritebacksLock)
            {
                QueueItemsWriteback(_WritebacksToQueque);
                _WritebacksToQueque.Clear();
            }
            // write data to tables on a separate thread
            System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                WriteBackQueue();
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Counts today's Shipped ShipmentItems rows for the service whose User column equals this
        /// machine's name. The ShipDate literal is DateTime.Today in its default string form.
        /// </summary>
        private int GetFIMSShipmentCount(string serviceType)
        {
            int count = 0;
            string machineName = System.Environment.MachineName;
            DateTime shipDate = DateTime.Today;
            string selectStmt = "SELECT ServiceType FROM ShipmentItems WHERE ServiceType = '" + EscapeSqlValue(serviceType) + "'";
            selectStmt += " AND [User] = '" + EscapeSqlValue(machineName) + "' AND ShipDate = '" + shipDate + "'";
            selectStmt += " AND Status = 'Shipped'";
            DataTable results = _SQLProvider.GetRows(selectStmt);
            count = results.Rows.Count;
            return count;
        }

        /// <summary>
        /// Returns the install date of the last installed module with that name, or "", and marks
        /// each matching module as having had activity.
        /// </summary>
        private string GetInstallDate(string moduleName)
        {
            string installDate = "";
            foreach (ToolBoxModule module in InstalledModules)
            {
                if (module.Name == moduleName)
                {
                    installDate = module.InstallDate;
                    module.HadActivity = true;
                }
            }
            return installDate;
        }

        /// <summary>
        /// Returns the version of the last installed module with that name, or "", and marks each
        /// matching module as having had activity.
        /// </summary>
        private string GetModuleVersion(string moduleName)
        {
            string versionNum = "";
            foreach (ToolBoxModule module in InstalledModules)
            {
                if (module.Name == moduleName)
                {
                    versionNum = module.VersionNumber;
                    module.HadActivity = true;
                }
            }
            return versionNum;
        }

        /// <summary>
        /// Accepts no files; it returns false for any input.
        /// </summary>
        public bool ReceiveFile(String fileSpec, PriraVik.Reporting.Service.BusinessObjects.Levels level)
        {
            return false;
        }

        #region Queue Writeback
        /// <summary>
        /// Called from event handler threads; the lock keeps adds from interleaving with the
        /// timer's copy-and-clear.
        /// </summary>
        private void AddWriteback(TransactionWritebackInformation item)
        {
            lock (_WritebacksLock)
            {
                _WritebacksToQueque.Add(item);
            }
        }

        /// <summary>
        /// Caller holds _WritebacksLock; items are only copied into the queue, and the list is
        /// cleared by the caller.
        /// </summary>
        private void QueueItemsWriteback(List<TransactionWritebackInformation> items)
        {
            foreach (TransactionWritebackInformation item in items)
            {
                _WriteBackItems.Enqueue(item);
            }
        }

        /// <summary>
        /// Keeps dequeuing until the queue is empty. Count is checked again because another worker
        /// may take the last item in between. Any exception for one item is swallowed so the rest
        /// still drain.
        /// </summary>
        private void WriteBackQueue()
        {
            while (_WriteBackItems.Count > 0)
            {
                try
                {
                    if (_WriteBackItems.Count > 0)
                    {
                        object wrappedItem = null;
                        if (_WriteBackItems.TryDequeue(out wrappedItem))
                        {
                            if (wrappedItem != null) WriteBackItem((TransactionWritebackInformation)wrappedItem);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Merges one writeback into the stored row that the provider returns for it, or inserts a
        /// new row. A zero transaction count is raised to 1 before merging.
        /// </summary>
        private void WriteBackItem(TransactionWritebackInformation item)
        {
            try
            {
                IReportingServiceProvider _database = _Container.Resolve<IReportingServiceProvider>();
                if (_database == null)
                {
                    String message = "Reporting Service Provider Missing";
                    _Logger.Log(message, "Error", Priority.High, 0, TraceEventType.Error);
                }

                ReportingServiceUpload rows = _database.Get(item);
                if (item.Transaction.Count == 0) item.Transaction.Count = 1;

                // A delete subtracts DeleteCount and floors at zero: stored 5 minus 3 gives 2, and
                // stored 5 minus 7 gives 0. A non-delete adds: stored 5 plus 2 gives 7. When no
                // stored row has a count, the writeback is inserted as a new row, deletes
                // included.
                if (rows.Count > 0)
                {
                    // data is decrypted when read
                    if (item.Delete)
                        if (item.DeleteCount > rows.Count) rows.Count = 0;
                        else rows.Count -= item.DeleteCount;
                    else
                        rows.Count += item.Transaction.Count;

                    _database.Update(rows); // Updates write to Database
                }
                else
                {
                    _database.Insert(item); // Inserts write to Database               
                }
            }
            catch (Exception ex)
            {
                if (_Logger != null)
                {
                    if (_Logger.LoggingEnabled())
                    {
                        _Logger.Log("ReportingService.WriteBackItem error:\n" +
                            ex.Message + "\n" + ex.InnerException?.Message, "PriraVik Reporting Service",
                            Priority.Highest, 0, TraceEventType.Error);
                    }
                }
            }
        }

        #endregion

        public List<Account> Accounts
        {
            get
            {
                return _Accounts;
            }

            set
            {
                _Accounts = value;
            }
        }

        public List<ToolBoxModule> InstalledModules
        {
            get
            {
                return _InstalledModules;
            }

            set
            {
                _InstalledModules = value;
            }
        }

        /// <summary>
        /// Works out the user id and group ids from the authenticated user; with no authenticated
        /// user the id stays null, the group list stays empty and global is true. Senders and web
        /// service credentials are fetched on a BackgroundWorker and merged into Accounts when it
        /// completes, so this method returns before any account is added.
        /// </summary>
        private void LoadAccounts()
        {
            if (Accounts == null) Accounts = new List<Account>();

            try
            {

                IUser _User = _Container.Resolve<IUser>();
                int? UserId = null;
                bool global = true;
                List<int> groups = new List<int>();
                if (_User != null)
                {
                    if (_User.IsAuthenticated)
                    {
                        UserId = _User.UserId;
                        foreach (Group group in _User.Groups)
                            if (group.GroupId.HasValue) groups.Add(group.GroupId.Value);
                    }
                }

                List<Sender> addresses = new List<Sender>();
                List<WebServicesUserCredentials> ws = new List<WebServicesUserCredentials>();
                List<FSMSServer> fsms = new List<FSMSServer>();

                //New Backgroundworker and returns Account Addresses
                BackgroundWorker AccountWork = new BackgroundWorker();
                AccountWork.WorkerReportsProgress = true;
                AccountWork.WorkerSupportsCancellation = false;
                AccountWork.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    ISenderProvider _senderProvider = _Container.Resolve<ISenderProvider>();
                    IWebServiceAccountProvider _wsProvider = _Container.Resolve<IWebServiceAccountProvider>();

                    if (_senderProvider != null)
                    {
                        addresses = _senderProvider.Get(UserId, groups, global);
                    }
                    if (_wsProvider != null)
                    {
                        ws = _wsProvider.Get(UserId, groups, global);
                    }
                };

                AccountWork.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    // With no senders only an error is logged and Accounts keeps whatever it
                    // already held.
                    if (addresses.Count == 0)
                    {
                        String message = "No Senders are configured.";
                        _Logger.Log(message, "Error", Priority.High, 0, TraceEventType.Error);
                    }
                    else
                    {
                        Account act = new Account();
                        foreach (Sender item in addresses)
                        {
                            act.Number = item.AccountNumber;
                            act.Name = item.Name;

                            if (item.WebServicesMeter != null && item.WebServicesMeter.Meter != null)
                            {
                                // The meter is taken from the first credential whose Account
                                // equals the sender's account number, and only for senders that
                                // have a web services meter.
                                act.WebServicesMeterNumber = ws.FirstOrDefault(k => k.Account == item.AccountNumber).Meter;
                            }

                            // An account number already present is not added again, so duplicate
                            // senders and repeated loads collapse to one entry.
                            if (Accounts.Where(k => k.Number == item.AccountNumber).ToList().Count == 0)
                                Accounts.Add(act);
                            // A fresh Account is created after each sender so the instance already
                            // added to Accounts is not overwritten.
                            act = new Account();
                        }
                    }
                };
                AccountWork.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                if (_Logger != null)
                {
                    if (_Logger.LoggingEnabled())
                    {
                        _Logger.Log("ReportingService.LoadAccounts error:\n" +
                            ex.Message + "\n" + ex.InnerException?.Message, "PriraVik Reporting Service",
                            Priority.Highest, 0, TraceEventType.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Reads InstalledPackage entries from ModuleCatalog.XML and copies known module names into
        /// fixed slots; unknown names are ignored and a later duplicate overwrites an earlier one.
        /// Versions are joined as Major.Minor.Build.Revision, such as 5.2.0.14. Entries are
        /// appended to InstalledModules, never replacing existing ones.
        /// </summary>
        private void LoadInstalledModules()
        {
            try
            {
                if (InstalledModules == null) InstalledModules = new List<ToolBoxModule>();

                // Get our Assemblies
                XmlDocument configDoc = new XmlDocument();
                configDoc.Load(PriraVik.Client.Infrastructure.Paths.SettingsPath + "ModuleCatalog.XML");

                XmlNodeList packages = configDoc.DocumentElement.SelectNodes("/ModuleCatalog/InstalledPackages/InstalledPackage");

                ToolBoxModule Address = new ToolBoxModule();
                ToolBoxModule FindLocations = new ToolBoxModule();
                ToolBoxModule Pickups = new ToolBoxModule();
                ToolBoxModule Rates = new ToolBoxModule();
                ToolBoxModule Shipping = new ToolBoxModule();
                ToolBoxModule Tracking = new ToolBoxModule();
                ToolBoxModule PELVAVIOShipping = new ToolBoxModule();
                ToolBoxModule Designer = new ToolBoxModule();
                ToolBoxModule HealthCheck = new ToolBoxModule();
                ToolBoxModule LargeBatch = new ToolBoxModule();
                ToolBoxModule Batch = new ToolBoxModule();
                ToolBoxModule ServiceConfig = new ToolBoxModule();
                ToolBoxModule ReturnsTech = new ToolBoxModule();
                ToolBoxModule ListManagerUpload = new ToolBoxModule();

                foreach (XmlNode packageDocNode in packages)
                {
                    ToolBoxModule module = new ToolBoxModule();
                    module.Name = packageDocNode.SelectSingleNode("Name").InnerText;
                    module.InstallDate = packageDocNode.SelectSingleNode("InstallDate").InnerText;
                    string versionNum = packageDocNode.SelectSingleNode("Version/Major").InnerText;
                    versionNum += "." + packageDocNode.SelectSingleNode("Version/Minor").InnerText;
                    versionNum += "." + packageDocNode.SelectSingleNode("Version/Build").InnerText;
                    versionNum += "." + packageDocNode.SelectSingleNode("Version/Revision").InnerText;
                    module.VersionNumber = versionNum;

                    // Get our modules
                    switch (module.Name)
                    {
                        case "Shipping":
                            Shipping.Name = module.Name;
                            Shipping.InstallDate = module.InstallDate;
                            Shipping.VersionNumber = module.VersionNumber;
                            break;
                        case "Address Checker":
                            Address.Name = module.Name;
                            Address.InstallDate = module.InstallDate;
                            Address.VersionNumber = module.VersionNumber;
                            break;
                        case "Find Locations":
                            FindLocations.Name = module.Name;
                            FindLocations.InstallDate = module.InstallDate;
                            FindLocations.VersionNumber = module.VersionNumber;
                            break;
                        case "Pickups":
                            Pickups.Name = module.Name;
                            Pickups.InstallDate = module.InstallDate;
                            Pickups.VersionNumber = module.VersionNumber;
                            break;
                        case "Rates":
                            Rates.Name = module.Name;
                            Rates.InstallDate = module.InstallDate;
                            Rates.VersionNumber = module.VersionNumber;
                            break;
                        case "Tracking":
                            Tracking.Name = module.Name;
                            Tracking.InstallDate = module.InstallDate;
                            Tracking.VersionNumber = module.VersionNumber;
                            break;
                        case "PELVAVIO Shipping":
                            PELVAVIOShipping.Name = module.Name;
                            PELVAVIOShipping.InstallDate = module.InstallDate;
                            PELVAVIOShipping.VersionNumber = module.VersionNumber;
                            break;
                        case "Pick Ticket Designer":
                            Designer.Name = module.Name;
                            Designer.InstallDate = module.InstallDate;
                            Designer.VersionNumber = module.VersionNumber;
                            break;
                        case "Rate Health Check":
                            HealthCheck.Name = module.Name;
                            HealthCheck.InstallDate = module.InstallDate;
                            HealthCheck.VersionNumber = module.VersionNumber;
                            break;
                        case "Large Batch":
                            LargeBatch.Name = module.Name;
                            LargeBatch.InstallDate = module.InstallDate;
                            // Large Batch also yields a List Manager Upload module with the same
                            // install date and version.
                            LargeBatch.VersionNumber = module.VersionNumber;
                            // Add the ListManagerUpload
                            ListManagerUpload.Name = "List Manager Upload";
                            ListManagerUpload.InstallDate = module.InstallDate;
                            ListManagerUpload.VersionNumber = module.VersionNumber;
                            break;
                        case "Batch Address Checker":
                            Batch.Name = module.Name;
                            Batch.InstallDate = module.InstallDate;
                            Batch.VersionNumber = module.VersionNumber;
                            break;
                        case "Service Configuration":
                            ServiceConfig.Name = module.Name;
                            ServiceConfig.InstallDate = module.InstallDate;
                            ServiceConfig.VersionNumber = module.VersionNumber;
                            break;
                        case "Returns Tech Upload":
                            ReturnsTech.Name = module.Name;
                            ReturnsTech.InstallDate = module.InstallDate;
                            ReturnsTech.VersionNumber = module.VersionNumber;
                            break;
                    }

                }

                // Slots are added in this fixed order, which becomes the module order in the daily
                // payload; a slot whose Name is empty is left out.
                if (Address.Name != "") InstalledModules.Add(Address);
                if (FindLocations.Name != "") InstalledModules.Add(FindLocations);
                if (Pickups.Name != "") InstalledModules.Add(Pickups);
                if (Rates.Name != "") InstalledModules.Add(Rates);
                if (Shipping.Name != "") InstalledModules.Add(Shipping);
                if (Tracking.Name != "") InstalledModules.Add(Tracking);
                if (PELVAVIOShipping.Name != "") InstalledModules.Add(PELVAVIOShipping);
                if (Designer.Name != "") InstalledModules.Add(Designer);
                if (Batch.Name != "") InstalledModules.Add(Batch);
                if (ServiceConfig.Name != "") InstalledModules.Add(ServiceConfig);
                if (HealthCheck.Name != "") InstalledModules.Add(HealthCheck);
                if (LargeBatch.Name != "") InstalledModules.Add(LargeBatch);
                if (ReturnsTech.Name != "") InstalledModules.Add(ReturnsTech);
                if (ListManagerUpload.Name != "") InstalledModules.Add(ListManagerUpload);

                //Get Shell Module
                configDoc = new XmlDocument();
                // The shell version comes from ActiveVersion in ShellCatalog.XML and is always
                // appended last; BuildDailyPayload reads it as the device's ShellVersion.
                configDoc.Load(PriraVik.Client.Infrastructure.Paths.SettingsPath + "ShellCatalog.XML");
                ToolBoxModule Shell = new ToolBoxModule();
                XmlNode shellXml = configDoc.SelectSingleNode("ShellCatalog/ActiveVersion");
                Shell.Name = "Shell";
                string shellVersionNum = shellXml.SelectSingleNode("Major").InnerText;
                shellVersionNum += "." + shellXml.SelectSingleNode("Minor").InnerText;
                shellVersionNum += "." + shellXml.SelectSingleNode("Build").InnerText;
                shellVersionNum += "." + shellXml.SelectSingleNode("Revision").InnerText;
                Shell.VersionNumber = shellVersionNum;
                InstalledModules.Add(Shell);
            }
            catch (Exception ex)
            {
                if (_Logger != null)
                {
                    if (_Logger.LoggingEnabled())
                    {
                        _Logger.Log("ReportingService.LoadInstalledModules error:\n" +
                            ex.Message + "\n" + ex.InnerException?.Message, "PriraVik Reporting Service",
                            Priority.Highest, 0, TraceEventType.Error);
                    }
                }
            }

        }

        /// <summary>
        /// SaveSettingsEvent handler: replaces the shared settings with the published object and
        /// persists them.
        /// </summary>
        private void SaveToSettings(Settings payload)
        {
            PriraVik.Reporting.Service.BusinessObjects.SettingsHelper.Settings = payload;
            PriraVik.Reporting.Service.BusinessObjects.SettingsHelper.SaveSettings(_Logger);
        }

        /// <summary>
        /// Reloads settings from storage first, so the Level, transmit values and UniqueID reflect
        /// what was last saved. Returns false when there is no payload or the post fails; on
        /// success every stored row is deleted and today's date is saved as LastTransmitDate.
        /// </summary>
        public async Task<bool> PostDailyActivities()
        {
            PriraVik.Reporting.Service.BusinessObjects.SettingsHelper.LoadSettings(_Logger);
            bool success = false;

            // Get server URL / env / auth options from settings
            ServiceSettings serviceSettings = new ServiceSettings(PriraVik.Reporting.Service.BusinessObjects.SettingsHelper.Settings.Level);

            // Create a reference to an auth service
            OktaTokenService tokenSvc = new OktaTokenService(serviceSettings, _Logger);

            // Create a reference to the communications service
            CloudCommunicationService commSvc = new CloudCommunicationService(tokenSvc, _EventAggregator, _Container, _Logger);

            // Built after the services are created, so the token and communication services are
            // constructed even when the payload turns out to be null.
            Device devicePayload = BuildDailyPayload();

            if (devicePayload != null)
            {
                try
                {
                    // Post the payload 
                    success = await commSvc.PostDevice(devicePayload, serviceSettings.HostURI);
                }
                catch (Exception ex)
                {
                    // A failed post leaves the stored rows in place, so they are included in the
                    // next upload.
                    _Logger.Log("Error Posting JSON: " + ex.Message, "Error", Priority.High, 0, TraceEventType.Error);
                }

                if (success)
                {
                    // Deletes all rows in the provider, including any written after the payload
                    // was built.
                    DeleteRecordsFromDB();
                    WriteLastUploadDateToSettings(System.DateTime.Now.Date);
                }
            }

            return success;
        }

        /// <summary>
        /// Errors are logged rather than thrown, so PostDailyActivities still reports success and
        /// still records the upload date.
        /// </summary>
        private void DeleteRecordsFromDB()
        {
            try
            {
                _database.Delete(); // Deletes all records
            }
            catch (Exception ex)
            {
                _Logger.Log("Error Deleting records from DB: " + ex.Message, "Error", Priority.High, 0, TraceEventType.Error);
            }

        }

        /// <summary>
        /// Stores only the date part supplied by the caller and persists the settings right away.
        /// </summary>
        private void WriteLastUploadDateToSettings(DateTime date)
        {
            PriraVik.Reporting.Service.BusinessObjects.SettingsHelper.Settings.LastTransmitDate = date;
            PriraVik.Reporting.Service.BusinessObjects.SettingsHelper.SaveSettings(_Logger);
        }


        #region Cleanup

        /// <summary>
        /// Unsubscribes the same five handlers the constructor subscribed, then drops the queues,
        /// the held writeback and the account and module lists.
        /// </summary>
        public void Dispose()
        {
            _EventAggregator.GetEvent<TransacationSentReceivedEvent>().Unsubscribe(HandleSendReceive);
            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Unsubscribe(SystemStarted);
            _EventAggregator.GetEvent<SaveSettingsEvent>().Unsubscribe(SaveToSettings);
            _EventAggregator.GetEvent<BatchStarted>().Unsubscribe(BatchStarted);
            _EventAggregator.GetEvent<BatchComplete>().Unsubscribe(BatchComplete);

            _SQLProvider = null;
            _WriteBackItems = null;
            _WritebacksToQueque = null;
            _CurrentShipmentWriteback = null;
            Accounts?.Clear();
            Accounts = null;
            InstalledModules?.Clear();
            InstalledModules = null;
        }
        #endregion

    }
}
