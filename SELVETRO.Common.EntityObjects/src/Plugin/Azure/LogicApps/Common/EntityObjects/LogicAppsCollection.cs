/*
 * A serializable list of AzureLogicApps items. The data contract writes it as LogicAppsCollection,
 * with each element named logicApps, and it keeps all List behaviour unchanged.
 */
using SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.LogicApps.Common.EntityObjects
{
    [CollectionDataContract(Name = "LogicAppsCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/AzureServices/LogicApps/1.0", ItemName = "logicApps")]
    public class LogicAppsCollection : List<AzureLogicApps>
    { }
}
