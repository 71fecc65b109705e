/*
 * Backs a popup that shows the charges for one rated shipment and offers copy, print, disclaimer
 * and close actions. Assigning Charges drives the screen: its setter runs UpdateCharges, which
 * builds the currency-plus-breakdown text for the net, list, multiweight and one-rate charges and
 * copies their detail breakdowns. It then re-raises the four visibility flags. Each flag combines
 * whether its charge exists and is non-zero with the current DisplayChargeType, so both of those
 * setters raise the flags again. Setting Rate can narrow Rates to that single reply. The commands
 * are created lazily and mostly act by publishing events through the aggregator, such as print
 * requests, popup openings, messages and service changes, rather than acting directly.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Print;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;
using Message = PriraVik.Client.Infrastructure.Message;

namespace PriraVik.Desktop.Rating.ViewModels
{
    /// <summary>
    /// This is the ViewModel for the Single Rate Popup Window
    /// </summary>
    public class ShipmentChargesPopupViewModel : PopupViewModelBase, IShipmentChargesPopupViewModel
    {
        #region Fields

        /// <summary>
        /// Used only by the commands, to publish print, popup, message and service-change events
        /// for other parts of the client to handle.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolves services and other popup view models when a command runs, not when this view
        /// model is built.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private PackageTypes _PackageType;
        private string _lblRateChgGroupHeader;
        /// <summary>
        /// Replies handed to the print popup; the Rate setter can replace this list with a
        /// single-item list.
        /// </summary>
        private List<ShipmentReply> _Rates;
        private ShipmentReply _Rate;
        /// <summary>
        /// Sender and Recipient hold one-line place text built by DetermineSender and
        /// DetermineRecipient.
        /// </summary>
        private string _Sender;
        private string _Recipient;
        private ObservableCollection<PackageLite> _Packages;
        private int _NbrOfPkgs;
        private DisplayChargeType _DisplayChargeType;
        private bool _DoesShippingModuleExist;
        /// <summary>
        /// Shipment and ShipmentBO are two forms of the same shipment; RateFromShipping decides
        /// which one supplies the address text.
        /// </summary>
        private ShipmentLite _Shipment;
        private Shipment _ShipmentBO;
        private bool _ShipColumnVisible;
        private bool _RateFromShipping;
        /// <summary>
        /// Source for every charge string, detail breakdown and visibility flag below; assign it
        /// through the property so those are rebuilt.
        /// </summary>
        private DisplayedRateInformation _Charges;
        private DetailCharges _DetailChargesNet;
        private DetailCharges _DetailChargesList;
        private DetailCharges _DetailChargesMWT;
        private DetailCharges _DetailChargesOneRate;
        /// <summary>
        /// Display text for each charge: a currency line followed by that charge's breakdown,
        /// filled in by UpdateCharges.
        /// </summary>
        private string _NetCharge;
        private string _ListCharge;
        private string _MWTCharge;
        private string _OneRateCharge;
        private List<string> _FreightClasses;
        /// <summary>
        /// Command instances are cached on first access so a binding that reads a command twice
        /// gets the same object.
        /// </summary>
        private RelayCommand _CloseCommand;
        private RelayCommand _PrintCommand;
        private RelayCommand _PrintPrettyCommand;
        private RelayCommand _CopyCommand;
        private RelayCommand _ShipCommand;
        private RelayCommand _RateDisclaimerCommand;

        #endregion

        #region Constructors
        /// <summary>
        /// This is the ViewModel class constructor
        /// </summary>
        /// <param name="view">The popup view bound to this ViewModel</param>
        public ShipmentChargesPopupViewModel(IShipmentChargesPopupView view,
             IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
             : base(view, container, "Shipment Charges", "Rates", "SingleServiceShipmentChargesScreen", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Defaults go through the property setters, so each one raises its change notice;
            // assigning Charges here also runs UpdateCharges at once on the empty object.
            Charges = new DisplayedRateInformation();
            ShipColumnVisible = false;
            RateFromShipping = false;
            PackageType = PackageTypes.YourPackaging;
            Shipment = new ShipmentLite();
            ShipmentBO = new Shipment();
            DisplayChargeType = DisplayChargeType.Net_And_List;
            Sender = String.Empty;
            Recipient = String.Empty;
            Packages = new ObservableCollection<PackageLite>();
            Rates = new List<ShipmentReply>();
            // Rate's setter replaces Rates only when the reply's Service is non-zero; otherwise
            // Rates keeps the empty list set just above.
            Rate = new ShipmentReply();
            lblRateChgGroupHeader = "My Rate";
            DoesShippingModuleExist = false;

            // The container must already hold an ICoreScreenModuleService registration, or Unity's
            // Resolve throws here and construction fails. The module check overwrites the false
            // default set above.
            var coreService = _Container.Resolve<ICoreScreenModuleService>();
            var moduleName = "PriraVik.Desktop.Shipping.Views.ShippingView";
            DoesShippingModuleExist = coreService.ModuleIsOpen(moduleName);
        }
        #endregion

        public PackageTypes PackageType
        {
            get { return _PackageType; }
            set { _PackageType = value; OnPropertyChanged("PackageType"); }
        }

        /// <summary>
        /// Label:  (single) 'My Rate'  (multiple)  'My Rates'
        /// </summary>
        public string lblRateChgGroupHeader
        {
            get { return _lblRateChgGroupHeader; }
            set { _lblRateChgGroupHeader = value; OnPropertyChanged("lblRateChgGroupHeader"); }
        }

        public List<ShipmentReply> Rates
        {
            get => _Rates;
            set
            {
                _Rates = value;
                // Inside a setter, GetCurrentMethod().Name is the accessor name, such as
                // "set_Rates", and Substring(4) strips "set_" to give "Rates". The notice
                // therefore follows the property name if it is renamed.
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ShipmentReply Rate
        {
            get => _Rate;
            set
            {
                _Rate = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));

                // A null Rate or a Service of 0 leaves Rates as it was; only a reply with a
                // non-zero Service narrows the list.
                if (Rate != null && Rate.Service != 0)
                {
                    //when the rate parameter is set, the Rates list should follow.
                    //it should only have the matching rates in it
                    var rates = new List<ShipmentReply>();
                    rates.Add(Rate);
                    // Assigning through the property, not the field, so the view also hears that
                    // Rates changed.
                    this.Rates = rates;
                }
            }
        }

        public string Sender
        {
            get => _Sender;
            set
            {
                _Sender = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string Recipient
        {
            get => _Recipient;
            set
            {
                _Recipient = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<PackageLite> Packages
        {
            get => _Packages;
            set
            {
                _Packages = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public Int32 NbrOfPkgs
        {
            get => _NbrOfPkgs;
            set
            {
                _NbrOfPkgs = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public DisplayChargeType DisplayChargeType
        {
            get => _DisplayChargeType;
            set
            {
                _DisplayChargeType = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                // The four visibility getters read DisplayChargeType, so they are re-raised
                // whenever it changes.
                OnVisibleChanged();
            }
        }

        /// <summary> Value either 'Shipping Module is loaded', or 'Shipping Module NOT loaded' </summary>
        public  bool          DoesShippingModuleExist
        {
            get { return _DoesShippingModuleExist; }
            set
            {
                _DoesShippingModuleExist = value;
                OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ShipmentLite Shipment
        {
            get { return _Shipment; }
            set
            {
                // No change notice is raised here or for ShipmentBO, so a binding sees a new
                // shipment only when it reads the property again. DetermineSender,
                // DetermineRecipient and PrintPrettyCommand read it when they run.
                _Shipment = value;
            }
        }

        public Shipment ShipmentBO
        {
            get { return _ShipmentBO; }
            set
            {
                _ShipmentBO = value;
            }
        }

        public bool ShipColumnVisible
        {
            get { return _ShipColumnVisible; }
            set
            {
                _ShipColumnVisible = value;
                OnPropertyChanged("ShipColumnVisible");
            }
        }

        public bool RateFromShipping
        {
            get { return _RateFromShipping; }
            set
            {
                // Read by DetermineSender, DetermineRecipient and CloseCommand to choose between
                // the two shipment forms and to decide whether closing sends a service change.
                _RateFromShipping = value;
                OnPropertyChanged("RateFromShipping");
            }
        }

        /// <summary>
        /// Visible only when a net charge exists, is non-zero, and the display type is Net, All or
        /// MaxNet. The view is told again whenever Charges or DisplayChargeType changes.
        /// </summary>
        public bool NetVisible
        {
            get
            {
                if (Charges == null)
                    return false;

                if (Charges.Charges == null)
                    return false;

                if (Charges.Charges.NetCharge == null ||
                    Charges.Charges.NetCharge.NetCharge == 0)
                {
                    return false;
                }

                // Example: with a non-zero net charge, Net_Only and Net_And_List show it, while
                // List_Only hides it even though the amount exists.
                if (this.DisplayChargeType == DisplayChargeType.Net_Only ||
                    this.DisplayChargeType == DisplayChargeType.Net_And_List ||
                    this.DisplayChargeType == DisplayChargeType.MaxNet)
                {
                    return true;
                }

                return false;
            }
        }

        public bool ListVisible
        {
            get
            {
                if (Charges == null)
                    return false;

                if (Charges.Charges == null)
                    return false;

                if (Charges.Charges.ListCharge == null ||
                    Charges.Charges.ListCharge.NetCharge == 0)
                {
                    return false;
                }

                // Same pattern as NetVisible, but the list charge shows for List_Only,
                // Net_And_List and MaxList, and is hidden for Net_Only.
                if (this.DisplayChargeType == DisplayChargeType.List_Only ||
                    this.DisplayChargeType == DisplayChargeType.Net_And_List ||
                    this.DisplayChargeType == DisplayChargeType.MaxList)
                {
                    return true;
                }

                return false;
            }
        }

        public bool MWTVisible
        {
            get
            {
                if (Charges == null)
                    return false;

                if (Charges.Charges == null)
                    return false;

                if (Charges.Charges.MultiWeightCharge == null ||
                    Charges.Charges.MultiWeightCharge.NetCharge == 0)
                {
                    return false;
                }

                // Unlike net and list, the multiweight charge never shows in the single-type
                // modes; Net_Only and List_Only both hide it.
                if (this.DisplayChargeType == DisplayChargeType.Net_And_List ||
                    this.DisplayChargeType == DisplayChargeType.MaxNet ||
                    this.DisplayChargeType == DisplayChargeType.MaxList)
                {
                    return true;
                }

                return false;
            }
        }

        public bool OneRateVisible
        {
            get
            {
                if (Charges == null)
                    return false;

                if (Charges.Charges == null)
                    return false;
                //One Rate price should exist and be non-zero
                if (Charges.Charges.OneRateCharge == null ||
                    Charges.Charges.OneRateCharge.NetCharge == 0)
                {
                    return false;
                }

                // Uses the same three modes as MWTVisible, so the one-rate charge is hidden for
                // Net_Only and List_Only.
                if (this.DisplayChargeType == DisplayChargeType.Net_And_List ||
                    this.DisplayChargeType == DisplayChargeType.MaxNet ||
                    this.DisplayChargeType == DisplayChargeType.MaxList)
                {
                    return true;
                }

                return false;
            }
        }

        public ServiceType Service { get; set; }


        public DisplayedRateInformation Charges
        {
            get => _Charges;
            set
            {
                // The field must be stored before UpdateCharges runs, because that method reads
                // Charges. The visibility flags are raised last so the view reads them against the
                // new charges.
                _Charges = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4));
                UpdateCharges();
                OnPropertyChanged("NetCharge");
                OnPropertyChanged("ListCharge");
                OnPropertyChanged("MWTCharge");
                OnPropertyChanged("OneRateCharge");
                OnVisibleChanged();
            }
        }

        /// <summary>
        /// Raises all four visibility flags together; called from the Charges and DisplayChargeType
        /// setters, the two inputs their getters read.
        /// </summary>
        private void OnVisibleChanged()
        {
            OnPropertyChanged("NetVisible");
            OnPropertyChanged("ListVisible");
            OnPropertyChanged("MWTVisible");
            OnPropertyChanged("OneRateVisible");
        }

        /// <summary>
        /// Summed up breakdown of charges for net rate
        /// </summary>
        public DetailCharges DetailChargesNet
        {
            get { return _DetailChargesNet; }
            set
            {
                // Filled from Charges by UpdateCharges; the other detail properties below are set
                // the same way.
                _DetailChargesNet = value;
                OnPropertyChanged("DetailChargesNet");
            }
        }

        /// <summary>
        /// Summed up breakdown of charges for list rate
        /// </summary>
        public DetailCharges DetailChargesList
        {
            get { return _DetailChargesList; }
            set
            {
                _DetailChargesList = value;
                OnPropertyChanged("DetailChargesList");
            }
        }

        /// <summary>
        /// Summed up breakdown of charges for multiple weight rate
        /// </summary>
        public DetailCharges DetailChargesMWT
        {
            get { return _DetailChargesMWT; }
            set
            {
                // CopyCommand reads this breakdown's NetFreightCharge to decide whether to add a
                // multiweight section to the copied text.
                _DetailChargesMWT = value;
                OnPropertyChanged("DetailChargesMWT");
            }
        }


        /// <summary>
        /// Summed up breakdown of charges for one rate
        /// </summary>
        public DetailCharges DetailChargesOneRate
        {
            get { return _DetailChargesOneRate; }
            set
            {
                // CopyCommand reads this breakdown's NetFreightCharge to decide whether to add a
                // one-rate section to the copied text.
                _DetailChargesOneRate = value;
                OnPropertyChanged("DetailChargesOneRate");
            }
        }

        public string NetCharge
        {
            get => _NetCharge;
            // CopyCommand runs only when both this and ListCharge are non-null. UpdateCharges
            // always assigns them a string, empty or filled, so an empty string still passes that
            // check.
            set { _NetCharge = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public string ListCharge
        {
            get => _ListCharge;
            set { _ListCharge = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public string MWTCharge
        {
            get { return _MWTCharge; }
            set { _MWTCharge = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public string OneRateCharge
        {
            get { return _OneRateCharge; }
            set { _OneRateCharge = value; OnPropertyChanged(System.Reflection.MethodBase.GetCurrentMethod().Name.Substring(4)); }
        }

        public List<string> FreightClasses
        {
            get { return _FreightClasses; }
            set { _FreightClasses = value; OnPropertyChanged("FreightClasses"); }
        }

        /// <summary>
        /// Method to Update Charges Breakdown info for screen
        /// </summary>
        private void UpdateCharges()
        {
            // With no charges to show, all four strings are blanked. If the outer object exists,
            // its total weight and package count are zeroed so the screen shows no leftover
            // totals.
            if (Charges == null || Charges.Charges == null)
            {
                ListCharge = String.Empty;
                NetCharge = String.Empty;
                MWTCharge = String.Empty;
                OneRateCharge = String.Empty;
                if (Charges != null)
                {
                    Charges.TotalActualWeight = 0m;
                    Charges.TotalPackageCount = 0;
                }
                return;
            }
            // Past the null check, ListCharge and NetCharge are dereferenced without checks, so
            // both must be present whenever Charges.Charges is set. MultiWeightCharge and
            // OneRateCharge may be absent, and then their text shows no currency.
            ListCharge = "Currency: " + Charges.Charges.ListCharge.CurrencyType.ToString() + Environment.NewLine +
                Charges.ListRateBreakDown;
            DetailChargesList = Charges.DetailChargesList;
            NetCharge = "Currency: " + Charges.Charges.NetCharge.CurrencyType.ToString() + Environment.NewLine +
                Charges.NetRateBreakDown;
            DetailChargesNet = Charges.DetailChargesNet;
            // If MultiWeightCharge is null, the ?. chain yields null and string concatenation
            // treats it as empty. The result is "Currency: ", a newline, then the multiweight
            // breakdown text.
            MWTCharge = "Currency: " + Charges.Charges.MultiWeightCharge?.CurrencyType.ToString() + Environment.NewLine +
                Charges.MWTRateBreakDown;
            DetailChargesMWT = Charges.DetailChargesMWT;
            OneRateCharge = "Currency: " + Charges.Charges.OneRateCharge?.CurrencyType.ToString() + Environment.NewLine +
                Charges.OneRateBreakDown;
            DetailChargesOneRate = Charges.DetailChargesOneRate;

            // Rounds the total actual weight to one decimal by formatting with "0.0" and parsing
            // back, for example 12.34 becomes 12.3 and 12.36 becomes 12.4. Both steps use the
            // current culture, so the round trip stays consistent.
            Charges.TotalActualWeight = decimal.Parse(Charges.TotalActualWeight.ToString("0.0"));
        }

        /// <summary>
        /// Method to determine senders information from Shipping 'Shipment' object 
        /// </summary>
        private void DetermineSender()
        {
            // Builds "City, State Zip Country" and skips any blank part, for example "Springfield,
            // IL 62701 US". If only the city is present, the trailing comma stays because Trim
            // removes only whitespace.
            var temp = "";
            // Uses the lighter Shipment unless the popup was opened from shipping; in that case,
            // or when Shipment is null, it uses ShipmentBO. If neither applies, Sender is left
            // unchanged.
            if(!RateFromShipping && Shipment != null)
            {
                // City and State are reached through a cast to AddressLite, so a Sender of any
                // other runtime type throws InvalidCastException here. Zip and Country are read
                // through the declared type.
                if (!string.IsNullOrWhiteSpace(((AddressLite)Shipment.Sender).City))
                    temp = temp + ((AddressLite)Shipment.Sender).City + ", ";
                if (!string.IsNullOrWhiteSpace(((AddressLite)Shipment.Sender).State))
                    temp = temp + ((AddressLite)Shipment.Sender).State + " ";
                if (!string.IsNullOrWhiteSpace(Shipment.Sender.Zip))
                    temp = temp + Shipment.Sender.Zip + " ";
                if (!string.IsNullOrWhiteSpace(Shipment.Sender.Country))
                    temp = temp + Shipment.Sender.Country + " ";

                Sender = temp.Trim();
            } 
            else if(ShipmentBO != null)
            {
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Sender.City))
                    temp = temp + ShipmentBO.Sender.City + ", ";
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Sender.State))
                    temp = temp + ShipmentBO.Sender.State + " ";
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Sender.Zip))
                    temp = temp + ShipmentBO.Sender.Zip + " ";
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Sender.Country))
                    temp = temp + ShipmentBO.Sender.Country + " ";

                Sender = temp.Trim();
            }
        }

        /// <summary>
        /// Method to determine recipients information from Shipping 'Shipments' object 
        /// </summary>
        private void DetermineRecipient()
        {
            // Follows the same source choice as DetermineSender, but adds no space after the
            // country and may append a residential marker, for example "Springfield, IL 62701 US,
            // Residential".
            var temp = "";

            if (!RateFromShipping && Shipment != null)
            {
                // City and State again need the recipient to be an AddressLite at runtime, or the
                // cast throws.
                if (!string.IsNullOrWhiteSpace(((AddressLite)Shipment.Recipient).City))
                    temp = temp + ((AddressLite)Shipment.Recipient).City + ", ";
                if (!string.IsNullOrWhiteSpace(((AddressLite)Shipment.Recipient).State))
                    temp = temp + ((AddressLite)Shipment.Recipient).State + " ";
                if (!string.IsNullOrWhiteSpace(Shipment.Recipient.Zip))
                    temp = temp + Shipment.Recipient.Zip + " ";
                if (!string.IsNullOrWhiteSpace(Shipment.Recipient.Country))
                    temp = temp + Shipment.Recipient.Country;
                // Comparing with true means only an actual true value adds ", Residential"; any
                // other value leaves the text as it is.
                if (Shipment.Recipient.IsResidential == true)
                    temp = temp + ", Residential";
                Recipient = temp.Trim();
            }
            else if (ShipmentBO != null)
            {
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Recipient.City))
                    temp = temp + ShipmentBO.Recipient.City + ", ";
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Recipient.State))
                    temp = temp + ShipmentBO.Recipient.State + " ";
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Recipient.Zip))
                    temp = temp + ShipmentBO.Recipient.Zip + " ";
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Recipient.Country))
                    temp = temp + ShipmentBO.Recipient.Country;
                // The business-object form keeps the flag under a different member name,
                // Residential, but produces the same suffix.
                if (ShipmentBO.Recipient.Residential == true)
                    temp = temp + ", Residential";
                Recipient = temp.Trim();
            }
        }

        #region ICommands
        /// <summary>
        /// Command to close the popup window
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    // When the popup was opened from shipping, closing first publishes a
                    // ChangeServiceEvent asking for Ground without one-rate pricing, and then
                    // closes the window.
                    _CloseCommand = new RelayCommand(param =>
                    {
                        if(RateFromShipping)
                        {
                            ChangeServicePayload cp = new ChangeServicePayload
                            {
                                                            ServiceType = ServiceType.Ground,
                                                            OneRate = false
                            };

                            _EventAggregator.GetEvent<ChangeServiceEvent>().Publish(cp);
                        }
                        // Closes through the window state inherited from PopupViewModelBase, the
                        // same state the constructor starts in.
                        WindowState = PopupWindowState.Closed;
                    },
                           param => true);// end constructor call
                }
                return _CloseCommand;
            }
        }

        /// <summary>
        /// Command to print
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    _PrintCommand = new RelayCommand(param =>
                    {
                        // Sends Charges as the only item in a PDF print request with export type
                        // DisplayedRateInformation; the table and single-item slots stay null so
                        // only the list is used.
                        var payload = new PrintEvent();

                        payload.DataTableToExport = null;
                        var list = new List<Object>();
                        list.Add(Charges);
                        payload.ExportType = typeof(DisplayedRateInformation);
                        payload.ItemToExport = null;
                        payload.ItemsToExport = list;
                        payload.PrintObjectType = PrintEvent.PrintTypes.pdf;

                        // Printing happens in whatever subscribes to PrintRequested; this command
                        // only publishes the request.
                        _EventAggregator.GetEvent<PrintRequested>().Publish(payload);
                    },
                           param => true);// end constructor call
                }
                return _PrintCommand;
            }
        }

        public ICommand PrintPrettyCommand
        {
            get
            {
                if (_PrintPrettyCommand == null)
                {
                    _PrintPrettyCommand = new RelayCommand(param =>
                    {
                        // Passes the whole Rates list, which may be a single item after Rate was
                        // set, along with the lighter Shipment, and fixes the printed rate type to
                        // Net. The popup opens through the OpenPopupWindow event.
                        var vm = _Container.Resolve<PrintRatePopupViewModel>();
                        vm.Charges = Rates;

                        vm.Shipment = Shipment;
                        vm.RateType = PrintedRate.Net;
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                    },
                           param => true);// end constructor call
                }
                return _PrintPrettyCommand;
            }
        }

        /// <summary>
        /// Command to copy the rate details to the clipboard.
        /// </summary>
        public ICommand CopyCommand
        {
            get
            {
                if (_CopyCommand == null)
                {
                    _CopyCommand = new RelayCommand(param =>
                    {
                        if (NetCharge != null && ListCharge != null)
                        {
                            Boolean net = false;
                            Boolean list = false;
                            var copy = string.Empty;
                            // Net_Only copies only the net section and List_Only copies only the
                            // list section. Any other mode falls into the final branch, which
                            // copies net, then any non-zero multiweight or one-rate sections, then
                            // list.
                            if (DisplayChargeType == DisplayChargeType.Net_Only)
                            {
                                copy += "Rate Type: Net" + Environment.NewLine;
                                net = true;
                            }
                            else if (DisplayChargeType == DisplayChargeType.List_Only)
                            {
                                copy += "Rate Type: Standard List" + Environment.NewLine;
                                list = true;
                            }

                            if (net)
                            {
                                // In the net-only layout the package type stays on the service
                                // line; the other branches put it on its own line.
                                copy += "" + Charges.Service.GetDescription() + "   Package Type:  " + PackageType.GetDescription() + Environment.NewLine;
                                copy += "Billed Weight: " + Charges.TotalBilledWeight.ToString() + Environment.NewLine;
                                copy += Charges.NetRateBreakDown + Environment.NewLine;
                            }
                            else if (list)
                            {
                                copy += "" + Charges.Service.GetDescription() + Environment.NewLine + "   Package Type:  " + PackageType.GetDescription() + Environment.NewLine;
                                copy += "Billed Weight: " + Charges.TotalBilledWeight.ToString() + Environment.NewLine;
                                copy += Charges.ListRateBreakDown + Environment.NewLine;
                            }
                            else
                            {
                                // The combined layout prints the net section with its own heading,
                                // since neither flag was set above.
                                copy += "Rate Type: Net" + Environment.NewLine;
                                copy += "" + Charges.Service.GetDescription() + Environment.NewLine + "   Package Type:  " + PackageType.GetDescription() + Environment.NewLine;
                                copy += "Billed Weight: " + Charges.TotalBilledWeight.ToString() + Environment.NewLine;
                                copy += Charges.NetRateBreakDown + Environment.NewLine;

                                copy += Environment.NewLine;

                                // The multiweight section is added only when its net freight
                                // charge converts to a number above zero, so a value such as 0.00
                                // leaves the section out.
                                if (DetailChargesMWT != null && DetailChargesMWT.NetFreightCharge != null && Convert.ToDouble(DetailChargesMWT.NetFreightCharge) > 0.0)
                                {
                                    copy += "Rate Type: MultiWeight" + Environment.NewLine;
                                    copy += "" + Charges.Service.GetDescription() + Environment.NewLine + "   Package Type:  " + PackageType.GetDescription() + Environment.NewLine;
                                    copy += "Billed Weight: " + Charges.TotalBilledWeight.ToString() + Environment.NewLine;
                                    copy += Charges.MWTRateBreakDown + Environment.NewLine;
                                    copy += Environment.NewLine;
                                }

                                // The one-rate section follows the same above-zero rule and comes
                                // after the multiweight section.
                                if (DetailChargesOneRate != null && DetailChargesOneRate.NetFreightCharge != null && Convert.ToDouble(DetailChargesOneRate.NetFreightCharge) > 0.0)
                                {
                                    copy += "Rate Type: One Rate" + Environment.NewLine;
                                    copy += "" + Charges.Service.GetDescription() + Environment.NewLine + "   Package Type:  " + PackageType.GetDescription() + Environment.NewLine;
                                    copy += "Billed Weight: " + Charges.TotalBilledWeight.ToString() + Environment.NewLine;
                                    copy += Charges.OneRateBreakDown + Environment.NewLine;
                                    copy += Environment.NewLine;
                                }
                                // The list section always closes the combined layout, after any
                                // optional sections.
                                copy += "Rate Type: Standard List" + Environment.NewLine;
                                copy += "" + Charges.Service.GetDescription() + Environment.NewLine + "   Package Type:  " + PackageType.GetDescription() + Environment.NewLine;
                                copy += "Billed Weight: " + Charges.TotalBilledWeight.ToString() + Environment.NewLine;
                                copy += Charges.ListRateBreakDown + Environment.NewLine;
                            }

                            copy += Environment.NewLine;

                            // The disclaimer text is appended in every mode, after a blank line.
                            copy += "Please Note: Rates shown here may be different than the actual charges for your shipment.  " +
                                "Differences may occur based on actual weight, dimensions and other factors. " +
                                "Consult the applicable PriraVik Service Guide for details.";

                            // The clipboard is set through the dispatcher rather than directly, so
                            // the call runs on the thread that dispatcher serves. The confirmation
                            // below is published without waiting for that call to finish.
                            _Container.Resolve<IDispatcher>().BeginInvoke(() => { Clipboard.SetText(copy); });

                            // A confirmation titled "Rate Detail" is shown through
                            // DisplayMessageEvent once the copy has been queued.
                            Message message = new Message();
                            message.Title = "Rate Detail";
                            message.MessageContents = "Rate details have been pasted to clipboard.";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                        
                    },
                           param => true);// end constructor call
                }
                return _CopyCommand;
            }
        }


        /// <summary>
        /// Command to ship the shipment 
        /// </summary>
        public ICommand ShipCommand
        {
            get
            {
                if (_ShipCommand == null)
                {
                    _ShipCommand = new RelayCommand(param =>
                    {
                    },
                           param => true);// end constructor call
                }
                return _ShipCommand;
            }
        }

        /// <summary>
        /// Command to open rate disclaimer notice
        /// </summary>
        public ICommand RateDisclaimerCommand
        {
            get
            {
                if (_RateDisclaimerCommand == null)
                {
                    _RateDisclaimerCommand = new RelayCommand(param =>
                    {
                        // Opens the disclaimer by resolving its view model from the container and
                        // publishing it on OpenPopupWindow, the same route PrintPrettyCommand
                        // uses.
                        var _vm = _Container.Resolve<RateDisclaimerPopupViewModel>();

                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(_vm);
                    },
                           param => true);// end constructor call
                }
                return _RateDisclaimerCommand;
            }
        }

  
        #endregion 

    }
}
