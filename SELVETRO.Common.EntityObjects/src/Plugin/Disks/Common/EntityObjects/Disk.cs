namespace SELVETRO.Plugin.Disks.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [CollectionDataContractAttribute(Name="MonitoringDisks", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0", ItemName="disk")]
    public class MonitoringDisks : System.Collections.Generic.List<MonitoringDisk> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="MonitoringDisk", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public class MonitoringDisk : Disk {
        
        private int warningLevelField;
        
        private int errorLevelField;
        
        private string activeNodeNameField;
        
        [DataMemberAttribute()]
        public int warningLevel {
            get {
                return this.warningLevelField;
            }
            set {
                if ((this.warningLevelField.Equals(value) != true)) {
                    this.warningLevelField = value;
                    this.RaisePropertyChanged("warningLevel");
                }
            }
        }
        
        [DataMemberAttribute(Order=1)]
        public int errorLevel {
            get {
                return this.errorLevelField;
            }
            set {
                if ((this.errorLevelField.Equals(value) != true)) {
                    this.errorLevelField = value;
                    this.RaisePropertyChanged("errorLevel");
                }
            }
        }
        
        [DataMemberAttribute(IsRequired=false, EmitDefaultValue=false, Order=2)]
        public string activeNodeName {
            get {
                return this.activeNodeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.activeNodeNameField, value) != true)) {
                    this.activeNodeNameField = value;
                    this.RaisePropertyChanged("activeNodeName");
                }
            }
        }
    }
}
namespace SELVETRO.Plugin.Disks.Common.EntityObjects {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SELVETRO.Plugin.Disks.Common.EntityObjects.MonitoringDisk))]
    [DataContractAttribute(Name="Disk", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/platform/1.0")]
    public class Disk : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string driveDeviceIDField;
        
        private string driveLetterField;
        
        private string driveTypeField;
        
        private string fileSystemField;
        
        private string volumeNameField;
        
        private string capacityField;
        
        private string freeSpaceField;
        
        private int freeSpacePercentageField;
        
        private string freeSpacePercentageFormattedField;
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string driveDeviceID {
            get {
                return this.driveDeviceIDField;
            }
            set {
                if ((object.ReferenceEquals(this.driveDeviceIDField, value) != true)) {
                    this.driveDeviceIDField = value;
                    this.RaisePropertyChanged("driveDeviceID");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string driveLetter {
            get {
                return this.driveLetterField;
            }
            set {
                if ((object.ReferenceEquals(this.driveLetterField, value) != true)) {
                    this.driveLetterField = value;
                    this.RaisePropertyChanged("driveLetter");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string driveType {
            get {
                return this.driveTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.driveTypeField, value) != true)) {
                    this.driveTypeField = value;
                    this.RaisePropertyChanged("driveType");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string fileSystem {
            get {
                return this.fileSystemField;
            }
            set {
                if ((object.ReferenceEquals(this.fileSystemField, value) != true)) {
                    this.fileSystemField = value;
                    this.RaisePropertyChanged("fileSystem");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false)]
        public string volumeName {
            get {
                return this.volumeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.volumeNameField, value) != true)) {
                    this.volumeNameField = value;
                    this.RaisePropertyChanged("volumeName");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string capacity {
            get {
                return this.capacityField;
            }
            set {
                if ((object.ReferenceEquals(this.capacityField, value) != true)) {
                    this.capacityField = value;
                    this.RaisePropertyChanged("capacity");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string freeSpace {
            get {
                return this.freeSpaceField;
            }
            set {
                if ((object.ReferenceEquals(this.freeSpaceField, value) != true)) {
                    this.freeSpaceField = value;
                    this.RaisePropertyChanged("freeSpace");
                }
            }
        }
        
        [DataMemberAttribute(Order=7)]
        public int freeSpacePercentage {
            get {
                return this.freeSpacePercentageField;
            }
            set {
                if ((this.freeSpacePercentageField.Equals(value) != true)) {
                    this.freeSpacePercentageField = value;
                    this.RaisePropertyChanged("freeSpacePercentage");
                }
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string freeSpacePercentageFormatted {
            get {
                return this.freeSpacePercentageFormattedField;
            }
            set {
                if ((object.ReferenceEquals(this.freeSpacePercentageFormattedField, value) != true)) {
                    this.freeSpacePercentageFormattedField = value;
                    this.RaisePropertyChanged("freeSpacePercentageFormatted");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
