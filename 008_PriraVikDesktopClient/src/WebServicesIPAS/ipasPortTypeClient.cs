namespace PriraVik.Desktop.Client.WebServicesIPAS {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ipasPortTypeClient : System.ServiceModel.ClientBase<PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType>, PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType {
        
        public ipasPortTypeClient() {
        }
        public ipasPortTypeClient(string endpointConfigurationName) : base(endpointConfigurationName) {
        }
        public ipasPortTypeClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) {
        }
        public ipasPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress) {
        }
        public ipasPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.getCompleteUserResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.getCompleteUser(PriraVik.Desktop.Client.WebServicesIPAS.getCompleteUserRequest request) {
            return base.Channel.getCompleteUser(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.CompleteUserReply getCompleteUser(PriraVik.Desktop.Client.WebServicesIPAS.CompleteUserRequest CompleteUserRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.getCompleteUserRequest inValue = new PriraVik.Desktop.Client.WebServicesIPAS.getCompleteUserRequest();
            inValue.CompleteUserRequest = CompleteUserRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.getCompleteUserResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).getCompleteUser(inValue);
            return retVal.CompleteUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.updateSimpleUserResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.updateSimpleUser(PriraVik.Desktop.Client.WebServicesIPAS.updateSimpleUserRequest1 request) {
            return base.Channel.updateSimpleUser(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.UpdateSimpleUserReply updateSimpleUser(PriraVik.Desktop.Client.WebServicesIPAS.UpdateSimpleUserRequest UpdateSimpleUserRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.updateSimpleUserRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.updateSimpleUserRequest1();
            inValue.UpdateSimpleUserRequest = UpdateSimpleUserRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.updateSimpleUserResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).updateSimpleUser(inValue);
            return retVal.UpdateSimpleUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.getAccountResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.getAccount(PriraVik.Desktop.Client.WebServicesIPAS.getAccountRequest request) {
            return base.Channel.getAccount(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.SitewideAccountReply getAccount(PriraVik.Desktop.Client.WebServicesIPAS.SitewideAccountRequest SitewideAccountRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.getAccountRequest inValue = new PriraVik.Desktop.Client.WebServicesIPAS.getAccountRequest();
            inValue.SitewideAccountRequest = SitewideAccountRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.getAccountResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).getAccount(inValue);
            return retVal.SitewideAccountReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.updateCompleteUserResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.updateCompleteUser(PriraVik.Desktop.Client.WebServicesIPAS.updateCompleteUserRequest1 request) {
            return base.Channel.updateCompleteUser(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.UpdateCompleteUserReply updateCompleteUser(PriraVik.Desktop.Client.WebServicesIPAS.UpdateCompleteUserRequest UpdateCompleteUserRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.updateCompleteUserRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.updateCompleteUserRequest1();
            inValue.UpdateCompleteUserRequest = UpdateCompleteUserRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.updateCompleteUserResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).updateCompleteUser(inValue);
            return retVal.UpdateCompleteUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.getDepartmentResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.getDepartment(PriraVik.Desktop.Client.WebServicesIPAS.getDepartmentRequest request) {
            return base.Channel.getDepartment(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.DepartmentReply getDepartment(PriraVik.Desktop.Client.WebServicesIPAS.DepartmentRequest DepartmentRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.getDepartmentRequest inValue = new PriraVik.Desktop.Client.WebServicesIPAS.getDepartmentRequest();
            inValue.DepartmentRequest = DepartmentRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.getDepartmentResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).getDepartment(inValue);
            return retVal.DepartmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.getReferenceListResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.getReferenceList(PriraVik.Desktop.Client.WebServicesIPAS.getReferenceListRequest request) {
            return base.Channel.getReferenceList(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.ReferenceListReply getReferenceList(PriraVik.Desktop.Client.WebServicesIPAS.ReferenceListRequest ReferenceListRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.getReferenceListRequest inValue = new PriraVik.Desktop.Client.WebServicesIPAS.getReferenceListRequest();
            inValue.ReferenceListRequest = ReferenceListRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.getReferenceListResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).getReferenceList(inValue);
            return retVal.ReferenceListReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.deleteUserResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.deleteUser(PriraVik.Desktop.Client.WebServicesIPAS.deleteUserRequest1 request) {
            return base.Channel.deleteUser(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.DeleteUserReply deleteUser(PriraVik.Desktop.Client.WebServicesIPAS.DeleteUserRequest DeleteUserRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.deleteUserRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.deleteUserRequest1();
            inValue.DeleteUserRequest = DeleteUserRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.deleteUserResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).deleteUser(inValue);
            return retVal.DeleteUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.createReferenceResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.createReference(PriraVik.Desktop.Client.WebServicesIPAS.createReferenceRequest1 request) {
            return base.Channel.createReference(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.CreateReferenceReply createReference(PriraVik.Desktop.Client.WebServicesIPAS.CreateReferenceRequest CreateReferenceRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.createReferenceRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.createReferenceRequest1();
            inValue.CreateReferenceRequest = CreateReferenceRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.createReferenceResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).createReference(inValue);
            return retVal.CreateReferenceReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.createSimpleUserResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.createSimpleUser(PriraVik.Desktop.Client.WebServicesIPAS.createSimpleUserRequest1 request) {
            return base.Channel.createSimpleUser(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.CreateSimpleUserReply createSimpleUser(PriraVik.Desktop.Client.WebServicesIPAS.CreateSimpleUserRequest CreateSimpleUserRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.createSimpleUserRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.createSimpleUserRequest1();
            inValue.CreateSimpleUserRequest = CreateSimpleUserRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.createSimpleUserResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).createSimpleUser(inValue);
            return retVal.CreateSimpleUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.deleteReferenceResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.deleteReference(PriraVik.Desktop.Client.WebServicesIPAS.deleteReferenceRequest1 request) {
            return base.Channel.deleteReference(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.DeleteReferenceReply deleteReference(PriraVik.Desktop.Client.WebServicesIPAS.DeleteReferenceRequest DeleteReferenceRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.deleteReferenceRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.deleteReferenceRequest1();
            inValue.DeleteReferenceRequest = DeleteReferenceRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.deleteReferenceResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).deleteReference(inValue);
            return retVal.DeleteReferenceReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.createReferenceListResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.createReferenceList(PriraVik.Desktop.Client.WebServicesIPAS.createReferenceListRequest1 request) {
            return base.Channel.createReferenceList(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.CreateReferenceListReply createReferenceList(PriraVik.Desktop.Client.WebServicesIPAS.CreateReferenceListRequest CreateReferenceListRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.createReferenceListRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.createReferenceListRequest1();
            inValue.CreateReferenceListRequest = CreateReferenceListRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.createReferenceListResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).createReferenceList(inValue);
            return retVal.CreateReferenceListReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.updateDepartmentResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.updateDepartment(PriraVik.Desktop.Client.WebServicesIPAS.updateDepartmentRequest1 request) {
            return base.Channel.updateDepartment(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.UpdateDepartmentReply updateDepartment(PriraVik.Desktop.Client.WebServicesIPAS.UpdateDepartmentRequest UpdateDepartmentRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.updateDepartmentRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.updateDepartmentRequest1();
            inValue.UpdateDepartmentRequest = UpdateDepartmentRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.updateDepartmentResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).updateDepartment(inValue);
            return retVal.UpdateDepartmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.getSimpleUserResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.getSimpleUser(PriraVik.Desktop.Client.WebServicesIPAS.getSimpleUserRequest request) {
            return base.Channel.getSimpleUser(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.SimpleUserReply getSimpleUser(PriraVik.Desktop.Client.WebServicesIPAS.SimpleUserRequest SimpleUserRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.getSimpleUserRequest inValue = new PriraVik.Desktop.Client.WebServicesIPAS.getSimpleUserRequest();
            inValue.SimpleUserRequest = SimpleUserRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.getSimpleUserResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).getSimpleUser(inValue);
            return retVal.SimpleUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.deleteReferenceListResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.deleteReferenceList(PriraVik.Desktop.Client.WebServicesIPAS.deleteReferenceListRequest1 request) {
            return base.Channel.deleteReferenceList(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.DeleteReferenceListReply deleteReferenceList(PriraVik.Desktop.Client.WebServicesIPAS.DeleteReferenceListRequest DeleteReferenceListRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.deleteReferenceListRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.deleteReferenceListRequest1();
            inValue.DeleteReferenceListRequest = DeleteReferenceListRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.deleteReferenceListResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).deleteReferenceList(inValue);
            return retVal.DeleteReferenceListReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.createCompleteUserResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.createCompleteUser(PriraVik.Desktop.Client.WebServicesIPAS.createCompleteUserRequest1 request) {
            return base.Channel.createCompleteUser(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.CreateCompleteUserReply createCompleteUser(PriraVik.Desktop.Client.WebServicesIPAS.CreateCompleteUserRequest CreateCompleteUserRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.createCompleteUserRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.createCompleteUserRequest1();
            inValue.CreateCompleteUserRequest = CreateCompleteUserRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.createCompleteUserResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).createCompleteUser(inValue);
            return retVal.CreateCompleteUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.createDepartmentResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.createDepartment(PriraVik.Desktop.Client.WebServicesIPAS.createDepartmentRequest1 request) {
            return base.Channel.createDepartment(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.CreateDepartmentReply createDepartment(PriraVik.Desktop.Client.WebServicesIPAS.CreateDepartmentRequest CreateDepartmentRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.createDepartmentRequest1 inValue = new PriraVik.Desktop.Client.WebServicesIPAS.createDepartmentRequest1();
            inValue.CreateDepartmentRequest = CreateDepartmentRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.createDepartmentResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).createDepartment(inValue);
            return retVal.CreateDepartmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PriraVik.Desktop.Client.WebServicesIPAS.getReferenceResponse PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType.getReference(PriraVik.Desktop.Client.WebServicesIPAS.getReferenceRequest request) {
            return base.Channel.getReference(request);
        }
        
        public PriraVik.Desktop.Client.WebServicesIPAS.ReferenceReply getReference(PriraVik.Desktop.Client.WebServicesIPAS.ReferenceRequest ReferenceRequest) {
            PriraVik.Desktop.Client.WebServicesIPAS.getReferenceRequest inValue = new PriraVik.Desktop.Client.WebServicesIPAS.getReferenceRequest();
            inValue.ReferenceRequest = ReferenceRequest;
            PriraVik.Desktop.Client.WebServicesIPAS.getReferenceResponse retVal = ((PriraVik.Desktop.Client.WebServicesIPAS.ipasPortType)(this)).getReference(inValue);
            return retVal.ReferenceReply;
        }
    }
}
