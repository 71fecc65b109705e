/*
 * Registers this business-objects assembly as a Prism module with no user interface. The Unity
 * container is kept from construction, and the security and initialization hooks are empty.
 */
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Modularity;
using Unity;


namespace PriraVik.DataSourceTranslation.BusinessObjects
{
    /// <summary>
    /// The attribute repeats the display name as a literal, as do ModuleDisplayName and
    /// ModuleName.Name, so a rename means editing each place.
    /// </summary>
    [Module(ModuleName = "DataSource Translation Business Objects")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;

        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
        }

        public string ModuleUniqueGUID
        {
            get { return "28e2e32a-4c5b-4a24-a987-f4fd8d5f46aa"; }
        }

        public string SettingPath
        {
            // The settings location is read from the shared Paths class.
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            get { return "DataSource Translation Business Objects"; }
        }
    }
}
