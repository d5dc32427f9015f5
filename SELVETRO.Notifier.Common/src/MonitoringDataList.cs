/*
 * Collection contract for the outermost list of MonitoringData items, each written as a
 * monitoringData element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [CollectionDataContract(Name = "MonitoringDataList", Namespace = "http://www.zalvofen.example/renretro/schemas/entity/alert/1.0",
            ItemName = "monitoringData")]
    public class MonitoringDataList : List<MonitoringData>
    {
    }
}
