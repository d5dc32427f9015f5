/*
 * Collection contract that writes the monitors of a MonitorGroup, each as a monitor element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [CollectionDataContract(Name = "Monitors", Namespace = "http://www.zalvofen.example/renretro/schemas/entity/alert/1.0",
            ItemName = "monitor")]
    public class Monitors : List<Monitor>
    {
    }
}
