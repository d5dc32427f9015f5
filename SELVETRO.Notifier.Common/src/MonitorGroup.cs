/*
 * Data contract for a named group of monitors with the group's status and auto-correction flag;
 * instances sit inside MonitorGroups.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [DataContract(Name = "MonitorGroup", Namespace = "http://www.zalvofen.example/renretro/schemas/entity/alert/1.0")]
    public class MonitorGroup : IExtensibleDataObject
    {
        #region IExtensibleDataObject member

        public ExtensionDataObject ExtensionData { get; set; }

        #endregion

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember( Order = 1)]
        public MonitorStatus monitorStatus { get; set; }
        [DataMember(Order = 2)]
        public bool isAutoCorrected { get; set; }

        /// <summary>
        /// Required and not emitted at its default, so serialising a group whose monitors is null
        /// throws.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public Monitors monitors { get; set; }
    }
}
