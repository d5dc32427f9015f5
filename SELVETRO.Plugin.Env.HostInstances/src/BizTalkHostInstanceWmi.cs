/*
 * Controls one BizTalk host instance, named by host and server, through a WMI MSBTS_HostInstance
 * object. Start, Stop and the Disable setter each build a fresh ManagementObject from the path, so
 * nothing is cached between calls. WMI errors are not caught here and propagate to the caller.
 */
using System;
using System.Globalization;
using System.Management;
using Microsoft.BizTalk.SnapIn.Framework;
using Microsoft.BizTalk.SnapIn.Framework.Forms;
using SELVETRO.Plugin.Common;

namespace SELVETRO.Plugin.Env.HostInstances
{
    /// <summary>
    /// Starts, stops and disables one host instance by its MSBTS_HostInstance object through the
    /// framework WMI provider.
    /// </summary>
    internal class BizTalkHostInstanceWmi
    {
        private readonly WmiProvider wmiProvider;
        private readonly string serverName;
        private readonly string hostName;

        internal BizTalkHostInstanceWmi(BizTalkEnvironmentSetting settings, string serverName, string hostName)
        {
            // The provider holds the management database server and name; GetHostInstance reads
            // them back as the path's override keys.
            this.wmiProvider = new WmiProvider(settings.MgmtDbSqlInstanceName, settings.MgmtDbName);
            this.serverName = serverName;
            this.hostName = hostName;
        }

        internal void Start()
        {
            this.GetHostInstance().InvokeMethod("Start", null, null);
        }

        internal void Stop()
        {
            this.GetHostInstance().InvokeMethod("Stop", null, null);
        }

        internal bool Disable
        {
            set
            {
                // Setting IsDisabled takes effect only when Put writes the object back to WMI.
                var hostInstance = this.GetHostInstance();
                hostInstance["IsDisabled"] = value;
                hostInstance.Put();
            }
        }

        private ManagementObject GetHostInstance()
        {
            // The host name comes before the server name. For example, host "H1" on server "S1"
            // gives Name="Microsoft BizTalk Server H1 S1", and the whole path then goes through
            // FixWmiPath.
            var uri = CommonUtils.FixWmiPath(
                string.Format(CultureInfo.InvariantCulture,
                "MSBTS_HostInstance.MgmtDbNameOverride=\"{0}\",MgmtDbServerOverride=\"{1}\",Name=\"Microsoft BizTalk Server {2} {3}\"",
                this.wmiProvider.MgmtDbDatabaseName, this.wmiProvider.MgmtDBServerName, this.hostName, this.serverName));

            return new ManagementObject(this.wmiProvider.ServerScope, new ManagementPath(uri), null);
        }
    }
}
