/*
 * Backs a popup for choosing one module repository. LoadSettings merges the fixed HTTP repository
 * list with the repositories saved in ModuleCatalogSettings into Repositories. The constructor
 * then preselects the entry described as Internal Development Test, if there is one. SelectCommand
 * publishes the chosen item through RepositorySelected and minimizes the popup.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.RepositoryBuilder.Events;
using PriraVik.Desktop.RepositoryBuilder.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ModuleRepositorySettingItem = PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem;

namespace PriraVik.Desktop.RepositoryBuilder.ViewModels
{
    public class SelectRepositoryPopupViewModel : PopupViewModelBase, ISelectRepositoryPopupViewModel
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public SelectRepositoryPopupViewModel(ISelectRepositoryPopupView view, IEventAggregator eventaggregator
        , IUnityContainer container
        , ILogger logger
        , IUserSecurityPermissions securityRegistry) : base(view, container, "Select Repository", "Repository Builder", "SelectModuleRepository", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // LoadSettings ends by clearing Repository, so the preselection has to come after it.
            LoadSettings();

            Repository = null;
            if (Repositories.Count > 0)
            {
                // FirstOrDefault leaves Repository null when no description matches exactly.
                Repository = Repositories.FirstOrDefault(k => k.Description == "Internal Development Test");
            }
        }



        ObservableCollection<ModuleRepositorySettingItem> _Repositories;
        public ObservableCollection<ModuleRepositorySettingItem> Repositories
        {
            get { return _Repositories; }
            set
            {
                _Repositories = value;
                OnPropertyChanged("Repositories");
            }
        }

        ModuleRepositorySettingItem _Repository;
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
        /// HTTP list entries are added first and typed as HTTPRepository; saved catalog entries
        /// follow, each typed from its ProviderName.
        /// </summary>
        private void LoadSettings()
        {
            ModuleCatalogSettings mcs = new ModuleCatalogSettings(null, _Container);
            // Loads the saved catalog settings before their Repositories are read below.
            mcs.Load();
            var hrl = HTTPRepositoryList.Items;
            var t = typeof(HTTPRepository);
            ObservableCollection<ModuleRepositorySettingItem> _Sources = new ObservableCollection<ModuleRepositorySettingItem>();

            foreach (PriraVik.Client.Infrastructure.ModuleRepository.HTTPRepositoryItem hr in hrl)
            {
                var st = new ModuleRepositorySettingItem(_EventAggregator, _Container, t);
                st.ModulePath = hr.URL;
                st.Description = hr.Name;
                _Sources.Add(st);
            }
            foreach (PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem i in mcs.Repositories)
            {
                // GetTypes.ReturnType resolves the provider name to the type that the new item is
                // built with.
                var n = PriraVik.Client.Infrastructure.GetTypes.ReturnType(i.ProviderName);
                var o = new ModuleRepositorySettingItem(_EventAggregator, _Container, n);
                o.SetItem(i);
                // Duplicates are detected by ModulePath only. A catalog entry whose path matches
                // an HTTP entry or an earlier catalog entry is skipped, so the first description
                // seen for a path is kept.
                if (_Sources.Where(k => k.ModulePath == i.ModulePath).Count() < 1)
                {
                    _Sources.Add(o);
                }
            }
            // The list is swapped in as a whole, so one Repositories change is raised.
            Repositories = _Sources;
            Repository = null;
        }




        RelayCommand _SelectCommand;
        public ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    _SelectCommand = new RelayCommand((param) =>
                    {
                        // With nothing selected, the command does nothing and leaves the window
                        // state as it is.
                        if (_Repository != null)
                        {
                            _EventAggregator.GetEvent<RepositorySelected>().Publish(_Repository);
                            this.WindowState = PopupWindowState.Minimized;
                        }
                    },
                                                                                                    (param) => true);
                }
                return _SelectCommand;
            }
        }

    }
}
