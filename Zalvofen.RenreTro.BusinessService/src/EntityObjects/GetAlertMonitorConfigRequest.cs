using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "GetAlertMonitorConfigRequest", Namespace = "http://www.vendor.example/renretro/schemas/service/alert/1.0")]
    public class GetAlertMonitorConfigRequest : BaseRequest
    {
        private UserAlarm userAlarmField;
        private string monitorGroupTypeField;

        private string monitorGroupNameField;

        private string monitorNameField;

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
    }
}
