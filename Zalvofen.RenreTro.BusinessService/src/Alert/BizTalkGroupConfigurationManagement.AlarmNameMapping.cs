/*
 * Fills in alarm ids, in place, on the failing monitors of a list of monitoring results, using
 * rules read from the shared alarmMappings field. Each entry's monitorGroupType selects one of
 * nine branches, and each branch uses one mapping section and one mapper method; BizTalk and
 * SqlServer share a mapper but read different sections. A branch descends from entry to group to
 * monitor, and stops wherever a status is neither Critical nor Warning. For each monitor reached,
 * the rules matching its name and its group's name go to the mapper. The mapper's result replaces
 * the monitor's issues, and the monitor's own alarm id is then derived from them.
 */
namespace Zalvofen.RenreTro.BusinessService.Alert
{
    using Zalvofen.RenreTro.BusinessService.EntityObjects;
    using System.Collections.Generic;
    using System.Linq;

    internal partial class BizTalkGroupConfigurationManagement
    {
        /// <summary>
        /// Fills in alarm ids on the monitoring results and returns the same list instance it was
        /// given, so callers see the changes whether or not they use the return value. A group
        /// type, artifact name or mapping section that matches nothing leaves that entry exactly as
        /// it came in. Nothing here clears an alarm id that is already set.
        /// </summary>
        private MonitoringDataList MappingAlarmName(MonitoringDataList monitoringDataList)
        {
            // Each entry is handled on its own. No state carries from one entry to the next except
            // the shared alarmMappings sections, which are only read.
            foreach (MonitoringData monitoringData in monitoringDataList)
            {
                // The group type is matched with ordinal, case-sensitive string comparison and
                // there is no default branch. A type spelled any other way, or not listed here, is
                // passed through untouched.
                switch (monitoringData.monitorGroupType)
                {
                    // Here each MonitorGroup stands for one application, and its name is the value
                    // a rule's groupName has to equal. Five artifact names are recognised further
                    // down: four are mapped and then rolled up, and one is only mapped.
                    case "Application":
                        // Filtering happens at three levels: the whole entry, each group and each
                        // artifact. A Critical artifact inside a group, or a group inside an
                        // entry, whose own status is neither Critical nor Warning is never reached
                        // and gets no alarm.
                        if (monitoringData.monitorStatus == MonitorStatus.Critical || monitoringData.monitorStatus == MonitorStatus.Warning)
                        {
                            // Only the status of the parent object is checked before descending.
                            // The groups and monitors collections are dereferenced directly, so
                            // they must be non-null whenever the status is Critical or Warning.
                            foreach (MonitorGroup application in monitoringData.monitorGroupData.monitorGroups)
                            {
                                // Skipping an application here needs nothing undone, because no
                                // field is written until a monitor inside it passes its own status
                                // test and lands in a mapping case.
                                if (application.monitorStatus == MonitorStatus.Critical || application.monitorStatus == MonitorStatus.Warning)
                                {
                                    // Only properties of the current element are assigned inside
                                    // this loop. The monitors collection itself is not added to or
                                    // removed from, so the foreach enumeration stays valid.
                                    foreach (Monitor issuedArtifact in application.monitors)
                                    {
                                        // The same two-status test guards entry, group and monitor
                                        // in every branch. To change which statuses earn an alarm,
                                        // change all three tests in a branch together. Widening
                                        // only this innermost test has no effect while the outer
                                        // two still reject the parent objects.
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Critical || issuedArtifact.monitorStatus == MonitorStatus.Warning)
                                        {
                                            // A null or empty applicationAdvanced section skips
                                            // alarm mapping for every application artifact. Their
                                            // issues and alarm ids stay as they arrived, instead
                                            // of being run through the mapper with no rules.
                                            if (alarmMappings.applicationAdvanced != null && alarmMappings.applicationAdvanced.Any())
                                            {
                                                // A rule applies only when both its pluginName
                                                // equals the artifact name and its groupName equals
                                                // the application name. FindAll returns an empty
                                                // list, never null, when no rule matches, and the
                                                // mapper is still called with that empty list.
                                                var alarmDetails = alarmMappings.applicationAdvanced.FindAll((MappingSection a) => { return a.pluginName == issuedArtifact.name && a.groupName == application.name; });
                                                // Artifact names are matched exactly, including the
                                                // space in "Service Instances". An artifact with any
                                                // other name keeps its original issues and gets no
                                                // alarm id.
                                                switch (issuedArtifact.name)
                                                {
                                                    // Each mapped case below follows the same three
                                                    // steps: call the mapper, store its list as the
                                                    // artifact's new issues, then derive the artifact's
                                                    // alarm id from that list. Because the mapper runs
                                                    // first, the rollup only ever sees the mapped issues
                                                    // and never the ones the artifact arrived with.
                                                    case "ReceiveLocations":
                                                        // The issues list is replaced by the mapper's
                                                        // result, not merged with it. The rollup below reads
                                                        // only the replaced list.
                                                        issuedArtifact.issues = MapAlarmNameWithApplicationArtifactIssues(alarmDetails, issuedArtifact);
                                                        // Rollup rule: the artifact takes the shared alarm
                                                        // id when every issue carries the same one, or when
                                                        // there is exactly one issue. For alarm ids [A, A]
                                                        // or [A] the artifact gets A. For [A, A, B], or no
                                                        // issue, the artifact keeps whatever alarm id it
                                                        // already had.
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            // First() cannot throw here, because this block runs
                                                            // only when Count is greater than one. The lambda on
                                                            // the next line captures issueDetail and compares
                                                            // every issue against it, the first one included.
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Every issue is compared against the first one, so
                                                            // a single mismatch anywhere in the list blocks the
                                                            // rollup. Two null alarm ids compare as equal under
                                                            // ==.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            // All stops at the first issue that differs. For
                                                            // alarm ids [X, Y, X] it returns false after the
                                                            // second issue, never examines the third, and the
                                                            // artifact's alarm id is left as it was.
                                                            if (allissues)
                                                            {
                                                                // The index 0 here refers to the same element as
                                                                // First() above. Either could be used.
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // C# does not let a non-empty case section fall
                                                        // through into the next one, so every artifact case
                                                        // ends with its own break, even where neighbouring
                                                        // cases hold the same code.
                                                        break;
                                                    // Same rollup as ReceiveLocations, applied to send
                                                    // ports.
                                                    case "SendPorts":
                                                        // The mapper receives the filtered rules and the
                                                        // send-port artifact itself. Its return value
                                                        // becomes the whole issue list, so any issue it does
                                                        // not include is gone from the artifact afterwards.
                                                        issuedArtifact.issues = MapAlarmNameWithApplicationArtifactIssues(alarmDetails, issuedArtifact);
                                                        // Count is read straight after the assignment, so
                                                        // the mapper has to return a list rather than null
                                                        // for this line to run.
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            // issueDetail and allissues sit inside this extra
                                                            // block for a reason. All case sections of one
                                                            // switch share a single C# scope, so declaring the
                                                            // same names directly in two sections would not
                                                            // compile.
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // For two send-port issues with alarm ids X and X
                                                            // this is true and the artifact becomes X. For X and
                                                            // Y it is false.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                // At this point every issue carries the same alarm
                                                                // id, so copying the first one gives the value of
                                                                // all of them.
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // When the alarm ids are mixed, the send port keeps
                                                        // whatever alarm id it had before this method ran,
                                                        // even though its issues may now carry different
                                                        // ids.
                                                        break;
                                                    // Same rollup as ReceiveLocations, applied to send
                                                    // port groups.
                                                    case "SendPortGroups":
                                                        // Send port groups go through the same application
                                                        // mapper as the other application artifacts. Only
                                                        // the rules whose pluginName is SendPortGroups and
                                                        // whose groupName is this application survive the
                                                        // filter.
                                                        issuedArtifact.issues = MapAlarmNameWithApplicationArtifactIssues(alarmDetails, issuedArtifact);
                                                        // A mapped list with no entries takes neither
                                                        // branch, so a send port group whose mapper returned
                                                        // nothing keeps its prior alarm id and ends up with
                                                        // an empty issue list.
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            // Every issue is compared with this one element
                                                            // rather than with its neighbour, so [X, X, Y] fails
                                                            // only when the third issue is reached.
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // The lambda parameter i is each issue in turn, and
                                                            // issueDetail stays the same object for the whole
                                                            // call.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                // The rollup writes only the artifact's own alarmId.
                                                                // The issues themselves are left as the mapper
                                                                // returned them.
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Leaving this case returns to the monitors loop,
                                                        // which moves on to the next artifact of the same
                                                        // application.
                                                        break;
                                                    // Same rollup as ReceiveLocations, applied to
                                                    // orchestrations.
                                                    case "Orchestrations":
                                                        // Orchestrations are mapped and rolled up exactly
                                                        // like receive locations. The only difference is the
                                                        // pluginName the rule filter matched on.
                                                        issuedArtifact.issues = MapAlarmNameWithApplicationArtifactIssues(alarmDetails, issuedArtifact);
                                                        // Worked example: one mapped orchestration issue
                                                        // with alarm id Z fails the greater-than-one test,
                                                        // falls to the else branch and sets the artifact's
                                                        // alarm id to Z.
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            // Two or more issues are guaranteed here, so First()
                                                            // always has an element to return.
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: orchestration issues with alarm ids [Z,
                                                            // Z, Z] make this true, while [Z, W] makes it false
                                                            // after the second comparison.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                // Copies the alarm id that all orchestration issues
                                                                // share onto the artifact.
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the Orchestrations case without writing
                                                        // anything else to the artifact.
                                                        break;
                                                    // This is the only application artifact whose issues
                                                    // are mapped without a rollup. The artifact's own
                                                    // alarm id is never assigned here, even when it has
                                                    // exactly one issue.
                                                    case "Service Instances":
                                                        // An empty result is tolerated on this branch,
                                                        // because no index is read afterwards.
                                                        issuedArtifact.issues = MapAlarmNameWithApplicationArtifactIssues(alarmDetails, issuedArtifact);
                                                        // Control returns to the monitors loop after this,
                                                        // and no later step in the Application branch reads
                                                        // the service-instance issues again.
                                                        break;

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Ends the Application branch. Control then goes to the next entry of
                        // monitoringDataList, because the switch has nothing after its sections.
                        break;
                    // Uses the azureServices mapping section and the Azure-specific mapper. The
                    // filtering and rollup rules are the same as for applications.
                    case "AzureServices":
                        // As in the Application branch, an Azure entry whose own status is neither
                        // Critical nor Warning is left exactly as received, together with all of
                        // its groups.
                        if (monitoringData.monitorStatus == MonitorStatus.Critical || monitoringData.monitorStatus == MonitorStatus.Warning)
                        {
                            // Each MonitorGroup here is an Azure service group, and its name is
                            // what a rule's groupName is compared with.
                            foreach (MonitorGroup azureService in monitoringData.monitorGroupData.monitorGroups)
                            {
                                // A group that fails this test is skipped as a whole, and the loop
                                // moves on to the next Azure service group of the same entry.
                                if (azureService.monitorStatus == MonitorStatus.Critical || azureService.monitorStatus == MonitorStatus.Warning)
                                {
                                    foreach (Monitor azureServiceIssuedArtifact in azureService.monitors)
                                    {
                                        // A monitor that passes this test but carries a name other
                                        // than the three Azure names below still has rules
                                        // filtered for it. The switch then drops that list, and
                                        // the monitor stays unchanged.
                                        if (azureServiceIssuedArtifact.monitorStatus == MonitorStatus.Critical || azureServiceIssuedArtifact.monitorStatus == MonitorStatus.Warning)
                                        {

                                            // A null or empty azureServices section leaves every
                                            // Azure artifact unchanged.
                                            if (alarmMappings.azureServices != null && alarmMappings.azureServices.Any())
                                            {
                                                // Matching requires both the plugin name and the
                                                // Azure service group name, exactly as in the
                                                // application branch.
                                                List<MappingSection> alarmDetails = alarmMappings.azureServices.FindAll((MappingSection a) => { return a.pluginName == azureServiceIssuedArtifact.name && a.groupName == azureService.name; });
                                                // Only LogicApps, ApiApps and AzureServiceBusTopics
                                                // are mapped. Any other Azure artifact name is
                                                // skipped.
                                                switch (azureServiceIssuedArtifact.name)
                                                {
                                                    // LogicApps, ApiApps and AzureServiceBusTopics all
                                                    // use MapAlarmNameWithAzureServicesIssues. The cases
                                                    // differ only in the name the rules were filtered
                                                    // by.
                                                    case "LogicApps":
                                                        // The Azure mapper's result replaces the Logic Apps
                                                        // issue list. Count is read on the next line, so
                                                        // that result must not be null.
                                                        azureServiceIssuedArtifact.issues = MapAlarmNameWithAzureServicesIssues(alarmDetails, azureServiceIssuedArtifact);
                                                        // Same one-alarm rollup as above.
                                                        if (azureServiceIssuedArtifact.issues.Count > 1)
                                                        {
                                                            // This block is reached only with at least two
                                                            // issues, so First() has an element to return.
                                                            Issue issueDetail = azureServiceIssuedArtifact.issues.First();
                                                            // Logic Apps issues carrying [L1, L1] make this
                                                            // true. [L1, L2] makes it false, and the artifact
                                                            // keeps its previous alarm id.
                                                            bool allissues = azureServiceIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                // Sets the artifact's alarm id from the shared
                                                                // value. The issues keep their own ids unchanged.
                                                                azureServiceIssuedArtifact.alarmId = azureServiceIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (azureServiceIssuedArtifact.issues.Count == 1) { azureServiceIssuedArtifact.alarmId = azureServiceIssuedArtifact.issues[0].alarmId; }
                                                        // Ends the LogicApps case, and the next monitor in
                                                        // the same Azure group is processed next.
                                                        break;
                                                    // API Apps are handled with the same mapper, rules
                                                    // filter and rollup as Logic Apps.
                                                    case "ApiApps":
                                                        // The mapped list fully replaces the API Apps issues
                                                        // that arrived with the monitor.
                                                        azureServiceIssuedArtifact.issues = MapAlarmNameWithAzureServicesIssues(alarmDetails, azureServiceIssuedArtifact);
                                                        // With no mapped issues, neither this branch nor the
                                                        // else branch runs, and the alarm id stays as it
                                                        // was.
                                                        if (azureServiceIssuedArtifact.issues.Count > 1)
                                                        {
                                                            // issueDetail is scoped to this block, so it does
                                                            // not clash with the same name declared in the other
                                                            // Azure cases.
                                                            Issue issueDetail = azureServiceIssuedArtifact.issues.First();
                                                            // Example: API Apps issues [P, P] give true, and [P,
                                                            // Q, P] gives false after the second issue.
                                                            bool allissues = azureServiceIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                // Copies the common alarm id of the API Apps issues
                                                                // onto the artifact.
                                                                azureServiceIssuedArtifact.alarmId = azureServiceIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (azureServiceIssuedArtifact.issues.Count == 1) { azureServiceIssuedArtifact.alarmId = azureServiceIssuedArtifact.issues[0].alarmId; }
                                                        // Ends the ApiApps case.
                                                        break;
                                                    // Service Bus topics are the last Azure artifact
                                                    // name handled. Any other name leaves the switch
                                                    // with its issues untouched.
                                                    case "AzureServiceBusTopics":
                                                        // The topic issues are replaced by the Azure
                                                        // mapper's result before any of them are counted.
                                                        azureServiceIssuedArtifact.issues = MapAlarmNameWithAzureServicesIssues(alarmDetails, azureServiceIssuedArtifact);
                                                        // A single topic issue skips this block and is
                                                        // handled by the else branch below.
                                                        if (azureServiceIssuedArtifact.issues.Count > 1)
                                                        {
                                                            // Taken as the reference value that every other
                                                            // topic issue must equal.
                                                            Issue issueDetail = azureServiceIssuedArtifact.issues.First();
                                                            // The lambda parameter is named issue here instead
                                                            // of i, but the comparison is the same as in the
                                                            // other cases.
                                                            bool allissues = azureServiceIssuedArtifact.issues.All(issue => issue.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                // Every topic issue shares this alarm id, so the
                                                                // artifact takes it.
                                                                azureServiceIssuedArtifact.alarmId = azureServiceIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (azureServiceIssuedArtifact.issues.Count == 1) { azureServiceIssuedArtifact.alarmId = azureServiceIssuedArtifact.issues[0].alarmId; }
                                                        // Ends the AzureServiceBusTopics case and the Azure
                                                        // switch.
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Ends the AzureServices branch.
                        break;
                    // Uses the biztalkEnvironment section and the BizTalk environment mapper.
                    // Every recognised artifact name below, including "Database Query" and
                    // "Database Size" with their spaces, gets the full rollup.
                    case "BizTalkEnvironment":
                        // Environment entries follow the same three-level descent. Here a group is
                        // a BizTalk environment group whose name a rule's groupName must match.
                        if (monitoringData.monitorStatus == MonitorStatus.Critical || monitoringData.monitorStatus == MonitorStatus.Warning)
                        {
                            // Each environment group of the entry is visited in the order the list
                            // holds them. The order does not affect the result, because no state
                            // passes between groups.
                            foreach (MonitorGroup biztalkEnvironment in monitoringData.monitorGroupData.monitorGroups)
                            {
                                // A group that fails this test is skipped without touching any of
                                // its monitors.
                                if (biztalkEnvironment.monitorStatus == MonitorStatus.Critical || biztalkEnvironment.monitorStatus == MonitorStatus.Warning)
                                {
                                    // Only properties of each monitor are assigned while this loop
                                    // runs, so the monitors list is never changed during
                                    // enumeration.
                                    foreach (Monitor bizTalkEnvironmentIssuedArtifact in biztalkEnvironment.monitors)
                                    {
                                        // An environment monitor that reaches past this test still
                                        // needs its name in the switch below. Otherwise its rules
                                        // are filtered and then discarded.
                                        if (bizTalkEnvironmentIssuedArtifact.monitorStatus == MonitorStatus.Critical || bizTalkEnvironmentIssuedArtifact.monitorStatus == MonitorStatus.Warning)
                                        {
                                            // A null or empty biztalkEnvironment section skips
                                            // mapping for every environment artifact.
                                            if (alarmMappings.biztalkEnvironment != null && alarmMappings.biztalkEnvironment.Any())
                                            {
                                                // Rules are narrowed to the current environment
                                                // group and artifact name before any mapping.
                                                List<MappingSection> alarmDetails = alarmMappings.biztalkEnvironment.FindAll((MappingSection a) => { return a.pluginName == bizTalkEnvironmentIssuedArtifact.name && a.groupName == biztalkEnvironment.name; });
                                                // Only HostInstances, WebEndpoints, HostThrottling,
                                                // Database Query, BizTalkHealthMonitor and Database
                                                // Size are mapped. Any other name is left as
                                                // received.
                                                switch (bizTalkEnvironmentIssuedArtifact.name)
                                                {
                                                    // Host instance issues are mapped with
                                                    // MapAlarmNameWithBizTalkEnvironmentIssues, the
                                                    // mapper every case in this branch uses.
                                                    case "HostInstances":
                                                        // The mapper's list replaces the host instance
                                                        // issues and must be non-null, because Count is read
                                                        // next.
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(alarmDetails, bizTalkEnvironmentIssuedArtifact);
                                                        // Two or more host instance issues go through the
                                                        // all-equal check, and exactly one goes to the else
                                                        // branch.
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            // Reference issue for the comparison that follows.
                                                            Issue issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            // Example: host instance issues [H, H] give true,
                                                            // and [H, J] give false, so the artifact keeps its
                                                            // old alarm id.
                                                            bool allissues = bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                // Copies the shared host instance alarm id onto the
                                                                // artifact.
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1) { bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId; }
                                                        // Ends the HostInstances case.
                                                        break;
                                                    // Web endpoints use the same environment mapper,
                                                    // filter and rollup as host instances.
                                                    case "WebEndpoints":
                                                        // The mapped list replaces the web endpoint issues
                                                        // in full.
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(alarmDetails, bizTalkEnvironmentIssuedArtifact);
                                                        // An empty mapped list leaves the web endpoint's
                                                        // alarm id as it was.
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            // All must find every web endpoint issue equal to
                                                            // the first for the artifact to take a single alarm
                                                            // id.
                                                            bool allissues = bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                // Sets the web endpoint artifact's alarm id to the
                                                                // value all its issues share.
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1) { bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId; }
                                                        // Ends the WebEndpoints case.
                                                        break;
                                                    // Host throttling is handled like host instances,
                                                    // with only the rule filter name differing.
                                                    case "HostThrottling":
                                                        // Throttling issues are replaced by the environment
                                                        // mapper's result.
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(alarmDetails, bizTalkEnvironmentIssuedArtifact);
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            // Example: throttling issues [T, T, T] make this
                                                            // true, and the artifact becomes T.
                                                            bool allissues = bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1) { bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId; }
                                                        // Ends the HostThrottling case.
                                                        break;
                                                    // The name match is exact, so the space must be
                                                    // present for this case to be taken.
                                                    case "Database Query":
                                                        // The database query artifact goes through the
                                                        // environment mapper like the rest of this branch,
                                                        // and only its rule filter name differs.
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(alarmDetails, bizTalkEnvironmentIssuedArtifact);
                                                        // Database query results with several issues are
                                                        // rolled up only when all their alarm ids agree.
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            // Example: [D, D] gives true, while [D, E] leaves
                                                            // the artifact's alarm id unchanged.
                                                            bool allissues = bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1) { bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId; }
                                                        // Ends the Database Query case.
                                                        break;
                                                    // BizTalkHealthMonitor issues are mapped and rolled
                                                    // up with the same environment mapper.
                                                    case "BizTalkHealthMonitor":
                                                        // The health monitor's issues become exactly what
                                                        // the mapper returns.
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(alarmDetails, bizTalkEnvironmentIssuedArtifact);
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            // The same equality check as in the other
                                                            // environment cases, run against the first health
                                                            // monitor issue.
                                                            bool allissues = bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1) { bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId; }
                                                        // Ends the BizTalkHealthMonitor case.
                                                        break;
                                                    // Database Size is the last environment name
                                                    // handled. A monitor with any other name leaves the
                                                    // switch with its issues as received.
                                                    case "Database Size":
                                                        // The mapped list replaces the database size issues
                                                        // before they are counted.
                                                        bizTalkEnvironmentIssuedArtifact.issues = MapAlarmNameWithBizTalkEnvironmentIssues(alarmDetails, bizTalkEnvironmentIssuedArtifact);
                                                        if (bizTalkEnvironmentIssuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = bizTalkEnvironmentIssuedArtifact.issues.First();
                                                            // Example: database size issues [G, G] set the
                                                            // artifact to G, while [G, K] leaves it as it was.
                                                            bool allissues = bizTalkEnvironmentIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (bizTalkEnvironmentIssuedArtifact.issues.Count == 1) { bizTalkEnvironmentIssuedArtifact.alarmId = bizTalkEnvironmentIssuedArtifact.issues[0].alarmId; }
                                                        // Ends the Database Size case and the environment
                                                        // switch.
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Ends the BizTalkEnvironment branch.
                        break;
                    // Unlike every other group type, this one has no switch on the artifact name.
                    // Every Critical or Warning artifact in a SQL instance group is mapped and
                    // rolled up, whatever its name.
                    case "SqlServerInstance":
                        // SQL instance entries pass the same entry-level status test before any
                        // group is read.
                        if (monitoringData.monitorStatus == MonitorStatus.Critical || monitoringData.monitorStatus == MonitorStatus.Warning)
                        {
                            // Each group is one SQL instance, and its name is matched against the
                            // rules' groupName below.
                            foreach (MonitorGroup sqlInstance in monitoringData.monitorGroupData.monitorGroups)
                            {
                                // An instance group that fails this test keeps all of its monitors
                                // exactly as received.
                                if (sqlInstance.monitorStatus == MonitorStatus.Critical || sqlInstance.monitorStatus == MonitorStatus.Warning)
                                {
                                    foreach (Monitor sqlInstanceIssuedArtifact in sqlInstance.monitors)
                                    {
                                        // Because this branch has no name switch, a new kind of
                                        // artifact added to a SQL instance group is mapped and
                                        // rolled up with no change here.
                                        if (sqlInstanceIssuedArtifact.monitorStatus == MonitorStatus.Critical || sqlInstanceIssuedArtifact.monitorStatus == MonitorStatus.Warning)
                                        {
                                            // A null or empty sqlInstance section leaves every SQL
                                            // instance artifact unchanged.
                                            if (alarmMappings.sqlInstance != null && alarmMappings.sqlInstance.Any())
                                            {
                                                // This filter uses an expression lambda where the
                                                // other branches use statement lambdas, but the
                                                // match on pluginName and groupName is the same.
                                                List<MappingSection> alarmDetails = alarmMappings.sqlInstance.FindAll(a => a.pluginName == sqlInstanceIssuedArtifact.name && a.groupName == sqlInstance.name);
                                                // The mapped issues replace the existing list before
                                                // the rollup reads it.
                                                sqlInstanceIssuedArtifact.issues = MapAlarmNameWithSqlInstancesIssues(alarmDetails, sqlInstanceIssuedArtifact);
                                                // Same rule: one issue, or all issues sharing the
                                                // first issue's alarm id, sets the artifact's alarm
                                                // id. Mixed ids leave it unchanged.
                                                if (sqlInstanceIssuedArtifact.issues.Count > 1)
                                                {
                                                    // Two or more issues are guaranteed here, so First()
                                                    // returns an element.
                                                    Issue issueDetail = sqlInstanceIssuedArtifact.issues.First();
                                                    // Example: SQL instance issues with alarm ids [S, S]
                                                    // give the artifact S, while [S, T] leaves its alarm
                                                    // id as it was.
                                                    bool allissues = sqlInstanceIssuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                    if (allissues)
                                                    {
                                                        // Copies the common alarm id onto the SQL instance
                                                        // artifact.
                                                        sqlInstanceIssuedArtifact.alarmId = sqlInstanceIssuedArtifact.issues[0].alarmId;
                                                    }
                                                }
                                                else if (sqlInstanceIssuedArtifact.issues.Count == 1) { sqlInstanceIssuedArtifact.alarmId = sqlInstanceIssuedArtifact.issues[0].alarmId; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Ends the SqlServerInstance branch.
                        break;
                    // Uses the queues section and the queue mapper, for MSMQ, AzureServiceBusQueue
                    // and IBMMQ artifacts only.
                    case "Queues":
                        // Queue entries use the same entry, group and monitor status gates as the
                        // other branches.
                        if (monitoringData.monitorStatus == MonitorStatus.Critical || monitoringData.monitorStatus == MonitorStatus.Warning)
                        {
                            // Each group here is a queue group, and the rules are filtered by its
                            // name.
                            foreach (MonitorGroup queue in monitoringData.monitorGroupData.monitorGroups)
                            {
                                if (queue.monitorStatus == MonitorStatus.Critical || queue.monitorStatus == MonitorStatus.Warning)
                                {
                                    // Each monitor of a qualifying queue group is examined in
                                    // turn, and its properties are the only thing written.
                                    foreach (Monitor issuedArtifact in queue.monitors)
                                    {
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Critical || issuedArtifact.monitorStatus == MonitorStatus.Warning)
                                        {
                                            // A null or empty queues section skips mapping for
                                            // every queue artifact.
                                            if (alarmMappings.queues != null && alarmMappings.queues.Any())
                                            {
                                                // Both plugin name and queue group name must match a
                                                // rule for it to be passed to the mapper.
                                                List<MappingSection> alarmDetails = alarmMappings.queues.FindAll((MappingSection a) => { return a.pluginName == issuedArtifact.name && a.groupName == queue.name; });
                                                // Only MSMQ, AzureServiceBusQueue and IBMMQ monitors
                                                // are mapped. Rules are still filtered for any other
                                                // name and then go unused.
                                                switch (issuedArtifact.name)
                                                {
                                                    // MSMQ monitors are mapped with
                                                    // MapAlarmNameWithQueuesIssues and rolled up to a
                                                    // single alarm id when their issues agree.
                                                    case "MSMQ":
                                                        // The queue mapper's list replaces the MSMQ issues
                                                        // and has to be non-null for the Count read below.
                                                        issuedArtifact.issues = MapAlarmNameWithQueuesIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: MSMQ issues [M, M] give true, and [M, N]
                                                            // give false.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                // Copies the shared MSMQ alarm id onto the artifact.
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the MSMQ case.
                                                        break;
                                                    // Azure Service Bus queues share the queue mapper
                                                    // and rollup with MSMQ and IBMMQ.
                                                    case "AzureServiceBusQueue":
                                                        // The mapped list replaces the Service Bus queue
                                                        // issues in full.
                                                        issuedArtifact.issues = MapAlarmNameWithQueuesIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // The lambda parameter is named issue rather than i,
                                                            // and the check is unchanged.
                                                            bool allissues = issuedArtifact.issues.All(issue => issue.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the AzureServiceBusQueue case.
                                                        break;
                                                    // IBMMQ is the last queue name handled.
                                                    case "IBMMQ":
                                                        // The IBMMQ issues are replaced by the queue
                                                        // mapper's result before the rollup reads them.
                                                        issuedArtifact.issues = MapAlarmNameWithQueuesIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: IBMMQ issues [Q, Q, Q] give true and set
                                                            // the artifact to Q.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the IBMMQ case and the queue switch.
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Ends the Queues branch.
                        break;
                    // Uses the biztalkServer section together with the mapper shared with the
                    // SqlServer branch. The two branches differ only in which mapping section
                    // supplies the rules.
                    case "BizTalk":
                        // BizTalk server entries go through the usual three status gates before
                        // any rule is looked up.
                        if (monitoringData.monitorStatus == MonitorStatus.Critical || monitoringData.monitorStatus == MonitorStatus.Warning)
                        {
                            // Each MonitorGroup walked here is a group of the BizTalk entry,
                            // whatever the loop variable is called.
                            foreach (MonitorGroup queue in monitoringData.monitorGroupData.monitorGroups)
                            {
                                if (queue.monitorStatus == MonitorStatus.Critical || queue.monitorStatus == MonitorStatus.Warning)
                                {
                                    foreach (Monitor issuedArtifact in queue.monitors)
                                    {
                                        // A monitor passing this test is mapped only if its name
                                        // is one of the four listed in the switch below.
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Critical || issuedArtifact.monitorStatus == MonitorStatus.Warning)
                                        {
                                            // A null or empty biztalkServer section skips mapping
                                            // here. A populated sqlServer section does not stand
                                            // in for it.
                                            if (alarmMappings.biztalkServer != null && alarmMappings.biztalkServer.Any())
                                            {
                                                // Rules are filtered by artifact name and by the
                                                // server group name held in the loop variable.
                                                List<MappingSection> alarmDetails = alarmMappings.biztalkServer.FindAll((MappingSection a) => { return a.pluginName == issuedArtifact.name && a.groupName == queue.name; });
                                                // Only Disks, NTService, System Resources and
                                                // EventLogs are mapped. Other artifact names on a
                                                // BizTalk server are skipped.
                                                switch (issuedArtifact.name)
                                                {
                                                    // Disks issues are mapped with
                                                    // MapAlarmNameWithBizTalkAndSqlServerIssues, which
                                                    // also serves the SqlServer branch.
                                                    case "Disks":
                                                        // In this branch the shared mapper only receives
                                                        // biztalkServer rules, because its list was filtered
                                                        // from that section.
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: disk issues [B, B] give true, while [B,
                                                            // C] leaves the artifact's alarm id unchanged.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the Disks case.
                                                        break;
                                                    // NTService monitors follow the same mapping and
                                                    // rollup as Disks.
                                                    case "NTService":
                                                        // The mapper's list replaces the NT service issues
                                                        // before they are counted.
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // All NT service issues must share the first one's
                                                            // alarm id for the artifact to take it.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the NTService case.
                                                        break;
                                                    // The case label System Resources has to match the
                                                    // monitor name exactly for this case to be taken.
                                                    case "System Resources":
                                                        // The system resource issues become exactly what the
                                                        // shared mapper returns.
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: [R, R] gives true and the artifact
                                                            // becomes R.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the System Resources case.
                                                        break;
                                                    // EventLogs is the last BizTalk server artifact name
                                                    // handled.
                                                    case "EventLogs":
                                                        // Event log issues are replaced by the shared
                                                        // mapper's result.
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: event log issues [E, E] give true, and
                                                            // [E, F] give false.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the EventLogs case and the BizTalk server
                                                        // switch.
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Ends the BizTalk branch.
                        break;
                    // Same artifact names and mapper as the BizTalk branch, but the rules come
                    // from the sqlServer section.
                    case "SqlServer":
                        // SqlServer entries are gated and walked exactly as BizTalk entries are.
                        if (monitoringData.monitorStatus == MonitorStatus.Critical || monitoringData.monitorStatus == MonitorStatus.Warning)
                        {
                            // Each group of a SqlServer entry is visited, and its name is matched
                            // against the groupName of sqlServer rules.
                            foreach (MonitorGroup queue in monitoringData.monitorGroupData.monitorGroups)
                            {
                                if (queue.monitorStatus == MonitorStatus.Critical || queue.monitorStatus == MonitorStatus.Warning)
                                {
                                    foreach (Monitor issuedArtifact in queue.monitors)
                                    {
                                        // A monitor passing this test is mapped only if its name
                                        // is one of the four in the switch below.
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Critical || issuedArtifact.monitorStatus == MonitorStatus.Warning)
                                        {
                                            // A null or empty sqlServer section skips mapping
                                            // here, independently of the biztalkServer section.
                                            if (alarmMappings.sqlServer != null && alarmMappings.sqlServer.Any())
                                            {
                                                // Rules are matched against this SQL Server group's
                                                // name, so a rule written for a BizTalk server group
                                                // of the same name is not picked up.
                                                List<MappingSection> alarmDetails = alarmMappings.sqlServer.FindAll((MappingSection a) => { return a.pluginName == issuedArtifact.name && a.groupName == queue.name; });
                                                // The same four names as in the BizTalk branch are
                                                // recognised, and a rule list filtered from
                                                // sqlServer goes to the shared mapper.
                                                switch (issuedArtifact.name)
                                                {
                                                    // Disks on a SQL Server group are mapped with the
                                                    // shared BizTalk and SQL Server mapper and then
                                                    // rolled up.
                                                    case "Disks":
                                                        // The mapper's list replaces the disk issues and
                                                        // must be non-null, because Count is read next.
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: SQL Server disk issues [U, U] set the
                                                            // artifact to U, while [U, V] leave it unchanged.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the Disks case.
                                                        break;
                                                    // NT service monitors on a SQL Server group are
                                                    // handled the same way as disks.
                                                    case "NTService":
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // All issues must share the first one's alarm id for
                                                            // the rollup to apply.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the NTService case.
                                                        break;
                                                    // System Resources on a SQL Server group are mapped
                                                    // and rolled up like the other three names.
                                                    case "System Resources":
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: [W, W, W] gives true and the artifact
                                                            // takes W.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the System Resources case.
                                                        break;
                                                    // EventLogs is the last SQL Server artifact name
                                                    // handled.
                                                    case "EventLogs":
                                                        issuedArtifact.issues = MapAlarmNameWithBizTalkAndSqlServerIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: event log issues [Y, Y] give true, and
                                                            // [Y, Z] give false.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the EventLogs case and the SQL Server switch.
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Ends the SqlServer branch.
                        break;
                    // Uses the fileLocation section and the file mapper, for File, FTP and SFTP
                    // artifacts only.
                    case "FileLocation":
                        // File location entries pass the same entry-level status test.
                        if (monitoringData.monitorStatus == MonitorStatus.Critical || monitoringData.monitorStatus == MonitorStatus.Warning)
                        {
                            // Each group is a file location group, and its name must equal a
                            // rule's groupName.
                            foreach (MonitorGroup queue in monitoringData.monitorGroupData.monitorGroups)
                            {
                                if (queue.monitorStatus == MonitorStatus.Critical || queue.monitorStatus == MonitorStatus.Warning)
                                {
                                    foreach (Monitor issuedArtifact in queue.monitors)
                                    {

                                        // Only a Critical or Warning file monitor goes on to rule
                                        // filtering and mapping.
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Critical || issuedArtifact.monitorStatus == MonitorStatus.Warning)
                                        {
                                            // A null or empty fileLocation section leaves every
                                            // file location artifact unchanged.
                                            if (alarmMappings.fileLocation != null && alarmMappings.fileLocation.Any())
                                            {
                                                // Both the artifact name (File, FTP or SFTP) and the
                                                // location group name must match a rule.
                                                List<MappingSection> alarmDetails = alarmMappings.fileLocation.FindAll((MappingSection a) => { return a.pluginName == issuedArtifact.name && a.groupName == queue.name; });
                                                // File, FTP and SFTP are matched exactly and
                                                // case-sensitively, so a monitor named Ftp or sftp
                                                // is not mapped.
                                                switch (issuedArtifact.name)
                                                {
                                                    // File monitors are mapped with
                                                    // MapAlarmNameWithFileIssues and rolled up.
                                                    case "File":
                                                        // The file mapper's list replaces the file issues
                                                        // before the Count check.
                                                        issuedArtifact.issues = MapAlarmNameWithFileIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: file issues [F, F] set the artifact to F,
                                                            // and [F, G] leave it unchanged.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the File case.
                                                        break;
                                                    // FTP monitors use the same file mapper and rollup
                                                    // as File.
                                                    case "FTP":
                                                        issuedArtifact.issues = MapAlarmNameWithFileIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // All FTP issues must share the first one's alarm id
                                                            // for the rollup to apply.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the FTP case.
                                                        break;
                                                    // SFTP is the last file location name handled.
                                                    case "SFTP":
                                                        issuedArtifact.issues = MapAlarmNameWithFileIssues(alarmDetails, issuedArtifact);
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // Example: SFTP issues [S, S] give true and the
                                                            // artifact takes S.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the SFTP case and the file location switch.
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Ends the FileLocation branch.
                        break;
                    // Uses the servers section and the server mapper. BizTalkServerAvailability is
                    // the only artifact name handled.
                    case "Servers":
                        // Server entries pass the usual entry-level status test.
                        if (monitoringData.monitorStatus == MonitorStatus.Critical || monitoringData.monitorStatus == MonitorStatus.Warning)
                        {
                            // Each group is one server group, and rules are matched on its name.
                            foreach (MonitorGroup server in monitoringData.monitorGroupData.monitorGroups)
                            {
                                if (server.monitorStatus == MonitorStatus.Critical || server.monitorStatus == MonitorStatus.Warning)
                                {
                                    foreach (Monitor issuedArtifact in server.monitors)
                                    {
                                        // Only a Critical or Warning server monitor reaches the
                                        // rule lookup below.
                                        if (issuedArtifact.monitorStatus == MonitorStatus.Critical || issuedArtifact.monitorStatus == MonitorStatus.Warning)
                                        {
                                            // A null or empty servers section skips server
                                            // availability mapping entirely.
                                            if (alarmMappings.servers != null && alarmMappings.servers.Any())
                                            {
                                                // Rules are filtered by artifact name and by the
                                                // server group's name before mapping.
                                                List<MappingSection> alarmDetails = alarmMappings.servers.FindAll((MappingSection a) => { return a.pluginName == issuedArtifact.name && a.groupName == server.name; });
                                                // This switch has a single case. Adding another
                                                // server artifact name means adding a case here with
                                                // its own mapper call and rollup.
                                                switch (issuedArtifact.name)
                                                {
                                                    // Any server artifact other than
                                                    // BizTalkServerAvailability is passed through
                                                    // without alarm ids.
                                                    case "BizTalkServerAvailability":
                                                        // Availability issues are mapped with
                                                        // MapAlarmNameWithServerIssues, and the result
                                                        // replaces the artifact's list.
                                                        issuedArtifact.issues = MapAlarmNameWithServerIssues(alarmDetails, issuedArtifact);
                                                        // Example: two availability issues with alarm ids
                                                        // [V, V] set the artifact to V, and a single issue
                                                        // with V does the same through the else branch.
                                                        if (issuedArtifact.issues.Count > 1)
                                                        {
                                                            Issue issueDetail = issuedArtifact.issues.First();
                                                            // A mismatch anywhere among the availability issues
                                                            // leaves the artifact's alarm id as it was.
                                                            bool allissues = issuedArtifact.issues.All(i => i.alarmId == issueDetail.alarmId);
                                                            if (allissues)
                                                            {
                                                                issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId;
                                                            }
                                                        }
                                                        else if (issuedArtifact.issues.Count == 1) { issuedArtifact.alarmId = issuedArtifact.issues[0].alarmId; }
                                                        // Ends the only server artifact case.
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Ends the Servers branch. An entry whose group type matches none of the
                        // nine labels reaches the end of the switch unchanged.
                        break;
                }
            }

            // This is the same list that was passed in, with its nested monitors changed in place.
            return monitoringDataList;
        }
    }
}
