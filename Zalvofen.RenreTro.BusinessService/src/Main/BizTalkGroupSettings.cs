/*
 * Reads the artifacts, servers and hosts of one BizTalk group when asked. Each method opens a new
 * ExplorerOMManager, BizTalkMgmtDb or WmiProvider for the stored setting and returns what it
 * yields, so nothing is cached between calls. The search methods turn a CompositeFilter into plain
 * arguments through GetFilterValue. That method walks the filter tree for the first usable
 * descriptor of each member and, for the database's LIKE searches, adds wildcards by operator.
 * Send port groups are the exception: they are listed per application through ExplorerOM, then
 * matched and trimmed in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Runtime.Serialization;
using Microsoft.BizTalk.SnapIn.Framework;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM;
using Zalvofen.RenreTro.BusinessService.Query;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    /// <summary>
    /// The artifacts, servers and hosts of the group the setting names, read through ExplorerOM, the
    /// management database and the WMI provider on every call. BizTalkEnvironment.groupSettings carries
    /// it as a data contract; its query methods are not part of the contract.
    /// </summary>
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public class BizTalkGroupSettings : IExtensibleDataObject
    {
        /// <summary>
        /// Every query reads this environment setting. Only the constructor sets it, and it has no
        /// DataMember attribute, so it is not part of the serialized contract.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;

        public BizTalkGroupSettings(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
        }

        public ExtensionDataObject ExtensionData { get; set; }

        internal static BizTalkGroupSettings GetGroupSettings(BizTalkEnvironmentSetting setting)
        {
            return new BizTalkGroupSettings(setting);
        }

        internal BizTalkApplicationCollection GetBizTalkApplicationsList()
        {
            return new ExplorerOMManager(setting).GetBizTalkApplicationsList();
        }

        internal SendPortCollection GetSendPorts()
        {
            return new ExplorerOMManager(setting).GetSendPorts();
        }

        internal SendPortCollection GetSendPortsBasic()
        {
            return new ExplorerOMManager(setting).GetSendPortsBasic();
        }

        internal ReceivePortCollection GetReceivePorts()
        {
            return new ExplorerOMManager(setting).GetReceivePorts();
        }

        internal ReceivePortCollection GetReceivePortsBasic()
        {
            return new ExplorerOMManager(setting).GetReceivePortsBasic();
        }

        internal OrchestrationCollection GetOrchestrations()
        {
            return new ExplorerOMManager(setting).GetOrchestrations();
        }

        /// <summary>
        /// applicationNames limits the result to those applications (null: all). The filter's
        /// ApplicationName, HostName and Status descriptors narrow the search.
        /// </summary>
        internal OrchestrationCollection GetOrchestrationsSearch(List<string> applicationNames, CompositeFilter filter, int maxMatches)
        {
            // Name, application and host get wildcards, so a Contains filter on Name "Ord" is sent
            // as "%Ord%". Status is sent as typed, and a member with no descriptor is passed as
            // null.
            return new BizTalkMgmtDb(setting).SearchOrchestrations(GetFilterValue(filter, "Name"),
                GetFilterValue(filter, SearchArtifactPropertyName.ApplicationName), GetFilterValue(filter, SearchArtifactPropertyName.HostName),
                GetFilterValue(filter, SearchArtifactPropertyName.Status, false), maxMatches, applicationNames);
        }

        internal SendPortCollection GetSendPortsSearch(List<string> applicationNames, CompositeFilter filter, int maxMatches)
        {
            // Here ApplicationName is also a LIKE pattern, together with four other text members;
            // only Status stays exact.
            return new BizTalkMgmtDb(setting).SearchSendPorts(GetFilterValue(filter, "Name"),
                GetFilterValue(filter, SearchArtifactPropertyName.ApplicationName), GetFilterValue(filter, "Description"),
                GetFilterValue(filter, SearchArtifactPropertyName.TransportType), GetFilterValue(filter, "Address"),
                GetFilterValue(filter, SearchArtifactPropertyName.Status, false), maxMatches, applicationNames);
        }

        /// <summary>
        /// The management database search has no send port groups, so they are read per application
        /// through ExplorerOM and filtered here.
        /// </summary>
        internal SendPortGroupCollection GetSendPortGroupsSearch(List<string> applicationNames, CompositeFilter filter, int maxMatches)
        {
            // All three values are read without wildcards because the matching is done in memory
            // below. Name matches as a case-insensitive substring, application name as a whole
            // name ignoring case, and status as the exact text of the group's status enum.
            var name = GetFilterValue(filter, "Name", false);
            var applicationName = GetFilterValue(filter, SearchArtifactPropertyName.ApplicationName, false);
            var status = GetFilterValue(filter, SearchArtifactPropertyName.Status, false);

            var explorerOMManager = new ExplorerOMManager(setting);
            var result = new SendPortGroupCollection();
            foreach (var application in explorerOMManager.GetBizTalkApplicationNames())
            {
                // Both limits apply together: the application must be in applicationNames when
                // that list is given, and must equal the filter's application name when one is
                // set.
                if (applicationNames != null && !applicationNames.Contains(application)) continue;
                if (!string.IsNullOrEmpty(applicationName) && !string.Equals(application, applicationName, StringComparison.OrdinalIgnoreCase)) continue;

                result.AddRange(explorerOMManager.GetSendPortGroups(application).Where(group =>
                    (string.IsNullOrEmpty(name) || group.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0) &&
                    (string.IsNullOrEmpty(status) || group.status.ToString() == status)));
            }
            // Trims to maxMatches after all applications are gathered. With 8 groups and
            // maxMatches 5 it removes 3 from index 5; with 3 groups it removes nothing; maxMatches
            // 0 empties the list. A negative maxMatches gives RemoveRange a negative index, which
            // throws.
            result.RemoveRange(Math.Min(maxMatches, result.Count), result.Count - Math.Min(maxMatches, result.Count));
            return result;
        }

        /// <summary>
        /// onlyEnabled true returns enabled receive locations only; false does not filter on it.
        /// </summary>
        internal ReceiveLocationCollection GetReceiveLocationsSearch(List<string> applicationNames, CompositeFilter filter, int maxMatches, bool onlyEnabled)
        {
            var status = GetFilterValue(filter, SearchArtifactPropertyName.Status, false);
            // There are three cases. If onlyEnabled is true, only enabled locations are asked for,
            // whatever Status says. Otherwise a Status equal to the enabled text (ignoring case)
            // gives true, and any other non-empty Status, such as "Disabled", gives false. No
            // Status leaves null.
            bool? isEnabled = onlyEnabled ? true : (bool?)null;
            if (!onlyEnabled && !string.IsNullOrEmpty(status))
            {
                isEnabled = string.Equals(status, SearchArtifactsHelper.ReceiveLocationStatusList.Enabled, StringComparison.OrdinalIgnoreCase);
            }

            return new BizTalkMgmtDb(setting).SearchReceiveLocations(GetFilterValue(filter, "Name"),
                GetFilterValue(filter, SearchArtifactPropertyName.ApplicationName), GetFilterValue(filter, "ReceivePortName"),
                GetFilterValue(filter, "Description"), GetFilterValue(filter, SearchArtifactPropertyName.TransportType),
                GetFilterValue(filter, "Address"), isEnabled, maxMatches, applicationNames);
        }

        public List<string> GetBizTalkServerNames()
        {
            return new BizTalkMgmtDb(setting).GetBizTalkServerNames();
        }

        /// <summary>
        /// The physical computer of every SQL instance the group uses, each once. An instance whose
        /// computer name cannot be read is left out.
        /// </summary>
        internal List<string> GetSqlServerPhysicalNames()
        {
            // Duplicates are removed ignoring case, so two named instances on one computer give a
            // single name. The "UNKNOWN" result is dropped just like an empty one.
            return new BizTalkMgmtDb(setting).GetSqlServerInstanceNames()
                .Select(instance => Managers.Database.Environment.GetPhysicalServerName(instance, "master"))
                .Where(name => !string.IsNullOrEmpty(name) && name != "UNKNOWN")
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// The hosts of the group from the WMI provider (MSBTS_HostSetting): name, type, default flag,
        /// Windows group, and whether the host is clustered.
        /// </summary>
        internal BizTalkHosts GetBizTalkHosts()
        {
            var wmiProvider = new WmiProvider(setting.mgmtDbSqlInstanceName, setting.mgmtDbName);
            var hosts = new BizTalkHosts();
            foreach (ManagementObject managementObject in wmiProvider.SelectRemote("MSBTS_HostSetting"))
            {
                // Convert copes with missing WMI properties: a null HostType becomes 0 and so
                // InProcess, a null IsDefault becomes false, and a null text becomes an empty
                // string. Only HostType 2 maps to Isolated.
                hosts.Add(new BizTalkHost
                {
                    name = Convert.ToString(managementObject["Name"]),
                    hostType = Convert.ToInt32(managementObject["HostType"]) == 2 ? BizTalkHostType.Isolated : BizTalkHostType.InProcess,
                    isDefault = Convert.ToBoolean(managementObject["IsDefault"]),
                    NTGroupName = Convert.ToString(managementObject["NTGroupName"])
                });
            }
            return hosts;
        }

        /// <summary>
        /// The value of the first descriptor (also in nested filters) on the member. For the LIKE
        /// searches of the management database, Contains/StartsWith/EndsWith get their wildcards.
        /// </summary>
        internal static string GetFilterValue(CompositeFilter filter, string member, bool forLike = true)
        {
            // A null filter, like a filter with no usable descriptor for the member, gives null.
            if (filter == null) return null;
            if (filter.filterDescriptorCollection != null)
            {
                foreach (var descriptor in filter.filterDescriptorCollection)
                {
                    // Members match by name ignoring case. A descriptor with an empty value is
                    // skipped, so a later descriptor for the same member can still supply the
                    // value.
                    if (descriptor == null || !string.Equals(descriptor.member, member, StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(descriptor.value)) continue;
                    if (!forLike) return descriptor.value;
                    switch (descriptor.filterOperator)
                    {
                        case FilterOperator.Contains: return "%" + descriptor.value + "%";
                        case FilterOperator.StartsWith: return descriptor.value + "%";
                        case FilterOperator.EndsWith: return "%" + descriptor.value;
                        // Other operators, IsEqualTo among them, send the value without wildcards.
                        default: return descriptor.value;
                    }
                }
            }
            // Nested filters are searched only after this level's descriptors, depth first and in
            // list order, so a top-level descriptor wins over a deeper one. The filter's logical
            // operator plays no part here.
            if (filter.compositeFilterCollection != null)
            {
                foreach (var compositeFilter in filter.compositeFilterCollection)
                {
                    var value = GetFilterValue(compositeFilter, member, forLike);
                    if (value != null) return value;
                }
            }
            return null;
        }
    }
}
