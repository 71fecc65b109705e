using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using System.Collections.ObjectModel;
using PriraVik.BusinessObjects.UserProfile;
using PriraVik.Client.Infrastructure.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PriraVik.BusinessObjects;
using System.Windows.Input;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Views;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Languages;
using System.Reflection;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;

using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using AddressBookItem = PriraVik.BusinessObjects.AddressBookItem;
using Resources = PriraVik.Languages.Resources;
namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// This is the commercial invoice popup. It builds line items from package articles, totals
    /// customs values and charges, applies profile defaults, and either saves the invoice through
    /// an event or prints a standalone customs invoice.
    /// </summary>
    public class CIPopupViewModel : PopupViewModelBase, ICIPopupViewModel, IViewModel, IDisposable
    {
        /// <summary>
        /// The _event aggregator object.
        /// </summary>
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// The _container object.
        /// </summary>
        private IUnityContainer _Container;

        /// <summary>
        /// The screen id.
        /// </summary>
        private const string SCREEN_ID = "PELVAVIO_CI_VIEW";

        /// <summary>
        /// The _logger object.
        /// </summary>
        private ILogger _Logger;

        /// <summary>
        /// The _security registry object.
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// The _commands object.
        /// </summary>
        private IApplicationCommands _Commands;

        /// <summary>
        /// The _dispatcher object.
        /// </summary>
        private IDispatcher _Dispatcher;

        /// <summary>
        /// The _profile service object.
        /// </summary>
        private IProfileSettingsService _ProfileService;

        /// <summary>
        /// The _address provider object.
        /// </summary>
        private IAdddressBookProvider2 _AddressProvider;

        /// <summary>
        /// The _shipping provider object.
        /// </summary>
        private ITNTShip _ShippingProvider;

        /// <summary>
        /// The _currency provider object.
        /// </summary>
        private ICurrencyProvider _CurrencyProvider;

        /// <summary>
        /// The _currencies object.
        /// </summary>
        private ObservableCollection<CountryCurrency> _Currencies;

        /// <summary>
        /// The _ccienabled.
        /// </summary>
        private bool _CCIEnabled;

        /// <summary>
        /// Gets or sets the CCI enabled.
        /// </summary>
        /// <value>
        /// The CCI enabled.
        /// </value>
        public bool CCIEnabled
        {
            get { return _CCIEnabled; }
            set
            {
                _CCIEnabled = value;
                OnPropertyChanged("CCIEnabled");
            }
        }

        /// <summary>
        /// The _ship date.
        /// </summary>
        private string _ShipDate;

        /// <summary>
        /// The _consignment number.
        /// </summary>
        private string _ConsignmentNumber;

        /// <summary>
        /// The _invoice text.
        /// </summary>
        private string _InvoiceText;

        /// <summary>
        /// The _invoice number.
        /// </summary>
        private string _InvoiceNumber;

        /// <summary>
        /// The _PO number.
        /// </summary>
        private string _PONumber;

        /// <summary>
        /// The _heading.
        /// </summary>
        private string _Heading;

        /// <summary>
        /// The _signed.
        /// </summary>
        private string _Signed;

        /// <summary>
        /// The _title.
        /// </summary>
        private string _Title;

        /// <summary>
        /// The _INCO terms.
        /// </summary>
        private string _INCOTerms;

        /// <summary>
        /// The _reason for export.
        /// </summary>
        private string _ReasonForExport;

        /// <summary>
        /// The _discount.
        /// </summary>
        private PELVAVIOMoney _Discount;

        /// <summary>
        /// The _invoice sub total.
        /// </summary>
        private PELVAVIOMoney _InvoiceSubTotal;

        /// <summary>
        /// The _freight charges.
        /// </summary>
        private PELVAVIOMoney _FreightCharges;

        /// <summary>
        /// The _insurance.
        /// </summary>
        private PELVAVIOMoney _Insurance;

        /// <summary>
        /// The _other charges.
        /// </summary>
        private PELVAVIOMoney _OtherCharges;

        /// <summary>
        /// The _invoice total.
        /// </summary>
        private PELVAVIOMoney _InvoiceTotal;

        /// <summary>
        /// The _packages.
        /// </summary>
        private List<Package> _Packages;

        /// <summary>
        /// The _CI line items.
        /// </summary>
        private List<CILineItem> _CILineItems;

        /// <summary>
        /// The _selected line item.
        /// </summary>
        private CILineItem _SelectedLineItem;

        /// <summary>
        /// The _total customs value.
        /// </summary>
        private decimal? _TotalCustomsValue;

        /// <summary>
        /// The _reason for export list.
        /// </summary>
        private List<String> _ReasonForExportList;

        /// <summary>
        /// The _CCI shipment.
        /// </summary>
        private Shipment _CCIShipment;

        /// <summary>
        /// The _sender address.
        /// </summary>
        private string _SenderAddress;

        /// <summary>
        /// The _CCI destination country.
        /// </summary>
        private string _CCIDestinationCountry;

        /// <summary>
        /// The _non EU countries.
        /// </summary>
        private bool _NonEUCountries;

        /// <summary>
        /// The _loading profiles.
        /// </summary>
        private bool _LoadingProfiles = false;

        /// <summary>
        /// The _total value string.
        /// </summary>
        private string _TotalValueString;

        /// <summary>
        /// The _user profiles.
        /// </summary>
        private ObservableCollection<Profile> _UserProfiles;

        /// <summary>
        /// The _user profile.
        /// </summary>
        private Profile _UserProfile;

        /// <summary>
        /// The _clear command.
        /// </summary>
        private RelayCommand _ClearCommand;

        /// <summary>
        /// The _cancel command.
        /// </summary>
        private RelayCommand _CancelCommand;

        /// <summary>
        /// The _save command.
        /// </summary>
        private RelayCommand _SaveCommand;

        /// <summary>
        /// The _print command.
        /// </summary>
        private RelayCommand _PrintCommand;

        /// <summary>
        /// The _currency types.
        /// </summary>
        private List<CountryCurrency> _CurrencyTypes;

        /// <summary>Initializes a new instance of the CIPopupViewModel class.</summary>
        /// <param name="view">The view.</param>
        /// <param name="eventaggregator">The eventaggregator.</param>
        /// <param name="container">The container.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="securityRegistry">The security registry.</param>
        /// <returns>No value is returned.</returns>
        public CIPopupViewModel(ICIPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, Resources.Resources.CommericalInvoice, "PELVAVIO Shipping", "PELVAVIO_CI_View", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Dispatcher = _Container.Resolve<IDispatcher>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            _ProfileService = _Container.Resolve<IProfileSettingsService>();
            _AddressProvider = _Container.Resolve<IAdddressBookProvider2>();
            _ShippingProvider = _Container.Resolve<ITNTShip>();
            _Currencies = new ObservableCollection<CountryCurrency>();

            // The constructor subscribes here and Dispose unsubscribes, so a reload can reapply
            // the profile while the popup is alive.
            _EventAggregator.GetEvent<UserProfileReloadProfile>().Subscribe(UpdateProfile);
            UserProfiles = new ObservableCollection<Profile>();

            // The order matters. The reason list must exist before any profile is applied, because
            // ApplyCIProfile matches against it. Clear(true, false) creates the money objects, and
            // LoadCurrencies then sets InvoiceSubTotal.Currency on one of them.
            LoadReasonsForExport();
            // This returns before the profiles arrive. Its continuation selects a profile, which
            // runs UpdateProfile and finally Clear(false, true) on the UI thread.
            LoadProfiles();
            // Only values are reset here. The profile is applied later, once the profile load
            // selects one.
            Clear(true, false);
            LoadCurrencies();
        }

        /// <summary>Gets or sets the ShipDate.</summary>
        /// <returns>No value is returned.</returns>
        public string ShipDate
        {
            get { return _ShipDate; }
            set
            {
                _ShipDate = value;
                OnPropertyChanged("ShipDate");
            }
        }

        /// <summary>Gets or sets the ConsignmentNumber.</summary>
        /// <returns>No value is returned.</returns>
        public string ConsignmentNumber
        {
            get { return _ConsignmentNumber; }
            set
            {
                _ConsignmentNumber = value;
                OnPropertyChanged("ConsignmentNumber");
            }
        }

        /// <summary>Gets or sets the InvoiceText.</summary>
        /// <returns>No value is returned.</returns>
        public string InvoiceText
        {
            get
            { return _InvoiceText; }
            set
            {
                _InvoiceText = value;
                OnPropertyChanged("InvoiceText");
            }
        }

        /// <summary>Gets or sets the InvoiceNumber.</summary>
        /// <returns>No value is returned.</returns>
        public string InvoiceNumber
        {
            get { return _InvoiceNumber; }
            set
            {
                _InvoiceNumber = value;
                OnPropertyChanged("InvoiceNumber");
            }
        }

        /// <summary>Gets or sets the PONumber.</summary>
        /// <returns>No value is returned.</returns>
        public string PONumber
        {
            get
            { return _PONumber; }
            set
            {
                _PONumber = value;
                OnPropertyChanged("PONumber");
            }
        }

        /// <summary>Gets or sets the Heading.</summary>
        /// <returns>No value is returned.</returns>
        public string Heading
        {
            get
            { return _Heading; }
            set
            {
                _Heading = value;
                OnPropertyChanged("Heading");
            }
        }

        /// <summary>Gets or sets the Signed.</summary>
        /// <returns>No value is returned.</returns>
        public string Signed
        {
            get
            { return _Signed; }
            set
            {
                _Signed = value;
                OnPropertyChanged("Signed");
            }
        }

        /// <summary>Gets or sets the Title.</summary>
        /// <returns>No value is returned.</returns>
        public string Title
        {
            get
            { return _Title; }
            set
            {
                _Title = value;
                OnPropertyChanged("Title");
            }
        }

        /// <summary>Gets or sets the INCOTerms.</summary>
        /// <returns>No value is returned.</returns>
        public string INCOTerms
        {
            get
            { return _INCOTerms; }
            set
            {
                _INCOTerms = value;
                OnPropertyChanged("INCOTerms");
            }
        }

        /// <summary>Gets or sets the ReasonForExport.</summary>
        /// <returns>No value is returned.</returns>
        public string ReasonForExport
        {
            get { return _ReasonForExport; }
            set
            {
                _ReasonForExport = value;
                OnPropertyChanged("ReasonForExport");
            }
        }

        /// <summary>Gets or sets the Discount.</summary>
        /// <returns>No value is returned.</returns>
        public PELVAVIOMoney Discount
        {
            get
            { return _Discount; }
            set
            {
                // The handler is moved from the old money object to the new one, so a replaced
                // object stops triggering recalculation and is not held by this view model.
                if (_Discount != null) _Discount.PropertyChanged -= _Discount_PropertyChanged;
                _Discount = value;
                if (_Discount != null) _Discount.PropertyChanged += _Discount_PropertyChanged;
                OnPropertyChanged("Discount");
            }
        }

        /// <summary>Handles the PropertyChanged event of the _Discount control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void _Discount_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any new amount triggers a recalculation, so setting a charge back to zero also
            // refreshes the totals shown.
            if (e.PropertyName.ToUpper() == "AMOUNT")
            {
                CalcTotalCharges();
            }
        }

        /// <summary>Gets or sets the InvoiceSubTotal.</summary>
        /// <returns>No value is returned.</returns>
        public PELVAVIOMoney InvoiceSubTotal
        {
            get { return _InvoiceSubTotal; }
            set
            {
                _InvoiceSubTotal = value;
                OnPropertyChanged("InvoiceSubTotal");
            }
        }

        /// <summary>Gets or sets the FreightCharges.</summary>
        /// <returns>No value is returned.</returns>
        public PELVAVIOMoney FreightCharges
        {
            get { return _FreightCharges; }
            set
            {
                // The handler is moved from the old object to the new one so only the current
                // freight object triggers recalculation.
                if (_FreightCharges != null) _FreightCharges.PropertyChanged -= _FreightCharges_PropertyChanged;
                _FreightCharges = value;
                if (_FreightCharges != null) _FreightCharges.PropertyChanged += _FreightCharges_PropertyChanged;
                OnPropertyChanged("FreightCharges");
            }
        }

        /// <summary>Handles the PropertyChanged event of the _FreightCharges control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void _FreightCharges_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.ToUpper() == "AMOUNT")
            {
                CalcTotalCharges();
            }
        }

        /// <summary>Gets or sets the Insurance.</summary>
        /// <returns>No value is returned.</returns>
        public PELVAVIOMoney Insurance
        {
            get { return _Insurance; }
            set
            {
                // The handler is moved from the old object to the new one so only the current
                // insurance object triggers recalculation.
                if (_Insurance != null) _Insurance.PropertyChanged -= _Insurance_PropertyChanged;
                _Insurance = value;
                if (_Insurance != null) _Insurance.PropertyChanged += _Insurance_PropertyChanged;
                OnPropertyChanged("Insurance");
            }
        }

        /// <summary>Handles the PropertyChanged event of the _Insurance control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void _Insurance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.ToUpper() == "AMOUNT")
            {
                CalcTotalCharges();
            }
        }

        /// <summary>Gets or sets the OtherCharges.</summary>
        /// <returns>No value is returned.</returns>
        public PELVAVIOMoney OtherCharges
        {
            get { return _OtherCharges; }
            set
            {
                // The handler is moved from the old object to the new one so only the current
                // other-charges object triggers recalculation.
                if (_OtherCharges != null) _OtherCharges.PropertyChanged -= _OtherCharges_PropertyChanged;
                _OtherCharges = value;
                if (_OtherCharges != null) _OtherCharges.PropertyChanged += _OtherCharges_PropertyChanged;
                OnPropertyChanged("OtherCharges");
            }
        }

        /// <summary>Handles the PropertyChanged event of the _OtherCharges control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void _OtherCharges_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.ToUpper() == "AMOUNT")
            {
                CalcTotalCharges();
            }
        }

        /// <summary>Gets or sets the InvoiceTotal.</summary>
        /// <returns>No value is returned.</returns>
        public PELVAVIOMoney InvoiceTotal
        {
            get { return _InvoiceTotal; }
            set
            {
                _InvoiceTotal = value;
                OnPropertyChanged("InvoiceTotal");
            }
        }

        /// <summary>
        /// Calculates the total charges.
        /// </summary>
        /// <returns>No value is returned.</returns>
        public void CalcTotalCharges()
        {
            try
            {
                // Subtotal is the customs value less any positive discount; the total adds each
                // positive freight, insurance and other charge to it. For example, customs 100.00,
                // discount 10.00, freight 5.00 and insurance 2.50 give a subtotal of 90.00 and a
                // total of 97.50. A null TotalCustomsValue throws here, and the catch below logs
                // it, leaving both amounts as they were.
                InvoiceSubTotal.Amount = TotalCustomsValue.Value;
                InvoiceTotal.Amount = InvoiceSubTotal.Amount;

                // Zero and negative charges are ignored, so only amounts above zero change the
                // subtotal or the total.
                if (Discount.Amount > 0)
                {
                    InvoiceSubTotal.Amount = InvoiceSubTotal.Amount - Discount.Amount;
                    InvoiceTotal.Amount = InvoiceSubTotal.Amount;
                }
                if (FreightCharges.Amount > 0) InvoiceTotal.Amount += FreightCharges.Amount;
                if (Insurance.Amount > 0) InvoiceTotal.Amount += Insurance.Amount;
                if (OtherCharges.Amount > 0) InvoiceTotal.Amount += OtherCharges.Amount;
            }
            catch (Exception ex)
            {
                string message = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                FormatException(ref message, ex);
                Log(message, Priority.Medium, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Appends the exception message and those of its inner exceptions.
        /// </summary>
        /// <param name="s">The message to extend.</param>
        /// <param name="e">The exception.</param>
        /// <returns>No value is returned.</returns>
        private void FormatException(ref string s, Exception e)
        {
            // Each inner exception message is appended on its own line, outermost first.
            if (e != null) s = s + " " + e.Message + Environment.NewLine;
            if (e != null && e.InnerException != null) FormatException(ref s, e.InnerException);
        }

        /// <summary>Gets or sets the Packages.</summary>
        /// <returns>No value is returned.</returns>
        public List<Package> Packages
        {
            get { return _Packages; }
            set
            {
                _Packages = value;
                PopulateGrid();
                OnPropertyChanged("Packages");
            }
        }

        /// <summary>Gets or sets the CILineItems.</summary>
        /// <returns>No value is returned.</returns>
        public List<CILineItem> CILineItems
        {
            get { return _CILineItems; }
            set
            {
                _CILineItems = value;
                OnPropertyChanged("CILineItems");
            }
        }

        /// <summary>Gets or sets the SelectedLineItem.</summary>
        /// <returns>No value is returned.</returns>
        public CILineItem SelectedLineItem
        {
            get { return _SelectedLineItem; }
            set
            {
                _SelectedLineItem = value;
                OnPropertyChanged("SelectedLineItem");
            }
        }

        /// <summary>Gets or sets the TotalCustomsValue.</summary>
        /// <returns>No value is returned.</returns>
        public decimal? TotalCustomsValue
        {
            get { return _TotalCustomsValue; }
            set
            {
                _TotalCustomsValue = value;
                CalcTotalCharges();
                OnPropertyChanged("TotalCustomsValue");
            }
        }

        /// <summary>Gets or sets the ReasonForExportList.</summary>
        /// <returns>No value is returned.</returns>
        public List<String> ReasonForExportList
        {
            get { return _ReasonForExportList; }
            set
            {
                _ReasonForExportList = value;
                OnPropertyChanged("ReasonForExportList");
            }
        }

        /// <summary>
        /// Loads the reasons for export.
        /// </summary>
        /// <returns>No value is returned.</returns>
        private void LoadReasonsForExport()
        {
            ReasonForExportList = new List<string>();
            ReasonForExportList.Add("");
            ReasonForExportList.Add("Gift");
            ReasonForExportList.Add("Return");
            ReasonForExportList.Add("Sale");
            ReasonForExportList.Add("Samples");
        }

        /// <summary>
        /// Populates the grid.
        /// </summary>
        /// <returns>No value is returned.</returns>
        private void PopulateGrid()
        {
            // With no packages, the previous grid and totals are left untouched.
            if (Packages != null && Packages.Count > 0)
            {
                CILineItems = new List<CILineItem>();
                decimal? totalValue = 0;
                decimal? totalPackageValue = 0;
                int packageSeq = 1;
                string currency = "";

                // One line item is made per article, in package order. The article sequence
                // restarts at 1 in every package, while the package sequence counts packages from
                // 1.
                foreach (Package pack in Packages)
                {
                    int artSeq = 1;
                    foreach (PELVAVIOArticle article in pack.Articles)
                    {
                        CILineItem lineitem = new CILineItem();
                        lineitem.ArticleSequence = artSeq;
                        lineitem.CommodityCode = article.HarmonizedCode;
                        lineitem.Country = article.OriginCountryCode;
                        lineitem.Currency = article.CustomsValue.Currency.CurrencyAbbrev;
                        // Only the last article's currency is kept, and it labels the overall
                        // total string.
                        currency = lineitem.Currency;
                        lineitem.PackageSequence = packageSeq;
                        lineitem.Units = article.Quantity;
                        lineitem.Value.Amount = article.ItemValue.Amount;
                        // The line subtotal is the unit value times the article quantity times the
                        // package quantity. For example, 2.50 × 4 units × 3 packages gives 30.00.
                        lineitem.SubTotal.Amount = lineitem.Value.Amount * article.Quantity * pack.Quantity;
                        lineitem.InvoiceDescription1 = article.InvoiceDescription1;
                        lineitem.InvoiceDescription2 = article.InvoiceDescription2;
                        lineitem.InvoiceDescription3 = article.InvoiceDescription3;
                        totalPackageValue = totalPackageValue + lineitem.SubTotal.Amount;
                        lineitem.PackageQuantity = pack.Quantity;

                        CILineItems.Add(lineitem);
                        artSeq++;
                    }
                    totalValue = totalValue + totalPackageValue;
                    totalPackageValue = 0; packageSeq++;
                }
                // TotalCustomsValue, and with it the charge recalculation, is set only for a
                // positive sum. The text below is always refreshed, including "0.00".
                if (totalValue > 0) TotalCustomsValue = totalValue;
                TotalValueString = Resources.Resources.Total_Customs_Value + " " + totalValue.Value.ToString("0.00") + " " + currency;
            }
        }

        /// <summary>Gets or sets the CCIShipment.</summary>
        /// <returns>No value is returned.</returns>
        public Shipment CCIShipment
        {
            get { return _CCIShipment; }
            set
            {
                _CCIShipment = value;
                OnPropertyChanged("CCIShipment");
            }
        }

        /// <summary>
        /// Clears the specified clear values.
        /// </summary>
        /// <param name="clearValues">if set to <c>true</c> [clear values].</param>
        /// <param name="applyProfile">if set to <c>true</c> [apply profile].</param>
        /// <returns>No value is returned.</returns>
        private void Clear(bool clearValues, bool applyProfile)
        {
            // Text fields are always reset, and the ship date becomes today in the current
            // culture's short date format.
            ShipDate = DateTime.Now.ToShortDateString();
            ConsignmentNumber = null;
            InvoiceText = null;
            InvoiceNumber = null;
            PONumber = null;
            Heading = null;
            Signed = null;
            Title = null;
            INCOTerms = null;
            ReasonForExport = "";

            // Passing false keeps the charges, totals and CCI shipment, so reapplying a profile
            // does not wipe what the user entered.
            if (clearValues)
            {
                Discount = new PELVAVIOMoney();
                InvoiceSubTotal = new PELVAVIOMoney();
                FreightCharges = new PELVAVIOMoney();
                Insurance = new PELVAVIOMoney();
                OtherCharges = new PELVAVIOMoney();
                InvoiceTotal = new PELVAVIOMoney();
                CCIShipment = new Shipment();
            }
            SelectedLineItem = new CILineItem();

            if (applyProfile) ApplyCIProfile();
        }

        /// <summary>
        /// Applies the CI profile.
        /// </summary>
        /// <returns>No value is returned.</returns>
        private void ApplyCIProfile()
        {
            if (_ProfileService != null)
            {
                if (_ProfileService.ProfileItemEnabled(SettingsKeys.Shipping_CIInvoiceText))
                {
                    InvoiceText = _ProfileService.ProfileGetString(SettingsKeys.Shipping_CIInvoiceText);
                }
                if (_ProfileService.ProfileItemEnabled(SettingsKeys.Shipping_CIHeading))
                {
                    Heading = _ProfileService.ProfileGetString(SettingsKeys.Shipping_CIHeading);
                }
                if (_ProfileService.ProfileItemEnabled(SettingsKeys.Shipping_CISigned))
                {
                    Signed = _ProfileService.ProfileGetString(SettingsKeys.Shipping_CISigned);
                }
                if (_ProfileService.ProfileItemEnabled(SettingsKeys.Shipping_CITitle))
                {
                    Title = _ProfileService.ProfileGetString(SettingsKeys.Shipping_CITitle);
                }
                if (_ProfileService.ProfileItemEnabled(SettingsKeys.Shipping_CIINCOTerms))
                {
                    INCOTerms = _ProfileService.ProfileGetString(SettingsKeys.Shipping_CIINCOTerms);
                }
                if (_ProfileService.ProfileItemEnabled(SettingsKeys.Shipping_CIReasonForExport))
                {
                    var text = _ProfileService.ProfileGetString(SettingsKeys.Shipping_CIReasonForExport);
                    foreach (string export in ReasonForExportList)
                    {
                        if (export.ToUpper() == text.ToUpper()) ReasonForExport = export;
                    }
                    // Clear sets ReasonForExport to "" before this runs. A profile value that
                    // matches a list entry, ignoring case, takes that entry's spelling; any other
                    // non-empty value is used as it is.
                    if (ReasonForExport == "" && text != "") ReasonForExport = text;
                }


                // Sender, ship-to and sold-to addresses are filled from the profile only when CCI
                // is enabled.
                if (CCIEnabled)
                {
                    if (_ProfileService.ProfileItemEnabled("CCISenderID-73E6-4B14-816-6A3B7"))
                    {
                        string id = _ProfileService.ProfileGetString("CCISenderID-73E6-4B14-816-6A3B7");
                        Address address = GetAddress(id, "Sender");
                        CCIShipment.Sender = address;
                    }
                    if (_ProfileService.ProfileItemEnabled("CCIShipID-73E6-4B14-816-6A3B7"))
                    {
                        string id = _ProfileService.ProfileGetString("CCIShipID-73E6-4B14-816-6A3B7");
                        Address shipTo = GetAddress(id, "Ship To");
                        CCIShipment.Delivery = shipTo;
                        // Outside the EU, the ship-to country must equal CCIDestinationCountry; an
                        // empty address is not checked. Otherwise the ship-to country must be in
                        // the EU list, compared ignoring case. A mismatch only shows a message,
                        // and the address stays set.
                        if (NonEUCountries)
                        {
                            bool chOrLi = AllCHandLIShipments && (shipTo.Country == "CH" || shipTo.Country == "LI");
                            if (!shipTo.IsEmpty && shipTo.Country != CCIDestinationCountry && !chOrLi)
                            {
                                string message = Resources.Resources.CCICountryCodeMismatch.Replace("<recipCountry>", CCIDestinationCountry).Replace("<shipToCountry>", shipTo.Country);
                                _Commands.DisplayMessage(Resources.Resources.Error, message);
                            }
                        }
                        else
                        {
                            IEUCountries euCountries = _Container.Resolve<IEUCountries>();
                            if (!euCountries.Countries.Any(k => k.Code.ToUpper() == shipTo.Country.ToUpper()))
                            {
                                string message = Resources.Resources.CCIEUCountryCodeMismatch;
                                _Commands.DisplayMessage(Resources.Resources.Error, message);
                            }
                        }
                    }
                    if (_ProfileService.ProfileItemEnabled("CCISoldID-73E6-4B14-816-6A3B7"))
                    {
                        string id = _ProfileService.ProfileGetString("CCISoldID-73E6-4B14-816-6A3B7");
                        CCIShipment.Receiver = GetAddress(id, "Sold");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <returns>Returns Address.</returns>
        private Address GetAddress(string id, string type)
        {
            // The address is looked up by GUID and only the first match is used. When none is
            // found or the lookup throws, the user is told and an empty Address is returned, not
            // null.
            List<PriraVik.BusinessObjects.AddressSearchCriteria> lstadrSrch = new List<PriraVik.BusinessObjects.AddressSearchCriteria>();
            PriraVik.BusinessObjects.AddressSearchCriteria adrSrch = new PriraVik.BusinessObjects.AddressSearchCriteria();
            Address address = new Address();
            try
            {
                adrSrch.searchField = PriraVik.BusinessObjects.AddressSearchType.GUID;
                adrSrch.searchType = PriraVik.BusinessObjects.SearchQualifier.Equals;
                adrSrch.value = id;
                lstadrSrch.Add(adrSrch);

                List<AddressBookItem> adrData = _AddressProvider.Get(lstadrSrch, AddressType.All, null, null, true, PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes.ContactNameAndNoPostcode);
                if (adrData.Count > 0) address = new Address(adrData[0]);
                else
                {
                    string message = Resources.Resources.CCIAddressNotFound1.Replace("<addressType>", type).Replace("<ID>", id);
                    message = message + Environment.NewLine + Resources.Resources.CCIAddressNotFound2;
                    _Commands.DisplayMessage(Resources.Resources.Error, message);
                }
            }
            catch (Exception ex)
            {
                string msg = System.Reflection.MethodBase.GetCurrentMethod().Name;
                _Logger.Log(msg + System.Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Information);
                _Commands.DisplayMessage(Resources.Resources.Error, ex.Message);
            }
            return address;
        }

        /// <summary>Gets or sets the CCIDestinationCountry.</summary>
        /// <returns>No value is returned.</returns>
        public string CCIDestinationCountry
        {
            get { return _CCIDestinationCountry; }
            set
            {
                _CCIDestinationCountry = value;
                OnPropertyChanged("CCIDestinationCountry");
            }
        }

        /// <summary>Gets or sets the NonEUCountries.</summary>
        /// <returns>No value is returned.</returns>
        public bool NonEUCountries
        {
            get { return _NonEUCountries; }
            set
            {
                _NonEUCountries = value;
                OnPropertyChanged("NonEUCountries");
            }
        }

        /// <summary>
        /// Set by the shipping history when every shipment goes to Switzerland or Liechtenstein,
        /// which share one customs territory: a ship-to in either country then matches.
        /// </summary>
        public bool AllCHandLIShipments { get; set; }

        /// <summary>Gets or sets the SenderAddress.</summary>
        /// <returns>No value is returned.</returns>
        public string SenderAddress
        {
            get { return _SenderAddress; }
            set
            {
                _SenderAddress = value;
                OnPropertyChanged("SenderAddress");
            }
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        /// <returns>No value is returned.</returns>
        private void Cancel()
        {
            // Closing only changes the window state; the entered values stay for the next time the
            // popup opens.
            WindowState = PopupWindowState.Closed;
        }

        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="priority">The priority.</param>
        /// <param name="trace">The trace.</param>
        /// <returns>No value is returned.</returns>
        private void Log(string message, Priority priority = Priority.Low, TraceEventType trace = TraceEventType.Information, int logNumber = 0)
        {
            if (_Logger != null)
            {
                _Logger.Log(message, "PELVAVIO Shipping", priority, logNumber, trace);
            }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        /// <returns>No value is returned.</returns>
        private void Save()
        {
            try
            {
                // The invoice is handed on through UpdateCIEvent, and the popup closes only if
                // publishing did not throw.
                var ci = GetCI();
                UpdateCIPayload payload = new UpdateCIPayload();
                payload.CI = ci;
                _EventAggregator.GetEvent<UpdateCIEvent>().Publish(payload);
                Cancel();
            }
            catch (Exception ex)
            {
                Message message = new Message
                {
                    Title = Resources.Resources.ErrorUpdatingAddressBook,
                    MessageContents = ex.Message
                };

                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
        }

        /// <summary>
        /// Gets the CI.
        /// </summary>
        /// <returns>Returns CommercialInvoice.</returns>
        private CommercialInvoice GetCI()
        {
            var ci = new CommercialInvoice();
            // The invoice holds the same money objects the popup edits, not copies of them.
            ci.Discount = Discount;
            ci.FreightCharges = FreightCharges;
            ci.Heading = Heading;
            ci.IncoTerms = INCOTerms;
            ci.InsuranceCharges = Insurance;
            ci.InvoiceNumber = InvoiceNumber;
            ci.InvoiceSubtotal = InvoiceSubTotal;
            ci.InvoiceTextCode = InvoiceText;
            ci.OtherCharges = OtherCharges;
            ci.PONumber = PONumber;
            ci.ReasonForExport = ReasonForExport.ToString();
            ci.Signed = Signed;
            ci.Title = Title;

            return ci;
        }

        /// <summary>Gets or sets the TotalValueString.</summary>
        /// <returns>No value is returned.</returns>
        public string TotalValueString
        {
            get { return _TotalValueString; }
            set
            {
                _TotalValueString = value;
                OnPropertyChanged("TotalValueString");
            }
        }

        /// <summary>Gets or sets the UserProfiles.</summary>
        /// <returns>No value is returned.</returns>
        public ObservableCollection<Profile> UserProfiles
        {
            get { return _UserProfiles; }
            set
            {
                _UserProfiles = value;
                OnPropertyChanged("UserProfiles");
            }
        }

        /// <summary>Gets or sets the UserProfile.</summary>
        /// <returns>No value is returned.</returns>
        public Profile UserProfile
        {
            get { return _UserProfile; }
            set
            {
                _UserProfile = value;
                OnPropertyChanged("UserProfile");
                // Choosing a profile with an id reapplies it and, unless profiles are loading,
                // saves it as the user's default.
                if (_UserProfile != null && _UserProfile.DatabaseID.HasValue) UpdateProfile(_UserProfile.DatabaseID.Value);
            }
        }

        /// <summary>
        /// Loads the profiles.
        /// </summary>
        /// <returns>No value is returned.</returns>
        private void LoadProfiles()
        {
            int? UserId = null;
            bool global = true;

            List<int> groups = new List<int>();
            PriraVik.Client.Infrastructure.Authentication.IUser user = _Container.Resolve<PriraVik.Client.Infrastructure.Authentication.IUser>();
            if (user != null)
            {
                if (user.IsAuthenticated)
                {
                    UserId = user.UserId;
                    foreach (PriraVik.Client.Infrastructure.Authentication.Group group in user.Groups) if (group.GroupId.HasValue) groups.Add(group.GroupId.Value);
                }
            }

            List<Profile> items = new List<Profile>();
            DefaultProfile defaultProfile = new DefaultProfile();

            Exception exOutput = null;

            // The profile data is fetched off the UI thread. Results reach the UI only through the
            // dispatcher below, because the bound collections must change on the UI thread.
            Task.Run(() =>
            {
                try
                {
                    IProfileProvider profileProvider = _Container.Resolve<IProfileProvider>();
                    items = profileProvider.Get(UserId, groups, global);
                    // A "None" entry with no database id is added so the list is never empty;
                    // UserProfile ignores it because it has no DatabaseID.
                    if (items.Count == 0)
                    {
                        items.Add(new Profile() { DatabaseID = null, Name = "None" });
                    }
                    var defaultUserProvider = _Container.Resolve<IDefaultUserProfileProvider>();
                    defaultProfile = defaultUserProvider.Get(user.UserName);
                }
                catch (Exception ex)
                {
                    exOutput = ex;

                    string message = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                    FormatException(ref message, ex);
                    Log(message, Priority.Medium, TraceEventType.Error);
                }
            }).ContinueWith(antecedent =>
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        UserProfiles = new ObservableCollection<Profile>();
                        UserProfiles.Clear();
                        foreach (Profile newItem in items.OrderBy(k => k.Name))
                        {
                            UserProfiles.Add(newItem);
                        }

                        if (defaultProfile != null && defaultProfile.ProfileID.HasValue)
                        {
                            if (UserProfiles.Count(k => k.DatabaseID == defaultProfile.ProfileID) > 0)
                            {
                                // The flag stops UpdateProfile from writing the user's default
                                // back while that default is being restored.
                                _LoadingProfiles = true;
                                UserProfile = UserProfiles.First(k => k.DatabaseID == defaultProfile.ProfileID);
                                _LoadingProfiles = false;
                            }
                            else
                            {
                                // If the saved default is missing from the list, or there is no
                                // default, the first profile by name is chosen.
                                if (UserProfiles.Count > 0)
                                {
                                    UserProfile = UserProfiles[0];
                                }
                            }
                        }
                        else
                        {
                            if (UserProfiles.Count > 0)
                            {
                                UserProfile = UserProfiles[0];
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string message = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                        FormatException(ref message, ex);
                        Log(message, Priority.Medium, TraceEventType.Error);
                    }
                }));

                // This runs only if the background part completed. An exception caught there is
                // logged again here, beside the log written inside the catch.
                if (exOutput != null)
                {
                    string message = "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name + Environment.NewLine + "Error" + Environment.NewLine;
                    FormatException(ref message, exOutput);
                    Log(message, Priority.Medium, TraceEventType.Error);
                }
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Updates the profile.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>No value is returned.</returns>
        private void UpdateProfile(int id = -1)
        {
            var user = _Container.Resolve<PriraVik.Client.Infrastructure.Authentication.IUser>();
            string error = "";

            Exception exOutput = null;

            Task.Run(() =>
            {
                try
                {
                    // A default is stored only for a real profile id, meaning 0 or more, and not
                    // while profiles are loading.
                    if (!_LoadingProfiles && _UserProfile != null && _UserProfile.DatabaseID.HasValue && _UserProfile.DatabaseID > -1)
                    {
                        var provider = _Container.Resolve<IDefaultUserProfileProvider>();
                        provider.AddUpdate(new DefaultProfile() { ProfileID = _UserProfile.DatabaseID.Value, UserName = user.UserName });
                    }
                    if (_ProfileService != null) _ProfileService.SetProfileItems(_Container, UserProfile, id);
                }
                catch (Exception ex)
                {
                    exOutput = ex;
                }
            }).ContinueWith(antecedent =>
            {
                _Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (error != null && error.Length > 0)
                    {
                        Message message = new Message
                        {
                            Title = "Shipping Profile Error",
                            MessageContents = "Error loading profile: " + Environment.NewLine + error
                        };

                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                    }

                    // Once the profile is applied, a change of sender is requested if the profile
                    // has that setting. Then the CI text fields are reset and the profile values
                    // are reapplied, while the charges are kept.
                    if (_ProfileService.ProfileItemEnabled("DefaultSenderID_22F3-4511-A779-07A51F4FB6E8"))
                    {
                        string newSender = _ProfileService.ProfileGetString("DefaultSenderID_22F3-4511-A779-07A51F4FB6E8");
                        _EventAggregator.GetEvent<ChangeSenderRequested>().Publish(newSender);
                    }
                    Clear(false, true);
                }));

                if (exOutput != null)
                {
                    string msg = System.Reflection.MethodBase.GetCurrentMethod().Name;
                    _Logger.Log(msg + System.Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Information);
                }
                // The loading flag is cleared here as well, after the background part has run.
                _LoadingProfiles = false;
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        /// <returns>No value is returned.</returns>
        public void Dispose()
        {
            // Setting Packages to null runs PopulateGrid, which does nothing for null.
            // Unsubscribing stops profile reloads from reaching this disposed instance.
            Packages = null;
            CILineItems = null;
            UserProfiles = null;

            _EventAggregator.GetEvent<UserProfileReloadProfile>().Unsubscribe(UpdateProfile);
        }

        /// <summary>Gets the ClearCommand.</summary>
        /// <returns>No value is returned.</returns>
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    // Clear resets the charges as well and then reapplies the profile defaults.
                    _ClearCommand = new RelayCommand(param => Clear(true, true), param => true);
                }

                return _ClearCommand;
            }
        }

        /// <summary>Gets the CancelCommand.</summary>
        /// <returns>No value is returned.</returns>
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param => Cancel(), param => true);
                }

                return _CancelCommand;
            }
        }

        /// <summary>Gets the SaveCommand.</summary>
        /// <returns>No value is returned.</returns>
        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param => Save(), param => true);
                }

                return _SaveCommand;
            }
        }

        /// <summary>Gets the PrintCommand.</summary>
        /// <returns>No value is returned.</returns>
        public System.Windows.Input.ICommand PrintCommand
        {
            get
            {
                if (_PrintCommand == null)
                {
                    _PrintCommand = new RelayCommand(param => PrintCCI(), param => true);
                }

                return _PrintCommand;
            }
        }

        /// <summary>Gets or sets the CurrencyTypes.</summary>
        /// <returns>No value is returned.</returns>
        public List<CountryCurrency> CurrencyTypes
        {
            get { return _CurrencyTypes; }
            set
            {
                _CurrencyTypes = value;
                // Any non-empty currency list resets the subtotal currency to the locale default.
                if (value != null && value.Count > 0)
                {
                    InvoiceSubTotal.Currency = GetDefaultCurrency();
                }

                OnPropertyChanged("CurrencyTypes");
            }
        }

        /// <summary>
        /// Loads the currencies.
        /// </summary>
        /// <returns>No value is returned.</returns>
        private void LoadCurrencies()
        {
            if (_CurrencyProvider == null) _CurrencyProvider = _Container.Resolve<ICurrencyProvider>();

            List<CountryCurrency> items = _CurrencyProvider.Currency_Get();
            // Currencies are de-duplicated by abbreviation, and the first entry for each one wins.
            // The combined list is published sorted by abbreviation.
            foreach (var item in items)
            {
                var count = _Currencies.Count(k => k.CurrencyAbbrev == item.CurrencyAbbrev);
                if (count == 0) _Currencies.Add(item);
            }

            CurrencyTypes = _Currencies.OrderBy(k => k.CurrencyAbbrev).ToList();
        }

        /// <summary>
        /// Gets the default currency.
        /// </summary>
        /// <returns>Returns CountryCurrency.</returns>
        private CountryCurrency GetDefaultCurrency()
        {
            ILocaleService locale = _Container.Resolve<ILocaleService>();
            CountryCurrency currency = _CurrencyProvider.Currency_GetByCountryCode(locale.CountryCode);

            // This returns null when the locale's currency is not in CurrencyTypes, and an empty
            // CountryCurrency when the locale has no currency or the list is empty.
            if (currency != null && CurrencyTypes != null && CurrencyTypes.Count > 0) return CurrencyTypes.FirstOrDefault(k => k.CurrencyAbbrev == currency.CurrencyAbbrev);
            return new CountryCurrency();
        }

        /// <summary>
        /// Prints the CCI.
        /// </summary>
        /// <returns>No value is returned.</returns>
        private void PrintCCI()
        {
            try
            {
                List<string> printers = new List<string>();
                Printer printer = _Container.Resolve<PELVAVIO.Shipping.BusinessObjects.Services.IPrinters>().GetPrinter();
                CCIShipment.Printers = printer;
                // These flags, together with CCI = true on the invoice, make the ship call produce
                // only the standalone customs invoice for CCIShipment. The printer list passed is
                // empty, and the resolved printer is set on the shipment.
                CCIShipment.Documents.OutboundCommericalInvoice = true;
                CCIShipment.Documents.UserSelectedPrintedDocuments = true;
                CCIShipment.CommercialInvoice = GetCI();
                CCIShipment.CommercialInvoice.CCI = true;
                var ret = _ShippingProvider.Ship(CCIShipment, printers);
                // The popup closes only after Ship returns. On an exception it stays open and
                // shows the error.
                Cancel();
            }
            catch (Exception ex)
            {
                string msg = System.Reflection.MethodBase.GetCurrentMethod().Name;
                _Logger.Log(msg + System.Environment.NewLine + ex.Message, "PELVAVIO Shipping", Priority.High, 0, TraceEventType.Information);
                _Commands.DisplayMessage(Resources.Resources.CCIPrintingError, ex.Message);
            }
        }
    }
}
