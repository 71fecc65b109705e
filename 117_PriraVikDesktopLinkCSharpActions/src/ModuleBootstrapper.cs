/*
 * Sets up the module by registering its types and services in the Unity container and declaring
 * its security item. The constructor only stores the injected dependencies. Initialize runs
 * RegisterViewsAndServices, which registers actions, the logic item, popup views and view models,
 * the settings collection, the wizard extension and services. It resolves three singleton services
 * straight away so they are built when the module loads, then registers security last. The
 * properties return fixed identity values: a GUID, a display name, a log name, the shared settings
 * path and an icon from this assembly's resources.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using System;
using System.Collections.Generic;
using PriraVik.Desktop.Link.CSharpActions.Models;
using PriraVik.Desktop.Link.CSharpActions.Views;
using PriraVik.Desktop.Link.CSharpActions.ViewModels;
using PriraVik.Desktop.Link.CSharpActions.Backup;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Link.CSharpActions
{
    /// <summary>
    /// The attribute's module name is the same string that ModuleDisplayName and LogNames return.
    /// </summary>
    [Module(ModuleName = "Link Script Actions")]
    public class ModuleBootstrapper : IBaseModule
    {
        IUnityContainer _container;
        IRegionManager _regionManager;
        IApplicationMenuRegistry _menus;
        PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
        ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// Only stores the dependencies; nothing is registered until Initialize runs.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container, 
            IRegionManager regionManager,
            IApplicationMenuRegistry menuRegistry,
            PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
            ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;

            _menus = menuRegistry;

            _logger = logger;

            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// Returns the same literal on every call.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "1e44e1eb-c8a0-4cc2-b1df-75bf2a012219"; }
        }


        /// <summary>
        /// Builds a one-item list holding a module-level secured item made from the menu name and
        /// key in Models.Security, and passes the whole list to the registry in one call.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            var items = new List<PriraVik.Client.Infrastructure.Security.SecuredItem>();

            items.Add(PriraVik.Client.Infrastructure.Security.BaseSecurityItem.CreateModule(
                Models.Security.Menu.Name,
                Models.Security.Menu.Key));

            _securityRegistry.RegisterSecureItem(items);
        }

        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;

                // This local shadows the property's name; it holds the image path relative to the
                // assembly root.
                string MenuDisplayImage = "Views/Images/Icon.png";

                var uriSource = new Uri(@"pack://application:,,,/" + assemblyName + ";component/" + MenuDisplayImage, UriKind.RelativeOrAbsolute);

                return System.Windows.Media.Imaging.BitmapFrame.Create(uriSource);
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return "Link Script Actions";
            }
        }

        public string SettingPath
        {
            get
            {
                // Uses the shared infrastructure path rather than a path specific to this module.
                return PriraVik.Client.Infrastructure.Paths.SettingsPath;
            }
        }

        public string[] LogNames
        {
            get
            {
                return new[] { "Link Script Actions" };
            }
        }
        protected void RegisterViewsAndServices()
        {
            // These named registrations let several IAction, ILogicItem, ISettingsCollection,
            // IIntegrationWizardConfigItem and ICSharpScriptActionItem implementations live in one
            // container side by side. The name strings are the keys these entries are registered
            // under, so they must stay unchanged.
            _container.RegisterType<IAction, Actions.ScriptAction>("CSharpScriptAction_201600803_NZ");
            _container.RegisterType<IAction, Actions.DllAction>("AssemblyAction_201600816_NZ");

            _container.RegisterType<ILogicItem, Logic.CSharpLogicItem>("SharpLogicItem_201600816_NZ");

            // Registrations without a lifetime manager use Unity's default transient lifetime, so
            // each resolve returns a new view or view model.
            _container.RegisterType<IScriptLogicPopupViewModel, ScriptLogicPopupViewModel>();

            _container.RegisterType<IScriptActionPopupViewModel, ScriptActionPopupViewModel>();
            _container.RegisterType<IScriptActionPopupView, ScriptActionPopupView>();

            _container.RegisterType<IAssemblyActionPopupViewModel, AssemblyActionPopupViewModel>();
            _container.RegisterType<IAssemblyActionPopupView, AssemblyActionPopupView>();

            _container.RegisterType<ICreateLinkSolutionPopupViewModel, CreateLinkSolutionPopupViewModel>();
            _container.RegisterType<ICreateLinkSolutionPopupView, CreateLinkSolutionPopupView>();

            _container.RegisterType<ISettingsCollection, RebuildLinkScriptsSettings>("LinkScriptSaveSettings");

            // Constants
            _container.RegisterType<IScriptConstantsPopupViewModel, ScriptConstantsPopupViewModel>();
            _container.RegisterType<IScriptConstantsPopupView, ScriptConstantsPopupView>(); 

            _container.RegisterType<IIntegrationWizardConfigItem, ScriptExtension>("ScriptExtensions_20170721");

            // ContainerControlledLifetimeManager keeps one shared instance. The Resolve on the
            // next line builds it now instead of on first use.
            _container.RegisterType<Services.IScriptConstantService, Services.ScriptConstantService>(new ContainerControlledLifetimeManager());
            _container.Resolve<Services.IScriptConstantService>();

            _container.RegisterType<ICSharpScriptActionItem, CSharpScript.GenericScript>("GenericCScript");

            // back up of scripts
            _container.RegisterType<ICSharpScriptBackup, CSharpScriptBackup>();
            _container.RegisterType<ICompliedScriptsService, CompliedScriptsService>(new ContainerControlledLifetimeManager());
            _container.Resolve<ICompliedScriptsService>();

            // Dll
            _container.RegisterType<IAssemblyService, AssemblyService>(new ContainerControlledLifetimeManager());
            _container.Resolve<IAssemblyService>();

            // This one is also a singleton, but it is not resolved here, so it is only created
            // when something first asks for it.
            _container.RegisterType<Services.IToolboxIntegrationDatabases, Services.IntegrationDataSource>(new ContainerControlledLifetimeManager());

            //General
            RegisterBackup();
            // Runs after all the type registrations.
            RegisterModuleSecurity();
        }

        private void RegisterBackup()
        {
        }

        public void Initialize()
        {
            // The only work Initialize does is this call.
            RegisterViewsAndServices();
        }
    }

}
