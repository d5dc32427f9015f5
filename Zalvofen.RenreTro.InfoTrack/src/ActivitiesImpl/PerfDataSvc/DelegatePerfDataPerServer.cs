/*
 * Declares two per-server performance delegates: an initializer that returns a bool, and a reader
 * that turns one System.Diagnostics.PerformanceCounter into PerfData.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.PerfDataSvc
{
    using Zalvofen.RenreTro.InfoTrack.Utility.DataStructures;
    using System.Diagnostics;

    internal delegate bool DelegatePerfDataPerServerInitialize();
    internal delegate PerfData DelegatePerfDataPerServerGetPerfData(PerformanceCounter counter);
}
