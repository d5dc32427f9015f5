/*
 * Declares the XML shapes that the business service exchanges for its Azure operations. Request
 * and response classes extend BaseRequest or BaseResponse, and the list and entity classes they
 * carry sit alongside them. A request such as AzureLogicAppsOperationsRequest gets the caller's
 * context from BaseRequest and adds its own payload. Responses add their payload next to the
 * success, errors and warnings members of BaseResponse. Requests and responses use the service
 * schema namespace, while collections and entities use the entity schema namespace. Changing any
 * Name, Namespace, ItemName or property name changes the XML and breaks callers built against the
 * existing contract.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// Element names come straight from property names. With no Order set, the
    /// DataContractSerializer writes the inherited context first and then these members in ordinal
    /// alphabetical order: logicAppList, operation, subcriptionName.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "AzureLogicAppsOperationsRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/azure/1.0")]
    public class AzureLogicAppsOperationsRequest : BaseRequest
    {
        /// <summary>
        /// A null value leaves the element out entirely. The property spelling is the element name,
        /// so renaming it stops matching what callers send.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string subcriptionName { get; set; }

        /// <summary>
        /// Plain DataMember, so the value is always written, 0 included. Nothing here limits it to
        /// a set of values, so any int passes deserialization and the handling code must decide
        /// what each one means.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int operation { get; set; }

        /// <summary>
        /// This member is named logicAppList, but the response member is named logicAppsList. The
        /// two elements are therefore not interchangeable, and data passed from one to the other
        /// has to be copied by code.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AzureLogicAppList logicAppList { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAzureLogicAppsResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/azure/1.0")]
    public class GetAzureLogicAppsResponse : BaseResponse
    {
        /// <summary>
        /// A null list is omitted and reads back as null, while an empty list is written as an
        /// empty element and reads back as an empty list.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AzureLogicAppList logicAppsList { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetLogicAppsColumnValuesResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/azure/1.0")]
    public class GetLogicAppsColumnValuesResponse : BaseResponse
    {
        /// <summary>
        /// Each entry is written as a value element, because ValueList sets that ItemName.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ValueList valueList { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetLogicAppsDataResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/azure/1.0")]
    public partial class GetLogicAppsDataResponse : BaseResponse
    {
    }

    /// <summary>
    /// Adds no members, so its XML holds only the success flag and any errors or warnings inherited
    /// from BaseResponse.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "AzureSubscriptionResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/azure/1.0")]
    public class AzureSubscriptionResponse : BaseResponse
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "GetAzureSubscriptionResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/azure/1.0")]
    public class GetAzureSubscriptionResponse : BaseResponse
    {
        /// <summary>
        /// Each entry is written as an azureSubscription element, following the ItemName on
        /// AzureSubscriptionList.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AzureSubscriptionList subscriptions { get; set; }
    }

    /// <summary>
    /// Unlike the other requests, this class derives from object rather than BaseRequest, so it
    /// carries no context member. It implements IExtensibleDataObject itself to keep elements it
    /// does not recognise.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "DeleteAzureSubscriptionRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/azure/1.0")]
    public class DeleteAzureSubscriptionRequest : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Holds elements that the serializer did not recognise on read and writes them back on the
        /// next write. A round trip through this contract therefore keeps fields that a newer
        /// sender added.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public AzureSubscriptionList subscriptions { get; set; }
    }

    /// <summary>
    /// Like AzureSubscriptionResponse, it carries only the BaseResponse members. The two are told
    /// apart by their contract names alone.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ValidateAzureSubscriptionResponse", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/azure/1.0")]
    public class ValidateAzureSubscriptionResponse : BaseResponse
    {
    }

    /// <summary>
    /// Subclassing List only to attach a CollectionDataContract gives the list its own schema name
    /// and writes each entry as a logicApp element. The body stays empty because List supplies all
    /// the behaviour.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AzureLogicAppList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "logicApp")]
    public class AzureLogicAppList : System.Collections.Generic.List<AzureLogicApps>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AzureSubscriptionList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "azureSubscription")]
    public class AzureSubscriptionList : System.Collections.Generic.List<AzureSubscription>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AzureServicesMappings", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "azureServicesMapping")]
    public class AzureServicesMappings : System.Collections.Generic.List<AzureServicesMapping>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "AzureServiceBusMappings", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "azureServiceBusMapping")]
    public class AzureServiceBusMappings : System.Collections.Generic.List<AzureServiceBusMapping>
    {
    }

    /// <summary>
    /// An entity in the entity namespace. An absent name element reads back as null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "AzureServiceBusMapping", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0")]
    public class AzureServiceBusMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "LogicAppsArtifactsMappings", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "logicAppsArtifactsMapping")]
    public class LogicAppsArtifactsMappings : System.Collections.Generic.List<LogicAppsArtifactsMapping>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "LogicAppsArtifactsMapping", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0")]
    public class LogicAppsArtifactsMapping : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// name and resourceGroup are written in that alphabetical order, and either one is dropped
        /// when it is null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string name { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string resourceGroup { get; set; }
    }

    /// <summary>
    /// The item element names of these collections are part of the contract, just like the class
    /// Name values.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "LogicAppsAuditCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "logicAppsAudit")]
    public class LogicAppsAuditCollection : System.Collections.Generic.List<LogicAppsAudit>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "LogicAppWorkflowRunActionCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "logicAppWorkflowRunAction")]
    public class LogicAppWorkflowRunActionCollection : System.Collections.Generic.List<LogicAppWorkflowRunAction>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "LogicAppWorkflowTriggerCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "logicAppWorkflowTrigger")]
    public class LogicAppWorkflowTriggerCollection : System.Collections.Generic.List<LogicAppWorkflowTrigger>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "LogicAppWorkflowTriggerHistoryCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "logicAppWorkflowTriggerHistory")]
    public class LogicAppWorkflowTriggerHistoryCollection : System.Collections.Generic.List<LogicAppWorkflowTriggerHistory>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "LogicAppWorkflowVersionCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "logicAppWorkflowVersion")]
    public class LogicAppWorkflowVersionCollection : System.Collections.Generic.List<LogicAppWorkflowVersion>
    {
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "LogicAppRecurrenceScheduleOccurrenceList", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0", ItemName = "logicAppRecurrenceScheduleOccurrence")]
    public class LogicAppRecurrenceScheduleOccurrenceList : System.Collections.Generic.List<LogicAppRecurrenceScheduleOccurrence>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "LogicAppRecurrenceScheduleOccurrence", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/azure/1.0")]
    public class LogicAppRecurrenceScheduleOccurrence : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// day and occurrence use plain DataMember, so both are always written, even when day holds
        /// its enum's default value or occurrence is 0.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DayOfWeek day { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int occurrence { get; set; }
    }
}
