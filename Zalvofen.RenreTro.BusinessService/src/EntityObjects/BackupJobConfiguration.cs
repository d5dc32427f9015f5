namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name = "BackupJobConfiguration", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class BackupJobConfiguration : object, IExtensibleDataObject
    {

        private ExtensionDataObject extensionDataField;

        private BackupCompression compressionField;

        private BackupAllFullSchedule fullScheduleField;

        private BackupMarkAll markAllField;

        private BackupDeleteHistory deleteHistoryField;

        private BackupJobSchedule jobScheduleField;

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

        [DataMemberAttribute(EmitDefaultValue = false)]
        public BackupCompression compression
        {
            get
            {
                return this.compressionField;
            }
            set
            {
                this.compressionField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public BackupAllFullSchedule fullSchedule
        {
            get
            {
                return this.fullScheduleField;
            }
            set
            {
                this.fullScheduleField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public BackupMarkAll markAll
        {
            get
            {
                return this.markAllField;
            }
            set
            {
                this.markAllField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public BackupDeleteHistory deleteHistory
        {
            get
            {
                return this.deleteHistoryField;
            }
            set
            {
                this.deleteHistoryField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 4)]
        public BackupJobSchedule jobSchedule
        {
            get
            {
                return this.jobScheduleField;
            }
            set
            {
                this.jobScheduleField = value;
            }
        }
    }
}
