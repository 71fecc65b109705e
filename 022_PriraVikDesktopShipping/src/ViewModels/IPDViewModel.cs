/*
 * Drives a popup for creating and confirming direct distribution (IPD) shipments. On construction
 * it fills the option lists, starts a background load of past shipments and resets the form to
 * defaults. Typing an IOR facility code prefills the form from the first matching past shipment.
 * The Create command either creates a new shipment or confirms an existing one, depending on
 * ConfirmShipment. Both paths validate the form, build an IPD snapshot through the IPD getter,
 * call the shipping engine on a BackgroundWorker with optional integration hooks, and then insert
 * or update the stored record.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.Desktop.Shipping.Views;
using PriraVik.Shipping.Integration;
using Message = PriraVik.Client.Infrastructure.Message;
using Money = PriraVik.BusinessObjects.Shipping.Money;
namespace PriraVik.Desktop.Shipping.ViewModels
{
    /// <summary>
    /// Bindable popup state for one IPD shipment form. Most properties raise OnPropertyChanged so
    /// the bound view refreshes, and several setters change other properties as well: visibility
    /// flags, currencies, the commercial invoice flag and the IOR prefill.
    /// </summary>
    public class IPDViewModel : PopupViewModelBase, IIPDIORViewModel
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        private IUserSecurityPermissions _securityRegistry;

        /// <summary>
        /// When true, both background jobs call the Before hooks on _Integration inside DoWork, so
        /// they run on the worker thread. They call the After hooks in RunWorkerCompleted.
        /// _Integration must be set before this flag is turned on.
        /// </summary>
        private bool _IntegrationEnabled;
        /// <summary>
        /// Integration hook object. It starts as null in the constructor and is only called while
        /// _IntegrationEnabled is true.
        /// </summary>
        private IShippingIntegration _Integration;
        public bool IntegrationEnabled
        {
            get { return _IntegrationEnabled; }
            set
            {
                _IntegrationEnabled = value;
                OnPropertyChanged("IntegrationEnabled");
            }
        }
        /// <summary>
        /// Plain accessor with no change notification, because the view does not bind to the hook
        /// object.
        /// </summary>
        public IShippingIntegration Integration
        {
            get { return _Integration; }
            set { _Integration = value; }
        }


        /// <summary>
        /// The popup starts closed. The call order below matters: ShipScreenFocusManager must exist
        /// before Clear touches it, and the option lists and past-shipment load run before Clear
        /// sets the default field values.
        /// </summary>
        public IPDViewModel(IPDView view, IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "IPD/IDF/IED Shipments", "Shipping", "IPDCreate", PopupWindowState.Closed)
        {
            _eventaggregator = eventAggregator;
            _container = container;
            _logger = logger;
            _securityRegistry = securityRegistry;
            _Integration = null;
            _IntegrationEnabled = false;
            // Must be assigned before Clear, which sets IORFacilityCode on this object and would
            // otherwise dereference null.
            ShipScreenFocusManager = new ShipScreenFocus();
            Printers = new Printer();
           
            
            // LoadIPDShipmentList only starts an asynchronous load. Clear therefore runs while
            // PastShipments is still the empty list, or still null if the provider could not be
            // resolved, so Clear setting IORCode does not trigger a prefill.
            LoadComboBoxes();
            LoadIPDShipmentList();
            Clear();
        }

        private List<IPD> _PastShipments;
        /// <summary>
        /// Latest IOR shipments from the provider. The IORCode setter uses this list to decide
        /// whether to prefill, and LoadIORCode searches it by IORFacilityCode.
        /// </summary>
        public List<IPD> PastShipments
        {
            get { return _PastShipments; }
            set
            {
                _PastShipments = value;
                OnPropertyChanged("PastShipments");
            }
        }

        private ShipScreenFocus _ShipScreenFocusManager;
        public ShipScreenFocus ShipScreenFocusManager
        {
            get { return _ShipScreenFocusManager; }
            set
            {
                _ShipScreenFocusManager = value;
                OnPropertyChanged("ShipScreenFocusManager");
            }
        }

        /// <summary>
        /// Resolves the IPD provider and fetches the latest IOR shipments on a BackgroundWorker, so
        /// the caller is not blocked. The result replaces PastShipments when the worker completes.
        /// </summary>
        private void LoadIPDShipmentList()
        {
            IIPDProvider ipdProvider = _container.Resolve<IIPDProvider>();

            // Without a provider the method reports the problem and returns. PastShipments stays
            // null, and the IORCode setter's null check then skips every prefill.
            if (ipdProvider == null)
            {
                Message message = new Message();
                message.MessageContents = "Error resolving the IPD database provider, please verify that the provider is loaded into the framework.";
                message.Title = "Database Error";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return;
            }

            // The list is set to empty right away, so PastShipments is non-null but has Count 0
            // until the background fetch finishes.
            PastShipments = new List<IPD>();

            // Each call makes its own GUID for the StatusCancel payload, so this job's cancel
            // notice is separate from any other job's.
            string guid = Guid.NewGuid().ToString();
            StatusCancel JobCancel = new StatusCancel() { JobGUID = guid };
            try  
            {
                System.ComponentModel.BackgroundWorker entryWorker = new System.ComponentModel.BackgroundWorker();
                entryWorker.WorkerReportsProgress = true;
                entryWorker.WorkerSupportsCancellation = true;

                // Paired with the ApplicationWaitCompleted that has the same text in
                // RunWorkerCompleted. The matching text is what pairs the wait start and end.
                _eventaggregator.GetEvent<ApplicationWaitStarted>().Publish("Finding Shipments");

                // Created on the calling thread and captured by both lambdas. DoWork replaces it,
                // and if the fetch throws it stays an empty list.
                List<IPD> items = new List<IPD>();

                // Any exception from GetLatestIORs is caught here and discarded. The completed
                // handler then sees the initial empty list, so no error message is shown for a
                // failed fetch.
                entryWorker.DoWork += (cItem, args) =>
                {
                    try
                    {
                        items = ipdProvider.GetLatestIORs();
                    }
                    catch (Exception)
                    {                        
                    }
                };

                // Runs after DoWork finishes. ToList copies the fetched items into a new list
                // before it is assigned and announced through PastShipments.
                entryWorker.RunWorkerCompleted += (cItem, args) =>
                {
                    PastShipments = items.ToList();
                    _eventaggregator.GetEvent<ApplicationWaitCompleted>().Publish("Finding Shipments");

                };

                entryWorker.RunWorkerAsync();            
            }
            catch (Exception Err)
            {
                Message message = new Message() { Title = "Error", MessageContents = Err.Message.ToString() };

                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }

            // Published as soon as the worker has been started or setup has thrown, not when the
            // shipments arrive.
            _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(JobCancel);
        }

        private List<ServiceType> _ServiceTypes;
        public List<ServiceType> ServiceTypes
        {
            get { return _ServiceTypes; }
            set
            {
                _ServiceTypes = value;
                OnPropertyChanged("ServiceTypes");
            }
        }

        private List<Country> _Countries;
        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        private List<WeightType> _Weights;
        public List<WeightType> Weights
        {
            get { return _Weights; }
            set
            {
                _Weights = value;
                OnPropertyChanged("Weights");
            }
        }

        private List<CIPurposeOfShipment> _PurposeTypes;
        public List<CIPurposeOfShipment> PurposeTypes
        {
            get { return _PurposeTypes; }
            set
            {
                _PurposeTypes = value;
                OnPropertyChanged("PurposeTypes");
            }
        }

        private List<CurrencyOptions> _CurrencyTypes;
        public List<CurrencyOptions> CurrencyTypes
        {
            get { return _CurrencyTypes; }
            set
            {
                _CurrencyTypes = value;
                OnPropertyChanged("CurrencyTypes");
            }
        }

        private List<PaymentTypes> _PaymentTypes;
        public List<PaymentTypes> PaymentTypes
        {
            get { return _PaymentTypes; }
            set
            {
                _PaymentTypes = value;
                OnPropertyChanged("PaymentTypes");
            }
        }

        private List<DutyTaxPaymentTypes> _DutyTaxPaymentTypes;
        public List<DutyTaxPaymentTypes> DutyTaxPaymentTypes
        {
            get { return _DutyTaxPaymentTypes; }
            set
            {
                _DutyTaxPaymentTypes = value;
                OnPropertyChanged("DutyTaxPaymentTypes");
            }
        }

        private List<TermsOfSale> _TermsOfSaleTypes;
        public List<TermsOfSale> TermsOfSaleTypes
        {
            get { return _TermsOfSaleTypes; }
            set
            {
                _TermsOfSaleTypes = value;
                OnPropertyChanged("TermsOfSaleTypes");
            }
        }

        private List<FTRExemptionTypes> _FTRTypes;
        public List<FTRExemptionTypes> FTRTypes
        {
            get { return _FTRTypes; }
            set
            {
                _FTRTypes = value;
                OnPropertyChanged("FTRTypes");
            }
        }

        private List<string> _ThirdPartyAccounts;
        /// <summary>
        /// Display names offered for account selection. This list is rebuilt every time
        /// ThirdPartyAccountList is assigned.
        /// </summary>
        public List<string> ThirdPartyAccounts
        {
            get { return _ThirdPartyAccounts; }
            set
            {
                _ThirdPartyAccounts = value;
                OnPropertyChanged("ThirdPartyAccounts");
            }
        }

        private List<ThirdPartyAccount> _ThirdPartyAccountList = new List<ThirdPartyAccount>();
        /// <summary>
        /// Full third-party account records. The IPD getter uses them to turn a chosen display name
        /// into the real account number.
        /// </summary>
        public List<ThirdPartyAccount> ThirdPartyAccountList
        {
            get { return _ThirdPartyAccountList; }
            set
            {
                _ThirdPartyAccountList = value;
                OnPropertyChanged("ThirdPartyAccountList");

                // Builds the name list from accounts that are not TrackingOnly. For example,
                // accounts A (TrackingOnly false) and B (TrackingOnly true) give ["A"]. A null
                // value gives an empty list rather than null.
                List<string> names = new List<string>();
                if (value != null)
                {
                    foreach (ThirdPartyAccount tpa in value)
                    {
                        if (!tpa.TrackingOnly)
                            names.Add(tpa.Name);
                    }
                }
                ThirdPartyAccounts = names;
            }
        }

        private List<AdmissibilityPackageType> _PackageTypes;
        public List<AdmissibilityPackageType> PackageTypes
        {
            get { return _PackageTypes; }
            set
            {
                _PackageTypes = value;
                OnPropertyChanged("PackageTypes");
            }
        }

        /// <summary>
        /// Fills every option list that the form's combo boxes bind to. Some lists take every enum
        /// member and others a fixed subset. Each list is built fully before its property is
        /// assigned, so each raises one change notification.
        /// </summary>
        private void LoadComboBoxes()
        {

            // Only NONE and the three direct distribution services are offered, not every
            // ServiceType member. NONE is there so Validate can reject a missing choice.
            List<ServiceType> service4 = new List<ServiceType>();
            service4.Add(ServiceType.NONE);
            service4.Add(ServiceType.InternationalPriorityDirectDistribution);
            service4.Add(ServiceType.InternationalPriorityDirectDistributionFreight);       
            service4.Add(ServiceType.InternationalEconomyDirectDistribution );
            ServiceTypes = service4;

            // Countries starts empty here. The Country lookups in LoadIORCode and in the IPD
            // setter use Single, which throws unless this list holds exactly one country with the
            // given code.
            Countries = new List<Country>();

            List<AdmissibilityPackageType> pkg = new List<AdmissibilityPackageType>();

            foreach (var item in Enum.GetValues(typeof(AdmissibilityPackageType)))
                pkg.Add((AdmissibilityPackageType)item);

            PackageTypes = pkg;

            // Enum.GetValues returns one entry per member, so members that share a numeric value
            // show up more than once. The Contains check keeps one entry per value.
            List<WeightType> weights = new List<WeightType>();
            foreach (var item in Enum.GetValues(typeof(WeightType)))
            {
                if (!weights.Contains((WeightType)item)) weights.Add((WeightType)item);
            }
            Weights = weights;

            List<CurrencyOptions> currtypes = new List<CurrencyOptions>();
            foreach (var item in Enum.GetValues(typeof(CurrencyOptions)))
            {
                currtypes.Add((CurrencyOptions)item);
            }
            CurrencyTypes = currtypes;

            // A fixed subset of payment types: NONE, Sender and ThirdParty. Validate still handles
            // Collect if it is set another way, for example by the IPD setter.
            List<PaymentTypes> paymenttypes = new List<PaymentTypes>();
            paymenttypes.Add(PriraVik.BusinessObjects.Shipping.PaymentTypes.NONE);
            paymenttypes.Add(PriraVik.BusinessObjects.Shipping.PaymentTypes.Sender);
            paymenttypes.Add(PriraVik.BusinessObjects.Shipping.PaymentTypes.ThirdParty);
            PaymentTypes = paymenttypes;

            List<TermsOfSale> terms = new List<TermsOfSale>();
            foreach (var item in Enum.GetValues(typeof(TermsOfSale)))
                terms.Add((TermsOfSale)item);
            TermsOfSaleTypes = terms;

            List<FTRExemptionTypes> ftr = new List<FTRExemptionTypes>();
            foreach (var item in Enum.GetValues(typeof(FTRExemptionTypes)))
                ftr.Add((FTRExemptionTypes)item);
            FTRTypes = ftr;

            List<PriraVik.BusinessObjects.Shipping.CIPurposeOfShipment> poftypes = new List<CIPurposeOfShipment>();
            foreach (var item in Enum.GetValues(typeof(CIPurposeOfShipment)))
                poftypes.Add((CIPurposeOfShipment)item);
            PurposeTypes = poftypes;

            // A fixed subset of duty/tax payers. Any choice other than BillSender shows the
            // duty/tax account field and makes Validate require it.
            List<DutyTaxPaymentTypes> dtpo = new List<DutyTaxPaymentTypes>();
            dtpo.Add(PriraVik.BusinessObjects.Shipping.DutyTaxPaymentTypes.NONE);
            dtpo.Add(PriraVik.BusinessObjects.Shipping.DutyTaxPaymentTypes.BillSender);
            dtpo.Add(PriraVik.BusinessObjects.Shipping.DutyTaxPaymentTypes.BillThirdParty);
            DutyTaxPaymentTypes = dtpo;
        }

        /// <summary>
        /// Resets the form to its defaults: Canada, CAD, Sender, BillSender, LB, a DOC package and
        /// an AES citation. It then moves focus to the IOR facility code. MasterTrackingNumber,
        /// ShippingAccountNumber and ConfirmShipment are not reset here.
        /// </summary>
        private void Clear()
        {
            // An empty code never prefills, because LoadIORCode ignores empty codes.
            IORCode = "";
            // Includes the current time of day. Validate compares against today's midnight, so
            // this default always passes the date check.
            ShipDate = DateTime.Now;
            ServiceType = PriraVik.BusinessObjects.Shipping.ServiceType.InternationalPriorityDirectDistribution;
            InvoiceNumber = "";
            // Country must be non-null before TotalCustomsValueUsed is set to false further down,
            // because that setter reads the IPD getter, which dereferences Country.Code.
            Country = new Country("CA", "Canada", false);
            // Sender hides the account number field through the PaymentType setter.
            PaymentType = PriraVik.BusinessObjects.Shipping.PaymentTypes.Sender;
            // This setter also copies CAD into the customs currency's backing field.
            RateCurrencyType = PriraVik.BusinessObjects.Shipping.CurrencyOptions.CAD;
            
            // BillSender hides the duty/tax account field through the DutyTaxPaymentType setter.
            DutyTaxPaymentType = PriraVik.BusinessObjects.Shipping.DutyTaxPaymentTypes.BillSender;
            DutyTaxAccountNumber = "";


            TermsOfSaleType = PriraVik.BusinessObjects.Shipping.TermsOfSale.CostsAndFreight_CostsPaidTo;
            PurposeOfShipment = PriraVik.BusinessObjects.Shipping.CIPurposeOfShipment.Sold;
            References = "";
            WeightType = PriraVik.BusinessObjects.Shipping.WeightType.LB;
            PortRouting = false;
            PriraVikGeneratedCI = false;
            TotalCustomsValueUsed = false;
            TotalCustomsValue = null;
            CustomsSummary = "";
            // With AES citation on by default, Validate rejects the form until an AESCitation is
            // typed or the filing is switched to an FTR exemption.
            AESCitationUsed = true;
            FTRExemptionUsed = false;
            FTRExemptionType = BusinessObjects.Shipping.FTRExemptionTypes.NONE;
            AESCitation = "";
            AccountNumber = "";
            PackageType = AdmissibilityPackageType.DOC;
            // Flags the IOR facility code field to receive focus in the view. FocusStart on the
            // base class is raised afterwards.
            ShipScreenFocusManager.IORFacilityCode = true;

            base.FocusStart = true;
        }

        /// <summary>
        /// Collects every failed rule as a line ending in "\n" and returns them all together. An
        /// empty string means the form is valid. CreateIPD and ConfirmIPD both stop and show the
        /// text if it is not empty.
        /// </summary>
        private string Validate()
        {
            string message = "";

            // Compares with today at 00:00, so any time today is allowed. For example, yesterday
            // 23:59 fails and today 00:01 passes.
            if (ShipDate < new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day))
            {
                message += "Ship date must be greater or equal to today.\n";
            }

            if (ServiceType == PriraVik.BusinessObjects.Shipping.ServiceType.NONE)
            {
                message += "Service Type must be selected.\n";
            }

            if (PackageType == PriraVik.BusinessObjects.Shipping.AdmissibilityPackageType.NONE)
                message += "Package Type must be selected.\n";

            // Checks for null before reading Code, so a missing country is reported instead of
            // throwing.
            if (Country == null || Country.Code == "")
            {
                message += "Country must be selected.\n";
            }

            if (PaymentType == PriraVik.BusinessObjects.Shipping.PaymentTypes.NONE)
                message += "Payment type must be selected.\n";

            // An account number is needed for every payment type except Sender and Collect. For
            // example, ThirdParty with "  " fails once the value is trimmed, and Sender with an
            // empty account passes.
            if (PaymentType != PriraVik.BusinessObjects.Shipping.PaymentTypes.Sender && PaymentType != PriraVik.BusinessObjects.Shipping.PaymentTypes.Collect)
                if (AccountNumber == null || AccountNumber.Trim() == "")
                    message += "Account number must be selected\n";

            if (DutyTaxPaymentType == PriraVik.BusinessObjects.Shipping.DutyTaxPaymentTypes.NONE)
                message += "Duty/Tax payment type must be selected.\n";

            // Any duty/tax payer other than BillSender, including NONE, also needs a non-blank
            // duty/tax account number.
            if (DutyTaxPaymentType != PriraVik.BusinessObjects.Shipping.DutyTaxPaymentTypes.BillSender)
                if (DutyTaxAccountNumber == null || DutyTaxAccountNumber.Trim() == "")
                    message += "Duty/Tax account number me be entered.\n";

            // Only a null value fails. A value of 0 is accepted as entered.
            if (TotalCustomsValueUsed)
                if (TotalCustomsValue == null)
                    message += "Total customs value must be entered.\n";

            // These two EEI checks are independent. If both flags are on, both rules apply.
            if (FTRExemptionUsed)
                if (FTRExemptionType == PriraVik.BusinessObjects.Shipping.FTRExemptionTypes.NONE)
                    message += "FTR Exemption must be selected.\n";

            if (AESCitationUsed)
                if (AESCitation == null || AESCitation.Trim() == "")
                    message += "AES Citation must be entered.\n";

            // An empty string means success. Callers compare the result with "" and not with null.
            return message;
        }

        private AdmissibilityPackageType _packageType;
        public AdmissibilityPackageType PackageType
        {
            get { return _packageType; }
            set
            {
                _packageType = value;
                OnPropertyChanged("PackageType");
            }
        }

        private string _AccountNumber;
        public string AccountNumber
        {
            get { return _AccountNumber; }
            set
            {
                _AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        private bool _PortRouting;
        public bool PortRouting
        {
            get { return _PortRouting; }
            set
            {
                _PortRouting = value;
                OnPropertyChanged("PortRouting");
            }
        }

        private string _AESCitation;
        public string AESCitation
        {
            get { return _AESCitation; }
            set
            {
                _AESCitation = value;
                OnPropertyChanged("AESCitation");
            }
        }

        private FTRExemptionTypes _FTRExemptionType;
        public FTRExemptionTypes FTRExemptionType
        {
            get { return _FTRExemptionType; }
            set
            {
                _FTRExemptionType = value;
                OnPropertyChanged("FTRExemptionType");
            }
        }

        private bool _FTRExemptionUsed;
        public bool FTRExemptionUsed
        {
            get { return _FTRExemptionUsed; }
            set
            {
                _FTRExemptionUsed = value;
                OnPropertyChanged("FTRExemptionUsed");
            }
        }

        private bool _AESCitationUsed;
        public bool AESCitationUsed
        {
            get { return _AESCitationUsed; }
            set
            {
                _AESCitationUsed = value;
                OnPropertyChanged("AESCitationUsed");
            }
        }

        private string _CustomsSummary;
        public string CustomsSummary
        {
            get { return _CustomsSummary; }
            set
            {
                _CustomsSummary = value;
                OnPropertyChanged("CustomsSummary");
            }
        }

        private double? _TotalCustomsValue;
        /// <summary>
        /// Nullable so that "not entered" differs from zero. The IPD getter copies the amount only
        /// when a value is present.
        /// </summary>
        public double? TotalCustomsValue
        {
            get { return _TotalCustomsValue; }
            set
            {
                _TotalCustomsValue = value;
                OnPropertyChanged("TotalCustomsValue");
            }
        }

        private bool _PriraVikGeneratedCI;
        public bool PriraVikGeneratedCI
        {
            get { return _PriraVikGeneratedCI; }
            set
            {
                _PriraVikGeneratedCI = value;
                OnPropertyChanged("PriraVikGeneratedCI");
            }
        }

        private bool _TotalCustomsValueUsed;
        public bool TotalCustomsValueUsed
        {
            get { return _TotalCustomsValueUsed; }
            set
            {
                _TotalCustomsValueUsed = value;
                // A total customs value and a generated commercial invoice exclude each other:
                // turning the total customs value on always clears PriraVikGeneratedCI.
                if (value)
                {
                    PriraVikGeneratedCI = false;
                }
                else
                {
                    // The IPD getter is read after _TotalCustomsValueUsed is already false, so its
                    // CreateCommercialInvoice equals the current PriraVikGeneratedCI and the flag
                    // keeps its value. The getter also dereferences Country.Code and may resolve
                    // ICurrentSender, so Country must be set before this setter runs with false.
                    PriraVikGeneratedCI = IPD.CreateCommercialInvoice;
                }
                OnPropertyChanged("TotalCustomsValueUsed");
            }
        }

        private WeightType _WeightType;
        public WeightType WeightType
        {
            get { return _WeightType; }
            set
            {
                _WeightType = value;
                OnPropertyChanged("WeightType");
            }
        }

        private string _References;
        public string References
        {
            get { return _References; }
            set
            {
                _References = value;
                OnPropertyChanged("References");
            }
        }

        private CIPurposeOfShipment _PurposeOfShipment;
        public CIPurposeOfShipment PurposeOfShipment
        {
            get { return _PurposeOfShipment; }
            set
            {
                _PurposeOfShipment = value;
                OnPropertyChanged("PurposeOfShipment");
            }
        }

        private TermsOfSale _TermsOfSaleType;
        public TermsOfSale TermsOfSaleType
        {
            get { return _TermsOfSaleType; }
            set
            {
                _TermsOfSaleType = value;
                OnPropertyChanged("TermsOfSaleType");
            }
        }
       
        private string _DutyTaxAccountNumber;
        public string DutyTaxAccountNumber
        {
            get { return _DutyTaxAccountNumber; }
            set
            {
                _DutyTaxAccountNumber = value;
                OnPropertyChanged("DutyTaxAccountNumber");
            }
        }

        /// <summary>
        /// Keeps DutyTaxAccountNumberVisible in step with the choice: hidden only for BillSender
        /// and shown for NONE and BillThirdParty. The account number itself is not cleared when the
        /// field is hidden.
        /// </summary>
        private DutyTaxPaymentTypes _DutyTaxPaymentType;
        public DutyTaxPaymentTypes DutyTaxPaymentType
        {
            get { return _DutyTaxPaymentType; }
            set
            {
                _DutyTaxPaymentType = value;
                OnPropertyChanged("DutyTaxPaymentType");
                if (value == PriraVik.BusinessObjects.Shipping.DutyTaxPaymentTypes.BillSender)
                    DutyTaxAccountNumberVisible = false;
                else
                    DutyTaxAccountNumberVisible = true;
            }
        }

        private bool _DutyTaxAccountNumberVisible;
        public bool DutyTaxAccountNumberVisible
        {
            get { return _DutyTaxAccountNumberVisible; }
            set
            {
                _DutyTaxAccountNumberVisible = value;
                OnPropertyChanged("DutyTaxAccountNumberVisible");
            }
        }

        private bool _AccountNumberVisible;
        public bool AccountNumberVisible
        {
            get { return _AccountNumberVisible; }
            set
            {
                _AccountNumberVisible = value;
                OnPropertyChanged("AccountNumberVisible");
            }
        }

        private CurrencyOptions _RateCurrencyType;
        /// <summary>
        /// Also writes the customs currency's backing field, so both currencies follow a rate
        /// currency change. LoadIORCode and the IPD setter assign CustomsCurrencyType after this
        /// property, so a recalled customs currency wins.
        /// </summary>
        public CurrencyOptions RateCurrencyType
        {
            get { return _RateCurrencyType; }
            set
            {
                _RateCurrencyType = value;
                _CustomsCurrencyType = value;
                OnPropertyChanged("RateCurrencyType");
            }
        }

        private CurrencyOptions _CustomsCurrencyType;
        public CurrencyOptions CustomsCurrencyType
        {
            get { return _CustomsCurrencyType; }
            set
            {
                _CustomsCurrencyType = value;
                OnPropertyChanged("CustomsCurrencyType");
            }
        }

        /// <summary>
        /// Hides the account number field only for Sender. Every other value, NONE included, shows
        /// it.
        /// </summary>
        private PaymentTypes _PaymentType;
        public PaymentTypes PaymentType
        {
            get { return _PaymentType; }
            set
            {
                _PaymentType = value;
                OnPropertyChanged("PaymentType");
                if (value == PriraVik.BusinessObjects.Shipping.PaymentTypes.Sender)
                    AccountNumberVisible = false;
                else
                    AccountNumberVisible = true;
            }
        }

        private Country _Country;
        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");
            }
        }

        private string _InvoiceNumber;
        public string InvoiceNumber
        {
            get { return _InvoiceNumber; }
            set
            {
                _InvoiceNumber = value;
                OnPropertyChanged("InvoiceNumber");
            }
        }

        private ServiceType _ServiceType;
        public ServiceType ServiceType
        {
            get { return _ServiceType; }
            set
            {
                _ServiceType = value;
                OnPropertyChanged("ServiceType");
            }
        }

        private DateTime _ShipDate;
        public DateTime ShipDate
        {
            get { return _ShipDate; }
            set
            {
                _ShipDate = value;
                OnPropertyChanged("ShipDate");
            }
        }

        private string _IORCode;
        /// <summary>
        /// Setting a code prefills the form through LoadIORCode once PastShipments holds entries.
        /// The IPD setter writes the backing field directly, so loading a shipment does not trigger
        /// this prefill.
        /// </summary>
        public string IORCode
        {
            get { return _IORCode; }
            set
            {
                _IORCode = value;
                OnPropertyChanged("IORCode");

                if (PastShipments != null && PastShipments.Count > 0)
                {
                    LoadIORCode();
                }
            }
        }

        /// <summary>
        /// Resets the form to its defaults. The command is created once on first access and is
        /// always enabled.
        /// </summary>
        RelayCommand _ClearCommand;
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                    param => Clear(),
                    param => true);
                }
                return _ClearCommand;
            }
        }


        /// <summary>
        /// Copies the fields of the first past shipment whose IORFacilityCode equals IORCode into
        /// the form. It does nothing for an empty code or when no past shipment matches.
        /// AESCitation, References, TotalCustomsValue and the tracking and shipping account numbers
        /// keep their current values.
        /// </summary>
        private void LoadIORCode()
        {
            if (IORCode != null && IORCode != "")
            {
                // Count checks for a match before First is called, because First would throw when
                // nothing matches.
                if (PastShipments.Count(k => k.IORFacilityCode == IORCode) > 0)
                {
                    IPD latest = PastShipments.First(k => k.IORFacilityCode == IORCode);

                    // Converts the stored payer to DutyTaxPaymentTypes by member name. If the name
                    // does not parse, TryParse leaves putTaxType at the enum's default value.
                    DutyTaxPaymentTypes putTaxType;
                    Enum.TryParse(latest.DutyTaxPaymentType.PaymentType.ToString(), out putTaxType);

                    // The ship date is reset to now and not copied, so a recalled shipment passes
                    // the date rule in Validate.
                    ShipDate = DateTime.Now;
                    ServiceType = latest.ServiceType;
                   
                    PackageType = latest.PackageType;
                    InvoiceNumber = latest.InvoiceNumber;
                    // Single throws unless Countries holds exactly one entry with the stored code.
                    Country = Countries.Single(k => k.Code == latest.Country);
                    PaymentType = latest.PaymentType.PaymentType;
                    AccountNumber = latest.PaymentType.AccountNumber;
                    // The rate currency is set first because its setter also overwrites the
                    // customs currency. The next line then restores the recalled customs currency.
                    RateCurrencyType = latest.RateCurrency;
                    CustomsCurrencyType = latest.CustomsCurrency;

                    DutyTaxPaymentType = putTaxType;
                    DutyTaxAccountNumber = latest.DutyTaxPaymentType.AccountNumber;
                    TermsOfSaleType = latest.TermOfSale;
                    PurposeOfShipment = latest.PurposeOfShipment;

                    WeightType = latest.WeightType;
                    PortRouting = latest.PortRoutingUsed;
                    PriraVikGeneratedCI = latest.CreateCommercialInvoice;

                    // This is set after PriraVikGeneratedCI so that a true value clears the recalled
                    // invoice flag and a false value keeps it.
                    TotalCustomsValueUsed = latest.TotalCustomsValueForShipmentUsed;
                    CustomsSummary = latest.CommoditySummary;
                    // Only AESCitation maps to the citation choice. Every other filing type turns
                    // on the FTR exemption and copies its exemption type.
                    if (latest.EEI.EEIFilingType == SEDEEIFilingType.AESCitation)
                    {
                        AESCitationUsed = true;
                        FTRExemptionUsed = false;
                    }
                    else
                    {
                        FTRExemptionUsed = true;
                        AESCitationUsed = false;
                        FTRExemptionType = latest.EEI.FTRExemptionType;
                    }
                }
            }
        }

        /// <summary>
        /// Tracking number of an existing shipment. The IPD getter copies it when it is non-null,
        /// and ConfirmIPD always sends it as the tracking number to confirm.
        /// </summary>
        private string _MasterTrackingNumber;
        public string MasterTrackingNumber
        {
            get { return _MasterTrackingNumber; }
            set
            {
                _MasterTrackingNumber = value;
                OnPropertyChanged("MasterTrackingNumber");
            }
        }

        /// <summary>
        /// When empty, the IPD getter falls back to the current sender's account number.
        /// </summary>
        private string _ShippingAccountNumber;
        public string ShippingAccountNumber
        {
            get { return _ShippingAccountNumber; }
            set
            {
                _ShippingAccountNumber = value;
                OnPropertyChanged("ShippingAccountNumber");
            }
        }

        /// <summary>
        /// Closes the popup by setting WindowState. The form values are kept for the next time it
        /// opens.
        /// </summary>
        RelayCommand _CloseCommand;
        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                    param => WindowState = PopupWindowState.Closed,
                    param => true);
                }
                return _CloseCommand;
            }
        }

        /// <summary>
        /// A single button serves both flows: ConfirmShipment decides at run time whether it
        /// confirms an existing shipment or creates a new one.
        /// </summary>
        RelayCommand _CreateCommand;
        public System.Windows.Input.ICommand CreateCommand
        {
            get
            {
                if (_CreateCommand == null)
                {
                    _CreateCommand = new RelayCommand(
                    param =>
                    {
                        if (ConfirmShipment)
                            ConfirmIPD();
                        else
                            CreateIPD();
                    },
                    param => true);
                }
                return _CreateCommand;
            }
        }

        private bool _ConfirmShipment;
        /// <summary>
        /// Chooses which flow the Create command runs and relabels the button to match.
        /// </summary>
        public bool ConfirmShipment
        {
            get { return _ConfirmShipment; }
            set
            {
                _ConfirmShipment = value;
                OnPropertyChanged("ConfirmShipment");
                if (ConfirmShipment)
                    CreateButtonName = "_Confirm";
                else
                    CreateButtonName = "_Create";
            }
        }

        /// <summary>
        /// The leading underscore marks the access key in the WPF label, so the next letter works
        /// with Alt.
        /// </summary>
        private string _CreateButtonName = "_Create";
        public string CreateButtonName
        {
            get { return _CreateButtonName; }
            set
            {
                _CreateButtonName = value;
                OnPropertyChanged("CreateButtonName");
            }
        }

        /// <summary>
        /// Validates the form, resolves the provider, transaction store and shipping engine, then
        /// creates the shipment on a BackgroundWorker. If a dependency is missing it shows a
        /// message and stops before any work starts. On success it inserts the record, reloads the
        /// list, calls the after-create hook and closes the popup.
        /// </summary>
        private void CreateIPD()
        {
            string message = Validate();
            if (message != "")
            {
                Message nMessage = new Message();
                nMessage.Title = "Additional Information Required";
                nMessage.MessageContents = message;
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(nMessage);
                return;
            }

            // Each dependency is checked in turn, and the first one that is missing ends the
            // method with its own message.
            IIPDProvider ipdProvider = _container.Resolve<IIPDProvider>();

            if (ipdProvider == null)
            {
                Message messageB = new Message();
                messageB.MessageContents = "Error resolving the IPD database provider, please verify that the provider is loaded into the framework.";
                messageB.Title = "Database Error";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(messageB);
                return;
            }

            ITransactionStore tStore = _container.Resolve<ITransactionStore>();
            if (tStore == null)
            {
                Message transactionStoreMissing = new Message();
                transactionStoreMissing.Title = "Transaction Store Missing";
                transactionStoreMissing.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(transactionStoreMissing);
                return;
            }

            // The shipping engine comes from the transaction store rather than the container. It
            // is cast to IShippingEngine and treated as missing when the result is null.
            IShippingEngine shipService = (IShippingEngine)tStore.ResolveTransacationProvider(typeof(IShippingEngine));
            if (shipService == null)
            {
                Message shipServiceMissing = new Message();
                shipServiceMissing.Title = "Ship Service";
                shipServiceMissing.MessageContents = "The shipping  service is missing, please verify the module is in the framework.";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(shipServiceMissing);
                return;
            }

            ICurrentSender csender = _container.Resolve<ICurrentSender>();

            // The cancel notice is published only if setting up the worker throws.
            string guid = Guid.NewGuid().ToString();
            StatusCancel JobCancel = new StatusCancel() { JobGUID = guid };

            try
            {
                System.ComponentModel.BackgroundWorker entryWorker = new System.ComponentModel.BackgroundWorker();
                entryWorker.WorkerReportsProgress = true;
                entryWorker.WorkerSupportsCancellation = true;

                _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Opening DirectDistribution Shipment");

                // Built on the calling thread before the worker starts, because the getter reads
                // many bound properties and resolves services. DoWork and RunWorkerCompleted both
                // share this one object.
                IPD ipd = IPD;

                // The before-create hook can set this to false to stop the engine call.
                bool proceed = true;

                IPDReply reply = new IPDReply();

                // Runs on the worker thread. The hook can replace ipd or cancel through the ref
                // arguments before the engine is called.
                entryWorker.DoWork += (cItem, args) =>
                {
                    if (_IntegrationEnabled)
                    {
                        _Integration.BeforeIPDCreate(ref ipd, ref proceed);
                    }
                    if (proceed)
                    {
                        reply = shipService.CreateIPDShipment(ipd);
                    }
                    else
                    {
                        // A cancel is turned into a failed reply with the warning code "IN", so
                        // the completed handler reports it like any engine error.
                        reply = new IPDReply();
                        reply.Error = true;
                        reply.Messages.Add(new PriraVik.BusinessObjects.Shipping.Message() { Text = "Canceled by integration", Type = MessageType.Warning, Code = "IN" });
                    }
                };

                // BackgroundWorker raises this on the thread that started it, so the view model's
                // properties and events can be updated here.
                entryWorker.RunWorkerCompleted += (cItem, args) =>
                {
                    // An exception thrown in DoWork, whether from the hook or from the engine,
                    // arrives here as args.Error. It is reported, and the popup stays open.
                    if (args.Error != null)
                    {
                        Message workerErr = new Message() { Title = "Error opening DirectDistribution shipment", MessageContents = args.Error.Message };
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(workerErr);
                        _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("DirectDistribution Shipment Create Error");
                        return;
                    }
                    if (reply.Error)
                    {
                        // Joins every reply message, without its package number, one per line for
                        // the error dialog.
                        string messages = "";

                        foreach (PriraVik.BusinessObjects.Shipping.Message m in reply.Messages)
                        {
                            messages += m.ToStringWithoutPackagNo + "\n";
                        }

                        Message err = new Message() { Title = "Error opening DirectDistribution shipment", MessageContents = messages };
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(err);
                        _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("DirectDistribution Shipment Create Error");

                    }
                    else
                    {
                        // The engine's tracking number is copied into the local snapshot before it
                        // is stored, so the saved record carries it.
                        ipd.TrackingNumber = reply.IPD.TrackingNumber;

                        // A new record is inserted here. ConfirmIPD later updates this same
                        // record.
                        ipdProvider.Insert(ipd);

                        _eventaggregator.GetEvent<ReloadIPDList>().Publish("Created");

                        if (_IntegrationEnabled)
                        {
                            _Integration.AfterIPDCreate(reply);
                        }

                        // The popup closes only on success. After an error the form stays filled
                        // so the user can correct it.
                        WindowState = PopupWindowState.Closed;
                        _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("DirectDistribution Shipment Created");
                    }
                };

                entryWorker.RunWorkerAsync();
            }
            catch (Exception Err)
            {
                _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(JobCancel);

                Message errMessage = new Message() { Title = "Error", MessageContents = Err.Message.ToString() };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(errMessage);
            }
        }

        private Printer _Printers;
        /// <summary>
        /// Printer settings sent with a confirmation. ConfirmIPD attaches this object to the IPD,
        /// while CreateIPD does not.
        /// </summary>
        public Printer Printers
        {
            get { return _Printers; }
            set
            {
                _Printers = value;
                OnPropertyChanged("Printers");
            }
        }
        

        /// <summary>
        /// Same validation, dependency checks and worker pattern as CreateIPD, but it confirms the
        /// shipment named by MasterTrackingNumber with the current printers. It also keeps an
        /// application wait indicator up until the worker finishes. On success the stored record is
        /// updated, not inserted.
        /// </summary>
        private void ConfirmIPD()
        {
            string message = Validate();
            if (message != "")
            {
                Message nMessage = new Message();
                nMessage.Title = "Additional Information Required";
                nMessage.MessageContents = message;
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(nMessage);
                return;
            }

            IIPDProvider ipdProvider = _container.Resolve<IIPDProvider>();

            if (ipdProvider == null)
            {
                Message messageB = new Message();
                messageB.MessageContents = "Error resolving the IPD database provider, please verify that the provider is loaded into the framework.";
                messageB.Title = "Database Error";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(messageB);
                return;
            }

            ITransactionStore tStore = _container.Resolve<ITransactionStore>();
            if (tStore == null)
            {
                Message transactionStoreMissing = new Message();
                transactionStoreMissing.Title = "Transaction Store Missing";
                transactionStoreMissing.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(transactionStoreMissing);
                return;
            }

            IShippingEngine shipService = (IShippingEngine)tStore.ResolveTransacationProvider(typeof(IShippingEngine));
            if (shipService == null)
            {
                Message shipServiceMissing = new Message();
                shipServiceMissing.Title = "Ship Service";
                shipServiceMissing.MessageContents = "The shipping  service is missing, please verify the module is in the framework.";
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(shipServiceMissing);
                return;
            }

            ICurrentSender csender = _container.Resolve<ICurrentSender>();

            string guid = Guid.NewGuid().ToString();
            StatusCancel JobCancel = new StatusCancel() { JobGUID = guid };

            try
            {
                System.ComponentModel.BackgroundWorker entryWorker = new System.ComponentModel.BackgroundWorker();
                entryWorker.WorkerReportsProgress = true;
                entryWorker.WorkerSupportsCancellation = true;

                // Every exit of the completed handler publishes the matching
                // ApplicationWaitCompleted with this same text, so the wait indicator is always
                // cleared.
                _eventaggregator.GetEvent<ApplicationWaitStarted>().Publish("Confirming Shipment");

                _eventaggregator.GetEvent<ShippingStatusUpdateEvent>().Publish("Confirming IPD Shipment");


                IPD ipd = IPD;

                // Overwrites whatever the getter put in TrackingNumber, null included, so the
                // confirmation always targets MasterTrackingNumber.
                ipd.TrackingNumber = MasterTrackingNumber;

                // Attached on the calling thread so the engine receives the current printer
                // choices.
                ipd.PrinterSettings = Printers;
                bool proceed = true;

                IPDReply reply = new IPDReply();

                // The property accessors read the same backing fields as CreateIPD's field
                // accesses. The hook again runs on the worker thread and can cancel through
                // proceed.
                entryWorker.DoWork += (cItem, args) =>
                {

                    if (IntegrationEnabled)
                    {
                        Integration.BeforeIPDConfirm(ref ipd, ref proceed);
                    }

                    if (proceed)
                        reply = shipService.ConfirmIPDShipment(ipd);
                    else
                    {
                        reply = new IPDReply();
                        reply.Error = true;
                        reply.Messages.Add(new PriraVik.BusinessObjects.Shipping.Message() { Text = "Canceled by integration", Code = "IN", Type = MessageType.Warning });

                    }
                };

                entryWorker.RunWorkerCompleted += (cItem, args) =>
                {

                    // An exception from DoWork ends the handler early, so it must clear the wait
                    // indicator itself before returning.
                    if (args.Error != null)
                    {
                        Message workerErr = new Message() { Title = "Error confirming DirectDistribution shipment", MessageContents = args.Error.Message };
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(workerErr);
                        _eventaggregator.GetEvent<ApplicationWaitCompleted>().Publish("Confirming Shipment");
                        return;
                    }

                    // The error messages are shown, and the popup stays open for another attempt.
                    if (reply.Error)
                    {
                        string messages = "";

                        foreach (PriraVik.BusinessObjects.Shipping.Message m in reply.Messages)
                        {
                            messages += m.ToStringWithoutPackagNo + "\n";
                        }

                        Message err = new Message() { Title = "Error confirming DirectDistribution shipment", MessageContents = messages };
                        _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(err);
                    }
                    else
                    {
                        ipd.TrackingNumber = reply.IPD.TrackingNumber;
                        // A confirmed shipment is stored with status Open through Update,
                        // because the record was inserted when the shipment was created.
                        ipd.Status = ShipmentStatus.Open;
                        ipdProvider.Update(ipd);

                        // The after-confirm hook runs only once the record is stored, and it
                        // receives the engine's reply.
                        if (_IntegrationEnabled)
                        {
                            Integration.AfterIPDConfirm(reply);
                        }

                        _eventaggregator.GetEvent<ReloadIPDList>().Publish("Confirmed");

                        WindowState = PopupWindowState.Closed;
                    }

                    // Reached on both the error reply path and the success path, which clears the
                    // wait started above.
                    _eventaggregator.GetEvent<ApplicationWaitCompleted>().Publish("Confirming Shipment");
                };

                entryWorker.RunWorkerAsync();
            }
            catch (Exception Err)
            {
                // The cancel notice uses this call's GUID and is published only when setting up
                // the worker throws.
                _eventaggregator.GetEvent<StatusDialogCanceled>().Publish(JobCancel);

                Message messageB = new Message() { Title = "Error", MessageContents = Err.Message.ToString() };
                _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(messageB);
            }
        }

        /// <summary>
        /// Maps between the form fields and an IPD business object. Reading builds a new IPD from
        /// the current fields, and writing loads an existing IPD into the form. The getter is
        /// called by CreateIPD, ConfirmIPD and the TotalCustomsValueUsed setter, so anything it
        /// reads must already be set at those points.
        /// </summary>
        public IPD IPD
        {
            get
            {
                // A new object is built on every read, so changes made to a returned IPD never
                // flow back into the form.
                IPD ipd = new IPD();

                ipd.CommoditySummary = CustomsSummary;
                // Throws if Country is null. Callers set Country before they read this property.
                ipd.Country = Country.Code;

                // A commercial invoice is requested only when no total customs value is used and
                // PriraVikGeneratedCI is set. For example, used=false and generated=true gives true,
                // while used=true gives false whatever the other flag is.
                if (!TotalCustomsValueUsed && PriraVikGeneratedCI)
                {
                    ipd.CreateCommercialInvoice = true;
                }
                else
                {
                    ipd.CreateCommercialInvoice = false;
                }

                ipd.RateCurrency = RateCurrencyType;
                ipd.CustomsCurrency = CustomsCurrencyType;

                // The customs value always uses the customs currency. The amount is set only when
                // a total is entered, for example 1250.5 becomes 1250.5m, and is otherwise left at
                // Money's default.
                ipd.CustomsValue = new Money();
                ipd.CustomsValue.Currency = CustomsCurrencyType;
                if (TotalCustomsValue != null) ipd.CustomsValue.Amount = Convert.ToDecimal(TotalCustomsValue.Value);

                ipd.DutyTaxPaymentType = new DutyTaxPayment();
                // This side effect goes through the property setter, so reading IPD can raise a
                // DutyTaxAccountNumber change notification.
                if (DutyTaxAccountNumber == null)
                    DutyTaxAccountNumber = "";
                ipd.DutyTaxPaymentType.PaymentType = DutyTaxPaymentType;
                if (DutyTaxAccountNumber == null)
                    ipd.DutyTaxPaymentType.AccountNumber = "";
                else
                {

                    // The field may hold a third-party display name or a typed number. For
                    // example, "Broker A" with account number "123456789" sends "123456789", while
                    // "987654321", which matches no name, is sent as typed.
                    if (ThirdPartyAccountList.Count(k => k.Name == DutyTaxAccountNumber) > 0)
                    {
                        ipd.DutyTaxPaymentType.AccountNumber = ThirdPartyAccountList.First(k => k.Name == DutyTaxAccountNumber).AccountNumber;
                    }
                    else
                        ipd.DutyTaxPaymentType.AccountNumber = DutyTaxAccountNumber;
                }

                // The citation number and the exemption type are both copied whatever the filing
                // choice, and only EEIFilingType says which one applies.
                ipd.EEI = new SEDEEI();
                ipd.EEI.AESCitationNumber = AESCitation;
                ipd.EEI.FTRExemptionType = FTRExemptionType;
                // The FTR exemption wins when both flags are on. If neither is on, EEIFilingType
                // keeps the SEDEEI default.
                if (FTRExemptionUsed)
                    ipd.EEI.EEIFilingType = SEDEEIFilingType.FTRExemption;
                else
                    if (AESCitationUsed)
                    ipd.EEI.EEIFilingType = SEDEEIFilingType.AESCitation;

                ipd.InvoiceNumber = InvoiceNumber;
                ipd.IORFacilityCode = IORCode;

                ipd.PaymentType = new Payment();
                // The account number uses the same name-to-number lookup as the duty/tax account,
                // and a null value becomes "".
                ipd.PaymentType.PaymentType = PaymentType;
                if (AccountNumber == null)
                    ipd.PaymentType.AccountNumber = "";
                else
                {
                    if (ThirdPartyAccountList.Count(k => k.Name == AccountNumber) > 0)
                        ipd.PaymentType.AccountNumber = ThirdPartyAccountList.First(k => k.Name == AccountNumber).AccountNumber;
                    else
                        ipd.PaymentType.AccountNumber = AccountNumber;
                }

                ipd.PortRoutingUsed = PortRouting;
                ipd.PurposeOfShipment = PurposeOfShipment;
                ipd.Reference = References;
                ipd.ServiceType = ServiceType;
                ipd.ShipDate = ShipDate;

                // An empty or null shipping account falls back to the current sender's account
                // number. Reading this property therefore needs ICurrentSender to be resolvable.
                if (ShippingAccountNumber == null || ShippingAccountNumber == "")
                {
                    ICurrentSender csender = _container.Resolve<ICurrentSender>();
                    ipd.ShippingAccountNumber = csender.CurrentSender.AccountNumber;
                }
                else
                    ipd.ShippingAccountNumber = ShippingAccountNumber;

                // A null MasterTrackingNumber leaves the IPD's own TrackingNumber unchanged.
                if (MasterTrackingNumber != null)
                    ipd.TrackingNumber = MasterTrackingNumber;
                ipd.TermOfSale = TermsOfSaleType;
                ipd.TotalCustomsValueForShipmentUsed = TotalCustomsValueUsed;
                ipd.WeightType = WeightType;
                ipd.PackageType = PackageType;

                return ipd;
            }
            // Loads an existing shipment into the form, usually one about to be confirmed. It
            // starts from Clear's defaults and then overwrites them, so any field not copied here
            // keeps its default value.
            set
            {
                Clear();
                // The stored tracking number becomes the number that ConfirmIPD later sends.
                MasterTrackingNumber = value.TrackingNumber;


                CustomsSummary = value.CommoditySummary;
                // Single throws unless Countries holds exactly one matching code. Country must be
                // set before the next line, because that setter can read the IPD getter.
                Country = Countries.Single(k => k.Code == value.Country);

                // Traced for CreateCommercialInvoice true: used=false, and then the flag is set to
                // true. For false: used=true clears the flag, which is then set to false. In both
                // cases the getter afterwards gives back the original value.
                TotalCustomsValueUsed = !value.CreateCommercialInvoice;
                PriraVikGeneratedCI = value.CreateCommercialInvoice;

                RateCurrencyType = value.RateCurrency;
                CustomsCurrencyType = value.CustomsCurrency;

                // The stored amount is loaded only when no commercial invoice was requested.
                // Otherwise TotalCustomsValue keeps the null set by Clear.
                if (TotalCustomsValueUsed) TotalCustomsValue = Convert.ToDouble(value.CustomsValue.Amount);

                // Set before the account number so the setter has already updated the duty/tax
                // field's visibility.
                DutyTaxPaymentType = value.DutyTaxPaymentType.PaymentType;

                if (value.DutyTaxPaymentType.AccountNumber == null)
                    DutyTaxAccountNumber = "";
                else
                {

                    if (ThirdPartyAccountList.Count(k => k.Name == value.DutyTaxPaymentType.AccountNumber) > 0)
                        DutyTaxAccountNumber = ThirdPartyAccountList.First(k => k.Name == value.DutyTaxPaymentType.AccountNumber).Name;
                    else
                        DutyTaxAccountNumber = value.DutyTaxPaymentType.AccountNumber;
                }

                // Mirrors LoadIORCode, but it also recalls the AES citation number. Any filing
                // type other than AESCitation is treated as an FTR exemption.
                if (value.EEI.EEIFilingType == SEDEEIFilingType.AESCitation)
                {
                    AESCitationUsed = true;
                    FTRExemptionUsed = false;
                    AESCitation = value.EEI.AESCitationNumber;
                }
                else
                {
                    FTRExemptionUsed = true;
                    AESCitationUsed = false;
                    FTRExemptionType = value.EEI.FTRExemptionType;
                }

                // Written to the backing field with a manual notification, so the IORCode setter's
                // prefill does not overwrite the values just loaded.
                _IORCode = value.IORFacilityCode;
                OnPropertyChanged("IORCode");

                InvoiceNumber = value.InvoiceNumber;
                ShippingAccountNumber = value.ShippingAccountNumber;
                // Set before AccountNumber so the account field's visibility matches the loaded
                // payer.
                PaymentType = value.PaymentType.PaymentType;

                // A null stored account number becomes "". Any other value ends up in
                // AccountNumber unchanged.
                if (value.PaymentType.AccountNumber == null)
                    AccountNumber = "";
                else if (ThirdPartyAccountList.Count(k => k.Name == value.PaymentType.AccountNumber) > 0)
                    AccountNumber = ThirdPartyAccountList.First(k => k.Name == value.PaymentType.AccountNumber).Name;
                else
                    AccountNumber = value.PaymentType.AccountNumber;

                PortRouting = value.PortRoutingUsed;
                PurposeOfShipment = value.PurposeOfShipment;
                ServiceType = value.ServiceType;
                ShipDate = value.ShipDate;
                TermsOfSaleType = value.TermOfSale;
                WeightType = value.WeightType;
                PackageType = value.PackageType;
            }
        }
    }
}
