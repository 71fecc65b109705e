/*
 * Registers the SQL data provider's interface-to-class mappings in a Unity container and describes
 * the module to its host through fixed traits. The container arrives through the constructor and
 * is kept for Initialize, which maps each provider interface to its concrete class. Several
 * classes back more than one interface, among them LocationProvider, AddressBookProvider,
 * DimensionProvider and WebServicesAccountProvider. The trait properties return constants or
 * values built from them, and ModuleSecuredItem combines the display name and GUID into a security
 * key.
 */
namespace PriraVik.Data.SQLProvider
{
    using System;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using Client.Infrastructure;
    using Client.Infrastructure.DataProviders;
    using Client.Infrastructure.Security;
    using Client.Infrastructure.Services;
    using Microsoft.Practices.Prism.Modularity;
    using Unity;
    using UserProfile;

    /// <summary>
    /// The attribute's module name equals ModuleDisplayName; Prism uses ModuleName to identify the
    /// module in its catalog.
    /// </summary>
    [Module(ModuleName = "SQL Data Provider")]

    public class DataProviderModule : IBaseModule
    {
        public DataProviderModule(IUnityContainer container)
        {
            _container = container;
        }
        /// <summary>
        /// Set once by the constructor and read only by Initialize.
        /// </summary>
        IUnityContainer _container;

        public void Initialize()
        {
            // Registrations run in order inside one try block. If one throws, every registration
            // after it is skipped, and the module reports the failure.
            try
            {
                // RegisterType without a lifetime manager uses Unity's default transient lifetime,
                // so each resolve builds a new instance. The two location interfaces therefore get
                // separate LocationProvider objects, not a shared one.
                _container.RegisterType<ILocationProviderNonpostalAwareCityNames, LocationProvider>();
                _container.RegisterType<ILocationProvider, LocationProvider>();
                _container.RegisterType<ICityService, CityService>();
                _container.RegisterType<IDataSourceSettingFileProvider, DataSourceSettingsFileProvider>();

                _container.RegisterType<IIORProvider, IORProvider>();

                _container.RegisterType<IFSMCafeProvider, FSMCafeProvider>();
                _container.RegisterType<IFSMCafeAccountProvider, FSMCafeAccountProvider>();
                _container.RegisterType<ISettingsProvider, SettingsProvider>();
                _container.RegisterType<IAddressBookProvider, AddressBookProvider>();
                _container.RegisterType<IAdddressBookProvider2, AddressBookProvider>();
                _container.RegisterType<ISecurityProvider, RoleProvider>();
                _container.RegisterType<IBoxProvider, DimensionProvider>();
                _container.RegisterType<IDimensionProvider, DimensionProvider>();
                _container.RegisterType<IReferenceProvider, ReferenceProvider>();
                _container.RegisterType<IBrokerProvider, BrokerProvider>();
                _container.RegisterType<ISenderProvider, SenderProvider>();
                _container.RegisterType<ICommodityProvider, CommodityProvider>();
                _container.RegisterType<IFSMSServerProvider, FSMSServerProvider>();
                _container.RegisterType<IHazMatProvider, HazMatProvider>();
                _container.RegisterType<IThirdPartyAccountProvider, ThirdPartyAccountProvider>();
                _container.RegisterType<IImageProvider, ImageProvider>();
                _container.RegisterType<ISmartPostHubProvider, SmartPostProvider>();
                _container.RegisterType<IDatabaseUpdateSeedProvider, SeedProvider>();
                _container.RegisterType<IWebServiceAccountProvider, WebServicesAccountProvider>();
                _container.RegisterType<IProductCodeProvider, ProductCodesProvider>();
                _container.RegisterType<IFreightLineItemsProvider, LTLItemsProvider>();
                _container.RegisterType<IGlobalPersistedDataStoreProvider, GlobalPersistedDataStoreProvider>();
                _container.RegisterType<IDefaultUserProfileProvider, UserProfile.DefaultShippingProfileProvider>();
                _container.RegisterType<IDatabaseSQLProvider, SQLProvider>();
                _container.RegisterType<IAdditionalAccountsProvider, AdditionalAccountsProvider>();
                _container.RegisterType<IAddressGroupProvider, AddressGroupProvider>();
                _container.RegisterType<IProfileItemProvider, UserProfile.ProfileItemProvider>();
                _container.RegisterType<IProfileProvider, UserProfile.ProfileProvider>();
                // Reads a profile over the module defaults (ILoadUserProfile had no implementation).
                _container.RegisterType<ILoadUserProfile, LoadUserProfile>();
                _container.RegisterType<IProviderSourceProvider, ProviderSourceProvider>();
                _container.RegisterType<ISettingFileProvider, SettingsFileProvider>();
                _container.RegisterType<IUserLoadableDatabase, WebServicesAccountProvider>();
                // This is the only named registration here. It is resolved by the name Core
                // Databases, and ResolveAll returns named registrations, so other
                // ICodeFirstMigrateable entries under different names sit alongside it instead of
                // replacing it.
                _container.RegisterType<ICodeFirstMigrateable, UpdateEntity>("Core Databases");
                _container.RegisterType<IGlobalDataStorePersisted, GlobalPresistedDataStore>();
            }
            catch (Exception ex)
            {
                // The failure is thrown on, so the module loader logs it.
                string s = ex.Message;
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

        #region ModuleTraits

        public string ModuleUniqueGUID
        {
            get
            {
                // A fixed literal, so the module identity and the security key built from it are
                // the same on every run.
                return "BCE02F79-D357-4D77-B762-413475B27415";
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
            get
            {
                return "SQL Data Provider";
            }
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // No menu image is supplied; callers receive null.
                return null;
            }
        }

        public SecuredItem ModuleSecuredItem
        {
            get
            {
                // A new SecuredItem is built on each read, so changes made to a returned item do
                // not carry over to the next read.
                SecuredItem item = new SecuredItem();
                // Access to the module is denied unless it is granted explicitly.
                item.DefaultAllowed = false;
                // Spaces are removed from the display name before the GUID is appended, so the key
                // becomes SQLDataProvider_BCE02F79-D357-4D77-B762-413475B27415.
                item.KeyName = this.ModuleDisplayName.Replace(" ", "") + "_" + this.ModuleUniqueGUID;
                item.Description = "Module: " + this.ModuleDisplayName;
                return item;
            }
        }

        public void RegisterModuleSecurity()
        {
        }

        #endregion
    }
}
