/*
 * Extends the counter description with an expanded id, an environment GUID and an instance name.
 */
using System;
namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    internal class in_DtaCounters_Expanded : in_DtaCounterMaster
    {
        internal int DtaCounterExpandedId { get; set; }
        internal Guid EnvironmentId { get; set; }
        internal string InstanceName { get; set; }
    }
}
