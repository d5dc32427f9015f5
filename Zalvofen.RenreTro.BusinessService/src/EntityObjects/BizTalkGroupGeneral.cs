/*
 * Carries the general settings of a BizTalk group as a WCF data contract, and can also fetch those
 * settings through a BizTalkMgmtDb. An instance made by the internal constructor keeps a settings
 * object and a BizTalkMgmtDb built from it. Each Get method then calls that object's
 * GetBizTalkGroupGeneral and returns either the whole result or one of its members. The data
 * members are plain field-backed properties that the data contract serializer reads and writes in
 * the order set by their Order values.
 */
namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;


    /// <summary>
    /// The Name and Namespace fix the XML element name and namespace on the wire, so changing
    /// either breaks callers that expect the current contract.
    /// </summary>
    [DataContract(Name="BizTalkGroupGeneral", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/platform/1.0")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BizTalkGroupGeneral : object, global::System.Runtime.Serialization.IExtensibleDataObject
    {
        /// <summary>
        /// Holds elements in incoming XML that match no data member, so they are written back out
        /// when the object is serialized again instead of being lost.
        /// </summary>
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string nameField;
        private string mgmtSqlServerNameField;
        private string mgmtSqlDbNameField;
        private string ssoServerNameField;
        private bool globalTrackingField;
        private bool isAllowTrackingSettingsImportField;
        private System.Nullable<bool> isAnalyticsEnabledField;
        private string analyticsTargetTypeField;
        private System.Nullable<bool> isAuditingEnabledField;
        private System.Nullable<int> maxAuditEntriesField;
        private System.Nullable<bool> isReceiverFaultToleranceEnabledField;
        private int perfCounterCacheRefreshIntervalField;
        private System.Nullable<int> receiverFaultToleranceRetryIntervalField;
        private BizTalkGroupWindowsGroups windowsGroupsField;
        private BizTalkGroupPerformance performanceField;
        private BizTalkGroupCertificate certificateField;
        private BizTalkEnvironmentSetting settings;
        /// <summary>
        /// This is not a data member, so it is never serialized. The data contract serializer does
        /// not run constructors, so on a deserialized instance this stays null and the Get methods
        /// below cannot be used.
        /// </summary>
        private readonly Zalvofen.RenreTro.BusinessService.Managers.Database.BizTalkMgmtDb biztalkMgmtDbFactory;
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        /// <summary>
        /// With no Order, this member sorts ahead of all the ordered ones. IsRequired makes
        /// deserialization fail when the element is absent. Combined with EmitDefaultValue=false,
        /// serializing an instance whose name is null throws rather than dropping the element.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = true)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        [DataMember(Order=1, EmitDefaultValue=false)]
        public string mgmtSqlServerName
        {
            get
            {
                return this.mgmtSqlServerNameField;
            }
            set
            {
                this.mgmtSqlServerNameField = value;
            }
        }
        [DataMember(Order=2, EmitDefaultValue=false)]
        public string mgmtSqlDbName
        {
            get
            {
                return this.mgmtSqlDbNameField;
            }
            set
            {
                this.mgmtSqlDbNameField = value;
            }
        }
        [DataMember(Order = 3, EmitDefaultValue = false)]
        public string ssoServerName
        {
            get
            {
                return this.ssoServerNameField;
            }
            set
            {
                this.ssoServerNameField = value;
            }
        }
        /// <summary>
        /// Non-nullable members such as this one, isAllowTrackingSettingsImport and
        /// perfCounterCacheRefreshInterval lack EmitDefaultValue=false, so they are always written,
        /// false or 0 included.
        /// </summary>
        [DataMember(Order=4)]
        public bool globalTracking
        {
            get
            {
                return this.globalTrackingField;
            }
            set
            {
                this.globalTrackingField = value;
            }
        }
        [DataMember(Order=5)]
        public bool isAllowTrackingSettingsImport
        {
            get
            {
                return this.isAllowTrackingSettingsImportField;
            }
            set
            {
                this.isAllowTrackingSettingsImportField = value;
            }
        }
        /// <summary>
        /// A null here is written as a nil element rather than omitted, because EmitDefaultValue
        /// keeps its default of true; the same holds for the other nullable members and for
        /// analyticsTargetType.
        /// </summary>
        [DataMember(Order=6)]
        public System.Nullable<bool> isAnalyticsEnabled
        {
            get
            {
                return this.isAnalyticsEnabledField;
            }
            set
            {
                this.isAnalyticsEnabledField = value;
            }
        }
        [DataMember(Order=7)]
        public string analyticsTargetType
        {
            get
            {
                return this.analyticsTargetTypeField;
            }
            set
            {
                this.analyticsTargetTypeField = value;
            }
        }
        [DataMember(Order=8)]
        public System.Nullable<bool> isAuditingEnabled
        {
            get
            {
                return this.isAuditingEnabledField;
            }
            set
            {
                this.isAuditingEnabledField = value;
            }
        }
        [DataMember(Order=9)]
        public System.Nullable<int> maxAuditEntries
        {
            get
            {
                return this.maxAuditEntriesField;
            }
            set
            {
                this.maxAuditEntriesField = value;
            }
        }
        [DataMember(Order=10)]
        public System.Nullable<bool> isReceiverFaultToleranceEnabled
        {
            get
            {
                return this.isReceiverFaultToleranceEnabledField;
            }
            set
            {
                this.isReceiverFaultToleranceEnabledField = value;
            }
        }
        [DataMember(Order=11)]
        public int perfCounterCacheRefreshInterval
        {
            get
            {
                return this.perfCounterCacheRefreshIntervalField;
            }
            set
            {
                this.perfCounterCacheRefreshIntervalField = value;
            }
        }
        [DataMember(Order=12)]
        public System.Nullable<int> receiverFaultToleranceRetryInterval
        {
            get
            {
                return this.receiverFaultToleranceRetryIntervalField;
            }
            set
            {
                this.receiverFaultToleranceRetryIntervalField = value;
            }
        }
        /// <summary>
        /// Here and in the two members below, EmitDefaultValue=false means a null nested object is
        /// left out of the output entirely.
        /// </summary>
        [DataMember(EmitDefaultValue=false, Order=13)]
        public BizTalkGroupWindowsGroups windowsGroups
        {
            get
            {
                return this.windowsGroupsField;
            }
            set
            {
                this.windowsGroupsField = value;
            }
        }
        [DataMember(EmitDefaultValue=false, Order=14)]
        public BizTalkGroupPerformance performance
        {
            get
            {
                return this.performanceField;
            }
            set
            {
                this.performanceField = value;
            }
        }
        [DataMember(EmitDefaultValue=false, Order=15)]
        public BizTalkGroupCertificate certificate
        {
            get
            {
                return this.certificateField;
            }
            set
            {
                this.certificateField = value;
            }
        }

        /// <summary>
        /// Being internal, only code in this assembly can create instances that are able to query
        /// through the Get methods; each instance gets its own BizTalkMgmtDb built from the given
        /// settings.
        /// </summary>
        internal BizTalkGroupGeneral(BizTalkEnvironmentSetting settings)
        {
            this.settings = settings;
            biztalkMgmtDbFactory = new Managers.Database.BizTalkMgmtDb(settings);
        }
        
        /// <summary>
        /// Calls GetBizTalkGroupGeneral on the database object again and returns only its
        /// performance member; it neither reads nor updates this instance's own performance field.
        /// The next two getters work the same way, so using several of them makes one
        /// GetBizTalkGroupGeneral call each.
        /// </summary>
        internal BizTalkGroupPerformance GetBizTalkGroupPerformance()
        {
            return biztalkMgmtDbFactory.GetBizTalkGroupGeneral().performance;
        }
        internal BizTalkGroupWindowsGroups GetBizTalkGroupWindowsGroups()
        {
            return biztalkMgmtDbFactory.GetBizTalkGroupGeneral().windowsGroups;
        }
        internal bool GetGlobalTracking()
        {
            return biztalkMgmtDbFactory.GetBizTalkGroupGeneral().globalTracking;
        }
        /// <summary>
        /// Returns the database object's result as it is, so all members come from a single call
        /// rather than one call per member as with the getters above.
        /// </summary>
        internal Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkGroupGeneral GetBizTalkGroupGeneral()
        {
            return biztalkMgmtDbFactory.GetBizTalkGroupGeneral();
        }
    }
}
