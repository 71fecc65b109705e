/*
 * Popup view model that lists module repositories for the user to pick and announces the pick
 * through the event aggregator. The constructor builds the list once through LoadSettings, merging
 * fixed HTTP repository entries with repositories read from application-level catalog settings.
 * The view binds to Repositories and Repository. SelectCommand publishes RepositorySelected with
 * the chosen item and then hides the popup. The popup starts hidden, and no item is selected until
 * the user picks one.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using RepositoryDownloader.Events;
using RepositoryDownloader.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using ModuleRepositorySettingItem = PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem;

namespace RepositoryDownloader.ViewModels
{
    public class SelectRepositoryPopupViewModel : PopupViewModelBase, ISelectRepositoryPopupViewModel
    {
        #region Constructor

        public SelectRepositoryPopupViewModel(
            ISelectRepositoryPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry
            )
            : base(view, container, "Select Repository", "Repository Downloader", "SelectModuleRepository", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;

            _SecurityRegistry = securityRegistry;

            // The list is loaded only here, so repositories saved to the settings later are not
            // shown while this instance lives.
            LoadSettings();

            Repository = null;
        }

        #endregion Constructor

        #region Local Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;

        private IUserSecurityPermissions _SecurityRegistry;



        private ObservableCollection<ModuleRepositorySettingItem> _Repositories;

        private ModuleRepositorySettingItem _Repository;

        #endregion Local Variables

        #region Properties

        public ObservableCollection<ModuleRepositorySettingItem> Repositories
        {
            get { return _Repositories; }
            set
            {
                _Repositories = value;
                OnPropertyChanged("Repositories");
            }
        }

        public ModuleRepositorySettingItem Repository
        {
            get { return _Repository; }
            set
            {
                _Repository = value;
                OnPropertyChanged("Repository");
            }
        }

        /// <summary>
        /// Builds a new collection in two passes. The first adds one HTTPRepository-typed item for
        /// each entry in HTTPRepositoryList.Items, taking the path from URL and the description
        /// from Name. The second adds one item for each saved repository, with its provider type
        /// resolved from ProviderName and its values copied by SetItem. With two HTTP entries and
        /// three saved ones, the list holds five items, HTTP entries first.
        /// </summary>
        private void LoadSettings()
        {
            ModuleCatalogSettings settings = new ModuleCatalogSettings(null, _Container);
            // Reads the repositories stored at application level; settings.Repositories below
            // reflects this load.
            settings.Load(SettingsImplementationLevel.Application);

            List<HTTPRepositoryItem> app = HTTPRepositoryList.Items;

            // Every HTTP entry uses this same provider type.
            Type h = typeof(HTTPRepository);

            ObservableCollection<ModuleRepositorySettingItem> items = new ObservableCollection<ModuleRepositorySettingItem>();

            foreach (HTTPRepositoryItem a in app)
            {
                ModuleRepositorySettingItem hitem = new ModuleRepositorySettingItem(_EventAggregator, _Container, h);
                hitem.ModulePath = a.URL;
                hitem.Description = a.Name;

                items.Add(hitem);
            }

            foreach (PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem item in settings.Repositories)
            {
                Type t = PriraVik.Client.Infrastructure.GetTypes.ReturnType(item.ProviderName);
                ModuleRepositorySettingItem ritem = new ModuleRepositorySettingItem(_EventAggregator, _Container, t);
                ritem.SetItem(item);

                items.Add(ritem);
            }

            // Assigning the whole collection raises a single Repositories notification, and the
            // selection is cleared so no stale item stays selected.
            Repositories = items;
            Repository = null;
        }
        #endregion Properties


        #region Commands

        private RelayCommand _SelectCommand;
        /// <summary>
        /// Created on first access and then reused. CanExecute always returns true, so the command
        /// stays enabled; with no selection, a click does nothing and the popup stays open.
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    _SelectCommand = new RelayCommand(param =>
                    {
                        if (_Repository != null)
                        {
                            _EventAggregator.GetEvent<RepositorySelected>().Publish(_Repository);
                            this.WindowState = PopupWindowState.Hidden;
                        }
                    }, param => true);
                }
                return _SelectCommand;
            }
        }


        #endregion Commands
    }
}
