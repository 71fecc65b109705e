using System;

namespace PriraVik.Desktop.Client.WebServicesIPAS {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum AdminRoleType {
        COMPANY_ADMIN,
        
        DEPARTMENT_ADMIN,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum ApplyToShipmentType {
        RETURNS,
        
        SHIPMENT,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum AssociatedAccountNumberType {
        
        PRIRAVIK_EXPRESS,
        
        PRIRAVIK_FREIGHT,
        
        PRIRAVIK_GROUND,
        
        PRIRAVIK_OFFICE,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum CreditCardAuthorizationType {
        
        AUTHORIZE_NON_ACCOUNT,
        
        AUTHORIZE_WITH_ACCOUNT,
        
        VERIFY_WITH_ACCOUNT,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum CreditCardType {
        
        AMEX,
        
        DINERS,
        
        DISCOVER,
        
        MASTERCARD,
        
        VISA,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum CustomerReferenceType {
        
        CUSTOMER_REFERENCE,
        
        DEPARTMENT_NUMBER,
        
        INTRACOUNTRY_REGULATORY_REFERENCE,
        
        INVOICE_NUMBER,
        
        PACKING_SLIP_NUMBER,
        
        P_O_NUMBER,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum DropoffType {
        
        BUSINESS_SERVICE_CENTER,
        
        DROP_BOX,
        
        REGULAR_PICKUP,
        
        REQUEST_COURIER,
        
        STATION,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum ExpressRegionCode {
        
        APAC,
        
        CA,
        
        EMEA,
        
        LAC,
        
        US,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum NotificationSeverityType {
        ERROR,
        
        FAILURE,
        
        NOTE,
        
        SUCCESS,
        
        WARNING,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum PackagingType {
        
        PRIRAVIK_10KG_BOX,
        
        PRIRAVIK_25KG_BOX,
        
        PRIRAVIK_BOX,
        
        PRIRAVIK_ENVELOPE,
        
        PRIRAVIK_PAK,
        
        PRIRAVIK_TUBE,
        
        YOUR_PACKAGING,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum PaymentType {
        ACCOUNT,
        
        CASH,
        
        COLLECT,
        
        CREDIT_CARD,
        
        RECIPIENT,
        
        SENDER,
        
        THIRD_PARTY,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum ServiceType {
        
        EUROPE_FIRST_INTERNATIONAL_PRIORITY,
        
        PRIRAVIK_1_DAY_FREIGHT,
        
        PRIRAVIK_2_DAY,
        
        PRIRAVIK_2_DAY_AM,
        
        PRIRAVIK_2_DAY_FREIGHT,
        
        PRIRAVIK_3_DAY_FREIGHT,
        
        PRIRAVIK_EXPRESS_SAVER,
        
        PRIRAVIK_FIRST_FREIGHT,
        
        PRIRAVIK_FREIGHT_ECONOMY,
        
        PRIRAVIK_FREIGHT_PRIORITY,
        
        PRIRAVIK_GROUND,
        
        FIRST_OVERNIGHT,
        
        GROUND_HOME_DELIVERY,
        
        INTERNATIONAL_DISTRIBUTION_FREIGHT,
        
        INTERNATIONAL_ECONOMY,
        
        INTERNATIONAL_ECONOMY_DISTRIBUTION,
        
        INTERNATIONAL_ECONOMY_FREIGHT,
        
        INTERNATIONAL_FIRST,
        
        INTERNATIONAL_PRIORITY,
        
        INTERNATIONAL_PRIORITY_DISTRIBUTION,
        
        INTERNATIONAL_PRIORITY_FREIGHT,
        
        PRIORITY_OVERNIGHT,
        
        SMART_POST,
        
        STANDARD_OVERNIGHT,
        
        TRANSBORDER_DISTRIBUTION_CONSOLIDATION,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum SitewideDisplayPreferenceType {
        
        DISPLAY_CONTACT_ID,
        
        DISPLAY_LIST_RATES,
        
        DISPLAY_ONLY_BROKER_ADMIN,
        
        DISPLAY_RECIPIENT_ID,
        
        DISPLAY_SHIP_CONFIRMATION,
        
        ENABLE_SHIPPER_EXPORT_DECLARATION,
        
        REQUIRE_BROKER_SELECT,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum SitewidePrivilegeType {
        ADD_SENDER,
        
        ALCOHOL,
        
        ALLOW_ADDRESS_SERVICE,
        
        ALLOW_CARRIER_LEAVE_IF_NO_RESPONSE,
        
        ALLOW_CHANGE_SERVICE,
        
        ALLOW_FORWARDING_SERVICE,
        
        ALLOW_RETURN_SERVICE,
        
        ALLOW_SCHEDULED_PICKUP,
        
        APPLY_TO_RETURN_SHIPMENTS_SERVICE,
        
        APPLY_TO_RETURN_SHIPMENT_SPECIAL_SERVICES,
        
        CANCEL_REGULAR_SCHEDULED_PICKUP,
        
        CENTRAL_ADDRESS_BOOK,
        
        CHANGE_DEFAULT_REFERENCE,
        
        CHANGE_SHIPINFO,
        
        COD,
        
        CONFIRM_USERS_OPEN,
        
        CREATE_OPEN,
        
        CREATE_UPDATE_OPEN,
        
        DANGEROUS_GOODS,
        
        DISPLAY_BROKERS_BY_ADMIN_DEFINED,
        
        DISPLAY_OPEN_SHIPMENTS,
        
        DRY_ICE,
        
        ELECTRONIC_TRADE_DOCUMENTS,
        
        HAZARDOUS_MATERIALS,
        
        HIDE_RATE_QUOTE,
        
        INSIDE_SERVICE,
        
        PERSONAL_ADDRESS_BOOK,
        
        PREVENT_CUSTOMS_VALUE_FROM_PRINTING_ON_THE_LABEL,
        
        PROCESS_OTHERS_OPEN_SHIPMENTS,
        
        RATES_TRANSIT_TIME_ALWAYS_DISPLAY_ALL_SERVICES,
        
        RATES_TRANSIT_TIME_ALWAYS_SHOW_SECTION_EXPANDED,
        
        RATES_TRANSIT_TIME_DISPLAY_SECTION,
        
        REQUIRE_BROKER_SELECT,
        
        REQUIRE_RMA,
        
        RETURN_SHIPMENT,
        
        SATURDAY_SERVICE,
        
        SATURDAY_SERVICE_FREIGHT,
        
        SHARED_ADDRESS_BOOK,
        
        THERMAL,
        
        VAR_HANDLING,
        
        VIEW_LIST_RATE,
        
        VIEW_REGULAR_SCHEDULED_PICKUP,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/ipas/v3")]
    public enum SitewideUserStatusType {
        ACTIVE,
        
        PENDING,
    }
}
