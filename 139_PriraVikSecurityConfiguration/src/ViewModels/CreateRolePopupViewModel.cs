/*
 * Backs a popup that creates a security role. AddGroupCommand stores the role through the security
 * provider with Role_Add and wraps the returned ID and the name in a RoleModel. It then publishes
 * RoleAddedEvent and closes the popup. CancelCommand closes the popup and publishes RoleCancel.
 * Failures in either command are shown through DisplayMessageEvent. As in the group popup, each
 * opening drops FocusStart and restores it after a short wait. Unlike the group popup, this one
 * updates no tree itself and leaves RoleName unset at construction.
 */
using System;
using PriraVik.Client.Infrastructure;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Security.Configuration.Models;
using PriraVik.Security.Configuration.Views;

namespace PriraVik.Security.Configuration.ViewModels
{
    public class CreateRolePopupViewModel : PopupViewModelBase, ICreateRolePopupViewModel
    {

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private string _RoleName;
        /// <summary>
        /// Unset by the constructor, so it is null until the view writes a value. It is passed
        /// as-is to Role_Add.
        /// </summary>
        public string RoleName
        {
            get
            {
                return this._RoleName;
            }
            set
            {
                this._RoleName = value;
                OnPropertyChanged("GroupName");
            }
        }
        private ISecurityProvider _securityProvider;
        /// <summary>
        /// Starts in the ClosedToRight state and stores the services that the commands use.
        /// </summary>
        public CreateRolePopupViewModel(ICreateRolePopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry, ISecurityProvider securityProvider)
            : base(view, container, "Create Role","Security Configuration","CreateSecurityRole",PopupWindowState.ClosedToRight)
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _securityProvider = securityProvider;

            // Hooks its own notifications so the open transition below can be detected.
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(CreateRolePopupViewModel_PropertyChanged);

        }
        /// <summary>
        /// Reacts when the window opens. FocusStart is dropped, then raised
        /// again after a 50 ms wait on a pool thread. RunWorkerCompleted sets it back on the UI
        /// thread.
        /// </summary>
        private void CreateRolePopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change to Opened starts the focus cycle; a change to a closed state is
            // ignored.
            if ((e.PropertyName == "WindowState") && this.WindowState == PopupWindowState.Opened)
            {

                base.FocusStart = false;
                System.ComponentModel.BackgroundWorker waitThread;
                waitThread = new System.ComponentModel.BackgroundWorker();
                waitThread.WorkerReportsProgress = true;
                waitThread.WorkerSupportsCancellation = false;
                waitThread.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(50);
                };
                waitThread.RunWorkerCompleted += (s, args) =>
                {
                    base.FocusStart = true;
                };
                waitThread.RunWorkerAsync();
            }
        }
        private RelayCommand _AddGroupCommand;
        public System.Windows.Input.ICommand AddGroupCommand
        {
            get
            {
                // Built on first access and then reused for every later binding.
                if (_AddGroupCommand == null)
                {
                    _AddGroupCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // Role_Add runs first to supply the ID. If it throws, no event is
                            // published and the popup remains open.
                            int newRole_ID = this._securityProvider.Role_Add(this.RoleName);
                            // The model takes the provider's ID together with the name that was
                            // sent.
                            RoleModel newRole = new RoleModel(newRole_ID, RoleName);
                            // Subscribers receive the new role as soon as it is stored, because
                            // this popup keeps no list of its own.
                            _EventAggregator.GetEvent<RoleAddedEvent>().Publish(newRole);

                            // Closes only on success; the catch path leaves the window open.
                            this.WindowState = PopupWindowState.ClosedToRight;

                        }
                        catch (Exception ex)
                        {
                            // Any exception, including one raised by a subscriber to
                            // RoleAddedEvent, ends up here and is shown as a message.
                            Message msg = new Message() { MessageContents = ex.Message.ToString(), Title = "Error Adding Role" };
                            this._EventAggregator.GetEvent<Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msg);
                        }
                    },
                    (param) =>
                    {
                        // Always true, so adding is never disabled, even while RoleName is null or
                        // empty.
                        return true;
                    });

                }
                return _AddGroupCommand;

            }
        }
        private RelayCommand _CancelCommandCommand;
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                // Created lazily once, like AddGroupCommand.
                if (_CancelCommandCommand == null)
                {
                    _CancelCommandCommand = new RelayCommand((param) =>
                    {
                        try
                        {

                            // Closes first and then publishes RoleCancel with the fixed text
                            // "Cancel".
                            this.WindowState = PopupWindowState.ClosedToRight;
                            _EventAggregator.GetEvent<RoleCancel>().Publish("Cancel");
                        }
                        catch (Exception ex)
                        {
                            // If closing or publishing throws, the error is shown as a message
                            // rather than propagated.
                            Message msg = new Message() { MessageContents = ex.Message.ToString(), Title = "Error Canceling Role Addition" };
                            _EventAggregator.GetEvent<Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msg);
                        }
                    },
                    (param) =>
                    {
                        return true;
                    });

                }
                return _CancelCommandCommand;

            }
        }
    }

}
