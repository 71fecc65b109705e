/*
 * Backs a popup that lists rate replies for every service and lets the user pick one, open its
 * detail, copy, print or export the list. Callers set display options and the shipment first, then
 * assign Rates; that setter runs LoadItems, which filters reply messages, decides which charge and
 * quote columns show, adds fixed call-for-rates rows and fills Items sorted by transit time. The
 * Shipment and ShipmentBO setters rebuild the Sender and Recipient text, with RateFromShipping
 * choosing which object is read. Commands and the window-state handler reach the rest of the
 * client only through aggregator events and popups resolved from the container.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Rating.Batches;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Models;
using PriraVik.Desktop.Rating.Print;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Desktop.Rating.Views;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using Message = PriraVik.Client.Infrastructure.Message;
using ShippingMessage = PriraVik.BusinessObjects.Shipping.Message;

using ShipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;
using Commodity = PriraVik.BusinessObjects.Shipping.Commodity;
using PrintEvent = PriraVik.Desktop.Rating.Events.PrintEvent;
namespace PriraVik.Desktop.Rating.ViewModels
{
    /// <summary>
    /// The popup's life ends when its window is minimized. The constructor subscribes to PrintEvent
    /// and to its own PropertyChanged, and the handler calls Dispose on the first minimize to
    /// remove both. Any later state change or print request therefore no longer reaches this
    /// instance through those subscriptions.
    /// </summary>
    public class RateAllPopupViewModel : PopupViewModelBase, IRateAllPopupViewModel
    {
        #region private fields

        /// <summary>
        /// Every link to other modules goes through this aggregator: ChangeServiceEvent for the
        /// chosen service, OpenPopupWindow for child popups, DisplayMessageEvent for errors and
        /// notices, ExportRequested for exports, and the PrintEvent subscription made in the
        /// constructor.
        /// </summary>
        private readonly IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolves the child popup view models and the dispatcher at the moment each command runs,
        /// rather than holding them as fields.
        /// </summary>
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        private readonly IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Set only by CloseCommand, and only when RateFromShipping is true, right after it has
        /// published its own NONE payload. The WindowState handler reads it so that closing
        /// publishes one NONE payload rather than two.
        /// </summary>
        private bool _changeServiceAlreadySent;
        private PackageTypes _PackageType;
        private bool _ShipColumnVisible;
        private bool _RateFromShipping;
        private bool _IsFSMSRate;
        /// <summary>
        /// Backing value for Charges: the display row built from the first reply LoadItems
        /// processes. CopyCommand uses its weights, quote numbers and breakdown texts for the
        /// header and for every row, and PrintRef uses it to decide whether charges are printed.
        /// </summary>
        private DisplayedRateInformation _Charges;
        private string _Sender;
        private string _Recipient;
        private List<string> _FreightClassesToolTip;
        private string _lblRateAllGroupHeader;
        private bool _IsBatchReply;
        private bool _IsPromptForReferenceEnabled;
        private bool _ToolTipDisabled;
        private string _WebServiceMessages;
        /// <summary>
        /// Chooses the charge column layout; read by LoadItems for visibility and by CopyCommand
        /// for the clipboard layout, so it must be set before Rates.
        /// </summary>
        private DisplayChargeType _DisplayChargeType;
        private ShipmentType _ShipmentType;
        /// <summary>
        /// Raw replies as received; they remain the source for weights, printing and the detail
        /// popup lookups even after Items has been built from them.
        /// </summary>
        private List<ShipmentReply> _Rates;
        private bool _MWTVisible;
        /// <summary>
        /// True is the normal rates mode; false switches LoadItems, CopyCommand, ExportCommand and
        /// PrintRef to their transit-time-only behaviour.
        /// </summary>
        private bool _IsNotTransitTime;
        private bool _RateZoneVisible;
        private bool _OneRateVisible;
        private bool _NetRateVisible;
        private bool _ListRateVisible;
        private bool _NetQuoteNbrVisible;
        private bool _ListQuoteNbrVisible;
        private bool _RateAllMessagesVisible;
        private bool _DoesShippingModuleExist;
        /// <summary>
        /// Grid rows: any fixed call-for-rates rows first, then one row per reply that has a
        /// service, sorted by transit time.
        /// </summary>
        private ObservableCollection<DisplayedRateInformation> _Items;
        private ShipmentLite _Shipment;
        private Shipment _ShipmentBO;
        /// <summary>
        /// Built by appending in DetermineTotalWeights, so it has to be emptied before each
        /// rebuild, which LoadItems does.
        /// </summary>
        private string _BilledWeightsList;
        private RelayCommand _CloseCommand;
        private RelayCommand _SelectCommand;
        private RelayCommand _MyRateCommand;
        private RelayCommand _CopyCommand;
        private RelayCommand _PrintCommand;
        private RelayCommand _RateDisclaimerCommand;
        private RelayCommand _ExportCommand;

        #endregion

        public RateAllPopupViewModel(IRateAllPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Available Services", "Rates", "RateAllServicesScreen", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            // A PrintEvent from any publisher prints this popup's replies through PrintReference
            // until Dispose removes the subscription.
            _EventAggregator.GetEvent<PrintEvent>().Subscribe(PrintReference);
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            //Subscribe to property changed methodswrite to in this class PropertyChanged
            this.PropertyChanged += RateAllPopupViewModel_PropertyChanged;

            //Defaults
            this.WebServiceMessages = string.Empty;
            this.Items = new ObservableCollection<DisplayedRateInformation>();
            // The Rates setter calls LoadItems at once, so this assignment already runs one load
            // over an empty list before the shipment and display options below are set; real rows
            // appear only when Rates is assigned again after those values are in place.
            this.Rates = new List<ShipmentReply>();
            this.DoesShippingModuleExist = false;
            this.ShipColumnVisible = false;
            this.RateFromShipping = false;  // Rate From Ship = When we're coming from either the Rate Shipment or Book Shipment view
            this.PackageType = PackageTypes.Unspecified;
            // With RateFromShipping false at this point, the Shipment setter's DetermineSender and
            // DetermineRecipient read this new ShipmentLite.
            this.Shipment = new ShipmentLite();
            // Shipment is already non-null and RateFromShipping is false, so the address rebuild
            // triggered here still reads Shipment, not this ShipmentBO.
            this.ShipmentBO = new Shipment();
            this.MWTVisible = false;
            this.OneRateVisible = false;
            this.NetRateVisible = true;
            this.ListRateVisible = true;					//We should always have our list visible
            this.RateZoneVisible = true;
            this.NetQuoteNbrVisible = false;
            this.ListQuoteNbrVisible = false;
            // LoadItems can hide the message area but contains no step that shows it again, so
            // this is the only place it is switched on.
            this.RateAllMessagesVisible = true;
            this.Sender = string.Empty;
            this.Recipient = string.Empty;
            this.IsFSMSRate = false;
            this.IsNotTransitTime = true;
            this.IsBatchReply = false;
            this.ShipmentType = ShipmentType.Basic;
            this.DisplayChargeType = DisplayChargeType.Net_And_List;
            this.FreightClassesToolTip = new List<string>();
            this.ToolTipDisabled = false;
            this.IsPromptForReferenceEnabled = false;
            // RateCommand forwards this header to the detail popup only when it has been changed
            // to the alternate freight label it tests for.
            this.lblRateAllGroupHeader = "My Rate";
            this.BilledWeightsList = "";
        }

        #region Properties and Commands
        /// <summary>
        /// Acts only when WindowState becomes Minimized, which CloseCommand and SelectCommand both
        /// cause. If no NONE payload has been sent yet, one is published so the shipping side takes
        /// no action; in both branches Dispose then unhooks this handler, so the handler acts at
        /// most once per popup.
        /// </summary>
        void RateAllPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The first branch differs from CloseCommand's payload in leaving OneRate at its
            // default; the second branch covers the case where CloseCommand already published.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Minimized && !_changeServiceAlreadySent)
            {
                //We are closing the popup without changing services, so we need to reset the ChangeServicePayload when the window is closed
                ChangeServicePayload changeServicePayload = new ChangeServicePayload();
                changeServicePayload.ServiceType = ServiceType.NONE;   ////Nothing was selected, pass no service type and the ShipmentModule should take no action.
                _EventAggregator.GetEvent<ChangeServiceEvent>().Publish(changeServicePayload);

                Dispose();
            } 
            else if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Minimized)
            {
                Dispose();
            }
        }

        /// <summary>
        /// Also assigned by DetermineSender from whichever shipment it reads, so setting Shipment
        /// or ShipmentBO overwrites a value set here; CopyCommand prints its description.
        /// </summary>
        public PackageTypes PackageType
        {
            get { return _PackageType; }
            set
            {
                _PackageType = value;
                OnPropertyChanged("PackageType");
            }
        }

        /// <summary>
        /// Not read by any step here except RateCommand, which hands it on to the detail popup.
        /// </summary>
        public bool ShipColumnVisible
        {
            get { return _ShipColumnVisible; }
            set
            {
                _ShipColumnVisible = value;
                OnPropertyChanged("ShipColumnVisible");
            }
        }

        /// <summary>
        /// Must be set before Shipment or ShipmentBO, since their setters read it to choose the
        /// address source. It also decides whether CloseCommand publishes the NONE payload itself.
        /// </summary>
        public bool RateFromShipping
        {
            get { return _RateFromShipping; }
            set
            {
                _RateFromShipping = value;
                OnPropertyChanged("RateFromShipping");
            }
        }

        /// <summary>
        /// LoadItems tests it in two branches that both add any row whose service is not NONE, so
        /// its value does not change which rows appear.
        /// </summary>
        public bool IsFSMSRate
        {
            get { return _IsFSMSRate; }
            set
            {
                _IsFSMSRate = value;
                OnPropertyChanged("IsFSMSRate");
            }
        }

        public DisplayedRateInformation Charges
        {
            get { return _Charges; }
            set
            {
                _Charges = value;
                // LoadItems clears Charges and then assigns it from the first reply. The weights
                // text is therefore built once per load, unless Charges is set again from
                // outside.
                DetermineTotalWeights();
            }
        }

        /// <summary>
        /// Text built by DetermineSender, for example "Austin, TX 73301 US"; RateCommand copies it
        /// into the detail popup and CopyCommand writes it on the first clipboard line.
        /// </summary>
        public string Sender
        {
            get { return _Sender; }
            set
            {
                _Sender = value;
                OnPropertyChanged("Sender");
            }
        }

        public string Recipient
        {
            get { return _Recipient; }
            set
            {
                _Recipient = value;
                OnPropertyChanged("Recipient");
            }
        }


        /// <summary>
        /// List of tooltip text for accessorial charges for each service type
        /// </summary>
        public List<string> FreightClassesToolTip
        {
            get { return _FreightClassesToolTip; }
            set
            {
                // Passed into the constructor of every row LoadItems builds, so it must be filled
                // before Rates is assigned for the rows to receive it.
                _FreightClassesToolTip = value;
                OnPropertyChanged("FreightClassesToolTip");
            }
        }


        /// <summary>
        /// 'My Rate' On the Rate Results Grid -  will be renamed to Freight Box Rate for Freight Box Rating and use a different template column.
        /// </summary>
        public string lblRateAllGroupHeader
        {
            get { return _lblRateAllGroupHeader; }
            set
            {
                _lblRateAllGroupHeader = value;
                // The name raised here is the property name, so bindings to lblRateAllGroupHeader
                // are notified when this value changes.
                OnPropertyChanged("lblRateAllGroupHeader");
            }
        }

        /// <summary>
        /// Is this reply from the Batch processing screen?
        /// </summary>
        public bool IsBatchReply
        {
            get { return _IsBatchReply; }
            set
            {
                // When true LoadItems adds none of the fixed call-for-rates rows, so only reply
                // rows are listed.
                _IsBatchReply = value;
                // GetCurrentMethod here is the setter, whose name is set_IsBatchReply;
                // Substring(4) drops the four characters of "set_", so the raised name is
                // "IsBatchReply". The other setters using this pattern raise their own property
                // names the same way.
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool IsPromptForReferenceEnabled
        {
            get { return _IsPromptForReferenceEnabled; }
            set
            {
                // Read by PrintCommand: when true it opens the reference prompt instead of
                // printing straight away.
                _IsPromptForReferenceEnabled = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool ToolTipDisabled
        {
            get { return _ToolTipDisabled; }
            set
            {
                // Only passed through to each row's constructor in LoadItems; it has to be set
                // before Rates to affect those rows.
                _ToolTipDisabled = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
         
        public string WebServiceMessages
        {
            get { return _WebServiceMessages; }
            set
            {
                // Rebuilt on every load as lines of the form "* <service description>: <text>",
                // plus at most the negative-handling notes; an empty result hides the message
                // area.
                _WebServiceMessages = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        /// <summary>
        /// DisplayChargeType denotes which charge type should be displayed in each of the 4 columns. 
        /// My Rate (Net), List Rate, MWT (Multiweight Rate) and One Rate
        /// 
        /// This is irrespective of what the account can actually see (i.e. - One Rate pricing is only visible for authenticed regular pricing accounts, but in this class I don't want to deal with that.)
        /// </summary>
        public DisplayChargeType DisplayChargeType
        {
            get { return _DisplayChargeType; }
            set
            {
                // Changing it does not rebuild Items; the new layout takes effect on the next
                // Rates assignment, while CopyCommand reads the current value each time it runs.
                _DisplayChargeType = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// The ShipmentType is used in the GetItems method to determine which text to enter in the details column of the Rate Results
        /// </summary>
        public ShipmentType ShipmentType
        {
            get { return _ShipmentType; }
            set
            {
                // In LoadItems, Basic with both countries US adds a call row, Freight adds two
                // fixed rows, LTL enables quote numbers, and Dimensional stops the list column
                // being switched on.
                _ShipmentType = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// The rate replies are sent back from the web service and put in here
        /// </summary>
        public List<ShipmentReply> Rates
        {
            get { return _Rates; }
            set
            {
                // The Rates notification is raised before LoadItems runs, so listeners see the new
                // list while Items still holds the previous rows.
                _Rates = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
                // Every assignment, even of the same list, clears and rebuilds Items, messages,
                // Charges and the weights text, and re-evaluates the visibility flags.
                LoadItems();
            }
        }

        /// <summary>
        /// Multi Weight Rate Section is visible, only for if Rate Type is not net only
        /// </summary>
        public bool MWTVisible
        {
            get { return _MWTVisible; }
            set
            {
                // Switched on only by LoadItems, when some reply carries a positive multiweight
                // charge and DisplayChargeType is one of the three combined types.
                _MWTVisible = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// T/F - Is transit time exists for my service
        /// </summary>
        public bool IsNotTransitTime
        {
            get { return _IsNotTransitTime; }
            set
            {
                // False hides every charge column on the next load and makes Copy, Export and
                // Print use their transit-only layouts.
                _IsNotTransitTime = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// RateZone Column is visible
        /// </summary>
        public bool RateZoneVisible
        {
            get { return _RateZoneVisible; }
            set
            {
                _RateZoneVisible = value;
                OnPropertyChanged("RateZoneVisible");
            }
        }

        /// <summary>
        /// One Rate Rates section is visible only if Rate Type is not net only
        /// </summary>
        public bool OneRateVisible
        {
            get { return _OneRateVisible; }
            set
            {
                _OneRateVisible = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool NetRateVisible
        {
            get { return _NetRateVisible; }
            set
            {
                _NetRateVisible = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool ListRateVisible
        {
            get { return _ListRateVisible; }
            set
            {
                _ListRateVisible = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool NetQuoteNbrVisible
        {
            get { return _NetQuoteNbrVisible; }
            set
            {
                // Switched on by LoadItems when any reply received a net quote number while the
                // net column is visible; LoadItems itself never sets it back to false.
                _NetQuoteNbrVisible = value;
                OnPropertyChanged("NetQuoteNbrVisible");
            }
        }

        public bool ListQuoteNbrVisible
        {
            get { return _ListQuoteNbrVisible; }
            set
            {
                _ListQuoteNbrVisible = value;
                OnPropertyChanged("ListQuoteNbrVisible");
            }
        }

        public bool RateAllMessagesVisible
        {
            get { return _RateAllMessagesVisible; }
            set
            {
                // Hidden by LoadItems when the load gathered no message text.
                _RateAllMessagesVisible = value;
                OnPropertyChanged("RateAllMessagesVisible");
            }
        }


        /// <summary>
        /// Has the module been setup to work correctly with the Rating module. If not, we'll add some functionality to help transfer information.
        /// </summary>
        public bool DoesShippingModuleExist
        {
            get { return _DoesShippingModuleExist; }
            set { _DoesShippingModuleExist = value; OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }


        /// <summary>
        /// Contains the list of rate replies to display
        /// </summary>
        public ObservableCollection<DisplayedRateInformation> Items
        {
            get { return _Items; }
            set
            {
                // An ObservableCollection so the grid follows the Clear and Add calls LoadItems
                // makes; replacing the whole collection raises the Items notification instead.
                _Items = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }


        /// <summary>
        /// Shipment Information that will me displayed to the user
        /// </summary>
        public ShipmentLite Shipment
        {
            get { return _Shipment; }
            set
            {
                // No Shipment notification is raised; the Sender, Recipient and PackageType
                // setters called from the two methods below raise theirs. LoadItems also reads
                // this object's countries, commodity list and LTL line items, so it must be set
                // before Rates.
                _Shipment = value;
                DetermineSender();
                DetermineRecipient();
            }
        }

        /// <summary>
        /// Shipment Information that will me displayed to the user
        /// </summary>
        public Shipment ShipmentBO
        {
            get { return _ShipmentBO; }
            set
            {
                // Its addresses are read only when RateFromShipping is true or Shipment is null,
                // but it is passed to every row and to the detail popup in all cases.
                _ShipmentBO = value;
                DetermineSender();
                DetermineRecipient();
            }
        }
        public string BilledWeightsList
        {
            get { return _BilledWeightsList; }
            set
            {
                _BilledWeightsList = value;
                OnPropertyChanged("BilledWeightsList");
            }
        }

        #endregion

        #region private methods
        /// <summary>
        /// Runs from the Charges setter, so once per load for the first row. It collects each
        /// distinct billed-weight text across all of Rates, not only the replies handled so far.
        /// Two or more values each get a "; " suffix, so 10 and 12 give "10; 12; "; a single value
        /// is appended bare, giving "10". The result is appended to the current text, which is why
        /// LoadItems empties BilledWeightsList first.
        /// </summary>
        private void DetermineTotalWeights()
        {
            // Formatting with "0.0" and parsing back, both in the current culture, rounds to one
            // decimal on the row object itself: 12.34 becomes 12.3 and 7 becomes 7.0.
            Charges.TotalActualWeight = decimal.Parse(Charges.TotalActualWeight.ToString("0.0"));
            List<string> rates = new List<string>();
            foreach (var item in Rates)
            {
                if (!rates.Contains(item.Charges.BilledWeight.ToString()))
                    rates.Add(item.Charges.BilledWeight.ToString());
            }
            if (rates.Count > 1)
            {
                foreach (string str in rates)
                {
                    BilledWeightsList = BilledWeightsList + str + "; ";
                }    
            }
            else
            {
                foreach (string str in rates)
                {
                    BilledWeightsList = BilledWeightsList + str;
                }
            }
        }

        /// <summary>
        /// Builds "City, State Zip Country" from the parts that are not blank, skipping each
        /// missing part with its separator and trimming the trailing space, so City "Austin", State
        /// "TX", Zip "73301", Country "US" gives "Austin, TX 73301 US". Shipment is read when
        /// RateFromShipping is false and it is present; otherwise ShipmentBO if it is present.
        /// Either branch also copies that shipment's PackageType, and with no usable shipment
        /// nothing changes.
        /// </summary>
        private void DetermineSender()
        {
            string strSender = "";

            if (RateFromShipping == false && Shipment != null)
            {
                if (!string.IsNullOrWhiteSpace(Shipment.Sender.City))
                {
                    strSender = strSender + Shipment.Sender.City + ", ";
                }
                if (!string.IsNullOrWhiteSpace(Shipment.Sender.State))
                {
                    strSender = strSender + Shipment.Sender.State + " ";
                }
                if (!string.IsNullOrWhiteSpace(Shipment.Sender.Zip))
                {
                    strSender = strSender + Shipment.Sender.Zip + " ";
                }
                if (!string.IsNullOrWhiteSpace(Shipment.Sender.Country))
                {
                    // For countries other than the four listed, CityName is placed just before the
                    // country, so Zip "12345", CityName "Town", Country "DE" gives "12345 Town,
                    // DE". Only the ShipmentLite branch has this step.
                    if (Shipment.Sender.Country != "US" && Shipment.Sender.Country != "CA"
                          && Shipment.Sender.Country != "MX" && Shipment.Sender.Country != "BR")
                    {
                        if (!string.IsNullOrWhiteSpace(Shipment.Sender.CityName))
                        {
                            strSender = strSender + Shipment.Sender.CityName + ", ";
                        }
                    }
                    strSender = strSender + Shipment.Sender.Country + " ";
                }
                // Trim removes the trailing space left by whichever part was added last.
                Sender = strSender.Trim();
                PackageType = Shipment.PackageType;
            }
            else if (ShipmentBO != null)
            {
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Sender.City))
                {
                    strSender = strSender + ShipmentBO.Sender.City + ", ";
                }
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Sender.State))
                {
                    strSender = strSender + ShipmentBO.Sender.State + " ";
                }
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Sender.Zip))
                {
                    strSender = strSender + ShipmentBO.Sender.Zip + " ";
                }
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Sender.Country))
                {
                    strSender = strSender + ShipmentBO.Sender.Country + " ";
                }
                Sender = strSender.Trim();
                PackageType = ShipmentBO.PackageType;
            }
        }

        /// <summary>
        /// Same part order and source choice as DetermineSender, except that the country gets no
        /// trailing space so a residential flag appends ", Residential", giving "Austin, TX 73301
        /// US, Residential". Unlike DetermineSender it leaves PackageType alone.
        /// </summary>
        private void DetermineRecipient()
        {
            string strRecipient = "";
            if (RateFromShipping == false && Shipment != null)
            {
                if (!string.IsNullOrWhiteSpace(Shipment.Recipient.City))
                {
                    strRecipient = strRecipient + Shipment.Recipient.City + ", ";
                }
                if (!string.IsNullOrWhiteSpace(Shipment.Recipient.State))
                {
                    strRecipient = strRecipient + Shipment.Recipient.State + " ";
                }
                if (!string.IsNullOrWhiteSpace(Shipment.Recipient.Zip))
                {
                    strRecipient = strRecipient + Shipment.Recipient.Zip + " ";
                }
                if (!string.IsNullOrWhiteSpace(Shipment.Recipient.Country))
                {
                    if (Shipment.Recipient.Country != "US" && Shipment.Recipient.Country != "CA"
                          && Shipment.Recipient.Country != "MX" && Shipment.Recipient.Country != "BR")
                    {
                        if (!string.IsNullOrWhiteSpace(Shipment.Recipient.CityName))
                        {
                            strRecipient = strRecipient + Shipment.Recipient.CityName + ", ";
                        }

                    }
                    strRecipient = strRecipient + Shipment.Recipient.Country;
                }
                // The ShipmentLite branch reads IsResidential, while the ShipmentBO branch below
                // reads Residential.
                if (Shipment.Recipient.IsResidential)
                {
                    strRecipient = strRecipient + ", " + "Residential"; 
                }
                Recipient = strRecipient.Trim();
            }
            else if (ShipmentBO != null)
            {
                // The ShipmentBO branch has no CityName step, so non-listed countries show only
                // the plain address parts.
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Recipient.City))
                {
                    strRecipient = strRecipient + ShipmentBO.Recipient.City + ", ";
                }
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Recipient.State))
                {
                    strRecipient = strRecipient + ShipmentBO.Recipient.State + " ";
                }
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Recipient.Zip))
                {
                    strRecipient = strRecipient + ShipmentBO.Recipient.Zip + " ";
                }
                if (!string.IsNullOrWhiteSpace(ShipmentBO.Recipient.Country))
                {
                    strRecipient = strRecipient + ShipmentBO.Recipient.Country;
                }
                if (ShipmentBO.Recipient.Residential)
                {
                    strRecipient = strRecipient + ", " + "Residential"; 
                }
                Recipient = strRecipient.Trim();
            }
        }
        #endregion

        #region event definitions

        /// <summary>
        /// Handler for PrintEvent; the payload is the reference text, which PrintRef prints with a
        /// reference label when it is not blank.
        /// </summary>
        private void PrintReference(string obj)
        {
            PrintRef(obj);
        }

        /// <summary>
        /// Rebuilds the rows from Rates in a fixed order: reset state, choose the charge columns
        /// from DisplayChargeType, add fixed call rows unless IsBatchReply, then turn each reply
        /// into a row while filtering its messages, formatting charges and counting quote numbers,
        /// and finally set the quote, message and transit-only flags and append the sorted reply
        /// rows. Any exception is shown and logged; Items may then hold only the fixed rows, since
        /// reply rows are added at the very end.
        /// </summary>
        private void LoadItems()
        {
            try
            {
                if (Items == null)
                {
                    Items = new ObservableCollection<DisplayedRateInformation>();
                }

                //Clear Items every time we load, to show up to date rate information.
                Items.Clear();
                WebServiceMessages = string.Empty;
                // Cleared through the field rather than the setter, because the setter runs
                // DetermineTotalWeights, which reads Charges and would throw on null. The loop
                // below makes the first reply's row the new Charges.
                _Charges = null;
                BilledWeightsList = string.Empty;

                List<DisplayedRateInformation> freightItems = new List<DisplayedRateInformation>();
                //Return early if there are no rates to process
                if (Rates == null)
                {
                    return;
                }

                //Determine if we should show one, net, list or mwt; also determine if QuoteNumbers are visible.
                if (DisplayChargeType == DisplayChargeType.Net_Only || DisplayChargeType == DisplayChargeType.Net_And_OneRate)
                {
                    NetRateVisible = true;
                    ListRateVisible = false;
                    OneRateVisible = false;
                    MWTVisible = false;
                }
                else if (DisplayChargeType == DisplayChargeType.List_Only || DisplayChargeType == DisplayChargeType.List_And_OneRate)
                {
                    NetRateVisible = false;
                    ListRateVisible = true;
                    OneRateVisible = false;
                    MWTVisible = false;
                }
                else
                {
                    NetRateVisible = true;
                    // For Dimensional shipments ListRateVisible is not assigned here, so it keeps
                    // whatever value it had before this load.
                    if (ShipmentType != ShipmentType.Dimensional)
                    {
                        ListRateVisible = true;
                    }
                }

                //We want to add an item that alerts the user to contact a specific phone # for FreightBox services
                if (!IsBatchReply)
                {
                    // Fixed rows carry only a service and a transit text. They are added to Items
                    // before any reply row, so they appear at the top of the grid.
                    DisplayedRateInformation defaultsItem = new DisplayedRateInformation();
                    // Both checks can match; the international check runs second and overwrites
                    // the US-to-US text. It looks only at the first reply, testing whether its
                    // service's enum member name contains "International".
                    if (ShipmentType == ShipmentType.Basic && Shipment.Sender.Country == "US" && Shipment.Recipient.Country == "US")
                    {
                        defaultsItem.Service = ServiceType.OneDayFreight;
                        defaultsItem.TransitTimePretty = "Call 1.800.555.0101 for availability\n and rates.";
                    }
                    if (Rates != null && Rates.Count > 0)
                    {
                        if (PriraVik.BusinessObjects.EnumNames.MemberName(Rates[0].Service).Contains("International"))
                        {
                            defaultsItem.Service = ServiceType.PRIRAVIK_INTERNATIONAL_FREIGHT;
                            defaultsItem.TransitTimePretty = "Call 1.800.555.0102 for availability and rates.";
                        }
                    }
                    // Freight shipments get two fixed rows instead, and the defaults row prepared
                    // above is then left out even if one of the checks filled it.
                    if (ShipmentType == ShipmentType.Freight)
                    {
                        DisplayedRateInformation intlItem = new DisplayedRateInformation { Service = ServiceType.PRIRAVIK_INTERNATIONAL_RELAY, TransitTimePretty = "Call 1.866.555.0103 for availability\n and rates." };
                        DisplayedRateInformation specialItem = new DisplayedRateInformation { Service = ServiceType.PRIRAVIK_SPECIAL_COMMODITY, TransitTimePretty = "Time-critical and speciality frieght solutions.\n Call 1.800.555.0104 for availability and rates." };
                        Items.Add(intlItem);
                        Items.Add(specialItem);
                    }
                    else if (defaultsItem.Service != ServiceType.NONE)
                    {
                        Items.Add(defaultsItem);
                    }
                }

                // quoteNbrCount counts replies given a net quote number and netQuoteNbrCount those
                // given a list quote number; after the loop each one opens the matching quote
                // column.
                int quoteNbrCount = 0;
                int netQuoteNbrCount = 0;
                //Load our items
                foreach (var item in Rates)
                {
                    // removeMessages holds the messages to keep, and after the inner loop it
                    // replaces item.Messages. Messages with the three listed codes or the success
                    // text, and every message of a reply whose service is NONE, are dropped from
                    // the reply entirely.
                    List<ShippingMessage> removeMessages = new List<ShippingMessage>();
                    foreach (ShippingMessage message in item.Messages)
                    {
                        if (message.Code != "819" && message.Code != "820" && message.Code != "886" && !message.Text.Contains("Request was successfully processed"))
                        {
                            if (item.Service != ServiceType.NONE)
                            {
                                if (message.Text.Contains("The harmonized code for the commodity at array index"))
                                {
                                    int index;
                                    // The index in the text is 1-based, for example "index 2"
                                    // selects CommodityList[1]. ExtractNumber joins every digit in
                                    // the text, so the check also keeps the index within the
                                    // commodity list.
                                    if (int.TryParse(ExtractNumber(message.Text), out index) && index > 0 && index <= Shipment.CommodityList.Count)
                                    {
                                        Commodity com = Shipment.CommodityList[index - 1];
                                        // The rewritten text names the commodity's description in
                                        // upper case and replaces the text on the message object,
                                        // so both the kept message and the message area show the
                                        // new wording.
                                        message.Text = string.Format("The commodity [{0}] in your list may have an invalid harmonized code.  Duties and Taxes can not be returned until this is corrected.", com.Description.ToUpper());
                                    }
                                }
                                removeMessages.Add(message);
                                // Messages with codes 767 or 765 are kept on the item. They are
                                // shown in the message area only for Home Delivery.
                                if (message.Code == "767" || message.Code == "765")
                                {
                                    if (item.Service == ServiceType.HomeDelivery)
                                    {
                                        WebServiceMessages = WebServiceMessages + "* " + GetEnumDescription.EnumValue(item.Service) + ": " + message.Text + Environment.NewLine;
                                    }
                                }
                                else
                                {
                                    // Each line names the service by its enum description and ends
                                    // with a newline, so several replies' messages stack in one
                                    // block.
                                    WebServiceMessages = WebServiceMessages + "* " + GetEnumDescription.EnumValue(item.Service) + ": " + message.Text + Environment.NewLine;
                                }
                            }
                        }
                    }
                    item.Messages = removeMessages;

                    // The first row built becomes Charges even if its reply has service NONE, and
                    // its setter then computes the weights text.
                    DisplayedRateInformation details = new DisplayedRateInformation(item, Shipment, ShipmentBO, FreightClassesToolTip, true, ToolTipDisabled);
                    if (Charges == null)
                    {
                        Charges = details;
                    }
                    // Each charge kind is formatted only when its amount is positive; the currency
                    // code is appended to the row's formatted text, so "125.50" with currency
                    // "USD" becomes "125.50 USD".
                    if (details.Charges.NetCharge.NetCharge > 0) //Check to make sure the Net Charges are available before we add them to the response.
                    {
                        // A net quote number is shown for LTL shipments or shipments with LTL line
                        // items, unless its text contains "NOT" in any case, so "Not Applicable"
                        // is skipped. Shipment.LTLFreight is read here for every reply with a
                        // positive net charge.
                        if ((ShipmentType == ShipmentType.LTL && !details.Charges.NetCharge.QuoteNumber.ToUpper().Contains("NOT")) ||
                            (Shipment.LTLFreight.LTLLineItems.Count > 0 && !details.Charges.NetCharge.QuoteNumber.ToUpper().Contains("NOT")))
                        {
                            details.FormattedNet += " " + details.Charges.NetCharge.CurrencyType;
                            details.FormattedNetQuoteNbr += details.Charges.NetCharge.QuoteNumber;
                            quoteNbrCount += 1;
                        }
                        else
                        {
                            details.FormattedNet += " " + details.Charges.NetCharge.CurrencyType;
                        }
                        // The note is added when handling pushes the total below zero and the
                        // handling text carries a minus sign: net 20 with handling -25 gives -5
                        // and adds it. The net check adds it for each reply where this holds; the
                        // list, MWT and OneRate checks below add it only if it is not yet present.
                        if (details.Charges.NetCharge.NetCharge + details.Charges.NetCharge.TotalCustomerHandlingCharge < 0)
                        {
                            if ((details.Charges.NetCharge.TotalCustomerHandlingCharge).ToString().Contains("-"))
                            {
                                WebServiceMessages = WebServiceMessages + "* The charges are lower because a negative handling charge was entered" + Environment.NewLine;
                            }
                        }
                    }
                    if (details.Charges.ListCharge.NetCharge > 0) //Check to make sure the List Charges are available before we add them to the response.
                    {
                        if ((ShipmentType == ShipmentType.LTL && !details.Charges.ListCharge.QuoteNumber.ToUpper().Contains("NOT")) ||
                            (Shipment.LTLFreight.LTLLineItems.Count > 0 && !details.Charges.ListCharge.QuoteNumber.ToUpper().Contains("NOT")))
                        {
                            details.FormattedList += " " + details.Charges.ListCharge.CurrencyType;
                            details.FormattedListQuoteNbr += details.Charges.ListCharge.QuoteNumber;
                            netQuoteNbrCount += 1;
                        }
                        else
                        {
                            details.FormattedList += " " + details.Charges.ListCharge.CurrencyType;
                        }
                        if (details.Charges.ListCharge.NetCharge + details.Charges.ListCharge.TotalCustomerHandlingCharge < 0)
                        {
                            if ((details.Charges.ListCharge.TotalCustomerHandlingCharge).ToString().Contains("-")
                                && !WebServiceMessages.Contains("The charges are lower because a negative handling charge was entered"))
                            {
                                WebServiceMessages = WebServiceMessages + "* The charges are lower because a negative handling charge was entered" + Environment.NewLine;
                            }
                        }
                    }
                    // A positive multiweight charge on any reply opens the MWT column for the
                    // three combined display types; Net_Only and List_Only keep it hidden.
                    if (details.Charges.MultiWeightCharge.NetCharge > 0) //Check to make sure the MWT Charges are available before we add them to the response.
                    {
                        if (DisplayChargeType == DisplayChargeType.Net_And_List
                            || DisplayChargeType == DisplayChargeType.List_And_OneRate
                            || DisplayChargeType == DisplayChargeType.Net_And_OneRate)
                        {
                            MWTVisible = true;
                        }
                        details.FormattedMWT += " " + details.Charges.MultiWeightCharge.CurrencyType;
                        if (details.Charges.MultiWeightCharge.NetCharge + details.Charges.MultiWeightCharge.TotalCustomerHandlingCharge < 0)
                        {
                            if ((details.Charges.MultiWeightCharge.TotalCustomerHandlingCharge).ToString().Contains("-")
                                && !WebServiceMessages.Contains("The charges are lower because a negative handling charge was entered"))
                            {
                                WebServiceMessages = WebServiceMessages + "* The charges are lower because a negative handling charge was entered" + Environment.NewLine;
                            }
                        }
                    }
                    // Same rule as the MWT column: the OneRate column opens only for the combined
                    // display types, here including List_And_OneRate and Net_And_OneRate, which
                    // the earlier step had set to hidden.
                    if (details.Charges.OneRateCharge.NetCharge > 0) //Check to make sure the OneRate Charges are availabel before we add them to the response.
                    {
                        if (DisplayChargeType == DisplayChargeType.Net_And_List
                            || DisplayChargeType == DisplayChargeType.List_And_OneRate
                            || DisplayChargeType == DisplayChargeType.Net_And_OneRate)
                        {
                            OneRateVisible = true;
                        }
                        details.FormattedOneRate += " " + details.Charges.OneRateCharge.CurrencyType;
                        if (details.Charges.OneRateCharge.NetCharge + details.Charges.OneRateCharge.TotalCustomerHandlingCharge < 0)
                        {
                            if ((details.Charges.OneRateCharge.TotalCustomerHandlingCharge).ToString().Contains("-")
                                && !WebServiceMessages.Contains("The charges are lower because a negative handling charge was entered"))
                            {
                                WebServiceMessages = WebServiceMessages + "* The charges are lower because a negative handling charge was entered" + Environment.NewLine;
                            }
                        }
                    }
                    // Together the two branches add every reply whose service is not NONE,
                    // whatever IsFSMSRate holds. NONE replies become no row but can still supply
                    // Charges, messages-free rows and quote counts.
                    if (IsFSMSRate == false && item.Service != ServiceType.NONE)
                    {
                        freightItems.Add(details);
                    }
                    if (IsFSMSRate == true && item.Service != ServiceType.NONE)
                    {
                        freightItems.Add(details);
                    }
                }

                // A quote column opens only if its charge column is visible at this point, after
                // the per-reply switching above.
                if (quoteNbrCount >= 1 && NetRateVisible == true)
                {
                    NetQuoteNbrVisible = true;
                }
                if (netQuoteNbrCount >= 1 && ListRateVisible == true)
                {
                    ListQuoteNbrVisible = true;
                }

                // Nothing in this method switches the area back on, so once hidden it stays hidden
                // for later loads unless set from outside.
                if (WebServiceMessages == string.Empty)
                {
                    RateAllMessagesVisible = false;
                } 

                // Placed after the loop so it overrides any column the replies switched on; the
                // rows themselves are still added below.
                if (IsNotTransitTime == false)
                {
                    NetRateVisible = false;
                    MWTVisible = false;
                    OneRateVisible = false;
                    ListRateVisible = false;
                    DoesShippingModuleExist = false;
                }

                //Order Items by Transit Time
                freightItems = freightItems.OrderBy(k => k.TransitTime).ToList();
                // OrderBy is stable, so replies with equal transit times keep their reply order;
                // they all follow the fixed rows added earlier.
                foreach (var item in freightItems)
                {
                    Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                // GetCurrentMethod names this method, so the title reads "Error-LoadItems"; the
                // full exception text is logged with "Rates" and error severity.
                Message message = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.None, 0, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Strips any non numeric characters
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        private string ExtractNumber(string original)
        {
            // Keeps every character Char.IsNumber accepts, joined in order, so "index 3 of 12"
            // gives "312"; text without digits gives an empty string, which int.TryParse rejects.
            return new string(original.Where(c => Char.IsNumber(c)).ToArray());
        }

        /// <summary>
        /// Rewrites the charge's formatted transit time in place through the ref parameter. Blank
        /// text becomes an empty string. Services whose enum name contains "FREIGHT" get the
        /// delivery date as weekday abbreviation and month.day.year with dots, followed by the
        /// published delivery time; other services keep their existing text.
        /// </summary>
        private void BuildCharges(ref ExportCustomCharge charge, ServiceType service)
        {
            string transittimeFormatting = string.Empty;
            if (!string.IsNullOrWhiteSpace(charge.TimeInTransit.FormattedTransitTime))
            {
                // The test is on the upper-cased enum name, so any service whose name contains
                // "freight" in any case takes the date-based format.
                if (service.ToString().ToUpper().Contains("FREIGHT"))
                {
                    // The "Guaranteed on: " prefix is added when a freight-guarantee surcharge is
                    // above zero on any one of the list, multiweight or net charges.
                    if (charge.ListCharge.Surcharge_FREIGHT_GUARANTEE > 0 || charge.MultiWeightCharge.Surcharge_FREIGHT_GUARANTEE > 0 || charge.NetCharge.Surcharge_FREIGHT_GUARANTEE > 0)
                    {
                        transittimeFormatting = "Guaranteed on: " + charge.TimeInTransit.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + charge.TimeInTransit.PublishedDeliveryTime;
                    }
                    else
                    {
                        transittimeFormatting = charge.TimeInTransit.DeliveryDate.ToString("ddd MM.dd.yyyy") + " " + charge.TimeInTransit.PublishedDeliveryTime;
                    }
                }
                else
                {
                    transittimeFormatting = charge.TimeInTransit.FormattedTransitTime;
                }
            }
            charge.TimeInTransit.FormattedTransitTime = transittimeFormatting;
        }

        /// <summary>
        /// Opens the print popup for the net rate with the shipment and either the replies as they
        /// are or the replies with emptied charges. A non-blank reference adds the "Reference: "
        /// label; the reference itself is passed on in every case, including as an empty string.
        /// </summary>
        public void PrintRef(string reference = "")
        {
            var popup = _Container.Resolve<PrintRatePopupViewModel>();

            // If LoadItems has seen no replies, Charges is null and the charges print blank.
            if (IsNotTransitTime == false || Charges == null || String.IsNullOrWhiteSpace(Charges.NetRateBreakDown))
            {
                // The new list holds the same reply objects as Rates, so assigning new Charges
                // here also changes the replies held in Rates.
                List<ShipmentReply> rates = new List<ShipmentReply>();
                foreach (var rate in Rates)
                {
                    rate.Charges = new Charges();
                    rates.Add(rate);
                }
                popup.Charges = rates;
            }
            else
            {
                popup.Charges = Rates;
            }

            popup.Shipment = Shipment;
            popup.RateType = PrintedRate.Net;
            if (!string.IsNullOrWhiteSpace(reference))
            {
                popup.ReferenceText = "Reference: ";
            }
            popup.ShipmentReferenceForPrintQuote = reference;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
        }
        #endregion

        #region ICommands

        /// <summary>
        /// When opened from shipping, publishes a NONE payload with OneRate false and records it in
        /// _changeServiceAlreadySent so the WindowState handler sends no second one; otherwise the
        /// handler publishes its own NONE payload when the window minimizes. Minimizing comes last,
        /// after the flag is set.
        /// </summary>
        public ICommand CloseCommand   
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (RateFromShipping)
                            {
                                //We are closing the popup without changing services, so we need to reset the ChangeServicePayload when the window is closed
                                ChangeServicePayload changeServicePayload = new ChangeServicePayload();
                                changeServicePayload.ServiceType = ServiceType.NONE;   ////Nothing was selected, pass no service type and the ShipmentModule should take no action.
                                changeServicePayload.OneRate = false;
                                _EventAggregator.GetEvent<ChangeServiceEvent>().Publish(changeServicePayload);
                                _changeServiceAlreadySent = true;
                            }
                            WindowState = PopupWindowState.Minimized;
                        }
                        catch (Exception ex)
                        {
                            Message message = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            _Logger.Log(ex.ToString(), "Rates", Priority.None, 0, TraceEventType.Error);
                        }
                    }, param => true);
                }
                return _CloseCommand;
            }
        }

        /// <summary>
        /// Expects the clicked row as parameter and ignores anything else. It minimizes first,
        /// which, unless a NONE payload was already sent, makes the WindowState handler publish one
        /// and dispose; the chosen service is published after that.
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                if (_SelectCommand == null)
                {
                    _SelectCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param != null)
                            {
                                if (param is DisplayedRateInformation) //Should always be a DisplayedRateInformation type, but let's be safe.
                                {
                                    WindowState = PopupWindowState.Minimized;
                                    var status = param as DisplayedRateInformation;
                                    ChangeServicePayload changeServicePayload = new ChangeServicePayload();
                                    changeServicePayload.ServiceType = status.Service;
                                    // Saturday delivery is requested when the row's transit date
                                    // falls on a Saturday; any other day sends false.
                                    if (status.TransitTime.DayOfWeek == DayOfWeek.Saturday)
                                    {
                                        changeServicePayload.SaturdayDelivery = true;
                                    }
                                    else
                                    {
                                        changeServicePayload.SaturdayDelivery = false;
                                    }
                                    // With the OneRate column visible, OneRate is requested when
                                    // the matching row's OneRate amount is positive and below its
                                    // net amount: 40 against 45 gives true, 0 against 45 gives
                                    // false. Every row with that service is checked and the last
                                    // match decides.
                                    if (OneRateVisible)
                                    {
                                        //Set the relevant information on the Request and Publish
                                        foreach (DisplayedRateInformation item in Items)
                                        {
                                            if (item.Service == changeServicePayload.ServiceType)
                                            {
                                                if (item.Charges.OneRateCharge.NetCharge < item.Charges.NetCharge.NetCharge && item.Charges.OneRateCharge.NetCharge > 0)
                                                {
                                                    changeServicePayload.OneRate = true;
                                                }
                                                else
                                                {
                                                    changeServicePayload.OneRate = false;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        changeServicePayload.OneRate = false;
                                    }
                                    changeServicePayload.ErrorMessage = string.Empty;
                                    _EventAggregator.GetEvent<ChangeServiceEvent>().Publish(changeServicePayload);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Message message = new Message { Title = "Error- SelectCommand", MessageContents = ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            _Logger.Log(ex.ToString(), "Rates", Priority.None, 0, TraceEventType.Error);
                        }
                    }, param => true);
                }
                return _SelectCommand;
            }
        }

        /// <summary>
        /// Opens the charge-detail popup for the clicked row, copying this popup's display options,
        /// shipment objects, addresses and the row's service into it; parameters that are not rows
        /// do nothing.
        /// </summary>
        public ICommand RateCommand
        {
            get
            {
                if (_MyRateCommand == null)
                {
                    _MyRateCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            if (param is DisplayedRateInformation)
                            {
                                var popup = _Container.Resolve<ShipmentChargesPopupViewModel>();
                                popup.Charges = param as DisplayedRateInformation;
                                popup.DisplayChargeType = DisplayChargeType;
                                popup.RateFromShipping = RateFromShipping;
                                popup.PackageType = PackageType;
                                popup.Shipment = Shipment;
                                popup.ShipColumnVisible = ShipColumnVisible;
                                popup.ShipmentBO = ShipmentBO;
                                popup.Sender = Sender;
                                popup.Recipient = Recipient;
                                popup.Service = popup.Charges.Service;
                                // With LTL line items several replies can share a service, so the
                                // detail popup gets all of them plus the one whose net quote
                                // number matches the row. Otherwise the first reply with that
                                // service is used, and List.Find gives null when none matches.
                                if (Shipment.LTLFreight.LTLLineItems != null && Shipment.LTLFreight.LTLLineItems.Count > 0)
                                {
                                    popup.Rates = Rates.FindAll(k => k.Service == popup.Charges.Service);
                                    popup.Rate = popup.Rates.Find(m => m.Charges.NetCharge.QuoteNumber == popup.Charges.Charges.NetCharge.QuoteNumber);
                                }
                                else
                                {
                                    popup.Rate = Rates.Find(k => k.Service == popup.Charges.Service);
                                }
                                // Otherwise the detail popup's header is left as it is.
                                if (lblRateAllGroupHeader == "Freight Box Rate")
                                {
                                    popup.lblRateChgGroupHeader = lblRateAllGroupHeader;
                                }
                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                            }
                        }
                        catch (Exception ex)
                        {
                            Message message = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            _Logger.Log(ex.ToString(), "Rates", Priority.None, 0, TraceEventType.Error);
                        }
                    }, param => true);
                }
                return _MyRateCommand;
            }
        }

        /// <summary>
        /// Builds comma-separated text: shipper and recipient, weights and package type, a header
        /// row, one row per entry in Items, then the rate note, and puts it on the clipboard. The
        /// header and whether amounts are written depend on DisplayChargeType and on the Charges
        /// row, so the first reply's quote numbers and breakdowns decide for every row.
        /// </summary>
        public ICommand CopyCommand
        {
            get
            {
                if (_CopyCommand == null)
                {
                    _CopyCommand = new RelayCommand(param =>
                    {
                        var clipboardText = "Shipper  " + Sender + "   Recipient  " + Recipient;
                        clipboardText += Environment.NewLine;
                        // Weights come from Charges, the first reply's row; its actual weight was
                        // already rounded to one decimal by DetermineTotalWeights.
                        clipboardText = clipboardText + "Actual Weight  " + Charges.TotalActualWeight + "   Billed Weight  " + Charges.TotalBilledWeight + "   Package Type  " + PackageType.GetDescription();
                        clipboardText += Environment.NewLine;
                        clipboardText = clipboardText + "Service,Transit Time,Rate Zone";
                        // Transit-only mode writes just service, transit text and rate zone for
                        // each row, under a header with no charge columns.
                        if (IsNotTransitTime == false)
                        {
                            clipboardText += Environment.NewLine;
                            foreach (var item in Items)
                            {
                                clipboardText = clipboardText + item.Service.GetDescription() + ",";
                                clipboardText = clipboardText + item.TransitTimePretty + ",";
                                clipboardText = clipboardText + item.RateZone;
                                clipboardText += Environment.NewLine;
                            }
                        }
                        else
                        {
                            // The comma closes the Rate Zone header cell before the charge headers
                            // added below.
                            clipboardText += ",";
                            if (DisplayChargeType == DisplayChargeType.Net_Only)
                            {
                                if (!string.IsNullOrEmpty(Charges.FormattedNetQuoteNbr))
                                {
                                    clipboardText = clipboardText + "Net QuoteNumber,My Rate" + Environment.NewLine;
                                }
                                else
                                {
                                    clipboardText = clipboardText + "My Rate" + Environment.NewLine;
                                }
                            }
                            else if (DisplayChargeType == DisplayChargeType.List_Only)
                            {
                                if (!string.IsNullOrEmpty(Charges.FormattedListQuoteNbr))
                                {
                                    clipboardText = clipboardText + "List QuoteNumber,List Rate" + Environment.NewLine;
                                }
                                else
                                {
                                    clipboardText = clipboardText + "List Rate" + Environment.NewLine;
                                }
                            }
                            else if (DisplayChargeType == DisplayChargeType.Net_And_OneRate)
                            {
                                if (!string.IsNullOrEmpty(Charges.FormattedNetQuoteNbr))
                                {
                                    clipboardText = clipboardText + "Net QuoteNumber,My Rate, One Rate," + Environment.NewLine;
                                }
                                else
                                {
                                    clipboardText = clipboardText + "My Rate, One Rate," + Environment.NewLine;
                                }
                            }
                            else if (DisplayChargeType == DisplayChargeType.List_And_OneRate)
                            {
                                if (!string.IsNullOrEmpty(Charges.FormattedListQuoteNbr) && Charges.FormattedNetQuoteNbr != null)
                                {
                                    clipboardText = clipboardText + "List QuoteNumber,List Rate, One Rate," + Environment.NewLine;
                                }
                                else
                                {
                                    clipboardText = clipboardText + "List Rate, One Rate," + Environment.NewLine;
                                }
                            }
                            else if (!string.IsNullOrEmpty(Charges.FormattedNetQuoteNbr) && Charges.FormattedNetQuoteNbr != null)
                            {
                                // Any other DisplayChargeType, such as Net_And_List, uses the full
                                // layout: both quote headers lead when Charges has a net quote
                                // number, and the header ends with no charge columns when Charges
                                // has neither breakdown.
                                clipboardText = clipboardText + "Net QuoteNumber,List QuoteNumber,My Rate,MWT Rate,One Rate,List Rate" + Environment.NewLine;
                            }
                            else if (string.IsNullOrWhiteSpace(Charges.NetRateBreakDown) && string.IsNullOrWhiteSpace(Charges.ListRateBreakDown))
                            {
                                clipboardText += Environment.NewLine;
                            }
                            else
                            {
                                clipboardText = clipboardText + "My Rate,MWT Rate,One Rate,List Rate" + Environment.NewLine;
                            }


                            // Every row in Items is written, including the fixed call rows added
                            // by LoadItems.
                            foreach (var item in Items)
                            {
                                clipboardText = clipboardText + item.Service.GetDescription() + ",";
                                clipboardText = clipboardText + item.TransitTimePretty + ",";
                                clipboardText = clipboardText + item.RateZone + ",";
                                if (item.Service != ServiceType.OneDayFreight)  //Dont add disclaimer text to Call for availability lines
                                {
                                    if (DisplayChargeType == DisplayChargeType.Net_Only)
                                    {
                                        // Amounts are written only when the Charges row has the
                                        // relevant breakdown; otherwise each row ends right after
                                        // the rate zone.
                                        if (!string.IsNullOrWhiteSpace(Charges.NetRateBreakDown))
                                        {
                                            // Each amount is charge plus customer handling plus
                                            // taxes, so 100.00, 5.00 and 8.25 write 113.25. A
                                            // quote number is written first unless it reads NOT
                                            // APPLICABLE in any case.
                                            if (item.Charges.NetCharge.QuoteNumber.ToUpper() != "NOT APPLICABLE")
                                            {
                                                clipboardText = clipboardText + item.Charges.NetCharge.QuoteNumber + ",";
                                                clipboardText = clipboardText + (item.Charges.NetCharge.NetCharge + item.Charges.NetCharge.TotalCustomerHandlingCharge + item.Charges.NetCharge.Tax.TotalTaxes)
                                                    + Environment.NewLine;
                                            }
                                            else
                                            {
                                                clipboardText = clipboardText + (item.Charges.NetCharge.NetCharge + item.Charges.NetCharge.TotalCustomerHandlingCharge + item.Charges.NetCharge.Tax.TotalTaxes)
                                                    + Environment.NewLine;
                                            }

                                        }
                                        else
                                        {
                                            clipboardText += Environment.NewLine;
                                        }
                                    }
                                    else if (DisplayChargeType == DisplayChargeType.List_Only)
                                    {
                                        if (!string.IsNullOrWhiteSpace(Charges.ListRateBreakDown))
                                        {
                                            if (item.Charges.ListCharge.QuoteNumber.ToUpper() != "NOT APPLICABLE")
                                            {
                                                clipboardText = clipboardText + item.Charges.ListCharge.QuoteNumber + ",";
                                                clipboardText = clipboardText + (item.Charges.ListCharge.NetCharge + item.Charges.ListCharge.TotalCustomerHandlingCharge + item.Charges.ListCharge.Tax.TotalTaxes)
                                                    + Environment.NewLine;
                                            }
                                            else
                                            {
                                                clipboardText = clipboardText + (item.Charges.ListCharge.NetCharge + item.Charges.ListCharge.TotalCustomerHandlingCharge + item.Charges.ListCharge.Tax.TotalTaxes)
                                                    + Environment.NewLine;
                                            }
                                        }
                                        else
                                        {
                                            clipboardText += Environment.NewLine;
                                        }
                                    }
                                    else if (DisplayChargeType == DisplayChargeType.Net_And_OneRate)
                                    {
                                        if (!string.IsNullOrWhiteSpace(Charges.NetRateBreakDown))
                                        {
                                            if (item.Charges.NetCharge.QuoteNumber.ToUpper() != "NOT APPLICABLE")
                                            {
                                                clipboardText = clipboardText + item.Charges.NetCharge.QuoteNumber + ",";
                                                clipboardText = clipboardText + (item.Charges.NetCharge.NetCharge + item.Charges.NetCharge.TotalCustomerHandlingCharge + item.Charges.NetCharge.Tax.TotalTaxes) + ",";
                                                clipboardText = clipboardText + (item.Charges.OneRateCharge.NetCharge + item.Charges.OneRateCharge.TotalCustomerHandlingCharge + item.Charges.OneRateCharge.Tax.TotalTaxes)
                                                    + Environment.NewLine;
                                            }
                                            else
                                            {
                                                clipboardText = clipboardText + (item.Charges.NetCharge.NetCharge + item.Charges.NetCharge.TotalCustomerHandlingCharge + item.Charges.NetCharge.Tax.TotalTaxes) + ",";
                                                clipboardText = clipboardText + (item.Charges.OneRateCharge.NetCharge + item.Charges.OneRateCharge.TotalCustomerHandlingCharge + item.Charges.OneRateCharge.Tax.TotalTaxes)
                                                    + Environment.NewLine;
                                            }
                                        }
                                        else
                                        {
                                            clipboardText += Environment.NewLine;
                                        }
                                    }
                                    else if (DisplayChargeType == DisplayChargeType.List_And_OneRate)
                                    {
                                        if (!string.IsNullOrWhiteSpace(Charges.ListRateBreakDown))
                                        {
                                            if (item.Charges.ListCharge.QuoteNumber.ToUpper() != "NOT APPLICABLE")
                                            {
                                                clipboardText = clipboardText + item.Charges.ListCharge.QuoteNumber + ",";
                                                clipboardText = clipboardText + (item.Charges.ListCharge.NetCharge + item.Charges.ListCharge.TotalCustomerHandlingCharge + item.Charges.ListCharge.Tax.TotalTaxes) + ",";
                                                clipboardText = clipboardText + (item.Charges.OneRateCharge.NetCharge + item.Charges.OneRateCharge.TotalCustomerHandlingCharge + item.Charges.OneRateCharge.Tax.TotalTaxes)
                                                    + Environment.NewLine;

                                            }
                                            else
                                            {
                                                clipboardText = clipboardText + (item.Charges.ListCharge.NetCharge + item.Charges.ListCharge.TotalCustomerHandlingCharge + item.Charges.ListCharge.Tax.TotalTaxes) + ",";
                                                clipboardText = clipboardText + (item.Charges.OneRateCharge.NetCharge + item.Charges.OneRateCharge.TotalCustomerHandlingCharge + item.Charges.OneRateCharge.Tax.TotalTaxes)
                                                    + Environment.NewLine;
                                            }
                                        }
                                        else
                                        {
                                            clipboardText += Environment.NewLine;
                                        }
                                    }
                                    else // Record from API has a different layout, this is the API layout, "ALL"
                                    {
                                        // In the full layout a row whose net quote number is not
                                        // NOT APPLICABLE writes the net and the list quote numbers
                                        // first, then the four amounts in the order net, MWT,
                                        // OneRate, list.
                                        if (item.Charges.NetCharge.QuoteNumber.ToUpper() != "NOT APPLICABLE")
                                        {
                                            clipboardText = clipboardText + item.Charges.NetCharge.QuoteNumber + ",";
                                            clipboardText = clipboardText + item.Charges.ListCharge.QuoteNumber + ",";
                                            if (!string.IsNullOrWhiteSpace(Charges.NetRateBreakDown))
                                            {
                                                clipboardText = clipboardText + (item.Charges.NetCharge.NetCharge + item.Charges.NetCharge.TotalCustomerHandlingCharge + item.Charges.NetCharge.Tax.TotalTaxes) + ",";
                                                clipboardText = clipboardText + (item.Charges.MultiWeightCharge.NetCharge + item.Charges.MultiWeightCharge.TotalCustomerHandlingCharge + item.Charges.MultiWeightCharge.Tax.TotalTaxes) + ",";
                                                clipboardText = clipboardText + (item.Charges.OneRateCharge.NetCharge + item.Charges.OneRateCharge.TotalCustomerHandlingCharge + item.Charges.OneRateCharge.Tax.TotalTaxes) + ",";
                                                clipboardText = clipboardText + (item.Charges.ListCharge.NetCharge + item.Charges.ListCharge.TotalCustomerHandlingCharge + item.Charges.ListCharge.Tax.TotalTaxes)
                                                    + Environment.NewLine;
                                            }
                                            else
                                            {
                                                clipboardText += Environment.NewLine;
                                            }
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrWhiteSpace(Charges.NetRateBreakDown))
                                            {
                                                clipboardText = clipboardText + (item.Charges.NetCharge.NetCharge + item.Charges.NetCharge.TotalCustomerHandlingCharge + item.Charges.NetCharge.Tax.TotalTaxes) + ",";
                                                clipboardText = clipboardText + (item.Charges.MultiWeightCharge.NetCharge + item.Charges.MultiWeightCharge.TotalCustomerHandlingCharge + item.Charges.MultiWeightCharge.Tax.TotalTaxes) + ",";
                                                clipboardText = clipboardText + (item.Charges.OneRateCharge.NetCharge + item.Charges.OneRateCharge.TotalCustomerHandlingCharge + item.Charges.OneRateCharge.Tax.TotalTaxes) + ",";
                                                clipboardText = clipboardText + (item.Charges.ListCharge.NetCharge + item.Charges.ListCharge.TotalCustomerHandlingCharge + item.Charges.ListCharge.Tax.TotalTaxes)
                                                    + Environment.NewLine;

                                            }
                                            else
                                            {
                                                clipboardText += Environment.NewLine;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    clipboardText += Environment.NewLine;
                                }
                            }
                        }
                        clipboardText += Environment.NewLine;
                        clipboardText += "Please Note: Rates shown here may be different than the actual charges for your shipment.  Differences may occur based on actual weight, dimensions and other factors. Consult the applicable PriraVik Service Guide for details.";
                        // The clipboard write is handed to IDispatcher.BeginInvoke; the
                        // confirmation below is published without waiting for it.
                        _Container.Resolve<IDispatcher>().BeginInvoke((Action)(() => Clipboard.SetDataObject(clipboardText)));
                        Message message = new Message { Title = "Rate Detail", MessageContents = "Rate details have been pasted to clipboard." };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    }, param => true);
                }
                return _CopyCommand;
            }
        }

        public ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    _PrintCommand = new RelayCommand(param =>
                    {
                        // Either opens the reference prompt with its input focused, or prints at
                        // once with no reference. This popup prints again whenever a PrintEvent
                        // arrives through PrintReference.
                        if (IsPromptForReferenceEnabled)
                        {
                            var reference = _Container.Resolve<PromptForReferencePopupViewModel>();
                            reference.InputFocused = true;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(reference);
                        }
                        else
                        {
                            PrintRef();
                        }
                    }, param => true);
                }
                return _PrintCommand;
            }
        }

        public ICommand RateDisclaimerCommand
        {
            get
            {
                if (_RateDisclaimerCommand == null)
                {
                    // Takes no parameter and is always enabled; it only resolves the disclaimer
                    // popup and asks for it to be opened.
                    _RateDisclaimerCommand = new RelayCommand(param =>
                    {
                        var popup = _Container.Resolve<RateDisclaimerPopupViewModel>();
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popup);
                    }, param => true);

                }
                return _RateDisclaimerCommand;
            }
        }

        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                {
                    _ExportCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // Builds one export record per entry in Items, fixed call rows
                            // included, and publishes a list export typed to the record class
                            // used.
                            List<object> exportStatus = new List<object>();
                            // Transit-only mode exports only transit text, rate zone, service and
                            // message for each row.
                            if (!IsNotTransitTime)
                            {
                                foreach (var item in Items)
                                {
                                    RateAllExportTransit status = new RateAllExportTransit
                                    {
                                        TimeInTransit = item.TransitTimePretty,
                                        RateZone = item.Charges.RateZone,
                                        ServiceType = item.Service,
                                        Messages = item.Message
                                    };

                                    exportStatus.Add(status);
                                }

                                var export = new ExportEvent { GenerateExportList = true, DataTableToExport = null, ExportObjectType = ExportEvent.ExportTypes.List, ExportType = typeof(RateAllExportTransit), ItemsToExport = exportStatus, ItemToExport = null };
                                _EventAggregator.GetEvent<ExportRequested>().Publish(export);
                            }
                            else
                            {
                                foreach (var item in Items)
                                {
                                    // Each charge column is that charge kind's
                                    // TotalNetChargeWithHandling plus its
                                    // TotalCustomerHandlingCharge, so 120.00 and 5.00 export as
                                    // 125.00.
                                    RateAllExport status = new RateAllExport
                                    {
                                        ListQuoteNumber = item.Charges.ListCharge.QuoteNumber,
                                        NetQuoteNumber = item.Charges.NetCharge.QuoteNumber,
                                        ListCharge = item.Charges.ListCharge.TotalNetChargeWithHandling + item.Charges.ListCharge.TotalCustomerHandlingCharge,
                                        NetCharge = item.Charges.NetCharge.TotalNetChargeWithHandling + item.Charges.NetCharge.TotalCustomerHandlingCharge,
                                        MultiweightCharge = item.Charges.MultiWeightCharge.TotalNetChargeWithHandling + item.Charges.MultiWeightCharge.TotalCustomerHandlingCharge,
                                        OneRateCharge = item.Charges.OneRateCharge.TotalNetChargeWithHandling + item.Charges.OneRateCharge.TotalCustomerHandlingCharge,
                                        TimeInTransit = item.TransitTimePretty,
                                        RateZone = item.Charges.RateZone,
                                        ServiceType = item.Service,
                                        Messages = item.Message
                                    };
                                    exportStatus.Add(status);

                                }

                                var export = new ExportEvent { GenerateExportList = true, DataTableToExport = null, ExportObjectType = ExportEvent.ExportTypes.List, ExportType = typeof(RateAllExport), ItemsToExport = exportStatus, ItemToExport = null };
                                _EventAggregator.GetEvent<ExportRequested>().Publish(export);
                            }
                        }
                        catch (Exception ex)
                        {
                            Message message = new Message { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            _Logger.Log(ex.ToString(), "Rates", Priority.None, 0, TraceEventType.Error);
                        }
                    }, param => true);
                }
                return _ExportCommand;
            }
        }

        #endregion

        #region IDisposable implementation
        /// <summary>
        /// Called from the WindowState handler once the window is minimized. It removes the
        /// PrintEvent subscription and the handler itself, so later prints and state changes no
        /// longer reach this instance through them.
        /// </summary>
        public void Dispose()
        {
            _EventAggregator.GetEvent<PrintEvent>().Unsubscribe(PrintReference);
            //Unsubscribe us from property changed
            this.PropertyChanged -= RateAllPopupViewModel_PropertyChanged;
        }
        #endregion

    }
}
