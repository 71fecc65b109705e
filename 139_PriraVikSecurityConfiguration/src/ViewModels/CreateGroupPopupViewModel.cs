/*
 * Backs a popup that creates a child group under the node held in TreeModel. AddGroupCommand first
 * stores the group through the security provider to get its new ID. It then builds a
 * TreeGroupViewModel node and attaches it to the parent's Children, publishes AddGroupEvent, and
 * closes the popup. CancelCommand closes the popup and publishes CancelAddGroupEvent. Any
 * exception in either command becomes a DisplayMessageEvent message. Every time the window state
 * changes to Opened, FocusStart drops to false and returns to true after a short background wait.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Security.Configuration.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace PriraVik.Security.Configuration.ViewModels
{
    public class CreateGroupPopupViewModel : PopupViewModelBase, ICreateGroupPopupViewModel
    {

        private TreeGroupViewModel _treeModel;
        /// <summary>
        /// The parent node for the new group. It must be set before AddGroupCommand runs, because
        /// its ID and Children are read there. If it is null, the resulting exception is caught and
        /// shown as a message.
        /// </summary>
        public TreeGroupViewModel TreeModel
        {
            get
            {
                return this._treeModel;
            }
            set
            {
                this._treeModel = value;
                OnPropertyChanged("TreeModel");
            }
        }
        private string _GroupName;
        /// <summary>
        /// Starts as an empty string from the constructor and is passed unchanged to Group_Add and
        /// to the new TreeGroup.
        /// </summary>
        public string GroupName
        {
            get
            {
                return this._GroupName;
            }
            set
            {
                this._GroupName = value;
                OnPropertyChanged("GroupName");
            }
        }

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private ISecurityProvider _securityProvider;

        /// <summary>
        /// Hands the view and container to PopupViewModelBase with fixed strings and ClosedToRight
        /// as the starting window state.
        /// </summary>
        public CreateGroupPopupViewModel(ICreateGroupPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
                                                                       ILogger logger, IUserSecurityPermissions securityRegistry, ISecurityProvider securityProvider)
            : base(view, container, "Create Group", "Security Configuration","CreateGroupPopupModel", PopupWindowState.ClosedToRight)
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _securityProvider = securityProvider;          
            this.GroupName = "";
            // Listens to its own change notifications so the open transition can be detected.
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(CreateGroupPopupViewModel_PropertyChanged);
        }

        private void CreateGroupPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reacts only when the state becomes Opened, not when it closes or when other
            // properties change.
            if ((e.PropertyName == "WindowState") && this.WindowState == PopupWindowState.Opened)
            {

                // Resetting to false first guarantees a fresh false-to-true change on each
                // opening, even when FocusStart was already true.
                base.FocusStart = false;
                System.ComponentModel.BackgroundWorker waitThread;
                waitThread = new System.ComponentModel.BackgroundWorker();
                waitThread.WorkerReportsProgress = true;
                waitThread.WorkerSupportsCancellation = false;
                waitThread.DoWork += (s, args) =>
                {
                    // The 50 ms sleep runs on a pool thread, so the UI thread is not blocked
                    // during the wait.
                    System.Threading.Thread.Sleep(50);
                };
                waitThread.RunWorkerCompleted += (s, args) =>
                {
                    // When the worker was started from a thread with a synchronization context,
                    // such as the WPF dispatcher, this handler runs back on that thread.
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
                // Created on first access and cached, so every binding shares one command
                // instance.
                if (_AddGroupCommand == null)
                {
                    _AddGroupCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // Storage happens first, so the node below can carry the new ID. If
                            // Group_Add throws, nothing is added to the tree and the popup stays
                            // open.
                            int newGroup_ID = this._securityProvider.Group_Add(this.GroupName, this.TreeModel.ID);
                            TreeGroup tGrp = new TreeGroup() { ID = newGroup_ID, Name = this.GroupName, ParentID = this.TreeModel.ID };
                            TreeGroupViewModel newNode = new TreeGroupViewModel(this._EventAggregator, this._Container, this._Logger, this._securityProvider, tGrp);
                            // The node is attached before publishing, so subscribers to
                            // AddGroupEvent find it already in its parent's Children.
                            TreeModel.Children.Add(newNode);
                            _EventAggregator.GetEvent<AddGroupEvent>().Publish(newNode);

                            // This is reached only after every step above succeeds.
                            this.WindowState = PopupWindowState.ClosedToRight;

                        }
                        catch (Exception ex)
                        {
                            // The popup is left open with GroupName unchanged, so the user can
                            // retry.
                            Message msg = new Message() { MessageContents = ex.Message.ToString(), Title = "Error Adding Group" };
                            _EventAggregator.GetEvent<Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msg);
                        }
                    },
                    (param) =>
                    {
                        // Always executable, so the button is never disabled by this command.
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
                if (_CancelCommandCommand == null)
                {
                    _CancelCommandCommand = new RelayCommand((param) =>
                    {
                        try
                        {

                            // The popup closes before the cancel is published, so subscribers
                            // observe the popup already closed.
                            this.WindowState = PopupWindowState.ClosedToRight;
                            _EventAggregator.GetEvent<CancelAddGroupEvent>().Publish("Cancel");
                        }
                        catch (Exception ex)
                        {
                            Message msg = new Message() { MessageContents = ex.Message.ToString(), Title = "Error Adding Group" };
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
