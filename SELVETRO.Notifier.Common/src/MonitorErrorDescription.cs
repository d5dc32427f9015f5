/*
 * A key and value pair with a count, listed under an Issue as one detail of a monitoring error.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    public class MonitorErrorDescription
    {
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string key { get; set; }
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string value { get; set; }
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public int count { get; set; }
    }
}
