using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;

namespace PriraVik.Transaction.WebServices.Tracking.WebServicesTracking {
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/track/v18")]
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    public enum TrackingDocumentGroupingType {

        /// <remarks/>
        CONSOLIDATED_BY_DOCUMENT_TYPE,

        /// <remarks/>
        INDIVIDUAL,
    }
}
