using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace PriraVik.Transaction.WebServices.Tracking.WebServicesTracking {
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/track/v18")]
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public enum TrackPaymentType {

        /// <remarks/>
        CASH_OR_CHECK_AT_DESTINATION,

        /// <remarks/>
        CASH_OR_CHECK_AT_ORIGIN,

        /// <remarks/>
        CREDIT_CARD_AT_DESTINATION,

        /// <remarks/>
        CREDIT_CARD_AT_ORIGIN,

        /// <remarks/>
        OTHER,

        /// <remarks/>
        RECIPIENT_ACCOUNT,

        /// <remarks/>
        SHIPPER_ACCOUNT,

        /// <remarks/>
        THIRD_PARTY_ACCOUNT,
    }
}
