namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;

    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name = "BackupHistoryRecord", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class BackupHistoryRecord : object, IExtensibleDataObject
    {

        private ExtensionDataObject extensionDataField;

        private string databaseNameField;

        private long backupSetIdField;

        private string markNameField;

        private string backupFileNameField;

        private string backupFileLocationField;

        private string backupTypeField;

        private bool setCompleteField;

        private string backupDateTimeField;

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

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string databaseName
        {
            get
            {
                return this.databaseNameField;
            }
            set
            {
                this.databaseNameField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 1)]
        public long backupSetId
        {
            get
            {
                return this.backupSetIdField;
            }
            set
            {
                this.backupSetIdField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string markName
        {
            get
            {
                return this.markNameField;
            }
            set
            {
                this.markNameField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string backupFileName
        {
            get
            {
                return this.backupFileNameField;
            }
            set
            {
                this.backupFileNameField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 4)]
        public string backupFileLocation
        {
            get
            {
                return this.backupFileLocationField;
            }
            set
            {
                this.backupFileLocationField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 5)]
        public string backupType
        {
            get
            {
                return this.backupTypeField;
            }
            set
            {
                this.backupTypeField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 6)]
        public bool setComplete
        {
            get
            {
                return this.setCompleteField;
            }
            set
            {
                this.setCompleteField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 7)]
        public string backupDateTime
        {
            get
            {
                return this.backupDateTimeField;
            }
            set
            {
                this.backupDateTimeField = value;
            }
        }
    }
}
