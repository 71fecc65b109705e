using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Databases.Models;
using PriraVik.Desktop.Databases.Views;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// The FSM Cafe servers of the chosen user, group or global list, through the FSM Cafe
    /// provider: list, add or update the form's server, delete.
    /// </summary>
    public class FSMCafeViewModel : ViewModelBase, IFSMCafeViewModel
    {
        private readonly IEventAggregator _eventaggregator;
        private readonly IUnityContainer _container;
        private readonly ILogger _logger;

        public FSMCafeViewModel(IFSMCafeView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "FSM Cafe")
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
            Items = new ObservableCollection<FSMSServer>();
            CurrentItem = new FSMSServer();
            SecuredSourceList = DatabaseSecurity.PopulateUserGroupList(_container);
            if (SecuredSourceList != null && SecuredSourceList.Count > 0) SelectedSecuredList = SecuredSourceList[0];
        }

        public ObservableCollection<FSMSServer> Items { get; private set; }

        private FSMSServer _CurrentItem;
        public FSMSServer CurrentItem
        {
            get { return _CurrentItem; }
            set { _CurrentItem = value; OnPropertyChanged("CurrentItem"); }
        }

        private ObservableCollection<DatabaseType> _SecuredSourceList;
        public ObservableCollection<DatabaseType> SecuredSourceList
        {
            get { return _SecuredSourceList; }
            set { _SecuredSourceList = value; OnPropertyChanged("SecuredSourceList"); }
        }

        private DatabaseType _SelectedSecuredList;
        public DatabaseType SelectedSecuredList
        {
            get { return _SelectedSecuredList; }
            set { _SelectedSecuredList = value; OnPropertyChanged("SelectedSecuredList"); LoadItems(); }
        }

        private void LoadItems()
        {
            if (SelectedSecuredList == null) return;
            var sItem = DatabaseSecurity.GetItemSecurity(_container, Security.FSMCafeMenu.Key, SelectedSecuredList, SecuredSourceList.ToList());
            var provider = _container.Resolve<IFSMCafeProvider>();
            List<FSMSServer> itemz = new List<FSMSServer>();
            try
            {
                switch (SelectedSecuredList.SelectedType)
                {
                    case DatabaseTypes.Global: itemz = provider.Get(null, new List<int>(), true); break;
                    case DatabaseTypes.GlobalUserGroup: itemz = provider.Get(sItem.UserID, sItem.Groups, true); break;
                    case DatabaseTypes.Group: itemz = provider.Get(null, new List<int> { SelectedSecuredList.ID }, false); break;
                    case DatabaseTypes.User: itemz = provider.Get(sItem.UserID, new List<int>(), false); break;
                }
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            Items.Clear();
            foreach (var i in itemz) Items.Add(i);
        }

        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                return _AddCommand ?? (_AddCommand = new RelayCommand(param =>
                {
                    try
                    {
                        var provider = _container.Resolve<IFSMCafeProvider>();
                        if (CurrentItem.DatabaseID.HasValue) provider.Update(CurrentItem);
                        else
                        {
                            int? user = SelectedSecuredList.SelectedType == DatabaseTypes.User ? (int?)SelectedSecuredList.ID : null;
                            int? group = SelectedSecuredList.SelectedType == DatabaseTypes.Group ? (int?)SelectedSecuredList.ID : null;
                            provider.Insert(CurrentItem, user, group);
                        }
                        CurrentItem = new FSMSServer();
                        LoadItems();
                    }
                    catch (Exception ex)
                    {
                        ShowError(ex);
                    }
                }, param => true));
            }
        }

        private RelayCommand _EditCommand;
        public ICommand EditCommand
        {
            get { return _EditCommand ?? (_EditCommand = new RelayCommand(param => { if (param is FSMSServer) CurrentItem = (FSMSServer)param; }, param => true)); }
        }

        private RelayCommand _DeleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                return _DeleteCommand ?? (_DeleteCommand = new RelayCommand(param =>
                {
                    var s = param as FSMSServer;
                    if (s == null || !s.DatabaseID.HasValue) return;
                    try
                    {
                        _container.Resolve<IFSMCafeProvider>().Delete(s.DatabaseID.Value);
                        Items.Remove(s);
                    }
                    catch (Exception ex)
                    {
                        ShowError(ex);
                    }
                }, param => true));
            }
        }

        private void ShowError(Exception ex)
        {
            _logger.Log(ex.ToString(), "Databases", Priority.High, 0, TraceEventType.Error);
            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { Title = "FSM Cafe", MessageContents = ex.Message });
        }
    }
}
