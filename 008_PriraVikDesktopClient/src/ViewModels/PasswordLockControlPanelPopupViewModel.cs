/*
 * Runs a password prompt for the control panel that, each time it is shown, reloads
 * workstation-level security settings in the background and displays the stored security question.
 * Showing the popup resets the success flag, requests focus on the password box and calls Load.
 * Load opens a status dialog, loads the settings off the UI thread, then enables the view and
 * fills Question. LoginCommand compares the PasswordBox contents with the password supplied
 * through PasswordToValidateAgainst or SecurePassword. On a match it publishes a
 * PasswordValidInvalidEvent tagged with PasswordGUID and hides the popup, while hiding without a
 * match publishes the same event with IsValid false, so a dismissed prompt also reports a result
 * for that GUID.
 */
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class PasswordLockControlPanelPopupViewModel : PriraVik.Client.Infrastructure.PopupViewModelBase, IPasswordLockControlPanelPopupViewModel
    {
        IEventAggregator _EventAggregator;
        Unity.IUnityContainer _Container;
        PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        PriraVik.Client.Infrastructure.Settings.BasicControlPanelSecurity _login;
        /// <summary>
        /// Mirrors whether settings have finished loading: false from construction until the first
        /// Load completes, and later showings do not set it back to false.
        /// </summary>
        bool _Enabled;
        private string _Question;
        private string _Answer;
        bool _FocusPassword;
        SecureString _SecurePassword;
        string _PasswordGUID;
        string _Message;
        PriraVik.Client.Infrastructure.RelayCommand _LoginCommand;
        /// <summary>
        /// True only between a matching login and the next showing; the WindowState handler reads
        /// it to decide whether hiding must publish a failed result.
        /// </summary>
        private bool _passwordWasVaid = false;

        /// <summary>
        /// Copied from SecurityQuestions.QUESTIONS at construction and released in Dispose.
        /// </summary>
        private List<string> Questions { get; set; }

        public PasswordLockControlPanelPopupViewModel(IPasswordLockControlPanelPopupView view, IEventAggregator eventaggregator, Unity.IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry, PriraVik.Client.Infrastructure.Settings.BasicControlPanelSecurity l)
            : base(view, container, "Setup Password", "SHELL", "ToolboxControlPanelPassword", PriraVik.Client.Infrastructure.PopupWindowState.Hidden)
        {
            Questions = new List<string>();
            Questions.AddRange(PriraVik.BusinessObjects.SecurityQuestions.QUESTIONS);

            // Service params to local services
            _EventAggregator = eventaggregator;
            _Container = container;
            _login = l;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Init the password parts
            FocusPassword = false;
            _SecurePassword = new SecureString();
            // A new GUID per instance tags every PasswordValidInvalidEvent this popup publishes;
            // the setter lets a caller replace it, and whatever value is current when a result is
            // published is the one sent.
            PasswordGUID = Guid.NewGuid().ToString();
            _passwordWasVaid = false;
            // The view starts disabled with an empty Question; both are filled only when Load's
            // completion handler runs.
            Enabled = false;
            Question = "";
            Answer = "";



            // Setup listeners for window state change
            this.PropertyChanged += PasswordPopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Detaches the WindowState listener so later state changes neither reload settings nor
        /// publish results, then empties the question list; Questions is null afterwards.
        /// </summary>
        public void Dispose()
        {
            this.PropertyChanged -= PasswordPopupViewModel_PropertyChanged;
            if (Questions != null)
                Questions.Clear();

            Questions = null;
        }

        /// <summary>
        /// Runs _login.Load on a BackgroundWorker so the UI thread is not blocked, and brackets the
        /// work with a status dialog; called from the WindowState handler whenever the popup is
        /// shown.
        /// </summary>
        private void Load()
        {
            BackgroundWorker bw = new BackgroundWorker();

            // Create a background worker thread that ReportsProgress &
            // SupportsCancellation
            // Hook up the appropriate events.
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            FocusStart = false;
            // The same processID goes into the StatusDialogOpen below and the StatusDialogCanceled
            // sent on completion, pairing the two events.
            string processID = Guid.NewGuid().ToString();
            {
                PriraVik.Client.Infrastructure.Events.OpenStatusEvent os = new PriraVik.Client.Infrastructure.Events.OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Settings",
                    Title = "Loading Settings",
                };
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(os);
            }

            string guid = System.Environment.MachineName;
            bw.DoWork += (s, args) =>
            {
                // Runs on a thread-pool thread and loads the settings at Workstation level with an
                // empty second argument, filling the _login properties read in the completion
                // handler.
                _login.Load(PriraVik.Client.Infrastructure.Settings.SettingsImplementationLevel.Workstation, "");
            };

            // RunWorkerCompleted is raised on the thread that called RunWorkerAsync when it has a
            // synchronization context, as the UI thread does, so the bound properties below change
            // there; it is raised even if the load threw.
            bw.RunWorkerCompleted += (s, args) =>
            {
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new PriraVik.Client.Infrastructure.Events.StatusCancel() { JobGUID = processID });
                // Assigns true to _login.Enabled first, then the same value to this view model's
                // Enabled.
                Enabled = _login.Enabled = true;
                Question = _login.SecurityQuestion;
                // Clears any answer typed during an earlier showing.
                Answer = "";
                FocusStart = true;
            };
            bw.RunWorkerAsync();
        }

        public string Answer
        {
            get
            {
                return _Answer;
            }
            set
            {
                _Answer = value;
                this.OnPropertyChanged("Answer");
            }
        }

        public string Question
        {
            get
            {
                return _Question;
            }
            set
            {
                _Question = value;
                this.OnPropertyChanged("Question");
            }
        }

        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
                this.OnPropertyChanged("Enabled");
            }
        }

        public bool FocusPassword
        {
            get
            {
                return _FocusPassword;
            }
            set
            {
                _FocusPassword = value;
                this.OnPropertyChanged("FocusPassword");
            }
        }

        /// <summary>
        /// Reacts only to WindowState changes. Hidden without a successful login publishes IsValid
        /// false for _PasswordGUID; any change to a state other than Hidden counts as a showing, so
        /// the flag is cleared, password focus is requested and settings are reloaded each time.
        /// </summary>
        void PasswordPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PriraVik.Client.Infrastructure.PopupWindowState.Hidden)
                {
                    if (!_passwordWasVaid)
                    {
                        PriraVik.Client.Infrastructure.Events.PasswordValidPayload ps = new PriraVik.Client.Infrastructure.Events.PasswordValidPayload();
                        ps.GUID = _PasswordGUID;
                        ps.IsValid = false;
                        _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.PasswordValidInvalidEvent>().Publish(ps);
                    }
                }
                else
                {
                    FocusStart = false;
                    _passwordWasVaid = false;
                    this.FocusPassword = true;
                    Load();
                }
            }
        }

        /// <summary>
        /// The expected password LoginCommand compares against; this setter stores the given
        /// instance itself, while PasswordToValidateAgainst builds a new one.
        /// </summary>
        public SecureString SecurePassword
        {
            get
            {
                return _SecurePassword;
            }
            set
            {
                _SecurePassword = value;
            }
        }

        /// <summary>
        /// Write-only: copies the string character by character into a fresh SecureString that
        /// replaces the expected password; null leaves it empty.
        /// </summary>
        public string PasswordToValidateAgainst
        {
            set
            {
                _SecurePassword = new SecureString();
                if (value != null)
                {
                    foreach (char c in value)
                        _SecurePassword.AppendChar(c);
                }
            }
        }

        public string PasswordGUID
        {
            get
            {
                return _PasswordGUID;
            }
            set
            {
                _PasswordGUID = value;
            }
        }

        public string Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
                OnPropertyChanged("Message");
            }
        }

        /// <summary>
        /// Created on first read and reused afterwards; the second lambda lets it always execute,
        /// and its parameter must be the PasswordBox itself.
        /// </summary>
        public System.Windows.Input.ICommand LoginCommand
        {
            get
            {
                if (_LoginCommand == null)
                {
                    _LoginCommand = new PriraVik.Client.Infrastructure.RelayCommand(
                        param =>
                        {
                            try
                            {
                                if (param is System.Windows.Controls.PasswordBox)
                                {
                                    // The copy is taken before Clear, so the box is emptied on
                                    // every attempt, match or not, while the comparison still has
                                    // the typed value.
                                    SecureString ss = ((System.Windows.Controls.PasswordBox)param).SecurePassword.Copy();
                                    ((System.Windows.Controls.PasswordBox)param).Clear();

                                    // On a match the result is published first, and the flag is
                                    // set before WindowState changes so the hide handler does not
                                    // also send IsValid false.
                                    if (PriraVik.Client.Infrastructure.Authentication.CompareSecureStrings.Compare(ss, _SecurePassword))
                                    {
                                        PriraVik.Client.Infrastructure.Events.PasswordValidPayload ps = new PriraVik.Client.Infrastructure.Events.PasswordValidPayload();
                                        ps.GUID = PasswordGUID;
                                        ps.IsValid = true;
                                        _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.PasswordValidInvalidEvent>().Publish(ps);
                                        _passwordWasVaid = true;
                                        WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Hidden;
                                    }
                                    else
                                    {
                                        _passwordWasVaid = false;
                                        // A mismatch and a wrong parameter both leave by
                                        // exception, so the catch below shows the exception text
                                        // to the user and sets FocusStart.
                                        throw new Exception("Invalid password.");
                                    }
                                }
                                else
                                {
                                    throw new Exception("Error: Password box was not returned to login command.");
                                }
                            }
                            catch (Exception exc)
                            {
                                // Any failure, including one thrown by the comparison, becomes a
                                // message titled Password instead of propagating out of the
                                // command.
                                PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message()
                                {
                                    Title = "Password",
                                    MessageContents = exc.Message.ToString(),
                                };
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                                FocusStart = true;
                            }
                        },
                    param => true);
                }
                return _LoginCommand;
            }
        }
    }
}
