/*
 * Prism module with no user interface that registers the EULA SQL data provider and its schema
 * migrator in the Unity container when it is initialized, so other code can resolve them by
 * interface.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.EULA.BusinessObjects.DataProviders;
using PriraVik.EULA.SQLProvider.Providers;
using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace PriraVik.EULA.SQLProvider
{
	[Module(ModuleName="EULA SQLProvider")]
	public class DataProviderModule : IBaseModuleNonGraphic 
    {
        private IUnityContainer _container;

        public DataProviderModule(IUnityContainer container)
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
                _container.RegisterType<IEULAProvider, EULAProvider>();
                // The named registration lets this migrator sit beside other ICodeFirstMigrateable
                // registrations in the same container instead of replacing them.
                _container.RegisterType<ICodeFirstMigrateable, UpdateDatabase>("PriraVik.EULA.SQLProvider Update Provider 89ab4a18-6521-40b6-84da-9d6d32089064");
            }
            catch (System.Exception ex)
            {
                var x = ex.Message;
            }
        }
        /// <summary>
        /// Each of these properties returns a fixed identifier or display string, and the settings
        /// path comes from the shared Paths value.
        /// </summary>
        public string ModuleUniqueGUID { get { return "550ffd66-834a-41a3-9ff2-b89efa03ec94"; } }
        public string SettingPath { get { return Paths.SettingsPath; } }
        public string ModuleDisplayName { get { return "EULA SQLProvider"; } }
        #endregion

	}
}
