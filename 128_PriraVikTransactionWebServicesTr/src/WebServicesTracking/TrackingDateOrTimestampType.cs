using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace PriraVik.Transaction.WebServices.Tracking.WebServicesTracking {
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/track/v18")]
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public enum TrackingDateOrTimestampType {
        
        /// <remarks/>
        ACTUAL_DELIVERY,
        
        /// <remarks/>
        ACTUAL_PICKUP,
        
        /// <remarks/>
        ACTUAL_TENDER,
        
        /// <remarks/>
        ANTICIPATED_TENDER,
        
        /// <remarks/>
        APPOINTMENT_DELIVERY,
        
        /// <remarks/>
        ESTIMATED_DELIVERY,
        
        /// <remarks/>
        ESTIMATED_PICKUP,
        
        /// <remarks/>
        ESTIMATED_RETURN_TO_STATION,
        
        /// <remarks/>
        SHIP,
    }
}
