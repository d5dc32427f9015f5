/*
 * Reads Windows service details through WMI's Win32_Service class and drives services with
 * ServiceController. GetNTServices and GetNTService turn query rows into NTService entries, using
 * the two Convert helpers to map WMI state and start-mode strings to enums. ManageNTServices
 * treats each entry's state as a requested action and applies it on the named machine.
 * RestartNTService and GetNTServiceStatus look services up on the local machine by exact service
 * name, and both throw ArgumentException when no service matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.ServiceProcess;

using Zalvofen.RenreTro.BusinessService.EntityObjects;
using SELVETRO.Plugin.Common;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public class NTServicesHandler
    {
        /// <summary>
        /// Returns every service on the server, sorted by display name.
        /// </summary>
        internal static NTServices GetNTServices(string serverName)
        {
            NTServices ntServices = new NTServices();

            string queryString = "SELECT Name,DisplayName, ProcessId,StartMode, State, StartName,AcceptPause,AcceptStop FROM Win32_Service";

            WmiManager manager = new WmiManager();

            ManagementObjectCollection queryCollection = manager.ExecuteQuery("CIMV2", serverName, queryString);

            ntServices.AddRange((from ManagementObject queryObj in queryCollection
                                 select new NTService
                                 {
                                     // Convert.ToString turns a null property into an empty
                                     // string, so Trim does not fail on missing values.
                                     name = Convert.ToString(queryObj["Name"]).Trim(),
                                     serverName = serverName,
                                     displayName = Convert.ToString(queryObj["DisplayName"]).Trim(),
                                     processId = Convert.ToInt32(queryObj["ProcessId"]),
                                     state = ConvertToNTServiceState(queryObj["State"]),
                                     startMode = ConvertToNTServiceStartMode(queryObj["StartMode"]),
                                     logOnAs = queryObj["StartName"] != null ? Convert.ToString(queryObj["StartName"]).Trim() : Constants.DefaultNTServiceLogOnAs,
                                     acceptPause = Convert.ToBoolean(queryObj["AcceptPause"]),
                                     acceptStop = Convert.ToBoolean((queryObj["AcceptStop"]))
                                 }));

            NTServices ntServicesOrdered = new NTServices();

            // OrderBy is stable, so services that share a display name keep their query order.
            ntServicesOrdered.AddRange(ntServices.OrderBy(objNTServices => objNTServices.displayName).ToArray());

            return ntServicesOrdered;
        }

        /// <summary>
        /// Returns the services whose Name matches, unsorted; a name with no match yields an empty
        /// list.
        /// </summary>
        internal static NTServices GetNTService(string serverName, string ntServiceName)
        {
            NTServices ntServices = new NTServices();

            // The name is escaped before being placed inside the quoted WQL literal.
            string queryString = string.Format("SELECT Name,DisplayName, ProcessId,StartMode, State, StartName,AcceptPause,AcceptStop FROM Win32_Service where Name='{0}'", EscapeWqlValue(ntServiceName));

            WmiManager manager = new WmiManager();

            ManagementObjectCollection queryCollection = manager.ExecuteQuery("CIMV2", serverName, queryString);

            ntServices.AddRange((from ManagementObject queryObj in queryCollection
                                 select new NTService
                                 {
                                     name = Convert.ToString(queryObj["Name"]).Trim(),
                                     serverName = serverName,
                                     displayName = Convert.ToString(queryObj["DisplayName"]).Trim(),
                                     processId = Convert.ToInt32(queryObj["ProcessId"]),
                                     state = ConvertToNTServiceState(queryObj["State"]),
                                     startMode = ConvertToNTServiceStartMode(queryObj["StartMode"]),
                                     logOnAs = Convert.ToString(queryObj["StartName"]).Trim(),
                                     acceptPause = Convert.ToBoolean(queryObj["AcceptPause"]),
                                     acceptStop = Convert.ToBoolean((queryObj["AcceptStop"]))

                                 }));

            return ntServices;
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped, so the backslash added for a quote is
        /// not doubled again; "a\b'c" becomes "a\\b\'c".
        /// </summary>
        private static string EscapeWqlValue(string value)
        {
            if (value == null)
                return value;

            return value.Replace("\\", "\\\\").Replace("'", "\\'");
        }

        /// <summary>
        /// The comparison ignores case, and any other text, such as "Start Pending" or a null
        /// value, maps to Unknown.
        /// </summary>
        internal static NTServiceState ConvertToNTServiceState(object val)
        {
            string state = Convert.ToString(val);

            if (state.ToLower() == "running")
                return NTServiceState.Running;

            if (state.ToLower() == "stopped")
                return NTServiceState.Stopped;

            if (state.ToLower() == "paused")
                return NTServiceState.Paused;

            if (state.ToLower() == "resume")
                return NTServiceState.Resume;

            if (state.ToLower() == "restart")
                return NTServiceState.Restart;

            return NTServiceState.Unknown;
        }

        /// <summary>
        /// WMI reports "Auto" for automatic services; "Boot", "System" and null all map to Unknown.
        /// </summary>
        internal static NTServiceStartMode ConvertToNTServiceStartMode(object val)
        {
            string mode = Convert.ToString(val);

            if (mode.ToLower() == "auto")
                return NTServiceStartMode.Automatic;

            if (mode.ToLower() == "disabled")
                return NTServiceStartMode.Disabled;

            if (mode.ToLower() == "manual")
                return NTServiceStartMode.Manual;

            return NTServiceStartMode.Unknown;
        }

        /// <summary>
        /// Each entry's state is applied as an action, so Stopped stops the service and Restart
        /// stops then starts it; entries with Unknown match no case and are left alone.
        /// </summary>
        internal static void ManageNTServices(NTServices ntServices, string serverType, string serverName, BizTalkEnvironmentSetting environmentSetting)
        {
            foreach (NTService ntService in ntServices)
            {
                // A new controller is bound to the remote machine for each entry.
                ServiceController service = new ServiceController { MachineName = serverName, ServiceName = ntService.name };

                switch (ntService.state)
                {
                    case NTServiceState.Stopped:
                        service.Stop();
                        // WaitForStatus without a timeout blocks until the status is reached.
                        service.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped);
                        break;

                    case NTServiceState.Running:
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running);
                        break;

                    case NTServiceState.Paused:
                        service.Pause();
                        service.WaitForStatus(ServiceControllerStatus.Paused);
                        break;

                    case NTServiceState.Resume:
                        service.Continue();
                        service.WaitForStatus(ServiceControllerStatus.Running);
                        break;

                    // The stop must complete before Start is called, because starting a service
                    // that is not yet stopped fails.
                    case NTServiceState.Restart:
                        service.Stop();
                        service.WaitForStatus(ServiceControllerStatus.Stopped);
                        service.Start();
                        service.WaitForStatus(ServiceControllerStatus.Running);
                        break;
                }
            }
        }

        /// <summary>
        /// To restart the service.
        /// </summary>
        internal static void RestartNTService(string serviceName)
        {
            // Only local services are searched, and the name must match exactly, including case.
            ServiceController service = ServiceController.GetServices().FirstOrDefault(
                   s => s.ServiceName == serviceName);

            if (service != null)
            {
                try
                {
                    // All waits in this method share a 20-second budget.
                    TimeSpan timeout = TimeSpan.FromMilliseconds(20000);
                    switch (service.Status)
                    {
                        case ServiceControllerStatus.Stopped:
                            service.Start();
                            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            break;
                        case ServiceControllerStatus.Running:
                            // The time taken by the stop is measured so the start gets only what
                            // remains; a 5000 ms stop leaves a 15000 ms wait for Running.
                            int millisec1 = Environment.TickCount;
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                            int millisec2 = Environment.TickCount;
                            timeout = TimeSpan.FromMilliseconds(20000 - (millisec2 - millisec1));
                            service.Start();
                            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            break;
                        case ServiceControllerStatus.Paused:
                            service.Continue();
                            service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            // Pending states match no case, so the service is left as it is.
                            break;
                    }
                }
                catch (Exception exception)
                {
                    throw exception;
                }
            }
            else
            {
                // Raised when no local service has this exact name.
                throw new System.ArgumentException("Couldn't find the service to restart." + "Please ensure that AppDynamcis Agent is installed or not.");
            }
        }

        /// <summary>
        /// To get the service status.
        /// </summary>
        internal static NTServiceState GetNTServiceStatus(string serviceName)
        {
            ServiceController service = ServiceController.GetServices().FirstOrDefault(
                   s => s.ServiceName == serviceName);

            if (service != null)
            {
                // Pending states such as StartPending fall through to the Unknown return below.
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
                throw new System.ArgumentException("Couldn't find the service." + "Please ensure that AppDynamcis Agent is installed or not.");
            }

            return NTServiceState.Unknown;
        }
    }
}
