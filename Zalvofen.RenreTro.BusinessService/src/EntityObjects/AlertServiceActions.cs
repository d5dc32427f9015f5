using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "UpdateUserAlarmRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public class UpdateUserAlarmRequest : BaseRequest
    {

        private UserAlarm alarmField;

        private string commentField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public UserAlarm alarm
        {
            get
            {
                return this.alarmField;
            }
            set
            {
                this.alarmField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public string comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "MangeAlarmOperationRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public class MangeAlarmOperationRequest : BaseRequest
    {

        private AlarmOperationType alarmOperationField;

        private StringList alarmListField;

        private bool isAlarmDisabledField;

        private string commentField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public AlarmOperationType alarmOperation
        {
            get
            {
                return this.alarmOperationField;
            }
            set
            {
                this.alarmOperationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public StringList alarmList
        {
            get
            {
                return this.alarmListField;
            }
            set
            {
                this.alarmListField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order = 2)]
        public bool isAlarmDisabled
        {
            get
            {
                return this.isAlarmDisabledField;
            }
            set
            {
                this.isAlarmDisabledField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 3)]
        public string comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CloneUserAlarmRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public class CloneUserAlarmRequest : BaseRequest
    {

        private string alarmIdField;

        private string newAlarmNameField;

        private bool cloneArtifactsMappingsField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string newAlarmName
        {
            get
            {
                return this.newAlarmNameField;
            }
            set
            {
                this.newAlarmNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, Order = 2)]
        public bool cloneArtifactsMappings
        {
            get
            {
                return this.cloneArtifactsMappingsField;
            }
            set
            {
                this.cloneArtifactsMappingsField = value;
            }
        }
    }

    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "StopAlertMaintenanceRequest", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/service/alert/1.0")]
    public class StopAlertMaintenanceRequest : BaseRequest
    {

        private string maintenanceIdField;

        private string commentField;

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string maintenanceId
        {
            get
            {
                return this.maintenanceIdField;
            }
            set
            {
                this.maintenanceIdField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                this.commentField = value;
            }
        }
    }
}
