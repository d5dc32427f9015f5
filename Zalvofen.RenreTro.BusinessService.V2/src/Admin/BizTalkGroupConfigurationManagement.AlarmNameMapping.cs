/*
 * Attaches alarm data from the class member alarmMappings to a monitoring overview made of areas,
 * groups inside each area, and checks inside each group. For each Running or Stopped check in a
 * recognised area (and, in most areas, with a recognised check name), the entries of that area's
 * alarm list whose pluginName equals the check name and whose groupName equals the group's name
 * are passed with the check to an area-specific MapAlarmName helper, whose result replaces the
 * check's issues. The check's alarmId is then derived from those issues. alarmMappings is only
 * read here and is dereferenced without a null test.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Linq;
using Newtonsoft.Json;
using System.Data.SqlClient;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    partial class BizTalkGroupConfigurationManagement
    {
        /// <summary>
        /// Attaches configured alarm names to the issues of every Running or Stopped check in the
        /// overview. Where those issues agree on one alarm, it also gives the check that alarmId.
        /// The checks are changed in place. Area types that match no case below, and check names
        /// that match no case in their area, pass through with issues and alarmId untouched.
        /// </summary>
        private MonitoringDataList MappingAlarmName(MonitoringDataList monitoringDataList)
        {
            // Areas are handled one after another in list order, and nothing computed for one area
            // is carried into the next, so the order of areas does not change the result. A null
            // monitoringDataList throws here before anything is touched. There is no catch in this
            // method, so an exception raised deeper in, for example by a helper, escapes with the
            // areas and checks visited so far already changed.
            foreach (MonitoringData monitoringGroup in monitoringDataList)
            {
                // Area types are matched exactly and case-sensitively. There is no default branch,
                // so a type spelled any other way is skipped without mapping.
                switch (monitoringGroup.monitorGroupType)
                {
                    // Inside the status test below, monitorGroupData and its monitorGroups are
                    // read with no null test, so a Running or Stopped area has to carry them. An
                    // area in any other status is never looked into, so its group data may be
                    // missing without causing an error. In this area the alarms come from
                    // alarmMappings.applicationAdvanced, and issues are replaced by what
                    // MapAlarmNameWithApplicationArtifactIssues returns.
                    case "Application":
                        // Three levels must each be Running or Stopped before anything below them
                        // is visited: the area, each group inside it, and each single check. A
                        // check with any other status keeps its issues and alarmId unchanged. So
                        // does any check under a group or area with any other status.
                        if (monitoringGroup.monitorStatus == MonitorStatus.Running || monitoringGroup.monitorStatus == MonitorStatus.Stopped)
                        {
                            // Each group in this area is one application, and application.name is
                            // the groupName key of the lookup further down. The monitors
                            // collection of a Running or Stopped application is enumerated without
                            // a null test, so it has to be present.
                            foreach (var application in monitoringGroup.monitorGroupData.monitorGroups)
                            {
                                // Status is stored separately on the area, on each group and on
                                // each check, so the same two-value test is repeated at every
                                // level instead of being inherited from the level above.
                                if (application.monitorStatus == MonitorStatus.Running || application.monitorStatus == MonitorStatus.Stopped)
                                {
                                    // Inside this loop only properties of the current check are
                                    // assigned; no element is added to or removed from
                                    // application.monitors, so replacing one check's issues does
                                    // not disturb the enumeration of the checks after it.
                                    foreach (var issuedArtifact in application.monitors)
                                    {
                                        // The alarm list is consulted only after this test passes,
                                        // so a check in any other status triggers neither the
                                        // lookup nor a helper call, and its issues and alarmId
                                        // remain exactly what the caller passed in.
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Running || issuedArtifact.monitorStatus == MonitorStatus.Stopped)
                                        {
                                            // The null test has to come before Any(), since
                                            // Enumerable.Any throws on a null source. A null or
                                            // empty applicationAdvanced list skips mapping for
                                            // every check in the Application area, not just this
                                            // one.
                                            if (alarmMappings.applicationAdvanced != null && alarmMappings.applicationAdvanced.Any())
                                            {
                                                // Alarms are scoped on two keys. pluginName must
                                                // equal the check name, such as "ReceiveLocations",
                                                // and groupName must equal the application name. An
                                                // alarm set up for the same check under another
                                                // application is never picked up here. Both
                                                // comparisons are ordinal and case-sensitive. The
                                                // lookup runs once per check, before the switch, so
                                                // it also runs for check names the switch then
                                                // ignores.
                                                var applicationAlarms = alarmMappings.applicationAdvanced.FindAll(a => a.pluginName == issuedArtifact.name && a.groupName == application.name);
                                                // Only the artifact kinds listed here are mapped.
                                                // Any other check name under an application keeps
                                                // its issues and alarmId.
                                                switch (issuedArtifact.name)
                                                {
                                                    // For a Running check named ReceiveLocations in an
                                                    // application named Orders, the lookup above keeps
                                                    // only entries with pluginName ReceiveLocations and
                                                    // groupName Orders. When nothing matches, FindAll
                                                    // yields an empty list rather than null, and the
                                                    // helper below is still called with that empty list.
                                                    case "ReceiveLocations":
                                                        // The mapped list replaces the check's issues first,
                                                        // so the single-alarm rule below reads the alarms
                                                        // attached by this call.
                                                        issuedArtifact.issues = MapAlarmNameWithApplicationArtifactIssues(applicationAlarms, issuedArtifact);
                                                        // Single-alarm rule: when a check has several
                                                        // issues, it gets an alarmId only if every issue
                                                        // carries the same one. For example, issue alarmIds
                                                        // 4, 4, 4 give the check 4. Issue alarmIds 4, 4, 9
                                                        // leave the check's alarmId as it was, so any
                                                        // earlier value stays.
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            // First() is the same element as issues[0], and
                                                            // All() compares it with itself too. So two issues
                                                            // with equal ids are already enough for the check to
                                                            // take that id.
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            // All stops at the first issue whose alarmId differs
                                                            // from the first one. For issue ids 2, 5, 2 it
                                                            // returns false at the second issue, the third is
                                                            // never compared, and nothing is assigned to the
                                                            // check.
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            // With exactly one issue, its alarmId becomes the
                                                            // check's alarmId without any comparison.
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        // C# forbids falling from one case into the next, so
                                                        // each check name carries its own copy of the helper
                                                        // call and the single-alarm rule instead of sharing
                                                        // one. A change to that rule, here or in any other
                                                        // area of this method, has to be repeated in every
                                                        // copy, or the copies start to behave differently.
                                                        break;
                                                    // A SendPorts check under an application named
                                                    // Billing receives only entries with pluginName
                                                    // SendPorts and groupName Billing; an entry keyed
                                                    // ReceiveLocations under Billing is left out, even
                                                    // though it sits in the same applicationAdvanced
                                                    // list.
                                                    case "SendPorts":
                                                        // Uses the same alarm list and helper as receive
                                                        // locations. Only the check name used in the lookup
                                                        // above differs.
                                                        issuedArtifact.issues = MapAlarmNameWithApplicationArtifactIssues(applicationAlarms, issuedArtifact);
                                                        // When the helper returns no issues, Count is 0, so
                                                        // neither this branch nor the else-if runs and the
                                                        // check keeps the alarmId it had before. An empty
                                                        // mapping therefore never clears an alarmId already
                                                        // set on the check.
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            // With exactly one issue carrying alarmId 7, the
                                                            // check's alarmId becomes 7 even if it held a
                                                            // different value on entry, so on this path the
                                                            // single issue overrides.
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;

                                                    case "SendPortGroups":
                                                        // Send port groups share the applicationAdvanced
                                                        // list. Their alarms must be configured with
                                                        // pluginName "SendPortGroups" under the owning
                                                        // application.
                                                        issuedArtifact.issues = MapAlarmNameWithApplicationArtifactIssues(applicationAlarms, issuedArtifact);
                                                        // Count is read right after the helper's result is
                                                        // assigned, with no null test in between, so each
                                                        // helper has to return a collection rather than null
                                                        // for this rule to run.
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    case "Orchestrations":
                                                        // Orchestration alarms are looked up the same way,
                                                        // keyed on "Orchestrations" and the application
                                                        // name.
                                                        issuedArtifact.issues = MapAlarmNameWithApplicationArtifactIssues(applicationAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // Service instance issues get their alarm names, but
                                                    // the check-level alarmId is not set here. It keeps
                                                    // whatever value it had before this method ran.
                                                    case "Service Instances":
                                                        // Unlike the cases above, Count is never read after
                                                        // this assignment, so even a single mapped issue
                                                        // carrying alarmId 5 leaves the check's alarmId at
                                                        // its earlier value.
                                                        issuedArtifact.issues = MapAlarmNameWithApplicationArtifactIssues(applicationAlarms, issuedArtifact);
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // This break is also reached when the Application area itself is neither
                        // Running nor Stopped; in that case none of its groups or checks was read
                        // or changed.
                        break;
                    // For cloud service areas the alarms come from alarmMappings.azureServices,
                    // and issues are replaced by what MapAlarmNameWithAzureServicesIssues returns,
                    // a different helper from the one used for applications.
                    case "AzureServices":
                        // Both values pass this test, so a Stopped area is mapped exactly like a
                        // Running one; only the other statuses stop the walk at this level.
                        if (monitoringGroup.monitorStatus == MonitorStatus.Running || monitoringGroup.monitorStatus == MonitorStatus.Stopped)
                        {
                            // azureService is one cloud service group, and its name is the
                            // groupName key, so a LogicApps check in a group named East never
                            // receives an alarm configured only for a group named West.
                            foreach (var azureService in monitoringGroup.monitorGroupData.monitorGroups)
                            {
                                // A cloud service group in another status is passed over whole, so
                                // none of its Logic App or API App checks is mapped, even when
                                // azureServices holds entries keyed with that group's name.
                                if (azureService.monitorStatus == MonitorStatus.Running || azureService.monitorStatus == MonitorStatus.Stopped)
                                {
                                    foreach (var azureServiceIssuedArtifact in azureService.monitors)
                                    {
                                        // A check in any other status is not handed to a helper,
                                        // so its issues and alarmId stay exactly as the caller
                                        // passed them in.
                                        if (azureServiceIssuedArtifact.monitorStatus == MonitorStatus.Running ||azureServiceIssuedArtifact.monitorStatus == MonitorStatus.Stopped)
                                        {
                                            // Same null-then-Any guard, on the azureServices list.
                                            // Without entries, no Logic App or API App check in
                                            // any cloud service group is mapped.
                                            if (alarmMappings.azureServices != null && alarmMappings.azureServices.Any())
                                            {
                                                // Alarms must match both the check name and the name
                                                // of the cloud service group that holds it.
                                                var azureServicesAlarms = alarmMappings.azureServices.FindAll(a => a.pluginName == azureServiceIssuedArtifact.name && a.groupName == azureService.name);
                                                // Only LogicApps and ApiApps are listed. The lookup
                                                // above has already run for every Running or Stopped
                                                // check in the group, and for any other name its
                                                // result is simply dropped without touching the
                                                // check.
                                                switch (azureServiceIssuedArtifact.name)
                                                {
                                                    // Logic Apps and API Apps use the same helper and
                                                    // the same single-alarm rule. A check under this
                                                    // area with any other name is left alone.
                                                    case "LogicApps":
                                                        // With no matching entry, azureServicesAlarms is
                                                        // empty and the helper is still called. Whether the
                                                        // check then holds zero, one or several issues
                                                        // depends on what the helper returns, and that count
                                                        // alone picks the branch below.
                                                        azureServiceIssuedArtifact.issues = MapAlarmNameWithAzureServicesIssues(azureServicesAlarms, azureServiceIssuedArtifact);
                                                        if (azureServiceIssuedArtifact.issues.Count > 1)
                                                        {
                                                            // With several issues on different alarms, the
                                                            // check's alarmId is not cleared here; it keeps its
                                                            // previous value.
                                                            var issueDetail = azureServiceIssuedArtifact.issues.First();
                                                            if (azureServiceIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                azureServiceIssuedArtifact.alarmId = azureServiceIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (azureServiceIssuedArtifact.issues.Count == 1)
                                                        {
                                                            azureServiceIssuedArtifact.alarmId = azureServiceIssuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // The ApiApps case repeats the LogicApps steps
                                                    // unchanged; the only difference is that the lookup
                                                    // above matched entries with pluginName ApiApps, so
                                                    // API App and Logic App alarms for one group stay
                                                    // apart.
                                                    case "ApiApps":
                                                        azureServiceIssuedArtifact.issues = MapAlarmNameWithAzureServicesIssues(azureServicesAlarms, azureServiceIssuedArtifact);
                                                        if (azureServiceIssuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = azureServiceIssuedArtifact.issues.First();
                                                            if (azureServiceIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                azureServiceIssuedArtifact.alarmId = azureServiceIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (azureServiceIssuedArtifact.issues.Count == 1)
                                                        {
                                                            azureServiceIssuedArtifact.alarmId = azureServiceIssuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Integration environment areas take alarms from
                    // alarmMappings.biztalkEnvironment, and their issues are replaced by what
                    // MapAlarmNameWithBizTalkEnvironmentIssues returns for five check names.
                    case "BizTalkEnvironment":
                        if (monitoringGroup.monitorStatus == MonitorStatus.Running || monitoringGroup.monitorStatus == MonitorStatus.Stopped)
                        {
                            // The loop variable biztalkEnvironment is one environment group and is
                            // distinct from alarmMappings.biztalkEnvironment, the alarm list
                            // tested inside. The group's name is what groupName must equal.
                            foreach (var biztalkEnvironment in monitoringGroup.monitorGroupData.monitorGroups)
                            {
                                // An environment group in another status is skipped along with all
                                // its checks, so its HostInstances or WebEndpoints checks keep
                                // their issues as they arrived.
                                if (biztalkEnvironment.monitorStatus == MonitorStatus.Running || biztalkEnvironment.monitorStatus == MonitorStatus.Stopped)
                                {
                                    foreach (var bizTalkEnvironmentIssuedArtifact in biztalkEnvironment.monitors)
                                    {
                                        if (bizTalkEnvironmentIssuedArtifact.monitorStatus == MonitorStatus.Running ||bizTalkEnvironmentIssuedArtifact.monitorStatus == MonitorStatus.Stopped)
                                        {
                                            // A null or empty biztalkEnvironment list skips all
                                            // five integration environment checks in every group
                                            // of this area.
                                            if (alarmMappings.biztalkEnvironment != null && alarmMappings.biztalkEnvironment.Any())
                                            {
                                                // groupName is compared with the environment group's
                                                // name, so alarms for one environment group do not
                                                // spill into another.
                                                var biztalkEnvironmentAlarms = alarmMappings.biztalkEnvironment.FindAll(a => a.pluginName == bizTalkEnvironmentIssuedArtifact.name && a.groupName == biztalkEnvironment.name);
                                                // A check whose name matches none of the labels
                                                // below leaves this switch with its issues and
                                                // alarmId untouched, even though the alarms for it
                                                // were already filtered above.
                                                switch (bizTalkEnvironmentIssuedArtifact.name)
                                                {
                                                    // All five integration environment checks use the
                                                    // same helper and the single-alarm rule; they differ
                                                    // only in the check name used for the lookup.
                                                    case "HostInstances":
                                                        // For a HostInstances check in an environment group
                                                        // named Prod, the helper receives the entries keyed
                                                        // HostInstances and Prod together with the check
                                                        // itself, and its return value becomes the check's
                                                        // issues in place of the collection the check held
                                                        // on entry.
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(biztalkEnvironmentAlarms, bizTalkEnvironmentIssuedArtifact);
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            if (bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1)
                                                        {
                                                            bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // WebEndpoints checks are matched on pluginName
                                                    // WebEndpoints plus the environment group's name;
                                                    // alarms configured for HostInstances in the same
                                                    // group are not passed to the helper here.
                                                    case "WebEndpoints":
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(biztalkEnvironmentAlarms, bizTalkEnvironmentIssuedArtifact);
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            if (bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1)
                                                        {
                                                            bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // HostThrottling checks follow the same steps; only
                                                    // the lookup key differs, so throttling alarms must
                                                    // be stored with pluginName HostThrottling exactly,
                                                    // including letter case.
                                                    case "HostThrottling":
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(biztalkEnvironmentAlarms, bizTalkEnvironmentIssuedArtifact);
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            if (bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1)
                                                        {
                                                            bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // The case label contains a space. A check named
                                                    // without it does not reach this branch and is not
                                                    // mapped.
                                                    case "Database Query":
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(biztalkEnvironmentAlarms, bizTalkEnvironmentIssuedArtifact);
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            if (bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1)
                                                        {
                                                            bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // The health monitor check is mapped like the other
                                                    // environment checks. Its alarms need pluginName
                                                    // "BizTalkHealthMonitor" to be found.
                                                    case "BizTalkHealthMonitor":
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(biztalkEnvironmentAlarms, bizTalkEnvironmentIssuedArtifact);
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            if (bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1)
                                                        {
                                                            bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Database instance areas take alarms from alarmMappings.sqlInstance and
                    // replace issues with what MapAlarmNameWithSqlInstancesIssues returns.
                    case "SqlServerInstance":
                        if (monitoringGroup.monitorStatus == MonitorStatus.Running || monitoringGroup.monitorStatus == MonitorStatus.Stopped)
                        {
                            // sqlInstance is one database instance group and differs from
                            // alarmMappings.sqlInstance, the alarm list tested below; the group's
                            // name is the groupName key of the lookup.
                            foreach (var sqlInstance in monitoringGroup.monitorGroupData.monitorGroups)
                            {
                                // A database instance group in another status is skipped, so none
                                // of its checks is mapped, even though this area otherwise maps
                                // checks of any name.
                                if (sqlInstance.monitorStatus == MonitorStatus.Running || sqlInstance.monitorStatus == MonitorStatus.Stopped)
                                {
                                    foreach (var sqlInstanceIssuedArtifact in sqlInstance.monitors)
                                    {
                                        if (sqlInstanceIssuedArtifact.monitorStatus == MonitorStatus.Running ||sqlInstanceIssuedArtifact.monitorStatus == MonitorStatus.Stopped)
                                        {
                                            // A null or empty sqlInstance list skips every
                                            // database instance check.
                                            if (alarmMappings.sqlInstance != null && alarmMappings.sqlInstance.Any())
                                            {
                                                // Unlike the other areas, there is no switch on the
                                                // check name here. Every Running or Stopped check
                                                // under a database instance goes through the mapping
                                                // and the single-alarm rule, whatever it is called.
                                                var sqlInstanceAlarms = alarmMappings.sqlInstance.FindAll(a => a.pluginName == sqlInstanceIssuedArtifact.name && a.groupName == sqlInstance.name);
                                                // The mapped list replaces the issues before the
                                                // single-alarm rule below reads them.
                                                sqlInstanceIssuedArtifact.issues = MapAlarmNameWithSqlInstancesIssues(sqlInstanceAlarms, sqlInstanceIssuedArtifact);
                                                // Because no check name filters this path, a check
                                                // of any name reaches this rule. With issue ids 3
                                                // and 3 after mapping it takes 3; with ids 3 and 5
                                                // its alarmId stays as it was.
                                                if (sqlInstanceIssuedArtifact.issues.Count > 1)
                                                {
                                                    var issueDetail = sqlInstanceIssuedArtifact.issues.First();
                                                    if (sqlInstanceIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                    {
                                                        sqlInstanceIssuedArtifact.alarmId = sqlInstanceIssuedArtifact.issues[0].alarmId;
                                                    }
                                                }
                                                else if (sqlInstanceIssuedArtifact.issues.Count == 1)
                                                {
                                                    sqlInstanceIssuedArtifact.alarmId = sqlInstanceIssuedArtifact.issues[0].alarmId;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Queue areas take alarms from alarmMappings.queues and replace issues with
                    // what MapAlarmNameWithQueuesIssues returns, for three queue kinds.
                    case "Queues":
                        if (monitoringGroup.monitorStatus == MonitorStatus.Running || monitoringGroup.monitorStatus == MonitorStatus.Stopped)
                        {
                            // Here queue is one queue group of the area, not a single queue check;
                            // its name is the groupName key of the lookup below.
                            foreach (var queue in monitoringGroup.monitorGroupData.monitorGroups)
                            {
                                // A queue group in another status is passed over, so none of its
                                // queue checks is mapped even if the queues list has entries for
                                // that group.
                                if (queue.monitorStatus == MonitorStatus.Running || queue.monitorStatus == MonitorStatus.Stopped)
                                {
                                    foreach (var issuedArtifact in queue.monitors)
                                    {
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Running || issuedArtifact.monitorStatus == MonitorStatus.Stopped)
                                        {
                                            // A null or empty queues list leaves every queue check
                                            // in this area unmapped.
                                            if (alarmMappings.queues != null && alarmMappings.queues.Any())
                                            {
                                                // Alarms must match both the queue kind, taken from
                                                // the check name, and the name of the queue group
                                                // holding the check.
                                                var queuesAlarms = alarmMappings.queues.FindAll(a => a.pluginName == issuedArtifact.name && a.groupName == queue.name);
                                                // The switch tests the same check name the lookup
                                                // used, so each case already holds only alarms keyed
                                                // with its own queue kind.
                                                switch (issuedArtifact.name)
                                                {
                                                    // MSMQ, Service Bus and IBM MQ checks share the
                                                    // queues helper and the single-alarm rule. Queue
                                                    // kinds not listed here are not mapped.
                                                    case "MSMQ":
                                                        // An MSMQ check in a queue group named Q1 is given
                                                        // only entries with pluginName MSMQ and groupName
                                                        // Q1; a Service Bus entry for Q1 is not among them.
                                                        issuedArtifact.issues = MapAlarmNameWithQueuesIssues(queuesAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // The label is one word with no spaces; a check or
                                                    // alarm entry spelled any other way neither reaches
                                                    // this case nor matches the lookup above.
                                                    case "AzureServiceBusQueue":
                                                        issuedArtifact.issues = MapAlarmNameWithQueuesIssues(queuesAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // IBMMQ checks follow the same helper call and
                                                    // single-alarm rule as the other two queue kinds;
                                                    // only entries keyed IBMMQ for the queue group are
                                                    // passed in.
                                                    case "IBMMQ":
                                                        issuedArtifact.issues = MapAlarmNameWithQueuesIssues(queuesAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Server groups of this area take alarms from alarmMappings.biztalkServer, and
                    // four check names are mapped through
                    // MapAlarmNameWithBizTalkAndSqlServerIssues.
                    case "BizTalk":
                        if (monitoringGroup.monitorStatus == MonitorStatus.Running || monitoringGroup.monitorStatus == MonitorStatus.Stopped)
                        {
                            // The loop variable named queue holds a group of the BizTalk area. Its
                            // name is what groupName is matched against.
                            foreach (var queue in monitoringGroup.monitorGroupData.monitorGroups)
                            {
                                if (queue.monitorStatus == MonitorStatus.Running || queue.monitorStatus == MonitorStatus.Stopped)
                                {
                                    foreach (var issuedArtifact in queue.monitors)
                                    {
                                        // A server check in another status is left with the issues
                                        // and alarmId it arrived with; no lookup is made for it.
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Running || issuedArtifact.monitorStatus == MonitorStatus.Stopped)
                                        {
                                            // A null or empty biztalkServer list skips every check
                                            // in this area.
                                            if (alarmMappings.biztalkServer != null && alarmMappings.biztalkServer.Any())
                                            {
                                                // The lookup keeps entries whose pluginName equals
                                                // the check name and whose groupName equals the
                                                // server group's name, so a Disks alarm for one
                                                // server group is not applied to the Disks check of
                                                // another.
                                                var biztalkServerAlarms = alarmMappings.biztalkServer.FindAll(a => a.pluginName == issuedArtifact.name && a.groupName == queue.name);
                                                // Four names are mapped here; any other check of a
                                                // server group passes through with its issues and
                                                // alarmId as they came in.
                                                switch (issuedArtifact.name)
                                                {
                                                    case "Disks":
                                                        // The BizTalk and SqlServer areas call the same
                                                        // helper but pass different alarm lists,
                                                        // biztalkServer here and sqlServer there. An alarm
                                                        // set up under one area is never applied to the
                                                        // other, even when server name and check name match.
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(biztalkServerAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // NTService checks repeat the Disks steps; only
                                                    // entries keyed NTService for this server group
                                                    // reach the helper.
                                                    case "NTService":
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(biztalkServerAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // The case label contains a space; only a check
                                                    // named exactly this way is mapped.
                                                    case "System Resources":
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(biztalkServerAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // EventLogs checks are mapped the same way, with
                                                    // entries keyed EventLogs for this server group.
                                                    case "EventLogs":
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(biztalkServerAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // This area mirrors the BizTalk area case for case, with the same four check
                    // names and the same helper, but every lookup reads alarmMappings.sqlServer
                    // instead.
                    case "SqlServer":
                        if (monitoringGroup.monitorStatus == MonitorStatus.Running || monitoringGroup.monitorStatus == MonitorStatus.Stopped)
                        {
                            // Here too, queue holds a group of the SqlServer area, and its name is
                            // matched against groupName.
                            foreach (var queue in monitoringGroup.monitorGroupData.monitorGroups)
                            {
                                // A server group in another status is skipped here as in the
                                // BizTalk area, so none of its four mapped check kinds is touched.
                                if (queue.monitorStatus == MonitorStatus.Running || queue.monitorStatus == MonitorStatus.Stopped)
                                {
                                    foreach (var issuedArtifact in queue.monitors)
                                    {
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Running ||issuedArtifact.monitorStatus == MonitorStatus.Stopped)
                                        {
                                            // A null or empty sqlServer list skips every check in
                                            // this area, even when the biztalkServer list has
                                            // matching entries.
                                            if (alarmMappings.sqlServer != null && alarmMappings.sqlServer.Any())
                                            {
                                                // The lookup keys are the check name and the group
                                                // name, the same way as in the BizTalk area, but on
                                                // the sqlServer list.
                                                var sqlServerAlarms = alarmMappings.sqlServer.FindAll(a => a.pluginName == issuedArtifact.name && a.groupName == queue.name);
                                                switch (issuedArtifact.name)
                                                {
                                                    // For a Disks check under a server group named S1,
                                                    // only sqlServer entries with pluginName Disks and
                                                    // groupName S1 are passed to the helper.
                                                    case "Disks":
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(sqlServerAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // NTService checks here use entries keyed NTService
                                                    // from the sqlServer list, scoped to this server
                                                    // group.
                                                    case "NTService":
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(sqlServerAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // The case label contains a space and must match the
                                                    // check name exactly.
                                                    case "System Resources":
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(sqlServerAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // EventLogs checks here use entries keyed EventLogs
                                                    // from the sqlServer list, scoped to this server
                                                    // group.
                                                    case "EventLogs":
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(sqlServerAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // File location areas take alarms from alarmMappings.fileLocation and replace
                    // issues with what MapAlarmNameWithFileIssues returns.
                    case "FileLocation":
                        if (monitoringGroup.monitorStatus == MonitorStatus.Running || monitoringGroup.monitorStatus == MonitorStatus.Stopped)
                        {
                            // In the FileLocation area, queue holds a file location group, and its
                            // name is matched against groupName.
                            foreach (var queue in monitoringGroup.monitorGroupData.monitorGroups)
                            {
                                // A file location group in another status is passed over, so its
                                // File, FTP and SFTP checks keep their issues and alarmId.
                                if (queue.monitorStatus == MonitorStatus.Running || queue.monitorStatus == MonitorStatus.Stopped)
                                {
                                    foreach (var issuedArtifact in queue.monitors)
                                    {
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Running || issuedArtifact.monitorStatus == MonitorStatus.Stopped)
                                        {
                                            // A null or empty fileLocation list leaves every File,
                                            // FTP and SFTP check unmapped.
                                            if (alarmMappings.fileLocation != null && alarmMappings.fileLocation.Any())
                                            {
                                                // Entries are kept only when pluginName equals the
                                                // check name and groupName equals the file location
                                                // group's name; all other entries in fileLocation
                                                // are ignored for this check.
                                                var fileLocationAlarms = alarmMappings.fileLocation.FindAll(a => a.pluginName == issuedArtifact.name && a.groupName == queue.name);
                                                switch (issuedArtifact.name)
                                                {
                                                    // File, FTP and SFTP checks share one helper and the
                                                    // single-alarm rule. The check name decides which
                                                    // alarms the lookup above returns.
                                                    case "File":
                                                        issuedArtifact.issues = MapAlarmNameWithFileIssues(fileLocationAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // An FTP check takes only entries keyed FTP for its
                                                    // group, so alarms set up for File or SFTP in the
                                                    // same group are not passed in.
                                                    case "FTP":
                                                        issuedArtifact.issues = MapAlarmNameWithFileIssues(fileLocationAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                    // The SFTP label is distinct from FTP; equality is
                                                    // on the whole string, so an SFTP check never falls
                                                    // into the FTP case or receives FTP-keyed alarms.
                                                    case "SFTP":
                                                        issuedArtifact.issues = MapAlarmNameWithFileIssues(fileLocationAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Server availability areas take alarms from alarmMappings.servers and replace
                    // issues with what MapAlarmNameWithServerIssues returns, for a single check
                    // name.
                    case "Servers":
                        if (monitoringGroup.monitorStatus == MonitorStatus.Running || monitoringGroup.monitorStatus == MonitorStatus.Stopped)
                        {
                            // server is one server group of the area; its name is the groupName
                            // key of the lookup below.
                            foreach (var server in monitoringGroup.monitorGroupData.monitorGroups)
                            {
                                if (server.monitorStatus == MonitorStatus.Running || server.monitorStatus == MonitorStatus.Stopped)
                                {
                                    foreach (var issuedArtifact in server.monitors)
                                    {
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Running || issuedArtifact.monitorStatus == MonitorStatus.Stopped)
                                        {
                                            // A null or empty servers list skips every check in
                                            // this area.
                                            if (alarmMappings.servers != null && alarmMappings.servers.Any())
                                            {
                                                // Alarms must match both the check name and the
                                                // server group's name.
                                                var serverAlarms = alarmMappings.servers.FindAll(a => a.pluginName == issuedArtifact.name && a.groupName == server.name);
                                                switch (issuedArtifact.name)
                                                {
                                                    // Under Servers, only the availability check is
                                                    // mapped. Any other check name keeps its issues and
                                                    // alarmId.
                                                    case "BizTalkServerAvailability":
                                                        // For a BizTalkServerAvailability check in a group
                                                        // named S1, only entries keyed
                                                        // BizTalkServerAvailability and S1 reach the helper,
                                                        // and the single-alarm rule below then sets the
                                                        // check's alarmId from the returned issues.
                                                        issuedArtifact.issues = MapAlarmNameWithServerIssues(serverAlarms, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            var issueDetail = issuedArtifact.issues.First();
                                                            if (issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId))
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1)
                                                        {
                                                            issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // After this last area case, control returns to the outer loop for the
                        // next area; the method makes one pass over the list and revisits no area.
                        break;
                }
            }
            // The same list instance that was passed in is returned, carrying the in-place
            // changes.
            return monitoringDataList;
        }
    }
}
