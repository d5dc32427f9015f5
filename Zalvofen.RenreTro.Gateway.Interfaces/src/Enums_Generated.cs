namespace Zalvofen.RenreTro.Gateway.Interfaces
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0"), DataContract(Name="LicenseAction", Namespace="http://www.licensing.example/renretro/license/schemas/entity/1.0")]
    public enum LicenseAction
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Activated,
        [EnumMember]
        Deactivated,
        [EnumMember]
        Activate,
        [EnumMember]
        Deactivate
    }

    [DataContract(Name="LicenseEdition", Namespace="http://www.licensing.example/renretro/license/schemas/entity/1.0"), GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum LicenseEdition
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Standard,
        [EnumMember]
        Enterprise
    }

    [DataContract(Name="LicenseType", Namespace="http://www.licensing.example/renretro/license/schemas/entity/1.0"), GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum LicenseType
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Perpetual,
        [EnumMember]
        Subscription,
        [EnumMember]
        Trial,
        [EnumMember]
        Partner,
        [EnumMember]
        ProductSpecialist
    }

    [DataContract(Name="ProductLicenseType", Namespace="http://www.licensing.example/renretro/license/schemas/entity/1.0"), GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum ProductLicenseType
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Trial,
        [EnumMember]
        Commercial,
        [EnumMember]
        Partner,
        [EnumMember]
        ProductSpecialist,
        [EnumMember]
        NoS,
        [EnumMember]
        TrialNoS
    }

    [DataContract(Name="ProductName", Namespace="http://www.licensing.example/renretro/license/schemas/entity/1.0"), GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    public enum ProductName
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        RenreTro,
        [EnumMember]
        NoSAddin
    }
}
