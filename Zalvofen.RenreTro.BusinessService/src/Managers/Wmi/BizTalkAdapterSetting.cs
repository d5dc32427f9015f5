/*
 * Builds BizTalk adapter settings from WMI, using a WmiProvider bound to the management database's
 * SQL instance and name. GetBizTalkAdapterSettings queries every MSBTS_AdapterSetting object. For
 * each adapter it then runs two filtered queries, one for receive handlers and one for send
 * handlers. A query that finds n adapters therefore leads to 1 + 2n WMI queries in total. Adapter
 * names are escaped before they go into a WQL filter.
 */
using System.Management;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Microsoft.BizTalk.SnapIn.Framework;

namespace Zalvofen.RenreTro.BusinessService.Managers.Wmi
{
    internal class BizTalkAdapterSetting
    {
        /// <summary>
        /// Created once in the constructor and shared by all queries of this instance.
        /// </summary>
        private readonly WmiProvider wmiProvider;

        internal BizTalkAdapterSetting(BizTalkEnvironmentSetting settings)
        {
            this.wmiProvider = new WmiProvider(settings.mgmtDbSqlInstanceName, settings.mgmtDbName);
        }

        internal BizTalkAdapterSettings GetBizTalkAdapterSettings()
        {
            // No filter is passed, so every adapter setting known to the provider is returned.
            ManagementObjectCollection managementObjectCollection = this.wmiProvider.SelectRemote("MSBTS_AdapterSetting");

            var collection = new BizTalkAdapterSettings();
            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                var adapterName = (string)managementObject["Name"];
                // The entity type is written with its namespace because it has the same simple
                // name as this class.
                var adapterSetting = new EntityObjects.BizTalkAdapterSetting
                {
                    name = adapterName,
                    comment = (string)managementObject["Comment"],
                    sendHandlers = this.GetSendHandlers(adapterName),
                    receiveHandlers = this.GetReceiveHandlers(adapterName)
                };
                collection.Add(adapterSetting);
            }

            return collection;
        }

        internal ReceiveHandlers GetReceiveHandlers(string adapterName)
        {
            var handlers = new ReceiveHandlers();
            // The name is quoted inside the WQL filter, so a quote in the name must be escaped to
            // keep the filter valid.
            var filter = string.Format("AdapterName='{0}'", EscapeWqlValue(adapterName));
            ManagementObjectCollection managementObjectCollection = this.wmiProvider.SelectRemote("MSBTS_ReceiveHandler", filter);

            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                var protocol = new ProtocolType { name = (string)managementObject["AdapterName"] };
                var host = new BizTalkHost { name = (string)managementObject["HostName"] };
                var handler = new ReceiveHandler { transportType = protocol, host = host };
                handlers.Add(handler);
            }

            return handlers;
        }

        internal SendHandlers GetSendHandlers(string adapterName)
        {
            var handlers = new SendHandlers();
            var filter = string.Format("AdapterName='{0}'", EscapeWqlValue(adapterName));
            // The query uses MSBTS_SendHandler2 and casts its IsDefault property to bool; a null
            // IsDefault would make that cast throw.
            ManagementObjectCollection managementObjectCollection = this.wmiProvider.SelectRemote("MSBTS_SendHandler2", filter);
            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                var protocol = new ProtocolType { name = (string)managementObject["AdapterName"] };
                var host = new BizTalkHost { name = (string)managementObject["HostName"] };
                var handler = new SendHandler { transportType = protocol, host = host, IsDefault = (bool)managementObject["IsDefault"] };
                handlers.Add(handler);
            }

            return handlers;
        }

        private static string EscapeWqlValue(string value)
        {
            // Backslashes are doubled before quotes are escaped; the reverse order would double
            // the backslash that was just added for a quote. For example, O'Neil becomes O\'Neil
            // and a\b becomes a\\b. A null value becomes an empty string.
            return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
        }
    }
}
