/*
 * Backs the popup that maps an external group name onto an existing internal group. The user types
 * a name and picks a group from GroupDropDown. AddCommand asks the security provider to store the
 * mapping, closes the popup and publishes the new ExternalGroupMapping. CancelCommand closes the
 * popup and publishes a cancel event. Opening the popup triggers a short delayed toggle of
 * FocusStart so the view can move focus. Errors while adding are shown through
 * DisplayMessageEvent.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Contracts;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Security.Configuration.Models;
using PriraVik.Security.Configuration.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace PriraVik.Security.Configuration.ViewModels
{
    public class CreateExternalGroupPopupViewModel : PopupViewModelBase, ICreateExternalGroupPopupViewModel
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        ISecurityProvider _securityProvider;
        GroupItem _SelectedGroup;
        ObservableCollection<GroupItem> _GroupDropDown;

        string _GroupName;
        RelayCommand _AddCommand;
        RelayCommand _CancelCommand;

        /// <summary>
        /// Starts closed; subscribing to its own PropertyChanged lets it react when WindowState
        /// changes.
        /// </summary>
        public CreateExternalGroupPopupViewModel(ICreateExternalGroupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry,
            ISecurityProvider securityProvider)
            : base(view, container, "Create External Group", "Security Configuration", "CreateExternalGroup", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _securityProvider = securityProvider;

            this.PropertyChanged += new PropertyChangedEventHandler(CreateGroupPopupViewModel_PropertyChanged);
        }

        void CreateGroupPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Open)
                {
                    // FocusStart drops to false now and returns to true after the worker finishes,
                    // giving a real false-to-true change the view can react to even if it was
                    // already true.
                    this.FocusStart = false;
                    
                    // Focus on the Name textbox when the window opens
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = false;
                    worker.DoWork += delegate(object s, DoWorkEventArgs args)
                    {
                        System.Threading.Thread.Sleep(50);
                    };

                    // RunWorkerCompleted is raised on the starting thread when that thread has a
                    // synchronization context, such as the WPF dispatcher, so FocusStart is set
                    // there after the roughly 50 ms wait.
                    worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                    {
                        this.FocusStart = true;
                    };

                    worker.RunWorkerAsync();
                }
            }
        }

        public GroupItem SelectedGroup
        {
            get { return _SelectedGroup; }
            set { _SelectedGroup = value; OnPropertyChanged("SelectedGroup"); }
        }

        public ObservableCollection<GroupItem> GroupDropDown
        {
            get
            {
                return _GroupDropDown;
            }
            set
            {
                // Moves the listener from the old list to the new one; the new list must not be
                // null, because the handler is attached to it directly.
                if (_GroupDropDown != null)
                    _GroupDropDown.CollectionChanged -= _GroupDropDown_CollectionChanged;
                _GroupDropDown = value;
                _GroupDropDown.CollectionChanged += _GroupDropDown_CollectionChanged;
                OnPropertyChanged("GroupDropDown");
            }
        }

        /// <summary>
        /// Re-raises GroupDropDown on any change inside the list, so bindings on the property
        /// itself refresh.
        /// </summary>
        void _GroupDropDown_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("GroupDropDown");
        }

        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; OnPropertyChanged("GroupName"); }
        }




        public ICommand AddCommand
        {
            get
            {
                // Created on first read and reused afterwards, so every binding shares one
                // instance.
                if (_AddCommand == null)
                    _AddCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // Nothing happens unless a name is entered and the selected group has
                            // a positive ID; an empty name or a group with ID 0 leaves the popup
                            // open with no message.
                            if (!string.IsNullOrEmpty(GroupName) && SelectedGroup!=null && SelectedGroup.ID>0)
                            {
                               // The provider stores the mapping first and returns the new
                               // external ID used below; if it throws, the popup stays open and
                               // the error is shown.
                               int externalGroupID= _securityProvider.ExternalGroup_Add(GroupName,SelectedGroup.ID);
                                var checkGroup=new Group(SelectedGroup.Name, SelectedGroup.ID);
                                var newGroup = new ExternalGroupMapping(GroupName, 
                                    externalGroupID,checkGroup);

                                this.WindowState = PopupWindowState.Closed;
                                _EventAggregator.GetEvent<ExternalGroupAdd>().Publish(newGroup);

                            }
                        }
                        catch (Exception ex)
                        {
                            Message M = new Message()
                            {
                                MessageContents = ex.Message.ToString(),
                                Title = "Error adding external group"
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(M);
                        }
                    }, (param) =>
                    {
                        // Always enabled, so the check inside the action decides whether anything
                        // happens.
                        return true;
                    });

                return _AddCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        try
                        {
                            // Any exception from closing or publishing is ignored.
                            this.WindowState = PopupWindowState.Closed;
                            _EventAggregator.GetEvent<ExternalGroupCancel>().Publish("cancel");
                        }
                        catch (Exception)
                        {

                        }
                    }, (param) =>
                    {
                        return true;
                    });

                return _CancelCommand;
            }
        }
    }
}
