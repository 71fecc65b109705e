/*
 * Drives a popup form that collects several packages for one shipment. The user edits
 * CurrentLANNEVELPackage, and the add and print-as-you-go commands validate it, translate its
 * references through ReferenceDatabase, clone it once per NumberOfPackages into the Packages grid
 * and reset the form for the next piece. The ship, close, confirm and delete-all commands then
 * publish a ProcessLANNEVELEvent whose flags tell the subscriber whether to ship, only add, or
 * finish a print-as-you-go run. Scale readings, special-service popups and other modules reach the
 * form through event-aggregator subscriptions made in the constructor and released in Dispose.
 * ShipScreenFocusManager.LANNEVEL_Weight is the shared gate: scale readings apply only while it is
 * true, and setting it true again forces a new reading. An optional integration, looked up anew on
 * each use, can veto or rewrite packages before they are added, edited or deleted.
 */
using Hazardous = PriraVik.Desktop.Shipping.Models.Hazardous;
using Dimensions = PriraVik.BusinessObjects.Shipping.Dimensions;
using Money = PriraVik.BusinessObjects.Shipping.Money;
using WeightType = PriraVik.BusinessObjects.Shipping.WeightType;
using DimensionMeasurementType = PriraVik.BusinessObjects.Shipping.DimensionMeasurementType;
using SignatureTypes = PriraVik.BusinessObjects.Shipping.SignatureTypes;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.Desktop.Shipping.Services;
using PriraVik.Desktop.Shipping.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Events;
using System.Collections.Generic;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.UIElements;
using System.Windows.Input;
using System.Windows.Controls;
using PriraVik.BusinessObjects.Integration;
using PriraVik.BusinessObjects.Message;
using System.Windows;
using PriraVik.Client.Infrastructure.Utility;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Events;
using System.ComponentModel;
using System;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Shipping.Integration;
using Package = PriraVik.BusinessObjects.Shipping.Package;
using References = PriraVik.BusinessObjects.Shipping.References;
using ReferenceType = PriraVik.BusinessObjects.Enums.ReferenceType;
using ScaleReadEvent = PriraVik.Client.Infrastructure.Events.ScaleReadEvent;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// LANNEVELViewModel contains the logic for the Multi Piece Shipment Screen
    /// </summary>
    public class LANNEVELViewModel : PopupViewModelBase, IMPSViewModel, IDisposable
    {
        /// <summary>
        /// Event Aggregator instance for communicating with other modules
        /// </summary>
        IEventAggregator _eventaggregator;

        /// <summary>
        /// Unity container instance for accessing services from the container
        /// </summary>
        IUnityContainer _container;

        /// <summary>
        /// Logging instance for logging to track, info, erros,  ect
        /// </summary>
        ILogger _logger;

        /// <summary>
        /// In memory security store for accessing the current users allow settings
        /// </summary>
        IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// Default integaration functions for shipping
        /// </summary>
        private ShippingIntegrationBase _baseIntegration;

        /// <summary>
        /// Integration interactions that request objects from the screen
        /// </summary>
        private IShippingIntegrationInteractions _integration;

        /// <summary>
        /// Represents a collection of all the Dimension types.
        /// </summary>
        ObservableCollection<DimensionMeasurementType> _DimensionTypes;
        /// <summary>
        /// Unit list for the dimension picker. The setter replaces the whole collection and raises
        /// PropertyChanged so the bound list rebinds. The constructor starts it, like the weight
        /// list below, as an empty collection, and nothing in this class fills it.
        /// </summary>
        public ObservableCollection<DimensionMeasurementType> DimensionTypes
        {
            get { return _DimensionTypes; }
            set { _DimensionTypes = value; base.OnPropertyChanged("DimensionTypes"); }
        }

        /// <summary>
        /// Represents a collection of all the Weight types.
        /// </summary>
        ObservableCollection<WeightType> _WeightTypes;
        public ObservableCollection<WeightType> WeightTypes
        {
            get { return _WeightTypes; }
            set { _WeightTypes = value; base.OnPropertyChanged("WeightTypes"); }
        }

        /// <summary>
        /// Caption texts for the reference fields and the department notes field. Each setter only
        /// stores the text and notifies, with no fallback text when left null.
        /// </summary>
        string _CustomerReferenceLabelText;
        /// <summary>
        /// Gets or sets CustomerReferenceLabelText
        /// </summary>
        public string CustomerReferenceLabelText
        {
            get { return _CustomerReferenceLabelText; }
            set { _CustomerReferenceLabelText = value; base.OnPropertyChanged("CustomerReferenceLabelText"); }
        }

        string _PurchaseOrderNumberLabelText;
        /// <summary>
        /// Gets or sets PurchaseOrderNumberLabelText
        /// </summary>
        public string PurchaseOrderNumberLabelText
        {
            get { return _PurchaseOrderNumberLabelText; }
            set { _PurchaseOrderNumberLabelText = value; base.OnPropertyChanged("PurchaseOrderNumberLabelText"); }
        }

        string _InvoiceNumberLabelText;
        /// <summary>
        /// Gets or sets InvoiceNumberLabelText
        /// </summary>
        public string InvoiceNumberLabelText
        {
            get { return _InvoiceNumberLabelText; }
            set { _InvoiceNumberLabelText = value; base.OnPropertyChanged("InvoiceNumberLabelText"); }
        }

        string _DepartmentNotesLabelText;
        /// <summary>
        /// Gets or sets DepartmentNotesLabelText
        /// </summary>
        public string DepartmentNotesLabelText
        {
            get { return _DepartmentNotesLabelText; }
            set { _DepartmentNotesLabelText = value; base.OnPropertyChanged("DepartmentNotesLabelText"); }
        }

        string _RMANumberLabelText;
        /// <summary>
        /// Gets or sets RMANumberLabelText
        /// </summary>
        public string RMANumberLabelText
        {
            get { return _RMANumberLabelText; }
            set { _RMANumberLabelText = value; base.OnPropertyChanged("RMANumberLabelText"); }
        }

        bool _CloseButtonVisibility;
        /// <summary>
        /// Gets or sets CloseButtonVisibility
        /// </summary>
        public bool CloseButtonVisibility
        {
            get { return _CloseButtonVisibility; }
            set { _CloseButtonVisibility = value; base.OnPropertyChanged("CloseButtonVisibility"); }
        }

        bool _PrintAsYouGoEnabled;
        /// <summary>
        /// Gets or sets PrintAsYouGoEnabled
        /// </summary>
        public bool PrintAsYouGoEnabled
        {
            get { return _PrintAsYouGoEnabled; }
            // Print-as-you-go availability drives the printing-type selector: turning it on
            // enables the selector and turning it off disables it.
            set { _PrintAsYouGoEnabled = value; base.OnPropertyChanged("PrintAsYouGoEnabled"); if (value) PrintingTypeEnabled = true; else PrintingTypeEnabled = false; }
        }

        string _AddUpdateButtonText;
        /// <summary>
        /// Gets or sets AddUpdateButtonText
        /// </summary>
        public string AddUpdateButtonText
        {
            get { return _AddUpdateButtonText; }
            set { _AddUpdateButtonText = value; base.OnPropertyChanged("AddUpdateButtonText"); }
        }

        bool _ReturnShipment;
        /// <summary>
        /// Gets or sets ReturnShipment
        /// </summary>
        public bool ReturnShipment
        {
            get { return _ReturnShipment; }
            // Any assignment, true or false, turns print-as-you-go off, and through that setter
            // the printing-type selector as well.
            set { _ReturnShipment = value; base.OnPropertyChanged("ReturnShipment");PrintAsYouGoEnabled = false; }
        }

        /// <summary>
        /// Set by WeightKeyPressedCommand while the weight field has focus, and cleared whenever
        /// the focus manager changes while LANNEVEL_Weight is true. While it is set, scale readings
        /// only fill the ReadWeight hint and leave the typed weight alone.
        /// </summary>
        private bool _WeightManuallyTypedInIgnoreScaleRead = false;

        /// <summary>
        /// LANNEVELViewModel Contructor
        /// </summary>
        /// <param name="view">IMPSView</param>
        /// <param name="eventAggregator">IEventAggregator</param>
        /// <param name="container">IUNityContainer</param>
        /// <param name="logger">ILogger</param>
        /// <param name="securityRegistry">IUserSecurityPermissions</param>
        public LANNEVELViewModel(IMPSView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base((IView)view, container, "Add Packages", "Shipping", "MultiPieceShipment", PopupWindowState.Closed)
        {
            // The collections are created before anything else, and Packages goes through its
            // setter, so the grid's CollectionChanged handler is attached from the start.
            WeightTypes = new ObservableCollection<WeightType>();
            DimensionTypes = new ObservableCollection<DimensionMeasurementType>();
            Packages = new ObservableCollection<LANNEVELPackage>();

            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
            // The base starts the popup Closed and this switches it to Normal. The WindowState
            // handler is attached only further down, so this change never triggers the
            // clear-screen event.
            this.WindowState = PopupWindowState.Normal;

            _ClearShipScreenOnClose = false;
            ReferenceDatabase = new List<ReferenceItem>();
            // The base integration is the fallback that the _Integration getter returns when
            // loading a wizard integration throws.
            _baseIntegration = new ShippingIntegrationBase(_eventaggregator, _container, _logger, _securityRegistry);
            
            // Every subscription here has a matching Unsubscribe in Dispose with the same handler,
            // so a new subscription needs a matching line there too.
            _eventaggregator.GetEvent<PackageProcessedEvent>().Subscribe(PrintShipmentProcessed);
            _eventaggregator.GetEvent<PublishObjectEvent>().Subscribe(publishObjectEvent);
            _eventaggregator.GetEvent<UpdatePackageHandlingCharges>().Subscribe(handlingUpdated);
            _eventaggregator.GetEvent<UpdatePreassignedTrackingNumbersPackage>().Subscribe(UpdateTrackingNumber);
            _eventaggregator.GetEvent<UpdateDryIcePackageEvent>().Subscribe(UpdateDryIcePackage);
            _eventaggregator.GetEvent<UpdateHazMatLANNEVELEvent>().Subscribe(hazardUpdate);
            // The scale device and the main shipping view model both feed readings to the same
            // handler, so the same focus and manual-entry rules apply to both sources.
            this._eventaggregator.GetEvent<ScaleReadEvent>().Subscribe(HandleScaleRead);
            this._eventaggregator.GetEvent<ScaleReadFromShippingViewModel>().Subscribe(HandleScaleRead);
            _eventaggregator.GetEvent<UpdatePriorityAlertEvent>().Subscribe(UpdatePriorityAlert);

            // The integration callback is hooked only when the container returns an interactions
            // object; Dispose checks for null in the same way before unhooking.
            _integration = container.Resolve<IShippingIntegrationInteractions>();
            if (_integration != null) _integration.GetShippingObjects += interaction_GetShippingObjects;

            this.PropertyChanged += LANNEVELViewModel_PropertyChanged;

            // The button label is written to the field directly, so no change notification goes
            // out during construction.
            _AddUpdateButtonText = "Add";
            // Runs last, once the container and aggregator are stored, because it resolves the
            // transaction store and its setter chain writes PrintingTypeEnabled.
            EnableDisablePAYG();
        }

        /// <summary>
        /// Undoes what the constructor and the property setters hooked up. It empties the grid and
        /// the reference list, detaches the handlers from the current package, its HazMat object,
        /// the grid and the focus manager, unsubscribes every aggregator event and the integration
        /// callback, and drops the fallback integration. After it runs, no aggregator event or
        /// integration callback reaches this instance.
        /// </summary>
        public void Dispose()
        {
          
                // Clearing the grid here, before its CollectionChanged handler is removed below,
                // still runs Packages_CollectionChanged, which sees a count of zero and sets
                // PrintingTypeEnabled and EnableUOM back to true.
                if (this.Packages != null) this.Packages.Clear();
                if (ReferenceDatabase != null) ReferenceDatabase.Clear();
            this.PropertyChanged -= LANNEVELViewModel_PropertyChanged;
                // Mirrors the detach step of the CurrentLANNEVELPackage setter. Like that setter,
                // it reaches through SpecialServices.HazMat, so the current package is expected to
                // carry both.
                if (_CurrentLANNEVELPackage != null) {_CurrentLANNEVELPackage.PropertyChanged -= _CurrentLANNEVELPackage_PropertyChanged;
                    _CurrentLANNEVELPackage.SpecialServices.HazMat.PropertyChanged -= this.HazMat_PropertyChanged; }
                if (_Packages != null)
                {
                    this.Packages.CollectionChanged -= this.Packages_CollectionChanged;
                }

                if (_ShipScreenFocusManager != null) _ShipScreenFocusManager.PropertyChanged -= _ShipScreenFocusManager_PropertyChanged;
            // Each Unsubscribe passes the same method group that the constructor subscribed, so it
            // removes exactly that subscription. The two scale events share HandleScaleRead and
            // are released separately.
            _eventaggregator.GetEvent<PackageProcessedEvent>().Unsubscribe(PrintShipmentProcessed);
            _eventaggregator.GetEvent<PublishObjectEvent>().Unsubscribe(publishObjectEvent);
            _eventaggregator.GetEvent<UpdatePackageHandlingCharges>().Unsubscribe(handlingUpdated);
            _eventaggregator.GetEvent<UpdatePreassignedTrackingNumbersPackage>().Unsubscribe(UpdateTrackingNumber);
            _eventaggregator.GetEvent<UpdateDryIcePackageEvent>().Unsubscribe(UpdateDryIcePackage);
            _eventaggregator.GetEvent<UpdateHazMatLANNEVELEvent>().Unsubscribe(hazardUpdate);
            this._eventaggregator.GetEvent<ScaleReadEvent>().Unsubscribe(HandleScaleRead);
            this._eventaggregator.GetEvent<ScaleReadFromShippingViewModel>().Unsubscribe(HandleScaleRead);
            _eventaggregator.GetEvent<UpdatePriorityAlertEvent>().Unsubscribe(UpdatePriorityAlert);

            if (_integration != null) _integration.GetShippingObjects -= interaction_GetShippingObjects ;

          
            // With the fallback gone, the _Integration getter returns null instead of it when
            // loading a wizard integration throws.
            this._baseIntegration = null;
           

        }

        private void EnableDisablePAYG()  {

            // Print-as-you-go is switched on only when the shipping engine resolved from the
            // transaction store has a full type name containing the namespace string below. Any
            // other engine switches it off. If no transaction store is registered, the property
            // keeps its current value. Through the PrintAsYouGoEnabled setter, PrintingTypeEnabled
            // follows the same value.
            ITransactionStore ts = this._container.Resolve<ITransactionStore>();
            if (ts != null)
            {
                IShippingEngine ss = (IShippingEngine)ts.ResolveTransacationProvider(typeof(IShippingEngine));
                if (ss.GetType().FullName.Contains("PriraVik.Shipping.LormeVik"))
                {
                    this.PrintAsYouGoEnabled = true;
                }
                else {
                    this.PrintAsYouGoEnabled = false;
                }
            }

        }

        /// <summary>
        /// Class property changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LANNEVELViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the transition of WindowState to Closed matters, and only when
            // ClearShipScreenOnClose is set. The close, confirm and ship commands all end by
            // closing the window, so this is where the main screen is told to clear, tagged with
            // the sender text below.
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Closed)
                {
                    if (ClearShipScreenOnClose)
                    {
                        this._eventaggregator.GetEvent<ClearScreenEvent>().Publish("LANNEVEL ADD");
                    }
                }
            }
        }

        /// <summary>
        /// Handels scale read events
        /// </summary>
        /// <param name="r"></param>
        private void HandleScaleRead(ScaleResults r)
        {
            // The read-weight hint is wiped at the start of every reading. It therefore only ever
            // shows the latest value, and it disappears when a reading is rejected or applied.
            this.ReadWeight = "";
            if (r != null)
            {
                // Readings are applied only while the weight field has focus. Commands switch
                // LANNEVEL_Weight off while they rebuild the form, so stray readings are discarded
                // during that time.
                if ( ShipScreenFocusManager.LANNEVEL_Weight)
                {
                    // A scale error is reported as status text prefixed with "Scale Error: ", and
                    // nothing on the package changes.
                    if (r.Error)
                    {
                        _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Scale Error: " + r.Message);
                        return;
                    }
                    // When the user has typed a weight, a positive reading is only shown beside
                    // the field, formatted to one decimal: a reading of 12.34 gives "(read:
                    // 12.3)". The typed weight is left alone.
                    if (_WeightManuallyTypedInIgnoreScaleRead)
                    {
                        if (r.Weight > 0)
                        {
                            double readWeight = Convert.ToDouble(r.Weight);
                            this.ReadWeight = "(read: " + readWeight.ToString("0.0") + ")";
                        }
                    }
                    else if (r.Weight > 0)
                    {
                        // Without a manual entry, a positive reading overwrites the weight and its
                        // unit, converted to the shipping enum by ToShipping. A zero reading
                        // changes nothing.
                        if (this.CurrentLANNEVELPackage != null) this.CurrentLANNEVELPackage.Weight = r.Weight;
                        this.CurrentLANNEVELPackage.WeightType = r.Units.ToShipping();
                        // Dimensions are taken only when the device reports them. A new Dimensions
                        // object replaces the package's instead of its fields being edited, so the
                        // dimension units come from the scale as well.
                        if (r.DimensionsRead)
                        {
                            var dims = new PriraVik.BusinessObjects.Shipping.Dimensions();
                            dims.Height = r.Dimensions.Height;
                            dims.Width = r.Dimensions.Width;
                            dims.Length = r.Dimensions.Length;
                            dims.MeasurementType = r.Dimensions.Units.ToShipping();
                            this.CurrentLANNEVELPackage.Dimensions = dims;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether to clear the ShipScreenViewModel currnetly set shipment when the view closes.
        /// </summary>
        bool _ClearShipScreenOnClose;
        /// <summary>
        /// A plain flag with no change notification. It is read only when WindowState turns Closed,
        /// so it must be set before the window closes to have any effect.
        /// </summary>
        public bool ClearShipScreenOnClose
        {
            get { return _ClearShipScreenOnClose; }
            set { _ClearShipScreenOnClose = value; }
        }

        /// <summary>
        /// Represents the shipping profile items of the current user
        /// </summary>
        List<ProfileItem> _ShippingProfileItems;
        /// <summary>
        /// Source for the Profile* lookups below. While it is null every lookup returns its
        /// default, so the HazMat defaults filled from the profile come out empty or false.
        /// </summary>
        public List<ProfileItem> ShippingProfileItems
        {
            get { return _ShippingProfileItems; }
            set { _ShippingProfileItems = value; base.OnPropertyChanged("ShippingProfileItems"); }
        }

        /// <summary>
        /// Updates package priority alert
        /// </summary>
        /// <param name="d"></param>
        private void UpdatePriorityAlert(PriorityAlert d)
        {
            // The alert is cloned and switched on before it is stored, so the sender's object is
            // not shared with the package. Any exception, such as a null alert or no current
            // package, is swallowed and leaves the package as it was.
            try
            {
                PriorityAlert p = d.CloneObject();
                p.IsEnabled = true;
                this.CurrentLANNEVELPackage.SpecialServices.PriorityAlert = p;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Updates package hazmat
        /// </summary>
        /// <param name="h"></param>
        private void hazardUpdate(Hazardous h)
        {
            // A null payload is ignored. Otherwise a clone replaces the package's HazMat object,
            // and that clone is marked enabled whatever flag the sender set.
            if (h != null)
            {
                this.CurrentLANNEVELPackage.SpecialServices.HazMat = h.CloneObject();
                this.CurrentLANNEVELPackage.SpecialServices.HazMat.IsEnabled = true;
            }
        }

        /// <summary>
        /// Updates package handling charges
        /// </summary>
        /// <param name="c"></param>
        private void handlingUpdated(HandlingCharge c)
        {
            // Handling charges are stored as a clone cast back to HandlingCharge, so later edits
            // in the popup that sent them do not reach the stored copy. A null payload is ignored.
            if (c != null)
            {
                this.CurrentLANNEVELPackage.SpecialServices.HandlingCharges = (HandlingCharge)c.Clone();
            }
        }
        
        /// <summary>
        /// Updates package dryice
        /// </summary>
        /// <param name="d"></param>
        private void UpdateDryIcePackage(DryIce d)
        {
            // The received dry-ice object is marked enabled and stored on the package.
            // Notifications for the package, SpecialServices and DryIce names then refresh the
            // bindings. Any exception, such as a null payload or no current package, is swallowed.
            try
            {
                DryIce di = d.CloneObject();
                d.IsEnabled = true;
                this.CurrentLANNEVELPackage.SpecialServices.DryIce = d;
                base.OnPropertyChanged("CurrentLANNEVELPackage");
                base.OnPropertyChanged("SpecialServices");
                base.OnPropertyChanged("DryIce");
            }
            catch (Exception) { 
            }
        }
     
        /// <summary>
        /// Indicates whether to hold the shipment or not
        /// </summary>
        bool _HoldShipment;
        public bool HoldShipment
        {
            get { return _HoldShipment; }
            // Holding a shipment turns off both the printing-type selector and print-as-you-go,
            // and the latter also publishes PrintAsYouGoNotificationEvent with false. Clearing the
            // hold restores neither, so they stay off until something else sets them.
            set { _HoldShipment = value; base.OnPropertyChanged("HoldShipment"); if (value) { PrintingTypeEnabled = false; PrintPackagesAsAdded = false; } }
        }

        /// <summary>
        /// Handles the GetShippingObject events for integration
        /// </summary>
        /// <param name="e">GetObjectEventArgs.</param>
        private void interaction_GetShippingObjects(GetObjectEventArgs e)
        {
            // Answers an integration's request for package data with a view built from a clone of
            // the current package, so the integration cannot change the form through the returned
            // object. Requests for other object types leave ReturnedValue as it was. The current
            // package must exist.
            switch (e.ObjectType)
            {
                case GetShippingObjectTypes.Package:
                    e.ReturnedValue = CurrentLANNEVELPackage.Clone().Integration;
                    break;
                case GetShippingObjectTypes.References:
                    e.ReturnedValue = CurrentLANNEVELPackage.Clone().Integration.References;
                    break;
                case GetShippingObjectTypes.Dimensions:
                    e.ReturnedValue = CurrentLANNEVELPackage.Clone().Integration.Dimensions;
                    break;
            }
        }

        /// <summary>
        /// Publishes module level objects from another module
        /// </summary>
        /// <param name="payload">PublishObjectPayload</param>
        private void publishObjectEvent(PublishObjectPayload payload)
        {
            try
            {
                // Only payloads addressed to the Shipping module's ShippingLANNEVEL screen are handled.
                // Weight focus is suspended while the objects are applied, so a scale read cannot
                // overwrite them, and it is set back afterwards.
                if (payload.ModuleName == "Shipping" && payload.ModuleScreen == "ShippingLANNEVEL" && payload.ObjectToSend != null)
                {
                    ShipScreenFocusManager.LANNEVEL_Weight = false;
                    // A business-layer package (the Package alias) is rebuilt field by field into
                    // a new form package. Anything not copied keeps the defaults of a new
                    // LANNEVELPackage.
                    if (payload.ObjectToSend is Package)
                    {
                        Package fp = (Package)payload.ObjectToSend;
                        LANNEVELPackage p = new LANNEVELPackage();
                        if (fp.Dimensions != null) {
                            p.Dimensions = new PriraVik.BusinessObjects.Shipping.Dimensions();
                            // Only positive sides are copied, each converted with Convert.ToInt16,
                            // which rounds to the nearest whole number with halves going to the
                            // even one: 10.6 becomes 11, 10.5 becomes 10 and 11.5 becomes 12. A
                            // side above 32767 makes the conversion throw. The catch at the end
                            // then swallows it, and the weight focus set to false above is not
                            // restored.
                            if (fp.Dimensions.Height > 0) p.Dimensions.Height = Convert.ToInt16(fp.Dimensions.Height);
                            if (fp.Dimensions.Length > 0) p.Dimensions.Length = Convert.ToInt16(fp.Dimensions.Length);
                            if (fp.Dimensions.Width > 0) p.Dimensions.Width = Convert.ToInt16(fp.Dimensions.Width);
                            p.Dimensions.MeasurementType = fp.Dimensions.MeasurementType;
                        }
                        // The incoming package always becomes a single piece. Its PackageID
                        // becomes PackageUniqueID, the key that PrintShipmentProcessed and the
                        // delete commands match rows on.
                        p.Weight = Convert.ToDecimal(fp.Weight);
                        p.NumberOfPackages = 1;
                        p.PackageUniqueID = fp.PackageID;
                        p.References = new ShippingReferences();
                        // Reference fields are renamed on the way in: CustomerReference goes to
                        // Reference and RMA goes to RMANumber, while the invoice and PO numbers
                        // keep their names.
                        p.References.InvoiceNumber = fp.References.InvoiceNumber;
                        p.References.PONumber = fp.References.PONumber;
                        p.References.Reference = fp.References.CustomerReference;
                        p.References.RMANumber = fp.References.RMA;
                        // Special services start fresh, and each one is carried over only if the
                        // incoming service exists and is enabled. The declared value amount is
                        // copied whenever SpecialServices itself is present.
                        p.SpecialServices = new PackageLevelSpecialServices();
                        if (fp.SpecialServices != null)
                        {
                            p.DeclaredValue = fp.SpecialServices.DeclaredValue.Amount;
                            if (fp.SpecialServices.DryIce != null && fp.SpecialServices.DryIce.IsEnabled)
                            {
                                p.SpecialServices.DryIce = fp.SpecialServices.DryIce.CloneObject();
                            }
                            if (fp.SpecialServices.HazardousMaterials != null && fp.SpecialServices.HazardousMaterials.IsEnabled)
                            {
                                // Hazardous items are cloned one at a time into a new collection.
                                // The emergency contact name becomes OfferorName, and the phone
                                // number passes through CleanString.
                                p.SpecialServices.HazMat.Items = new ObservableCollection<BusinessObjects.Shipping.HazardousItem>();
                                foreach (BusinessObjects.Shipping.HazardousItem h in fp.SpecialServices.HazardousMaterials.HazmatItems)
                                    p.SpecialServices.HazMat.Items.Add(h.CloneObject());
                                p.SpecialServices.HazMat.OfferorName = fp.SpecialServices.HazardousMaterials.EmergancyContactName;
                                p.SpecialServices.HazMat.PrintOP900 = fp.SpecialServices.HazardousMaterials.PrintOP900;
                                p.SpecialServices.HazMat.SignatoryName = fp.SpecialServices.HazardousMaterials.SignatoryName;
                                p.SpecialServices.HazMat.Telephone = fp.SpecialServices.HazardousMaterials.EmergencyPhoneNumber.CleanString();
                            }
                            if (fp.SpecialServices.LithiumBattery != null && fp.SpecialServices.LithiumBattery.IsEnabled)
                            {
                                // Lithium battery, non-machinable, non-standard package, ORMD and
                                // small quantity exception each carry over only as a new object
                                // with IsEnabled set; none of their other fields are copied.
                                p.SpecialServices.LithiumBattery = new BusinessObjects.Shipping.LithiumBattery();
                                p.SpecialServices.LithiumBattery.IsEnabled = true;
                            }
                            if (fp.SpecialServices.NonMachineable != null && fp.SpecialServices.NonMachineable.IsEnabled)
                            {
                                p.SpecialServices.NonMachineable = new BusinessObjects.Shipping.SmartPostNonMachinable();
                                p.SpecialServices.NonMachineable.IsEnabled = true;
                            }
                            if (fp.SpecialServices.NonStandardPackage != null && fp.SpecialServices.NonStandardPackage.IsEnabled)
                            {
                                p.SpecialServices.NonStandardPackage = new BusinessObjects.Shipping.NonStandardPackage();
                                p.SpecialServices.NonStandardPackage.IsEnabled = true;
                            }
                            if (fp.SpecialServices.ORMD != null && fp.SpecialServices.ORMD.IsEnabled)
                            {
                                p.SpecialServices.ORMD = new BusinessObjects.Shipping.GroundORMD();
                                p.SpecialServices.ORMD.IsEnabled = true;
                            }
                            if (fp.SpecialServices.HandlingCharges != null && fp.SpecialServices.HandlingCharges.IsEnabled)
                            {
                                // Handling charges and the preassigned tracking number are cloned
                                // rather than shared with the incoming package.
                                p.SpecialServices.HandlingCharges = (HandlingCharge)fp.SpecialServices.HandlingCharges.Clone();
                            }
                            if (fp.SpecialServices.PreassignedTrackingNumber != null && fp.SpecialServices.PreassignedTrackingNumber.IsEnabled)
                            {
                                p.SpecialServices.TrackingNumber = (PriraVik.BusinessObjects.Shipping.PreAssignedTrackingNumber)fp.SpecialServices.PreassignedTrackingNumber.Clone();
                            }
                            // Only the signature type itself is kept, and only when the incoming
                            // signature option is enabled.
                            if (fp.SpecialServices.SignatureOptions != null && fp.SpecialServices.SignatureOptions.IsEnabled)
                                p.SpecialServices.SignatureType = fp.SpecialServices.SignatureOptions.SignatureType;
                            if (fp.SpecialServices.SQE != null && fp.SpecialServices.SQE.IsEnabled)
                            {
                                p.SpecialServices.SmallQuantityException = new BusinessObjects.Shipping.SmallQuantityException();
                                p.SpecialServices.SmallQuantityException.IsEnabled = true;
                            }
                            
                        }
                        // Assigning through the property detaches handlers from the old package,
                        // attaches them to this one and notifies the view.
                        CurrentLANNEVELPackage = p;
                    }
                    else if (payload.ObjectToSend is PriraVik.Shipping.Integration.Package)
                    {
                        // An integration package is applied whole through the form package's
                        // Integration property. A declared value of 0 is then turned into null so
                        // that the field shows empty instead of zero.
                        PriraVik.Shipping.Integration.Package fp = (PriraVik.Shipping.Integration.Package)payload.ObjectToSend;
                        LANNEVELPackage p = new LANNEVELPackage();
                        p.Integration = fp;
                        if (p.DeclaredValue == 0)
                            p.DeclaredValue = null;
                        CurrentLANNEVELPackage = p;
                    }
                    else if (payload.ObjectToSend is PriraVik.Shipping.Integration.References)
                    {
                        // Both reference shapes replace the current package's References with a
                        // new object filled from the payload. The business-layer shape calls its
                        // return field RMA, and the integration shape calls it RMANumber. The
                        // explicit notification refreshes bindings on the package.
                        CurrentLANNEVELPackage.References = new ShippingReferences();
                        CurrentLANNEVELPackage.References.Reference = ((PriraVik.Shipping.Integration.References)payload.ObjectToSend).CustomerReference;
                        CurrentLANNEVELPackage.References.InvoiceNumber = ((PriraVik.Shipping.Integration.References)payload.ObjectToSend).InvoiceNumber;
                        CurrentLANNEVELPackage.References.PONumber = ((PriraVik.Shipping.Integration.References)payload.ObjectToSend).PONumber;
                        CurrentLANNEVELPackage.References.RMANumber = ((PriraVik.Shipping.Integration.References)payload.ObjectToSend).RMANumber;
                        base.OnPropertyChanged("CurrentLANNEVELPackage");
                    }
                    else if (payload.ObjectToSend is BusinessObjects.Shipping.References)
                    {
                        CurrentLANNEVELPackage.References = new ShippingReferences();
                        CurrentLANNEVELPackage.References.Reference = ((References)payload.ObjectToSend).CustomerReference;
                        CurrentLANNEVELPackage.References.InvoiceNumber = ((References)payload.ObjectToSend).InvoiceNumber;
                        CurrentLANNEVELPackage.References.PONumber = ((References)payload.ObjectToSend).PONumber;
                        CurrentLANNEVELPackage.References.RMANumber = ((References)payload.ObjectToSend).RMA;
                        base.OnPropertyChanged("CurrentLANNEVELPackage");
                    }
                    else if (payload.ObjectToSend is PriraVik.Shipping.Integration.Dimensions)
                    {
                        var dims = new PriraVik.BusinessObjects.Shipping.Dimensions();
                        // The integration's dimensions carry over side by side; a side it leaves empty stays 0.
                        var integrationDimensions = (PriraVik.Shipping.Integration.Dimensions)payload.ObjectToSend;
                        dims.Length = integrationDimensions.Length ?? 0;
                        dims.Width = integrationDimensions.Width ?? 0;
                        dims.Height = integrationDimensions.Height ?? 0;
                        dims.MeasurementType = integrationDimensions.MeasurementType;
                        CurrentLANNEVELPackage.Dimensions = dims;
                        base.OnPropertyChanged("CurrentLANNEVELPackage");
                    }
                    else if (payload.ObjectToSend is Dimensions)
                    {
                        // Business-layer dimensions are converted to whole numbers with
                        // Convert.ToInt16, and only positive sides are kept. Unlike the
                        // integration branch, MeasurementType is not copied, so it stays at the
                        // new object's default.
                        var dims = new PriraVik.BusinessObjects.Shipping.Dimensions();
                        int height = Convert.ToInt16(((Dimensions)payload.ObjectToSend).Height);
                        int width = Convert.ToInt16(((Dimensions)payload.ObjectToSend).Width);
                        int length = Convert.ToInt16(((Dimensions)payload.ObjectToSend).Length);
                        if (height > 0) dims.Height = height;
                        if (width > 0) dims.Width = width;
                        if (length > 0) dims.Length = length;
                        CurrentLANNEVELPackage.Dimensions = dims;
                        base.OnPropertyChanged("CurrentLANNEVELPackage");
                    }
                    ShipScreenFocusManager.LANNEVEL_Weight = true;
                }
            }
            catch (Exception) { }          
        }

        /// <summary>
        /// Processes Event for when a LANNEVEL package is shipped
        /// </summary>
        /// <param name="lannevel"></param>
        private void PrintShipmentProcessed(PackageProcessed lannevel)
        {
           
                // Every row whose PackageUniqueID equals the event's PackageID gets the tracking
                // number and is marked shipped, so rows that share an id are updated together. An
                // id with no row changes nothing.
                IEnumerable<LANNEVELPackage> p = Packages.Where(k => k.PackageUniqueID == lannevel.PackageID);
                if (p != null && p.Count() > 0)
                {
                    foreach (LANNEVELPackage m in p)
                    {
                        m.TrackingNumber = lannevel.TrackingNumber;
                        m.Shipped = true;
                    }
                }
            
        }  

        /// <summary>
        /// Represents a collection of all the invoice numbers
        /// </summary>
        ObservableCollection<string> _InvoiceNumbers;
        /// <summary>
        /// Value list for the invoice field, like the PO, reference and RMA lists below. Each
        /// setter swaps the whole list and notifies, and nothing here fills them. These lists are
        /// separate from ReferenceDatabase, which holds the name-to-value translations.
        /// </summary>
        public ObservableCollection<string> InvoiceNumbers
        {
            get { return _InvoiceNumbers; }
            set { _InvoiceNumbers = value; base.OnPropertyChanged("InvoiceNumbers"); }
        }

        /// <summary>
        /// Represents a collection of all the PO numbers
        /// </summary>
        ObservableCollection<string> _PONumbers;
        public ObservableCollection<string> PONumbers
        {
            get { return _PONumbers; }
            set { _PONumbers = value; base.OnPropertyChanged("PONumbers"); }
        }

        /// <summary>
        /// Represents a collection of all the reference numbers
        /// </summary>
        ObservableCollection<string> _References;
        public ObservableCollection<string> References
        {
            get { return _References; }
            set { _References = value; base.OnPropertyChanged("References"); }
        }

        /// <summary>
        /// Represents a collection of all the RMAs
        /// </summary>
        ObservableCollection<string> _RMAs;
        public ObservableCollection<string> RMAs
        {
            get { return _RMAs; }
            set { _RMAs = value; base.OnPropertyChanged("RMAs"); }
        }

        /// <summary>
        /// Holds the current allowsed special services visibilties
        /// </summary>
        SpecialServicesVisibility _AllowedSpecialServices;
        /// <summary>
        /// Which special services the view may offer. It is stored and notified only, with no
        /// checks against it in this class.
        /// </summary>
        public SpecialServicesVisibility AllowedSpecialServices
        {
            get { return _AllowedSpecialServices; }
            set { _AllowedSpecialServices = value; base.OnPropertyChanged("AllowedSpecialServices"); }
        }

        /// <summary>
        /// Represents the current LANNEVEL package
        /// </summary>
        LANNEVELPackage _CurrentLANNEVELPackage;
        public LANNEVELPackage CurrentLANNEVELPackage
        {
            get { return _CurrentLANNEVELPackage; }
            // The old package's handlers are removed before the swap and the new package's are
            // added after it. A package therefore never keeps a handler once it is replaced, and
            // assigning the same package again does not hook it twice. Both steps reach into
            // SpecialServices.HazMat, so a package assigned here must have one.
            set { if (_CurrentLANNEVELPackage != null)
                {
                    _CurrentLANNEVELPackage.PropertyChanged -= _CurrentLANNEVELPackage_PropertyChanged; 
                    _CurrentLANNEVELPackage.SpecialServices.HazMat.PropertyChanged -= this.HazMat_PropertyChanged; 
                }
                _CurrentLANNEVELPackage = value; 
                base.OnPropertyChanged("CurrentLANNEVELPackage");
                if (_CurrentLANNEVELPackage != null)
                {
                    _CurrentLANNEVELPackage.PropertyChanged += _CurrentLANNEVELPackage_PropertyChanged; 
                    _CurrentLANNEVELPackage.SpecialServices.HazMat.PropertyChanged += this.HazMat_PropertyChanged; 
                }
            }
        }
        /// <summary>
        /// Set has changed to is enabled. If it is enabled then enable all the other stuff
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HazMat_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When HazMat is switched on, its print flag, signatory, phone, offeror and package
            // quantity are filled from the user's shipping profile, and the phone keeps only its
            // digits. Switching HazMat off leaves the filled values in place.
            if (e.PropertyName == "IsEnabled")
            {
                if (_CurrentLANNEVELPackage.SpecialServices.HazMat.IsEnabled)
                {
                    _CurrentLANNEVELPackage.SpecialServices.HazMat.PrintOP900 = ProfileGetBool("HazOP900-22F3-4511-A779-07A51F4FB6E8");
                    _CurrentLANNEVELPackage.SpecialServices.HazMat.SignatoryName = ProfileGetString("HazSig56C-22F3-4511-A779-07A51F4FB6E8");
                    _CurrentLANNEVELPackage.SpecialServices.HazMat.Telephone = CleanNumber(ProfileGetString("HazTel56C-22F3-4511-A779-07A51F4FB6E8").ToString());
                    _CurrentLANNEVELPackage.SpecialServices.HazMat.OfferorName = ProfileGetString("HazCon56C-22F3-4511-A779-07A51F4FB6E8");
                    _CurrentLANNEVELPackage.SpecialServices.HazMat.PackageQuantityAndType = ProfileGetString("HazPac56C-22F3-4511-A779-07A51F4FB6E8");
                }
            }
        }

        /// <summary>
        /// Keeps only the ASCII digits 0 to 9, in order, and drops everything else. For example,
        /// "12-34 5" becomes "12345", and an input with no digits becomes an empty string. The
        /// input must not be null.
        /// </summary>
        private string CleanNumber(string s)
        {
            string ret = "";
            foreach (char c in s.ToCharArray())
            {
                switch (c)
                {
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        ret += c.ToString();
                        break;
                }

            }
            return ret;
        }

        /// <summary>
        /// Handles the event when a property has changed on the current lannevel pacakge
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _CurrentLANNEVELPackage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a PropertyChanged naming References starts translation; other package
            // properties are ignored here.
            if (e.PropertyName == "References")
            {
                TranslateReferences();
            }
        }
        /// <summary>
        /// translates shipping references
        /// </summary>
        private void TranslateReferences()
        {
            // Each of the four reference fields that is not null is looked up in ReferenceDatabase
            // by its type and by name, comparing in upper case and trimming only the entered text.
            // The first match's Value replaces the field: an entered " dept7 " matches a Reference
            // item named "DEPT7" and is replaced by that item's Value. Fields with no match keep
            // their text.
            if (ReferenceDatabase != null && _CurrentLANNEVELPackage != null && _CurrentLANNEVELPackage.References != null)
            {
                if (_CurrentLANNEVELPackage.References.Reference != null)
                {
                    List<ReferenceItem> ri_cr = ReferenceDatabase.Where(k => k.Type == ReferenceType.Reference && k.ReferenceName.ToUpper() == _CurrentLANNEVELPackage.References.Reference.ToUpper().Trim()).ToList();
                    if (ri_cr != null && ri_cr.Count > 0)
                    {
                        _CurrentLANNEVELPackage.References.Reference = ri_cr[0].Value;
                    }

                }
                if (_CurrentLANNEVELPackage.References.RMANumber != null)
                {
                    List<ReferenceItem> ri_r = ReferenceDatabase.Where(k => k.Type == ReferenceType.RMANumber && k.ReferenceName.ToUpper() == _CurrentLANNEVELPackage.References.RMANumber.ToUpper().Trim()).ToList();
                    if (ri_r != null && ri_r.Count > 0)
                    {
                        _CurrentLANNEVELPackage.References.RMANumber = ri_r[0].Value;
                    }
                }
                if (_CurrentLANNEVELPackage.References.PONumber != null)
                {
                    List<ReferenceItem> ri_p = ReferenceDatabase.Where(k => k.Type == ReferenceType.PONumber && k.ReferenceName.ToUpper() == _CurrentLANNEVELPackage.References.PONumber.ToUpper().Trim()).ToList();
                    if (ri_p != null && ri_p.Count > 0)
                    {
                        _CurrentLANNEVELPackage.References.PONumber = ri_p[0].Value;
                    }
                }
                if (_CurrentLANNEVELPackage.References.InvoiceNumber != null)
                {
                    List<ReferenceItem> ri_in = ReferenceDatabase.Where(k => k.Type == ReferenceType.InvoiceNumber && k.ReferenceName.ToUpper() == _CurrentLANNEVELPackage.References.InvoiceNumber.ToUpper().Trim()).ToList();
                    if (ri_in != null && ri_in.Count > 0)
                    {
                        _CurrentLANNEVELPackage.References.InvoiceNumber = ri_in[0].Value;
                    }

                }

            }
        }

        /// <summary>
        /// Represents the LANNEVEL packages to ship
        /// </summary>
        ObservableCollection<LANNEVELPackage> _Packages;
        public ObservableCollection<LANNEVELPackage> Packages
        {
            get { return _Packages; }
            // The CollectionChanged handler moves from the old collection to the new one, so only
            // the collection currently bound drives the printing-type and unit locks. Null is
            // accepted and leaves nothing hooked.
            set { if (_Packages != null)
                {
                    this.Packages.CollectionChanged -= this.Packages_CollectionChanged;
                }
                _Packages = value;
                if (_Packages != null)
                {
                    this.Packages.CollectionChanged += this.Packages_CollectionChanged;
                }
                
                base.OnPropertyChanged("Packages"); }
        }
        /// <summary>
        /// Packages collection changed
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">NotifyCollectionChangedEventArgs e</param>
        private void Packages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // An empty grid makes the printing type and the units of measure selectable, and once
            // any package is in the grid both are locked. This runs on every change, so the last
            // add, remove or clear decides.
            if (Packages.Count == 0)
            {
                PrintingTypeEnabled = true; EnableUOM = true;
            }
            else
            {
                PrintingTypeEnabled = false; EnableUOM = false;
            }
        }

        /// <summary>
        /// Deletes a shipment that had been printed with the print as you go flow
        /// </summary>
        /// <param name="pkg"></param>
        private void DeletePrintAsYouGo(LANNEVELPackage pkg)
        {
            // The shipment provider, transaction store and shipping engine are each checked in
            // turn. A missing one shows a message and returns before any work starts.
            ITransactionStore ts = _container.Resolve<ITransactionStore>();
            IShipmentProvider dataProvider = _container.Resolve<IShipmentProvider>();
            if (dataProvider == null)
            {
                PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message()
                {
                    Title = "Database Provider Missing",
                    MessageContents = "The Database Provider is missing, please verify the module is in the framework."
                };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }
            if (ts == null)
            {
                PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message()
                {
                    Title = "Transaction Store Missing",
                    MessageContents = "The Transaction Store is missing, please verify the module is in the framework."
                };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }
            IShippingEngine shipService = (IShippingEngine)ts.ResolveTransacationProvider(typeof(IShippingEngine));

            if (shipService == null)
            {
                PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message()
                {
                    Title = "Ship Service",
                    MessageContents = "The shipping  service is missing, please verify the module is in the framework."
                };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                return;
            }
            ICurrentSender senderClient = this._container.Resolve<ICurrentSender>();
            // The delete runs on a BackgroundWorker. DoWork looks the shipment up by the row's
            // tracking number, builds a delete request keyed on that tracking number with the
            // stored account, meter, country, date and service, and sends it to the engine.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            DeleteReply reply = new DeleteReply();
            bool error = false;
            bw.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                try
                {
                    ShipmentWriteBackInformation ship = dataProvider.Get(pkg.TrackingNumber);
                    _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Delete PAYG Shipment: " + ship.TrackingNumber);
                    
                    DeleteShipment deleteRequest = new DeleteShipment()
                    {
                        AccountNumber = ship.AccountNumber,
                        CountryCode = ship.Country,
                        MasterTrackingNumber = "",
                        MeterNumber = ship.MeterNumber,
                        OpenShipID = ship.OpenShipmentID,
                        ShipDate = ship.ShipDate,
                        Service = ship.ServiceType,
                        TrackingNumber = ship.TrackingNumber,
                        TransactionProvider = "Unknown",
                        DeleteMethod = DeleteType.TrackingNumber
                    };
                    
                    // An error reply becomes one message that lists each returned message on its
                    // own line, and it sets the flag that keeps the row in the grid.
                    reply = shipService.DeleteShipment(deleteRequest);
                    if (reply.Error)
                    {
                        //publish message with reasons
                        string message = "Error deleting shipment.\n\n";
                        foreach (PriraVik.BusinessObjects.Shipping.Message m in reply.Messages)
                           message += m.ToStringWithoutPackagNo + "\n";
                        PriraVik.Client.Infrastructure.Message mo = new PriraVik.Client.Infrastructure.Message()
                        {
                            Title = "Shipping Error",
                            MessageContents = message
                        };
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(mo);
                        error = true;
                    }
                    else
                    {
                        error = false;
                    }
                    

                }
                catch (Exception e)
                {
                    PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message()
                    {
                        Title = "Database Error",
                        MessageContents = "Shipment couldn’t be found in the database.\n\n" + e.Message
                    };
                    _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }
            };
            // RunWorkerCompleted is raised through the synchronization context the worker started
            // on, so the grid is changed there rather than on the worker thread. The row is
            // removed unless the reply flagged an error, and the wait indicator is released either
            // way.
            bw.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                if (!error)  Packages.Remove(pkg);
                _eventaggregator.GetEvent<ApplicationWaitCompleted>().Publish("Ship Packge");
            };
            bw.RunWorkerAsync();

        }

        /// <summary>
        /// Handles the edit LANNEVEL package command
        /// </summary>
        ICommand _EditLANNEVELPackageCommand;
        public ICommand EditLANNEVELPackageCommand
        {
            get
            {
                if (_EditLANNEVELPackageCommand == null)
                {
                    _EditLANNEVELPackageCommand = new RelayCommand((param) =>
                    {
                        // In print-as-you-go mode, editing a row is refused with a message.
                        // Otherwise the row's count is reset to 1, and the integration, if any,
                        // may veto the edit or replace the package through its ref parameters.
                        if (param is LANNEVELPackage)
                        {
                            LANNEVELPackage p = (LANNEVELPackage)param;
                            if (PrintPackagesAsAdded)
                            {                              
                            PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message() 
                            { Title = "Edit Error", 
                                MessageContents = "Editing of packages is not allowed for this shipping method. " };
                             _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                            else
                            {
                                p.NumberOfPackages = 1;
                                bool enabled = true;
                                if (_Integration != null)
                                {
                                    PriraVik.Shipping.Integration.Package po = p.Integration;
                                    _Integration.BeforeEditLANNEVELPackage(ref po, ref enabled);
                                    if (enabled) p.Integration = po;
                                }
                                // An allowed edit moves the row into the form and out of the grid,
                                // relabels the button Update and sets the weight focus. Because
                                // the row leaves the grid here, the add command later takes its
                                // replace branch only if exactly one other row still has the same
                                // PackageUniqueID. Otherwise it appends.
                                if (enabled)
                                {
                                    CurrentLANNEVELPackage = p;
                                    Packages.Remove(p);
                                    AddUpdateButtonText = "Update";
                                    ShipScreenFocusManager.LANNEVEL_Weight = true;
                                }
                            }
                        }
                    }, (param) => { return true; });
                }
                return _EditLANNEVELPackageCommand;
            }
        }

        /// <summary>
        /// Handles Print As You Go Command
        /// </summary>
        ICommand _PrintAsYouGoLANNEVELCommand;
        public ICommand PrintAsYouGoLANNEVELCommand
        {
            get
            {
                if (_PrintAsYouGoLANNEVELCommand == null)
                {
                    _PrintAsYouGoLANNEVELCommand = new RelayCommand((param) =>
                    {
                        // Weight focus is turned off first so that a scale reading cannot change
                        // the package while it is checked and copied.
                        ShipScreenFocusManager.LANNEVEL_Weight = false;
                        // The unit check is skipped when the dimensions' text is empty. Otherwise
                        // pounds with centimetres or kilograms with inches are rejected: a package
                        // of 5 LBS with CM dimensions stops here with a message.
                        if (CurrentLANNEVELPackage.Dimensions.ToString() != "")
                        {
                            if (
                                (CurrentLANNEVELPackage.WeightType == WeightType.LBS && CurrentLANNEVELPackage.Dimensions.MeasurementType ==
                                DimensionMeasurementType.CM) || (CurrentLANNEVELPackage.WeightType == WeightType.KGS
                                && CurrentLANNEVELPackage.Dimensions.MeasurementType
                                == DimensionMeasurementType.IN))
                            {
                                PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message()
                                {
                                    Title = "Inconsistent Measurement Types",
                                    MessageContents = "Packages weight type is inconsistent with dimensions units. Please use only English or Metric."
                                };
                                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }
                        }
                        // Validate returns the error text, which is empty when the package is
                        // valid; it is called a second time to fill the message.
                        if (CurrentLANNEVELPackage.Validate().Length > 0)
                        {
                            
                            PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message()
                            {
                                Title = "Invalid Entry",
                                MessageContents = CurrentLANNEVELPackage.Validate()
                            };
                            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                        else
                        {
                            // The references are translated on a clone, so the form keeps what the
                            // user typed while the printed rows get the translated values. Names
                            // are compared in upper case without trimming.
                            LANNEVELPackage package = CurrentLANNEVELPackage.Clone();
                            if (ReferenceDatabase != null)
                            {
                                List<ReferenceItem> ri_r = ReferenceDatabase.Where(k => k.Type == ReferenceType.RMANumber && k.ReferenceName.ToUpper() == package.References.RMANumber.ToUpper()).ToList();
                                if (ri_r != null && ri_r.Count > 0)
                                {
                                    package.References.RMANumber = ri_r[0].Value;
                                }
                                List<ReferenceItem> ri_p = ReferenceDatabase.Where(k => k.Type == ReferenceType.PONumber && k.ReferenceName.ToUpper() == package.References.PONumber.ToUpper()).ToList();
                                if (ri_p != null && ri_p.Count > 0)
                                {
                                    package.References.PONumber = ri_p[0].Value;
                                }
                                List<ReferenceItem> ri_in = ReferenceDatabase.Where(k => k.Type == ReferenceType.InvoiceNumber && k.ReferenceName.ToUpper() == package.References.InvoiceNumber.ToUpper()).ToList();
                                if (ri_in != null && ri_in.Count > 0)
                                {
                                    package.References.InvoiceNumber = ri_in[0].Value;
                                }
                                List<ReferenceItem> ri_cr = ReferenceDatabase.Where(k => k.Type == ReferenceType.Reference && k.ReferenceName.ToUpper() == package.References.Reference.ToUpper()).ToList();
                                if (ri_cr != null && ri_cr.Count > 0)
                                {
                                    package.References.Reference = ri_cr[0].Value;
                                }

                            }
                            // The integration may veto the print or rewrite the clone through the
                            // ref parameters.
                            bool include = true;
                            if (_Integration != null)
                            {
                                PriraVik.Shipping.Integration.Package po = package.Integration;
                                _Integration.BeforePrintAsYouGoLANNEVELAddPackage(ref po, ref include);
                                if (include) package.Integration = po;
                            }
                            if (include)
                            {
                                LANNEVELFormEventArgs args = new LANNEVELFormEventArgs();
                                args.LabelType = PrintType.PrintAsYouGo;
                                args.AddPackage = true;
                                // The count is read before the form is reset to one piece, so a
                                // count of 3 adds three clones both to the published event and to
                                // the grid.
                                int q = CurrentLANNEVELPackage.NumberOfPackages;
                                CurrentLANNEVELPackage.NumberOfPackages = 1;
                                for (int i = 0; i < q; i++)
                                {
                                    LANNEVELPackage temp = package.Clone();
                                    args.Packages.Add(temp);
                                    Packages.Add(temp);
                                }
                                args.Return = _ReturnShipment;
                                // The next piece starts from a new package but keeps the
                                // references, weight unit, dimension unit and signature type, so
                                // consecutive pieces share them.
                                LANNEVELPackage newPackage = new LANNEVELPackage();
                                newPackage.References = CurrentLANNEVELPackage.References.Clone();
                                newPackage.WeightType = CurrentLANNEVELPackage.WeightType;
                                newPackage.Dimensions.MeasurementType = CurrentLANNEVELPackage.Dimensions.MeasurementType;
                                newPackage.SpecialServices.SignatureType = CurrentLANNEVELPackage.SpecialServices.SignatureType;
                                CurrentLANNEVELPackage = newPackage;
                                base.OnPropertyChanged("CurrentLANNEVELPackage");
                                
                                // The event is published after the form is reset. Any handler that
                                // reads CurrentLANNEVELPackage therefore sees the empty next package,
                                // not the one being printed.
                                _eventaggregator.GetEvent<ProcessLANNEVELEvent>().Publish(args);
                            }
                        }
                        // This runs on both the valid and the invalid path. The early return for
                        // mismatched units skips it, and LANNEVEL_Weight was set to false at the start.
                        ShipScreenFocusManager.LANNEVEL_Weight = true;
                    }, (param) => { return true; });
                }
                return _PrintAsYouGoLANNEVELCommand;
            }
        }

        /// <summary>
        /// Process the close event for the print as you go package
        /// </summary>
        ICommand _ClosePrintAsYouGoLANNEVELCommand;
        public ICommand ClosePrintAsYouGoLANNEVELCommand
        {
            get
            {
                if (_ClosePrintAsYouGoLANNEVELCommand == null)
                {
                    _ClosePrintAsYouGoLANNEVELCommand = new RelayCommand((param) =>
                    {
                        // Finishing a print-as-you-go run sends no packages, only
                        // ShipmentComplete, because each package went out with its own event when
                        // it was printed. Closing the window afterwards can trigger the
                        // clear-screen event.
                        LANNEVELFormEventArgs args = new LANNEVELFormEventArgs();
                        args.LabelType = PrintType.PrintAsYouGo;
                        args.AddPackage = false;
                        args.ShipmentComplete = true;                       
                        _eventaggregator.GetEvent<ProcessLANNEVELEvent>().Publish(args);
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) => { return true; });
                }
                return _ClosePrintAsYouGoLANNEVELCommand;
            }
        }

        /// <summary>
        /// Handles the delete command for the lannevel grid
        /// </summary>
        ICommand _DeleteLANNEVELCommand;
        public ICommand DeleteLANNEVELCommand
        {
            get
            {
                if (_DeleteLANNEVELCommand == null)
                {
                    _DeleteLANNEVELCommand = new RelayCommand((param) =>
                    {
                        // Only a LANNEVELPackage parameter is handled. In print-as-you-go mode,
                        // the shipment is also deleted on the shipping engine.
                        if (param is LANNEVELPackage)
                        {
                            LANNEVELPackage pkg = (LANNEVELPackage)param;
                            if (PrintPackagesAsAdded)
                            {
                                // DeletePrintAsYouGo only starts the background delete. The rows
                                // with this id are removed right away, without waiting for its
                                // reply.
                                DeletePrintAsYouGo(pkg);
                                // ToList takes a snapshot first, because removing items from an
                                // ObservableCollection while a live Where query enumerates it
                                // would throw InvalidOperationException.
                                IEnumerable<LANNEVELPackage> p = _Packages.Where(k => k.PackageUniqueID == pkg.PackageUniqueID).ToList();
                                foreach (LANNEVELPackage m in p)
                                {
                                    _Packages.Remove(m);
                                }
                                // Once the grid is empty, print-as-you-go is set on again, which
                                // republishes PrintAsYouGoNotificationEvent.
                                if (Packages.Count == 0)
                                {
                                    PrintPackagesAsAdded = true;
                                }                               
                            }
                            else
                            {
                                // Outside print-as-you-go, the integration may veto or rewrite
                                // before the delete and is told afterwards. The status message is
                                // published once per removed row.
                                bool enabled = true;
                                if (_Integration != null)
                                {
                                    PriraVik.Shipping.Integration.Package po = pkg.Integration;
                                    _Integration.BeforeDeleteLANNEVELPackage(ref po, ref enabled);
                                    if (enabled) pkg.Integration = po;
                                }
                                if (enabled)
                                {
                                    IEnumerable<LANNEVELPackage> p = _Packages.Where(k => k.PackageUniqueID == pkg.PackageUniqueID).ToList();
                                    foreach (LANNEVELPackage m in p)
                                    {
                                        _Packages.Remove(m);
                                        _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("LANNEVEL Package Deleted");
                                    }
                                    ShipScreenFocusManager.LANNEVEL_Weight = true;

                                    if (_Integration != null)
                                    {
                                        _Integration.AfterDeleteLANNEVELPackage(pkg.Integration);
                                    }
                                }
                            }
                        }
                    }, (param) => { return true; });
                }
                return _DeleteLANNEVELCommand;
            }
        }

        /// <summary>
        /// Handles Delete all LANNEVEL Command
        /// </summary>
        ICommand _DeleteAllLANNEVELCommand;
        public ICommand DeleteAllLANNEVELCommand
        {
            get
            {
                if (_DeleteAllLANNEVELCommand == null)
                {
                    _DeleteAllLANNEVELCommand = new RelayCommand((param) =>
                    {
                        // Both branches empty the grid and the form and reset the focus manager.
                        // In print-as-you-go mode, the main screen is also sent an event with no
                        // packages, Ship off and AddPackagesDontShip on. The field
                        // _CurrentLANNEVELPackage is cleared in place, so its handlers stay
                        // attached.
                        if (PrintPackagesAsAdded)
                        {
                            _Packages.Clear();
                            _CurrentLANNEVELPackage.Clear();
                            ShipScreenFocusManager.Clear();
                            // Setting false and then true makes sure LANNEVEL_Weight actually changes,
                            // so the focus manager raises PropertyChanged, and that triggers a
                            // fresh scale read.
                            this.ShipScreenFocusManager.LANNEVEL_Weight = false;
                            ShipScreenFocusManager.LANNEVEL_Weight = true;
                            LANNEVELFormEventArgs args = new LANNEVELFormEventArgs();
                            args.Ship = false;
                            args.AddPackagesDontShip = true;
                            args.LabelType = PrintType.SingleShot;
                            _eventaggregator.GetEvent<ProcessLANNEVELEvent>().Publish(args);
                        }
                        else
                        {
                            _Packages.Clear();
                            _CurrentLANNEVELPackage.Clear();
                            ShipScreenFocusManager.Clear();
                            this.ShipScreenFocusManager.LANNEVEL_Weight = false;
                            ShipScreenFocusManager.LANNEVEL_Weight = true;
                        }
                    }, (param) => { return true; });
                }
                return _DeleteAllLANNEVELCommand;
            }
        }

        /// <summary>
        /// Handles the close command
        /// </summary>
        ICommand _CloseLANNEVELCommand;
        public ICommand CloseLANNEVELCommand
        {
            get
            {
                if (_CloseLANNEVELCommand == null)
                {
                    _CloseLANNEVELCommand = new RelayCommand((param) =>
                    {
                        // The rows are cloned into the event before the grid is cleared, so the
                        // subscriber works on its own copies whatever the grid does afterwards.
                        // Ship stays false and AddPackagesDontShip is true, so the packages are
                        // handed over without being shipped.
                        LANNEVELFormEventArgs args = new LANNEVELFormEventArgs();
                        args.Ship = false;
                        args.AddPackagesDontShip = true;
                        args.LabelType = PrintType.SingleShot;
                        args.Return = _ReturnShipment;
                        foreach (LANNEVELPackage c in Packages)
                        {
                            args.Packages.Add(c.Clone());
                        }
                        _eventaggregator.GetEvent<ProcessLANNEVELEvent>().Publish(args);
                        Packages.Clear();
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) => { return true; });
                }
                return _CloseLANNEVELCommand;
            }
        }

        /// <summary>
        /// Confirms Print As you go
        /// </summary>
        ICommand _ConfirmPrintAsYouGoLANNEVELCommand;
        public ICommand ConfirmPrintAsYouGoLANNEVELCommand
        {
            get
            {
                if (_ConfirmPrintAsYouGoLANNEVELCommand == null)
                {
                    _ConfirmPrintAsYouGoLANNEVELCommand = new RelayCommand((param) =>
                    {
                        // Works like the close print-as-you-go command but also sets ConfirmPAYG;
                        // no packages travel with it.
                        LANNEVELFormEventArgs args = new LANNEVELFormEventArgs();
                        args.LabelType = PrintType.PrintAsYouGo;
                        args.AddPackage = false;
                        args.ShipmentComplete = true;
                        args.ConfirmPAYG = true;
                        _eventaggregator.GetEvent<ProcessLANNEVELEvent>().Publish(args);
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) => { return true; });
                }
                return _ConfirmPrintAsYouGoLANNEVELCommand;
            }
        }

        /// <summary>
        /// Handles Ship Command for LANNEVEL Shipment
        /// </summary>
        ICommand _ShipLANNEVELCommand;
        public ICommand ShipLANNEVELCommand
        {
            get
            {
                if (_ShipLANNEVELCommand == null)
                {
                    _ShipLANNEVELCommand = new RelayCommand((param) =>
                    {
                        // Sends clones of every row with Ship and the return flag set, then
                        // empties the grid and closes the window. An empty grid still publishes an
                        // event, with no packages.
                        LANNEVELFormEventArgs args = new LANNEVELFormEventArgs();
                        args.Ship = true;
                        args.LabelType = PrintType.SingleShot;
                        foreach (LANNEVELPackage c in Packages)
                        {
                            args.Packages.Add(c.Clone());
                        }
                        args.Return = _ReturnShipment;
                        _eventaggregator.GetEvent<ProcessLANNEVELEvent>().Publish(args);
                        Packages.Clear();
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) => { return true; });
                }
                return _ShipLANNEVELCommand;
            }
        }

     
        /// <summary>
        /// Indicates whether to print packages as they are added or at the end of the edit process.
        /// </summary>
        bool _PrintPackagesAsAdded;
        public bool PrintPackagesAsAdded
        {
            get {
                return _PrintPackagesAsAdded; 
            }
            // Every assignment publishes PrintAsYouGoNotificationEvent, even when the value does
            // not change, so other modules are told each time.
            set { 
                _PrintPackagesAsAdded = value;
                base.OnPropertyChanged("PrintPackagesAsAdded");
                _eventaggregator.GetEvent<PrintAsYouGoNotificationEvent>().Publish(value);
            }
        }

        /// <summary>
        /// Indicates whether the printing type is enabled or nor
        /// </summary>
        bool _PrintingTypeEnabled;
        /// <summary>
        /// Enables the printing-type selector. It is written by the print-as-you-go and hold
        /// setters and by the grid's collection handler, and whichever of these runs last wins.
        /// </summary>
        public bool PrintingTypeEnabled
        {
            get { return _PrintingTypeEnabled; }
            set { _PrintingTypeEnabled = value;
            base.OnPropertyChanged("PrintingTypeEnabled");
            }
        }

        /// <summary>
        /// Handles focus on the valid controls depending on the state of the launch type of the screen
        /// </summary>
        ShipScreenFocus _ShipScreenFocusManager;
        public ShipScreenFocus ShipScreenFocusManager
        {
            get { return _ShipScreenFocusManager; }
            // The focus manager is handed in from outside. Its PropertyChanged handler moves with
            // it, so only the current instance can trigger scale reads.
            set { if (_ShipScreenFocusManager != null) _ShipScreenFocusManager.PropertyChanged -= _ShipScreenFocusManager_PropertyChanged;
                _ShipScreenFocusManager = value;
                if (_ShipScreenFocusManager != null) _ShipScreenFocusManager.PropertyChanged += _ShipScreenFocusManager_PropertyChanged;
                base.OnPropertyChanged("ShipScreenFocusManager"); }
        }
        private void _ShipScreenFocusManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the focus manager, not only LANNEVEL_Weight, triggers this
            // while the weight flag is true: the manual-entry flag is cleared and the scale is
            // asked for a new reading. The change is relayed under ShipScreenFocusManager so that
            // bindings into it refresh.
            if (this.ShipScreenFocusManager.LANNEVEL_Weight)
            {
                _WeightManuallyTypedInIgnoreScaleRead = false;
                _eventaggregator.GetEvent<ScaleForceRead>().Publish("LANNEVEL View Model");
            }            
            base.OnPropertyChanged("ShipScreenFocusManager");
        }

        /// <summary>
        /// Represents the available signature options
        /// </summary>
        ObservableCollection<SignatureTypes> _SignatureOptions;
        /// <summary>
        /// Stored without notification, so the list must be set before the view binds to it.
        /// </summary>
        public ObservableCollection<SignatureTypes> SignatureOptions
        {
            get { return _SignatureOptions; }
            set { _SignatureOptions = value; }
        }

        /// <summary>
        /// Handles the Addition of an lannevel package
        /// </summary>
        ICommand _AddPackageLANNEVELCommand;
        public ICommand AddPackageLANNEVELCommand
        {
            get
            {
                if (_AddPackageLANNEVELCommand == null)
                {
                    _AddPackageLANNEVELCommand = new RelayCommand((param) =>
                    {
                        // The same unit rule as in print-as-you-go applies: pounds with
                        // centimetres or kilograms with inches stop the add with a message.
                        if (CurrentLANNEVELPackage.Dimensions.ToString() != "")
                        {
                            if ((CurrentLANNEVELPackage.WeightType == WeightType.LBS && CurrentLANNEVELPackage.Dimensions.MeasurementType ==
                                DimensionMeasurementType.CM) || (CurrentLANNEVELPackage.WeightType == WeightType.KGS &&
                                CurrentLANNEVELPackage.Dimensions.MeasurementType == DimensionMeasurementType.IN))
                            {
                                 PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message() { 
                                     Title = "Inconsistent Measurement Types",
                                     MessageContents = "Packages weight type is inconsistent with dimensions units. Please use only English or Metric."
                                 };
                                 _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                return;
                            }
                        }
                        if (CurrentLANNEVELPackage.Validate().Length > 0)
                        {  
                            PriraVik.Client.Infrastructure.Message m = new PriraVik.Client.Infrastructure.Message() { 
                                Title = "Invalid Entry",
                                MessageContents =  CurrentLANNEVELPackage.Validate()};
                             _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                        else
                        {                            
                            LANNEVELPackage package = CurrentLANNEVELPackage.Clone();
                            // Missing references are filled with empty strings before translation
                            // so that the ToUpper calls below always have a string. An empty field
                            // only matches an item whose name is empty.
                            if (package.References == null) package.References = new ShippingReferences();
                            if (package.References.RMANumber == null) package.References.RMANumber = "";
                            if (package.References.PONumber == null) package.References.PONumber = "";
                            if (package.References.InvoiceNumber == null) package.References.InvoiceNumber = "";
                            if (package.References.Reference == null)  package.References.Reference = "";
                            // Names are compared in upper case without trimming. The first match's
                            // Value replaces the clone's field, and the form keeps what was typed.
                            if (ReferenceDatabase != null)
                            {
                                List<ReferenceItem> ri_r = ReferenceDatabase.Where(k => k.Type == ReferenceType.RMANumber && k.ReferenceName.ToUpper() == package.References.RMANumber.ToUpper()).ToList();
                                if (ri_r != null && ri_r.Count > 0)
                                {
                                    package.References.RMANumber = ri_r[0].Value;
                                }
                                List<ReferenceItem> ri_p = ReferenceDatabase.Where(k => k.Type == ReferenceType.PONumber && k.ReferenceName.ToUpper() == package.References.PONumber.ToUpper()).ToList();
                                if (ri_p != null && ri_p.Count > 0)
                                {
                                    package.References.PONumber = ri_p[0].Value;
                                }
                                List<ReferenceItem> ri_in = ReferenceDatabase.Where(k => k.Type == ReferenceType.InvoiceNumber && k.ReferenceName.ToUpper() == package.References.InvoiceNumber.ToUpper()).ToList();
                                if (ri_in != null && ri_in.Count > 0)
                                {
                                    package.References.InvoiceNumber = ri_in[0].Value;
                                }
                                List<ReferenceItem> ri_cr = ReferenceDatabase.Where(k => k.Type == ReferenceType.Reference && k.ReferenceName.ToUpper() == package.References.Reference.ToUpper()).ToList();
                                if (ri_cr != null && ri_cr.Count > 0)
                                {
                                    package.References.Reference = ri_cr[0].Value;
                                }
                                
                            }
                            // Exactly one row with the form's PackageUniqueID means an update, and
                            // that row is replaced at its index. Any other count, zero or several,
                            // appends instead.
                            if (Packages.Count(k => k.PackageUniqueID == CurrentLANNEVELPackage.PackageUniqueID) == 1)
                            {
                                int i = _Packages.IndexOf(_Packages.Single(k => k.PackageUniqueID == CurrentLANNEVELPackage.PackageUniqueID));
                                bool allowed = true;
                                if (_Integration != null)
                                {
                                    PriraVik.Shipping.Integration.Package t = CurrentLANNEVELPackage.Integration;
                                    // The integration receives the row's index and may veto the
                                    // update or rewrite the form package through its ref
                                    // parameters.
                                    _Integration.BeforeEditLANNEVELPackageComplete(i,ref t, ref allowed);
                                    CurrentLANNEVELPackage.Integration = t;
                                }
                                if (allowed)
                                {
                                    // The old row is removed and the clones are inserted at the
                                    // same index, so they take its place: with the row at index 2
                                    // and a count of 2, the two copies end up at indexes 2 and 3.
                                    _Packages.RemoveAt(i);
                                    int z = CurrentLANNEVELPackage.NumberOfPackages;
                                    CurrentLANNEVELPackage.NumberOfPackages = 1;
                                    for (int j = 0; j < z; j++)
                                    {                                     
                                        _Packages.Insert(i, package.Clone());                               
                                    }
                                }
                            }
                            else
                            {
                                // For an add, the integration may veto or rewrite the form package
                                // before the rows are created.
                                bool allowed = true;
                                PriraVik.Shipping.Integration.Package t = CurrentLANNEVELPackage.Integration;
                                if (_Integration != null)
                                {
                                    _Integration.BeforeAddLANNEVELPackage(ref t, ref allowed);
                                    CurrentLANNEVELPackage.Integration = t;
                                }
                                if (allowed)
                                {
                                    // The count is read before the form is reset to one piece. A
                                    // count of 3 appends three clones and calls
                                    // AfterAddLANNEVELPackage three times, once after each.
                                    int quantity = CurrentLANNEVELPackage.NumberOfPackages;
                                    CurrentLANNEVELPackage.NumberOfPackages = 1;
                                    for (int add = 0; add < quantity; add++)
                                    {                                  
                                        _Packages.Add(package.Clone());
                                        if (_Integration != null)
                                        {
                                            _Integration.AfterAddLANNEVELPackage(package.Integration);
                                        }
                                    }
                                }
                            }
                            // The next piece starts from a new package that keeps the field
                            // visibility flags, item description, references, signature type,
                            // weight unit and dimension unit. It gets fresh special services, and
                            // its other fields stay at new-package defaults.
                            LANNEVELPackage newPackage = new LANNEVELPackage();
                            newPackage.RefVisible = CurrentLANNEVELPackage.RefVisible;
                            newPackage.POVisible = CurrentLANNEVELPackage.POVisible;
                            newPackage.RMAVisible = CurrentLANNEVELPackage.RMAVisible;
                            newPackage.InvVisible = CurrentLANNEVELPackage.InvVisible;
                            newPackage.ItemDescriptionVisible = CurrentLANNEVELPackage.ItemDescriptionVisible;
                            newPackage.ItemDescription = CurrentLANNEVELPackage.ItemDescription;
                            newPackage.References = CurrentLANNEVELPackage.References.Clone();
                            newPackage.SpecialServices = new PackageLevelSpecialServices();
                            newPackage.SpecialServices.SignatureType = CurrentLANNEVELPackage.SpecialServices.SignatureType;
                            newPackage.WeightType = CurrentLANNEVELPackage.WeightType;
                            newPackage.Dimensions.MeasurementType = CurrentLANNEVELPackage.Dimensions.MeasurementType;
                            CurrentLANNEVELPackage = newPackage;
                            // Selecting the first box goes through the SelectedLANNEVELBoxItem setter,
                            // which writes box dimensions, weight and declared value into the new
                            // package. For that reason, this must run after CurrentLANNEVELPackage is
                            // replaced.
                            if (BoxList != null && BoxList.Count > 0)
                            {
                                SelectedLANNEVELBoxItem = BoxList[0];
                            }
                            base.OnPropertyChanged("CurrentLANNEVELPackage");
                        }
                        // Setting LANNEVEL_Weight raises the focus manager's PropertyChanged, which
                        // clears the manual-entry flag and forces a scale read for the next piece.
                        ShipScreenFocusManager.LANNEVEL_Weight = true;
                        // The status text depends on the button label, which reads Update only
                        // after the edit command; the label is then set back to Add.
                        if (AddUpdateButtonText == "Add")
                        {
                            _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("LANNEVEL Package Added");
                        }
                        else
                        {
                            _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("LANNEVEL Package Updated");
                        }
                        AddUpdateButtonText = "Add";

                    }, (param) => { return true; });
                }
                return _AddPackageLANNEVELCommand;
            }
        }

       
        
        /// <summary>
        /// Indicates whether the UOM is enabled
        /// </summary>
        bool _EnableUOM;
        public bool EnableUOM
        {
            get { return _EnableUOM; }
            set { _EnableUOM = value; base.OnPropertyChanged("EnableUOM"); }
        }


        /// <summary>
        /// Gets the selected integration from the container. Returned as an IShippingIntegartion
        /// </summary>
        private IShippingIntegration _Integration
        {

            get
            {


                // The integration is resolved from the container on every read, not cached, so
                // each command sees the currently selected one. A wizard integration is used if it
                // implements IShippingIntegration, and the fallback base integration is returned
                // if resolving the wizard throws. Otherwise an enabled integration is used if it
                // implements the interface. In all other cases the result is null, which makes the
                // commands skip their hooks.
                ISelectedIntegration integration = _container.Resolve<ISelectedIntegration>();
                IShippingIntegration result = null;
                if (integration != null)
                {
                    if (integration.IsWizard)
                    {

                        //Try to load the wizard
                        try
                        {
                            PriraVik.Client.Infrastructure.IntegrationWizard.IShippingIntegrationWizard isiw = _container.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.IShippingIntegrationWizard>();
                            if (isiw is IShippingIntegration)
                            {
                                return (IShippingIntegration)isiw;
                            }
                        }
                        catch (Exception)
                        {
                            return this._baseIntegration;
                        }
                    }
                    else if (integration.IsIntegrationEnabled)
                    {
                        if (integration.Integration is IShippingIntegration)
                        {
                            result = (IShippingIntegration)integration.Integration;
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Indicates whetehr the currnet selected integration is from a wizard or not
        /// </summary>
        private bool _WizardIntegration
        {
            get
            {
                try
                {
                    // Any exception while resolving or reading the selected integration gives
                    // false.
                    ISelectedIntegration integration = this._container.Resolve<ISelectedIntegration>();
                    return integration.IsWizard;
                }
                catch (Exception)
                {
                }
                return false;
            }
        }

        /// <summary>
        /// Indicates whether there is a selected integration enabled
        /// </summary>
        private bool _IntegrationEnabled
        {
            get
            {
                try
                {
                    // True when either an integration is enabled or a wizard is selected. Any
                    // exception gives false.
                    ISelectedIntegration integration = this._container.Resolve<ISelectedIntegration>();
                    if (integration.IsIntegrationEnabled) return true;
                    if (integration.IsWizard) return true;
                    return false;
                }
                catch (Exception)
                {
                }
                return false;
            }
        }

        /// <summary>
        /// Handles the Duplicate LANNEVEL Command
        /// </summary>
        ICommand _DuplicateLANNEVELCommand;
        public ICommand DuplicateLANNEVELCommand
        {
            get
            {
                if (_DuplicateLANNEVELCommand == null)
                {
                    _DuplicateLANNEVELCommand = new RelayCommand((param) =>
                    {
                        if (param is LANNEVELPackage)
                        {
                            // The duplicate is a clone marked unshipped, with its own tracking
                            // number, its preassigned tracking number and its form id cleared. It
                            // only fills the form and becomes a row when the add command runs.
                            LANNEVELPackage lannevel = ((LANNEVELPackage)param).Clone();
                            lannevel.Shipped = false;
                            lannevel.TrackingNumber = "";
                            lannevel.SpecialServices.TrackingNumber.TrackingNumber = "";
                            lannevel.SpecialServices.TrackingNumber.FormID = "";                          
                            CurrentLANNEVELPackage = lannevel;
                            ShipScreenFocusManager.LANNEVEL_Weight = true;
                        }
                    }, (param) => { return true; });
                }
                return _DuplicateLANNEVELCommand;
            }
        }       

        /// <summary>
        /// Handles the preassigned tracking numbers event
        /// </summary>
        /// <param name="p"></param>
        private void UpdateTrackingNumber(PreAssignedTrackingNumber p)
        {
           // A clone of the received tracking number replaces the package's, and the package is
           // re-notified so the view refreshes.
           CurrentLANNEVELPackage.SpecialServices.TrackingNumber = (PriraVik.BusinessObjects.Shipping.PreAssignedTrackingNumber)p.Clone();
            base.OnPropertyChanged("CurrentLANNEVELPackage");
        }
        /// <summary>
        /// Handles he view of specialservices data
        /// </summary>
        ICommand _SpecialServiceCommand;
        public ICommand SpecialServiceCommand
        {
            get
            {
                if (_SpecialServiceCommand == null)
                {
                    _SpecialServiceCommand = new RelayCommand((param) =>
                    {
                        if (param is PriraVik.BusinessObjects.Shipping.SpecialServiceTypes)
                        {
                            
                            // Each service opens its popup through OpenPopupWindow. HazMat and dry
                            // ice hand the popup the package's own objects, while handling
                            // charges, preassigned tracking numbers and priority alert hand over
                            // clones. For those clones, the handlers subscribed in the constructor
                            // are where this class stores returned values on the package.
                            switch ((PriraVik.BusinessObjects.Shipping.SpecialServiceTypes)param)
                            {
                                case SpecialServiceTypes.HazMat:
                                    HazMatViewModel hvm = _container.Resolve<HazMatViewModel>();                                    
                                    hvm.Hazardous = CurrentLANNEVELPackage.SpecialServices.HazMat;                                    
                                    hvm.LANNEVELForm = true;
                                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(hvm);   
                                    break;
                                case SpecialServiceTypes.DryIce:
                                    DryIceViewModel dvm = _container.Resolve<DryIceViewModel>();
                                    dvm.DryIce = CurrentLANNEVELPackage.SpecialServices.DryIce;      
                                    dvm.LANNEVELForm = true;
                                   _eventaggregator.GetEvent<OpenPopupWindow>().Publish(dvm); 
                                   break;
                                case SpecialServiceTypes.HandlingCharges:
                                   HandlingChargesPopupViewModel hv = _container.Resolve<HandlingChargesPopupViewModel>();
                                    if (hv != null)
                                    {
                                        // Handling charges are marked as applying at package level
                                        // on the package itself before the clone is taken, so both
                                        // carry that setting.
                                        CurrentLANNEVELPackage.SpecialServices.HandlingCharges.ApplicationPoint = HandlingChargeApplicationPoint.Package;
                                        hv.Charges = (HandlingCharge)CurrentLANNEVELPackage.SpecialServices.HandlingCharges.Clone();
                                        hv.PackageEnabled = true;
                                        _eventaggregator.GetEvent<OpenPopupWindow>().Publish(hv);
                                    }
                                    break;
                                case SpecialServiceTypes.PreassignedTrackingNumbers:
                                    PreassignedTrackingNumberPopupViewModel p = _container.Resolve<PreassignedTrackingNumberPopupViewModel>();
                                    if (p != null)
                                    {                                      
                                        p.TrackingNumberData = (PriraVik.BusinessObjects.Shipping.PreAssignedTrackingNumber)CurrentLANNEVELPackage.SpecialServices.TrackingNumber.Clone();
                                        p.LANNEVELForm = true;
                                        _eventaggregator.GetEvent<OpenPopupWindow>().Publish(p);
                                    }
                                    break;
                                case SpecialServiceTypes.PriorityAlert:
                                    PriorityAlertViewModel pvm = _container.Resolve<PriorityAlertViewModel>();
                                    pvm.Alert = (PriorityAlert)CurrentLANNEVELPackage.SpecialServices.PriorityAlert.Clone();
                                    _eventaggregator.GetEvent<OpenPopupWindow>().Publish(pvm);
                                    break;
                            }
                        }
                    }, (param) => { return true; });
                }
                return _SpecialServiceCommand;
            }
        }

        /// <summary>
        /// Retrieves the string value from the user profile
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
         private string ProfileGetString(string ID)
        {
       
                // A value is returned only for a key that exists and whose behaviour is not None
                // and is among its allowed behaviours; in that case the stored text is trimmed.
                // Missing keys, a null list or any other behaviour give an empty string.
                string result = "";
                if (_ShippingProfileItems != null)
                {
                   
                    //check to make sure its there
                    if (_ShippingProfileItems.Count(k => k.Key == ID) > 0)
                    {
                       
                        ProfileItem profileItem = _ShippingProfileItems.First(k => k.Key == ID);
                        if (profileItem.Behaviour != Behaviours.None && profileItem.AllowedBehaviours.Contains(profileItem.Behaviour)) 
                            result = profileItem.Value.Trim();
                    }
                }
                return result;
    
        }
        /// <summary>
        /// Indicates whether the user profile item is set to retrieve
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        private bool ProfileItemEnabled(string ID)
        {
          
                bool result = false;
                if (_ShippingProfileItems != null)
                {
                    
                    //check to make sure its there
                    if (_ShippingProfileItems.Count(k => k.Key == ID) > 0)
                    {                       
                        ProfileItem profileItem = _ShippingProfileItems.First(k => k.Key == ID);
                        // True for each behaviour the shipping items offer for use (all offered but None), not
                        // for ProfileItem's untouched starting behaviour, which they do not offer.
                        if (profileItem.Behaviour != Behaviours.None && profileItem.AllowedBehaviours.Contains(profileItem.Behaviour)) return true;
                    }
                }
                return result;
            
        }

        /// <summary>
        /// Retrieves the decimal value from the user profile
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
       private decimal ProfileGetDecimal(string ID)
        {
            
                // Follows the same rule as the string lookup: a matching item's ValueDouble is
                // converted to decimal, and everything else gives 0.
                decimal result = 0;
                if (_ShippingProfileItems != null)
                {
                    
                    //check to make sure its there
                    if (_ShippingProfileItems.Count(k => k.Key == ID) > 0)
                    {                       
                        ProfileItem profileItem = _ShippingProfileItems.First(k => k.Key == ID);
                        if (profileItem.Behaviour != Behaviours.None && profileItem.AllowedBehaviours.Contains(profileItem.Behaviour)) return Convert.ToDecimal(profileItem.ValueDouble);
                    }
                }
                return result;
            
        }

        /// <summary>
        /// Retrieves the boolean value from the user profile
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        private bool ProfileGetBool(string ID)
        {
      
                bool result = false;
                if (_ShippingProfileItems != null)
                {
                    
                    //check to make sure its there
                    if (_ShippingProfileItems.Count(k => k.Key == ID) > 0)
                    {                    
                        ProfileItem profileItem = _ShippingProfileItems.First(k => k.Key == ID);
                        // Only a behaviour in use returns the stored flag; every other case gives false.
                        if (profileItem.Behaviour != Behaviours.None && profileItem.AllowedBehaviours.Contains(profileItem.Behaviour)) result = profileItem.ValueBool;
                    }
                }
                return result;
    
        }

        /// <summary>
        /// Indicates whether the user profile item is set to retrieve and update
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
         private bool ProfileItemBehaviourEnabled(string ID)
        {
           
                // Only the RetreiveUpdate behaviour counts here, and AllowedBehaviours is not
                // consulted.
                if (_ShippingProfileItems != null)
                {
                   
                    //check to make sure its there
                    if (_ShippingProfileItems.Count(k => k.Key == ID) > 0)
                    {                  
                        ProfileItem profileItem = _ShippingProfileItems.First(k => k.Key == ID);
                        if (profileItem.Behaviour == Behaviours.RetreiveUpdate)
                            return true;
                    }
                }
                return false;
      
        }

        /// <summary>
        /// Represents a collection of all the Dimension types.
        /// </summary>
        ObservableCollection<PriraVik.BusinessObjects.Shipping.Dimensions> _DimensionList;
        /// <summary>
        /// Preset dimensions for the picker; the selection setter below reads its first entry.
        /// </summary>
        public ObservableCollection<PriraVik.BusinessObjects.Shipping.Dimensions> DimensionList
        {
            get { return _DimensionList; }
            set { _DimensionList = value; base.OnPropertyChanged("DimensionList"); }
        }
       
     
        /// <summary>
        /// Represents a collection of all Boxes that are available to use on an shipping
        /// </summary>
        ObservableCollection<Boxes> _BoxList;
        /// <summary>
        /// Boxes for the box picker. After each add, the first box is reselected to prefill the
        /// next piece.
        /// </summary>
        public ObservableCollection<Boxes> BoxList
        {
            get { return _BoxList; }
            set { _BoxList = value; base.OnPropertyChanged("BoxList"); }
        }
     
        /// <summary>
        /// Represents a value indicating the SmallBoxItem selected in the list
        /// </summary>
        PriraVik.BusinessObjects.Shipping.Dimensions _SelectedLANNEVELDimensionItem;
        public PriraVik.BusinessObjects.Shipping.Dimensions SelectedLANNEVELDimensionItem
        {
            get { return _SelectedLANNEVELDimensionItem; }
            set
            {
                // A selection is applied only when all three sides are positive, and the package
                // gets a clone so later edits do not change the preset. If the list's first entry
                // has no length, the selection then jumps back to that entry. Selecting 10×8×6
                // copies it and then resets to entry 0, whose null Length fails the positive
                // check, so the nested call stops there without changing the package.
                _SelectedLANNEVELDimensionItem = value;
                base.OnPropertyChanged("SelectedLANNEVELDimensionItem");
                if (value == null)
                {
                }
                else if (value.Height > 0 && value.Width > 0 && value.Length > 0)
                {
                    CurrentLANNEVELPackage.Dimensions = (PriraVik.BusinessObjects.Shipping.Dimensions)value.Clone();
                    if (DimensionList.Count > 0)
                        if (DimensionList[0].Length == null)
                        {
                            SelectedLANNEVELDimensionItem = DimensionList[0];
                            base.OnPropertyChanged("SelectedLANNEVELDimensionItem");
                        }
                }
            }
        }

        /// <summary>
        /// Represents the selected box
        /// </summary>
        Models.Boxes _SelectedLANNEVELBoxItem;
        public Models.Boxes SelectedLANNEVELBoxItem
        {
            get { return _SelectedLANNEVELBoxItem; }
            set
            {
                // A box fills the dimensions only when all three sides have values. The current
                // dimensions are cloned first, so their unit is kept unless the grid is empty, in
                // which case the box's unit is taken. Weight and declared value come from the box
                // only when the package has none or zero: a box weight of 2 fills a package at 0
                // but not one already at 5.
                _SelectedLANNEVELBoxItem = value;
                base.OnPropertyChanged("SelectedLANNEVELBoxItem");
                if (value == null)
                {
                }
                else
                {
                    if (value.Height.HasValue && value.Width.HasValue && value.Length.HasValue)
                    {
                        var dims = CurrentLANNEVELPackage.Dimensions.CloneObject();
                        dims.Length = value.Length.Value;
                        dims.Height = value.Height.Value;
                        dims.Width = value.Width.Value;
                        if (Packages.Count == 0)
                        {
                            dims.MeasurementType = value.Units;
                        }
                        CurrentLANNEVELPackage.Dimensions = dims;

                    }
                    if (value.Weight.Weight > 0 && (CurrentLANNEVELPackage.Weight == null || CurrentLANNEVELPackage.Weight == 0))
                    {
                        CurrentLANNEVELPackage.Weight = value.Weight.Weight;

                    }
                    if (value.DeclaredValue.Amount > 0 && (CurrentLANNEVELPackage.DeclaredValue == null || CurrentLANNEVELPackage.DeclaredValue == 0))
                    {
                        CurrentLANNEVELPackage.DeclaredValue = value.DeclaredValue.Amount;
                    }
                }
            }
        }
        /// <summary>
        /// Represents a collection of reference numbers
        /// </summary>
        public List<ReferenceItem> ReferenceDatabase { get; set; }

        /// <summary>
        /// Handles the key pressed command on the weight text
        /// </summary>
        ICommand _WeightKeyPressedCommand;
        public ICommand WeightKeyPressedCommand
        {
            get
            {
                if (_WeightKeyPressedCommand == null)
                {
                    _WeightKeyPressedCommand = new RelayCommand((param) =>
                    {
                        // A key press in the weight field marks the weight as typed by hand, but
                        // only while the weight field has focus. Until focus is set again, scale
                        // readings are then shown as a hint and not applied.
                        if (ShipScreenFocusManager.LANNEVEL_Weight)
                        {
                            _WeightManuallyTypedInIgnoreScaleRead = true;
                        }
                    }, (param) => { return true; });
                }
                return _WeightKeyPressedCommand;
            }
        }

        /// <summary>
        /// Handles value for the read weight from scale for shipping
        /// </summary>
        string _ReadWeight;
        /// <summary>
        /// Holds the "(read: …)" hint written by HandleScaleRead; it is emptied at the start of
        /// each reading.
        /// </summary>
        public string ReadWeight
        {
            get { return _ReadWeight; }
            set
            {
                _ReadWeight = value;
                base.OnPropertyChanged("ReadWeight");
            }
        }
    }
}
