/*
 * Reads Windows service details from a server over WMI, maps them into NTService records, and
 * moves services into a requested state through ServiceController. GetNTServices and GetNTService
 * query the same Win32_Service columns, one for every service and one filtered by name. Both turn
 * the raw State and StartMode strings into enums through the two Convert helpers. ManageNTServices
 * treats each record's state as the action to carry out on the named server. RestartNTService and
 * GetNTServiceStatus look a service up on the local machine only and throw ArgumentException when
 * it is not found.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using SELVETRO.Plugin.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Management;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public class NTServicesHandler
    {
        public NTServicesHandler()
        {
        }

        /// <summary>
        /// Builds one NTService per Win32_Service row on serverName. A null ProcessId converts to
        /// 0, null AcceptPause or AcceptStop convert to false, and a null StartName falls back to
        /// Constants.DefaultNTServiceLogOnAs.
        /// </summary>
        internal static NTServices GetNTServices(string serverName)
        {
            NTServices ntServices = new NTServices();

            var query = "SELECT Name,DisplayName, ProcessId,StartMode, State, StartName,AcceptPause,AcceptStop FROM Win32_Service";
            WmiManager wmi = new WmiManager();
            var managementOject = (wmi.ExecuteQuery("CIMV2", serverName, query));
            var services = from queryObj in managementOject.Cast<ManagementObject>() select queryObj;

            ntServices.AddRange(services.Select(queryObj => new NTService()
            {
                name = Convert.ToString(queryObj["Name"]).Trim(),
                serverName = serverName,
                displayName = Convert.ToString(queryObj["DisplayName"]).Trim(),
                processId = Convert.ToInt32(queryObj["ProcessId"]),
                state = ConvertToNTServiceState(queryObj["State"]),
                startMode = ConvertToNTServiceStartMode(queryObj["StartMode"]),
                logOnAs = queryObj["StartName"] != null ? Convert.ToString(queryObj["StartName"]).Trim() : Constants.DefaultNTServiceLogOnAs,
                acceptPause = Convert.ToBoolean(queryObj["AcceptPause"]),
                acceptStop = Convert.ToBoolean(queryObj["AcceptStop"])
            }));

            // The sorted sequence is copied into a new NTServices rather than reordering
            // ntServices in place, so callers get the list ordered by trimmed display name.
            NTServices filteredNtServices = new NTServices();
            filteredNtServices.AddRange(ntServices.OrderBy(objNTServices => objNTServices.displayName).ToArray());

            return filteredNtServices;
        }

        /// <summary>
        /// Runs the same column list as GetNTServices but filters by service Name, and returns the
        /// matching rows in a list.
        /// </summary>
        internal static NTServices GetNTService(string serverName, string ntServiceName)
        {
            NTServices ntServices = new NTServices();

            // Backslashes are doubled before quotes are escaped, so the backslash added for a
            // quote is not doubled again. For example, O'Neil becomes O\'Neil. In the reverse
            // order it would become O\\'Neil, and the quote would end the WQL string. A null name
            // becomes an empty string, giving Name=''.
            string escapedServiceName = (ntServiceName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            string query = string.Format("SELECT Name,DisplayName, ProcessId,StartMode, State, StartName,AcceptPause,AcceptStop FROM Win32_Service where Name='{0}'",escapedServiceName);
            WmiManager wmi = new WmiManager();
            var managementOject = (wmi.ExecuteQuery("CIMV2", serverName, query));
            var services = from queryObj in managementOject.Cast<ManagementObject>() select queryObj;

            ntServices.AddRange(services.Select(queryObj => new NTService()
            {
                name = Convert.ToString(queryObj["Name"]).Trim(),
                serverName = serverName,
                displayName = Convert.ToString(queryObj["DisplayName"]).Trim(),
                processId = Convert.ToInt32(queryObj["ProcessId"]),
                state = ConvertToNTServiceState(queryObj["State"]),
                startMode = ConvertToNTServiceStartMode(queryObj["StartMode"]),
                logOnAs = Convert.ToString(queryObj["StartName"]).Trim(),
                acceptPause = Convert.ToBoolean(queryObj["AcceptPause"]),
                acceptStop = Convert.ToBoolean(queryObj["AcceptStop"])
            }));

            return ntServices;
        }
        /// <summary>
        /// Compares the lower-cased text, so "Running" and "RUNNING" both map to Running. Any value
        /// not in the five listed, including the empty string that Convert.ToString gives for null,
        /// maps to StopPending. For example, "Start Pending" also becomes StopPending.
        /// </summary>
        internal static NTServiceState ConvertToNTServiceState(object val)
        {
            string convertedValue = Convert.ToString(val);

            if (convertedValue.ToLower() == "running")
            {
                return NTServiceState.Running;
            }
            else if (convertedValue.ToLower() == "stopped")
            {
                return NTServiceState.Stopped;
            }
            else if (convertedValue.ToLower() == "paused")
            {
                return NTServiceState.Paused;
            }
            else if (convertedValue.ToLower() == "resume")
            {
                return NTServiceState.Resume;
            }
            else if (convertedValue.ToLower() == "restart")
            {
                return NTServiceState.Restart;
            } else
                return NTServiceState.StopPending;
        }

        /// <summary>
        /// Matching is case-insensitive, so "Auto" maps to Auto. Any value other than auto,
        /// disabled or manual, null included, maps to Delayed.
        /// </summary>
        internal static NTServiceStartMode ConvertToNTServiceStartMode(object val)
        {
            string convertedValue = Convert.ToString(val);
            if (convertedValue.ToLower() == "auto")
            {
                return NTServiceStartMode.Auto;
            }
            else if (convertedValue.ToLower() == "disabled")
            {
                return NTServiceStartMode.Disabled;
            }
            else if (convertedValue.ToLower() == "manual")
            {
                return NTServiceStartMode.Manual;
            } else
                return NTServiceStartMode.Delayed;
        }

        /// <summary>
        /// Each record's state is the action to take, not the current state. Stopped stops the
        /// service, Running starts it, Paused pauses it, Resume continues it, and Restart stops and
        /// then starts it. StopPending and any other value do nothing. WaitForStatus is called
        /// without a timeout, so each case blocks until the target status is reached.
        /// </summary>
        internal static void ManageNTServices(NTServices ntServices, string serverType, string serverName, BizTalkEnvironmentSetting environmentSetting)
        {
            foreach (var ntService in ntServices)
            {
                ServiceController sc = new ServiceController
                {
                    MachineName = serverName,
                    ServiceName = ntService.name
                };

                switch (ntService.state)
                {
                    case NTServiceState.Stopped:
                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped);
                        break;
                    case NTServiceState.Running:
                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running);
                        break;
                    case NTServiceState.Paused:
                        sc.Pause();
                        sc.WaitForStatus(ServiceControllerStatus.Paused);
                        break;
                    case NTServiceState.Resume:
                        sc.Continue();
                        sc.WaitForStatus(ServiceControllerStatus.Running);
                        break;
                    case NTServiceState.Restart:
                        // The stop must finish before Start is called, because
                        // ServiceController.Start throws InvalidOperationException on a service
                        // that is not yet stopped.
                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped);
                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running);
                        break;
                }
            }
        }

        /// <summary>
        /// Finds the service by exact ServiceName among the local machine's services. A stopped
        /// service is started, a running one is stopped and then started, and a paused one is
        /// continued. Each wait is bounded by 20 seconds.
        /// </summary>
        internal static void RestartNTService(string serviceName)
        {
            var service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);

            if (service != null)
            {
                try
                {
                    TimeSpan timeout = TimeSpan.FromMilliseconds(20000);
                    // Pending statuses such as StartPending match no case and leave the service
                    // untouched.
                    switch (service.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            service.Start();
                            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            break;
                        case ServiceControllerStatus.Running:
                            // Stop and start share one 20-second budget. If the stop wait takes
                            // 3,500 ms, the start wait gets 20,000 − 3,500 = 16,500 ms.
                            int millisec1 = Environment.TickCount;

                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

                            int millisec2 = Environment.TickCount;
                            // count the rest of the timeout
                            timeout = TimeSpan.FromMilliseconds(20000 - (millisec2 - millisec1));

                            service.Start();
                            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            break;
                        case ServiceControllerStatus.Paused:
                            service.Continue();
                            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            break;
                    }
                }
                catch (Exception ex)
                {

                    throw ex;
                }
                
            }
            else
            {
                throw new ArgumentException("Couldn't find the service to restart.Please ensure that AppDynamcis Agent is installed or not.");
            }
        }

        /// <summary>
        /// Maps only the Running, Paused and Stopped controller statuses. Every pending status
        /// falls past the switch and is reported as StopPending. A name that is not found throws
        /// ArgumentException instead of returning a state.
        /// </summary>
        internal static NTServiceState GetNTServiceStatus(string serviceName)
        {
            var service = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);

            if (service != null)
            {
                switch (service.Status)
                {
                    case ServiceControllerStatus.Running:
                        return NTServiceState.Running;
                    case ServiceControllerStatus.Paused:
                        return NTServiceState.Paused;
                    case ServiceControllerStatus.Stopped:
                        return NTServiceState.Stopped;
                }
            }
            else
            {
                throw new ArgumentException("Couldn't find the service.Please ensure that AppDynamcis Agent is installed or not.");
            }
            return NTServiceState.StopPending;
        }
    }
}
