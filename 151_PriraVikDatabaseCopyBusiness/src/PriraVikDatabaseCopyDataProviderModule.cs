/*
 * Module entry point registered with Prism. It keeps the Unity container passed to its constructor
 * and exposes the module's identifier, settings path and display name. Initialize and
 * RegisterModuleSecurity register nothing with the container.
 */
using System;

using System.Reflection;
using System.Resources;
using System.Windows;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using PriraVik.BusinessObjects.UserProfile;

using PriraVik.Client.Infrastructure;

using PriraVik.DatabaseCopy.Business;
using PriraVik.DatabaseCopy.Business.Profiles;
using PriraVik.DatabaseCopy.Business.Models;


using Unity;


namespace PriraVik.DatabaseCopy.Business
{
    /// <summary>
    /// The name in this attribute differs from ModuleDisplayName; the two are not linked.
    /// </summary>
    [Module(ModuleName = "Database Copy Business Object Model")]
    public class PriraVikDatabaseCopyDataProviderModule : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;
         
        public PriraVikDatabaseCopyDataProviderModule(IUnityContainer container)
        {
            _container = container;
        }


        #region IModule Members

        public void RegisterModuleSecurity()
        {
          
        }

        public void Initialize()
        {
            try
            {
            }
            catch (Exception exc)
            {
                string error = exc.Message;
            }
        }

        public string ModuleUniqueGUID
        {
            get
            {
                return "388d1470-4f75-4db8-b7dd-99f62645fef5";
            }
        }

        /// <summary>
        /// Returns Paths.SettingsPath as it is, with no module-specific subfolder.
        /// </summary>
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        public string ModuleDisplayName
        {
            // Same text as ModuleName.Name but a separate literal, so changing one does not change
            // the other.
            get { return "Database Copy Business Objects"; }
        }



        #endregion
    }
}
