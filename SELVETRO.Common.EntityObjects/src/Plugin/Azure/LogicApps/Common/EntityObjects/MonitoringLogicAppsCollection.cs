/*
 * A list of MonitoringLogicApps serialized under the MonitoringLogicAppsCollection contract. Each
 * element is written as monitoringLogicApps, in the same schema namespace as LogicAppsCollection.
 */
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects
{
    [CollectionDataContract(Name = "MonitoringLogicAppsCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/AzureServices/LogicApps/1.0", ItemName = "monitoringLogicApps")]
    public class MonitoringLogicAppsCollection : List<MonitoringLogicApps>
    { }
}
