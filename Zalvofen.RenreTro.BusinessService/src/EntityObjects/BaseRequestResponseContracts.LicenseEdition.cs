// Members of data contracts that the Alert folder reads.
// The contracts themselves stand in BaseRequestResponseContracts.cs; these are their other partial halves.
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    public partial class BizTalkEnvironmentSetting { [DataMember(EmitDefaultValue = false)] public RenreTroLicenseEdition licenseEdition { get; set; } }
}
