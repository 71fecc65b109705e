using System;
using System.Xml.Serialization;
using System.Threading.Tasks;
using System.ServiceModel;


namespace PriraVik.ListManager.WebServices.PrefAndPrivWS {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/epp/v1")]
    public enum MemberStatusType {
        
        /// <remarks/>
        ACTIVE,
        
        /// <remarks/>
        PENDING,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/epp/v1")]
    public enum GroupRoleType {
        
        /// <remarks/>
        GROUP_ADMIN,
        
        /// <remarks/>
        GROUP_MEMBER,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/epp/v1")]
    public enum TelecomMethodCd {
        
        /// <remarks/>
        FX,
        
        /// <remarks/>
        MB,
        
        /// <remarks/>
        PG,
        
        /// <remarks/>
        PV,
        
        /// <remarks/>
        SV,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/epp/v1")]
    public enum EmailTypeCode {
        
        /// <remarks/>
        PRIMARY,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/epp/v1")]
    public enum AlternateIdentifierEnumType {
        
        /// <remarks/>
        UUID,
        
        /// <remarks/>
        INVITE_ID,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/epp/v1")]
    public enum ServiceIdType {
        
        /// <remarks/>
        epp,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/epp/v1")]
    public enum ExpressRegionCode {
        
        /// <remarks/>
        APAC,
        
        /// <remarks/>
        CA,
        
        /// <remarks/>
        EMEA,
        
        /// <remarks/>
        LAC,
        
        /// <remarks/>
        US,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://priravik.com/ws/epp/v1")]
    public enum NotificationSeverityType {
        
        /// <remarks/>
        ERROR,
        
        /// <remarks/>
        FAILURE,
        
        /// <remarks/>
        NOTE,
        
        /// <remarks/>
        SUCCESS,
        
        /// <remarks/>
        WARNING,
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://priravik.com/ws/epp/v1", ConfigurationName="PrefAndPrivWS.PreferenceAndPrivilegesPortType")]
    public interface PreferenceAndPrivilegesPortType
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://priravik.com/ws/epp/v1/contactCreation", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        contactCreationResponse contactCreation(contactCreationRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://priravik.com/ws/epp/v1/contactCreation", ReplyAction="*")]
        System.Threading.Tasks.Task<contactCreationResponse> contactCreationAsync(contactCreationRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://priravik.com/ws/epp/v1/contactMaintenance", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        contactMaintenanceResponse contactMaintenance(contactMaintenanceRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://priravik.com/ws/epp/v1/contactMaintenance", ReplyAction="*")]
        System.Threading.Tasks.Task<contactMaintenanceResponse> contactMaintenanceAsync(contactMaintenanceRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://priravik.com/ws/epp/v1/contactRemoval", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        contactRemovalResponse contactRemoval(contactRemovalRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://priravik.com/ws/epp/v1/contactRemoval", ReplyAction="*")]
        System.Threading.Tasks.Task<contactRemovalResponse> contactRemovalAsync(contactRemovalRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://priravik.com/ws/epp/v1/referenceMaintenance", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        referenceMaintenanceResponse referenceMaintenance(referenceMaintenanceRequest1 request);

        [System.ServiceModel.OperationContractAttribute(Action="http://priravik.com/ws/epp/v1/referenceMaintenance", ReplyAction="*")]
        System.Threading.Tasks.Task<referenceMaintenanceResponse> referenceMaintenanceAsync(referenceMaintenanceRequest1 request);
    }
}
