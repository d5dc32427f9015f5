using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "InputType", Namespace = "http://www.alarms.example/alarms/notification/basetypes")]
    public enum InputType
    {
        [EnumMember]
        text = 0,
        [EnumMember]
        email,
        [EnumMember]
        password,
        [EnumMember]
        number,
        [EnumMember]
        time,
        [EnumMember]
        url,
        [EnumMember]
        datetime,
        [EnumMember]
        date,
        [EnumMember]
        month,
        [EnumMember]
        week
    }
}
