using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.NTServices.Common.EntityObjects
{
    #region Non-Clustered NT Services

    /// <summary>
    /// The known type lets an NTServices list, or any NTService-typed member, carry
    /// MonitoringNTService instances. Without it, serializing a derived instance through the base
    /// type throws. These setters raise no change notification.
    /// </summary>
    [DataContract(Name = "NTService",
    Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/NTService")]
    [KnownType(typeof(MonitoringNTService))]
    public class NTService
    {

        /// <summary>
        /// Name of the NT Service
        /// </summary>
        private string nameField;
        /// <summary>
        /// Required with the default omitted: a null name throws on serialization, and a payload
        /// missing it fails to read. The same holds for displayName, serverName and logOnAs. Having
        /// no Order, name is written before all ordered members.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        /// <summary>
        /// Display name of the NT Service
        /// </summary>
        private string displayNameField;
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string displayName
        {
            get { return this.displayNameField; }
            set { this.displayNameField = value; }
        }


        /// <summary>
        /// Name of the Server on which the service is running right now.
        /// </summary>
        private string serverNameField;
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string serverName
        {
            get { return this.serverNameField; }
            set { this.serverNameField = value; }
        }

        /// <summary>
        /// Process Id of the NT Service
        /// </summary>
        private int processIdField;
        /// <summary>
        /// Required, but the default is emitted, so a processId of 0 is still written and accepted.
        /// </summary>
        [DataMember(IsRequired = true, Order = 3)]
        public int processId
        {
            get { return this.processIdField; }
            set { this.processIdField = value; }
        }

        /// <summary>
        /// Current state of the NT Service
        /// </summary>
        private NTServiceState stateField;
        [DataMember(IsRequired = true, Order = 4)]
        public NTServiceState state
        {
            get { return this.stateField; }
            set { this.stateField = value; }
        }

        /// <summary>
        /// Start mode of the NT Service
        /// </summary>
        private NTServiceStartMode startModeField;
        [DataMember(IsRequired = true, Order = 5)]
        public NTServiceStartMode startMode
        {
            get { return this.startModeField; }
            set { this.startModeField = value; }
        }

        /// <summary>
        /// Identity of the NT service 
        /// </summary>
        private string logOnAsField;
        /// <summary>
        /// Order 7 places logOnAs after clusterType (Order 6) on the wire, although it is declared
        /// first. The serializer sorts by Order, not by declaration.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 7)]
        public string logOnAs
        {
            get { return this.logOnAsField; }
            set
            {
                this.logOnAsField = value;
            }
        }

        /// <summary>
        /// Represents whether this NTService is a clustered type
        /// </summary>
        private ClusterType clusterTypeField;
        /// <summary>
        /// Optional: a payload without clusterType leaves the enum at its default value.
        /// </summary>
        [DataMember(IsRequired = false, Order = 6)]
        public ClusterType clusterType
        {
            get { return this.clusterTypeField; }
            set
            {
                this.clusterTypeField = value;
            }
        }
    }

    #endregion

    #region Clustered NT Services

    /// <summary>
    /// Shares member names with NTService but is a separate contract, neither base nor subclass of
    /// it, so neither can stand in for the other on the wire.
    /// </summary>
    [DataContract(Name = "ClusteredNTService",
    Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/NTService")]
    [KnownType(typeof(MonitoringNTService))]
    public class ClusteredNTService
    {

        /// <summary>
        /// Name of the NT Service
        /// </summary>
        private string nameField;
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        /// <summary>
        /// Display name of the NT Service
        /// </summary>
        private string displayNameField;
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string displayName
        {
            get { return this.displayNameField; }
            set { this.displayNameField = value; }
        }

        /// <summary>
        /// Service name of the NT Service
        /// </summary>
        private string serviceNameField;
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string serviceName
        {
            get { return this.serviceNameField; }
            set { this.serviceNameField = value; }
        }

        /// <summary>
        /// Name of the Server on which the service is running right now.
        /// </summary>
        private string serverNameField;
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string serverName
        {
            get { return this.serverNameField; }
            set { this.serverNameField = value; }
        }

        /// <summary>
        /// Current state of the NT Service
        /// </summary>
        private NTServiceState stateField;
        [DataMember(IsRequired = true, Order = 4)]
        public NTServiceState state
        {
            get { return this.stateField; }
            set { this.stateField = value; }
        }

        /// <summary>
        /// Represents whether this NTService is a clustered type
        /// </summary>
        private ClusterType clusterTypeField;
        /// <summary>
        /// Unlike in NTService, clusterType is required here, so a payload lacking it fails to
        /// read.
        /// </summary>
        [DataMember(IsRequired = true, Order = 5)]
        public ClusterType clusterType
        {
            get { return this.clusterTypeField; }
            set
            {
                this.clusterTypeField = value;
            }
        }
    }

    #endregion

    #region Monitoring NT Services
    /// <summary>
    /// Base members are written first. These unordered members then follow alphabetically:
    /// currentAutoCorrectCount, expectedState, maxAutoCorrectRetry,
    /// resetAutoCorrectDurationInMinutes, setToExpectedState.
    /// </summary>
    [DataContract(Name = "MonitoringNTService",
    Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/NTService")]
    public class MonitoringNTService : NTService
    {
        /// <summary>
        /// Desired state of the service.
        /// </summary>
        [DataMember]
        public ExpectedMonitoringState expectedState { get; set; }

        /// <summary>
        /// Used to make a port to expected state automatically
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool setToExpectedState { get; set; }

        /// <summary>
        /// Represents the max number of retries to make the port to expected state.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int maxAutoCorrectRetry { get; set; }

        /// <summary>
        /// Optional integers stay 0 when absent on read.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int currentAutoCorrectCount { get; set; }

        /// <summary>
        /// Represents after how much amount of time the currentAutocorrectCount should get reset (in minutes)
        /// </summary>
        [DataMember(IsRequired = false)]
        public int resetAutoCorrectDurationInMinutes { get; set; }
    }
    #endregion

    #region NTService Collections 
    [CollectionDataContract(Name = "NTServices",
    Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/NTService",
    ItemName = "service")]
    public class NTServices : List<NTService> { }

    /// <summary>
    /// Peers match this collection by its name and namespace, which differ from the NTServices
    /// contract. Changing either breaks reading of existing payloads.
    /// </summary>
    [CollectionDataContract(Name = "MonitoringNTServices",
    Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0",
    ItemName = "service")]
    public class MonitoringNTServices : List<MonitoringNTService> { }
    #endregion

    #region ClusteredNTService Collection
    [CollectionDataContract(Name = "ClusteredNTServices",
    Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/NTService",
    ItemName = "service")]
    public class ClusteredNTServices : List<ClusteredNTService>
    {
    }
    #endregion
}
