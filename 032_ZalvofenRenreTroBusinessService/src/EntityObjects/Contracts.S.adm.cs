// Members of data contracts that the Alert folder reads (written from its callers).
// The contracts themselves stand in Contracts.A.Common.cs; these are their other partial halves.
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    public partial class BizTalkEnvironmentSetting { [DataMember(EmitDefaultValue = false)] public RenreTroLicenseEdition licenseEdition { get; set; } }
}
