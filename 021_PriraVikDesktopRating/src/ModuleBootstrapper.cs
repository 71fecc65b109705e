using System;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Lifetime;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Rating.AsyncOperations;
using PriraVik.Desktop.Rating.Batches;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Services;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Desktop.Rating.ViewModels;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Rating.BusinessObjects.Profiles;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;

namespace PriraVik.Desktop.Rating
{
    /// <summary>
    /// Prism module of the rates screen. The shell (008), the integration GUI (049) and the
    /// import wizard (090) open RatingViewModel by name; this registers it with its popups, the
    /// services they resolve, the rate batches, the profile items and the module's product code.
    /// </summary>
    [Module(ModuleName = ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModule
    {
        private const string MenuKey = "0C4D3C1B-5C1A-4E5B-9C57-2B8A1D0E6F21";

        private readonly IUnityContainer _container;
        private readonly IApplicationMenuRegistry _menus;
        private readonly ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container, IApplicationMenuRegistry menuRegistry, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _menus = menuRegistry;
            _securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID => "8E0B7F4A-2D61-4C3E-A9B5-6F1C2E7D9A30";

        public string SettingPath => Paths.SettingsPath;

        public string ModuleDisplayName => ModuleName.Name;

        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                // A missing or broken icon leaves the menu without an image.
                try
                {
                    string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                    return System.Windows.Media.Imaging.BitmapFrame.Create(new Uri(@"pack://application:,,,/" + assemblyName + ";component/Views/Images/Icon.png", UriKind.RelativeOrAbsolute));
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public void Initialize()
        {
            _container.RegisterType<IDispatcher, DispatcherWrapper>();
            _container.RegisterType<IProcessHelper, ProcessHelper>();

            _container.RegisterType<IAsyncLoadBoxes, AsyncLoadBoxes>();
            _container.RegisterType<IAsyncRebindAddressBook, AsyncRebindAddressBook>();
            _container.RegisterType<IAsyncLookupCityNames, LookupCityNamesAsyncOperation>();
            _container.RegisterType<ILoadBatchesAsyncOperation, LoadBatchesAsyncOperation>();
            _container.RegisterType<ILoadCommoditiesAsyncOperation, LoadCommoditiesAsyncOperation>();
            _container.RegisterType<ILoadProfilesAsyncOperation, LoadProfilesAsyncOperation>();
            _container.RegisterType<ILoadSenderListAsyncOperation, LoadSenderListAsyncOperation>();

            _container.RegisterType<IRatingViewModel, RatingViewModel>();
            _container.RegisterType<IRatingView, RatingView>();
            _container.RegisterType<IRateAllPopupViewModel, RateAllPopupViewModel>();
            _container.RegisterType<IRateAllPopupView, RateAllPopupView>();
            _container.RegisterType<IPrintRateViewModel, PrintRatePopupViewModel>();
            _container.RegisterType<IPrintRatePopupView, PrintRatePopupView>();
            _container.RegisterType<IPrintFSQPopupViewModel, PrintFSQPopupViewModel>();
            _container.RegisterType<IPrintFSQPopupView, PrintFSQPopupView>();
            _container.RegisterType<IShipmentChargesPopupViewModel, ShipmentChargesPopupViewModel>();
            _container.RegisterType<IShipmentChargesPopupView, ShipmentChargesPopupView>();
            _container.RegisterType<IHandlingChargePopupViewModel, HandlingChargePopupViewModel>();
            _container.RegisterType<IHandlingChargePopupView, HandlingChargePopupView>();
            _container.RegisterType<IBrokerPopupViewModel, BrokerPopupViewModel>();
            _container.RegisterType<IBrokerPopupView, BrokerPopupView>();
            _container.RegisterType<IPromptForReferencePopupViewModel, PromptForReferencePopupViewModel>();
            _container.RegisterType<IPromptForReferencePopupView, PromptForReferencePopupView>();
            _container.RegisterType<IRateDisclaimerPopupViewModel, RateDisclaimerPopupViewModel>();
            _container.RegisterType<IRateDisclaimerPopupView, RateDisclaimerPopupView>();
            _container.RegisterType<ISmartPostDetailPopupViewModel, SmartPostDetailPopupViewModel>();
            _container.RegisterType<ISmartPostDetailPopupView, SmartPostDetailPopupView>();
            _container.RegisterType<ISmartPostRateLimitPopupViewModel, SmartPostRateLimitPopupViewModel>();
            _container.RegisterType<ISmartPostRateLimitPopupView, SmartPostRateLimitPopupView>();
            _container.RegisterType<IFreightCapacityMessagePopupViewModel, FreightCapacityMessagePopupViewModel>();
            _container.RegisterType<IFreightCapacityMessagePopupView, FreightCapacityMessagePopupView>();

            // The freight spot quote popup opens only behind its own EULA popup.
            _container.RegisterType<IAcceptEULAPopupViewModel, AcceptEULAPopupViewModel>();
            _container.RegisterType<IAcceptEULAPopupView, AcceptEULAPopupView>();
            _container.RegisterType<IFXFSpotQuotePopupViewModel, LORLEBEXSpotQuotePopupViewModel>();
            _container.RegisterType<IFXFSpotQuotePopupView, LORLEBEXSpotQuotePopupView>();
            _container.RegisterType<IFSQService, FSQService>(new ContainerControlledLifetimeManager());

            _container.RegisterType<ISettingsCollection, FSQSettings>(SettingsName.Name);
            _container.RegisterType<LORLEBEXEulaAcceptedSettings>();
            _container.RegisterType<IModuleProfileItems, RatingProfileItems>(ModuleName.Name);

            // Shipping asks for rates through RateRequestFromShippingEvent; the handler lives as
            // long as the program.
            _container.RegisterType<IRateFromShipping, CreateRateFromShipping>(new ContainerControlledLifetimeManager());
            _container.Resolve<IRateFromShipping>();

            RegisterBatch.RegisterBatches(_container);

            _menus.RegisterMenuItem(ModuleName.Name, ModuleName.Name, typeof(RatingViewModel), MenuKey, MenuType.MainMenu, MenuDisplayImage);
            RegisterModuleSecurity();
            RegisterProductCode();
        }

        public void RegisterModuleSecurity()
        {
            _securityRegistry.RegisterSecureItem(BaseSecurityItem.CreateModule(ModuleName.Name, MenuKey));
        }

        private void RegisterProductCode()
        {
            var code = new BusinessObjects.ProductCodeSolutionType()
            {
                ModuleName = ModuleName.Name,
                ModuleUniqueID = ModuleUniqueGUID,
                SolutionIdentifier = ProductCode.PRODUCT_CODE_SOLUTION_CODE,
                ThreeDigitSolutionIdentifierUsed = ProductCode.PRODUCT_CODE_THREE_DIGIT
            };
            _container.RegisterInstance<BusinessObjects.IProductCodeSolutionType>(code.ModuleUniqueID, code, new ContainerControlledLifetimeManager());
        }
    }
}
