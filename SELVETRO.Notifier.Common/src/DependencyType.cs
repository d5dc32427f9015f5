using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "DependencyType", Namespace = "http://www.alarms.example/alarms/notification/basetypes")]
    public enum DependencyType
    {
        [EnumMember]
        Visible = 0,
        [EnumMember]
        Enable
    }
}
