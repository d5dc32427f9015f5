using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects {
    
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name="DataMonitorResult", Namespace="http://www.zalvofen.example/renretro/schemas/entity/scheduler/1.0")]
    public class DataMonitorResult : object, IExtensibleDataObject {
        
        private ExtensionDataObject extensionDataField;
        
        private int idField;
        
        private string environmentIdField;
        
        private int scheduleIdField;
        
        private int scheduleActivityIdField;

        private int dataMonitorTaskIdField;
        
        private string scheduleNameField;
        
        private string fromDateField;
        
        private string toDateField;
        
        private int messageWarningCountField;
        
        private MinMessagesOperator messageWarningOperatorField;
        
        private int messageErrorCountField;
        
        private MinMessagesOperator messageErrorOperatorField;

        private int actualCountField;
        
        private DataMonitorQueryType queryTypeField;
        
        private string querySubTypeField;
        
        private string dateRangeColumnNameField;
        
        private CompositeFilter compositeFilterField;
        
        private AdvancedFilters advancedFiltersField;
        
        private DataMonitoringStatus monitorStatusField;
        
        private string monitorResultField;
        
        private string exceptionField;
        
        private bool sendDetailInNotificationField;
        
        private bool isTaskActionTakenField;
        
        private DataMonitorTaskResultActions taskResultActionsField;
        
        private string executionIdField;
        
        private int ageField;
        
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true)]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=1)]
        public string environmentId {
            get {
                return this.environmentIdField;
            }
            set {
                this.environmentIdField = value;
            }
        }
        
        [DataMemberAttribute(Order=2)]
        public int scheduleId {
            get {
                return this.scheduleIdField;
            }
            set {
                this.scheduleIdField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=3)]
        public int scheduleActivityId {
            get {
                return this.scheduleActivityIdField;
            }
            set {
                this.scheduleActivityIdField = value;
            }
        }
        
        [DataMemberAttribute(Order=4)]
        public int dataMonitorTaskId {
            get {
                return this.dataMonitorTaskIdField;
            }
            set {
                this.dataMonitorTaskIdField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string scheduleName {
            get {
                return this.scheduleNameField;
            }
            set {
                this.scheduleNameField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string fromDate {
            get {
                return this.fromDateField;
            }
            set {
                this.fromDateField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string toDate {
            get {
                return this.toDateField;
            }
            set {
                this.toDateField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=8)]
        public int messageWarningCount {
            get {
                return this.messageWarningCountField;
            }
            set {
                this.messageWarningCountField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=9)]
        public MinMessagesOperator messageWarningOperator {
            get {
                return this.messageWarningOperatorField;
            }
            set {
                this.messageWarningOperatorField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=10)]
        public int messageErrorCount {
            get {
                return this.messageErrorCountField;
            }
            set {
                this.messageErrorCountField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=11)]
        public MinMessagesOperator messageErrorOperator {
            get {
                return this.messageErrorOperatorField;
            }
            set {
                this.messageErrorOperatorField = value;
            }
        }
        
        [DataMemberAttribute(Order=12)]
        public int actualCount {
            get {
                return this.actualCountField;
            }
            set {
                this.actualCountField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, Order=13)]
        public DataMonitorQueryType queryType {
            get {
                return this.queryTypeField;
            }
            set {
                this.queryTypeField = value;
            }
        }
        
        [DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=14)]
        public string querySubType {
            get {
                return this.querySubTypeField;
            }
            set {
                this.querySubTypeField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string dateRangeColumnName {
            get {
                return this.dateRangeColumnNameField;
            }
            set {
                this.dateRangeColumnNameField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public CompositeFilter compositeFilter {
            get {
                return this.compositeFilterField;
            }
            set {
                this.compositeFilterField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public AdvancedFilters advancedFilters {
            get {
                return this.advancedFiltersField;
            }
            set {
                this.advancedFiltersField = value;
            }
        }
        
        [DataMemberAttribute(Order=18)]
        public DataMonitoringStatus monitorStatus {
            get {
                return this.monitorStatusField;
            }
            set {
                this.monitorStatusField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string monitorResult {
            get {
                return this.monitorResultField;
            }
            set {
                this.monitorResultField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string exception {
            get {
                return this.exceptionField;
            }
            set {
                this.exceptionField = value;
            }
        }
        
        [DataMemberAttribute(Order=21)]
        public bool sendDetailInNotification {
            get {
                return this.sendDetailInNotificationField;
            }
            set {
                this.sendDetailInNotificationField = value;
            }
        }
        
        [DataMemberAttribute(Order=22)]
        public bool isTaskActionTaken {
            get {
                return this.isTaskActionTakenField;
            }
            set {
                this.isTaskActionTakenField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public DataMonitorTaskResultActions taskResultActions {
            get {
                return this.taskResultActionsField;
            }
            set {
                this.taskResultActionsField = value;
            }
        }
        
        [DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string executionId {
            get {
                return this.executionIdField;
            }
            set {
                this.executionIdField = value;
            }
        }
        
        [DataMemberAttribute(Order=25)]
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
