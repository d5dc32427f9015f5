namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Hardware", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class Hardware : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string manufacturerField;

        private string modelField;

        private string physicalMemoryField;

        private CPUS cpusField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string manufacturer
        {
            get
            {
                return this.manufacturerField;
            }
            set
            {
                this.manufacturerField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string model
        {
            get
            {
                return this.modelField;
            }
            set
            {
                this.modelField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string physicalMemory
        {
            get
            {
                return this.physicalMemoryField;
            }
            set
            {
                this.physicalMemoryField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public CPUS cpus
        {
            get
            {
                return this.cpusField;
            }
            set
            {
                this.cpusField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CPU", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class CPU : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string nameField;

        private string captionField;

        private string l2CacheSizeField;

        private string l2CacheSpeedField;

        private string manufacturerField;

        private string maxClockSpeedField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string caption
        {
            get
            {
                return this.captionField;
            }
            set
            {
                this.captionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string l2CacheSize
        {
            get
            {
                return this.l2CacheSizeField;
            }
            set
            {
                this.l2CacheSizeField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string l2CacheSpeed
        {
            get
            {
                return this.l2CacheSpeedField;
            }
            set
            {
                this.l2CacheSpeedField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string manufacturer
        {
            get
            {
                return this.manufacturerField;
            }
            set
            {
                this.manufacturerField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string maxClockSpeed
        {
            get
            {
                return this.maxClockSpeedField;
            }
            set
            {
                this.maxClockSpeedField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="CPUS", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName="cpu")]
    public class CPUS : System.Collections.Generic.List<CPU>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="Disks", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName="disk")]
    public class Disks : System.Collections.Generic.List<Disk>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="OperatingSystem", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class OperatingSystem : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string nameField;

        private string manufacturerField;

        private string servicePackMajorField;

        private string servicePackMinorField;

        private string versionField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string manufacturer
        {
            get
            {
                return this.manufacturerField;
            }
            set
            {
                this.manufacturerField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string servicePackMajor
        {
            get
            {
                return this.servicePackMajorField;
            }
            set
            {
                this.servicePackMajorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string servicePackMinor
        {
            get
            {
                return this.servicePackMinorField;
            }
            set
            {
                this.servicePackMinorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CPUUsage", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class CPUUsage : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private int currentPercentageField;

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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int currentPercentage
        {
            get
            {
                return this.currentPercentageField;
            }
            set
            {
                this.currentPercentageField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MemoryUsage", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class MemoryUsage : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private int freeMemoryInMBField;

        private int totalVisibleMemoryInMBField;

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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int freeMemoryInMB
        {
            get
            {
                return this.freeMemoryInMBField;
            }
            set
            {
                this.freeMemoryInMBField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int totalVisibleMemoryInMB
        {
            get
            {
                return this.totalVisibleMemoryInMBField;
            }
            set
            {
                this.totalVisibleMemoryInMBField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductInfo", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class ProductInfo : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string nameField;

        private string editionField;

        private string versionField;

        private string servicePackField;

        private string installPathField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string edition
        {
            get
            {
                return this.editionField;
            }
            set
            {
                this.editionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string servicePack
        {
            get
            {
                return this.servicePackField;
            }
            set
            {
                this.servicePackField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string installPath
        {
            get
            {
                return this.installPathField;
            }
            set
            {
                this.installPathField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RestoreHistoryRecord", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class RestoreHistoryRecord : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private string databaseNameField;

        private string backupDateTimeField;

        private string backupFileLocationField;

        private string backupFileNameField;

        private int backupSetIdField;

        private string backupTypeField;

        private string markNameField;

        private bool setCompleteField;

        private bool restoredField;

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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int backupSetId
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute()]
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

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool restored
        {
            get
            {
                return this.restoredField;
            }
            set
            {
                this.restoredField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="RestoreHistoryRecords", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName="restoreHistoryRecord")]
    public class RestoreHistoryRecords : System.Collections.Generic.List<RestoreHistoryRecord>
    {
    }
}
