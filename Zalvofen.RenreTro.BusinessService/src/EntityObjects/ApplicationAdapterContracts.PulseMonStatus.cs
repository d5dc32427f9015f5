/*
 * Adds an optional pulseMonStatus member to the serialized PulseMonSetting contract.
 */
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    public partial class PulseMonSetting
    {
        /// <summary>
        /// Omitted from serialized output whenever the status holds its default value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public PulseMonStatus pulseMonStatus { get; set; }
    }
}
