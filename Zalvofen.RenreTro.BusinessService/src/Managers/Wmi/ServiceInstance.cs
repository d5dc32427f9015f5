/*
 * Acts on single BizTalk service and message instances through WMI. Each public method puts the
 * given IDs in braced form, builds a WQL filter with quotes and backslashes escaped, queries
 * MSBTS_ServiceInstance, MSBTS_MessageInstance or MSBTS_TrackedMessageInstance2, and invokes a WMI
 * method on the matches. One WmiProvider, built from the settings in the constructor, is reused by
 * every call, so each object works against a single management database.
 */
using System;
using System.Collections.Generic;
using System.Management;
using Microsoft.BizTalk.SnapIn.Framework;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.Wmi
{
    internal class ServiceInstance
    {
        private readonly WmiProvider wmiProvider;

        public ServiceInstance(BizTalkEnvironmentSetting settings)
        {
            this.wmiProvider = new WmiProvider(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
        }

        /// <summary>
        /// A bare ID is wrapped in braces, and an ID that already starts with "{" is left as is, so
        /// "abc" becomes "{abc}". The loop breaks after the first match, so at most one instance is
        /// terminated; if nothing matches, nothing happens.
        /// </summary>
        public void TerminateInstance(string instanceId)
        {
            instanceId = instanceId.StartsWith("{") ? instanceId : "{" + instanceId + "}";
            string filter = string.Format("InstanceID='{0}'", EscapeWql(instanceId));
            foreach (ManagementBaseObject service in wmiProvider.SelectRemote("MSBTS_ServiceInstance", filter))
            {
                ((ManagementObject)service).InvokeMethod("Terminate", null);
                break;
            }
        }

        /// <summary>
        /// Uses the same lookup as TerminateInstance and invokes Resume on at most the first match.
        /// </summary>
        public void ResumeInstance(string instanceId)
        {
            instanceId = instanceId.StartsWith("{") ? instanceId : "{" + instanceId + "}";
            string filter = string.Format("InstanceID='{0}'", EscapeWql(instanceId));
            foreach (ManagementBaseObject service in wmiProvider.SelectRemote("MSBTS_ServiceInstance", filter))
            {
                ((ManagementObject)service).InvokeMethod("Resume", null);
                break;
            }
        }

        /// <summary>
        /// Uses the same lookup as TerminateInstance and invokes Suspend on at most the first
        /// match.
        /// </summary>
        public void SuspendInstance(string instanceId)
        {
            instanceId = instanceId.StartsWith("{") ? instanceId : "{" + instanceId + "}";
            string filter = string.Format("InstanceID='{0}'", EscapeWql(instanceId));
            foreach (ManagementBaseObject service in wmiProvider.SelectRemote("MSBTS_ServiceInstance", filter))
            {
                ((ManagementObject)service).InvokeMethod("Suspend", null);
                break;
            }
        }

        /// <summary>
        /// The filter uses both IDs, so only message instances that belong to that service instance
        /// are saved, and every match is written to folderPath, not just the first.
        /// </summary>
        public void SaveToFileMessageInstanceMessages(string folderPath, string messageInstanceId, string serviceInstanceId)
        {
            messageInstanceId = messageInstanceId.StartsWith("{") ? messageInstanceId : "{" + messageInstanceId + "}";
            serviceInstanceId = serviceInstanceId.StartsWith("{") ? serviceInstanceId : "{" + serviceInstanceId + "}";
            string filter = string.Format("MessageInstanceID='{0}' and ServiceInstanceID='{1}'", EscapeWql(messageInstanceId), EscapeWql(serviceInstanceId));
            foreach (ManagementBaseObject message in wmiProvider.SelectRemote("MSBTS_MessageInstance", filter))
            {
                ((ManagementObject)message).InvokeMethod("SaveToFile", new object[] { folderPath });
            }

        }

         /// <summary>
         /// Runs one query per message ID. The service ID is normalized inside the loop, but after
         /// the first pass it already starts with "{" and stays unchanged. An empty list saves
         /// nothing.
         /// </summary>
         public void SaveToFileServiceInstanceMessages(string folderPath, string serviceInstanceId, List<string> messageInstanceIds)
        {
            foreach (var messageInstanceId in messageInstanceIds)
            {
                var tempmessageInstanceId = messageInstanceId.StartsWith("{") ? messageInstanceId : "{" + messageInstanceId + "}";
                serviceInstanceId = serviceInstanceId.StartsWith("{") ? serviceInstanceId : "{" + serviceInstanceId + "}";
                string filter = string.Format("MessageInstanceID='{0}' and ServiceInstanceID='{1}'", EscapeWql(tempmessageInstanceId), EscapeWql(serviceInstanceId));
                foreach (ManagementBaseObject message in wmiProvider.SelectRemote("MSBTS_MessageInstance", filter))
                {
                    ((ManagementObject)message).InvokeMethod("SaveToFile", new object[] { folderPath });
                }
            }
        }

        /// <summary>
        /// Works like SaveToFileMessageInstanceMessages, but reads tracked messages from
        /// MSBTS_TrackedMessageInstance2.
        /// </summary>
        public void SaveToFileTrackedMessageInstanceMessages(string folderPath, string messageInstanceId, string serviceInstanceId)
        {
            messageInstanceId = messageInstanceId.StartsWith("{") ? messageInstanceId : "{" + messageInstanceId + "}";
            serviceInstanceId = serviceInstanceId.StartsWith("{") ? serviceInstanceId : "{" + serviceInstanceId + "}";
            string filter = string.Format("MessageInstanceID='{0}' and ServiceInstanceID='{1}'", EscapeWql(messageInstanceId), EscapeWql(serviceInstanceId));
            foreach (ManagementBaseObject message in wmiProvider.SelectRemote("MSBTS_TrackedMessageInstance2", filter))
            {
                ((ManagementObject)message).InvokeMethod("SaveToFile", new object[] { folderPath });
            }
        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped; the reverse order would double the
        /// backslash just added before each quote. For example a'b\c becomes a\'b\\c, and null
        /// passes through as null.
        /// </summary>
        private static string EscapeWql(string value)
        {
            return value == null ? null : value.Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
