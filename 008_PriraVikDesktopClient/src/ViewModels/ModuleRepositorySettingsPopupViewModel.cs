using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
    /// <summary>
    /// Popup that edits the module repository (online catalog) settings: the repository list,
    /// the module and shell default repositories and the update flags. The module manager opens
    /// it by type name after the password check.
    /// </summary>
    public class ModuleRepositorySettingsPopupViewModel : PopupViewModelBase
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private ObservableCollection<ModuleRepositorySettingItem> _Repositories;
        private string _DefaultProviderKey;
        private string _DefaultShellProviderKey;
        private bool _UpdateWithoutPrompt;
        private bool _DoNotInstallUpdates;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;

        public ModuleRepositorySettingsPopupViewModel(IModuleRepositorySettingsPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Module Repository Settings", "Shell", "ModuleRepositorySettings", PopupWindowState.Normal)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            LoadSettings();
        }

        public ObservableCollection<ModuleRepositorySettingItem> Repositories { get { return _Repositories; } set { _Repositories = value; OnPropertyChanged("Repositories"); } }
        public string DefaultProviderKey { get { return _DefaultProviderKey; } set { _DefaultProviderKey = value; OnPropertyChanged("DefaultProviderKey"); } }
        public string DefaultShellProviderKey { get { return _DefaultShellProviderKey; } set { _DefaultShellProviderKey = value; OnPropertyChanged("DefaultShellProviderKey"); } }
        public bool UpdateWithoutPrompt { get { return _UpdateWithoutPrompt; } set { _UpdateWithoutPrompt = value; OnPropertyChanged("UpdateWithoutPrompt"); } }
        public bool DoNotInstallUpdates { get { return _DoNotInstallUpdates; } set { _DoNotInstallUpdates = value; OnPropertyChanged("DoNotInstallUpdates"); } }

        private void LoadSettings()
        {
            var settings = new ModuleCatalogSettings(null, _Container);
            settings.Load();
            Repositories = new ObservableCollection<ModuleRepositorySettingItem>(settings.Repositories);
            DefaultProviderKey = settings.DefaultProviderKey;
            DefaultShellProviderKey = settings.DefaultShellProviderKey;
            UpdateWithoutPrompt = settings.UpdateWithoutPrompt;
            DoNotInstallUpdates = settings.DoNotInstallUpdates;
        }

        /// <summary>
        /// Writes the edited values back to the catalog settings and tells the shell, which
        /// reloads its auto-update flag on OnlineCatalogListSavedEvent.
        /// </summary>
        public void Save()
        {
            var settings = new ModuleCatalogSettings(null, _Container);
            settings.Load();
            settings.Repositories = Repositories.Select(k => k.GetItem()).ToList();
            settings.DefaultProviderKey = DefaultProviderKey;
            settings.DefaultShellProviderKey = DefaultShellProviderKey;
            settings.UpdateWithoutPrompt = UpdateWithoutPrompt;
            settings.DoNotInstallUpdates = DoNotInstallUpdates;
            settings.Save();
            _EventAggregator.GetEvent<OnlineCatalogListSavedEvent>().Publish("Saved online catalogs");
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        (param) =>
                        {
                            // An exception from Save leaves the popup open.
                            Save();
                            WindowState = PopupWindowState.Closed;
                        },
                        (param) => { return true; });
                }
                return _SaveCommand;
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        (param) => { WindowState = PopupWindowState.Closed; },
                        (param) => { return true; });
                }
                return _CancelCommand;
            }
        }
    }
}
