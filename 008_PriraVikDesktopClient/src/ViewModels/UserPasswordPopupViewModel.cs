/*
 * Backs a dialog that turns the configuration password on or off and sets its value. The
 * constructor resolves ConfigurationPasswordSettings and loads it on a background worker, copying
 * PasswordEnabled into Enabled when done. Save takes a PasswordValidator holding two password
 * boxes, updates the settings object and writes it at SettingsImplementationLevel.Current, while
 * Cancel only hides the window.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.ViewModels;
using PriraVik.Desktop.Client.Views;
using System;
using System.ComponentModel;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using Unity;
using Microsoft.Practices.Prism.Events;
using System.Security;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// View model for the user password dialog.  This dialog protects the user config file from amatuer meddling. 
    /// </summary>
    public class UserPasswordPopupViewModel : PopupViewModelBase, IUserPasswordPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Settings object shared by loading and saving; Save changes it in memory before writing
        /// it out.
        /// </summary>
        private ConfigurationPasswordSettings _Password;
        private bool _Enabled;
        private RelayCommand _CancelCommand;
        private RelayCommand _SaveCommand;
     

        /// <summary>
        /// Initializes a new instance of the UserPasswordPopupViewModel class.
        /// </summary>
        /// <param name="view">The user password popup view.</param>
        /// <param name="eventaggregator">The application event aggregator.</param>
        public UserPasswordPopupViewModel(IUserPasswordPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Configuration Password", "Shell", "UserConfigPassword", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Password = _Container.Resolve<ConfigurationPasswordSettings>();
          
            // Loading is asynchronous, so Enabled keeps its default value of false until the
            // worker completes.
            this.LoadSettings();
        }

        /// <summary>
        /// Command to close the dialog without saving.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            // Only hides the window. Enabled and the settings object keep whatever
                            // values they have, and nothing is written.
                            this.WindowState = PopupWindowState.Hidden; 
                        },
                        param => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Command to save the configuration password.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            // Any parameter that is not a PasswordValidator is ignored, so nothing
                            // is saved and the window stays open.
                            if (param != null && param is PasswordValidator)
                            {

                                PasswordValidator _PasswordValidator = (PasswordValidator)param;
                                try
                                {

                                    // When disabled, the flag is cleared and the stored password
                                    // is replaced with an empty SecureString, whatever the boxes
                                    // contain.
                                    if (!this.Enabled)
                                    {
                                        _Password.PasswordEnabled = false;
                                        _Password.SetPassword(new SecureString());
                                    }
                                    else
                                    {
                                        // Both boxes empty while enabled keeps the current
                                        // password and only sets the flag. For example, saving
                                        // again without typing leaves an existing password in
                                        // place.
                                        if (String.IsNullOrEmpty(_PasswordValidator.Box1.Password) && String.IsNullOrEmpty(_PasswordValidator.Box2.Password))
                                        {
                                            _Password.PasswordEnabled = this.Enabled;
                                        }
                                        else if (_PasswordValidator.Box1.Password == _PasswordValidator.Box2.Password && !String.IsNullOrEmpty(_PasswordValidator.Box1.Password))
                                        {
                                            // Reached when both boxes hold the same non-empty
                                            // text; the SecurePassword of the first box is stored.
                                            _Password.PasswordEnabled = this.Enabled;
                                            _Password.SetPassword(_PasswordValidator.Box1.SecurePassword);
                                        }
                                        else
                                        {
                                            // Mismatched text, or one box filled and the other
                                            // empty, ends here. The catch below shows the message,
                                            // and the window stays open without saving.
                                            throw new Exception("Error passwords do not match or they are empty.");
                                        }
                                    }
                                    // The window is hidden before writing, so if Save throws, the
                                    // error message appears after the dialog has closed.
                                    this.WindowState = PopupWindowState.Hidden;
                                    _Password.Save(SettingsImplementationLevel.Current);
                                   
                                }
                                catch (Exception err)
                                {
                                    Message me = new Message();
                                    me.Title = "Invalid password";
                                    me.MessageContents = err.Message;
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(me);
                                }
                            }
                        },
                        param => true);
                }
                return _SaveCommand;
            }
        }        

        #region Internal Methods

        private void LoadSettings()
        {

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // The focus flag is held false during loading and set true once the settings are in.
            this.FocusStart = false;


            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent oe = new OpenStatusEvent();
            oe.AllowCancel = false;
            oe.JobGUID = processID;
            oe.Message = "Loading Settings";
            oe.Title = "Loading Settings";
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(oe);
            
            bw.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
            {
                _Password.Load(SettingsImplementationLevel.Current);
            });
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
            {
                // Closes the status dialog opened above by matching its GUID. This handler runs
                // even if Load threw in DoWork, and it then copies whatever PasswordEnabled holds.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                this.Enabled = _Password.PasswordEnabled;
                this.FocusStart = true;

               
            });
            bw.RunWorkerAsync();

          
        }

     

        #endregion

        /// <summary>
        /// Mirrors PasswordEnabled after loading. Save reads it to choose between clearing, keeping
        /// or setting the password.
        /// </summary>
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; OnPropertyChanged("Enabled"); }
        }

        
    }

}
