namespace PriraVik.Shipping.WebServices.Labels.WebClose {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ClosePortTypeClient : System.ServiceModel.ClientBase<PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType>, PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType {
        
        public ClosePortTypeClient() {
        }
        
        public ClosePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ClosePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClosePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ClosePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Shipping.WebServices.Labels.WebClose.closeWithDocumentsResponse PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.closeWithDocuments(PriraVik.Shipping.WebServices.Labels.WebClose.closeWithDocumentsRequest1 request) {
            return base.Channel.closeWithDocuments(request);
        }
        
        public PriraVik.Shipping.WebServices.Labels.WebClose.CloseWithDocumentsReply closeWithDocuments(PriraVik.Shipping.WebServices.Labels.WebClose.CloseWithDocumentsRequest CloseWithDocumentsRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.closeWithDocumentsRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.closeWithDocumentsRequest1();
            inValue.CloseWithDocumentsRequest = CloseWithDocumentsRequest;
            PriraVik.Shipping.WebServices.Labels.WebClose.closeWithDocumentsResponse retVal = ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).closeWithDocuments(inValue);
            return retVal.CloseWithDocumentsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.closeWithDocumentsResponse> PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.closeWithDocumentsAsync(PriraVik.Shipping.WebServices.Labels.WebClose.closeWithDocumentsRequest1 request) {
            return base.Channel.closeWithDocumentsAsync(request);
        }
        
        public System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.closeWithDocumentsResponse> closeWithDocumentsAsync(PriraVik.Shipping.WebServices.Labels.WebClose.CloseWithDocumentsRequest CloseWithDocumentsRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.closeWithDocumentsRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.closeWithDocumentsRequest1();
            inValue.CloseWithDocumentsRequest = CloseWithDocumentsRequest;
            return ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).closeWithDocumentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Shipping.WebServices.Labels.WebClose.smartPostCloseResponse PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.smartPostClose(PriraVik.Shipping.WebServices.Labels.WebClose.smartPostCloseRequest1 request) {
            return base.Channel.smartPostClose(request);
        }
        
        public PriraVik.Shipping.WebServices.Labels.WebClose.SmartPostCloseReply smartPostClose(PriraVik.Shipping.WebServices.Labels.WebClose.SmartPostCloseRequest SmartPostCloseRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.smartPostCloseRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.smartPostCloseRequest1();
            inValue.SmartPostCloseRequest = SmartPostCloseRequest;
            PriraVik.Shipping.WebServices.Labels.WebClose.smartPostCloseResponse retVal = ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).smartPostClose(inValue);
            return retVal.SmartPostCloseReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.smartPostCloseResponse> PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.smartPostCloseAsync(PriraVik.Shipping.WebServices.Labels.WebClose.smartPostCloseRequest1 request) {
            return base.Channel.smartPostCloseAsync(request);
        }
        
        public System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.smartPostCloseResponse> smartPostCloseAsync(PriraVik.Shipping.WebServices.Labels.WebClose.SmartPostCloseRequest SmartPostCloseRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.smartPostCloseRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.smartPostCloseRequest1();
            inValue.SmartPostCloseRequest = SmartPostCloseRequest;
            return ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).smartPostCloseAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseResponse PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.groundClose(PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseRequest1 request) {
            return base.Channel.groundClose(request);
        }
        
        public PriraVik.Shipping.WebServices.Labels.WebClose.GroundCloseReply groundClose(PriraVik.Shipping.WebServices.Labels.WebClose.GroundCloseRequest GroundCloseRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseRequest1();
            inValue.GroundCloseRequest = GroundCloseRequest;
            PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseResponse retVal = ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).groundClose(inValue);
            return retVal.GroundCloseReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseResponse> PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.groundCloseAsync(PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseRequest1 request) {
            return base.Channel.groundCloseAsync(request);
        }
        
        public System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseResponse> groundCloseAsync(PriraVik.Shipping.WebServices.Labels.WebClose.GroundCloseRequest GroundCloseRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseRequest1();
            inValue.GroundCloseRequest = GroundCloseRequest;
            return ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).groundCloseAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsResponse PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.groundCloseWithDocuments(PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsRequest1 request) {
            return base.Channel.groundCloseWithDocuments(request);
        }
        
        public PriraVik.Shipping.WebServices.Labels.WebClose.GroundCloseDocumentsReply groundCloseWithDocuments(PriraVik.Shipping.WebServices.Labels.WebClose.GroundCloseWithDocumentsRequest GroundCloseWithDocumentsRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsRequest1();
            inValue.GroundCloseWithDocumentsRequest = GroundCloseWithDocumentsRequest;
            PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsResponse retVal = ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).groundCloseWithDocuments(inValue);
            return retVal.GroundCloseDocumentsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsResponse> PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.groundCloseWithDocumentsAsync(PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsRequest1 request) {
            return base.Channel.groundCloseWithDocumentsAsync(request);
        }
        
        public System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsResponse> groundCloseWithDocumentsAsync(PriraVik.Shipping.WebServices.Labels.WebClose.GroundCloseWithDocumentsRequest GroundCloseWithDocumentsRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsRequest1();
            inValue.GroundCloseWithDocumentsRequest = GroundCloseWithDocumentsRequest;
            return ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).groundCloseWithDocumentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsResponse PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.reprintGroundCloseDocuments(PriraVik.Shipping.WebServices.Labels.WebClose.reprintGroundCloseDocumentsRequest1 request) {
            return base.Channel.reprintGroundCloseDocuments(request);
        }
        
        public PriraVik.Shipping.WebServices.Labels.WebClose.GroundCloseDocumentsReply reprintGroundCloseDocuments(PriraVik.Shipping.WebServices.Labels.WebClose.ReprintGroundCloseDocumentsRequest ReprintGroundCloseDocumentsRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.reprintGroundCloseDocumentsRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.reprintGroundCloseDocumentsRequest1();
            inValue.ReprintGroundCloseDocumentsRequest = ReprintGroundCloseDocumentsRequest;
            PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsResponse retVal = ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).reprintGroundCloseDocuments(inValue);
            return retVal.GroundCloseDocumentsReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsResponse> PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.reprintGroundCloseDocumentsAsync(PriraVik.Shipping.WebServices.Labels.WebClose.reprintGroundCloseDocumentsRequest1 request) {
            return base.Channel.reprintGroundCloseDocumentsAsync(request);
        }
        
        public System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseWithDocumentsResponse> reprintGroundCloseDocumentsAsync(PriraVik.Shipping.WebServices.Labels.WebClose.ReprintGroundCloseDocumentsRequest ReprintGroundCloseDocumentsRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.reprintGroundCloseDocumentsRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.reprintGroundCloseDocumentsRequest1();
            inValue.ReprintGroundCloseDocumentsRequest = ReprintGroundCloseDocumentsRequest;
            return ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).reprintGroundCloseDocumentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseReportsReprintResponse PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.groundCloseReportsReprint(PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseReportsReprintRequest1 request) {
            return base.Channel.groundCloseReportsReprint(request);
        }
        
        public PriraVik.Shipping.WebServices.Labels.WebClose.GroundCloseReportsReprintReply groundCloseReportsReprint(PriraVik.Shipping.WebServices.Labels.WebClose.GroundCloseReportsReprintRequest GroundCloseReportsReprintRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseReportsReprintRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseReportsReprintRequest1();
            inValue.GroundCloseReportsReprintRequest = GroundCloseReportsReprintRequest;
            PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseReportsReprintResponse retVal = ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).groundCloseReportsReprint(inValue);
            return retVal.GroundCloseReportsReprintReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseReportsReprintResponse> PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType.groundCloseReportsReprintAsync(PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseReportsReprintRequest1 request) {
            return base.Channel.groundCloseReportsReprintAsync(request);
        }
        
        public System.Threading.Tasks.Task<PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseReportsReprintResponse> groundCloseReportsReprintAsync(PriraVik.Shipping.WebServices.Labels.WebClose.GroundCloseReportsReprintRequest GroundCloseReportsReprintRequest) {
            PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseReportsReprintRequest1 inValue = new PriraVik.Shipping.WebServices.Labels.WebClose.groundCloseReportsReprintRequest1();
            inValue.GroundCloseReportsReprintRequest = GroundCloseReportsReprintRequest;
            return ((PriraVik.Shipping.WebServices.Labels.WebClose.ClosePortType)(this)).groundCloseReportsReprintAsync(inValue);
        }
    }
}
