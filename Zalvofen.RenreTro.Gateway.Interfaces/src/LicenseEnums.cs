/*
 * Enumerations shared by the licensing data contracts for environment type, edition and server
 * edition. Each member is serialized by its own name.
 */
namespace Zalvofen.RenreTro.Gateway.Interfaces
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [DataContract(Name="EnvironmentType", Namespace="http://www.licensing.example/renretro/license/schemas/entity/1.0"), GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum EnvironmentType
    {
        /// <summary>
        /// Unknown is the first member and so has the value 0. An unset field of any of these enums
        /// therefore reads as Unknown.
        /// </summary>
        [EnumMember]
        Unknown,
        [EnumMember]
        Production,
        [EnumMember]
        NonProduction,
        [EnumMember]
        DRorStaging
    }

    [DataContract(Name="EnterpriseEdition", Namespace="http://www.licensing.example/renretro/license/schemas/entity/1.0"), GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum EnterpriseEdition
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Bronze,
        [EnumMember]
        Silver,
        [EnumMember]
        Gold,
        [EnumMember]
        Platinum
    }

    /// <summary>
    /// Because EnumMember gives no Value, the wire form is the member name. Renaming a member
    /// changes what is sent and accepted, while reordering changes only the numeric values.
    /// </summary>
    [DataContract(Name="BizTalkServerEdition", Namespace="http://www.licensing.example/renretro/license/schemas/entity/1.0"), GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum BizTalkServerEdition
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Developer,
        [EnumMember]
        Branch,
        [EnumMember]
        Standard,
        [EnumMember]
        Enterprise
    }
}
