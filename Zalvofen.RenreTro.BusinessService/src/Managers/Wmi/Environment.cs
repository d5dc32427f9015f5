/*
 * Reads inventory and health data from a local or remote Windows machine through WMI and
 * performance counters, and maps result rows into the service's entity objects. Every WMI read
 * uses a new WmiManager, and its result collection is enumerated here, so query errors can surface
 * inside the loops. Where a class normally yields one row, most loops keep the last row. Some
 * methods catch every exception and return null, while others let failures reach the caller.
 * Cluster lookups chain two MSCluster queries: the network name found for a virtual server name is
 * then used to list the nodes that can own it.
 */
#region using directives

using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Management;
using System.Linq;
using System.Diagnostics;
using OperatingSystem = Zalvofen.RenreTro.BusinessService.EntityObjects.OperatingSystem;

#endregion

namespace Zalvofen.RenreTro.BusinessService.Managers.Wmi
{
    internal class Environment
    {
        /// <summary>
        /// Returns manufacturer, model, memory and processor list for serverName, or null when the
        /// query throws or finds no row. The CPU list comes from a second query through GetCPUs,
        /// which returns null on its own failure, so cpus can be null while the other fields are
        /// filled.
        /// </summary>
        internal static Hardware GetHardwareDetails(string serverName)
        {
            Hardware hardware = null;

            try
            {
                WmiManager wmiManager = new WmiManager();

                ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("CIMV2", serverName, "SELECT Manufacturer,Model,TotalPhysicalMemory FROM Win32_ComputerSystem");

                hardware = null;

                // Win32_ComputerSystem normally has one row; with more, each iteration replaces
                // hardware and the last row wins.
                foreach (ManagementObject managementObject in managementObjectCollection)
                {                   
                    hardware = new Hardware
                    {
                        manufacturer = Convert.ToString(managementObject["Manufacturer"]).Trim(),                        
                        model = Convert.ToString(managementObject["Model"]).Trim(),
                        physicalMemory = ConvertBytesToGB(managementObject["TotalPhysicalMemory"]),
                        cpus = GetCPUs(serverName)
                    };
                }

                return hardware;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when the query throws or yields no row; otherwise the values of the last
        /// row.
        /// </summary>
        internal static OperatingSystem GetOperatingSystemDetails(string serverName)
        {
            OperatingSystem operatingSystem = null;

            try
            {
                WmiManager wmiManager = new WmiManager();

                ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("CIMV2", serverName, "SELECT Name, Caption, Manufacturer, ServicePackMajorVersion,ServicePackMinorVersion,Version FROM Win32_OperatingSystem");

                operatingSystem = null;

                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    operatingSystem = new OperatingSystem();
                    // Convert.ToString turns a missing value into an empty string, so Trim does
                    // not throw here.
                    var osname = Convert.ToString(managementObject["Name"]).Trim();
                    // Only the part of Name before the first '|' is kept, so "A|B" becomes "A";
                    // Caption is used when Name is empty.
                    osname = !string.IsNullOrEmpty(osname) ? osname.Split('|')[0] : Convert.ToString(managementObject["Caption"]).Trim();
                    operatingSystem.name = osname;
                    operatingSystem.manufacturer = Convert.ToString(managementObject["Manufacturer"]).Trim();
                    operatingSystem.servicePackMajor = Convert.ToString(managementObject["ServicePackMajorVersion"]).Trim();
                    operatingSystem.servicePackMinor = Convert.ToString(managementObject["ServicePackMinorVersion"]).Trim();
                    operatingSystem.version = Convert.ToString(managementObject["Version"]).Trim();
                }

                return operatingSystem;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up one service by exact name and returns null when none matches. No exception is
        /// caught, so connection or query errors reach the caller. A missing process ID becomes 0
        /// through Convert.ToInt32.
        /// </summary>
        internal static NTService GetNTServiceDetails(string serverName, string serviceName)
        {
            // The name is escaped before it goes inside the single-quoted WQL literal, so a quote
            // in it cannot end the literal early.
            string query = string.Format("SELECT Name,DisplayName, ProcessId,StartMode, State, StartName FROM Win32_Service WHERE Name='{0}'", EscapeWqlValue(serviceName));
            
            WmiManager wmiManager = new WmiManager();

            ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("CIMV2", serverName, query);

            NTService ntService = null;

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                ntService = new NTService
                {
                    name = Convert.ToString(managementObject["Name"]).Trim(),
                    serverName = serverName,
                    displayName = Convert.ToString(managementObject["DisplayName"]).Trim(),
                    processId = Convert.ToInt32(managementObject["ProcessId"]),
                    state = ConvertToNTServiceState(managementObject["State"]),
                    startMode = ConvertToNTServiceStartMode(managementObject["StartMode"]),
                    logOnAs = Convert.ToString(managementObject["StartName"]).Trim()
                };
            }

            return ntService;
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped; the reverse order would double the
        /// backslash added for each quote. For example a'b\c becomes a\'b\\c, and null passes
        /// through as null.
        /// </summary>
        private static string EscapeWqlValue(string value)
        {
            if (value == null) return null;
            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// Returns every service the server reports, with the same field mapping as
        /// GetNTServiceDetails; errors are not caught.
        /// </summary>
        internal static NTServices GetNTServices(string serverName)
        {
            WmiManager wmiManager = new WmiManager();

            ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("CIMV2", serverName, "SELECT Name,DisplayName, ProcessId,StartMode, State, StartName FROM Win32_Service");

            NTServices ntServices = new NTServices();

            // The explicitly typed range variable casts each item, because the collection's
            // enumerator is not generic.
            ntServices.AddRange(from ManagementObject queryObj in managementObjectCollection
                                select new NTService
                                {
                                    name = Convert.ToString(queryObj["Name"]).Trim(),
                                    serverName = serverName,
                                    displayName = Convert.ToString(queryObj["DisplayName"]).Trim(),
                                    processId = Convert.ToInt32(queryObj["ProcessId"]),
                                    state = ConvertToNTServiceState(queryObj["State"]),
                                    startMode = ConvertToNTServiceStartMode(queryObj["StartMode"]),
                                    logOnAs = Convert.ToString(queryObj["StartName"]).Trim()
                                });

            return ntServices;
        }

        /// <summary>
        /// Lists local fixed volumes only: the DriveType=3 filter means GetDiskType labels each row
        /// as Local Disk. Sizes are whole gigabytes as text with a " GB" suffix. Errors are not
        /// caught.
        /// </summary>
        internal static Disks GetDisks(string serverName)
        {
            string query = "SELECT * FROM Win32_Volume WHERE DriveType=3";

            WmiManager wmiManager = new WmiManager();

            ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("CIMV2", serverName, query);

            Disks disks = new Disks();

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                // ConvertToGB rounds to whole gigabytes, so the percentage is worked out from
                // rounded figures, and a volume under half a gigabyte gets capacity 0 and a
                // percentage of 0. Integer division then truncates: capacity 200 and free 33 give
                // 3300 / 200 = 16, not 16.5.
                long capacity = ConvertToGB(managementObject["Capacity"]);
                long freeSpace = ConvertToGB(managementObject["FreeSpace"]);
                // This is the free share. For example, capacity 200 and free 50 give 25, which is
                // stored in freeSpacePercentage.
                int freeSpacePercentage = capacity > 0 ? Convert.ToInt32((freeSpace * 100) / capacity) : 0;

                disks.Add(new Disk()
                {
                    driveDeviceID = Convert.ToString(managementObject["DeviceID"]),                    
                    driveLetter = Convert.ToString(managementObject["DriveLetter"]),
                    driveType = GetDiskType(Convert.ToString(managementObject["DriveType"])),
                    fileSystem = Convert.ToString(managementObject["FileSystem"]),
                    volumeName = Convert.ToString(managementObject["Label"]),
                    capacity = capacity.ToString() + " GB",
                    freeSpace = freeSpace.ToString() + " GB",
                    freeSpacePercentage = freeSpacePercentage,
                    freeSpacePercentageFormatted = freeSpacePercentage.ToString() + "%"
                });
            }

            return disks;
        }


        /// <summary>
        /// Returns free and total visible memory in megabytes from the first operating system row,
        /// or null when the query yields none; errors are not caught.
        /// </summary>
        internal static MemoryUsage GetMemoryUsage(string serverName)
        {
            string query = "SELECT * FROM Win32_OperatingSystem";

            WmiManager wmiManager = new WmiManager();

            ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("CIMV2", serverName, query);

            // Returning inside the loop means only the first row is used.
            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                return new MemoryUsage
                {                    
                    freeMemoryInMB = ConvertKBToMB(managementObject["FreePhysicalMemory"]),
                    totalVisibleMemoryInMB = ConvertKBToMB(managementObject["TotalVisibleMemorySize"])
                };
            }

            return null;
        }

        /// <summary>
        /// Builds one CPU entry per Win32_Processor row, keeping the raw values as untrimmed
        /// strings. Any exception gives null rather than a partial list.
        /// </summary>
        private static CPUS GetCPUs(string serverName)
        {
            try
            {
                WmiManager wmiManager = new WmiManager();

                ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("CIMV2", serverName, "SELECT Name,Caption,L2CacheSize,L2CacheSpeed,Manufacturer,MaxClockSpeed FROM Win32_Processor");

                CPUS cpus = new CPUS();
                
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    CPU cpu = new CPU();

                    cpu.name = Convert.ToString(managementObject["Name"]);
                    cpu.caption = Convert.ToString(managementObject["Caption"]);
                    cpu.l2CacheSize = Convert.ToString(managementObject["L2CacheSize"]);
                    cpu.l2CacheSpeed = Convert.ToString(managementObject["L2CacheSpeed"]);
                    cpu.manufacturer = Convert.ToString(managementObject["Manufacturer"]);
                    cpu.maxClockSpeed = Convert.ToString(managementObject["MaxClockSpeed"]);

                    cpus.Add(cpu);
                }

                return cpus;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Divides the byte count by 1024 three times as a decimal and formats it with up to two
        /// decimals: 1610612736 becomes "1.5GB" and 17179869184 becomes "16GB". The decimal
        /// separator follows the current culture.
        /// </summary>
        private static string ConvertBytesToGB(object val)
        {
            decimal ramSize = Convert.ToDecimal(val) / 1024 / 1024 / 1024;
            return string.Format("{0:0.##}GB", ramSize);
        }

        /// <summary>
        /// Compares the State text without regard to case. Only running and stopped are recognised;
        /// any other state, or a missing value, gives Unknown.
        /// </summary>
        private static NTServiceState ConvertToNTServiceState(object val)
        {
            string state = Convert.ToString(val);
            if (state.ToLower() == "running") return NTServiceState.Running;
            if (state.ToLower() == "stopped") return NTServiceState.Stopped;
            return NTServiceState.Unknown;
        }

        /// <summary>
        /// Recognises auto, disabled and manual in any case; every other start mode text, or a
        /// missing value, gives Unknown.
        /// </summary>
        private static NTServiceStartMode ConvertToNTServiceStartMode(object val)
        {
            string startMode = Convert.ToString(val);
            if (startMode.ToLower() == "auto") return NTServiceStartMode.Auto;
            if (startMode.ToLower() == "disabled") return NTServiceStartMode.Disabled;
            if (startMode.ToLower() == "manual") return NTServiceStartMode.Manual;
            return NTServiceStartMode.Unknown;
        }

        /// <summary>
        /// Asks the given name for its own computer name. It is treated as physical only when that
        /// name matches; computer names are compared ignoring case. Failures give false and an
        /// empty out value.
        /// </summary>
        internal static bool IsPhysicalServerName(string virtualServerName, out string physicalServerName)
        {
            try
            {
                WmiManager wmiManager = new WmiManager();

                ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("CIMV2", virtualServerName, "SELECT * FROM Win32_ComputerSystem");
                
                physicalServerName = string.Empty;

                // With several rows the last name wins. With none, the empty string is compared,
                // so the result is false unless virtualServerName is itself empty.
                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    physicalServerName = Convert.ToString(managementObject["Name"]).Trim();
                }
                return string.Equals(physicalServerName, virtualServerName, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception ex)
            {
                physicalServerName = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Returns the Name from the last row, or an empty string when there is none. Unlike
        /// IsPhysicalServerName, query errors are not caught here.
        /// </summary>
        internal static string GetPhysicalServerName(string virtualServerName)
        {
            WmiManager wmiManager = new WmiManager();

            ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("CIMV2", virtualServerName, "SELECT * FROM Win32_ComputerSystem");

            string name = string.Empty;

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                name = Convert.ToString(managementObject["Name"]).Trim();
            }

            return name;
        }

        /// <summary>
        /// Finds the cluster Network Name resource whose private properties hold virtualServerName,
        /// then returns the nodes that can own that resource. Any exception gives null.
        /// </summary>
        internal static List<string> GetPhysicalNodes(string physicalServerName, string virtualServerName)
        {
            try
            {
                string networkName = string.Empty;
                
                WmiManager wmiManager = new WmiManager();

                ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("MSCluster", physicalServerName, "SELECT * FROM MSCluster_Resource WHERE Type='Network Name'");

                foreach (ManagementObject managementObject in managementObjectCollection)
                {
                    string name = Convert.ToString(managementObject["Name"]);
                    // Only string-typed private properties are compared, using exact
                    // case-sensitive equality. The break leaves only the inner loop, so a later
                    // resource that also matches replaces the earlier name.
                    foreach (PropertyData property in ((ManagementBaseObject)managementObject["PrivateProperties"]).Properties)
                    {
                        string propertyVal = (property.Type == CimType.String ? Convert.ToString(property.Value) : string.Empty);
                        if (propertyVal == virtualServerName)
                        {
                            networkName = name.Trim();
                            break;
                        }
                    }
                }

                // When nothing matched, networkName is still empty and the owner query runs with
                // an empty resource name.
                return GetPhyicalNodesFromNetworkName(physicalServerName, networkName);
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Lists the possible owners of the named cluster resource by reading the node part of each
        /// association row.
        /// </summary>
        private static List<string> GetPhyicalNodesFromNetworkName(string serverName, string networkName)
        {
            string query = string.Format("SELECT * FROM MSCluster_ResourceToPossibleOwner WHERE GroupComponent = 'MSCluster_Resource.Name=\"{0}\"'", networkName);

            WmiManager wmiManager = new WmiManager();
            ManagementObjectCollection managementObjectCollection = wmiManager.ExecuteQuery("MSCluster", serverName, query);

            List<string> nodes = new List<string>();

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                string node = Convert.ToString(managementObject["PartComponent"]);
                // PartComponent is an object path such as MSCluster_Node.Name="NODE1". The text
                // after the first '=' is "NODE1", and removing the quotes leaves NODE1. Text after
                // a second '=' is dropped.
                node = node.Split('=')[1];
                node = node.Replace("\"", "");
                nodes.Add(node);
            }

            return nodes;
        }

        /// <summary>
        /// Converts bytes to whole gigabytes. Convert.ToInt32 rounds the double to the nearest
        /// integer, sending halves to the even value, so 1.5 GB gives 2 and 2.5 GB also gives 2.
        /// </summary>
        private static int ConvertToGB(object data)
        {
            return Convert.ToInt32(Convert.ToDouble(data) / Math.Pow(1024, 3));
        }

        /// <summary>
        /// Maps the numeric drive type code to a label; any code other than 0 to 6 also gives
        /// Unknown.
        /// </summary>
        private static string GetDiskType(string diskType)
        {
            switch (diskType)
            {
                case "0":
                    return "Unknown";
                case "1":
                    return "No Root Directory";
                case "2":
                    return "Removable Disk";
                case "3":
                    return "Local Disk";
                case "4":
                    return "Network Drive";
                case "5":
                    return "Compact Disk";
                case "6":
                    return "RAM Disk";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Unboxes the value as ulong, so only a boxed ulong is accepted. It then divides by 1024
        /// and rounds, so 8388608 KB gives 8192 MB.
        /// </summary>
        private static int ConvertKBToMB(object data)
        {
            return Convert.ToInt32(((ulong)data) / Math.Pow(1024, 1));
        }

        /// <summary>
        /// Estimates the busy CPU percentage on serverName from the Process counters for the _Total
        /// and Idle instances. It takes six samples with a 100 ms pause after each and averages the
        /// three highest. Counter errors are not caught.
        /// </summary>
        internal static CPUUsage GetCPUUsage(string serverName)
        {
            PerformanceCounter cpuCounter;
            PerformanceCounter cpuCounterIdle;
           
            cpuCounter = new PerformanceCounter("Process", "% Processor Time", "_Total", serverName);
            cpuCounterIdle = new PerformanceCounter("Process", "% Processor Time", "Idle", serverName);

            // The first NextValue of a rate counter returns 0, so each counter is read once here
            // to set a baseline for the samples that follow.
            cpuCounterIdle.NextValue();
            cpuCounter.NextValue();

            var performanceCounter = new List<float>();
            
            for (int i = 0; i < 6; i++)
            {              
                var cpuCounterValue = cpuCounter.NextValue();
                var cpuCounterIdleValue = cpuCounterIdle.NextValue();
                System.Threading.Thread.Sleep(100);
                // A sample is kept only when total exceeds idle, which also keeps the divisor
                // positive. The busy share is (total - idle) * 100 / total, so total 400 and idle
                // 300 give 25.
                if ((cpuCounterValue - cpuCounterIdleValue) > 0)
                {
                    performanceCounter.Add(((cpuCounterValue - cpuCounterIdleValue) * 100) / cpuCounterValue);                    
                }
            }              
            
            // The sum of the three highest is always divided by 3, even when fewer samples were
            // kept. Two samples of 30 and 20 give 50 / 3, about 16.7, which rounds to 17; no
            // samples give 0.
            var averagePerformance = performanceCounter.OrderByDescending(i => i).Take(3).Aggregate(0f, (current, f) => current + f) / 3;

            return new CPUUsage()
            {
                currentPercentage = Convert.ToInt32(averagePerformance)
            };
        }
    }
}
