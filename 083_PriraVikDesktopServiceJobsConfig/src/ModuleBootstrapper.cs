using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.ServiceJobs.Services;
using PriraVik.Desktop.ServiceJobs.Configuration.Models;
using PriraVik.Desktop.ServiceJobs.Configuration.ViewModels;
using PriraVik.Desktop.ServiceJobs.Configuration.Views;
using Unity;

namespace PriraVik.Desktop.ServiceJobs.Configuration
{
  /// <summary>
  /// The "Service Configuration" module: a menu item opens the service job list (MainViewModel),
  /// whose popups edit, run and configure the service jobs.
  /// </summary>
  [Microsoft.Practices.Prism.Modularity.Module(ModuleName = ModuleName.Name)]
  public class ModuleBootstrapper : IBaseModule
  {
    private IUnityContainer _container;
    private IApplicationMenuRegistry _menus;
    private ISecuritySecuredItemRegistry _securityRegistry;

    public ModuleBootstrapper(IUnityContainer container, IApplicationMenuRegistry menuRegistry, ISecuritySecuredItemRegistry securityRegistry)
    {
      _container = container;
      _menus = menuRegistry;
      _securityRegistry = securityRegistry;
    }

    public string ModuleUniqueGUID { get { return Security.GUID; } }

    public string SettingPath { get { return Paths.SettingsPath; } }

    public string ModuleDisplayName { get { return ModuleName.Name; } }

    public BitmapFrame MenuDisplayImage
    {
      get
      {
        Uri uri = new Uri("pack://application:,,,/" + Assembly.GetExecutingAssembly().FullName + ";component/Views/Images/Icon.png", UriKind.RelativeOrAbsolute);
        return BitmapFrame.Create(uri);
      }
    }

    public void RegisterModuleSecurity()
    {
      var securedItems = new List<SecuredItem>();
      securedItems.Add(BaseSecurityItem.CreateModule(Security.Menu.Name, Security.Menu.Key));
      _securityRegistry.RegisterSecureItem(securedItems);
    }

    public void Initialize()
    {
      _container.RegisterType<IMainView, MainView>();
      _container.RegisterType<IConfigurationPopupView, ConfigurationPopupView>();
      _container.RegisterType<IEditJobItemPopupView, EditJobItemPopupView>();
      _container.RegisterType<IExecutePopupView, ExecutePopupView>();
      _container.RegisterType<IMainViewModel, MainViewModel>();
      _container.RegisterType<IConfigurationPopupViewModel, ConfigurationPopupViewModel>();
      _container.RegisterType<IEditJobItemPopupViewModel, EditJobItemPopupViewModel>();
      _container.RegisterType<IExecutePopupViewModel, ExecutePopupViewModel>();
      // The job list and the run log the screens resolve; the console service (156) registers the same.
      _container.RegisterType<IServiceJobProvider, ServiceJobList>();
      _container.RegisterType<IServiceLogger, ServiceLoggerz>();

      _menus.RegisterMenuItem(ModuleName.Name, ModuleName.Name, typeof(MainViewModel), Security.Menu.Key, MenuType.AutomationSettings, MenuDisplayImage);
      RegisterModuleSecurity();
    }
  }
}
