/*
 * Registers, in one dependency-injection container, everything a shipping-integration wizard
 * module needs: named C# script hooks, quick-create events, actions, logic items, shipping events,
 * popup views and view models, and a few shared singletons. Initialize is the only entry point
 * shown, and it calls RegisterViewsAndServices. That method adds every mapping in a fixed order,
 * builds some singletons at once, and then registers the module's single secured item with the
 * security registry. The constructor receives the container and registry that this later work
 * depends on. The remaining members return fixed values: the module's identifier, display name,
 * menu icon, settings path and log names.
 */
using Unity.Lifetime;
using PriraVik.BusinessObjects.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Modules;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Logic;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using Security = PriraVik.Client.Infrastructure.Security;
using ObjectSetterGUI = PriraVik.Desktop.ObjectSetter.GUI;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction
{

    /// <summary>
    /// The module name given to the attribute is the same text that ModuleDisplayName returns and
    /// that LogNames holds, so a rename has to change all three places.
    /// </summary>
    [Module(ModuleName = "Link Shipping Interactions")]
    public class ModuleBootstrapper : IBaseModule
    {
        /// <summary>
        /// These dependencies are readonly and set only in the constructor, so every method of one
        /// instance uses the same container and registries.
        /// </summary>
        readonly IUnityContainer _container;
        readonly IRegionManager _regionManager;
        readonly IApplicationMenuRegistry _menus;
        readonly ILogger _logger;


        /// <summary>
        /// The null initializer is always overwritten, because the constructor assigns this
        /// readonly field from its securityRegistry parameter.
        /// </summary>
        readonly ISecuritySecuredItemRegistry _securityRegistry = null;

        /// <summary>
        /// The container supplies all five arguments when it builds the module, so each of these
        /// interfaces must already be registered before this module is created.
        /// </summary>
        public ModuleBootstrapper(IUnityContainer container, IRegionManager regionManager, IApplicationMenuRegistry menuRegistry, ILogger logger, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _regionManager = regionManager;
            _menus = menuRegistry;
            _logger = logger;
            _securityRegistry = securityRegistry;
        }

        /// <summary>
        /// Returns the same constant string on every read. Nothing in this class reads it.
        /// </summary>
        public string ModuleUniqueGUID
        {
            get { return "e356ecc1-982f-474d-97db-8bf44799e31a"; }
        }

        /// <summary>
        /// Builds a list holding one module-level secured item and hands the whole list to the
        /// registry in a single call. RegisterViewsAndServices also calls this method, as its last
        /// step.
        /// </summary>
        public void RegisterModuleSecurity()
        {
            List<Security.SecuredItem> secureItems = new List<Security.SecuredItem>();

            // The item's name and key come from the Menu member of the module's own
            // Models.Security type. That type is written out in full because the alias Security
            // refers to the infrastructure namespace.
            secureItems.Add(Security.BaseSecurityItem.CreateModule(PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.Security.Menu.Name,
                PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.Security.Menu.Key));

            _securityRegistry.RegisterSecureItem(secureItems);
        }

        public BitmapFrame MenuDisplayImage
        {
            get
            {
                // The executing assembly is this module's assembly, so the icon is looked up among
                // this assembly's own resources and not in the host application.
                string baseName = Assembly.GetExecutingAssembly().FullName;
                // This relative path must match the location of an icon compiled as a resource
                // into this assembly.
                string image = @"Views/Images/Icon.png";

                // The URI follows the WPF pack scheme: the application authority, then the
                // assembly name, then ";component/", then the resource path.
                Uri imageSource = new Uri("pack://application:,,,/" + baseName + ";component/" + image, UriKind.RelativeOrAbsolute);

                // Every read builds a new Uri and a new BitmapFrame. Nothing is cached between
                // reads.
                return BitmapFrame.Create(imageSource);
            }
        }

        public string ModuleDisplayName
        {
            get
            {
                return "Link Shipping Interactions";
            }
        }

        /// <summary>
        /// Returns the shared infrastructure value Paths.SettingsPath rather than a path that
        /// belongs only to this module.
        /// </summary>
        public string SettingPath
        {
            get
            {
                return Paths.SettingsPath;
            }
        }

        /// <summary>
        /// Every read returns a new one-element array, so a caller that changes the array does not
        /// change what later reads return.
        /// </summary>
        public string[] LogNames
        {
            
            get
            {
                string[] LoggedNames = new string[] { "Link Shipping Interactions" };

                return LoggedNames;
            }

        }

        /// <summary>
        /// Called from Initialize. It fills the container in this order: script hooks, popups,
        /// eagerly built singletons, quick-create events, batch types, actions, events, and the
        /// logic resolver. It then calls RegisterBackup and finally RegisterModuleSecurity. The
        /// security item is registered only after every container mapping has succeeded.
        /// </summary>
        protected void RegisterViewsAndServices()
        {
            #region added to do Scripts
            // An exception from any registration ends this try block and is passed on to the
            // module loader. Every registration after the failing one is skipped, including
            // RegisterBackup and RegisterModuleSecurity at the end.
            try
            {
                // Each hook is a named mapping of ICSharpScriptActionItem, and the string is its
                // key. Names are matched exactly, including case, so a lookup must use
                // "C#AfterCOnfirm" exactly as written. Registering a name that is already present
                // for this interface replaces the earlier mapping.
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterAddPackageToShipment>("C#AfterAddPackageToShipment");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterAddressBookInsert>("C#AddressInsertEvent");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterAddressBookSendToReturnsScreen>("C#SendToReturnScreen");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterAddressBookSendToScreen>("C#SendToScreen");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterAddressBookUpdate>("C#UpdateAddressBook");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterAddressVerification>("C#AfterAV");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterBatch>("C#AfterBatch");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterClearShipScreen>("C#AfterClear");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterCloneFromHold>("C#AfterCloneHOld");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterClose>("C#AfterClose");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterConfirmShipment>("C#AfterCOnfirm");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterCreateReturnShipment>("C#AfterCreateReturn");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterCreateShipment>("C#AfterCreateShipment");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterDeleteFromHold>("C#AfterDeleteFromHold");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterDeletePackage>("C#AfterDeletePackage");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterDeleteShipment>("C#AfterDeleteShipment");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterHoldFileStatusChanged>("C#AfterHoldFileStatusChanged");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterIPDConfirm>("C#AfterIPDConfirm");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterIPDCreate>("C#AfterIPDCreate");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterIPDDelete>("C#AfterIPDDelete");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterOpenShipIDGeneration>("C#AfterOSID");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterProcessHoldFile>("C#AfterHoldFileProcess");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterSentToHold>("C#AfterSentTOHold");
                // Before-hooks follow the After-hooks. The pairing is by class name only; the two
                // keys of a pair do not share a pattern, for example "C#BeforeAddressInsert" here
                // and "C#AddressInsertEvent" for the after-hook.
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeAddressBookInsert>("C#BeforeAddressInsert");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeAddressBookUpdate>("C#BeforeAddressBookUpdate");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeAddressSentToReturnsScreen>("C#AddressSentToReturns");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeAddressSentToShipScreen>("C#BeforeSentToShip");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeAddressVerification>("C#BeforeAddressVerification");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeBatchItem>("C#BeforeBatchItem");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeClearScreen>("C#BeforeClearScreen");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeCloneHoldFile>("C#CloneHOldFile");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeClose>("C#BeforeClose");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeConfirmShipment>("C#ConfirmShipment");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeCreateShipment>("C#BeforeCreateShipment");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeDeleteFromHold>("C#BeforeDeleteFromHold");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeDeletePackage>("C#BeforePackage");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeDeleteShipment>("C#BeforeDeleteShipment");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeHoldFileStatusChanged>("C#BeforeHoldFileChanged");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeIPDConfirm>("C#BeforeIPDConfirm");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeIPDCreate>("C#BeforeIPDCreate");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeIPDDelete>("C#BeforeIPDDelete");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeProcessHoldFile>("C#ProcessHoldFile");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeProcessReturnShipment>("C#BeforeProcessReturnShipment");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeReturnTakenFromScreen>("C#BeforeReturnTakenFromScreen");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeSendToHold>("C#BeforeSendToHold");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeBatchSendToHold>("C#BeforeBatchSendToHold");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeLabelFilePrint>("C#BeforeLabelFilePrint");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeShipmentPackageProcessed>("C#BeforeShipPackageProcessed");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeShipmentTakenFromScreen>("C#BeforeShipmentTakenFromScreen");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeUniqueIDCreated>("C#UniqueIDCreated");

                // These four hooks cover batch errors and reprocessing of shipments and returns.
                // They are neither Before nor After hooks.
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BatchReturnError>("C#BatchReturnError");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BatchShipmentError>("C#BatchShipmentError");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BatchReprocessReturnError>("C#BatchReprocessReturnError");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BatchReprocessShipmentError>("C#BatchShipmentReprocessError");

                // The key here repeats the class name exactly, spelling included, so a lookup must
                // use that same spelling.
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeShipmentAndPacakgeProcessed>("C#BeforeShipmentAndPacakgeProcessed");
                // C# hooks that nothing registered; BeforeShipEvent stays out (repeats BeforeCreateShipment's hook), AfterAddPackageCreateShipment is an empty class.
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterAddLANNEVELPackage>("C#AfterAddLANNEVELPackage");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterDeleteLANNEVELPackage>("C#AfterDeleteLANNEVELPackage");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.AfterEditLANNEVELPackage>("C#AfterEditLANNEVELPackage");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeAddLANNEVELPackage>("C#BeforeAddLANNEVELPackage");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeAddPackageToShipment>("C#BeforeAddPackageToShipment");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeDeleteLANNEVELPackage>("C#BeforeDeleteLANNEVELPackage");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeEditLANNEVEL>("C#BeforeEditLANNEVEL");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforeEditLANNEVELPackageComplete>("C#BeforeEditLANNEVELPackageComplete");
                _container.RegisterType<ICSharpScriptActionItem, CSharpRegistrations.BeforePrintAsYouGo>("C#BeforePrintAsYouGo");





                // No lifetime manager is given, so every resolve creates a new view and a new view
                // model. Each time the popup opens it starts from fresh state.
                _container.RegisterType<ICallCSharpIntegrationSettingsPopupViewModel, CallCSharpIntegrationSettingsPopupViewModel>();
                _container.RegisterType<ICallCSharpIntegrationSettingsPopupView, CallCSharpIntegrationSettingsPopupView>();
                #endregion

                #region Commodity Popup
                // The commodity selection popup uses the same transient pattern, so its view model
                // holds no state between openings.
                _container.RegisterType<ICommoditySelectionPopupViewModel, CommoditySelectionPopupViewModel>();
                _container.RegisterType<ICommoditySelectionPopupView, CommoditySelectionPopupView>();
                #endregion

                // Registered as a single instance per container and resolved immediately, so the
                // wizard is constructed during module initialization and not on first use. Every
                // interface its constructor takes must already be registered above this line,
                // because Unity cannot build an unregistered interface.
                _container.RegisterType<IShippingIntegrationWizard, Integration>(new ContainerControlledLifetimeManager());
                _container.Resolve<IShippingIntegrationWizard>();

                // Same eager singleton pattern. Building the object here runs its constructor
                // during Initialize, and any later resolve returns that same object.
                _container.RegisterType<IRegisterEvents, RegisterEvents>(new ContainerControlledLifetimeManager());
                _container.Resolve<IRegisterEvents>();

                // A third eager singleton. Whatever its constructor needs must be resolvable at
                // this point in the sequence.
                _container.RegisterType<IIntegrationWizardBeforeObjectService, IntegrationWizardBeforeObjectService>(new ContainerControlledLifetimeManager());
                _container.Resolve<IIntegrationWizardBeforeObjectService>();


                #region QuickeCreate
                // Quick-create events are named mappings of IEventQuickCreate. Each key must be
                // unique for this interface; a repeated key would replace the earlier class.
                _container.RegisterType<IEventQuickCreate, CreateUnlinkedShipmentImport>("UnlinkedShipImport_20161207");
                _container.RegisterType<IEventQuickCreate, ShipmentExportUnlinked>("UnlinkedShipExport_20161207");

                _container.RegisterType<IEventQuickCreate, ShippingImport>("ShippingImport_05042015");
                _container.RegisterType<IEventQuickCreate, ReturnImport>("ReturnImport_05042015");
                _container.RegisterType<IEventQuickCreate, ShipmentDelete>("DeleteShipmentExport_05042015");
                _container.RegisterType<IEventQuickCreate, ShipmentExport>("CreateShipmentExport_05042015");
                _container.RegisterType<IEventQuickCreate, AfterShipmentLookupFocusWeight>("AfterShipmentFocus_05042015");

                _container.RegisterType<IEventQuickCreate, Rerate>("ReRateAfterShipment_05042015");
                _container.RegisterType<IEventQuickCreate, AfterShipmentLookupReadWeight>("AfterImportScaleRead_05042015");
                _container.RegisterType<IEventQuickCreate, ProcessAfterImport>("ProcessAfterImport_05042015");
                _container.RegisterType<IEventQuickCreate, CheckScreenPriorToShip>("CheckScreenPriorToShip_072915");
                _container.RegisterType<IEventQuickCreate, CheckObjectPriorToProcess>("CheckObjectPriorToShip_072915");

                // The same named quick-create pattern continues. The key here and the LTL import
                // key below add entries; they do not replace the earlier ones.
                _container.RegisterType<IEventQuickCreate, AfterClearIntegrationLookup>("AfterShipScreenClear_20160310");

                _container.RegisterType<IEventQuickCreate, LTLShippingImport>("LTLShipImport_20160310");

                #endregion

                #region Batch Commodities
                // Singleton resolved immediately, so all popups and actions that resolve this
                // collection share one instance and see the same contents.
                _container.RegisterType<IBatchCommoditiesCollection, BatchCommoditiesCollection>(new ContainerControlledLifetimeManager());
                _container.Resolve<IBatchCommoditiesCollection>();

                // The add-packages popup is transient, but the package collection below is a
                // singleton. Each new popup therefore works on the same shared collection.
                _container.RegisterType<IAddPackagesToShipmentPopupViewModel, AddPackagesToShipmentPopupViewModel>();
                _container.RegisterType<IAddPackagesToShipmentPopupView, AddPackagesToShipmentPopupView>();

                // Shared in the same way as the commodities collection and built now, so it exists
                // before any action that uses it is resolved.
                _container.RegisterType<IBatchPackageCollection, BatchPackageCollection>(new ContainerControlledLifetimeManager());
                _container.Resolve<IBatchPackageCollection>();



                // The re-rate setup popup pair and the batch auto-process popup pair below are
                // both transient.
                _container.RegisterType<IRerateActionSetupPopupViewModel, RerateActionSetupPopupViewModel>();
                _container.RegisterType<IRerateActionSetupPopupView, RerateActionSetupPopupView>();

                _container.RegisterType<IShippingBatchAutoProcessPopupViewModel, ShippingBatchAutoProcessPopupViewModel>();
                _container.RegisterType<IShippingBatchAutoProcessPopupView, ShippingBatchAutoProcessPopupView>();
                #endregion


                // Each resolver is mapped without a name, so a plain resolve of the interface
                // finds it. The action that goes with it is a named IAction.
                _container.RegisterType<Actions.IClearResolver, ClearResolver>();
                _container.RegisterType<IAction, ClearShippingScreen>("clear shipping screen");

                // The hold-file resolver is mapped without a name, like the clear resolver, and is
                // paired with the named send-to-hold action registered next.
                _container.RegisterType<Actions.IHoldFileResolver, HoldFileResolver>();
                _container.RegisterType<IAction, SendToHoldAction>("send to hold action");

                _container.RegisterType<Actions.ICancelResolver, CancelResolver>();
                _container.RegisterType<IAction, CancelProceedAction>("cancelAction20150313");

                // The key is the only handle for a named action, so renaming a key changes how the
                // action is looked up. The class itself is unaffected.
                _container.RegisterType<IAction, RateAction>("re-rate shipment");
                _container.RegisterType<IAction, SetObjectAction>("set before object action");
                // The object setter that SetObjectAction, SendToHoldAction and EditObjectResolver
                // resolve, with its "Edit Object Mapping" popup (095).
                _container.RegisterType<ISetObjectValues, ObjectSetterGUI.SetObjectValues>();
                // The object-setter's edit-mapping popup pair comes from the aliased object-setter
                // GUI namespace and is transient, like the other popups.
                _container.RegisterType<ObjectSetterGUI.ViewModels.IEditMappingPopupViewModel, ObjectSetterGUI.ViewModels.EditMappingPopupViewModel>();
                _container.RegisterType<ObjectSetterGUI.Views.IEditMappingPopupView, ObjectSetterGUI.Views.EditMappingPopupView>();

                // The only ILogicItem registration in this method, added under a single name.
                _container.RegisterType<ILogicItem, BeforeLogicItem>("BeforeShipObject_20150316");

                #region batch auto process
                // A single shared flag object, built now, so the auto-process action and the popup
                // see one value.
                _container.RegisterType<IBatchShippingAutoProcessFlag, BatchShippingAutoProcessFlag>(new ContainerControlledLifetimeManager());
                _container.Resolve<IBatchShippingAutoProcessFlag>();

                // These three named actions are transient. Shared data reaches them only through
                // the singletons above.
                _container.RegisterType<IAction, AddPackageToShipmentAction>("AddPkgToBatch");
                _container.RegisterType<IAction, AddCommoditiesToBatchAction>("AddCommoditiesToBatch");
                _container.RegisterType<IAction, AutoProcessShippingBatchAction>("AutoProcessAction");
                #endregion

                // Events are named mappings of IEvent. Each key must be unique for this interface;
                // reusing a key would silently replace the earlier event class.
                _container.RegisterType<IEvent, Events.AfterShippingClearOrStartup>("afterShippingClearOrStartup_20160315");
                _container.RegisterType<IEvent, Events.AfterReratePackage>("afterRerateEvent20150313");
                _container.RegisterType<IEvent, Events.AfterBatchProcessErrorExport>("afterBatchProcessErrorExport20150313");
                _container.RegisterType<IEvent, Events.AfterEditLANNEVELPackage>("afterEditLANNEVELPackage20150313");
                _container.RegisterType<IEvent, Events.BeforeEditLANNEVELPackageComplete>("beforeEditLANNEVELPackageComplete20150313");


                // BeforeShipEvent is registered here as an IEvent, although it is kept out of the
                // C# hook registrations above.
                _container.RegisterType<IEvent, Events.BeforeShipEvent>("beforeShipEvent20150313");
                _container.RegisterType<IEvent, Events.BeforeAddLANNEVELPackage>("beforeAddLANNEVELPackage20150313");
                _container.RegisterType<IEvent, Events.BeforeAddPackageToShipment>("beforeAddPackageToShipmentEvent20150313");
                _container.RegisterType<IEvent, Events.BeforeAddressBookInsert>("befoeAddressBookInsertEvent20150313");
                _container.RegisterType<IEvent, Events.BeforeAddressBookSendToReturnScreen>("beofreSendAddressToReturn20150313");
                _container.RegisterType<IEvent, Events.BeforeAddressBookSendToScreen>("beofreSendAddressToShip20150313");
                _container.RegisterType<IEvent, Events.BeforeAddressBookUpdate>("beforeAddressBookUpdate0150313");
                _container.RegisterType<IEvent, Events.BeforeAddressBookInsert>("beforeAddressBookinsert313");
                _container.RegisterType<IEvent, Events.BeforeAddressVerificaion>("beforeAddressVerificaion20150313");
                _container.RegisterType<IEvent, Events.BeforeBatch>("beforeBatch20150313");
                _container.RegisterType<IEvent, Events.BeforeClearScreen>("beforeClearScreen20150313");
                _container.RegisterType<IEvent, Events.BeforeClose>("beforeClose20150313");
                _container.RegisterType<IEvent, Events.BeforeConfirmShipment>("beforeConfirmShipment20150313");
                _container.RegisterType<IEvent, Events.BeforeDeletePackage>("beforeDeletePackasdfgge20150313");
                _container.RegisterType<IEvent, Events.BeforeDeleteShipment>("beforeDeleteShipment20150313");
                _container.RegisterType<IEvent, Events.BeforeEditLANNEVEL>("beforeEditLANNEVEL20150313");
                _container.RegisterType<IEvent, Events.BeforeIPDConfirm>("beforeIPDConfirm20150313");
                _container.RegisterType<IEvent, Events.BeforeIPDCreateEvent>("beforeIPDCreate0150313");
                _container.RegisterType<IEvent, Events.BeforeIPDDeleteEvent>("beofreIPDDelete20150313");
                _container.RegisterType<IEvent, Events.BeforePrintAsYouGoLANNEVELAddPackage>("beforePrintAsYouGO20150313");
                _container.RegisterType<IEvent, Events.BeforeProcessReturnShipment>("beforeProcessReturnShipment20150313");
                _container.RegisterType<IEvent, Events.BeforeShipmentUniqueIDGeneration>("beofreOpenShipID20150313");

                // From here the After events are registered. Their keys are mostly lower case and
                // must be matched exactly as written.
                _container.RegisterType<IEvent, Events.AfterAddLANNEVELPackage>("afterLANNEVELPackage20150313");
                _container.RegisterType<IEvent, Events.AfterAddPackageToShipment>("afteraddpackageoshipment20150313");
                _container.RegisterType<IEvent, Events.AfterAddressBookInsert>("afteraddressbookinsert20150313");
                _container.RegisterType<IEvent, Events.AfterAddressBookSendToReturnsScreen>("afteraddressbooksendtoreturn20150313");
                _container.RegisterType<IEvent, Events.AfterAddressBookSendToScreen>("afteraddressbooksendtoscreen20150313");
                _container.RegisterType<IEvent, Events.AfterAddressBookUpdate>("afteraddressbookupdate20150313");
                _container.RegisterType<IEvent, Events.AfterAddressVerification>("afteraddressverify20150313");
                _container.RegisterType<IEvent, Events.AfterBatch>("afterbatch20150313");
                _container.RegisterType<IEvent, Events.AfterClearShipScreen>("afterclearship20150313");
                _container.RegisterType<IEvent, Events.AfterClose>("afterclose20150313");
                _container.RegisterType<IEvent, Events.AfterConfirmShipment>("afterconfirm20150313");
                _container.RegisterType<IEvent, Events.AfterCreateReturnShipment>("carecreatereturn20150313");
                _container.RegisterType<IEvent, Events.AfterCreateShipment>("afterCreateShipment20150313");
                _container.RegisterType<IEvent, Events.AfterDeleteLANNEVELPackage>("afterDeleteLANNEVELPackage");
                _container.RegisterType<IEvent, Events.AfterDeletePackage>("afterDeletePackage20150313");
                _container.RegisterType<IEvent, Events.AfterDeleteShipment>("afterDeleteShipment20150313");
                _container.RegisterType<IEvent, Events.AfterIPDConfirm>("afterIPDConfirm20150313");
                _container.RegisterType<IEvent, Events.AfterIPDCreate>("afterIPDCreate20150313");
                _container.RegisterType<IEvent, Events.AfterIPDDelete>("afterIPDDelete20150313");
                _container.RegisterType<IEvent, Events.AfterShipmentUniqueIDGeneration>("afteruniqueid");

                // Three more before-events are added here. The keys for the two shipment-taken
                // events differ only in the word "returns".
                _container.RegisterType<IEvent, Events.BeforeDeleteLANNEVELPackage>("beforedletemsppkg");
                _container.RegisterType<IEvent, Events.BeforeShipmentTakenFromReturnsScreen>("beforeshipmetntrakenfromreturnsscreen");
                _container.RegisterType<IEvent, Events.BeforeShipmentTakenFromScreen>("beforeshipmetntakenfromscreen");

                // Batch error-export and reprocess events, matching the batch error hooks
                // registered earlier.
                _container.RegisterType<IEvent, Events.BatchErrorExportReturn>("BatchErrorExportReturn");
                _container.RegisterType<IEvent, Events.BatchErrorExportShipment>("BatchErrorExportShipment");
                _container.RegisterType<IEvent, Events.BatchReturnReprocess>("BatchReturnReprocess");
                _container.RegisterType<IEvent, Events.BatchShipmentReprocess>("BatchShipmentReprocess");

                _container.RegisterType<IEvent, Events.BeforeProcessShipmentObject>("BeforeProcessShipmentObject");

                _container.RegisterType<IEvent, Events.BeforeBatchSendToHold>("BeforeBatchSendToHold");
                _container.RegisterType<IEvent, Events.BeforeLabelFilePrint>("BeforeLabelFilePrint");
                // These key strings do not follow the class names, so any lookup must use the
                // string as written, not a name derived from the class.
                _container.RegisterType<IEvent, Events.AfterSendToHold>("beforesendtohold");
                _container.RegisterType<IEvent, Events.BeforeSendToHold>("aftersendtohold");
                _container.RegisterType<IEvent, Events.AfterProcessFromHold>("beforeprocesstohold");
                _container.RegisterType<IEvent, Events.BeforeProcessFromHold>("afterprocesstohold");
                _container.RegisterType<IEvent, Events.AfterCloneFromHold>("afterclonefromhold");
                _container.RegisterType<IEvent, Events.BeforeCloneFromHold>("beforeclonefromhold");
                _container.RegisterType<IEvent, Events.AfterDeleteFromHold>("afterdeletefromhold");
                _container.RegisterType<IEvent, Events.BeforeDeleteFromHold>("beforedeletefromhold");
                _container.RegisterType<IEvent, Events.AfterStatusHold>("statsafterdeletefromhold");
                _container.RegisterType<IEvent, Events.BeforeStatusHold>("statsbeforedeletefromhold");


                // Registered as a singleton but not resolved here, so it is built on first
                // resolve. By then every IEvent, IAction and ILogicItem above is registered.
                _container.RegisterType<ILogicResolver, LogicResolver>(new ContainerControlledLifetimeManager());

                // Runs after every container mapping. Its body is empty, so nothing happens
                // between the mappings and the security registration.
                RegisterBackup();

                // Reached only if every registration above succeeded. The secured item is
                // therefore added only for a fully configured module.
                RegisterModuleSecurity();
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Has no body; the call from RegisterViewsAndServices returns at once.
        /// </summary>
        private void RegisterBackup()
        {
        }

        /// <summary>
        /// The module's entry point. It only delegates to RegisterViewsAndServices, so any
        /// exception thrown there propagates out of Initialize.
        /// </summary>
        public void Initialize()
        {
            RegisterViewsAndServices();
        }
    }
}
