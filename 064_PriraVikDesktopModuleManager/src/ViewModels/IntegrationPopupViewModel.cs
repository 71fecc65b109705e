// The view model of the "C# Link Modules" screen. The Integration and Development commands of
// ModuleManagerPopupViewModel open it, DevelopmentPopupViewModel derives from it (setting
// VisiblePackages and Restart), and AddIntegrationPopupViewModel registers the modules this
// screen lists and asks it to reload through ReloadCustomModuleListEvent.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Events;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.Views;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.ModuleManager.ViewModels
{
    /// <summary>
    /// Lists the integration (or development) modules registered in the module catalog, opens the
    /// popup that adds more, and removes them again.
    /// </summary>
    public class IntegrationPopupViewModel : PopupViewModelBase, IIntegrationPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private ModuleType _VisiblePackages;
        private ObservableCollection<InstalledPackageListItem> _Packages;
        private RelayCommand _AddCommand;
        private RelayCommand _RemoveCommand;

        public IntegrationPopupViewModel(IIntegrationPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "C# Link Modules", "Module Manager", "IntegrationModules", PopupWindowState.Maximized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            Restart = true;
            VisiblePackages = ModuleType.Integration;
            _EventAggregator.GetEvent<ReloadCustomModuleListEvent>().Subscribe(Changed);
        }

        /// <summary>
        /// Which registered modules are listed: Integration, Development, or both (All).
        /// </summary>
        public ModuleType VisiblePackages
        {
            get { return _VisiblePackages; }
            set
            {
                _VisiblePackages = value;
                OnPropertyChanged("VisiblePackages");
                Caption = value == ModuleType.Development ? "C# Development Modules" : "C# Link Modules";
                LoadPackages();
            }
        }

        /// <summary>
        /// When set, a change to the list restarts the application so the module catalog is read again.
        /// </summary>
        public bool Restart { get; set; }

        public ObservableCollection<InstalledPackageListItem> Packages
        {
            get { return _Packages; }
            set
            {
                _Packages = value;
                OnPropertyChanged("Packages");
            }
        }

        public ICommand AddCommand
        {
            get
            {
                return _AddCommand ?? (_AddCommand = new RelayCommand(param =>
                {
                    var p = _Container.Resolve<AddIntegrationPopupViewModel>();
                    p.ModuleType = VisiblePackages;
                    p.WindowState = PopupWindowState.Maximized;
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(p);
                }, param => true));
            }
        }

        /// <summary>
        /// Takes the package (an InstalledPackageListItem) and its modules out of the module catalog.
        /// </summary>
        public ICommand RemoveCommand
        {
            get
            {
                return _RemoveCommand ?? (_RemoveCommand = new RelayCommand(param =>
                {
                    var item = param as InstalledPackageListItem;
                    if (item == null) return;
                    var catalog = new ModuleCatalog();
                    catalog.Load();
                    catalog.InstalledPackages.RemoveAll(k => k.ID == item.ID);
                    catalog.Modules.RemoveAll(k => k.PackageID == item.PackageID);
                    catalog.Save();
                    Changed("Remove");
                }, param => true));
            }
        }

        private void Changed(string reason)
        {
            LoadPackages();
            if (Restart)
                _EventAggregator.GetEvent<ExitRestartApplication>().Publish("Module Catalog Change Requested Reload");
        }

        private void LoadPackages()
        {
            var catalog = new ModuleCatalog();
            catalog.Load();
            var list = new ObservableCollection<InstalledPackageListItem>();
            foreach (InstalledPackage p in catalog.InstalledPackages.Where(k => Visible(k.PackageType)).OrderBy(k => k.Name))
            {
                list.Add(new InstalledPackageListItem
                {
                    ID = p.ID,
                    Name = p.Name,
                    PackageID = p.PackageID,
                    FileName = p.FileName,
                    Folder = p.Folder,
                    InstallationGroupID = p.InstallationPackageGroupID,
                    InstallDate = p.InstallDate,
                    PublishDate = p.PublishDate,
                    Version = p.Version.ToString(),
                    EnabledVersion = catalog.Modules.Any(k => k.PackageID == p.PackageID && k.Enabled)
                });
            }
            Packages = list;
        }

        private bool Visible(InstalledModuleType type)
        {
            switch (VisiblePackages)
            {
                case ModuleType.Integration: return type == InstalledModuleType.Integration;
                case ModuleType.Development: return type == InstalledModuleType.Development;
                default: return type == InstalledModuleType.Integration || type == InstalledModuleType.Development;
            }
        }
    }
}
