/*
 * Registers the city seeder as a non-graphic Prism module. It stores the container handed in,
 * leaves Initialize and RegisterModuleSecurity empty, and returns fixed identity and settings
 * values.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace SpeedIntlCityTable
{
    /// <summary>
    /// The ModuleName given here is the same text as ModuleDisplayName.
    /// </summary>
    [Module(ModuleName = "Seed Intl City")]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        #region Member Variables

        private IUnityContainer _container;

        #endregion Member Variables

        #region Public Members

        /// <summary>
        /// Initializes a new instance of the ModuleBootstrapper class.
        /// </summary>

        public ModuleBootstrapper(IUnityContainer container)
        {
            // The container comes from the module's construction and is kept for the module's
            // lifetime.
            _container = container;
        }

        public void RegisterModuleSecurity()
        {
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// A constant identifier returned unchanged on every call.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get
            {
                return "c6917b4a-c0e9-44c2-ba02-intlCity";
            }
        }

        public string SettingPath
        {
            get
            {
                // Forwards the shared infrastructure settings path rather than a module-specific
                // one.
                return PriraVik.Client.Infrastructure.Paths.SettingsPath;
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return "Seed Intl City";
            }
        }


        #endregion Public Members

        #region Protected Methods


        #endregion Protected Methods
    }
}
