namespace Zalvofen.RenreTro.Gateway.Interfaces
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/license/schemas/entity/1.0")]
    public enum CommercialLicenseType
    {
        [EnumMember]
        Unknown = 0,

        [EnumMember]
        NotApplicable = 1,

        [EnumMember]
        Perpetual = 2,
        [EnumMember]
        Subscription = 3
    }
}
