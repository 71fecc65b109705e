/*
 * Runs a confirmation popup in which the user must type CONFIRM, PROCEED or YES before the okay
 * action is accepted. Each change to ConfirmText recomputes OkayEnabled, and the okay and cancel
 * commands record a yes or no result and then close the window. The view model listens to its own
 * property changes. Opening the window sets FocusStart to false and back to true after a short
 * background delay. Closing it publishes a ProceedDialogCompleted event carrying the result and
 * UniqueID.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class ProceedPopupViewModel : PopupViewModelBase, IProceedPopupViewModel, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private string _Message;
        private string _ConfirmText;

        /// <summary>
        /// Result reported when the window closes. Okay sets it to true and cancel sets it to
        /// false; it starts as false.
        /// </summary>
        private bool _proceedStatus = false;

        private bool _okayEnabled;
        private string _UniqueID;

        //Commands
        private RelayCommand _OkayCommand;
        private RelayCommand _CancelCommand;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        /// <param name="securityRegistry"></param>
        public ProceedPopupViewModel(IProceedPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Delete All Records?", "Shell", "PurgeDatabasePopup", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Text fields start empty. The popup's initial state is the Closed value passed to the
            // base constructor.
            Message = "";
            Caption = "";
            UniqueID = "";

            // Subscribes to its own change notifications so that WindowState transitions drive
            // focus handling and result publishing. Dispose removes this subscription.
            this.PropertyChanged += new PropertyChangedEventHandler(PurgeDatabasePopupViewModel_PropertyChanged);
        }

        public void Dispose()
        {
            // A new delegate with the same target and method compares equal to the one added in
            // the constructor, so this removes that handler.
            this.PropertyChanged -= new PropertyChangedEventHandler(PurgeDatabasePopupViewModel_PropertyChanged);
        }

        /// <summary>
        /// Message property
        /// </summary>
        public new string Message
        {
            get { return _Message; }
            set
            {
                _Message = value;
                OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Reacts to the popup window being shown or closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PurgeDatabasePopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Both branches react only to WindowState changes. On Open, FocusStart goes false now
            // and true after the worker finishes. On Closed, the current _proceedStatus and
            // UniqueID are published.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                FocusStart = false;

                //Pause
                System.ComponentModel.BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = false;

                worker.DoWork += (s, args) =>
                {
                    // The background thread only waits about 50 ms, so the UI thread is not
                    // blocked during the delay.
                    System.Threading.Thread.Sleep(50);
                };

                //Action on completion
                worker.RunWorkerCompleted += (s, args) =>
                {
                    // RunWorkerCompleted is raised through the synchronization context captured by
                    // RunWorkerAsync, which is the UI thread when the popup is opened from the UI.
                    FocusStart = true;
                };

                worker.RunWorkerAsync();
            }

            else if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Closed)
            {
                //Signal result to calling ViewModel
                _EventAggregator.GetEvent<ProceedDialogCompleted>().Publish(new ProceedStatus() { Status = _proceedStatus, UniqueID = this.UniqueID});
            }
        }

        /// <summary>
        /// Any text in the user input field will be evaluated to enable/disable when confirmation(Execution) occurs
        /// </summary>
        public string ConfirmText
        {
            get { return _ConfirmText; }
            set
            {
                _ConfirmText = value;
                OnPropertyChanged("ConfirmText");

                // The text is trimmed and upper-cased before comparing. For example, " yes "
                // becomes "YES" and enables okay, "yess" disables it, and null disables it without
                // calling Trim.
                if (value == null) this.OkayEnabled = false;
                else if (value.Trim().ToUpper() == "CONFIRM") this.OkayEnabled = true;
                else if (value.Trim().ToUpper() == "PROCEED") this.OkayEnabled = true;
                else if (value.Trim().ToUpper() == "YES") this.OkayEnabled = true;
                else this.OkayEnabled = false;
            }


        }

        /// <summary>
        /// OKAY ENABLED
        /// </summary>
        public bool OkayEnabled
        {
            get { return _okayEnabled; }
            set
            {
                _okayEnabled = value;
                // Raised on every set, even when the value has not changed.
                OnPropertyChanged("OkayEnabled");
            }
        }

        /// <summary>
        /// UNIQUE ID
        /// </summary>
        public string UniqueID
        {
            // This value is passed back unchanged in the completion event, so a receiver can match
            // the result to the request that opened the popup.
            get { return _UniqueID; }
            set
            {
                _UniqueID = value;
                OnPropertyChanged("UniqueID");
            }
        }

        /// <summary>
        /// OkayCommand. Closes the Popup window.
        /// </summary>
        public ICommand OkayCommand
        {
            get
            {
                if (_OkayCommand == null)
                {
                    _OkayCommand = new RelayCommand((param) =>
                    {
                        // The command's can-execute always returns true, so the typed text is
                        // checked again here. Null is treated as empty, which matches none of the
                        // accepted words, and the command then does nothing.
                        var conf = (ConfirmText ?? "").Trim().ToUpper();

                        if (conf == "CONFIRM" || conf == "YES" || conf == "PROCEED")
                        {
                            //close popup
                            this._proceedStatus = true;
                            // The status is set before the window closes because the Closed branch
                            // of the change handler reads _proceedStatus when the WindowState
                            // change is reported.
                            this.WindowState = PopupWindowState.Closed;
                        }
                    },
                    (param) => true);
                }
                return _OkayCommand;
            }
        }

        /// <summary>
        /// CancelCommand. Closes the Popup window. 
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        //close popup
                        this._proceedStatus = false;
                        // Closing this way publishes a false status with the current UniqueID.
                        this.WindowState = PopupWindowState.Closed;
                    },
                    (param) => true);
                }
                return _CancelCommand;
            }
        }
    }


}
