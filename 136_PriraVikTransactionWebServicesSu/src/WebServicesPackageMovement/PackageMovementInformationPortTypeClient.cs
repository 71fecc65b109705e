namespace PriraVik.Desktop.Client.WebServicesPackageMovement {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class PackageMovementInformationPortTypeClient : System.ServiceModel.ClientBase<PriraVik.Desktop.Client.WebServicesPackageMovement.PackageMovementInformationPortType>, PriraVik.Desktop.Client.WebServicesPackageMovement.PackageMovementInformationPortType {
        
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
        PriraVik.Desktop.Client.WebServicesPackageMovement.postalCodeInquiryResponse PriraVik.Desktop.Client.WebServicesPackageMovement.PackageMovementInformationPortType.postalCodeInquiry(PriraVik.Desktop.Client.WebServicesPackageMovement.postalCodeInquiryRequest1 request) {
            return base.Channel.postalCodeInquiry(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesPackageMovement.PostalCodeInquiryReply postalCodeInquiry(PriraVik.Desktop.Client.WebServicesPackageMovement.PostalCodeInquiryRequest PostalCodeInquiryRequest) {
            PriraVik.Desktop.Client.WebServicesPackageMovement.postalCodeInquiryRequest1 inValue = new PriraVik.Desktop.Client.WebServicesPackageMovement.postalCodeInquiryRequest1();
            inValue.PostalCodeInquiryRequest = PostalCodeInquiryRequest;
            PriraVik.Desktop.Client.WebServicesPackageMovement.postalCodeInquiryResponse retVal = ((PriraVik.Desktop.Client.WebServicesPackageMovement.PackageMovementInformationPortType)(this)).postalCodeInquiry(inValue);
            return retVal.PostalCodeInquiryReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesPackageMovement.serviceAvailabilityResponse PriraVik.Desktop.Client.WebServicesPackageMovement.PackageMovementInformationPortType.serviceAvailability(PriraVik.Desktop.Client.WebServicesPackageMovement.serviceAvailabilityRequest1 request) {
            return base.Channel.serviceAvailability(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesPackageMovement.ServiceAvailabilityReply serviceAvailability(PriraVik.Desktop.Client.WebServicesPackageMovement.ServiceAvailabilityRequest ServiceAvailabilityRequest) {
            PriraVik.Desktop.Client.WebServicesPackageMovement.serviceAvailabilityRequest1 inValue = new PriraVik.Desktop.Client.WebServicesPackageMovement.serviceAvailabilityRequest1();
            inValue.ServiceAvailabilityRequest = ServiceAvailabilityRequest;
            PriraVik.Desktop.Client.WebServicesPackageMovement.serviceAvailabilityResponse retVal = ((PriraVik.Desktop.Client.WebServicesPackageMovement.PackageMovementInformationPortType)(this)).serviceAvailability(inValue);
            return retVal.ServiceAvailabilityReply;
        }
    }
}
