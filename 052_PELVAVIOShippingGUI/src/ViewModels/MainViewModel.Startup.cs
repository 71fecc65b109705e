using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events; 
using Unity;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Views;
using System.ComponentModel;
using System.Windows.Input;
using PELVAVIO.Shipping.BusinessObjects.Enums;

using PELVAVIOAddressTypes = PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes;
using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    public partial class MainViewModel : ViewModelBase, IMainViewModel, IBatchHelper
    {
        #region Privates
        private bool _DisplayWatermark = false;
        private bool _DisplayLabels = true;
        private bool _LoadingShipment = false;
        private bool _AdvancedDebugOutput = false;

        private string _Button1Text = "Button 1";
        private string _Button2Text = "Button 2";
        private string _Button3Text = "Button 3";
        private string _Button4Text = "Button 4";
        #endregion

        public string Current_Screen_ID = "PELVAVIO_SHIPPING";

        private bool _LoadingProfiles = false;

        #region Methods

        private void LoadSettings()
        {
            try
            {
                IEnumerable<ITNTConfigurationItem> config = base.Container.ResolveAll<ITNTConfigurationItem>();
                if (config != null)
                {
                    if (config.Count() > 0)
                    {
                        // A missing consolidation key leaves consolidation off and the prompt on.
                        // Every other key must be present. FirstOrDefault returns null for a
                        // missing key, setting.Key then throws, and the catch abandons every
                        // setting after it.
                        ITNTConfigurationItem setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20190710_Consolidation_Enabled");
                        Consolidate = setting != null && Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20190710_Consolidation_Prompt");
                        ConsolidationPrompt = setting == null || Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20190910_Allow_Sender_Edit");
                        AllowSenderEdit = Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        setting = config.FirstOrDefault(k => k.Key == "ADVANCED_DEBUG_CAPTURE");
                        _AdvancedDebugOutput = Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_BATCH_ENABLED");
                        BatchVisible = Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_MANUAL_CONSIGNMENT_NUMBERS");
                        AllowManualConsignmentEntry = Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20200407_RALRINIA_ENABLED");
                        RalriNiaEnabled = Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20200716_RATING_ENABLED");
                        RatingEnabled = Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        //Toggle Customs Commercial Invoice functionality in the History Tab
                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20200716_CCI_ENABLED");
                        HistoryViewModel.CCIEnabled = Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        //Toggle Ship Date functionality in the History Tab
                        setting = config.FirstOrDefault(k => k.Key == "ShipDateUpdateEnabled_20201015");
                        HistoryViewModel.AllowShipDateEnabled = Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20200612_PricingLoginUser");
                        Rating_UserNameFromSettings = _Configuration.GetValue(setting.Key).ToString();

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20200612_PricingPassword");
                        Rating_PasswordFromSettings = _Configuration.GetValue(setting.Key).ToString();

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20200714_TrackingLoginUser");
                        Tracking_UserNameFromSettings = _Configuration.GetValue(setting.Key).ToString();

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20200714_TrackingPassword");
                        Tracking_PasswordFromSettings = _Configuration.GetValue(setting.Key).ToString();

                        // File output is switched on before the startup message is logged, so that
                        // message can reach the file.
                        setting = config.FirstOrDefault(k => k.Key == "AdvancedDebutOutputFIle");
                        _ShippingProcessLogger.EnableFileOutput = Convert.ToBoolean(_Configuration.GetValue(setting.Key));
                        _ShippingProcessLogger.LogMessage("Startup", "PELVAVIO Shipping Module Settings Load");

                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20200902_PrintACSDryIceDocumentsOption");
                        this.EnableACSDocument = Convert.ToBoolean(_Configuration.GetValue(setting.Key));

                        // The stored value for this key is not read; the new shipping service is
                        // always turned on.
                        setting = config.FirstOrDefault(k => k.Key == "PELVAVIO_20201217_Use_Ship_Svc");
                        UseNewShippingService = true;
                    }
                }
            }
            catch (Exception ex)
            {
                string m = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine + "Error" + System.Environment.NewLine;
                FormatException(ref m, ex);
                Log(m, Priority.Critical, TraceEventType.Error);
            }
        }

        /// <summary>
        /// field chooses what code is compared against: "ID", "COMPANY" or "CONTACT", compared
        /// without regard to case.
        /// </summary>
        private void LoadAddress(string code, PELVAVIOAddressTypes t, string field = "ID")
        {
            int? id;
            AddressBookItem item = new AddressBookItem();
            if (_AddressBook == null) return;
            if (string.IsNullOrEmpty(code)) return;
            id = null;
            int count = 0;

            // ID lookup must match exactly one entry regardless of address type. Company and
            // Contact accept many matches and take the first one of the requested type.
            if (field.ToUpper() == "ID")
            {
                // Matching trims and upper-cases the search code. ID values are upper-cased but
                // not trimmed, while Company and Contact are trimmed on both sides.
                count = _AddressBook.Count(k => k.ID.ToUpper() == code.Trim().ToUpper());
                if (count == 1)
                    id = _AddressBook.Single(k => k.ID.ToUpper() == code.Trim().ToUpper()).DatabaseID;
                else
                {
                    if (count > 1)
                    {
                        string title = PriraVik.Languages.Resources.Resources.Error_MultipleAddressTitle;
                        string msg = PriraVik.Languages.Resources.Resources.Error_MultipleAddresses;
                        _Commands.DisplayMessage(title, msg);
                        return;
                    }
                    //show add form
                    if (t == PELVAVIOAddressTypes.Recipient)
                        EditAddress(t, code, "", "");
                    return;
                }

            }
            else if (field.ToUpper() == "COMPANY")
            {
                count = _AddressBook.Count(k => k.Address.Company.Trim().ToUpper() == code.Trim().ToUpper());
                if (count > 0)
                {
                    AddressBookItem i = _AddressBook.FirstOrDefault(k => k.Address.Company.Trim().ToUpper() == code.Trim().ToUpper() && k.PELVAVIOAddressType == t);
                    if (i != null)
                        id = i.DatabaseID;
                }
                else
                {
                    //show add form                        
                    if (t == PELVAVIOAddressTypes.Recipient)
                        EditAddress(t, "", code, "");
                    return;
                }
            }
            else if (field.ToUpper() == "CONTACT")
            {
                count = _AddressBook.Count(k => k.Address.Contact.Trim().ToUpper() == code.Trim().ToUpper());
                if (count > 0)
                {
                    AddressBookItem i = _AddressBook.FirstOrDefault(k => k.Address.Contact.Trim().ToUpper() == code.Trim().ToUpper() && k.PELVAVIOAddressType == t);
                    if (i != null)
                        id = i.DatabaseID;
                }
                else
                {
                    //show add form                        
                    if (t == PELVAVIOAddressTypes.Recipient)
                        EditAddress(t, "", "", code);
                    return;
                }
            }

            Exception exOutput = null;

            Task.Run(() =>
            {
                try
                {
                    // id stays null when a Company or Contact match exists only under another
                    // address type, and also when field is none of ID, COMPANY or CONTACT. In
                    // those cases id.Value throws, the exception is captured, and SetAddress still
                    // receives an empty AddressBookItem.
                    item = ((IAddressBookProvider)_AddressProvider).Get(id.Value);
                    item.PELVAVIOAddressType = t;
                }
                catch (System.Exception ex)
                {
                    exOutput = ex;
                }

            }).ContinueWith(antecedent =>
            {
                string s = "";
                if (TemplateView)
                    s = "PELVAVIO_SHIPPING_TEMPLATE";
                else
                    s = "PELVAVIO_Shipping";
                // A template view sends to the template screen ID, and otherwise to
                // "PELVAVIO_Shipping".
                SetAddress(new PELVAVIO.Shipping.BusinessObjects.Events.PELVAVIOAddressesSearchSendToScreenPayload() { Address = item, ScreenID = s, ModuleGUID = "" });

                if (exOutput != null)
                {
                    string m = System.Reflection.MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(m + System.Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Information);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }


        #endregion

        public MainViewModel(IMainView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IApplicationCommands commands, IDispatcher dispatcher)
            : base((IView)view, container, PriraVik.Languages.Resources.Resources.PELVAVIOModuleName)
        {
            try
            {
                _Commands = commands;
                _Dispatcher = dispatcher;

                this._EventAggregator = eventaggregator;
                this._Container = container;
                this._Logger = logger;
                this._SecurityRegistry = securityRegistry;

                SetupDownloadTimer();

                UserProfiles = new ObservableCollection<Profile>();
                _UserProfileItems = new List<ProfileItem>();

                _Currencies = new ObservableCollection<CountryCurrency>();

                #region VIEW

                this.TabsVisible = true;

                this.ShowTemplate = true;

                this.UniqueShippingID = Guid.NewGuid().ToString();

                this.AllowedSpecialServices = new List<SpecialServiceTypes>();

                this.ShipScreenFocusManager = new ShipScreenFocus();

                this.HistoryVisible = true;
                this.TemplatesVisible = true;
                this.BatchVisible = true;
                #endregion

                Resolve();

                RegisterEvents();

                LoadTranslatedEnums(); //languages pelvavio resx

                this.Shipment = new Models.Shipment();

                if (!IsPopup)
                {
                    LoadProfiles();
                }

                // Settings load after LoadProfiles and before the processing method list is built,
                // because RalriNiaEnabled decides whether RalriNia_CS is offered.
                LoadSettings();
                StartTimer();

                FireLoadAfterOpen();

                this.ProcessingMethods = new ObservableCollection<ProcessingMethod>();
                this.ProcessingMethods.Add(ProcessingMethod.ACS);
                if (this.RalriNiaEnabled)
                {
                    this.ProcessingMethods.Add(ProcessingMethod.RalriNia_CS);
                }
                this.ProcessingMethods.Add(ProcessingMethod.ECS);
                // ECS is chosen by default. RalriNia_CS, when enabled, sits between ACS and ECS.
                this.ProcessingMethod = ProcessingMethod.ECS;

            }
            catch (Exception ex)
            {
                string m = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine + "Error" + System.Environment.NewLine;
                FormatException(ref m, ex);
                Log(m, Priority.Critical, TraceEventType.Error);
            }
        }

        public void LogPerformance(string msg)
        {
            if (_ShippingProcessLogger != null && !String.IsNullOrEmpty(msg))
            {
                _ShippingProcessLogger.LogMessage("ShipVM", msg);
            }
        }

        private void LoadConsignmentNumbers(int count)
        {
            // Zero both shows the no-numbers message and disables shipping; any other count
            // enables it.
            if (count == 0)
            {
                var m = new Message
                {
                    Title = PELVAVIODatabaseProvider.PELVAVIOConsignmentRanges,
                    MessageContents = PELVAVIODatabaseProvider.NoConsignmentNumbers
                };

                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                EnableDisableShipButtons(false);
            }
            else
                EnableDisableShipButtons(true);

            // Values are matched exactly, so the low-number notice appears at 300, 200 and 100
            // remaining, and then at every count of 50 or fewer, including zero.
            switch (count)
            {
                case 300:
                case 200:
                case 100:
                case int n when n <= 50:
                    string s = PriraVik.Languages.Resources.Resources.Consignment_Range_Low_Msg_1 + Environment.NewLine;
                    s += PriraVik.Languages.Resources.Resources.Consignment_Range_Low_Msg_2 + " " + count.ToString() + Environment.NewLine;
                    s += PriraVik.Languages.Resources.Resources.Consignment_Range_Low_Msg_3;
                    UpdateNotificationArea(PriraVik.Languages.Resources.Resources.Consignment_Number_Range_Low, s);
                    break;

            }
            RemainingConsignmentNumbers = PriraVik.Languages.Resources.Resources.RemainingConsingmentNumbers + " " + count.ToString();


        }

        private void StartupConsignmentNumberCheck()
        {
            ITNTConsignmentNumbersProvider p = _Container.Resolve<ITNTConsignmentNumbersProvider>();
            int count = p.GetRemainingCount();
            LoadConsignmentNumbers(count);
        }

        public string RemainingConsignmentNumbers
        {
            get { return this._RemainingConsignmentNumbers; }
            set
            {
                this._RemainingConsignmentNumbers = value;
                OnPropertyChanged("RemainingConsignmentNumbers");
            }
        }

        public bool IsPopup
        {
            get
            {
                // This is an exact type check, so a subclass of PopupMainViewModel is not treated
                // as a popup.
                if (this.GetType() == typeof(PopupMainViewModel))
                    return true;
                else
                    return false;
            }
        }

        private void FormatException(ref string s, System.Exception e)
        {
            if (e != null)
                s += " " + e.Message + Environment.NewLine;
            // e is dereferenced here even when it is null. Inner exceptions are appended
            // recursively, outermost first.
            if (e.InnerException != null)
                FormatException(ref s, e.InnerException);
        }

        public void Log(string message, Priority priority = Priority.Medium, TraceEventType trace = TraceEventType.Information, int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message,
                    "PELVAVIO Shipping",
                    priority,
                    logNumber,
                    trace);
            }
        }

        private void FireLoadAfterOpen()
        {
            if (this.IsPopup)
            {
                LoadAfterStart();
            }
            else
            {
                Task.Run(() =>
                {
                    // The short delay lets the constructor return before LoadAfterStart runs on a
                    // pool thread. Popups load synchronously instead.
                    System.Threading.Thread.Sleep(50);
                }
                ).
                ContinueWith(antecedent =>
                {
                    LoadAfterStart();
                },
                TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        private void LoadAfterStart()
        {
            try
            {
                Clear(true, true);
                LoadDatabases();

                StartupConsignmentNumberCheck();

#if OTHER_VERSION_NOT_BUILT
                MigratePELVAVIOAddressBook();
#endif

                _EventAggregator
                    .GetEvent<PELVAVIOTemplateAddedEvent>()
                    .Publish("First Load");
            }
            catch (Exception ex)
            {
                string m = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + System.Environment.NewLine + "Error" + System.Environment.NewLine;
                FormatException(ref m, ex);
                Log(m, Priority.Critical, TraceEventType.Error);
            }
        }

#if OTHER_VERSION_NOT_BUILT
        // Another version's start-up migration of a tenant session's SQL address book (TennantProvider,
        // session ID, GetPELVAVIOAddressBook): that store and its members exist in no folder of this
        // program, where PELVAVIO addresses come from 044's migration into 048. Kept, not built.
        private void MigratePELVAVIOAddressBook()
        {
            Exception ex = null;
            var tntprovider = _Container.Resolve<ITNTAddressesProvider>();
            var sqlProvider = _Container.Resolve<IDatabaseSQLProvider>();
            BackgroundWorker worker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };

            bool wait = true;
            int count = 0;
            List<string> errors = new List<string>();
            List<PELVAVIOAddressItem> errorItems = new List<PELVAVIOAddressItem>();
            string guid = "";
            worker.DoWork += (sender, e) =>
            {
                try
                {

                    List<PELVAVIOAddressItem> results = sqlProvider.GetPELVAVIOAddressBook(tntprovider.GetConnectionString(), _SessionID);

                    //remove existing duplicates                
                    results = ComparePELVAVIOAddress(results, tntprovider, sender, out count, out errors, out errorItems);
                    guid = Guid.NewGuid().ToString();
                    // With no failures, the full deduplicated result list is written with an empty
                    // errors list. WriteErrorLog reads errors[count] for every item, so the
                    // resulting IndexOutOfRangeException is caught there and the file gets only
                    // the header. The same guid names this file and the later ImportFailures copy.
                    if (errors.Count == 0 && errorItems.Count == 0)
                    {
                        string t = Path.Combine(PELVAVIOConstants.AddressFolder, guid + ".csv");
                        WriteErrorLog(results, errors, t);
                    }
                    else
                    {
                        string t = Path.Combine(PELVAVIOConstants.AddressFolder, guid + ".csv");
                        WriteErrorLog(errorItems, errors, t);
                    }

                    System.ComponentModel.BackgroundWorker w = (System.ComponentModel.BackgroundWorker)sender;

                    e.Result = new BackgroundWorkerResult()
                    {
                        Count = count,
                        Errors = errors,
                        ErrorItems = errorItems
                    };


                    ex = null;
                }
                catch (Exception excep)
                {
                    System.ComponentModel.BackgroundWorker w = (System.ComponentModel.BackgroundWorker)sender;

                    e.Result = new BackgroundWorkerResult()
                    {
                        Count = count,
                        Errors = errors,
                        ErrorItems = errorItems
                    };
                    ex = excep;
                }
            };

            worker.RunWorkerCompleted += (sender, e) =>
            {
                try
                {
                    // Exceptions from DoWork are captured in the outer variable rather than left
                    // to the worker, so they surface here and skip the prompt entirely.
                    if (ex != null)
                        throw ex;

                    // The lists are reset to new instances and then replaced from the result, so
                    // the values come from e.Result and the result's lists are left intact.
                    errors = new List<string>();
                    errorItems = new List<PELVAVIOAddressItem>();
                    if (e.Result != null)
                    {
                        BackgroundWorkerResult o = (BackgroundWorkerResult)e.Result;
                        if (o != null)
                        {                            
                            count = o.Count;
                            errors = o.Errors;
                            errorItems = o.ErrorItems;
                        }
                    }
                    // The prompt depends only on error messages. The CSV written in the background
                    // pairs each failed item with errors by index, so errors must hold at least as
                    // many entries as errorItems.
                    if(errors.Count > 0)
                    {
                        if (MessageBox.Show(ResourceManager.GetString("Address_Book_Migration_Prompt_1") + errorItems.Count.ToString() + ResourceManager.GetString("Address_Book_Migration_Prompt_2") + errors.Count.ToString() + ResourceManager.GetString("Address_Book_Migration_Prompt_3"),
                            ResourceManager.GetString("Address_Book_Migration_Title"),
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                        {
                            System.Threading.Tasks.Task.Run(() =>
                        {
                            // The client files folder is created before its ImportFailures
                            // subfolder, so the parent exists first.
                            string s = Path.Combine(TennantProvider.Instance.ClientFilesFolder, "ImportFailures");
                            TennantProvider.Instance.CreateClientFilesFolder(TennantProvider.Instance.ClientFilesFolder);
                            TennantProvider.Instance.CreateClientFilesFolder(s);
                            // Example: a run on the 3rd of March 2021 with guid "abc" gives
                            // "20210303abc.csv" in ImportFailures. The date has no separator
                            // before the guid.
                            string fileName = System.IO.Path.Combine(s, System.DateTime.Now.ToString("yyyyMMdd") + guid + ".csv");

                            WriteErrorLog(errorItems, errors, fileName);

                            try
                            {
                                System.Diagnostics.Process.Start(fileName); //Open file with CSV doc
                            }
                            catch (Exception exp)
                            {
                            }
                        });

                        }
                    }
                }
                catch (Exception exception)
                {

                }
                // Set outside the try so the waiting loop above always ends, even when the worker
                // failed and the rethrown exception is swallowed here.
                wait = false;
            };

            Task.Run(() => worker.RunWorkerAsync());


            // Blocks the calling thread until RunWorkerCompleted sets wait to false, so the
            // migration finishes before LoadAfterStart publishes the "First Load" event.
            // The worker is started from a pool thread, so RunWorkerCompleted is raised on the
            // thread pool and can run while this loop waits, even on the UI thread. It is reached through a continuation
            // task when not a popup, but directly from the constructor when IsPopup is true.
            while (wait)
                System.Threading.Thread.Sleep(20);
        }
#endif

        private string WriteErrorLog(List<PELVAVIOAddressItem> items, List<string> errors, string fileName)
        {
            string s = "";
            StringBuilder sb = new StringBuilder();
            try
            {
                using (StringWriter sw = new StringWriter(sb))
                {
                    s = "ID,";
                    s += "Company,";
                    s += "Contact,";
                    s += "Address1,";
                    s += "Address2,";
                    s += "City,";
                    s += "State,";
                    s += "PostalCode,";
                    s += "Country,";
                    s += "PhoneNumber,";
                    s += "TaxID,";
                    s += "AccountNumber,";
                    s += "AccountType,";
                    s += "AddressType,";
                    s += "Error";
                    sw.WriteLine(s);
                    int count = 0;
                    foreach (PELVAVIOAddressItem item in items)
                    {
                        s = item.ID + ",";
                        s += item.Address.Company + ",";
                        s += item.Address.Contact + ",";
                        s += item.Address.Address1 + ",";
                        s += item.Address.Address2 + ",";
                        s += item.Address.City + ",";
                        s += item.Address.State + ",";
                        s += item.Address.PostalCode + ",";
                        s += item.Address.Country + ",";
                        s += item.PhoneNumber.PhoneNumber + ",";
                        s += item.TaxID + ",";
                        s += item.AccountNumber + ",";
                        s += item.AccountType.ToString() + ",";
                        s += item.AddressType.ToString() + ",";
                        // Errors are matched to items by position. A shorter errors list throws,
                        // stops the loop, and leaves only the rows written so far; the partial
                        // text is still saved and returned. Fields are not quoted, so a comma
                        // inside a value shifts the columns.
                        s += errors[count];
                        sw.WriteLine(s);
                        count++;
                    }
                }
            }
            catch (Exception exep)
            {
            }
            // Writing is skipped for a null or empty name, and the CSV text is still returned to
            // the caller.
            if (!String.IsNullOrEmpty(fileName))
            {
                try
                {
                    File.WriteAllText(fileName, sb.ToString());
                }
                catch (Exception exp)
                {
                }
            }
            return sb.ToString();
        }

        public void CloseProgressBar(string processID)
        {
            // Both progress methods marshal the publish onto the dispatcher, so they can be called
            // from background threads. BeginInvoke does not wait for the dialog to change.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogCanceled>().Publish(
                    new PriraVik.Client.Infrastructure.Events.StatusCancel()
                    {
                        JobGUID = processID
                    });
            }));
        }

        public void OpenProgressBar(string processID, string message, string title)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                OpenStatusEvent e = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = message,
                    Title = title
                };

                EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(e);
            }));
        }

        public bool LoadingTemplate
        {
            get { return this._LoadingTemplate; }
            set
            {
                this._LoadingTemplate = value;
                OnPropertyChanged("LoadingTemplate");
            }
        }
    }
}
