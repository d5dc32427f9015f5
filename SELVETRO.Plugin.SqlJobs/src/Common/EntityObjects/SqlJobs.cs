/*
 * A list of SqlJob records that serializes as SqlJobs, with each item named sqlJob.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace SELVETRO.Plugin.SqlJobs.Common.EntityObjects
{
    [CollectionDataContract(ItemName="sqlJob", Name="SqlJobs", Namespace = "http://www.zalvofen.example/renretro/schemas/plugin/SqlJob")]
    public class SqlJobs : List<SqlJob>
    {
    }
}
