/*
 * A popup view model lets the user switch a machine-level auto-login setting on or off. When the
 * popup's WindowState becomes Open, a short background delay runs and then LoadSettings starts.
 * LoadSettings shows a status dialog, loads the settings for the current machine name on a worker
 * thread, closes the dialog, copies the loaded flag into the bindable Enabled property and sets
 * FocusStart. The Enable and Disable commands write the flag into the same settings object, save
 * it for the machine and close the popup. Dispose removes the property-changed subscription the
 * constructor adds.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using System.Reflection;
using System.ComponentModel;
using System.Threading;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Views;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class CICAutoLoginPopupViewModel : PopupViewModelBase, ICICAutoLoginPopupViewModel, IDisposable
    {

        #region PRIVATE

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private CICAutoLoginEnabledSettings _CICLogin;
        private Boolean _Enabled;

        #endregion PRIVATE

        #region CONSTRUCTOR

        public CICAutoLoginPopupViewModel(ICICAutoLoginPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
                                        IUserSecurityPermissions securityRegistry,CICAutoLoginEnabledSettings cicSettings)
            : base(view, container, "PriraVik Auto Login",
                  "Shell",
                  "PriraVikCICAutoLogin",
                  PopupWindowState.Close)
        {
            // One settings object is shared by LoadSettings, which fills it, and by both commands,
            // which change its Enabled flag and save it.
            _CICLogin = cicSettings;
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The view model listens to its own PropertyChanged so that opening the popup triggers
            // a load; Dispose removes this handler.
            PropertyChanged += PrinterSetupPopupViewModel_PropertyChanged;
        }

        public void Dispose()
        {
            PropertyChanged -= PrinterSetupPopupViewModel_PropertyChanged;
        }
        #endregion CONSTRUCTOR

        #region Public Properties
        void PrinterSetupPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of WindowState to Open starts a load, so the Close set by SaveAndExit
            // does not reload.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;

                bw.DoWork += (s, args) =>
                {
                    // This only delays the load by about 100 ms on a worker thread, and then the
                    // completed handler calls LoadSettings.
                    Thread.Sleep(100);
                };

                bw.RunWorkerCompleted += (s, args) =>
                {
                    //Dispatch this method to avoid Cross-threading errors.
                    LoadSettings();                  
                };

                bw.RunWorkerAsync();
            }
        }

        private void LoadSettings()
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            // FocusStart stays false while loading and becomes true only after the load has
            // finished.
            FocusStart = false;

            //This should create a 'spinning busy' on the screen while it loads up.
            string processID = Guid.NewGuid().ToString();
            // The same JobGUID is sent later in StatusDialogCanceled, so the dialog opened here is
            // the one that gets closed.
            OpenStatusEvent openStatus = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Settings",
                Title = "Loading Settings"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatus);

            // The machine name is read on the calling thread before the worker starts and is used
            // as the key for Load. SaveAndExit reads it again for Save.
            string strMachineNm = Environment.MachineName;
            bw.DoWork += (s, args) =>
            {
                // If Load throws, the completed handler still runs, so the status dialog closes
                // and Enabled takes whatever value _CICLogin.Enabled holds.
                try
                {
                    _CICLogin.Load(SettingsImplementationLevel.Machine, strMachineNm);
                }
                catch (Exception)
                {
                }
            };

            bw.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });

                // Setting this raises PropertyChanged for "Enabled", which the handler above
                // ignores because it checks only for WindowState.
                Enabled = _CICLogin.Enabled;

                FocusStart = true;
            };

            bw.RunWorkerAsync();
        }

        #region Enabled
        /// <summary>
        /// Gets and sets the Enabled
        /// </summary>  
        public Boolean Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
                OnPropertyChanged("Enabled");
            }
        }
        #endregion

        #endregion Public Properties

        #region COMMAND

        #region EnableCommand

        RelayCommand _EnableCommand = null;

        public ICommand EnableCommand
        {
            get
            {
                // The command is created on first access and reused after that, and it can always
                // execute.
                if (_EnableCommand == null)
                {
                    _EnableCommand = new RelayCommand
                        (param =>
                        {
                            _CICLogin.Enabled = true;
                            SaveAndExit();
                        },
                        param => true);
                }
                return _EnableCommand;
            }
        }

        private void SaveAndExit()
        {
            string strMachineNm = Environment.MachineName;
            // The save happens before the close. If Save throws, the exception leaves the command
            // and the window stays open.
            _CICLogin.Save(SettingsImplementationLevel.Machine, strMachineNm);
            WindowState = PopupWindowState.Close;
        }
        #endregion
        #region DisableCommand

        RelayCommand _DisableCommand = null;

        public ICommand DisableCommand
        {
            get
            {
                if (_DisableCommand == null)
                {
                    _DisableCommand = new RelayCommand
                        (param =>
                        {
                            // The Disable command mirrors Enable except for the flag value, and
                            // both go through the same save-and-close path.
                            _CICLogin.Enabled = false;
                            SaveAndExit();
                        },
                        param => true);
                }
                return _DisableCommand;
            }
        }
        #endregion
        #endregion
    }
}
