/*
 * Top-level data contract for one monitoring snapshot, holding the group type, overall status,
 * auto-correction flag, the nested group data and the last execution time as text.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [DataContract(Name = "MonitoringData", Namespace = "http://www.zalvofen.example/renretro/schemas/entity/alert/1.0")]
    public class MonitoringData : IExtensibleDataObject
    {
        #region IExtensibleDataObject member

        public ExtensionDataObject ExtensionData { get; set; }

        #endregion
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string monitorGroupType { get; set; }
        [DataMember(Order = 2)]
        public bool isAutoCorrected { get; set; }
        /// <summary>
        /// With no Order it is written before isAutoCorrected despite its position, giving the
        /// order monitorGroupType, monitorStatus, isAutoCorrected, monitorGroupData,
        /// lastExecutionTime.
        /// </summary>
        [DataMember(IsRequired = true)]
        public MonitorStatus monitorStatus { get; set; }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public MonitorGroupData monitorGroupData { get; set; }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 4)]
        public string lastExecutionTime { get; set; }
    }
}
