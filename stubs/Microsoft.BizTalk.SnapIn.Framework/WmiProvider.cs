// Stand-in for the integration server's SDK (Microsoft.BizTalk.SnapIn.Framework): the WMI reader of
// a group, addressed by its management database. A plain stand-in, as the integration server is a host
// that is not here: there is no group's WMI provider, so every query gives an empty result. (Mono's
// System.Management cannot enumerate any ManagementObjectCollection, so under Mono a caller's loop over
// the result throws NotImplementedException.)
using System.Management;
using System.Runtime.Serialization;

namespace Microsoft.BizTalk.SnapIn.Framework
{
    public class WmiProvider
    {
        public WmiProvider(string mgmtDbServerName, string mgmtDbDatabaseName)
        {
            MgmtDBServerName = mgmtDbServerName;
            MgmtDbDatabaseName = mgmtDbDatabaseName;
        }

        public string MgmtDBServerName { get; }

        public string MgmtDbDatabaseName { get; }

        public ManagementScope ServerScope { get; } = new ManagementScope();

        public ManagementObjectCollection SelectRemote(string className)
        {
            return SelectRemote(className, null);
        }

        /// <summary>The instances of the class that match the filter: none are held, so the result is empty.</summary>
        public ManagementObjectCollection SelectRemote(string className, string filter)
        {
            // The framework type has no public constructor; an unqueried collection is the empty result.
            return (ManagementObjectCollection)FormatterServices.GetUninitializedObject(typeof(ManagementObjectCollection));
        }
    }
}
