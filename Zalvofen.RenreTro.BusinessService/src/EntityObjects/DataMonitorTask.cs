#pragma warning disable 1591

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataMonitorTask", Namespace="http://www.vendor.example/renretro/schemas/entity/scheduler/1.0")]
    public class DataMonitorTask : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string nameField;
        
        private int messageWarningCountField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.MinMessagesOperator messageWarningOperatorField;
        
        private int messageErrorCountField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.MinMessagesOperator messageErrorOperatorField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.DataMonitorQueryType queryTypeField;
        
        private string querySubTypeField;
        
        private string dateRangeColumnNameField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.CompositeFilter compositeFilterField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.AdvancedFilters advancedFiltersField;
        
        private bool sendDetailInNotificationField;
        
        private bool isActionRequiredField;
        
        private Zalvofen.RenreTro.BusinessService.EntityObjects.DataMonitorActionWhen actionWhenField;
        
        private string actionCommandField;
        
        private string actionCommandArgumentsField;
        
        private bool archiveBeforeTerminateField;
        
        private bool sendPayloadInNotificationField;
        
        private int restrictNumberOfRetriesField;
        
        private string commaSeperatedContextPropertiesField;
        
        private int ageField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public int messageWarningCount {
            get {
                return this.messageWarningCountField;
            }
            set {
                this.messageWarningCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.MinMessagesOperator messageWarningOperator {
            get {
                return this.messageWarningOperatorField;
            }
            set {
                this.messageWarningOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int messageErrorCount {
            get {
                return this.messageErrorCountField;
            }
            set {
                this.messageErrorCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.MinMessagesOperator messageErrorOperator {
            get {
                return this.messageErrorOperatorField;
            }
            set {
                this.messageErrorOperatorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.DataMonitorQueryType queryType {
            get {
                return this.queryTypeField;
            }
            set {
                this.queryTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=6)]
        public string querySubType {
            get {
                return this.querySubTypeField;
            }
            set {
                this.querySubTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string dateRangeColumnName {
            get {
                return this.dateRangeColumnNameField;
            }
            set {
                this.dateRangeColumnNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.CompositeFilter compositeFilter {
            get {
                return this.compositeFilterField;
            }
            set {
                this.compositeFilterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.AdvancedFilters advancedFilters {
            get {
                return this.advancedFiltersField;
            }
            set {
                this.advancedFiltersField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public bool sendDetailInNotification {
            get {
                return this.sendDetailInNotificationField;
            }
            set {
                this.sendDetailInNotificationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public bool isActionRequired {
            get {
                return this.isActionRequiredField;
            }
            set {
                this.isActionRequiredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public Zalvofen.RenreTro.BusinessService.EntityObjects.DataMonitorActionWhen actionWhen {
            get {
                return this.actionWhenField;
            }
            set {
                this.actionWhenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string actionCommand {
            get {
                return this.actionCommandField;
            }
            set {
                this.actionCommandField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string actionCommandArguments {
            get {
                return this.actionCommandArgumentsField;
            }
            set {
                this.actionCommandArgumentsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public bool archiveBeforeTerminate {
            get {
                return this.archiveBeforeTerminateField;
            }
            set {
                this.archiveBeforeTerminateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public bool sendPayloadInNotification {
            get {
                return this.sendPayloadInNotificationField;
            }
            set {
                this.sendPayloadInNotificationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public int restrictNumberOfRetries {
            get {
                return this.restrictNumberOfRetriesField;
            }
            set {
                this.restrictNumberOfRetriesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string commaSeperatedContextProperties {
            get {
                return this.commaSeperatedContextPropertiesField;
            }
            set {
                this.commaSeperatedContextPropertiesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public int age {
            get {
                return this.ageField;
            }
            set {
                this.ageField = value;
            }
        }
    }
}

#pragma warning restore 1591
