/*
 * Plugs the shipping feature into a Prism desktop shell. The constructor stores the Unity
 * container, the menu registry and the security registry, and Initialize does the wiring. It maps
 * each view and view-model interface to a concrete class, and keeps a few services as one shared
 * instance per container. It then adds two menu entries and three secured items, where the menu
 * entries and two of the secured items use the same name and key pairs. Last, it registers sixteen
 * address-book fields and a named product-code record, and passes the container to
 * RegisterIntegrationBatch; the properties at the end supply the module's identity, settings path
 * and menu icon.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using Unity.Lifetime;
using PriraVik.Desktop.Shipping.Utilities;
using PriraVik.Desktop.Shipping.ViewModels;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.Shipping.Integration;
using PriraVik.Client.Infrastructure.Security;
using IDispatcher = PriraVik.Desktop.Shipping.Utilities.IDispatcher;

namespace PriraVik.Desktop.Shipping
{
    /// <summary>
    /// The ModuleName on the Module attribute is the name Prism's module catalog sees;
    /// ModuleDisplayName and ModuleUniqueGUID below are separate members and are not read from this
    /// attribute.
    /// </summary>
    [Module(ModuleName = "Shipping")]
    public class ShippingModule : IBaseModule
    {
        #region Private Fields and Constructor

        /// <summary>
        /// Set once in the constructor and used by Initialize and every Register method to add or
        /// resolve registrations.
        /// </summary>
        private IUnityContainer _container;
        /// <summary>
        /// Receives the two menu entries added near the end of the type mappings in Initialize.
        /// </summary>
        private IApplicationMenuRegistry _menus;
        /// <summary>
        /// Receives the three items built in RegisterModuleSecurity.
        /// </summary>
        private ISecuritySecuredItemRegistry _securityRegistry;

        /// <summary>
        /// The constructor only stores its arguments, so none of the module's types can be resolved
        /// from the container until Initialize has run.
        /// </summary>
        public ShippingModule(IUnityContainer container, IApplicationMenuRegistry menuRegistry, ISecuritySecuredItemRegistry security)
        {
            _container = container;
            _menus = menuRegistry;
            _securityRegistry = security;
        }

        #endregion Private Fields and Constructor

        #region Api Functions

        private void RegisterSetupScreens()
        {
            var templateService = _container.Resolve<IConfigurationScreenService>();
        }

        /// <summary>
        /// Registrations run top to bottom, and the helper calls at the end run only after every
        /// type mapping above them exists. A RegisterType call with no lifetime manager is
        /// transient in Unity, so each Resolve of a view or view model returns a new object, and a
        /// popup opened twice does not carry state over.
        /// </summary>
        public void Initialize()
        {
            // register dispatcher wrapper
            this._container.RegisterType<IDispatcher, DispatcherWrapper>();

            // register both modules profile items
            this._container.RegisterType<IModuleProfileItems, ShippingProfileItems>("ShippingUniqueName_20150623");
            // Both profile-item classes map IModuleProfileItems, so each gets its own name; a
            // second unnamed mapping would replace the first instead of adding to it.
            this._container.RegisterType<IModuleProfileItems, ReturnProfileItems>("ReturnUniqueName_20150623");

            // register profile settings service used to grab a persons settings
            this._container.RegisterType<BusinessObjects.Shipping.IProfileSettingsService, BusinessObjects.Shipping.ProfileSettingsService>(new ContainerControlledLifetimeManager());

            this._container.RegisterType<IExpressTagAvailabilityPopupViewModel, ExpressTagAvailabilityPopupViewModel>();
            this._container.RegisterType<IExpressTagAvailabilityPopupView, ExpressTagAvailabilityPopupView>();
            // ContainerControlledLifetimeManager keeps one instance per container, so every
            // consumer that resolves IShippingIntegrationInteractions shares the same object and
            // whatever state it holds.
            this._container.RegisterType<IShippingIntegrationInteractions, ShippingIntegrationInteractions>(new ContainerControlledLifetimeManager());

            this._container.RegisterType<IHoldAtLocationSelectionWindowPopupViewModel, HoldAtLocationSelectionWindowPopupViewModel>();
            this._container.RegisterType<IHoldAtLocationSelectionWindowPopupView, HoldAtLocationSelectionWindowPopupView>();

            this._container.RegisterType<IIORPopupViewModel, IORPopupViewModel>();
            this._container.RegisterType<IIORPopupView, IORPopupView>();

            this._container.RegisterType<IShipmentChargesPopupViewModel, ShipmentChargesPopupViewModel>();
            this._container.RegisterType<IShipmentChargesPopupView, ShipmentChargesPopupView>();

            this._container.RegisterType<IShipmentTrackingNumbersViewModel, ShipmentTrackingNumbersViewModel>();
            this._container.RegisterType<IShipmentTrackingNumbersView, ShipmentTrackingNumbersView>();

            this._container.RegisterType<IDeleteShipmentByTrackingNumberPopupViewModel, DeleteShipmentByTrackingNumberPopupViewModel>();
            this._container.RegisterType<IDeleteShipmentByTrackingNumberPopupView, DeleteShipmentByTrackingNumberPopupView>();

            this._container.RegisterType<ICloseViewModel, CloseViewModel>();
            this._container.RegisterType<ICloseView, CloseView>();

            this._container.RegisterType<IDeleteShipmentPopupViewModel, DeleteShipmentPopupViewModel>();
            this._container.RegisterType<IDeleteShipmentPopupView, DeleteShipmentPopupView>();

            this._container.RegisterType<IPreassignedTrackingNumberPopupViewModel, PreassignedTrackingNumberPopupViewModel>();
            this._container.RegisterType<IPreassignedTrackingNumberPopupView, PreassignedTrackingNumberPopupView>();

            this._container.RegisterType<IHandlingChargesPopupViewModel, HandlingChargesPopupViewModel>();
            this._container.RegisterType<IHandlingChargesPopupView, HandlingChargesPopupView>();

            this._container.RegisterType<ITrackShipmentViewModel, TrackShipmentViewModel>();
            this._container.RegisterType<ITrackShipmentView, TrackShipmentView>();

            this._container.RegisterType<IElectronicTradeDocumentsPopupViewModel, ElectronicTradeDocumentsPopupViewModel>();
            this._container.RegisterType<IElectronicTradeDocumentsPopupView, ElectronicTradeDocumentsPopupView>();

            this._container.RegisterType<IPDDashBoardViewModel, IPDDashBoardViewModel>();
            this._container.RegisterType<IIPDDashBoardView, IPDDashBoardView>();

            this._container.RegisterType<IHoldFileStatusPopupViewModel, HoldFileStatusPopupViewModel>();
            this._container.RegisterType<IHoldFileStatusPopupView, HoldFileStatusPopupView>();

            this._container.RegisterType<IIPDIORViewModel, IPDViewModel>();
            this._container.RegisterType<IPDView, IPDView>();

            this._container.RegisterType<IBrokerViewModel, BrokerViewModel>();
            this._container.RegisterType<IBrokerView, BrokerView>();

            // ShippingViewModel is also the type the main-menu entry below passes to
            // RegisterMenuItem.
            this._container.RegisterType<IShippingViewModel, ShippingViewModel>();
            this._container.RegisterType<IShippingView, ShippingView>();

            // PortMappingDatabaseViewModel is also the type the IPD Port Mappings menu entry below
            // passes to RegisterMenuItem.
            this._container.RegisterType<IPortMappingDatabaseViewModel, PortMappingDatabaseViewModel>();
            this._container.RegisterType<IPortMappingDatabaseView, PortMappingDatabaseView>();

            this._container.RegisterType<IShipAlertViewModel, ShipAlertViewModel>();
            this._container.RegisterType<IShipAlertView, ShipAlertView>();

            this._container.RegisterType<IPriorityAlertViewModel, PriorityAlertViewModel>();
            this._container.RegisterType<IPriorityAlertView, PriorityAlertView>();

            this._container.RegisterType<ICODViewModel, CODViewModel>();
            this._container.RegisterType<ICODView, CODView>();

            this._container.RegisterType<IDryIceViewModel, DryIceViewModel>();
            this._container.RegisterType<IDryIceView, DryIceView>();

            this._container.RegisterType<IHoldAtLocationViewModel, HoldAtLocationViewModel>();
            this._container.RegisterType<IHoldAtLocationView, HoldAtLocationView>();

            this._container.RegisterType<IHomeDeliveryViewModel, HomeDeliveryViewModel>();
            this._container.RegisterType<IHomeDeliveryView, HomeDeliveryOptionsView>();

            this._container.RegisterType<IHazMatViewModel, HazMatViewModel>();
            this._container.RegisterType<IHazMatView, HazMat>();

            this._container.RegisterType<IMPSViewModel, LANNEVELViewModel>();
            this._container.RegisterType<IMPSView, LANNEVELForm>();

            // register as application menu item
            this._menus.RegisterMenuItem(Models.Security.Menu.Name, "Shipping", typeof(ShippingViewModel), Models.Security.Menu.Key, MenuType.MainMenu, MenuDisplayImage);
            // Both menu entries take Name and Key from Models.Security, the same values
            // RegisterModuleSecurity passes to CreateModule, so a menu entry and its secured item
            // should be renamed or re-keyed together. The first entry goes to the main menu, this
            // one to the right-side menu. Each call reads MenuDisplayImage, so two separate frames
            // are built.
            this._menus.RegisterMenuItem(Models.Security.IPDPortMenu.Name, "IPD Port Mappings", typeof(PortMappingDatabaseViewModel), Models.Security.IPDPortMenu.Key, MenuType.RightSideMenu, MenuDisplayImage);

            //Register New View for Advanced Rate All
            this._container.RegisterType<IRateAllPopupViewModel, RateAllPopupViewModel>();
            this._container.RegisterType<IRateAllPopupView, RateAllPopupView>();

            //Register New LTL View for Custom Delivery
            this._container.RegisterType<ILTLCustomDeliveryPopupViewModel, LTLCustomDeliveryPopupViewModel>();
            this._container.RegisterType<ILTLCustomDeliveryPopupViewPopupView, LTLCustomDeliveryPopupViewPopupView>();

            //Register New LTL View for Email Documents
            this._container.RegisterType<ILTLEmailDocumentsPopupViewModel, LTLEmailDocumentsPopupViewModel>();
            this._container.RegisterType<ILTLEmailDocumentsPopupView, LTLEmailDocumentsPopupView>();

            //Register New LTL View for Billing Address Hierarchy Code
            this._container.RegisterType<ILTLBillingAddressPopupViewModel, LTLBillingAddressPopupViewModel>();
            this._container.RegisterType<ILTLBillingAddressPopupView, LTLBillingAddressPopupView>();

            //Register new LabelReprintPopupView
            this._container.RegisterType<ILabelReprintPopupViewModel, LabelReprintPopupViewModel>();
            this._container.RegisterType<ILabelReprintPopupView, LabelReprintPopupView>();

            //Register new ExtendedKeys
            this._container.RegisterType<IIntegrationExtendedKeysPopupViewModel, IntegrationExtendedKeysPopupViewModel>();
            this._container.RegisterType<IIntegrationExtendedKeysPopupView, IntegrationExtendedKeysPopupView>();

            //Register new EditOpenShipment
            this._container.RegisterType<IEditOpenShipmentPopupViewModel, EditOpenShipmentPopupViewModel>();
            this._container.RegisterType<IEditOpenShipmentPopupView, EditOpenShipmentPopupView>();

            //Register new CustomLabels
            this._container.RegisterType<ICustomLabelsPopupViewModel, CustomLabelsPopupViewModel>();
            this._container.RegisterType<ICustomLabelsPopupView, CustomLabelsPopupView>();

            // RegisterAddressAdditionalInformation resolves IExtendedData from the container, so
            // that service must already be registered by the time Initialize reaches this point.
            RegisterModuleSecurity();
            this.RegisterAddressAdditionalInformation();
            this.RegisterProductCode();
            RegisterSetupScreens();
            // This runs last, after every mapping in this method is already in the container.
            RegisterIntegrationBatch.Register(_container);

        }

        /// <summary>
        /// Builds two module items from the Name and Key pairs of Models.Security.Menu and
        /// IPDPortMenu, plus one boolean item named Shipping. It registers all three with the
        /// security registry. The menu entries in Initialize use the same Name and Key values, so
        /// the two places must stay in step.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            var menu = BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key);

            var menuPortDB = BaseSecurityItem.CreateModule(Models.Security.IPDPortMenu.Name, Models.Security.IPDPortMenu.Key);

            // Unlike the two items above, this one takes a literal key string rather than one from
            // Models.Security.
            var commands = BaseSecurityItem.CreateBoolean("Shipping", "8818FF5A-8B82-4365-B636-5D3D4BDF0C7B");

            this._securityRegistry.RegisterSecureItem(menu);
            this._securityRegistry.RegisterSecureItem(commands);
            this._securityRegistry.RegisterSecureItem(menuPortDB);
        }

        /// <summary>
        /// Adds sixteen fields to the IExtendedData service, each under the AddressBook grouping
        /// with a key string and a display label. Entries with a fourth argument attach a type from
        /// BusinessObjects.Shipping (PackageTypes, ServiceType, PaymentTypes or ReturnType) to the
        /// field, and the rest carry only a key and a label. The full key strings all differ, even
        /// where keys share a suffix, as DeptNo, ExpressPaymentType and Weight do, so each field is
        /// identified by its whole key.
        /// </summary>
        public void RegisterAddressAdditionalInformation()
        {
            var extendedDataService = _container.Resolve<IExtendedData>();
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "DeptNo_BBCC4B60-32BE-4BF7-BE7E-9262506FCA1E", "Department"));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "Reference1_730FB490-3839-4AAB-8AD6-C10758F844C6", "Customer Reference"));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "Reference2_A25DB639-4687-49C6-A9D0-D776ADE33BC7", "PO Number"));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "Reference1_07CDC731-B264-42F2-B4E7-3D97C8385F62", "Invoice Number"));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "EXPkgType_D7F668A6-A1AD-4012-B8B9-482B3CFF4A3A", "Express Package Type", typeof(BusinessObjects.Shipping.PackageTypes)));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "ServiceType_AA9F5F7C-7780-45E6-8E33-6F106052FEE5", "Service Type", typeof(BusinessObjects.Shipping.ServiceType)));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "GroundPaymentType_68F57D97-52F6-4950-9CD7-1EC7F720A4B3", "Ground Payment Type", typeof(BusinessObjects.Shipping.PaymentTypes)));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "ExpressPaymentType_BBCC4B60-32BE-4BF7-BE7E-9262506FCA1E", "Express Payment Type", typeof(BusinessObjects.Shipping.PaymentTypes)));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "Weight_BBCC4B60-32BE-4BF7-BE7E-9262506FCA1E", "Package Weight"));
            // From here on the fields belong to return shipments. Most of them mirror an outbound
            // field above with Return in the label, while Return Type and the mailer ID have no
            // outbound counterpart.
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "ReturnType_AA9F5F7C-7780-45E6-8E33-6F106052FEE5", "Return Type", typeof(BusinessObjects.Shipping.ReturnType)));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "ServiceType_RETURN-7780-45E6-8E33-6F106052FEE5", "Return Service Type", typeof(BusinessObjects.Shipping.ServiceType)));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "Weight_Return-32BE-4BF7-BE7E-9262506A1E", "Return Package Weight"));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "GroundPaymentType_Return-52F6-4950-9CD7-1EC70A4B3", "Return Ground Payment Type", typeof(BusinessObjects.Shipping.PaymentTypes)));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "EXPayType_Return-A1AD-4012-B8B9-482BF4A3A", "Return Express Payment Type", typeof(BusinessObjects.Shipping.PaymentTypes)));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "EXPkgType_Return-A1AD-4012-B8B9-482CFF4A3A", "Return Express Package Type", typeof(BusinessObjects.Shipping.PackageTypes)));
            extendedDataService.Add(new ExtendedDataItem(BusinessObjects.ExtendedDataGroupingKeys.AddressBook, "SpMailerID_Return-52F6-4950-9CD7-1EC70A4B3", "Return SmartPost Mailer ID"));
            var count = extendedDataService.Count;
        }

        /// <summary>
        /// Registers one product-code record under a name equal to its own ModuleUniqueID. That is
        /// the same string ModuleUniqueGUID returns, so code that knows the module GUID can resolve
        /// this record by name. ThreeDigitSolutionIdentifierUsed is set alongside a
        /// SolutionIdentifier three characters long.
        /// </summary>
        private void RegisterProductCode()
        {
            var code = new BusinessObjects.ProductCodeSolutionType()
            {
                ModuleName = "Shipping",
                ModuleUniqueID = "389CF5CA-434F-4B22-96D1-F85C2D7516DB",
                SolutionIdentifier = "AAB",
                ThreeDigitSolutionIdentifierUsed = true
            };

            // RegisterInstance with ContainerControlledLifetimeManager keeps this one object for
            // the container's lifetime, so every resolve by this name returns the same record.
            this._container.RegisterInstance<BusinessObjects.IProductCodeSolutionType>(code.ModuleUniqueID, code, new ContainerControlledLifetimeManager());
        }

        #endregion Api Functions

        #region IModuleAdmin Members

        /// <summary>
        /// This literal and ModuleUniqueID in RegisterProductCode are separate copies of the same
        /// string, so changing one means changing the other, or the product-code record can no
        /// longer be found by this GUID.
        /// </summary>
        public string ModuleUniqueGUID => "389CF5CA-434F-4B22-96D1-F85C2D7516DB";

        /// <summary>
        /// Reads Paths.SettingsPath on every access rather than storing a copy.
        /// </summary>
        public string SettingPath => Paths.SettingsPath;

        public string ModuleDisplayName => "Shipping";

        public System.Windows.Media.Imaging.BitmapFrame MenuDisplayImage
        {
            get
            {
                // GetExecutingAssembly returns the assembly that contains this class, so the image
                // is looked up in that assembly and not in the shell that loads it.
                var assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;
                var filePath = "Views/Images/Shipping.png";
                var uri = new Uri(string.Concat(@"pack://application:,,,/", assemblyName, ";component/" + filePath), UriKind.RelativeOrAbsolute);
                // Each get creates a new BitmapFrame and nothing is cached, so every read of the
                // property loads the image again.
                return System.Windows.Media.Imaging.BitmapFrame.Create(uri);
            }
        }

        #endregion IModuleAdmin Members
    }
}
