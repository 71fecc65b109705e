namespace PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PackageMovementInformationPortTypeClient : System.ServiceModel.ClientBase<PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.PackageMovementInformationPortType>, PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.PackageMovementInformationPortType {
        
        public PackageMovementInformationPortTypeClient() {
        }
        
        public PackageMovementInformationPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public PackageMovementInformationPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PackageMovementInformationPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public PackageMovementInformationPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.postalCodeInquiryResponse PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.PackageMovementInformationPortType.postalCodeInquiry(PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.postalCodeInquiryRequest1 request) {
            return base.Channel.postalCodeInquiry(request);
        }
        
        public PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.PostalCodeInquiryReply postalCodeInquiry(PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.PostalCodeInquiryRequest PostalCodeInquiryRequest) {
            PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.postalCodeInquiryRequest1 inValue = new PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.postalCodeInquiryRequest1();
            inValue.PostalCodeInquiryRequest = PostalCodeInquiryRequest;
            PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.postalCodeInquiryResponse retVal = ((PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.PackageMovementInformationPortType)(this)).postalCodeInquiry(inValue);
            return retVal.PostalCodeInquiryReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.serviceAvailabilityResponse PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.PackageMovementInformationPortType.serviceAvailability(PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.serviceAvailabilityRequest1 request) {
            return base.Channel.serviceAvailability(request);
        }
        
        public PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.ServiceAvailabilityReply serviceAvailability(PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.ServiceAvailabilityRequest ServiceAvailabilityRequest) {
            PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.serviceAvailabilityRequest1 inValue = new PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.serviceAvailabilityRequest1();
            inValue.ServiceAvailabilityRequest = ServiceAvailabilityRequest;
            PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.serviceAvailabilityResponse retVal = ((PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.PackageMovementInformationPortType)(this)).serviceAvailability(inValue);
            return retVal.ServiceAvailabilityReply;
        }
    }
}
