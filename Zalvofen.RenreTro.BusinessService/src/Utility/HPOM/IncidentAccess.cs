#pragma warning disable 1591

namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM {
    using System.Web.Services;
    using System.Xml.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/IncidentFilter")]
    public enum KeywordOperators {
        
        exactly,
        
        contains,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        EPRInvalid,
        
        EPRUnknown,
        
        [System.Xml.Serialization.XmlEnumAttribute("http://schemas.xmlsoap.org/ws/2004/08/addressing:EndpointReference")]
        EndpointReference,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident", ConfigurationName="IncidentAccess")]
    public interface IncidentAccess {
        
        // CODEGEN: Generating message contract since the wrapper name (CloseRequest) of message CloseRequest does not match the default value (Close)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/ism/ServiceOperation/Common/1/Close", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        CloseResponse Close(CloseRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ReopenRequest) of message ReopenRequest does not match the default value (Reopen)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/ism/ServiceOperation/Common/1/Reopen", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        ReopenResponse Reopen(ReopenRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetRequest) of message GetRequest does not match the default value (Get)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.xmlsoap.org/ws/2004/09/transfer/Get", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        GetResponse Get(GetRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (PutRequest) of message PutRequest does not match the default value (Put)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.xmlsoap.org/ws/2004/09/transfer/Put", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        PutResponse Put(PutRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (CreateRequest) of message CreateRequest does not match the default value (Create)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.xmlsoap.org/ws/2004/09/transfer/Create", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        CreateResponse Create(CreateRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DeleteRequest) of message DeleteRequest does not match the default value (Delete)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.xmlsoap.org/ws/2004/09/transfer/Delete", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        DeleteResponse Delete(DeleteRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (EnumerateOpRequest) of message EnumerateOpRequest does not match the default value (EnumerateOp)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.xmlsoap.org/ws/2004/09/enumeration/Enumerate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        EnumerateOpResponse EnumerateOp(EnumerateOpRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (PullOpRequest) of message PullOpRequest does not match the default value (PullOp)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.xmlsoap.org/ws/2004/09/enumeration/Pull", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        PullOpResponse PullOp(PullOpRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ReleaseOpRequest) of message ReleaseOpRequest does not match the default value (ReleaseOp)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.xmlsoap.org/ws/2004/09/enumeration/Release", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        ReleaseOpResponse ReleaseOp(ReleaseOpRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SubscribeOpRequest) of message SubscribeOpRequest does not match the default value (SubscribeOp)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.xmlsoap.org/ws/2004/08/eventing/Subscribe", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        SubscribeOpResponse SubscribeOp(SubscribeOpRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RenewOpRequest) of message RenewOpRequest does not match the default value (RenewOp)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.xmlsoap.org/ws/2004/08/eventing/Renew", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        RenewOpResponse RenewOp(RenewOpRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (UnsubscribeOpRequest) of message UnsubscribeOpRequest does not match the default value (UnsubscribeOp)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.xmlsoap.org/ws/2004/08/eventing/Unsubscribe", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        UnsubscribeOpResponse UnsubscribeOp(UnsubscribeOpRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (OwnManyRequest) of message OwnManyRequest does not match the default value (OwnMany)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/OwnMany", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        OwnManyResponse OwnMany(OwnManyRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DisownManyRequest) of message DisownManyRequest does not match the default value (DisownMany)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/DisownMany", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        DisownManyResponse DisownMany(DisownManyRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetAnnotationsRequest) of message GetAnnotationsRequest does not match the default value (GetAnnotations)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/GetAnnotat" +
            "ions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        GetAnnotationsResponse GetAnnotations(GetAnnotationsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (AddAnnotationRequest) of message AddAnnotationRequest does not match the default value (AddAnnotation)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/AddAnnot" +
            "ation", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        AddAnnotationResponse AddAnnotation(AddAnnotationRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (UpdateAnnotationRequest) of message UpdateAnnotationRequest does not match the default value (UpdateAnnotation)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/UpdateAnno" +
            "tation", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        UpdateAnnotationResponse UpdateAnnotation(UpdateAnnotationRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DeleteAnnotationRequest) of message DeleteAnnotationRequest does not match the default value (DeleteAnnotation)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/DeleteAnno" +
            "tation", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        DeleteAnnotationResponse DeleteAnnotation(DeleteAnnotationRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SetCustomAttributeRequest) of message SetCustomAttributeRequest does not match the default value (SetCustomAttribute)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/SetCustom" +
            "Attribute", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        SetCustomAttributeResponse SetCustomAttribute(SetCustomAttributeRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DeleteCustomAttributeRequest) of message DeleteCustomAttributeRequest does not match the default value (DeleteCustomAttribute)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/DeleteCus" +
            "tomAttribute", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        DeleteCustomAttributeResponse DeleteCustomAttribute(DeleteCustomAttributeRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (CloseManyRequest) of message CloseManyRequest does not match the default value (CloseMany)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/CloseMany", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        CloseManyResponse CloseMany(CloseManyRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (ReopenManyRequest) of message ReopenManyRequest does not match the default value (ReopenMany)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/ReopenMany", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        ReopenManyResponse ReopenMany(ReopenManyRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (StartActionRequest) of message StartActionRequest does not match the default value (StartAction)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/StartAc" +
            "tion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        StartActionResponse StartAction(StartActionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (StopActionRequest) of message StopActionRequest does not match the default value (StopAction)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/StopActi" +
            "on", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        StopActionResponse StopAction(StopActionRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetInstructionTextRequest) of message GetInstructionTextRequest does not match the default value (GetInstructionText)
        [System.ServiceModel.OperationContractAttribute(Action="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/GetInst" +
            "ructionText", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        GetInstructionTextResponse GetInstructionText(GetInstructionTextRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface IncidentAccessCallback {
        
        // CODEGEN: Generating message contract since the wrapper name (SubscriptionEndOp) of message SubscriptionEndOp does not match the default value (SubscriptionEnd)
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://schemas.xmlsoap.org/ws/2004/08/eventing/SubscriptionEnd")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CreateResponseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEventingFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Zalvofen.RenreTro.BusinessService.Utility.HPOM.IncidentEnumerationFilter))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WorkItemBase))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EventsType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(attributableAny))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(anyListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestedEPRType))]
        void SubscriptionEndOp(SubscriptionEndOp request);
    }
}

#pragma warning restore 1591
