/*
 * A Prism module that registers ScriptService in the injected Unity container as the
 * IGenerateCSharpScript implementation. It also reports fixed identity values and the shared
 * settings path.
 */
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Lifetime;

namespace PriraVik.Desktop.ScriptService
{
    [Module(ModuleName = "CSharp Script Service")]
    public class ModuleBootstrapper  : IBaseModuleNonGraphic
    {
        IUnityContainer _container;

        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public void RegisterModuleSecurity()
        {

        }

        public void Initialize()
        {
            // ContainerControlledLifetimeManager makes this container return one shared
            // ScriptService for every resolve of IGenerateCSharpScript.
            _container.RegisterType<PriraVik.Client.Infrastructure.Services.IGenerateCSharpScript, ScriptService>(new ContainerControlledLifetimeManager());
        }

        #region IBaseModule Members
        public string ModuleUniqueGUID
        {
            get { return "ad78307a-9c8b-412c-8eda-5733f00da2f7"; }
        }

        public string SettingPath
        {
            get
            {

                return Paths.SettingsPath;
            }
        }

        public string ModuleDisplayName
        {
            get { return "CSharp Script Service"; }
        }


        #endregion
    }
}
