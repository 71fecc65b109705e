/*
 * Declares the business objects assembly as a Prism module named Beacon Business Objects and
 * supplies the identifier, display name and settings path that IBaseModuleNonGraphic asks for. The
 * Unity container arrives through the constructor and is kept in a field.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Reflection;

namespace PriraVik.Beacon.BusinessObjects
{
    ///<summary>
    /// Module initializer for the business objects module.
    ///</summary>
    [ModuleAttribute(ModuleName = "Beacon Business Objects")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic, IModule
    {

        IUnityContainer _container;

        ///<summary>
        /// Constructor
        ///</summary>      
        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        public void RegisterModuleSecurity()
        {
        }
        ///<summary>
        /// Called by Prism when the module is loaded.
        ///</summary>
        public void Initialize()
        {
            try
            {
            }
            catch (Exception e) { 
                string s = e.Message;
            }
        }


        #region IBaseModuleNonGraphic Members

        /// <summary>
        /// A constant string, so every instance reports the same identifier.
        /// </summary>
        public string ModuleUniqueGUID { get { return "57bda939-ccbd-4aae-85f1-4bed996bfc89"; } }
        /// <summary>
        /// Reads the shared Paths.SettingsPath value on each access rather than storing a copy.
        /// </summary>
        public string SettingPath { get { return Paths.SettingsPath; } }
        public string ModuleDisplayName { get { return "Beacon Business Objects"; } }
        #endregion
    }
}
