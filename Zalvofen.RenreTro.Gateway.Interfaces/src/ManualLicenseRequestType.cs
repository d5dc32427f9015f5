namespace Zalvofen.RenreTro.Gateway.Interfaces
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum ManualLicenseRequestType
    {
        [EnumMember]
        Unknown = 0,

        [EnumMember]
        Activation = 1,

        [EnumMember]
        Deactivation = 2,
    }
}
