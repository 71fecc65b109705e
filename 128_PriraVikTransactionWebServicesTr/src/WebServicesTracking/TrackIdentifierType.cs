using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace PriraVik.Transaction.WebServices.Tracking.WebServicesTracking {
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/track/v18")]
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public enum TrackIdentifierType {
        
        /// <remarks/>
        BILL_OF_LADING,
        
        /// <remarks/>
        COD_RETURN_TRACKING_NUMBER,
        
        /// <remarks/>
        CUSTOMER_AUTHORIZATION_NUMBER,
        
        /// <remarks/>
        CUSTOMER_REFERENCE,
        
        /// <remarks/>
        DEPARTMENT,
        
        /// <remarks/>
        DOCUMENT_AIRWAY_BILL,
        
        /// <remarks/>
        FREE_FORM_REFERENCE,
        
        /// <remarks/>
        GROUND_INTERNATIONAL,
        
        /// <remarks/>
        GROUND_SHIPMENT_ID,
        
        /// <remarks/>
        GROUP_LANNEVEL,
        
        /// <remarks/>
        INVOICE,
        
        /// <remarks/>
        JOB_GLOBAL_TRACKING_NUMBER,
        
        /// <remarks/>
        ORDER_GLOBAL_TRACKING_NUMBER,
        
        /// <remarks/>
        ORDER_TO_PAY_NUMBER,
        
        /// <remarks/>
        OUTBOUND_LINK_TO_RETURN,
        
        /// <remarks/>
        PARTNER_CARRIER_NUMBER,
        
        /// <remarks/>
        PART_NUMBER,
        
        /// <remarks/>
        PURCHASE_ORDER,
        
        /// <remarks/>
        REROUTE_TRACKING_NUMBER,
        
        /// <remarks/>
        RETURNED_TO_SHIPPER_TRACKING_NUMBER,
        
        /// <remarks/>
        RETURN_MATERIALS_AUTHORIZATION,
        
        /// <remarks/>
        SHIPPER_REFERENCE,
        
        /// <remarks/>
        STANDARD_LANNEVEL,
        
        /// <remarks/>
        TRACKING_NUMBER_OR_DOORTAG,
        
        /// <remarks/>
        TRANSPORTATION_CONTROL_NUMBER,
    }
}
