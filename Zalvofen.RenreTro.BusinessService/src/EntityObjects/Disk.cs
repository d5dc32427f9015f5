namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0", Name = "Disk")]
    public class Disk : object, System.Runtime.Serialization.IExtensibleDataObject
    {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string driveDeviceIDField;

        private string driveLetterField;

        private string driveTypeField;

        private string fileSystemField;

        private string volumeNameField;

        private string capacityField;

        private string freeSpaceField;

        private int freeSpacePercentageField;

        private string freeSpacePercentageFormattedField;

        private string activeNodeNameField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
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
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string driveDeviceID
        {
            get
            {
                return this.driveDeviceIDField;
            }
            set
            {
                this.driveDeviceIDField = value;
            }
        }
        [DataMember(EmitDefaultValue = false)]
        public string driveLetter
        {
            get
            {
                return this.driveLetterField;
            }
            set
            {
                this.driveLetterField = value;
            }
        }
        [DataMember(EmitDefaultValue = false)]
        public string driveType
        {
            get
            {
                return this.driveTypeField;
            }
            set
            {
                this.driveTypeField = value;
            }
        }
        [DataMember(EmitDefaultValue = false)]
        public string fileSystem
        {
            get
            {
                return this.fileSystemField;
            }
            set
            {
                this.fileSystemField = value;
            }
        }
        [DataMember(EmitDefaultValue = false)]
        public string volumeName
        {
            get
            {
                return this.volumeNameField;
            }
            set
            {
                this.volumeNameField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string capacity
        {
            get
            {
                return this.capacityField;
            }
            set
            {
                this.capacityField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string freeSpace
        {
            get
            {
                return this.freeSpaceField;
            }
            set
            {
                this.freeSpaceField = value;
            }
        }
        
        [DataMember(Order = 7)]
        public int freeSpacePercentage
        {
            get
            {
                return this.freeSpacePercentageField;
            }
            set
            {
                this.freeSpacePercentageField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string freeSpacePercentageFormatted
        {
            get
            {
                return this.freeSpacePercentageFormattedField;
            }
            set
            {
                this.freeSpacePercentageFormattedField = value;
            }
        }
        
        [DataMember(EmitDefaultValue = false, Order = 9)]
        public string activeNodeName
        {
            get
            {
                return this.activeNodeNameField;
            }
            set
            {
                this.activeNodeNameField = value;
            }
        }
    }
}
