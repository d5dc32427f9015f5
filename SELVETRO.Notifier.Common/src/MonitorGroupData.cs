/*
 * Data contract for a named container of monitor groups that carries its own status and
 * auto-correction flag; MonitoringData holds one of these.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [DataContract(Name = "MonitorGroupData", Namespace = "http://www.zalvofen.example/renretro/schemas/entity/alert/1.0")]
    public class MonitorGroupData : IExtensibleDataObject
    {
        #region IExtensibleDataObject member

        public ExtensionDataObject ExtensionData { get; set; }

        #endregion
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string name { get; set; }

        [DataMember(Order = 1)]
        public MonitorStatus monitorStatus { get; set; }

        [DataMember(Order = 2)]
        public bool isAutoCorrected { get; set; }

        /// <summary>
        /// A null monitorGroups makes serialisation throw, since the member is required but may not
        /// emit its default.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public MonitorGroups monitorGroups { get; set; }
    }
}
