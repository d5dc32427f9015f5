namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NotificationChannel", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public class NotificationChannel : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string channelIdField;
        
        private string channelNameField;
        
        private bool isEnabledField;
        
        private string logoUrlField;
        
        private string dllNameField;
        
        private string versionField;
        
        private bool isConfiguredField;
        
        private string serializedGlobalPropertySchemaField;
        
        private string serializedGlobalPropertyValueField;
        
        private string serializedAlarmPropertiesSchemaField;
        
        private AssociatedAlarmsList associatedAlarmListField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string channelId
        {
            get
            {
                return this.channelIdField;
            }
            set
            {
                this.channelIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string channelName
        {
            get
            {
                return this.channelNameField;
            }
            set
            {
                this.channelNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool isEnabled
        {
            get
            {
                return this.isEnabledField;
            }
            set
            {
                this.isEnabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string logoUrl
        {
            get
            {
                return this.logoUrlField;
            }
            set
            {
                this.logoUrlField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string dllName
        {
            get
            {
                return this.dllNameField;
            }
            set
            {
                this.dllNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public bool isConfigured
        {
            get
            {
                return this.isConfiguredField;
            }
            set
            {
                this.isConfiguredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=7)]
        public string serializedGlobalPropertySchema
        {
            get
            {
                return this.serializedGlobalPropertySchemaField;
            }
            set
            {
                this.serializedGlobalPropertySchemaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=8)]
        public string serializedGlobalPropertyValue
        {
            get
            {
                return this.serializedGlobalPropertyValueField;
            }
            set
            {
                this.serializedGlobalPropertyValueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=9)]
        public string serializedAlarmPropertiesSchema
        {
            get
            {
                return this.serializedAlarmPropertiesSchemaField;
            }
            set
            {
                this.serializedAlarmPropertiesSchemaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public AssociatedAlarmsList associatedAlarmList
        {
            get
            {
                return this.associatedAlarmListField;
            }
            set
            {
                this.associatedAlarmListField = value;
            }
        }
    }
}
