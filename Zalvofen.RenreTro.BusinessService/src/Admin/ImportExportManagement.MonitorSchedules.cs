/*
 * Imports and exports monitor schedules and user access policies for one BizTalk environment. A
 * process monitor import checks each monitored port against the environment's receive and send
 * ports and writes the port's address onto the task. It then inserts the schedule and task under
 * the executing user. A data monitor import inserts without any port checks. Export loads the
 * stored data monitors for an alarm and the stored users and super users picked by the caller. A
 * separate helper reads server names out of a serialized plugin configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Scheduler;
using Zalvofen.RenreTro.BusinessService.Scheduler.DataAccessObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// Reports problems through the returned result instead of throwing: importStatus Failure,
        /// isAnyException true and a message in exceptionDetail. A port check that fails returns
        /// before the database insert, so a rejected schedule writes nothing. Ports whose type is
        /// neither Receive nor Send pass through unchecked.
        /// </summary>
        private static ImportProcessMonitorResult InsertProcessMonitorSchedule(BizTalkEnvironmentSetting environment, ProcessMonitorSchedule pms,
          ReceivePortCollection receivePortssInEnvironment, ReceiveLocationCollection receiveLocationsInEnvironment,
          SendPortCollection sendPortsInEnvironment, string alarmName)
        {
            ImportProcessMonitorResult result = new ImportProcessMonitorResult();
            try
            {
                string userAccount = IdentityHelper.GetExecutingUser();
                string domain = IdentityHelper.GetDomainName(userAccount);
                string userName = IdentityHelper.GetUserName(userAccount);
                // Builds the audit name as domain, a backslash, then user; for example "CORP" and
                // "svc" give "CORP\svc".
                string formattedUser = string.Format("{0}\\{1}", domain, userName);

                Schedule schedule = pms.schedule;
                // Set before any step that can fail, so even a failure result names the schedule
                // it belongs to.
                result.processMonitorName = schedule.scheduleName;

                ProcessMonitorTask task = pms.task;
                var scheduleData = SchedulerMapper.MapSchedule(schedule, environment.id);
                var processMonitorData = SchedulerMapper.MapProcesssMonitorTask(task, alarmName, environment.id);

                // Uses an index rather than foreach because each iteration writes the resolved URL
                // back into task.monitoringPorts[i].
                for (int i = 0; i < task.monitoringPorts.Count; i++)
                {
                    ProcessMonitorPort portitem = task.monitoringPorts[i];
                    if (portitem.portType == ProcessMonitorPortType.Receive)
                    {
                        //Receive Port should contain only one receive location else import will fail                        
                        bool isRxPortValid = false;
                        // Names are compared without regard to case through ToUpper, and every
                        // receive port is scanned. Ports with null receiveLocations are skipped. A
                        // matching port is valid only with exactly one location: two locations, or
                        // zero, leave isRxPortValid false. If several ports match, the last valid
                        // one supplies the URL.
                        foreach (ReceivePort item in receivePortssInEnvironment)
                        {
                            if (item.name.ToUpper() == portitem.portName.ToUpper() && item.receiveLocations != null)
                            {
                                if (item.receiveLocations.Count == 1)
                                {
                                    isRxPortValid = true;
                                    task.monitoringPorts[i].portUrl = item.receiveLocations[0].address;
                                }
                            }
                        }
                        // The first receive port that fails stops the whole import, so the ports
                        // after it are never checked.
                        if (!isRxPortValid)
                        {
                            result.importStatus = ImportStatus.Failure;
                            result.exceptionDetail = string.Format("Currently we are not supporting Receive ports that contains either multiple receive locations or no receive locations for export/import. Hence this import failed");
                            result.isAnyException = true;
                            return result;
                        }
                    }

                    if (portitem.portType == ProcessMonitorPortType.Send)
                    {
                        //Step - 1
                        //To validate Send Port Presence in the environment
                        var sendPortExists = sendPortsInEnvironment.Where(c => c.name.ToUpper() == portitem.portName.ToUpper()).ToList();
                        // Only the presence of a send port is checked here. When several names
                        // match case-insensitively, the first match's primary transport address is
                        // used.
                        if (!sendPortExists.Any())
                        {
                            result.importStatus = ImportStatus.Failure;
                            result.exceptionDetail = string.Format("Send Port ({0}) present in the import file is not present in the environment.", portitem.portName);
                            result.isAnyException = true;
                            return result;
                        }

                        //to assign the url during import
                        task.monitoringPorts[i].portUrl = sendPortExists.First().primaryTransport.address;
                    }

                }

                // Reached only when every Receive and Send port in the task has resolved. The
                // schedule and the task are stored together under the formatted user name.
                B360Database.SchedulerDb.InsertData(formattedUser, scheduleData, processMonitorData);

                result.importStatus = ImportStatus.Success;
                result.exceptionDetail = string.Empty;
                result.isAnyException = false;

            }
            catch (Exception exp)
            {
                // Catches any exception from identity lookup, mapping, port resolution or the
                // insert, and keeps only its message. If the exception came before the schedule
                // name was read, processMonitorName stays unset.
                result.importStatus = ImportStatus.Failure;
                result.exceptionDetail = exp.Message;
                result.isAnyException = true;
            }
            return result;
        }



        /// <summary>
        /// Loads the basic schedule list for the environment, whose id must parse as a Guid or the
        /// Guid constructor throws. It keeps the entries whose alarm name matches without regard to
        /// case. For each one it loads the full schedule and its data monitor task. It returns an
        /// empty list when nothing matches. Each entry carries the caller's alarmName string, not
        /// the stored spelling.
        /// </summary>
        private static DataMonitorScheduleList GetDataMonitorScheduleList(BizTalkEnvironmentSetting environment, string alarmName, DataMonitorQueryType queryType)
        {

            DataMonitorScheduleList dmsList = new DataMonitorScheduleList();

            var result = B360Database.SchedulerDb.GetScheduleBasicInfoList(new Guid(environment.id), queryType);

            var fintechData = result.Where(c => c.alarmName.ToUpper() == alarmName.ToUpper()).ToList();
            if (fintechData.Any())
            {
                foreach (var item in fintechData)
                {
                    var scheduleData = B360Database.SchedulerDb.GetScheduleData(item.scheduleId);
                    Schedule schedule = SchedulerMapper.MapScheduleData(scheduleData);

                    // The task is looked up by the id of the schedule record just loaded, not by
                    // the id from the basic info entry.
                    var ds = B360Database.SchedulerDb.GetDataMonitorTask(scheduleData.id);
                    DataMonitorTask taskData = SchedulerMapper.MapDataMonitorTaskData(ds);

                    DataMonitorSchedule dms = new DataMonitorSchedule
                    {
                        task = taskData,
                        schedule = schedule,
                        alarmName = alarmName
                    };

                    dmsList.Add(dms);
                }
            }
            return dmsList;
        }


        /// <summary>
        /// Same flow and error handling as the process monitor import, but with no port resolution.
        /// The schedule and data monitor task are mapped and inserted right away, and any exception
        /// becomes a Failure result carrying its message.
        /// </summary>
        private static ImportDataMonitorResult InsertDataMonitorSchedule(BizTalkEnvironmentSetting environment, DataMonitorSchedule pms, string alarmName)
        {
            ImportDataMonitorResult result = new ImportDataMonitorResult();
            try
            {
                string userAccount = IdentityHelper.GetExecutingUser();
                string domain = IdentityHelper.GetDomainName(userAccount);
                string userName = IdentityHelper.GetUserName(userAccount);
                string formattedUser = string.Format("{0}\\{1}", domain, userName);

                Schedule schedule = pms.schedule;
                result.dataMonitorName = schedule.scheduleName;

                DataMonitorTask task = pms.task;
                var scheduleData = SchedulerMapper.MapSchedule(schedule, environment.id);
                var dataMonitorData = SchedulerMapper.MapDataMonitorTask(task, alarmName, environment.id);

                B360Database.SchedulerDb.InsertData(formattedUser, scheduleData, dataMonitorData);

                result.importStatus = ImportStatus.Success;
                result.exceptionDetail = string.Empty;
                result.isAnyException = false;

            }
            catch (Exception exp)
            {
                result.importStatus = ImportStatus.Failure;
                result.exceptionDetail = exp.Message;
                result.isAnyException = true;
            }
            return result;
        }

        /// <summary>
        /// Parses the XML and uses the value of the root's first attribute as the namespace for
        /// every element lookup. The plugin name chooses which container elements to read and which
        /// child element holds the server. The three availability and size plugins return
        /// upper-cased values. HostInstances and Database Query return values in their original
        /// case.
        /// </summary>
        private static List<string> GetServerNamesForBizTalkEnvironmentConfig(string serializedMonitorConfig, string pluginName)
        {
            string nodeName = ""; //like: bizTalkServers/sqlServers/monitoringBizTalkHostInstanceCollection
            string serverName = ""; //like: serverName/ sqlInstanceName
            XDocument xdoc = XDocument.Parse(serializedMonitorConfig);

            switch (pluginName)
            {
                case "HostInstances":
                    nodeName = "monitoringBizTalkHostInstanceCollection";
                    serverName = "serverName";
                    break;

                case "Database Query":
                    nodeName = "databaseQueries";
                    serverName = "sqlInstanceName";
                    break;

                case "SqlServerAvailability":
                    {
                        nodeName = "sqlServers";
                        serverName = "serverName";

                        StringList servernames = new StringList();
                        // Collects every serverName descendant at any depth under each matching
                        // container. For example, a sqlServers container holding two entries with
                        // serverName "db1" and "db2" yields "DB1" and "DB2".
                        var existingElements = xdoc.Root.Elements(XName.Get(nodeName, xdoc.Root.FirstAttribute.Value)).Select(element => element);
                        if (existingElements != null && existingElements.Any())
                            servernames.AddRange(existingElements.Descendants(XName.Get(serverName, xdoc.Root.FirstAttribute.Value)).Select(ele => ele.Value.ToUpper()));
                        return servernames;
                    }

                case "BizTalkServerAvailability":
                    {
                        nodeName = "bizTalkServers";
                        serverName = "serverName";

                        StringList servernames = new StringList();
                        var existingElements = xdoc.Root.Elements(XName.Get(nodeName, xdoc.Root.FirstAttribute.Value)).Select(element => element);
                        if (existingElements != null && existingElements.Any())
                            servernames.AddRange(existingElements.Descendants(XName.Get(serverName, xdoc.Root.FirstAttribute.Value)).Select(ele => ele.Value.ToUpper()));
                        return servernames;
                    }

                case "Database Size":
                    {
                        nodeName = "MonitoringDatabaseSizes";
                        //actual serverName : sqlInstanceName
                        serverName = "sqlInstanceName";

                        StringList servernames = new StringList();
                        // Here the container is MonitoringDatabaseSizes and the server comes from
                        // sqlInstanceName descendants, again upper-cased.
                        var existingElements = xdoc.Root.Elements(XName.Get(nodeName, xdoc.Root.FirstAttribute.Value)).Select(element => element);
                        if (existingElements != null && existingElements.Any())
                            servernames.AddRange(existingElements.Descendants(XName.Get(serverName, xdoc.Root.FirstAttribute.Value)).Select(ele => ele.Value.ToUpper()));
                        return servernames;
                    }
            }

            //This code is executed for Host Instances and Database Query
            return xdoc.Root.Elements(XName.Get(nodeName, xdoc.Root.FirstAttribute.Value)).Select(p => Convert.ToString(p.Element(XName.Get(serverName, xdoc.Root.FirstAttribute.Value)).Value)).ToList();
        }

        /// <summary>
        /// Returns an empty list when the selection is null or empty, since null?.Count compared
        /// with 0 is false. Otherwise it keeps the stored users and super users whose domain and
        /// user names match a selected entry. The match ignores case and surrounding spaces.
        /// Regular users carry their serialized policy and isSuperUser false. Super users carry no
        /// policy and isSuperUser true. Someone stored in both lists appears twice.
        /// </summary>
        private static UserAccessPoliciesConfigurationList GetExportedUserAccessPoliciesConfigurations(
                                                        BizTalkEnvironmentSetting environment,
                                                        UserAccessPoliciesConfigurationList selectedUserAccessPoliciesConfigurationList)
        {
            var userAccessPoliciesConfigurationList = new UserAccessPoliciesConfigurationList();
            if (selectedUserAccessPoliciesConfigurationList?.Count > 0)
            {
                var users = B360Database.UserAccessPolicyDb.GetUserList(environment);
                var superUsers = B360Database.UserAccessPolicyDb.GetSuperUserList();

                foreach (var user in users)
                {
                    // A selected entry with a null domain or user name becomes null through ?. and
                    // never equals a stored name, so it matches nothing.
                    if (selectedUserAccessPoliciesConfigurationList.Any(uap =>
                                                                uap.domainName?.ToLower().Trim() == user.domainName.ToLower().Trim() &&
                                                                uap.userName?.ToLower().Trim() == user.userName.ToLower().Trim()))
                    {
                        UserAccessPoliciesConfiguration uap = new UserAccessPoliciesConfiguration()
                        {
                            domainName = user.domainName,
                            userName = user.userName,
                            profile = UserProfileHelper.GetUserProfile(user.domainName, user.userName),
                            isSuperUser = false,
                            isRole = user.isRole,
                            serializedUserAccessPolicy = user.userAccessPolicy
                        };
                        userAccessPoliciesConfigurationList.Add(uap);
                    }
                }

                foreach (var user in superUsers)
                {
                    if (selectedUserAccessPoliciesConfigurationList.Any(uap =>
                                                                uap.domainName?.ToLower().Trim() == user.domainName.ToLower().Trim() &&
                                                                uap.userName?.ToLower().Trim() == user.userName.ToLower().Trim()))
                    {
                        UserAccessPoliciesConfiguration uap = new UserAccessPoliciesConfiguration()
                        {
                            domainName = user.domainName,
                            userName = user.userName,
                            isRole = user.isRole,
                            profile = UserProfileHelper.GetUserProfile(user.domainName, user.userName),
                            isSuperUser = true
                        };
                        userAccessPoliciesConfigurationList.Add(uap);
                    }
                }
            }

            return userAccessPoliciesConfigurationList;
        }

        /// <summary>
        /// Non-super users are handled first, then super users. Both steps append to the same
        /// result list, so the results follow that order. The result list is created here and
        /// filled only by those two calls.
        /// </summary>
        private static ImportUserAccessPoliciesResultList ImportUserAccessPoliciesConfigurations(
                                                            BizTalkEnvironmentSetting environment,
                                                            UserAccessPoliciesConfigurationList userAccessPoliciesConfigurationList)
        {
            var importUserAccessPoliciesResultList = new ImportUserAccessPoliciesResultList();

            ManageNonSuperUser(environment, userAccessPoliciesConfigurationList, importUserAccessPoliciesResultList);

            ManageSuperUser(environment, userAccessPoliciesConfigurationList, importUserAccessPoliciesResultList);

            return importUserAccessPoliciesResultList;
        }
    }
}
