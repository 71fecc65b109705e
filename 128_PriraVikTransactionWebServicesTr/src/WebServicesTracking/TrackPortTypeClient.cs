namespace PriraVik.Transaction.WebServices.Tracking.WebServicesTracking {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class TrackPortTypeClient : System.ServiceModel.ClientBase<TrackPortType>, TrackPortType {
        
        public TrackPortTypeClient() {
        }
        
        public TrackPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TrackPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TrackPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TrackPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        trackResponse TrackPortType.track(trackRequest1 request) {
            return base.Channel.track(request);
        }
        
        public TrackReply track(TrackRequest TrackRequest) {
            trackRequest1 inValue = new trackRequest1();
            inValue.TrackRequest = TrackRequest;
            trackResponse retVal = ((TrackPortType)(this)).track(inValue);
            return retVal.TrackReply;
        }
        
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getTrackingDocumentsResponse TrackPortType.getTrackingDocuments(getTrackingDocumentsRequest1 request) {
            return base.Channel.getTrackingDocuments(request);
        }
        
        public GetTrackingDocumentsReply getTrackingDocuments(GetTrackingDocumentsRequest GetTrackingDocumentsRequest) {
            getTrackingDocumentsRequest1 inValue = new getTrackingDocumentsRequest1();
            inValue.GetTrackingDocumentsRequest = GetTrackingDocumentsRequest;
            getTrackingDocumentsResponse retVal = ((TrackPortType)(this)).getTrackingDocuments(inValue);
            return retVal.GetTrackingDocumentsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sendNotificationsResponse TrackPortType.sendNotifications(sendNotificationsRequest1 request) {
            return base.Channel.sendNotifications(request);
        }
        
        public SendNotificationsReply sendNotifications(SendNotificationsRequest SendNotificationsRequest) {
            sendNotificationsRequest1 inValue = new sendNotificationsRequest1();
            inValue.SendNotificationsRequest = SendNotificationsRequest;
            sendNotificationsResponse retVal = ((TrackPortType)(this)).sendNotifications(inValue);
            return retVal.SendNotificationsReply;
        }
    }
}
