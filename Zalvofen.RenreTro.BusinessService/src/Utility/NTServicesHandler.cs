/*
 * Reads Windows service details from a given server through a WMI query on Win32_Service and turns
 * each row into an NTService, mapping the WMI state and start-mode text to enum values. It can
 * also drive services toward a wanted state with ServiceController. GetNTServices and GetNTService
 * share the same column list and row mapping. ManageNTServices reads each item's state as the
 * action to take, not as its current state. RestartNTService and GetNTServiceStatus work only on
 * services of the local machine, found by exact service name.
 */
using SELVETRO.Plugin.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Linq;
using System.Management;
using System.ServiceProcess;
using Microsoft.Win32;
using BizTalkEnvironmentSetting = Zalvofen.RenreTro.BusinessService.EntityObjects.BizTalkEnvironmentSetting;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public class NTServicesHandler
    {
        public NTServicesHandler()
        {
                
        }
        /// <summary>
        /// Returns every service on serverName, sorted by display name. A null StartName becomes
        /// Constants.DefaultNTServiceLogOnAs.
        /// </summary>
        internal static NTServices GetNTServices(string serverName)
        {
            NTServices ntServices = new NTServices();

            string nTServiceQuery = "SELECT Name,DisplayName, ProcessId,StartMode, State, StartName,AcceptPause,AcceptStop FROM Win32_Service";

            ManagementObjectCollection queryCollection = new WmiManager().ExecuteQuery("CIMV2", serverName, nTServiceQuery);

            ntServices.AddRange(queryCollection.Cast<ManagementObject>().Select(queryObj => new NTService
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


            // The sorted result goes into a new collection. OrderBy is a stable sort, so services
            // with the same display name keep the order WMI returned them in.
            NTServices objNTServices = new NTServices();
            objNTServices.AddRange(ntServices.OrderBy(service => service.displayName).ToArray());
            return objNTServices;
        }

        /// <summary>
        /// Runs the same query filtered on Name and returns the matches unsorted, or an empty
        /// collection when nothing matches. Here a null StartName goes through Convert.ToString,
        /// which gives an empty logOnAs rather than the default.
        /// </summary>
        internal static NTServices GetNTService(string serverName, string ntServiceName)
        {
            NTServices ntServices = new NTServices();

            // Backslashes are doubled before quotes are escaped, so the backslash added before a
            // quote is not doubled again. For example, a'b becomes a\'b. A null name is treated as
            // empty.
            string escapedServiceName = (ntServiceName ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
            string nTServiceQuery = "SELECT Name,DisplayName, ProcessId,StartMode, State, StartName,AcceptPause,AcceptStop FROM Win32_Service where Name='" + escapedServiceName + "'";

            ManagementObjectCollection queryCollection = new WmiManager().ExecuteQuery("CIMV2", serverName, nTServiceQuery);

            ntServices.AddRange(queryCollection.Cast<ManagementObject>().Select(queryObj => new NTService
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
        /// Compares without regard to case. A null value becomes an empty string and maps to
        /// Unknown. Pending WMI states such as "Start Pending" also fall to Unknown.
        /// </summary>
        internal static NTServiceState ConvertToNTServiceState(object val)
        {
            string state = Convert.ToString(val);
            if (state.ToLower() == "running") return NTServiceState.Running;
            if (state.ToLower() == "stopped") return NTServiceState.Stopped;
            if (state.ToLower() == "paused") return NTServiceState.Paused;
            if (state.ToLower() == "resume") return NTServiceState.Resume;
            if (state.ToLower() == "restart") return NTServiceState.Restart;
            return NTServiceState.Unknown;
        }

        /// <summary>
        /// Only Auto, Disabled and Manual are recognised, without regard to case. Any other value,
        /// such as Boot or System, or a null, gives Unknown.
        /// </summary>
        internal static NTServiceStartMode ConvertToNTServiceStartMode(object val)
        {
            string startMode = Convert.ToString(val);
            if (startMode.ToLower() == "auto") return NTServiceStartMode.Auto;
            if (startMode.ToLower() == "disabled") return NTServiceStartMode.Disabled;
            if (startMode.ToLower() == "manual") return NTServiceStartMode.Manual;
            return NTServiceStartMode.Unknown;
        }

        /// <summary>
        /// For each service, runs the control command that matches its state field on serverName.
        /// Items whose state is Unknown get no command. Each WaitForStatus call has no time limit,
        /// so the next service is handled only once the current one reaches its status.
        /// </summary>
        internal static void ManageNTServices(NTServices ntServices, string serverType, string serverName, BizTalkEnvironmentSetting environmentSetting)
        {
            foreach (NTService objNTServices in ntServices)
            {
                ServiceController objService = new ServiceController
                {
                    MachineName = serverName,
                    ServiceName = objNTServices.name
                };
                switch (objNTServices.state)
                {
                    case NTServiceState.Stopped:
                        objService.Stop();
                        objService.WaitForStatus(ServiceControllerStatus.Stopped);
                        break;
                    case NTServiceState.Running:
                        objService.Start();
                        objService.WaitForStatus(ServiceControllerStatus.Running);
                        break;
                    case NTServiceState.Paused:
                        objService.Pause();
                        objService.WaitForStatus(ServiceControllerStatus.Paused);
                        break;
                    case NTServiceState.Resume:
                        objService.Continue();
                        objService.WaitForStatus(ServiceControllerStatus.Running);
                        break;
                    // Waits for Stopped before calling Start, so that Start is issued against a
                    // service that has fully stopped.
                    case NTServiceState.Restart:
                        objService.Stop();
                        objService.WaitForStatus(ServiceControllerStatus.Stopped);
                        objService.Start();
                        objService.WaitForStatus(ServiceControllerStatus.Running);
                        break;

                }
            }
        }

        /// <summary>
        /// Acts on a local service according to its current status. A stopped service is started, a
        /// running one is stopped and then started, and a paused one is continued. Pending statuses
        /// fall through with no action. All waiting shares one 20-second budget, and a wait that
        /// runs past its limit throws.
        /// </summary>
        public static void RestartNTService(string serviceName)
        {
            ServiceController sc = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);
            if (sc != null)
            {
                try
                {
                    TimeSpan timeout = TimeSpan.FromMilliseconds(20000);

                    switch (sc.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            sc.Start();
                            sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            break;
                        case ServiceControllerStatus.Running:
                            int millisec1 = Environment.TickCount;
                            sc.Stop();
                            sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                            int millisec2 = Environment.TickCount;
                            // count the rest of the timeout
                            timeout = TimeSpan.FromMilliseconds(20000 - (millisec2 - millisec1));
                            sc.Start();
                            sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            break;
                        case ServiceControllerStatus.Paused:
                            sc.Continue();
                            sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            break;
                    }
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            else
            {
                // A service name with no exact match among local services gives an
                // ArgumentException.
                throw new ArgumentException("Couldn't find the service to restart.Please ensure that AppDynamcis Agent is installed or not.");
            }
        }

        /// <summary>
        /// Maps the three settled statuses of a local service to NTServiceState. Pending statuses
        /// return Unknown, and a missing service throws ArgumentException.
        /// </summary>
        public static NTServiceState GetNTServiceStatus(string serviceName)
        {
            ServiceController sc = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName);
            if (sc != null)
            {
                switch (sc.Status)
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
            return NTServiceState.Unknown;
        }
    }
}
