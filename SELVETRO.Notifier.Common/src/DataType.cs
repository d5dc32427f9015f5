using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "DataType", Namespace = "http://www.alarms.example/alarms/notification/basetypes")]
    public enum DataType
    {
        [EnumMember]
        integer = 0,
        [EnumMember]
        boolean,
        [EnumMember]
        @string
    }
}
