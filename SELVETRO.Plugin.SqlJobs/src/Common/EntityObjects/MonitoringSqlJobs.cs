/*
 * A list of monitoring job records that serializes as a MonitoringSqlJobs element with one sqlJob
 * element per item.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace SELVETRO.Plugin.SqlJobs.Common.EntityObjects
{   
    [CollectionDataContract(ItemName="sqlJob", Name="MonitoringSqlJobs", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/SqlJob")]
    public class MonitoringSqlJobs : List<MonitoringSqlJob>
    {
    }
}
