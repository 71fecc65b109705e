/*
 * Makes the seed-city code loadable as a non-graphic Prism module named by ModuleName.Name. The
 * constructor keeps the injected container. Initialize and RegisterModuleSecurity are empty, so
 * loading the module registers no types and sets up no security. The remaining members report a
 * fixed unique id, the shared settings path and the display name.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using SeedCities.Models;




namespace SeedCities
{
    [Module(ModuleName = ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;


        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;

            
        }

        #region IModule Members
        public void RegisterModuleSecurity()
        {
       
        }
        #endregion region


        public void Initialize()
        {

        }

 
        public string ModuleUniqueGUID
        {
            get
            {
                return "c6917b4a-c0e9-44c2-ba02-adb2a1445100";
            }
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
            get { return ModuleName.Name; }
        }


    }
}
