using System;
using System.Threading.Tasks;
using System.ServiceModel;

namespace PriraVik.BusinessObjects.Pickup
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class getPickupAvailabilityRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public System.Xml.XmlElement[] VendorProduct;
        public string ClosingTime;
        public string CarrierCode;
        public string AccountNumber;
        public bool Residential;
        public string Source;
        public AccessorialType[] Accessorials;
        public string PickupDateSpecified;
        public bool NumberOfBusinessDays;
        public float ShipmentWeight;
        public System.Xml.XmlElement Packaging;
        public System.Xml.XmlElement Service;
        public Address OriginDetail;
        public Address OriginAddress;
        public Address DestinationAddress;
        public string FreightPickupDetailOptions;
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] FreightAccountNumber;
        public string PaymentType;
        public ClientProductIdDetail OriginPackageDetail;
        public string PickupRequestType;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("getPickupAvailabilityRequest", Namespace = "http://priravik.com/ws/pickup/v11", IsNullable = false)]
    public partial class getPickupAvailabilityRequest1
    {

        public WebAuthenticationDetail WebAuthenticationDetail;

        public ClientDetail ClientDetail;

        public TransactionDetail TransactionDetail;

        public VersionId Version;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] VendorProduct;

        public string ClosingTime;

        public string CarrierCode;

        public string AccountNumber;

        public bool Residential;

        public string Source;

        [System.Xml.Serialization.XmlElementAttribute("Accessorials")]
        public AccessorialType[] Accessorials;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public string PickupDateSpecified;

        public bool NumberOfBusinessDays;

        public float ShipmentWeight;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Packaging;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Service;

        public Address OriginDetail;

        public Address OriginAddress;

        public Address DestinationAddress;

        public string FreightPickupDetailOptions;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] FreightAccountNumber;

        public string PaymentType;

        public ClientProductIdDetail OriginPackageDetail;

        public string PickupRequestType;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class getPickupAvailabilityResponse
    {

        public NotificationSeverityType HighestSeverity;

        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications;

        public TransactionDetail TransactionDetail;

        public VersionId Version;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] VendorProduct;

        public System.Nullable<System.DateTime> CutOffDateTime;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public string ClosestSchedulableDate;

        public System.Nullable<System.DateTime> DefaultReadyTime;

        public System.Nullable<System.DateTime> DefaultCloseTime;

        public uint CarrierCodes;

        public int ServiceCode;

        [System.Xml.Serialization.XmlArrayItemAttribute("PackageType", IsNullable = false)]
        public string[] PackageTypes;

        public string SameDayCityPickupDateRangeBegins;

        public string SameDayCityPickupDateRangeEnds;

        public string NextDayFreightPickupDateRangeBegins;
        
        public string NexyDayFreightPickupDateRangeEnds;

        public string FutureDayFreightPickupDateRangeBegins;

        public string FutureDayFreightPickupDateRangeEnds;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("getPickupAvailabilityReply", Namespace = "http://priravik.com/ws/pickup/v11", IsNullable = false)]
    public partial class getPickupAvailabilityResponse1
    {

        public NotificationSeverityType HighestSeverity;

        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications;

        public TransactionDetail TransactionDetail;

        public VersionId Version;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] VendorProduct;

        public System.Nullable<System.DateTime> CutOffDateTime;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public string ClosestSchedulableDate;

        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public System.Nullable<System.DateTime> DefaultReadyTime;

        [System.Xml.Serialization.XmlElement(IsNullable = true)]
        public System.Nullable<System.DateTime> DefaultCloseTime;

        public uint CarrierCodes;

        public int ServiceCode;

        [System.Xml.Serialization.XmlArrayItemAttribute("PackageType", IsNullable = false)]
        public string[] PackageTypes;

        public string SameDayCityPickupDateRangeBegins;

        public string SameDayCityPickupDateRangeEnds;

        public string NextDayFreightPickupDateRangeBegins;

        public string NexyDayFreightPickupDateRangeEnds;

        public string FutureDayFreightPickupDateRangeBegins;

        public string FutureDayFreightPickupDateRangeEnds;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class createPickupRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public bool ActionSpecified;
        public string PickupBuildingLocationType;
        public string BuildingPartCode;
        public string BuildingPartDescription;
        public string CarrierCode;
        public PickupCommodityDetail OriginPackageDetail;
        public float TotalWeight;
        public AssociatedAccountNumber AssociatedAccountNumber;
        public string Source;
        public bool WillBePickedUp;
        public bool WillBePickedUpSpecified;
        public string PaymentType;
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public string PickupDateSpecified;
        public float ShipmentWeight;
        public Address OriginDetail;
        public Address OriginAddress;
        public Address DestinationAddress;
        public System.Xml.XmlElement[] FreightPickupDetail;
        public bool TrackingNumberUniquenessConfirm;
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public string PickupServiceCategory;
        public string PickupRequestSourceType;
        public string PickupRequestType;
        public System.Xml.XmlElement[] DispatchInstructions;
        public System.Nullable<DispatchAccountNumberType> DispatchAccountNumberType;
        public string Packaging;
        public Service Service;
        public bool CourierRemarksSpecified;
        public NotificationDetail NotificationDetail;
        public VariableHandlingChargeDetail SoldTo;
        public bool Residential;
        public bool ResidentialSpecified;
        public bool OriginSortGroupID;
        public bool PackageCount;
        public bool DeliveryInstructions;
        public bool AlertRemarks;
        public VariableHandlingChargeDetail CarrierSpecificFields;
        public bool AccessorialDetail;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("createPickupRequest", Namespace = "http://priravik.com/ws/pickup/v11", IsNullable = false)]
    public partial class createPickupRequest1
    {

        public WebAuthenticationDetail WebAuthenticationDetail;

        public ClientDetail ClientDetail;

        public TransactionDetail TransactionDetail;

        public VersionId Version;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ConfirmationNumber;

        public bool ActionSpecified;

        public string PickupBuildingLocationType;

        public string BuildingPartCode;

        public string BuildingPartDescription;

        public string CarrierCode;

        public PickupCommodityDetail OriginPackageDetail;

        public float TotalWeight;

        public AssociatedAccountNumber AssociatedAccountNumber;

        public string Source;

        public bool WillBePickedUp;
        public bool WillBePickedUpSpecified;
        public string PaymentType;

        public string PickupDateSpecified;

        public string PickupRequestedClosingDateTimeSpecified;

        public float ShipmentWeight;

        public Address OriginDetail;

        public Address OriginAddress;

        public Address DestinationAddress;

        public System.Xml.XmlElement[] FreightPickupDetail;

        public bool TrackingNumberUniquenessConfirm;

        public string PickupServiceCategory;

        public string PickupRequestSourceType;

        public string PickupRequestType;

        [System.Xml.Serialization.XmlElementAttribute("DispatchInstructions")]
        public System.Xml.XmlElement[] DispatchInstructions;

        public System.Nullable<DispatchAccountNumberType> DispatchAccountNumberType;

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Packaging;

        public Service Service;

        public bool CourierRemarksSpecified;

        public NotificationDetail NotificationDetail;

        public VariableHandlingChargeDetail SoldTo;

        public bool Residential;

        public bool ResidentialSpecified;

        public bool OriginSortGroupID;

        public bool PackageCount;

        public bool DeliveryInstructions;

        public bool AlertRemarks;

        public VariableHandlingChargeDetail CarrierSpecificFields;

        public bool AccessorialDetail;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class createPickupResponse
    {

        public NotificationSeverityType HighestSeverity;

        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] VendorProduct;
        public string PickupConfirmationNumber;
        public string Location;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("createPickupReply", Namespace = "http://priravik.com/ws/pickup/v11", IsNullable = false)]
    public partial class createPickupResponse1
    {

        public NotificationSeverityType HighestSeverity;

        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] VendorProduct;
        public string PickupConfirmationNumber;
        public string Location;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class cancelPickupRequest
    {

        public WebAuthenticationDetail WebAuthenticationDetail;

        public ClientDetail ClientDetail;
        public TransactionDetail TransactionDetail;

        public VersionId Version;

        public string CarrierCode;

        public string PickupConfirmationNumber;

        public string ScheduledDate;

        public string Location;

        public string PickupType;

        public string RemovalReason;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("cancelPickupRequest", Namespace = "http://priravik.com/ws/pickup/v11", IsNullable = false)]
    public partial class cancelPickupRequest1
    {

        public WebAuthenticationDetail WebAuthenticationDetail;

        public ClientDetail ClientDetail;

        public TransactionDetail TransactionDetail;

        public VersionId Version;

        public string CarrierCode;

        public string PickupConfirmationNumber;

        public string ScheduledDate;

        public string Location;

        public string PickupType;

        public string RemovalReason;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public partial class cancelPickupResponse
    {

        public NotificationSeverityType HighestSeverity;

        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications;

        public TransactionDetail TransactionDetail;

        public VersionId Version;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("cancelPickupReply", Namespace = "http://priravik.com/ws/pickup/v11", IsNullable = false)]
    public partial class cancelPickupResponse1
    {

        public NotificationSeverityType HighestSeverity;

        [System.Xml.Serialization.XmlElementAttribute("Notifications")]
        public Notification[] Notifications;

        public TransactionDetail TransactionDetail;

        public VersionId Version;
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://priravik.com/ws/pickup/v11")]
    public interface PickupPortType
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/pickup/v11/getPickupAvailability", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        getPickupAvailabilityResponse getPickupAvailability(getPickupAvailabilityRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/pickup/v11/getPickupAvailability", ReplyAction = "*")]
        System.Threading.Tasks.Task<getPickupAvailabilityResponse> getPickupAvailabilityAsync(getPickupAvailabilityRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/pickup/v11/createPickup", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        createPickupResponse createPickup(createPickupRequest1 request);
        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/pickup/v11/createPickup", ReplyAction = "*")]
        System.Threading.Tasks.Task<createPickupResponse> createPickupAsync(createPickupRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/pickup/v11/cancelPickup", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        cancelPickupResponse cancelPickup(cancelPickupRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://priravik.com/ws/pickup/v11/cancelPickup", ReplyAction = "*")]
        System.Threading.Tasks.Task<cancelPickupResponse> cancelPickupAsync(cancelPickupRequest1 request);
    }
}
