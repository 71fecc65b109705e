namespace PriraVik.Desktop.Client.WebServicesTracking {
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
        retrieveSignatureProofOfDeliveryLetterResponse TrackPortType.retrieveSignatureProofOfDeliveryLetter(retrieveSignatureProofOfDeliveryLetterRequest request) {
            return base.Channel.retrieveSignatureProofOfDeliveryLetter(request);
        }
        
        public SignatureProofOfDeliveryLetterReply retrieveSignatureProofOfDeliveryLetter(SignatureProofOfDeliveryLetterRequest SignatureProofOfDeliveryLetterRequest) {
            retrieveSignatureProofOfDeliveryLetterRequest inValue = new retrieveSignatureProofOfDeliveryLetterRequest();
            inValue.SignatureProofOfDeliveryLetterRequest = SignatureProofOfDeliveryLetterRequest;
            retrieveSignatureProofOfDeliveryLetterResponse retVal = ((TrackPortType)(this)).retrieveSignatureProofOfDeliveryLetter(inValue);
            return retVal.SignatureProofOfDeliveryLetterReply;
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
        sendSignatureProofOfDeliveryFaxResponse TrackPortType.sendSignatureProofOfDeliveryFax(sendSignatureProofOfDeliveryFaxRequest request) {
            return base.Channel.sendSignatureProofOfDeliveryFax(request);
        }
        
        public SignatureProofOfDeliveryFaxReply sendSignatureProofOfDeliveryFax(SignatureProofOfDeliveryFaxRequest SignatureProofOfDeliveryFaxRequest) {
            sendSignatureProofOfDeliveryFaxRequest inValue = new sendSignatureProofOfDeliveryFaxRequest();
            inValue.SignatureProofOfDeliveryFaxRequest = SignatureProofOfDeliveryFaxRequest;
            sendSignatureProofOfDeliveryFaxResponse retVal = ((TrackPortType)(this)).sendSignatureProofOfDeliveryFax(inValue);
            return retVal.SignatureProofOfDeliveryFaxReply;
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
