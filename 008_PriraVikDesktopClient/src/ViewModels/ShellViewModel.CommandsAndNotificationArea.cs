/*
 * Drives the shell's menus, login and logout, exit and restart, popups, notification strip and
 * integration timer. Most actions resolve a view model or service from _container and then publish
 * an event on _eventAggregator, usually OpenPopupWindow, so the shell opens the window. Work
 * started off the UI thread is pushed back through Application.Current.Dispatcher before it
 * touches the UI. Commands are built lazily on first read and cached in backing fields. Bound
 * properties raise OnPropertyChanged, and derived flags also raise the names of the values they
 * feed.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Integration.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.UnityExtensions;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Printing;
using System.Reflection;
using System.Security.Permissions;
using System.Timers;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Client.ViewModels
{
    public partial class ShellViewModel : BaseViewModel
    {
        /// <summary>
        /// Recomputes menu visibility from UserPermissions across the configure, toolbar and
        /// database menus. For example, a secured item with KeyName "X" and IsDiabled true hides
        /// every menu item whose SecurityKey is "X". Menu items whose key matches no secured item
        /// stay visible. When several secured items share a key, the last one in SecuredItems
        /// decides.
        /// </summary>
        private void UpdateMenuSecurity()
        {
            // Every item is first made visible so that items hidden under a previous user's
            // permissions do not stay hidden when the new permissions lack that key.
            foreach (var item in ConfigureMenuItems)
            {
                item.IsVisible = true;
            }

            foreach (var item in ToolbarMenuItems)
            {
                item.IsVisible = true;
            }

            foreach (var item in DatabasesMenuItems)
            {
                item.IsVisible = true;
            }


            foreach (PriraVik.Client.Infrastructure.Security.SecuredItem item in UserPermissions.SecuredItems)
            {
                foreach (var subitem in ConfigureMenuItems)
                {
                    if (subitem.SecurityKey == item.KeyName)
                    {
                        subitem.IsVisible = !item.IsDiabled;
                    }
                }

                foreach (var menuitem in ToolbarMenuItems)
                {
                    if (menuitem.SecurityKey == item.KeyName)
                    {
                        menuitem.IsVisible = !item.IsDiabled;
                    }
                }

                foreach (var menuitem in DatabasesMenuItems)
                {
                    if (menuitem.SecurityKey == item.KeyName)
                    { 
                        menuitem.IsVisible = !item.IsDiabled;
                    }
                }
            }

            // Bindings are refreshed only after all three menu lists have their final visibility.
            MenuUpdateBindings();
        }


        // Authentication and Login
        private void AuthenticationCanceled(string s)
        {
            ClearUsersPermissions();
            AuthenticatedUser.Clear();
            UserLoggedInName = "Unauthenticated";
            // Must run after UserLoggedInName changes, because Today embeds the user name and
            // would otherwise keep showing the old one.
            FormatToday();

            // The resolved commands object is stored in _commands, which CloseDoc later uses to
            // close single views.
            _commands = _container.Resolve<IApplicationCommands>();
            if (_commands != null)
                _commands.CloseAllViews();
        }

        /// <summary>
        /// Gets/Sets the permissions for the logged in user.
        /// </summary>
        public PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions UserPermissions
        {
            get { return _UserPermissions; }
            set
            {
                _UserPermissions = value;
                OnPropertyChanged("UserPermissions");
            }
        }

        private void ClearUsersPermissions()
        {
            // Clears the permissions instance that the container returns for
            // IUserSecurityPermissions.
            PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions uss = _container.Resolve<PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions>();
            uss.Clear();
        }



        private void ApplicationWaitStarted(string s)
        {
            // Wait-start and wait-stop events switch the pulsing image on and off; the string
            // payload is not used.
            PulseImage = true;
        }

        private void ApplicationWaitStopped(string s)
        {
            PulseImage = false;
        }

        private void ExitAndRestartShell(string message)
        {
            try
            {
                // The restarter path is CoreLibraryPath followed by \ToolboxRestart.exe, and its
                // existence is checked when this method runs, not when the queued action executes.
                string restarter = Paths.CoreLibraryPath + @"\ToolboxRestart.exe";

                if (File.Exists(restarter))
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The restarter is launched before Shutdown so that it is already running
                        // when this process exits.
                        System.Diagnostics.Process.Start(restarter);

                        Application.Current.Shutdown();
                    }));
                }
                else
                {
                    // Without the restarter the user is told to restart by hand and the message is
                    // logged, but the application still shuts down.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        string msg = "The application restarter could not be found in the core library path.  You will need to manually restart the application on exit.\n\nSorry for the inconvenience.";
                        MessageBox.Show(msg, "Restart Error", MessageBoxButton.OK, MessageBoxImage.Error, System.Windows.MessageBoxResult.OK);
                        LogItem(msg);


                        Application.Current.Shutdown();
                    }));

                }
            }
            catch (Exception er)
            {

            }
        }

        /// <summary>
        /// Popup a window to display read-only text.
        /// </summary>
        /// <param name="dts"></param>
        private void DisplayTextString(PriraVik.Client.Infrastructure.Events.ViewTextItem dts)
        {
            // A fresh popup is resolved each time and given the item's text and caption before
            // OpenPopupWindow is published.
            TextViewerPopupViewModel popup = _container.Resolve<TextViewerPopupViewModel>();
            popup.Text = dts.Text;
            popup.Caption = dts.TitleName;
            _eventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(popup);
        }
        private void DisplayDocument(string file)
        {
            // An existing file opens in the XPS viewer popup and the method returns. Otherwise a
            // "File Error" message is published whose body is "XPS file missing." followed by a
            // newline and the path.
            if (File.Exists(file))
            {
                XPSViewerPopupViewModel popup = _container.Resolve<XPSViewerPopupViewModel>();
                popup.FileName = file;
                _eventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(popup);

                return;
            }
            PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message();
            message.Title = "File Error";
            message.MessageContents = "XPS file missing.\n" + file;
            _eventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
        }

        private void _dateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Each timer tick refreshes the date text and then removes completed batches.
            FormatToday();

            BatchesRemoveCompleted();
        }
        private void FormatToday()
        {

            string d = DateTime.Now.ToShortDateString();
            string td = DateTime.Now.ToString("dddd");

            // Today holds three lines: the full weekday name from "dddd", the short date in the
            // current culture, and the logged-in user name.
            Today = td + Environment.NewLine + d + Environment.NewLine + UserLoggedInName;
        }

        public void CloseDoc(object o)
        {
            // Depends on _commands having already been assigned, for example by
            // AuthenticationCanceled.
            _commands.CloseView(o);

        }

        public void NewMessage(PriraVik.Client.Infrastructure.Message m)
        {
            // The popup is built on the UI dispatcher because messages can arrive from any thread.
            // The title, body and the focus and close GUIDs are copied from the message.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                MessageViewModel popup = _container.Resolve<MessageViewModel>();
                if (popup != null)
                {
                    popup.Message = m.MessageContents;
                    popup.Caption = m.Title;
                    popup.FocusID = m.FocusEventGUID;
                    popup.CloseEventID = m.CloseEventGUID;
                }
                // The container's result is published whether or not it was null.
                _eventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(popup);

            }));
        }
        private void uu()
        {
        }


        /// <summary>
        /// Gets the ControlPanelCommand command.
        /// </summary>
        public ICommand ControlPanelCommand
        {
            get
            {
                if (_ControlPanelCommand == null)
                {
                    // Built once on first read and cached. Each execution runs the access check on
                    // a BackgroundWorker, so the password prompt does not block the command call.
                    _ControlPanelCommand = new RelayCommand(param =>
                    {
                        // This captured local carries the DoWork decision to RunWorkerCompleted,
                        // which runs only after DoWork has finished.
                        bool status = false;

                        BackgroundWorker bw = new BackgroundWorker();
                        bw.WorkerReportsProgress = true;
                        bw.WorkerSupportsCancellation = false;
                        bw.DoWork += (s, args) =>
                        {
                                // Logged-out users are always prompted, and an exception from the
                                // prompt counts as a refusal. Logged-in users are prompted only
                                // when NotifyProductCodeOnExit is true and are let through
                                // otherwise.
                                if (!AuthenticatedUser.IsAuthenticated)
                                {
                                    try
                                    {
                                        PriraVik.Client.Infrastructure.Services.ICICPasswordBoxService cicPopup = _container.Resolve<PriraVik.Client.Infrastructure.Services.ICICPasswordBoxService>();
                                        status = cicPopup.Show();
                                    }
                                    catch(Exception er)
                                    {
                                        status = false;
                                    }
                                }
                                else
                                {
                                    if (!NotifyProductCodeOnExit)
                                    {
                                        status = true;
                                    }
                                    else
                                    {
                                        PriraVik.Client.Infrastructure.Services.ICICPasswordBoxService cicPopup = _container.Resolve<PriraVik.Client.Infrastructure.Services.ICICPasswordBoxService>();
                                        status = cicPopup.Show();
                                    }
                                }
                        };
                        bw.RunWorkerCompleted += (s, args) =>
                        {
                                // On approval, the quick links are closed with "setup" and then
                                // the configuration screen popup is opened. On refusal, nothing
                                // happens.
                                if (status)
                                {
                                    _eventAggregator.GetEvent<QuickLinksClosed>().Publish("setup");
                                    ConfigurationScreenPopupViewModel popup = _container.Resolve<ConfigurationScreenPopupViewModel>();
                                    _eventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                                }
                        };

                        bw.RunWorkerAsync();

                    }, param => true);
                }
                return _ControlPanelCommand;
            }
        }
        /// <summary>
        /// Displays the configuraton window and handles configuration changes.
        /// </summary>
        public void OpenSettings()
        {
            try
            {
                // Collects the display names of every registered IIntegration, then adds wizard
                // items prefixed "Wizard: ". The list is sorted with the default string comparer,
                // so "Wizard: Alpha" sorts by its leading "W".
                List<string> availableIntegrationList = new List<string>();
                foreach (IIntegration service in Container.ResolveAll<IIntegration>())
                {
                    availableIntegrationList.Add(service.IntegrationDisplayName);
                }


                // Wizard Integrations
                try
                {
                    IIntegrationWizardEngine wizardEngine = Container.Resolve<IIntegrationWizardEngine>();

                    if (wizardEngine != null)
                    {
                        List<IntegrationWizardItem> wizItems = wizardEngine.GetWizardIntegrations();
                        if (wizItems != null)
                        {
                            foreach (IntegrationWizardItem wizItem in wizItems)
                            {
                                availableIntegrationList.Add("Wizard: " + wizItem.Name);
                            }
                        }
                    }
                }
                catch (Exception erWizard)
                {
                }

                availableIntegrationList.Sort();
            }
            catch (Exception er)
            {
            }


            // The configuration popup opens whether or not the list building succeeded. A failure
            // to resolve or publish it shows the exception message in a message box.
            try
            {
                ConfigurationScreenPopupViewModel popup2 = _container.Resolve<ConfigurationScreenPopupViewModel>();
                _eventAggregator.GetEvent<OpenPopupWindow>().Publish(popup2);

            }
            catch (Exception er)
            {
                string xer = er.Message.ToString();
                MessageBox.Show(xer);
            }
        }

        #region Settings

        /// <summary>
        /// Get the current settings context.
        /// </summary>
        ISettingsContext CurrentSettingsContext
        {
            get
            {
                ISettingsContext context = null;
                CommonServiceLocator.IServiceLocator locator = CommonServiceLocator.ServiceLocator.Current;
                {
                    // The context is fetched through the global ServiceLocator rather than
                    // _container.
                    context = locator.GetInstance<ISettingsContext>();

                    // Only an empty string is replaced by the local machine name; any other value,
                    // including null, is kept.
                    if (context.MachineName == "")
                    {
                        context.MachineName = Environment.MachineName;
                    }
                }

                return context;
            }
        }
        #endregion Settings

        #region Authentication 

        /// <summary>
        /// Gets the Authenticate command.
        /// </summary>
        public ICommand AuthenticateCommand
        {
            get
            {
                if (_AuthenticateCommand == null)
                {
                    // Cancels any current session by publishing AuthenticationCanceled before
                    // loading the core authentication settings for this machine.
                    _AuthenticateCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Cancel 
                            _eventAggregator.GetEvent<AuthenticationCanceled>().Publish("cancel");

                            ISettingsProvider DataProvider = _container.Resolve<ISettingsProvider>();
                            AuthenticationSettings settings = new AuthenticationSettings(DataProvider, this._container);

                            // Load the Authenticaiton provider setting...
                            settings.Load(SettingsImplementationLevel.Core, Environment.MachineName);

                            // Check if authentication is required..
                            SettingItem sAuthUse = settings.GetSettingItem("BF9E7A0F-9DA8-4ED0-B1B6-E101EAB82931");

                            // When the authentication-use setting is true, the provider setting
                            // names which registered IAuthorize to use. Otherwise the user is
                            // logged in without a provider.
                            if (sAuthUse.ValueBool == true)
                            {
                                this.AuthenticationRequired = true;

                                _AuthenticationProvider = settings.GetSettingItem("E79D3608-B105-47C3-8062-551734243B2E").Value;
                                IAuthorize au = null;
                                IEnumerable<IAuthorize> auth = _container.ResolveAll<IAuthorize>();
                                foreach (IAuthorize ui in auth)
                                {
                                    // Type.ToString gives the namespace-qualified type name, so
                                    // the setting must hold that form. The last match wins, and
                                    // with no match au stays null, which routes to the
                                    // machine-account path.
                                    if (ui.GetType().ToString() == _AuthenticationProvider)
                                        au = ui;
                                }
                                AuthenticateUser(au);
                            }
                            else
                            {
                                AuthenticateUser(null);
                            }
                        }
                        catch (Exception er)
                        {
                            string x = er.Message.ToString();
                            MessageBox.Show(x);
                        }
                    }, param => true);
                }
                return _AuthenticateCommand;
            }
        }

        /// <summary>
        /// Pops up the login window and attempts to login the user.
        /// </summary>
        private void AuthenticateUser(IAuthorize ia)
        {
            // Without a provider, a pseudo-user named after the machine with UserId -1 is marked
            // authenticated and passed straight to AuthenticationCompleted.
            if (ia == null)
            {
                AuthenticationRequired = false;
                PriraVik.Client.Infrastructure.Authentication.User u = new PriraVik.Client.Infrastructure.Authentication.User();
                u.UserName = Environment.MachineName;
                u.FullName = Environment.MachineName;
                u.IsAuthenticated = true;
                u.UserId = -1;

                AuthenticationCompleted(u);
            }
            else
            {
                // With a provider, the login view model is focused and shown as the
                // "Authentication Required" popup.
                IAuthenticationViewModel au = _container.Resolve<IAuthenticationViewModel>();
                au.FocusUserItem();
                AuthenticationRequired = true;

                IApplicationCommands _command = _container.Resolve<IApplicationCommands>();
                _command.OpenPopupView("Authentication Required", au);
            }
        }

        /// <summary>
        /// Gets the cancel authentication command.
        /// </summary>
        public ICommand AuthenticateCancelCommand
        {
            get
            {
                if (_AuthenticateCancelCommand == null)
                {
                    // Publishes the cancel event first, so the logged-out reset happens before the
                    // "Logout" authentication request is raised.
                    _AuthenticateCancelCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Cancel 

                            _eventAggregator.GetEvent<AuthenticationCanceled>().Publish("cancel");
                            _eventAggregator.GetEvent<AuthenticationRequested>().Publish("Logout");
                        }
                        catch (Exception er)
                        {
                        }
                    }, param => true);
                }
                return _AuthenticateCancelCommand;
            }
        }

        #endregion Authentication

        #region Exit Restart

        /// <summary>
        /// Gets the exit and restart command.
        /// </summary>
        public ICommand ExitRestartCommand
        {
            get
            {
                if (_ExitRestartCommand == null)
                {
                    _ExitRestartCommand = new RelayCommand(param =>
                    {
                        var service = Container.Resolve<PriraVik.Client.Infrastructure.Services.IUpdateOccuring>();
                        // While updates are downloading or installing, exiting is refused with a
                        // message. Otherwise the restart path runs.
                        if (service.Updating)
                        {
                            PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message();
                            message.Title = "Exit Canceled";
                            message.MessageContents = "Application updates are being downloaded and installed.\n\nPlease do not attempt to close the application.";
                            EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                        }
                        else
                        {
                            // No update in progress.  Close application...
                            ExitAndRestartShell("exit restart command");
                        }
                    }, param => true);
                }
                return _ExitRestartCommand;
            }
        }

        /// <summary>
        /// Gets the exit application command.
        /// </summary>
        public ICommand ExitApplicationCommand
        {
            get
            {
                if (_ExitApplicationCommand == null)
                {
                    _ExitApplicationCommand = new RelayCommand(param =>
                    {
                        var service = Container.Resolve<PriraVik.Client.Infrastructure.Services.IUpdateOccuring>();
                        if (service.Updating)
                        {
                            PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message();
                            message.Title = "Exit Canceled";
                            message.MessageContents = "Application updates are being downloaded and installed.\n\nPlease do not attempt to close the application.";
                            EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                        }
                        else
                        {
                            object o = param;
                            // The global exit command is executed first, and the shell then closes
                            // only if CanExecute returns true or no commands are registered. For
                            // example, with zero registered commands it always shuts down, and
                            // with one that reports CanExecute false it stays open.
                            PriraVik.Client.Infrastructure.GlobalCommands.ExitApplicationCommand.Execute(null);
                            if (PriraVik.Client.Infrastructure.GlobalCommands.ExitApplicationCommand.CanExecute(null) || (PriraVik.Client.Infrastructure.GlobalCommands.ExitApplicationCommand.RegisteredCommands.Count == 0))
                            { 
                               Application.Current.Shutdown();
                            }
                       }
                        
                    }, param => true);
                }
                return _ExitApplicationCommand;
            }
        }
        public DelegateCommand ExitCommand { get; set; }

        #endregion Exit Restart

        #region NotificationArea.

        public string NotificationText
        {
            get { return _NotificationText; }
            set
            {
                _NotificationText = value;
                OnPropertyChanged("NotificationText");
            }
        }

        public SolidColorBrush NotificationBrush
        {
            get { return _NotificationBrush; }
            set
            {
                _NotificationBrush = value;
                OnPropertyChanged("NotificationBrush");
            }
        }

        public bool NotificationProgressVisible
        {
            get { return _NotificationProgressVisible; }
            set
            {
                _NotificationProgressVisible = value;
                OnPropertyChanged("NotificationProgressVisible");
            }
        }

        public int NotificationTextSize
        {
            get { return _NotificationTextSize; }
            set
            {
                _NotificationTextSize = value;
                OnPropertyChanged("NotificationTextSize");
                // Also raises NotificationAreaShowClose. UpdateNotificationArea sets the size
                // right after the text, so the close button re-reads the new text.
                OnPropertyChanged("NotificationAreaShowClose");
            }
        }

        public bool NotificationAreaShowClose
        {
            get
            {
                // Derived from NotificationText: whitespace-only text such as "   " gives false,
                // just as null or empty text does. Assigned values are ignored.
                return !string.IsNullOrWhiteSpace(NotificationText);
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets the CloseNotifyAreaCommand command.
        /// </summary>
        public System.Windows.Input.ICommand CloseNotifyAreaCommand
        {
            get
            {
                if (_CloseNotifyAreaCommand == null)
                {
                    _CloseNotifyAreaCommand = new RelayCommand(param =>
                    {
                        // The NotificationText setter does not raise NotificationAreaShowClose, so
                        // it is raised here to hide the close button.
                        NotificationText = null;
                        OnPropertyChanged("NotificationAreaShowClose");

                    }, param => true);
                }
                return _CloseNotifyAreaCommand;
            }
        }
        #endregion Stuff

        public enum IntegrationAction
        {
            Subscribe,
            Unsubscribe,
            Select, 
            Unselect
        }

        #region Timer

        /// <summary>
        /// Enable or disable the visibility of the Integration Timer Icon.
        /// </summary>
        public bool TimerVisible
        {
            get { return _TimerVisible; }
            set
            {
                _TimerVisible = value;
                OnPropertyChanged("TimerVisible");
            }
        }


        /// <summary>
        /// Enable Timer
        /// </summary>
        public System.Windows.Input.ICommand EnableTimerCommand
        {
            get
            {
                if (_EnableTimerCommand == null)
                {
                    _EnableTimerCommand = new RelayCommand(param =>
                    {
                        // Setting TimerEnabled and then publishing its new value tells subscribers
                        // to TimerChangeStatus to start the integration timer.
                        TimerEnabled = true;

                        this._eventAggregator.GetEvent<TimerChangeStatus>().Publish(TimerEnabled);

                    }, param => true);
                }
                return _EnableTimerCommand;
            }
        }

        /// <summary>
        /// Disable Timer
        /// </summary>
        public System.Windows.Input.ICommand DisableTimerCommand
        {
            get
            {
                if (_DisableTimerCommand == null)
                {
                    _DisableTimerCommand = new RelayCommand(param =>
                    {
                        TimerEnabled = false;
                        this._eventAggregator.GetEvent<TimerChangeStatus>().Publish(TimerEnabled);

                    }, param => true);
                }
                return _DisableTimerCommand;
            }
        }

        /// <summary>
        /// ShowTimerIcon and SetTimerStatus only set the properties and, unlike the timer commands,
        /// publish nothing.
        /// </summary>
        private void ShowTimerIcon(bool s)
        {
            TimerVisible = s;
        }
        private void SetTimerStatus(bool s)
        {
            TimerEnabled = s;
        }

        public bool TimerEnabled
        {
            get { return _TimerEnabled; }
            set
            {
                _TimerEnabled = value;
                OnPropertyChanged("TimerEnabled");

            }
        }

        #endregion Timer

        #region Menus and Toolbars.

        public bool NewInstallMenuVisible
        {
            get
            {
                // True only when both MenuVisible and QuickLinksVisible are true. Each of those
                // setters also raises this name, so either change refreshes it.
                return (this.MenuVisible == true && this.QuickLinksVisible == true) ? true : false;
            }
        }

        public bool MenuVisible
        {
            get { return _MenuVisible; }
            set
            {
                _MenuVisible = value;
                OnPropertyChanged("MenuVisible");
                OnPropertyChanged("NewInstallMenuVisible");
            }
        }

        public bool QuickLinksVisible
        {
            get { return _QuickLinksVisible; }
            set
            {
                _QuickLinksVisible = value;
                OnPropertyChanged("QuickLinksVisible");
                OnPropertyChanged("NewInstallMenuVisible");
            }
        }

        public bool TabsVisible
        {
            get { return _TabsVisible; }
            set
            {
                _TabsVisible = value;
                OnPropertyChanged("TabsVisible");
            }
        }

        private void UpdateNotificationArea(NotificationAreaPayload p)
        {
            try
            {
                // All updates run on the UI dispatcher, so payloads can be sent from any thread.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // A null payload clears the text to empty and hides the progress bar. The
                    // brush, size and read-more values are left as they were.
                    if (p == null)
                    {
                        NotificationText = "";
                        NotificationProgressVisible = false;
                        return;
                    }

                    try
                    {
                        NotificationText = p.Text;
                        NotificationBrush = p.Brush;
                        NotificationTextSize = p.FontSize;
                        NotificationMoreTextVisible = p.DisplayReadMoreText;
                        // The read-more text and title go straight into fields without
                        // notification, because they are read only when
                        // NotificationAreaMoreTextCommand runs.
                        _NotificationAreaMoreText = p.ReadMoreText;
                        _NotificationAreaTitle = p.ReadMoreTextTitle;
                        NotificationProgressVisible = p.ProgressBar;
                    }
                    catch (Exception err)
                    {
                    }

                }));
            }
            catch (Exception err)
            {

            }

        }

        public bool NotificationMoreTextVisible
        {
            get { return _NotificationMoreTextVisible; }
            set
            {
                _NotificationMoreTextVisible = value;
                OnPropertyChanged("NotificationMoreTextVisible");
            }
        }

        /// <summary>
        /// Gets the NotificationAreaMoreTextCommand command.
        /// </summary>
        public System.Windows.Input.ICommand NotificationAreaMoreTextCommand
        {
            get
            {
                if (_NotificationAreaMoreTextCommand == null)
                {
                    _NotificationAreaMoreTextCommand = new RelayCommand(param =>
                    {
                        // Sends the stored read-more text and title as a ViewTextItem on the
                        // DisplayTextString event.
                        this._eventAggregator.GetEvent<DisplayTextString>().Publish(new ViewTextItem { Text = _NotificationAreaMoreText, TitleName = _NotificationAreaTitle });

                    }, param => true);
                }
                return _NotificationAreaMoreTextCommand;
            }
        }

        private void ClearNotificationArea(string s)
        {
            // The read-more and progress flags are written to their backing fields, while the
            // command below nulls the text and refreshes the close button.
            _NotificationAreaTitle = "";
            _NotificationAreaMoreText = "";
            _NotificationMoreTextVisible = false;
            _NotificationProgressVisible = false;

            CloseNotifyAreaCommand.Execute(null);

        }

        /// <summary>
        /// Called to exit the application
        /// </summary>.
        void Exit()
        {
            MessageBox.Show("Exit Shell");
        }

        /// <summary>
        /// Determines whether the ExitCommand command can execute.
        /// </summary>
        /// <returns>Returns true if the command can execute, otherwise returns false.</returns>
        bool CanExit()
        {
            return true;
        }
        #endregion Menus and Toolbars.

    }
}
