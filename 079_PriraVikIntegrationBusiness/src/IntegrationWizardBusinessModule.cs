/*
 * Declares a non-graphic host module named "Link Business Objects" that keeps the injected
 * container and reports the shared settings path. Initialize and RegisterModuleSecurity are empty,
 * so loading it registers nothing.
 */
using Unity;
using PriraVik.Integration.Business;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Integration.Business
{
    [Module(ModuleName = "Link Business Objects")]
    public class IntegrationWizardBusinessModule : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;
        public IntegrationWizardBusinessModule(IUnityContainer container)
        {
            _container = container;
        }
        public void RegisterModuleSecurity()
        {

        }
        public void Initialize()
        {
            //Nothing to do here
        }
        public string ModuleUniqueGUID { get { return "1FCEA2-5D3C-41F2-994B-DC0AE06D889"; } }
        public string SettingPath { get { return Paths.SettingsPath; } }
        public string ModuleDisplayName { get { return "Link Business Objects"; } }
    }
}
