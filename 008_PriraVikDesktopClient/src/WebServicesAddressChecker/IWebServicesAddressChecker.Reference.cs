using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Client.WebServicesAddressChecker {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/addressvalidation/v2")]
    public enum AddressValidationAccuracyType {
        EXACT,
        
        TIGHT,
        
        MEDIUM,
        
        LOOSE,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/addressvalidation/v2")]
    public enum AddressValidationChangeType {
        APARTMENT_NUMBER_NOT_FOUND,
        
        APARTMENT_NUMBER_REQUIRED,
        
        NORMALIZED,
        
        REMOVED_DATA,
        
        BOX_NUMBER_REQUIRED,
        
        NO_CHANGES,
        
        MODIFIED_TO_ACHIEVE_MATCH,
        
        STREET_RANGE_MATCH,
        
        BOX_NUMBER_MATCH,
        
        RR_OR_HC_MATCH,
        
        CITY_MATCH,
        
        POSTAL_CODE_MATCH,
        
        RR_OR_HC_BOX_NUMBER_NEEDED,
        
        FORMATTED_FOR_COUNTRY,
        
        APO_OR_FPO_MATCH,
        
        GENERAL_DELIVERY_MATCH,
        
        FIELD_TRUNCATED,
        
        UNABLE_TO_APPEND_NON_ADDRESS_DATA,
        
        INSUFFICIENT_DATA,
        
        HOUSE_OR_BOX_NUMBER_NOT_FOUND,
        
        POSTAL_CODE_NOT_FOUND,
        
        INVALID_COUNTRY,
        
        SERVICE_UNAVAILABLE_FOR_ADDRESS,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/addressvalidation/v2")]
    public enum DeliveryPointValidationType {
        CONFIRMED,
        
        UNCONFIRMED,
        
        UNAVAILABLE,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/addressvalidation/v2")]
    public enum NotificationSeverityType {
        
        ERROR,
        
        FAILURE,
        
        NOTE,
        
        SUCCESS,
        
        WARNING,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/addressvalidation/v2")]
    public enum ResidentialStatusType {
        
        UNDETERMINED,
        
        BUSINESS,
        
        RESIDENTIAL,
        
        INSUFFICIENT_DATA,
        
        UNAVAILABLE,
        
        NOT_APPLICABLE_TO_COUNTRY,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://priravik.com/ws/addressvalidation/v2", ConfigurationName="WebServicesAddressChecker.AddressValidationPortType")]
    public interface AddressValidationPortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="addressValidation", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        addressValidationResponse addressValidation(addressValidationRequest1 request);
    }
}
