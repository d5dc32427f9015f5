/*
 * Samples total processor load on a named machine over about one second and returns it as a
 * whole-number percentage.
 */
using System.Diagnostics;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.PerfCounter
{
    class Environment
    {
        internal static CPUUsage GetCPUUsage(string serverName)
        {
            PerformanceCounter cpuCounter = new PerformanceCounter
            {
                CategoryName = "Processor",
                CounterName = "% Processor Time",
                InstanceName = "_Total",
                MachineName = serverName
            };
            // A rate counter needs two samples; the first reading is always zero.
            cpuCounter.NextValue();
            // The second reading averages load across this one-second gap, so each call blocks its
            // thread that long.
            System.Threading.Thread.Sleep(1000);
            float cpuValue = cpuCounter.NextValue();
            // Convert.ToInt32 rounds to the nearest integer with ties to even, so 42.5 becomes 42
            // and 43.5 becomes 44.
            CPUUsage usage = new CPUUsage
            {
                currentPercentage = System.Convert.ToInt32(cpuValue)
            };
            return usage;
        }
    }
}
