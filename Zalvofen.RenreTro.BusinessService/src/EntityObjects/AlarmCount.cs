namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AlarmCount", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public class AlarmCount : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string alarmIdField;
        
        private int alertCountField;
        
        private string alarmNameField;
        
        private bool isTransmittedField;
        
        private bool isAlertDisabledField;
        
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
        public string alarmId
        {
            get
            {
                return this.alarmIdField;
            }
            set
            {
                this.alarmIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int alertCount
        {
            get
            {
                return this.alertCountField;
            }
            set
            {
                this.alertCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string alarmName
        {
            get
            {
                return this.alarmNameField;
            }
            set
            {
                this.alarmNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public bool isTransmitted
        {
            get
            {
                return this.isTransmittedField;
            }
            set
            {
                this.isTransmittedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public bool isAlertDisabled
        {
            get
            {
                return this.isAlertDisabledField;
            }
            set
            {
                this.isAlertDisabledField = value;
            }
        }
    }
}
