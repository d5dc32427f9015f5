namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM {
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident")]
    public partial class IncidentAction {
        
        private ActionStatus actionStatusField;
        
        private bool actionStatusFieldSpecified;
        
        private string actionCommandField;
        
        private string dnsNameField;
        
        private ActionType actionTypeField;
        
        private bool actionTypeFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ActionStatus ActionStatus {
            get {
                return this.actionStatusField;
            }
            set {
                this.actionStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActionStatusSpecified {
            get {
                return this.actionStatusFieldSpecified;
            }
            set {
                this.actionStatusFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ActionCommand {
            get {
                return this.actionCommandField;
            }
            set {
                this.actionCommandField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.hp.com/ism/ServiceTransition/ConfigurationManagement/1/Node", Order=2)]
        public string DnsName {
            get {
                return this.dnsNameField;
            }
            set {
                this.dnsNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ActionType ActionType {
            get {
                return this.actionTypeField;
            }
            set {
                this.actionTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActionTypeSpecified {
            get {
                return this.actionTypeFieldSpecified;
            }
            set {
                this.actionTypeFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident")]
    public partial class OperationsExtension {
        
        private string applicationField;
        
        private string objectField;
        
        private System.DateTime stateChangeTimeField;
        
        private bool stateChangeTimeFieldSpecified;
        
        private System.DateTime creationTimeField;
        
        private bool creationTimeFieldSpecified;
        
        private System.DateTime receivedTimeField;
        
        private bool receivedTimeFieldSpecified;
        
        private long numberOfDuplicatesField;
        
        private bool numberOfDuplicatesFieldSpecified;
        
        private string correlationKeyField;
        
        private string acknowledgeCorrelationKeyField;
        
        private bool conditionMatchedField;
        
        private bool conditionMatchedFieldSpecified;
        
        private IncidentAction automaticActionField;
        
        private IncidentAction operatorActionField;
        
        private EscalationStatus escalationStatusField;
        
        private bool escalationStatusFieldSpecified;
        
        private string sourceField;
        
        private long numberOfAnnotationsField;
        
        private bool numberOfAnnotationsFieldSpecified;
        
        private string originalEventField;
        
        private CustomAttribute[] customAttributesField;
        
        private ActionStatus automaticActionStatusField;
        
        private bool automaticActionStatusFieldSpecified;
        
        private ActionStatus operatorActionStatusField;
        
        private bool operatorActionStatusFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Object {
            get {
                return this.objectField;
            }
            set {
                this.objectField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public System.DateTime StateChangeTime {
            get {
                return this.stateChangeTimeField;
            }
            set {
                this.stateChangeTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StateChangeTimeSpecified {
            get {
                return this.stateChangeTimeFieldSpecified;
            }
            set {
                this.stateChangeTimeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public System.DateTime CreationTime {
            get {
                return this.creationTimeField;
            }
            set {
                this.creationTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CreationTimeSpecified {
            get {
                return this.creationTimeFieldSpecified;
            }
            set {
                this.creationTimeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime ReceivedTime {
            get {
                return this.receivedTimeField;
            }
            set {
                this.receivedTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReceivedTimeSpecified {
            get {
                return this.receivedTimeFieldSpecified;
            }
            set {
                this.receivedTimeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public long NumberOfDuplicates {
            get {
                return this.numberOfDuplicatesField;
            }
            set {
                this.numberOfDuplicatesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfDuplicatesSpecified {
            get {
                return this.numberOfDuplicatesFieldSpecified;
            }
            set {
                this.numberOfDuplicatesFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string CorrelationKey {
            get {
                return this.correlationKeyField;
            }
            set {
                this.correlationKeyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string AcknowledgeCorrelationKey {
            get {
                return this.acknowledgeCorrelationKeyField;
            }
            set {
                this.acknowledgeCorrelationKeyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool ConditionMatched {
            get {
                return this.conditionMatchedField;
            }
            set {
                this.conditionMatchedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConditionMatchedSpecified {
            get {
                return this.conditionMatchedFieldSpecified;
            }
            set {
                this.conditionMatchedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public IncidentAction AutomaticAction {
            get {
                return this.automaticActionField;
            }
            set {
                this.automaticActionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public IncidentAction OperatorAction {
            get {
                return this.operatorActionField;
            }
            set {
                this.operatorActionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public EscalationStatus EscalationStatus {
            get {
                return this.escalationStatusField;
            }
            set {
                this.escalationStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EscalationStatusSpecified {
            get {
                return this.escalationStatusFieldSpecified;
            }
            set {
                this.escalationStatusFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public long NumberOfAnnotations {
            get {
                return this.numberOfAnnotationsField;
            }
            set {
                this.numberOfAnnotationsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfAnnotationsSpecified {
            get {
                return this.numberOfAnnotationsFieldSpecified;
            }
            set {
                this.numberOfAnnotationsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string OriginalEvent {
            get {
                return this.originalEventField;
            }
            set {
                this.originalEventField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=15)]
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public CustomAttribute[] CustomAttributes {
            get {
                return this.customAttributesField;
            }
            set {
                this.customAttributesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public ActionStatus AutomaticActionStatus {
            get {
                return this.automaticActionStatusField;
            }
            set {
                this.automaticActionStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AutomaticActionStatusSpecified {
            get {
                return this.automaticActionStatusFieldSpecified;
            }
            set {
                this.automaticActionStatusFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public ActionStatus OperatorActionStatus {
            get {
                return this.operatorActionStatusField;
            }
            set {
                this.operatorActionStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OperatorActionStatusSpecified {
            get {
                return this.operatorActionStatusFieldSpecified;
            }
            set {
                this.operatorActionStatusFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/IncidentExtensions")]
    public partial class IncidentExtensionsType {
        
        private OperationsExtension operationsExtensionField;
        
        private string changeTypeField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident", Order=0)]
        public OperationsExtension OperationsExtension {
            get {
                return this.operationsExtensionField;
            }
            set {
                this.operationsExtensionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/Incident/Chang" +
            "e", Order=1)]
        public string ChangeType {
            get {
                return this.changeTypeField;
            }
            set {
                this.changeTypeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident")]
    public partial class Incident : IncidentBase {
        
        private IncidentExtensionsType extensionsField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IncidentExtensionsType Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IncidentBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Incident))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkItem))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/Common/1/WorkItem")]
    public abstract partial class WorkItemBase {
        
        private AssignedOperator assignedOperatorField;
        
        private PrimaryAssignmentGroup primaryAssignmentGroupField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AssignedOperator AssignedOperator {
            get {
                return this.assignedOperatorField;
            }
            set {
                this.assignedOperatorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PrimaryAssignmentGroup PrimaryAssignmentGroup {
            get {
                return this.primaryAssignmentGroupField;
            }
            set {
                this.primaryAssignmentGroupField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Incident))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident")]
    public partial class IncidentBase : WorkItemBase {
        
        private string incidentIDField;
        
        private string titleField;
        
        private string descriptionField;
        
        private string lifecycleStateField;
        
        private string severityField;
        
        private string solutionField;
        
        private string categoryField;
        
        private string subCategoryField;
        
        private string productTypeField;
        
        private string problemTypeField;
        
        private string collaborationModeField;
        
        private ConfigurationItemReferenceType affectedCIField;
        
        private ConfigurationItemReferenceType emittingCIField;
        
        private NodeReferenceType emittingNodeField;
        
        private RequesterReference requesterReferenceField;
        
        private string typeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string IncidentID {
            get {
                return this.incidentIDField;
            }
            set {
                this.incidentIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string LifecycleState {
            get {
                return this.lifecycleStateField;
            }
            set {
                this.lifecycleStateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Solution {
            get {
                return this.solutionField;
            }
            set {
                this.solutionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string SubCategory {
            get {
                return this.subCategoryField;
            }
            set {
                this.subCategoryField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string ProductType {
            get {
                return this.productTypeField;
            }
            set {
                this.productTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string ProblemType {
            get {
                return this.problemTypeField;
            }
            set {
                this.problemTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string CollaborationMode {
            get {
                return this.collaborationModeField;
            }
            set {
                this.collaborationModeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public ConfigurationItemReferenceType AffectedCI {
            get {
                return this.affectedCIField;
            }
            set {
                this.affectedCIField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public ConfigurationItemReferenceType EmittingCI {
            get {
                return this.emittingCIField;
            }
            set {
                this.emittingCIField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public NodeReferenceType EmittingNode {
            get {
                return this.emittingNodeField;
            }
            set {
                this.emittingNodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public RequesterReference RequesterReference {
            get {
                return this.requesterReferenceField;
            }
            set {
                this.requesterReferenceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "3.0.4506.30")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.hp.com/ism/ServiceOperation/Common/1/WorkItem")]
    public abstract partial class WorkItem : WorkItemBase {
        
        private Extensions extensionsField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.hp.com/ism/Common/1/Common", Order=0)]
        public Extensions Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }
    }
}
