/*
 * Classifies performance counter readings as averaged or current; AverageTimer32 and Snapshot are
 * aliases.
 */
using Zalvofen.RenreTro.Analytics.Aspects;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.PerfDataSvc
{
    public enum PerfCounterType
    {
        Average=0,
        Current=1,
        AverageTimer32 = Average,
        Snapshot = Current
    }
}
