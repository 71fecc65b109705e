namespace PriraVik.Desktop.Client.WebServicesShipping
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ShipPortTypeClient : System.ServiceModel.ClientBase<ShipPortType>, ShipPortType
    {
        public ShipPortTypeClient()
        {
        }

        public ShipPortTypeClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public ShipPortTypeClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public ShipPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public ShipPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        createPendingShipmentResponse PriraVik.Desktop.Client.WebServicesShipping.ShipPortType.createPendingShipment(createPendingShipmentRequest1 request)
        {
            return base.Channel.createPendingShipment(request);
        }

        public CreatePendingShipmentReply createPendingShipment(CreatePendingShipmentRequest CreatePendingShipmentRequest)
        {
			WebServicesShipping.createPendingShipmentRequest1 inValue = new WebServicesShipping.createPendingShipmentRequest1();
			inValue.CreatePendingShipmentRequest = CreatePendingShipmentRequest;
			WebServicesShipping.createPendingShipmentResponse retVal = ((ShipPortType)(this)).createPendingShipment(inValue);
			return retVal.CreatePendingShipmentReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        processTagResponse PriraVik.Desktop.Client.WebServicesShipping.ShipPortType.processTag(processTagRequest1 request)
        {
            return base.Channel.processTag(request);
        }

        public ProcessTagReply processTag(ProcessTagRequest ProcessTagRequest)
        {
			WebServicesShipping.processTagRequest1 inValue = new WebServicesShipping.processTagRequest1();
			inValue.ProcessTagRequest = ProcessTagRequest;
			WebServicesShipping.processTagResponse retVal = ((ShipPortType)(this)).processTag(inValue);
			return retVal.ProcessTagReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        processShipmentResponse PriraVik.Desktop.Client.WebServicesShipping.ShipPortType.processShipment(processShipmentRequest1 request)
        {
            return base.Channel.processShipment(request);
        }

        public ProcessShipmentReply processShipment(ProcessShipmentRequest ProcessShipmentRequest)
        {
			WebServicesShipping.processShipmentRequest1 inValue = new WebServicesShipping.processShipmentRequest1();
			inValue.ProcessShipmentRequest = ProcessShipmentRequest;
			WebServicesShipping.processShipmentResponse retVal = ((ShipPortType)(this)).processShipment(inValue);
			return retVal.ProcessShipmentReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        cancelPendingShipmentResponse PriraVik.Desktop.Client.WebServicesShipping.ShipPortType.cancelPendingShipment(cancelPendingShipmentRequest1 request)
        {
            return base.Channel.cancelPendingShipment(request);
        }

        public CancelPendingShipmentReply cancelPendingShipment(CancelPendingShipmentRequest CancelPendingShipmentRequest)
        {
			WebServicesShipping.cancelPendingShipmentRequest1 inValue = new WebServicesShipping.cancelPendingShipmentRequest1();
			inValue.CancelPendingShipmentRequest = CancelPendingShipmentRequest;
			WebServicesShipping.cancelPendingShipmentResponse retVal = ((ShipPortType)(this)).cancelPendingShipment(inValue);
			return retVal.CancelPendingShipmentReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteTagResponse PriraVik.Desktop.Client.WebServicesShipping.ShipPortType.deleteTag(deleteTagRequest1 request)
        {
            return base.Channel.deleteTag(request);
        }

        public ShipmentReply deleteTag(DeleteTagRequest DeleteTagRequest)
        {
			WebServicesShipping.deleteTagRequest1 inValue = new WebServicesShipping.deleteTagRequest1();
			inValue.DeleteTagRequest = DeleteTagRequest;
			WebServicesShipping.deleteTagResponse retVal = ((ShipPortType)(this)).deleteTag(inValue);
			return retVal.ShipmentReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteTagResponse PriraVik.Desktop.Client.WebServicesShipping.ShipPortType.deleteShipment(deleteShipmentRequest1 request)
        {
            return base.Channel.deleteShipment(request);
        }

        public ShipmentReply deleteShipment(DeleteShipmentRequest DeleteShipmentRequest)
        {
			WebServicesShipping.deleteShipmentRequest1 inValue = new WebServicesShipping.deleteShipmentRequest1();
			inValue.DeleteShipmentRequest = DeleteShipmentRequest;
			WebServicesShipping.deleteTagResponse retVal = ((ShipPortType)(this)).deleteShipment(inValue);
			return retVal.ShipmentReply;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        deleteTagResponse PriraVik.Desktop.Client.WebServicesShipping.ShipPortType.validateShipment(validateShipmentRequest1 request)
        {
            return base.Channel.validateShipment(request);
        }

        public ShipmentReply validateShipment(ValidateShipmentRequest ValidateShipmentRequest)
        {
			WebServicesShipping.validateShipmentRequest1 inValue = new WebServicesShipping.validateShipmentRequest1();
			inValue.ValidateShipmentRequest = ValidateShipmentRequest;
			WebServicesShipping.deleteTagResponse retVal = ((ShipPortType)(this)).validateShipment(inValue);
			return retVal.ShipmentReply;
        }
    }
}
