using System;
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace PriraVik.Transaction.WebServices.Tracking.WebServicesTracking {
    /// <summary>
    ///  Track shipments.
    ///  
    /// </summary>
    /// 
    [ServiceContractAttribute(Namespace = "http://priravik.com/ws/track/v18", ConfigurationName = "WebServicesTracking.TrackPortType")]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface TrackPortType {

        /// <summary>
        /// Track shipments.
        ///  
        /// 
        /// </summary>
        [OperationContractAttribute(Action = "http://priravik.com/ws/track/v18/track", ReplyAction = "*")]
        // CODEGEN: Generating message contract since the wrapper name (trackRequest1) of message track does not match the default value (track)
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        trackResponse track(PriraVik.Transaction.WebServices.Tracking.WebServicesTracking.trackRequest1 request);

        /// <summary>
        ///  Get tracking documents associated with a tracking number.
        /// </summary>
        [OperationContractAttribute(Action = "http://priravik.com/ws/track/v18/getTrackingDocuments", ReplyAction = "*")]
        // CODEGEN: Generating message contract since the wrapper name (getTrackingDocumentsRequest1) of message getTrackingDocumentsRequest does not match the default value (getTrackingDocuments)
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        getTrackingDocumentsResponse getTrackingDocuments(PriraVik.Transaction.WebServices.Tracking.WebServicesTracking.getTrackingDocumentsRequest1 request);

        /// <summary>
        ///  Sends pickup, delivery exception, and tender notifications related to shipments.
        /// </summary>
        [OperationContractAttribute(Action = "http://priravik.com/ws/track/v18/sendNotifications", ReplyAction = "*")]
        // CODEGEN: Generating message contract since the wrapper name (sendNotificationsRequest1) of message sendNotificationsRequest does not match the default value (sendNotifications)
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        sendNotificationsResponse sendNotifications(PriraVik.Transaction.WebServices.Tracking.WebServicesTracking.sendNotificationsRequest1 request);
    }
}
