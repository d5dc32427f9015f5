/*
 * Collection contract for MonitorGroup items, writing each element as monitorGroups, the same name
 * as the enclosing member in MonitorGroupData.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [CollectionDataContract(Name = "MonitorGroups", Namespace = "http://www.zalvofen.example/renretro/schemas/entity/alert/1.0",
            ItemName = "monitorGroups")]
    public class MonitorGroups : List<MonitorGroup>
    {
    }
}
