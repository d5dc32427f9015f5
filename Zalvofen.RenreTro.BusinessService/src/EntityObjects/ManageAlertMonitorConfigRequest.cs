using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "ManageAlertMonitorConfigRequest", Namespace = "http://www.vendor.example/renretro/schemas/service/alert/1.0")]
    public class ManageAlertMonitorConfigRequest : BaseRequest
    {
        private UserAlarm userAlarmField;
        private string monitorGroupTypeField;

        private string monitorGroupNameField;

        private string monitorNameField;

        private string serializedMonitorConfigField;

        private string commentField;

        private ManageOperation operationField;

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public UserAlarm userAlarm
        {
            get
            {
                return this.userAlarmField;
            }
            set
            {
                this.userAlarmField = value;
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public string monitorGroupType
        {
            get
            {
                return this.monitorGroupTypeField;
            }
            set
            {
                this.monitorGroupTypeField = value;
            }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)]
        public string monitorGroupName
        {
            get
            {
                return this.monitorGroupNameField;
            }
            set
            {
                this.monitorGroupNameField = value;
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string monitorName
        {
            get
            {
                return this.monitorNameField;
            }
            set
            {
                this.monitorNameField = value;
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 4)]
        public string serializedMonitorConfig
        {
            get
            {
                return this.serializedMonitorConfigField;
            }
            set
            {
                this.serializedMonitorConfigField = value;
            }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 5)]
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

        [DataMember(IsRequired = true, Order = 6)]
        public ManageOperation operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }
    }
}
