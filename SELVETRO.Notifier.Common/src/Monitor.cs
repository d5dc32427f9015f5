/*
 * Data contract for one monitor, holding its name, serialized configuration, status,
 * auto-correction flag and the issues it found.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [DataContract(Name = "Monitor", Namespace = "http://www.zalvofen.example/renretro/schemas/entity/alert/1.0")]
    public class Monitor : IExtensibleDataObject
    {
        #region IExtensibleDataObject member

        public ExtensionDataObject ExtensionData { get; set; }

        #endregion

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string serializedConfig { get; set; }

        /// <summary>
        /// Members without Order are written first, alphabetically (name, serializedConfig), then
        /// monitorStatus, isAutoCorrected and issues; issues is left out when null.
        /// </summary>
        [DataMember(Order = 2)]
        public MonitorStatus monitorStatus { get; set; }
        [DataMember(Order = 3)]
        public bool isAutoCorrected { get; set; }
        [DataMember(EmitDefaultValue = false, Order = 4)]
        public Issues issues { get; set; }
    }
}
