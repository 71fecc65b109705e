/*
 * Prism module entry point that wires the service availability feature into the host's Unity
 * container. The host builds it with the container and then calls Initialize, which maps
 * IAvailableService to AvailableService so later resolutions get that implementation. The other
 * members report fixed identity and name strings and the module's settings folder.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Shipping.ServiceAvailability.Services;

namespace PriraVik.Shipping.ServiceAvailability
{
    [Module(ModuleName = "Service Availability")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;

        public ModuleBootstrapper(IUnityContainer container)
        {
            _container = container;
        }

        #region IBaseModuleNonGraphic Members
        public void RegisterModuleSecurity()
        {
            
        }
        #endregion

        #region IModule Members

        /// <summary>
        /// Any exception from registration is caught and only its message is read into a local, so
        /// module loading goes on even if the mapping was not made.
        /// </summary>
        public void Initialize()
        {
            try
            {
                _container.RegisterType<IAvailableService, AvailableService>();
            }
            catch (Exception ex)
            {

                string s = ex.Message;
            }
        }

        #endregion


        #region IBaseModuleNonGraphic Members


        public string ModuleUniqueGUID
        {
            get { return "c9873cf9-f18d-4d79-80d0-636f5e6959f2"; }
        }

        #endregion

        #region IBaseModuleNonGraphic Members


        /// <summary>
        /// Reading this runs Paths.SettingsPath, which creates the module folders if they are
        /// missing.
        /// </summary>
        public string SettingPath
        {
            get { return Paths.SettingsPath; }
        }

        #endregion

        #region IBaseModuleNonGraphic Members


        public string ModuleDisplayName
        {
            get { return "Service Availability"; }
        }

        #endregion
    }
}
