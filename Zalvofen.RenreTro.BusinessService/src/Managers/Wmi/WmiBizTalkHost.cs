/*
 * Starts or stops BizTalk hosts by name through WMI. It builds an MSBTS_Host object path that
 * points at the management database held by a WmiProvider, which is created once in the
 * constructor. StartHosts and StopHosts differ only in the WMI method name they pass to the shared
 * loop.
 */
using System;
using System.Globalization;
using System.Management;
using Microsoft.BizTalk.SnapIn.Framework;
using Microsoft.BizTalk.SnapIn.Framework.Forms;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.Wmi
{
    internal class WmiBizTalkHost
    {
        private readonly WmiProvider wmiProvider;

        internal WmiBizTalkHost(BizTalkEnvironmentSetting settings)
        {
            // Create the framework WMI provider
            this.wmiProvider = new WmiProvider(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
        }

        internal void StartHosts(Zalvofen.RenreTro.BusinessService.EntityObjects.StringList hosts)
        {
            this.WmiHostStartStop(hosts, "Start");
        }
        internal void StopHosts(Zalvofen.RenreTro.BusinessService.EntityObjects.StringList hosts)
        {
            this.WmiHostStartStop(hosts, "Stop");
        }

        /// <summary>
        /// Tries every host even after a failure and keeps only the most recent exception, which it
        /// throws after the loop. Later hosts are still attempted, and earlier failures are not
        /// rethrown.
        /// </summary>
        private void WmiHostStartStop(System.Collections.Generic.IEnumerable<string> hosts, string operation)
        {
            Exception exception = null;
            foreach (string instance in hosts)
            {
                // Create the object reference
                var uri = CommonUtils.FixWmiPath(
                    string.Format(CultureInfo.InvariantCulture,
                    "MSBTS_Host.Name=\"{0}\",MgmtDbNameOverride=\"{1}\",MgmtDbServerOverride=\"{2}\"", instance,
                                   this.wmiProvider.MgmtDbDatabaseName, this.wmiProvider.MgmtDBServerName)
                    );

                var wmiInstance = new ManagementObject(this.wmiProvider.ServerScope, new ManagementPath(uri), null);

                // Invoke the operation
                try
                {
                    var result = wmiInstance.InvokeMethod(operation, null, null);
                    if (result != null)
                    {
                        Convert.ToUInt32(result.Properties["ReturnValue"].Value, CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                }
            }
            if (exception != null)
            {
                throw exception;
            }
        }
    }
}
