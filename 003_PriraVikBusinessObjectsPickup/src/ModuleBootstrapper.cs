using PriraVik.BusinessObjects.Pickup.Models;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Modularity;

namespace PriraVik.BusinessObjects.Pickup
{
    ///<summary>
    /// Module initializer for the pickup business objects: the module that 011's pickup Link
    /// interactions name as their dependency, so that these types load first. It registers nothing.
    ///</summary>
    [ModuleAttribute(ModuleName = ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModuleNonGraphic, IModule
    {
        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
        }

        public string ModuleUniqueGUID { get { return "2f6b8d0e-5c1a-4e7b-9a43-0d8e61c7b512"; } }
        public string SettingPath { get { return Paths.SettingsPath; } }
        public string ModuleDisplayName { get { return ModuleName.Name; } }
    }
}
