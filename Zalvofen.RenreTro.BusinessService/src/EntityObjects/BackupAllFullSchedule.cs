namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name = "BackupAllFullSchedule", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class BackupAllFullSchedule : object, IExtensibleDataObject
    {

        private ExtensionDataObject extensionDataField;

        private BackupFrequency frequencyField;

        private string nameField;

        private string backupPathField;

        private long forceFullBackupField;

        private long backupHourField;

        private long useLocalTimeField;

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
        public BackupFrequency frequency
        {
            get
            {
                return this.frequencyField;
            }
            set
            {
                this.frequencyField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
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

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string backupPath
        {
            get
            {
                return this.backupPathField;
            }
            set
            {
                this.backupPathField = value;
            }
        }

        [DataMemberAttribute(Order = 3)]
        public long forceFullBackup
        {
            get
            {
                return this.forceFullBackupField;
            }
            set
            {
                this.forceFullBackupField = value;
            }
        }

        [DataMemberAttribute(Order = 4)]
        public long backupHour
        {
            get
            {
                return this.backupHourField;
            }
            set
            {
                this.backupHourField = value;
            }
        }

        [DataMemberAttribute(Order = 5)]
        public long useLocalTime
        {
            get
            {
                return this.useLocalTimeField;
            }
            set
            {
                this.useLocalTimeField = value;
            }
        }
    }
}
