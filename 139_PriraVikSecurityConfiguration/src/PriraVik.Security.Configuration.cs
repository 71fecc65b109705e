/*
 * Plugs the security configuration screens into the host application as a Prism module. Initialize
 * registers the module's secured menu item and maps each popup and configuration view and view
 * model interface to its concrete class in the Unity container. It then adds a "Security" entry to
 * the configuration screen service under the same secured key. The remaining members report the
 * module's fixed GUID, display name and settings path to the host.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Security.Configuration.Models;
using PriraVik.Security.Configuration.ViewModels;
using PriraVik.Security.Configuration.Views;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System.Windows.Media.Imaging;

namespace PriraVik.Security.Configuration
{
    [Module(ModuleName = "Security Configuration")]
    public class SecurityConfigurationModule : IBaseModule
    {
        IUnityContainer _container;
        IApplicationMenuRegistry _menus;
        ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// The container and secured item registry arrive through the constructor and are used only
        /// once Initialize runs.
        /// </summary>
        public SecurityConfigurationModule(IUnityContainer container, IApplicationMenuRegistry menuRegistry, ISecuritySecuredItemRegistry security)
        {
            _container = container;
            _menus = menuRegistry;
            _securityRegistry = security;
        }

        public void Initialize()
        {
            RegisterModuleSecurity();
            // RegisterType without a lifetime manager yields a new instance on every Resolve, so
            // each popup gets its own view and view model.
            _container.RegisterType<IConfigurationModel, ConfigurationViewModel>();
            _container.RegisterType<IConfigurationView, ConfigurationView>();

            _container.RegisterType<ICreateExternalGroupPopupViewModel, CreateExternalGroupPopupViewModel>();
            _container.RegisterType<ICreateExternalGroupPopupView, CreateExternalGroupPopupView>();

            _container.RegisterType<ICreateExternalGroupPopupViewModel, CreateExternalGroupPopupViewModel>();
            _container.RegisterType<ICreateExternalGroupPopupView, CreateExternalGroupPopupView>();

            _container.RegisterType<ICreateGroupPopupViewModel, CreateGroupPopupViewModel>();
            _container.RegisterType<ICreateGroupPopupView, CreateGroupPopupView>();
            _container.RegisterType<ICreateRolePopupViewModel, CreateRolePopupViewModel>();
            _container.RegisterType<ICreateRolePopupView, CreateRolePopupView>();

            _container.RegisterType<ISecuredItemPopupViewModel, SecuredItemPopupViewModel>();
            _container.RegisterType<ISecuredItemPopupView, SecuredItemPopupView>();

            _container.RegisterType<IResetPasswordPopupViewModel, ResetPasswordPopupViewModel>();
            _container.RegisterType<IResetPasswordPopupView, ResetPasswordPopupView>();



            RegisterSetupScreens();
            RegisterModuleSecurity();
        }

        void RegisterSetupScreens()
        {
            // The service is resolved on demand, so it must already be registered in the container
            // by the time Initialize runs.
            IConfigurationScreenService service = _container.Resolve<IConfigurationScreenService>();
            string imagePath = @"/PriraVik.Security.Configuration;component/Views/Images/SecurityIcon.png";

            // The screen is passed the icon's pack URI, the view model type and the module's
            // secured key, the same key that RegisterModuleSecurity registers.
            service.Add("Security", imagePath, typeof(ConfigurationViewModel), Models.Security.Menu.Key);
        }
        public void RegisterModuleSecurity()
        {
            // Builds a module-level secured item from the menu's display name and key and hands it
            // to the registry.
            SecuredItem ModuleMenu = BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key);
            _securityRegistry.RegisterSecureItem(ModuleMenu);
        }
        public string ModuleUniqueGUID
        {
            get
            {
                return Models.Security.GUID;
            }
        }
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }
        public string ModuleDisplayName
        {
            get { return "Security Configuration"; }
        }
        public BitmapFrame MenuDisplayImage
        {
            get { return null; }
        }

    }
}
