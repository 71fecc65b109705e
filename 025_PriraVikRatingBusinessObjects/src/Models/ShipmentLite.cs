using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Commodity = PriraVik.BusinessObjects.Shipping.Commodity;
using CurrencyOptions = PriraVik.BusinessObjects.Shipping.CurrencyOptions;

namespace PriraVik.Rating.BusinessObjects.Models
{
    /// <summary>
    /// The rating screen's shipment: what the user enters to rate, turned into a Shipment for the
    /// rate engines by ShipmentLiteToShipmentConverter.
    /// </summary>
    public class ShipmentLite : BaseModel
    {
        private ServiceType _ServiceType;

        public ShipmentLite()
        {
            Sender = new SenderLite();
            Recipient = new RecipientLite();
            Packages = new ObservableCollection<PackageLite>();
            ShipmentSpecialServices = new ShipmentLevelSpecialServicesLite();
            SmartPost = new SmartPostLite();
            LTLFreight = new LTLLite();
            HandlingCharge = new HandlingCharge();
            CommodityList = new List<Commodity>();
            ShipDate = DateTime.Today;
            UniqueBatchID = "";
        }

        [Description("Sender")]
        public SenderLite Sender { get; set; }

        [Description("Recipient")]
        public RecipientLite Recipient { get; set; }

        [Description("Packages")]
        public ObservableCollection<PackageLite> Packages { get; set; }

        [Description("Shipment Special Services")]
        public ShipmentLevelSpecialServicesLite ShipmentSpecialServices { get; set; }

        [Description("SmartPost")]
        public SmartPostLite SmartPost { get; set; }

        [Description("LTL Freight")]
        public LTLLite LTLFreight { get; set; }

        [Description("Handling Charge")]
        public HandlingCharge HandlingCharge { get; set; }

        [Description("Service Type")]
        public ServiceType ServiceType
        {
            get { return _ServiceType; }
            set { _ServiceType = value; OnPropertyChanged(nameof(ServiceType)); }
        }

        [Description("Package Type")]
        public PackageTypes PackageType { get; set; }

        [Description("Admissibility Package Type")]
        public AdmissibilityPackageType AdmissibilityPackageType { get; set; }

        [Description("Drop Off Type")]
        public DropOffTypes DropOffType { get; set; }

        [Description("Payment Type")]
        public PaymentTypes PaymentType { get; set; }

        [Description("Ship Date")]
        public DateTime ShipDate { get; set; }

        [Description("Weight Type")]
        public WeightType WeightType { get; set; }

        [Description("Weight")]
        public double Weight { get; set; }

        [Description("Total Packages")]
        public int TotalPackages { get; set; }

        [Description("Total Weight")]
        public double TotalWeight { get; set; }

        [Description("Total Declared Value Amount")]
        public decimal TotalDeclaredValueAmount { get; set; }

        [Description("Declared Value Currency")]
        public CurrencyOptions DeclaredValueCurrency { get; set; }

        [Description("Customs Value")]
        public decimal CustomsValue { get; set; }

        [Description("Customs Value Currency")]
        public CurrencyOptions CustomsValueCurrency { get; set; }

        [Description("Document Or Commodity")]
        public InternationalCommodityType CommodityType { get; set; }

        [Description("Commodities")]
        public List<Commodity> CommodityList { get; set; }

        [Description("One Rate")]
        public bool IsOneRateEnabled { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? GroupID { get; set; }

        [Description("NOTIMPORTABLE")]
        public string UniqueBatchID { get; set; }
    }

    /// <summary>
    /// Shipment-level special services of the rating screen.
    /// </summary>
    public class ShipmentLevelSpecialServicesLite : BaseModel
    {
        public ShipmentLevelSpecialServicesLite()
        {
            HoldAtLocation = new HoldAtPriraVikLocation();
        }

        public bool Alcohol { get; set; }
        public bool COD { get; set; }
        public decimal CODAmount { get; set; }
        public HomeDeliveryType HomeDeliveryOptions { get; set; }
        public ReturnType Returns { get; set; }
        public bool SaturdayDelivery { get; set; }
        public bool BrokerSelect { get; set; }
        public PriraVik.Rating.BusinessObjects.Enums.BrokerType BrokerClearanceBrokerageType { get; set; }
        public bool InsideDelivery { get; set; }
        public bool InsidePickup { get; set; }
        public HoldAtPriraVikLocation HoldAtLocation { get; set; }
        public SignatureTypes SignatureOptions { get; set; }
        public bool PriorityAlert { get; set; }
        public PriraVik.Rating.BusinessObjects.Enums.PriorityAlertType PAType { get; set; }
    }

    /// <summary>
    /// SmartPost details of the rating screen: the hub ("ID - name" as shown) and endorsement.
    /// </summary>
    public class SmartPostLite : BaseModel
    {
        public SmartPostLite()
        {
            HubID = "";
        }

        public string HubID { get; set; }
        public SmartPostEndorsementTypes EndorsementType { get; set; }

        public T CloneObject<T>() where T : SmartPostLite, new()
        {
            return new T { HubID = HubID, EndorsementType = EndorsementType };
        }

        public SmartPostLite CloneObject()
        {
            return CloneObject<SmartPostLite>();
        }
    }

    /// <summary>
    /// Transit-time options of a rate batch: which freight services the time-in-transit covers.
    /// </summary>
    public class TimeInTransitLite : BaseModel
    {
        public bool IncludeExpressFreight { get; set; }
        public bool IncludeLTLFreight { get; set; }
    }

    /// <summary>Which service columns a rate batch shows.</summary>
    public class BatchDisplayedServiceTypes : BaseModel
    {
        public bool DomesticExpressVisible { get; set; }
        public bool DomesticExpressFreightVisible { get; set; }
        public bool InternationalExpressVisible { get; set; }
        public bool InternationalExpressFreightVisible { get; set; }
        public bool GroundVisible { get; set; }
        public bool HomeDeliveryVisible { get; set; }
        public bool SmartPostVisible { get; set; }
        public bool LTLFreightVisible { get; set; }
    }

    /// <summary>Which charge columns a rate batch shows.</summary>
    public class BatchDisplayedChargeTypes : BaseModel
    {
        public bool ListChargeVisible { get; set; }
        public bool NetChargeVisible { get; set; }
        public bool TransitTimeVisible { get; set; }
        public bool BilledWeightVisible { get; set; }
        public bool DimIndicatorVisible { get; set; }
        public bool MultiWeightChargeVisible { get; set; }
        public bool OneRateChargeVisible { get; set; }
        public bool RateZoneVisible { get; set; }
    }

    /// <summary>
    /// One row of a rate batch: the shipment to rate and the batch's display options.
    /// </summary>
    public class BatchInputLite : BaseModel
    {
        public BatchInputLite()
        {
            Shipment = new ShipmentLite();
            BatchDisplayedServiceTypes = new BatchDisplayedServiceTypes();
            BatchDisplayedCharges = new BatchDisplayedChargeTypes();
            TimeInTransit = new TimeInTransitLite();
            IntegrationExtendedInformation = new ExtendedInformation();
        }

        [Description("Shipment")]
        public ShipmentLite Shipment { get; set; }

        public PriraVik.Rating.BusinessObjects.Enums.BatchUniqueIDType BatchUniqueIDType { get; set; }

        [Description("Displayed Service Types")]
        public BatchDisplayedServiceTypes BatchDisplayedServiceTypes { get; set; }

        [Description("Displayed Charges")]
        public BatchDisplayedChargeTypes BatchDisplayedCharges { get; set; }

        [Description("Time In Transit")]
        public TimeInTransitLite TimeInTransit { get; set; }

        [Description("Calculate Handling Charge")]
        public bool CalculateHandlingCharge { get; set; }

        [Description("NOTIMPORTABLE")]
        public ExtendedInformation IntegrationExtendedInformation { get; set; }
    }
}
