/*
 * Lets the user edit a shipment template in a modal popup and save it. LoadTemplate fetches the
 * stored template on a worker task behind a progress bar, then copies its shipment and names into
 * the screen. SaveWithMessage runs SaveTemplate the same way. SaveTemplate adds any pending
 * package and builds a TemplateItem from the Item snapshot. It fires an integration "before" event
 * that can veto the save, validates the name, then inserts or updates and fires the "after" event.
 * Cancel, or a successful save with close, sets WindowState to Closed, which asks the resolved
 * IApplicationCommands to close this popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using System.Reflection;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Views;
using FS = PriraVik.Client.Infrastructure.Services;
using System.ComponentModel;
using System.Windows.Controls;
using PriraVik.Client.Infrastructure.Services;
using Languages = PriraVik.Languages;
using Shipment = PELVAVIO.Shipping.BusinessObjects.Shipment;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// Reuses the MainViewModel shipment screen, switched into template mode in the constructor,
    /// and adds template identity, saving and popup window handling.
    /// </summary>
    public class PopupMainViewModel : MainViewModel, IPopupMainViewModel, IDisposable
    {
        private string _ScreenName;
        private string _ModuleName;
        private bool _Modal;
        private PopupWindowState _WindowState;
        private bool _FocusStart;
        private IIntegrationHelper _linkIntegration;
        /// <summary>
        /// Set by callers; when true, LoadTemplate drops the loaded ID and name so the next save
        /// inserts a new copy, and SaveTemplate checks that the name is unique.
        /// </summary>
        private bool _Clone = false;
        private RelayCommand _SaveTemplateCommand;
        private RelayCommand _CancelTemplateCommand;

        /// <summary>
        /// Null, or any negative value that Item turns into null, means the template has no
        /// database record yet, so SaveTemplate inserts instead of updating.
        /// </summary>
        private int? _TemplateID;
        private string _TemplateName;

        #region Public Properties

        public PopupWindowState WindowState
        {
            get { return _WindowState; }
            set
            {
                // Dropping FocusStart to false and raising it back to true around the change makes
                // bound views see a real transition, even if FocusStart was already true.
                FocusStart = false;
                _WindowState = value;
                OnPropertyChanged("WindowState");
                FocusStart = true;

                // Closing hands this popup to the container's IApplicationCommands to be closed;
                // any exception from resolving or closing is caught, so the setter does not throw.
                if (value == PopupWindowState.Closed)
                {
                    try
                    {
                        IApplicationCommands _IApplicationCommands = Container.Resolve<IApplicationCommands>();
                        if (_IApplicationCommands != null)
                        {
                            _IApplicationCommands.ClosePopupView(this);
                        }
                    }
                    catch (Exception err)
                    {
                        string Err = err.Message.ToString();
                    }
                }

            }
        }
        public bool ModalScreen
        {
            get { return _Modal; }
            set
            {
                _Modal = value;
                OnPropertyChanged("ModalScreen");
            }
        }
        public string ModuleName
        {
            get { return _ModuleName; }
            set
            {
                _ModuleName = value;
                OnPropertyChanged("ModuleName");
            }
        }
        public string ScreenName
        {
            get
            {
                return _ScreenName;
            }
            set
            {
                _ScreenName = value;
                OnPropertyChanged("ScreenName");
            }
        }

        public bool FocusStart
        {
            get { return _FocusStart; }
            set
            {
                _FocusStart = value;
                this.OnPropertyChanged("FocusStart");
            }
        }

        public string CaptionedVersion
        {
            get 
            {
                string Cap = this.Caption;
                // A caption that already holds "v0", "v1" or "v2" is returned unchanged, so the
                // version is never appended twice.
                if (Cap.Contains("v2") || Cap.Contains("v1") || Cap.Contains("v0")) return this.Caption;
                try
                {
                    // For this one settings popup type, the version comes from the assembly of the
                    // object in its SettingItem property, not from the popup's own assembly.
                    if (this.GetType().FullName == "PriraVik.Desktop.Client.ViewModels.SettingEditItemPopupViewModel")
                    {
                        object setting = this.GetType().GetProperty("SettingItem").GetValue(this, null);
                        return Cap + "         v" + setting.GetType().Assembly.GetName().Version.ToString();
                    }
                    else if (this.GetType().Assembly.FullName.Contains("PriraVik.Desktop.Client"))
                    {
                        return this.Caption;
                    }
                    else return Cap + "         v" + this.GetType().Assembly.GetName().Version.ToString();
                }
                catch (Exception) { }
                return this.Caption;
            }
        }
        #endregion

        #region Constructor and Destructor

        public PopupMainViewModel(IMainView view, IEventAggregator eventaggregator, Unity.IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IApplicationCommands commands, IDispatcher dispatcher)
            : base(view, eventaggregator, container, logger, securityRegistry, commands, dispatcher)
        {
            // Configures the shared main screen as a template editor: modal, with the batch,
            // history, template list and tabs hidden, and an empty template name.
            Current_Screen_ID = "PELVAVIO_SHIPPING_TEMPLATE";
            TemplateName = "";
            ModalScreen = true;
            Caption = Languages.Resources.Resources.ShipmentTemplate;
            BatchVisible = false;
            HistoryVisible = false;
            TemplatesVisible = false;
            TemplateView = true;
            TabsVisible = false;

            CreateCommands();

            this.PropertyChanged += new PropertyChangedEventHandler(PopupMainViewModel_PropertyChanged);

            // Resolved once here; SaveTemplate relies on it for the before and after save events.
            _linkIntegration = Container.Resolve<IIntegrationHelper>();
        }

        void PopupMainViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion

        #region IDispose Methods

        public bool Clone
        {
            get { return _Clone; }
            set { _Clone = value; this.OnPropertyChanged("Clone"); }
        }
        /// <summary>
        /// Detaches the constructor's PropertyChanged handler before the base class releases its
        /// own resources.
        /// </summary>
        public void Dispose()
        {
            ((INotifyPropertyChanged)this).PropertyChanged -= new PropertyChangedEventHandler(PopupMainViewModel_PropertyChanged);
            base.Dispose();
        }

        /// <summary>
        /// Loads the template with the given id into the screen,
        /// showing a progress bar while it is fetched.
        /// </summary>
        public void LoadTemplate(int id, bool clone)
        {
            // Ids below zero do nothing: no progress bar opens and LoadingTemplate is not set.
            if (id > -1)
            {
                LoadingTemplate = true;
                TemplateView = true;

                DatabaseMessage<TemplateItem> t = new DatabaseMessage<TemplateItem>();

                // A fresh GUID pairs this OpenProgressBar call with the matching CloseProgressBar
                // call in the continuation.
                string processID = Guid.NewGuid().ToString();
                string mess = Languages.Resources.Resources.TemplateLoading;
                string title = Languages.Resources.Resources.Loading;
                OpenProgressBar(processID, mess, title);

                Exception exOutput = null;
                // The fetch blocks inside the worker task, and its exception is stored rather than
                // rethrown. The task therefore completes normally, and the OnlyOnRanToCompletion
                // continuation still runs and reports the error.
                Task.Run(() =>
                {
                    try
                    {
                        t = TemplateProvider.GetAsync(id).GetAwaiter().GetResult();

                    }
                    catch (Exception ex)
                    {
                        exOutput = ex;
                    }
                }).ContinueWith((antecedent) =>
                {
                    CloseProgressBar(processID);

                    // A thrown exception and a returned failure status are handled alike: both are
                    // logged under this method's name and shown to the user, and the screen is
                    // left unchanged.
                    if (exOutput != null)
                    {
                        string logPrefixMsg = MethodBase.GetCurrentMethod().Name;
                        Logger.Log(logPrefixMsg + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
                        CloseProgressBar(processID);
                        Commands.DisplayMessage(Languages.Resources.Resources.Error, exOutput.Message);
                    }
                    else if (!t.Status)
                    {
                        string logPrefixMsg = MethodBase.GetCurrentMethod().Name;
                        Logger.Log(logPrefixMsg + Environment.NewLine + t.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
                        CloseProgressBar(processID);
                        Commands.DisplayMessage(Languages.Resources.Resources.Error, t.Message);
                    }
                    else
                    {
                        // Only on success are the party names and the shipment copied into the
                        // screen.
                        Shipment hs = t.Result.Shipment;

                        RecipientCompany = hs.Receiver.CompanyName;
                        RecipientContact = hs.Receiver.ContactName;
                        SenderCompany = hs.Sender.CompanyName;
                        SenderContact = hs.Sender.ContactName;

                        // This tests the Clone property: a clone drops the record ID and name, so
                        // saving it forces a new insert under a newly entered, unique name.
                        if (Clone)
                        {
                            TemplateID = null;
                            TemplateName = "";
                        }
                        else
                        {
                            TemplateName = t.Result.Name;
                        }

                        PELVAVIOShipment = hs;

                        // The processing method is derived from the loaded shipment: group
                        // shipping with RalriNia gives MassRalriNia, group shipping alone gives Mass,
                        // otherwise Single.
                        if (hs.GroupShipment.Enabled)
                        {
                            if (hs.GroupShipment.RalriNia.Enabled) ProcessingMethod = BusinessObjects.ProcessingMethod.MassRalriNia;
                            else ProcessingMethod = BusinessObjects.ProcessingMethod.Mass;
                        }
                        else ProcessingMethod = BusinessObjects.ProcessingMethod.Single;
                        Shipment.ScrollSpecialServicesToTop = true;
                        FocusStart = true;
                    }
                    // Reached on every path of the continuation, so the loading flag is always
                    // cleared once the fetch finishes.
                    LoadingTemplate = false;
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
            }
        }

        /// <summary>
        /// Builds a fresh TemplateItem on each read from PELVAVIOShipment, which must be set; a
        /// null shipment throws on the Receiver access.
        /// </summary>
        public TemplateItem Item
        {
            get
            {
                TemplateItem result = new TemplateItem();
                Shipment s = PELVAVIOShipment;
                if (s.Receiver != null)
                {
                    // Receiver values that are missing become empty strings after trimming, which
                    // SaveTemplate then replaces with placeholders.
                    result.Address1 = (s.Receiver.Address1 ?? "").Trim();
                    result.City = (s.Receiver.City ?? "").Trim();
                    result.Company = (s.Receiver.CompanyName ?? "").Trim();
                    result.Country = (s.Receiver.Country ?? "").Trim();
                }
                result.DatabaseID = TemplateID;
                // A negative TemplateID is treated as no record, e.g. -1 becomes null, so saving
                // inserts a new template.
                if (result.DatabaseID < 0) result.DatabaseID = null;
                // The name is stored trimmed and upper-case, e.g. "  my export " becomes "MY
                // EXPORT"; the length checks in SaveTemplate apply to this form.
                result.Name = (TemplateName ?? "").Trim().ToUpper();
                result.Reference = (s.Reference ?? "").Trim();
                result.Shipment = PELVAVIOShipment;
                return result;
            }
        }

        /// <summary>
        /// Save or update the template. 
        /// Update if there is a record ID, otherwise save as new. 
        /// </summary>
        /// <returns>the template id, or -42 if an integration handler stopped the save</returns>
        public async Task<int> SaveTemplate()
        {
            #region Update the shipment with current state

            // A package still being entered is added to the shipment first, on the UI dispatcher,
            // so it is saved with the template. This happens only if it has a description and a
            // volume or weight.
            if (NewPackage != null)
            {
                if (NewPackage.PackagingDescription != "" && (NewPackage.TotalVolume.HasValue || NewPackage.TotalWeight.HasValue))
                {
                    await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                         AddPackage(NewPackage, false)
                  ), null);
                }
            }

            TemplateItem ts = Item;

            Dictionary<string, object> vals = new Dictionary<string, object>();
            vals.Add("Object", ts.Shipment);
            vals.Add("TEMPLATE_NAME", ts.Name);
            // Integration handlers receive the shipment and template name, and can stop the save
            // before any validation or database call.
            bool proceed = _linkIntegration.FireBeforeEvent(vals, "PELVAVIO_BEFORE_SAVE_TEMPLATE");
            if (!proceed)
            {
                // -42 signals a vetoed save; SaveWithMessage then keeps the popup open.
                return -42;
            }

            if (TemplateProvider == null) throw new Exception(Languages.Resources.Resources.TemplateErrorProviderNotFound);
            if (String.IsNullOrEmpty(ts.Name)) throw new Exception(Languages.Resources.Resources.TemplateErrorNameNotPopulated);
            // Names shorter than three characters are rejected after trimming, e.g. " ab " becomes
            // "AB" and fails.
            if (ts.Name.Length < 3)
                throw new Exception(Languages.Resources.Resources.TemplateNameMinimumLengthError);
            // Empty receiver fields get placeholder values, so the stored template always has an
            // address, a city and a country.
            if (String.IsNullOrEmpty(ts.Address1)) ts.Address1 = "[NOT SUPPLIED]";
            if (String.IsNullOrEmpty(ts.City)) ts.City = "[NOT SUPPLIED]";
            if (String.IsNullOrEmpty(ts.Country)) ts.Country = "ZZ";

            #endregion

            #region Check the name is unique, throw exception otherwise
            DatabaseMessage<bool> unique = new DatabaseMessage<bool>();
            // Uniqueness is checked only for clones; an edited template keeps its own name, and a
            // new one is not checked here.
            if (Clone)
            {
                unique = await TemplateProvider.UniqueNameAsync(ts.Name);
                if (!unique.Status) throw new Exception(unique.Message);
                if (!unique.Result) throw new Exception(Languages.Resources.Resources.TemplateErrorUniqueTemplateName);
            }
            #endregion

            #region Save the shipment
            DatabaseMessage<string> result = new DatabaseMessage<string>();
            // A record ID means update; otherwise the template is inserted, and the new record ID
            // becomes TemplateID for later saves and the after event.
            if (ts.DatabaseID.HasValue)
            {
                result = await TemplateProvider.UpdateAsync(ts);
            }
            else
            {
                result = await TemplateProvider.InsertAsync(ts);
                TemplateID = result.RecordID;
            }
            // A failed update or insert throws, so the after event does not fire and the caller
            // shows the message.
            if (!result.Status) throw new Exception(result.Message);
            #endregion

            // The same dictionary, now holding the saved template's ID, is passed to the
            // after-save handlers.
            vals.Add("TEMPLATE_ID", TemplateID.Value);
            _linkIntegration.FireAfterEvent(vals, "PELVAVIO_AFTER_SAVE_TEMPLATE");
            return (int)TemplateID;
        }

        /// <summary>
        /// Saves on a worker task behind a progress bar. When close is true and the save neither
        /// failed nor was vetoed, it publishes EditTemplateDone and closes the popup.
        /// </summary>
        private void SaveWithMessage(bool close)
        {
            string processId = Guid.NewGuid().ToString();
            string title = Languages.Resources.Resources.TemplateSaving + " `" + TemplateName + "`";
            string caption = Languages.Resources.Resources.Saving;
            // Starts at the veto value, so a save that throws also counts as not saved when close
            // is decided.
            int id = -42;

            OpenProgressBar(processId, title, caption);

            Exception exOutput = null;
            Task.Run(() =>
            {
                try
                {
                    // SaveTemplate runs off the UI thread here; its package step marshals back
                    // through the application dispatcher.
                    id = SaveTemplate().GetAwaiter().GetResult();
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }).ContinueWith((antecedent) =>
            {
                CloseProgressBar(processId);

                if (exOutput != null)
                {
                    string logPrefixMsg = MethodBase.GetCurrentMethod().Name;
                    Logger.Log(logPrefixMsg + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);

                    CloseProgressBar(processId);
                    Commands.DisplayMessage(Languages.Resources.Resources.Error, exOutput.Message);
                }
                else
                {
                    if (close && id != -42) { 
                        this.EventAggregator.GetEvent<EditTemplateDone>().Publish("");
                        Cancel();
                    }
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        private void CreateCommands()
        {
        }

        /// <summary>
        /// Clears the screen's shipment, then closes the popup through the WindowState setter.
        /// </summary>
        private void Cancel()
        {
            Shipment = null;
            WindowState = PopupWindowState.Closed;
        }
        #endregion

        #region Commands
        /// <summary>
        /// Created once on first access, and always executable; saving through this command also
        /// closes the popup on success.
        /// </summary>
        public ICommand SaveTemplateCommand
        {
            get
            {
                if (_SaveTemplateCommand == null)
                {
                    _SaveTemplateCommand = new RelayCommand(param => SaveWithMessage(true), param => true);
                }
                return _SaveTemplateCommand;
            }
        }
        /// <summary>
        /// Always executable; it closes the popup without saving or publishing anything.
        /// </summary>
        public ICommand CancelTemplateCommand
        {
            get
            {
                if (_CancelTemplateCommand == null)
                {
                    _CancelTemplateCommand = new RelayCommand(param => Cancel(), param => true);
                }
                return _CancelTemplateCommand;
            }
        }
        #endregion
        public int? TemplateID
        {
            get { return _TemplateID; }
            set
            {
                _TemplateID = value;
                this.OnPropertyChanged("TemplateID");
            }
        }
        public string TemplateName
        {
            get { return _TemplateName; }
            set
            {
                _TemplateName = value;

                this.OnPropertyChanged("TemplateName");
            }
        }
    }
}
