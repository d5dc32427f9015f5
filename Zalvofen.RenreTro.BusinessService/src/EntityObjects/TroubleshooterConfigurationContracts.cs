/*
 * Defines the messages the troubleshooter returns about configuration and environment checks.
 * GetConfigurationInformationResponse carries a ConfigurationInformation, which holds the
 * Components object and a ConfiguredEnviromentsCollection. The check types nest the same way:
 * SQLInstanceCheck wraps a BizTalkMgmtDbPermissionCheck, whose results are PermissionStatus values
 * plus an optional ExceptionDetailCollection. Every class implements IExtensibleDataObject so that
 * unknown elements survive a read and rewrite. All of them use troubleshooter namespaces, which
 * differ from those of the tracking contracts.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// The explicit Name fixes the contract name independently of the class name. The response sits
    /// in the service namespace, while its payload types sit in the entity namespace.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "GetConfigurationInformationResponse", Namespace = "http://www.vendor.example/renretro/schemas/service/troubleshooter/1.0")]
    public class GetConfigurationInformationResponse : BaseResponse
    {
        /// <summary>
        /// Omitted when null, so a response can arrive without any configuration element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ConfigurationInformation configuration { get; set; }
    }

    /// <summary>
    /// Either member may be missing from the message, because both are skipped when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ConfigurationInformation", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class ConfigurationInformation : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public Components bt360Components { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ConfiguredEnviromentsCollection bt360ConfigEnviroments { get; set; }
    }

    /// <summary>
    /// Items are written as "configuredEnviroments" elements. Element names follow the identifiers
    /// exactly as they are spelled, so renaming an identifier changes the wire format.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ConfiguredEnviromentsCollection", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0", ItemName = "configuredEnviroments")]
    public class ConfiguredEnviromentsCollection : System.Collections.Generic.List<ConfiguredEnviroments>
    {
    }

    /// <summary>
    /// Keeps the message and the stack as two separate strings, and each one is omitted when null.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name = "ExceptionDetail", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class ExceptionDetail : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string exceptionMessage { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string exceptionStack { get; set; }
    }

    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "ExceptionDetailCollection", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0", ItemName = "exceptionDetail")]
    public class ExceptionDetailCollection : System.Collections.Generic.List<ExceptionDetail>
    {
    }

    /// <summary>
    /// Each string is written as a "value" element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "StringCollection", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0", ItemName = "value")]
    public class StringCollection : System.Collections.Generic.List<string>
    {
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "HotFixCheck", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class HotFixCheck : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// This member has no EmitDefaultValue false, so it is always written, even when it holds
        /// its default.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PermissionStatus hotFixKB980368Installed { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "SQLInstanceCheck", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class SQLInstanceCheck : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Omitted when null, so a check without a permission result leaves the element out.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public BizTalkMgmtDbPermissionCheck bizTalkMgmtDbPermissionCheck { get; set; }
    }

    [System.Runtime.Serialization.DataContractAttribute(Name = "BizTalkMgmtDbPermissionCheck", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0")]
    public class BizTalkMgmtDbPermissionCheck : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// None of the seven status members sets EmitDefaultValue false, so every check result is
        /// always present. None of them has an Order either, so the serializer sorts elements by
        /// name rather than by declaration order.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PermissionStatus adm_OtherDatabases { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PermissionStatus adm_Server2HostMapping { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PermissionStatus adm_ServiceClass { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PermissionStatus BizTalkDbVersion { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PermissionStatus adm_BackupHistory { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PermissionStatus bts_dynamicport_subids { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public PermissionStatus bts_dynamic_sendport_handlers { get; set; }

        /// <summary>
        /// Appears only when at least a collection object was assigned, and is omitted when null.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public ExceptionDetailCollection ExceptionDetails { get; set; }
    }

    /// <summary>
    /// Each mapping is written as an "iISHandlerMapping" element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "IISHandlerMappingCollection", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0", ItemName = "iISHandlerMapping")]
    public class IISHandlerMappingCollection : System.Collections.Generic.List<IISHandlerMapping>
    {
    }

    /// <summary>
    /// Each entry is written as a "topTables" element.
    /// </summary>
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "TopTablesCollection", Namespace = "http://www.vendor.example/renretro/schemas/entity/troubleshooter/1.0", ItemName = "topTables")]
    public class TopTablesCollection : System.Collections.Generic.List<TopTables>
    {
    }
}
