namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RuleTracking", Namespace="http://schemas.example/renretro/schemas/entity/application/1.0")]
    public class RuleTracking : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string ruleNameField;
        
        private string ruleMajorVerisonField;
        
        private string ruleMinorVersionField;
        
        private string agendaUpdatesTrackingField;
        
        private string factActivityTrackingField;
        
        private string conditionEvaluationTrackingField;
        
        private string ruleFiringsTrackingField;
        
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
        public string ruleName
        {
            get
            {
                return this.ruleNameField;
            }
            set
            {
                this.ruleNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string ruleMajorVerison
        {
            get
            {
                return this.ruleMajorVerisonField;
            }
            set
            {
                this.ruleMajorVerisonField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string ruleMinorVersion
        {
            get
            {
                return this.ruleMinorVersionField;
            }
            set
            {
                this.ruleMinorVersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string agendaUpdatesTracking
        {
            get
            {
                return this.agendaUpdatesTrackingField;
            }
            set
            {
                this.agendaUpdatesTrackingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string factActivityTracking
        {
            get
            {
                return this.factActivityTrackingField;
            }
            set
            {
                this.factActivityTrackingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string conditionEvaluationTracking
        {
            get
            {
                return this.conditionEvaluationTrackingField;
            }
            set
            {
                this.conditionEvaluationTrackingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string ruleFiringsTracking
        {
            get
            {
                return this.ruleFiringsTrackingField;
            }
            set
            {
                this.ruleFiringsTrackingField = value;
            }
        }
    }
}
