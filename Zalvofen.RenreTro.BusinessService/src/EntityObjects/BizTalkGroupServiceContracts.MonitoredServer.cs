using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    // Members the Main.Rest callers read that the contracts lack.
    public partial class MoniteredServer
    {
        [DataMember(EmitDefaultValue = false)]
        public string environmentId { get; set; }
    }
}
