namespace PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Xml.Schema;
    using System.ServiceModel;
    using System.CodeDom.Compiler;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RegistrationPortTypeClient : System.ServiceModel.ClientBase<RegistrationPortType>, RegistrationPortType {
        
        /// <remarks/>
        public RegistrationPortTypeClient() {
        }
        
        /// <remarks/>
        public RegistrationPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public RegistrationPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public RegistrationPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public RegistrationPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        registerWebUserResponse RegistrationPortType.registerWebUser(registerWebUserRequest1 request) {
            return base.Channel.registerWebUser(request);
        }
        
        public RegisterWebUserReply registerWebUser(RegisterWebUserRequest RegisterWebUserRequest) {
            registerWebUserRequest1 inValue = new registerWebUserRequest1();
            inValue.RegisterWebUserRequest = RegisterWebUserRequest;
            registerWebUserResponse retVal = ((RegistrationPortType)(this)).registerWebUser(inValue);
            return retVal.RegisterWebUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        versionCaptureResponse RegistrationPortType.versionCapture(versionCaptureRequest1 request) {
            return base.Channel.versionCapture(request);
        }
        
        public VersionCaptureReply versionCapture(VersionCaptureRequest VersionCaptureRequest) {
            versionCaptureRequest1 inValue = new versionCaptureRequest1();
            inValue.VersionCaptureRequest = VersionCaptureRequest;
            versionCaptureResponse retVal = ((RegistrationPortType)(this)).versionCapture(inValue);
            return retVal.VersionCaptureReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        subscriptionResponse RegistrationPortType.subscription(subscriptionRequest1 request) {
            return base.Channel.subscription(request);
        }
        
        public SubscriptionReply subscription(SubscriptionRequest SubscriptionRequest) {
            subscriptionRequest1 inValue = new subscriptionRequest1();
            inValue.SubscriptionRequest = SubscriptionRequest;
            subscriptionResponse retVal = ((RegistrationPortType)(this)).subscription(inValue);
            return retVal.SubscriptionReply;
        }
    }
}
