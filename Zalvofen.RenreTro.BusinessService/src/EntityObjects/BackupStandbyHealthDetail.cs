namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name = "BackupStandbyHealthDetail", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class BackupStandbyHealthDetail : object, IExtensibleDataObject
    {

        private ExtensionDataObject extensionDataField;

        private ChoiceYesNoUnknown isSQLAgentStartedField;

        private ChoiceYesNoUnknown isRestoreJobsEnabledField;

        private ChoiceYesNoUnknown isJobHistoryHealthyField;

        private SQLJobHistoryRecords lastFiveHistoryRecordsField;

        private RestoreHistoryRecords lastFullRestoreRecordsField;

        private RestoreHistoryRecords lastLogRestoreRecordsField;

        public ExtensionDataObject ExtensionData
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

        [DataMemberAttribute(IsRequired = true)]
        public ChoiceYesNoUnknown isSQLAgentStarted
        {
            get
            {
                return this.isSQLAgentStartedField;
            }
            set
            {
                this.isSQLAgentStartedField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 1)]
        public ChoiceYesNoUnknown isRestoreJobsEnabled
        {
            get
            {
                return this.isRestoreJobsEnabledField;
            }
            set
            {
                this.isRestoreJobsEnabledField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 2)]
        public ChoiceYesNoUnknown isJobHistoryHealthy
        {
            get
            {
                return this.isJobHistoryHealthyField;
            }
            set
            {
                this.isJobHistoryHealthyField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public SQLJobHistoryRecords lastFiveHistoryRecords
        {
            get
            {
                return this.lastFiveHistoryRecordsField;
            }
            set
            {
                this.lastFiveHistoryRecordsField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue = false, Order = 4)]
        public RestoreHistoryRecords lastFullRestoreRecords
        {
            get
            {
                return this.lastFullRestoreRecordsField;
            }
            set
            {
                this.lastFullRestoreRecordsField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue = false, Order = 5)]
        public RestoreHistoryRecords lastLogRestoreRecords
        {
            get
            {
                return this.lastLogRestoreRecordsField;
            }
            set
            {
                this.lastLogRestoreRecordsField = value;
            }
        }
    }
}
