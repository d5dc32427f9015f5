/*
 * Moves monitoring schedules and user access policies between an environment's stored
 * configuration and import/export payloads. A data-monitor schedule is mapped together with its
 * task and inserted with the caller's domain and user name as its creator, and the outcome comes
 * back as a status object rather than an exception. Export keeps only the stored non-super and
 * super users whose names match the caller's selection, ignoring case and surrounding whitespace.
 * Import checks each entry's NT identity, then adds, overwrites or merges its policy based on what
 * is already stored and the chosen overwrite option. It records one result per entry and audits
 * writes that succeed.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Zalvofen.RenreTro.BusinessService.V2.Managers.Database;
using Zalvofen.RenreTro.BusinessService.V2.Scheduler;
using Zalvofen.RenreTro.BusinessService.V2.Scheduler.DataAccessObjects;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Xml.Linq;

namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    internal partial class ImportExportManagement
    {
        /// <summary>
        /// Inserts one data-monitor schedule and its task for the given environment. Any exception
        /// from the identity lookup, mapping or database insert is caught and turned into a Fail
        /// result that carries the exception message, so callers inspect importStatus rather than
        /// catching.
        /// </summary>
        private static ImportDataMonitorResult InsertDataMonitorSchedule(BizTalkEnvironmentSetting environment, DataMonitorSchedule pms, string alarmName)
        {
            // The result object exists before the try block, so the catch block can fill in the
            // same instance and return it.
            var response = new ImportDataMonitorResult();

            try
            {
                // The creator is derived from the identity running the request, not from anything
                // in the imported payload.
                var executingUser = IdentityHelper.GetExecutingUser();
                var userDomainName = IdentityHelper.GetDomainName(executingUser);
                var username = IdentityHelper.GetUserName(executingUser);

                string createdBy = string.Format("{0}\\{1}", userDomainName, username);

                var entity = pms.schedule;
                // The name is copied before mapping and insertion, so a failure in those later
                // steps still reports which monitor failed. If pms.schedule is null, the exception
                // is thrown here and the name stays unset.
                response.dataMonitorName = entity.scheduleName;
                var task = pms.task;
                // The schedule and the task are both mapped against the same environment id, which
                // ties the two inserted records to that environment.
                ScheduleData scheduleData = SchedulerMapper.MapSchedule(entity, environment.id);
                DataMonitorTaskData taskData = SchedulerMapper.MapDataMonitorTask(task, alarmName, environment.id);

                // Schedule and task go to the database in one call, after both mappings have
                // succeeded. A mapping exception therefore stops the method before anything is
                // written.
                SchedulerDb.InsertData(createdBy, scheduleData, taskData);

                // The success fields are set only after the insert returns without throwing.
                response.importStatus = ImportStatus.Success;
                response.exceptionDetail = string.Empty;
                response.isAnyException = false;
            }
            catch (Exception ex)
            {
                // Only the exception message is kept in the result, not the stack or the exception
                // type.
                response.importStatus = ImportStatus.Fail;
                response.exceptionDetail = ex.Message;
                response.isAnyException = true;
            }
            return response;
        }

        /// <summary>
        /// Parses a serialized monitor configuration and returns the server or SQL instance names
        /// it lists for the given plugin. Every element lookup uses the value of the root element's
        /// first attribute as the XML namespace, so that attribute has to hold the namespace the
        /// child elements are declared in.
        /// </summary>
        private static List<string> GetServerNamesForBizTalkEnvironmentConfig(string serializedMonitorConfig, string pluginName)
        {
            // These start empty; only the switch below gives them real element names.
            string rootName = "", xNameElement = "";
            XDocument xdoc = XDocument.Parse(serializedMonitorConfig);

            #region Specific Plugins
            // Each plugin name maps to a collection element name and a name element, which the
            // query after the switch then reads. BizTalkServerAvailability is handled completely
            // inside its own case.
            switch (pluginName)
            {
                case "HostInstances":
                    rootName = "monitoringBizTalkHostInstanceCollection";
                    xNameElement = "serverName";
                    break;
                case "Database Query":
                    rootName = "databaseQueries";
                    xNameElement = "sqlInstanceName";
                    break;
                case "BizTalkServerAvailability":
                    rootName = "bizTalkServers";
                    xNameElement = "serverName";
                    StringList serverNameList = new StringList();
                    // Selects every bizTalkServers element that is a direct child of the root.
                    IEnumerable<XElement> elements = from element in xdoc.Root.Elements(XName.Get(rootName, xdoc.Root.FirstAttribute.Value))
                                                     select element;
                    // An empty selection skips the AddRange, so the result is an empty list and
                    // never null.
                    if (elements != null && elements.Any())
                    {
                        // Descendants collects serverName elements at any depth under each
                        // bizTalkServers element. Several names can therefore come from one
                        // collection element, unlike the other plugins, which read one name per
                        // entry.
                        serverNameList.AddRange((from ele in elements.Descendants(XName.Get(xNameElement, xdoc.Root.FirstAttribute.Value))
                                                 select ele.Value));
                    }
                    // StringList is returned as a List<string>, so it has to be assignable to that
                    // type.
                    return serverNameList;
            }
            #endregion

            // For HostInstances and Database Query, each direct child of the root with the
            // collection name yields the value of its own name child. Every such entry needs that
            // child, because reading .Value on a missing element throws.
            var serverNamesEnumerable = from p in xdoc.Root.Elements(XName.Get(rootName, xdoc.Root.FirstAttribute.Value))
                                        select Convert.ToString(p.Element(XName.Get(xNameElement, xdoc.Root.FirstAttribute.Value)).Value);
            // ToList runs the deferred query here, so any XML lookup error is thrown inside this
            // method and not later at the caller.
            return serverNamesEnumerable.ToList();
        }
        /// <summary>
        /// Builds the export payload from stored users whose domain and user name match an entry in
        /// the selection. A null or empty selection returns an empty list without reading the
        /// database.
        /// </summary>
        private static UserAccessPoliciesConfigurationList GetExportedUserAccessPoliciesConfigurations(BizTalkEnvironmentSetting environment, UserAccessPoliciesConfigurationList selectedUserAccessPoliciesConfigurationList)
        {
            var exportUserAccessPoliciesConfigurationList = new UserAccessPoliciesConfigurationList();

            // The null-conditional Count is null for a null list, and null > 0 is false, so both
            // null and empty skip the whole block.
            if (selectedUserAccessPoliciesConfigurationList?.Count > 0)
            {
                // Non-super users are read per environment. The super-user list is read without an
                // environment argument.
                var userList = UserAccessPolicyDb.GetUserList(environment);
                var superUserList = UserAccessPolicyDb.GetSuperUserList();
                foreach (var user in userList)
                {
                    // The match trims and lower-cases both sides, so " CORP " in the selection
                    // matches "corp" in storage. A selection entry with a null domain or user name
                    // yields null, which never equals a stored string, so such an entry matches
                    // nothing.
                    if (selectedUserAccessPoliciesConfigurationList.Any(uap => uap.domainName?.ToLower().Trim() == user.domainName.ToLower().Trim() && uap.userName?.ToLower().Trim() == user.userName.ToLower().Trim()))
                    {
                        // Non-super entries carry the stored policy in serializedUserAccessPolicy,
                        // so import can restore it. The profile is looked up fresh for each
                        // exported user.
                        var userAccessPoliciesConfiguration = new UserAccessPoliciesConfiguration
                        {
                            domainName = user.domainName,
                            userName = user.userName,
                            profile = UserProfileHelper.GetUserProfile(user.domainName, user.userName),
                            isSuperUser = false,
                            isRole = user.isRole,
                            serializedUserAccessPolicy = user.userAccessPolicy
                        };
                        exportUserAccessPoliciesConfigurationList.Add(userAccessPoliciesConfiguration);
                    }
                }
                // Matching super users are exported with isSuperUser set and no serialized policy;
                // the flag is what the import side splits on.
                foreach (var user in superUserList)
                {
                    if (selectedUserAccessPoliciesConfigurationList.Any(uap => uap.domainName?.ToLower().Trim() == user.domainName.ToLower().Trim() && uap.userName?.ToLower().Trim() == user.userName.ToLower().Trim()))
                    {
                        var userAccessPoliciesConfiguration = new UserAccessPoliciesConfiguration
                        {
                            domainName = user.domainName,
                            userName = user.userName,
                            isRole = user.isRole,
                            profile = UserProfileHelper.GetUserProfile(user.domainName, user.userName),
                            isSuperUser = true,
                        };
                        exportUserAccessPoliciesConfigurationList.Add(userAccessPoliciesConfiguration);
                    }
                }
            }

            return exportUserAccessPoliciesConfigurationList;
        }

        /// <summary>
        /// Imports all entries into one result list. Non-super entries are processed first and
        /// super-user entries second, and both passes append to the same list.
        /// </summary>
        private static ImportUserAccessPoliciesResultList ImportUserAccessPoliciesConfigurations(BizTalkEnvironmentSetting environment, UserAccessPoliciesConfigurationList userAccessPoliciesConfigurationList)
        {
            var importUserAccessPoliciesResultList = new ImportUserAccessPoliciesResultList();

            ManageNonSuperUser(environment, userAccessPoliciesConfigurationList, importUserAccessPoliciesResultList);
            ManageSuperUser(environment, userAccessPoliciesConfigurationList, importUserAccessPoliciesResultList);

            return importUserAccessPoliciesResultList;
        }


        /// <summary>
        /// Imports every entry not flagged as super user, one at a time. Each entry's outcome is
        /// appended to the shared result list, and a failure in one entry never stops the loop.
        /// </summary>
        private static void ManageNonSuperUser(BizTalkEnvironmentSetting environment, UserAccessPoliciesConfigurationList userAccessPoliciesConfigurationList, ImportUserAccessPoliciesResultList importUserAccessPoliciesResultList)
        {
            // Only the isSuperUser flag decides which entries this pass handles.
            var nonSuperUserList = userAccessPoliciesConfigurationList?.Where(configUAP => !configUAP.isSuperUser);
            foreach (var selectedUserAccessPoliciesConfiguration in nonSuperUserList)
            {

                // The result starts with the entry's identity and requested overwrite option. The
                // branches below override its status, detail and overwrite fields.
                var importUserAccessPoliciesResult = new ImportUserAccessPoliciesResult
                {
                    domainName = selectedUserAccessPoliciesConfiguration.domainName,
                    userOrRoleName = selectedUserAccessPoliciesConfiguration.userName,
                    overwriteStatus = selectedUserAccessPoliciesConfiguration.overwriteExistingUserAccessPolicy,
                    exceptionDetail = string.Empty,
                    isRole = selectedUserAccessPoliciesConfiguration.isRole,
                    isSuperUser = false,
                };
                try
                {
                    // exceptionMessage is set before each check. If the check throws, the inner
                    // catch rethrows with that readable message, and the outer catch stores it in
                    // the result in place of the original error text.
                    var exceptionMessage = string.Empty;
                    try
                    {
                        exceptionMessage = String.Format("Supplied '{0}\\{1}' cannot be verified. Are you sure it's a valid NT group?", selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName);
                        // Only entries marked as roles are checked as NT groups; user entries pass
                        // this step and are checked below.
                        if (selectedUserAccessPoliciesConfiguration.isRole && !IdentityHelper.IsValidRole(selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName))
                        {
                            importUserAccessPoliciesResult.exceptionDetail = exceptionMessage;
                            importUserAccessPoliciesResult.importStatus = ImportStatus.Fail;
                            importUserAccessPoliciesResult.isAnyMappingException = true;
                            // The result is added here because continue skips the Add at the end
                            // of the loop body. Without this line, a failed entry would be missing
                            // from the list.
                            importUserAccessPoliciesResultList.Add(importUserAccessPoliciesResult);
                            continue;
                        }
                    }
                    catch
                    {
                        throw new Exception(exceptionMessage);
                    }

                    try
                    {
                        exceptionMessage = String.Format("Please make sure the supplied user '{0}\\{1}' is available in environment", selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName);
                        // Only non-role entries are checked as users in the environment.
                        if (!selectedUserAccessPoliciesConfiguration.isRole && !IdentityHelper.IsValidUser(selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName))
                        {
                            importUserAccessPoliciesResult.exceptionDetail = exceptionMessage;
                            importUserAccessPoliciesResult.importStatus = ImportStatus.Fail;
                            importUserAccessPoliciesResult.isAnyMappingException = true;
                            importUserAccessPoliciesResultList.Add(importUserAccessPoliciesResult);
                            continue;
                        }
                    }
                    catch
                    {
                        throw new Exception(exceptionMessage);
                    }
                    // An existing non-super policy is changed according to the entry's overwrite
                    // option. An existing super user with the same name blocks the import, and an
                    // unknown name is added as a new policy.
                    if (UserAccessPolicyDb.IsNonSuperUserPresent(environment, selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName))
                    {
                        var serializedUserAccessPolicy = selectedUserAccessPoliciesConfiguration.serializedUserAccessPolicy;
                        // The stored policy is loaded before any write, so it can be merged with
                        // the imported one and passed to the audit as the previous state.
                        var userAccessPolicy = UserAccessPolicyDb.GetUserAccessPolicy(environment, selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName);
                        // Only Overwrite and OverwriteApplicationPolicy have cases. With any other
                        // option there is no database write, and the result keeps only the fields
                        // it was created with.
                        switch (selectedUserAccessPoliciesConfiguration.overwriteExistingUserAccessPolicy)
                        {
                            case OverwriteOption.Overwrite:
                                // With an ApplicationGroup rule, the stored application rule is
                                // kept through ApplicationRuleMapping and the result is reported
                                // as Duplicate. Any other rule method replaces the stored policy
                                // with the imported one.
                                if (serializedUserAccessPolicy.applicationRuleMethod == ApplicationUserAccessPolicyRuleMethod.ApplicationGroup)
                                {
                                    var policyList = new List<UserAccessPolicy>()
                                    {
                                        userAccessPolicy,
                                        serializedUserAccessPolicy
                                    };
                                    var importAppList = JsonConvert.DeserializeObject<StringList>(serializedUserAccessPolicy.serializedApplicationRuleConfig);
                                    foreach (var app in importAppList)
                                    { 
                                    var networkPolicy = UserAccessPolicyHelper.ConsolidateUserAccessPolicies(environment, policyList);
                                        networkPolicy = ApplicationRuleMapping(environment, userAccessPolicy, selectedUserAccessPoliciesConfiguration, serializedUserAccessPolicy);

                                        importUserAccessPoliciesResult.importStatus = ImportStatus.Duplicate;
                                        importUserAccessPoliciesResult.overwriteStatus = OverwriteOption.Overwrite;
                                        importUserAccessPoliciesResult.exceptionDetail = "The application rule configuration will be associated to the exsisting rule";
                                    };
                                }
                                else
                                {
                                    // The whole stored policy is replaced by the imported one,
                                    // with the executing identity recorded as the user who made
                                    // the change.
                                    var updateResult = UserAccessPolicyDb.UpdateUserAccessPolicy(environment, selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName, selectedUserAccessPoliciesConfiguration.serializedUserAccessPolicy, IdentityHelper.GetExecutingUser());
                                    importUserAccessPoliciesResult.serializedUserAccessPolicy = selectedUserAccessPoliciesConfiguration.serializedUserAccessPolicy;
                                    // The status depends only on
                                    // ValidateUserAccessPoliciesMapping, which also receives the
                                    // result object. True gives Success and false gives Duplicate,
                                    // whatever updateResult was.
                                    importUserAccessPoliciesResult.importStatus = ValidateUserAccessPoliciesMapping(environment, selectedUserAccessPoliciesConfiguration.serializedUserAccessPolicy, importUserAccessPoliciesResult) ? ImportStatus.Success : ImportStatus.Duplicate;
                                    importUserAccessPoliciesResult.exceptionDetail = string.Empty;
                                    importUserAccessPoliciesResult.overwriteStatus = OverwriteOption.Overwrite;
                                    // An audit entry is written only when both the database update
                                    // and the mapping validation succeeded. The old value passed
                                    // is the policy loaded before the update.
                                    if (updateResult && importUserAccessPoliciesResult.importStatus == ImportStatus.Success)
                                    {
                                        AuditHelper auditHelper = new AuditHelper(environment);
                                        auditHelper.AuditUserAccessPolicyActivities(userAccessPolicy, selectedUserAccessPoliciesConfiguration.serializedUserAccessPolicy, selectedUserAccessPoliciesConfiguration.userName, RenreTroAuditOperation.ImportedUserAccessPolicy, UserType.User, selectedUserAccessPoliciesConfiguration.isRole, UserAccessPolicyType.NonSuperUser);
                                    }
                                }
                                break;
                            case OverwriteOption.OverwriteApplicationPolicy:
                                // A merge is allowed only when the imported application rule
                                // method equals the stored one. A mismatch fails the entry and
                                // leaves the stored policy unchanged.
                                if (userAccessPolicy.applicationRuleMethod == serializedUserAccessPolicy.applicationRuleMethod)
                                {
                                    var policyList = new List<UserAccessPolicy>()
                                    {
                                        userAccessPolicy,
                                        serializedUserAccessPolicy
                                    };
                                    // Stored and imported policies are consolidated into one
                                    // policy, and each case below decides how its application rule
                                    // is treated.
                                    var networkPolicy = UserAccessPolicyHelper.ConsolidateUserAccessPolicies(environment, policyList);
                                    switch (serializedUserAccessPolicy.applicationRuleMethod)
                                    {
                                        case (ApplicationUserAccessPolicyRuleMethod.ApplicationGroup):
                                            {

                                                // ApplicationRuleMapping copies the stored rule
                                                // method, rule config and application list onto the
                                                // consolidated policy and writes that policy, so
                                                // only the non-application parts of the import take
                                                // effect.
                                                networkPolicy = ApplicationRuleMapping(environment, userAccessPolicy, selectedUserAccessPoliciesConfiguration, networkPolicy);
                                                importUserAccessPoliciesResult.serializedUserAccessPolicy = networkPolicy;
                                                importUserAccessPoliciesResult.importStatus = ValidateUserAccessPoliciesMapping(environment, networkPolicy,importUserAccessPoliciesResult) ? ImportStatus.Success : ImportStatus.Duplicate;
                                                importUserAccessPoliciesResult.exceptionDetail = "The Application Rule configuration will be associated to the existing Application Rule";
                                                importUserAccessPoliciesResult.importStatus = ImportStatus.Duplicate;
                                                importUserAccessPoliciesResult.overwriteStatus = OverwriteOption.OverwriteApplicationPolicy;
                                            }
                                            break;
                                        case (ApplicationUserAccessPolicyRuleMethod.ExcludeApplications):
                                            {
                                                // Same path as ApplicationGroup: the stored
                                                // exclusion list is kept, and the consolidated
                                                // remainder is saved through ApplicationRuleMapping.
                                                networkPolicy = ApplicationRuleMapping(environment, userAccessPolicy, selectedUserAccessPoliciesConfiguration, networkPolicy);
                                                importUserAccessPoliciesResult.serializedUserAccessPolicy = networkPolicy;
                                                importUserAccessPoliciesResult.importStatus = ValidateUserAccessPoliciesMapping(environment, networkPolicy, importUserAccessPoliciesResult) ? ImportStatus.Success : ImportStatus.Duplicate;
                                                importUserAccessPoliciesResult.exceptionDetail = "The Application Rule configuration will be associated to the existing Application Rule";
                                                importUserAccessPoliciesResult.importStatus = ImportStatus.Duplicate;
                                                importUserAccessPoliciesResult.overwriteStatus = OverwriteOption.OverwriteApplicationPolicy;
                                            }
                                            break;
                                        case (ApplicationUserAccessPolicyRuleMethod.ExcludeNoApplications):
                                            {
                                                // With ExcludeNoApplications, the consolidated
                                                // policy is written directly, including whatever
                                                // application settings consolidation produced.
                                                var updateResult = UserAccessPolicyDb.UpdateUserAccessPolicy(environment, selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName, networkPolicy, IdentityHelper.GetExecutingUser());
                                                importUserAccessPoliciesResult.serializedUserAccessPolicy = networkPolicy;
                                                importUserAccessPoliciesResult.importStatus = ValidateUserAccessPoliciesMapping(environment, networkPolicy, importUserAccessPoliciesResult) ? ImportStatus.Success : ImportStatus.Duplicate;
                                                importUserAccessPoliciesResult.exceptionDetail = string.Empty;
                                                importUserAccessPoliciesResult.overwriteStatus = OverwriteOption.OverwriteApplicationPolicy;
                                                if (updateResult && importUserAccessPoliciesResult.importStatus == ImportStatus.Success)
                                                {
                                                    AuditHelper auditHelper = new AuditHelper(environment);
                                                    // The audit gets the stored policy as the old value
                                                    // and the consolidated policy as the new one, not
                                                    // the raw imported policy.
                                                    auditHelper.AuditUserAccessPolicyActivities(userAccessPolicy, networkPolicy, selectedUserAccessPoliciesConfiguration.userName, RenreTroAuditOperation.ImportedUserAccessPolicy, UserType.User, selectedUserAccessPoliciesConfiguration.isRole, UserAccessPolicyType.NonSuperUser);
                                                }
                                                break;
                                            }
                                        case (ApplicationUserAccessPolicyRuleMethod.IncludeApplications):
                                            {
                                                // IncludeApplications takes the same direct-write
                                                // path as ExcludeNoApplications, storing the
                                                // consolidated policy unchanged.
                                                var updateResult = UserAccessPolicyDb.UpdateUserAccessPolicy(environment, selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName, networkPolicy, IdentityHelper.GetExecutingUser());
                                                importUserAccessPoliciesResult.serializedUserAccessPolicy = networkPolicy;
                                                importUserAccessPoliciesResult.importStatus = ValidateUserAccessPoliciesMapping(environment, networkPolicy, importUserAccessPoliciesResult) ? ImportStatus.Success : ImportStatus.Duplicate;
                                                importUserAccessPoliciesResult.exceptionDetail = string.Empty;
                                                importUserAccessPoliciesResult.overwriteStatus = OverwriteOption.OverwriteApplicationPolicy;
                                                if (updateResult && importUserAccessPoliciesResult.importStatus == ImportStatus.Success)
                                                {
                                                    AuditHelper auditHelper = new AuditHelper(environment);
                                                    auditHelper.AuditUserAccessPolicyActivities(userAccessPolicy, networkPolicy, selectedUserAccessPoliciesConfiguration.userName, RenreTroAuditOperation.ImportedUserAccessPolicy, UserType.User, selectedUserAccessPoliciesConfiguration.isRole, UserAccessPolicyType.NonSuperUser);
                                                }
                                                break;
                                            }
                                    }
                                }
                                else
                                {
                                    // The message names both rule methods, so the caller can see
                                    // which stored method blocked the import.
                                    importUserAccessPoliciesResult.exceptionDetail = string.Format("The Appplication Rule Configuration '{0}' is different from the exsisting rule '{1}'. Hence, it cannot be imported ", serializedUserAccessPolicy.applicationRuleMethod, userAccessPolicy.applicationRuleMethod);
                                    importUserAccessPoliciesResult.importStatus = ImportStatus.Fail;
                                    importUserAccessPoliciesResult.isAnyMappingException = true;
                                }
                                break;

                        }
                    }
                    else if (UserAccessPolicyDb.IsSuperUserPresent(environment, selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName))
                    {
                        // A name already stored as a super user cannot also become a non-super
                        // user through import; the entry is reported as a mapping failure.
                        importUserAccessPoliciesResult.exceptionDetail = string.Format("The user '{0}\\{1}' is already available in environment as super user", selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName);
                        importUserAccessPoliciesResult.importStatus = ImportStatus.Fail;
                        importUserAccessPoliciesResult.isAnyMappingException = true;
                    }
                    else
                    {
                        // A user unknown to the environment gets a new policy built from the
                        // imported one alone.
                        var serializedUserAccessPolicy = selectedUserAccessPoliciesConfiguration.serializedUserAccessPolicy;
                        var policyList = new List<UserAccessPolicy>()
                                {
                                    serializedUserAccessPolicy
                                };
                        // Consolidating a list of one normalises the imported policy into the form
                        // used for storage.
                        var userAccessPolicy = UserAccessPolicyHelper.ConsolidateUserAccessPolicies(environment, policyList);
                        // A new user whose policy uses an Application Group is rejected. That
                        // branch leaves isAnyMappingException unset, unlike the other failures.
                        if (serializedUserAccessPolicy.applicationRuleMethod == ApplicationUserAccessPolicyRuleMethod.ApplicationGroup)
                        {
                            importUserAccessPoliciesResult.importStatus = ImportStatus.Fail;
                            importUserAccessPoliciesResult.exceptionDetail = "The User Access Policy cannot be imported because it contains an Application Group";

                        }
                        else
                        {
                            // The imported rule method and config are copied back over the
                            // consolidated values, so the new record stores the application rule
                            // exactly as supplied.
                            userAccessPolicy.applicationRuleMethod = serializedUserAccessPolicy.applicationRuleMethod;
                            userAccessPolicy.serializedApplicationRuleConfig = serializedUserAccessPolicy.serializedApplicationRuleConfig;
                            // The add also stores the service bus identity and the role flag from
                            // the import entry, which the update paths never change.
                            var addResult = UserAccessPolicyDb.AddUserAccessPolicy(environment, selectedUserAccessPoliciesConfiguration.domainName, selectedUserAccessPoliciesConfiguration.userName, selectedUserAccessPoliciesConfiguration.serviceBusIdentity, selectedUserAccessPoliciesConfiguration.isRole, userAccessPolicy, IdentityHelper.GetExecutingUser());
                            // Success is recorded whatever addResult returned; only the audit
                            // below depends on it.
                            importUserAccessPoliciesResult.importStatus = ImportStatus.Success;
                            importUserAccessPoliciesResult.exceptionDetail = string.Empty;
                            if (addResult && importUserAccessPoliciesResult.importStatus == ImportStatus.Success)
                            {
                                AuditHelper auditHelper = new AuditHelper(environment);
                                // The audit passes null as the previous policy because nothing was
                                // stored before, and passes the whole configuration entry as the
                                // new value.
                                auditHelper.AuditUserAccessPolicyActivities(null, selectedUserAccessPoliciesConfiguration, selectedUserAccessPoliciesConfiguration.userName, RenreTroAuditOperation.ImportedUserAccessPolicy, UserType.User, selectedUserAccessPoliciesConfiguration.isRole, UserAccessPolicyType.NonSuperUser);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches anything thrown for this entry, including the rewritten
                    // identity-check messages, so the loop moves on to the next entry.
                    importUserAccessPoliciesResult.exceptionDetail = ex.Message;
                    importUserAccessPoliciesResult.importStatus = ImportStatus.Fail;
                    importUserAccessPoliciesResult.isAnyMappingException = true;
                }
                // Reached by every entry that did not fail an identity check; those entries were
                // added before their continue.
                importUserAccessPoliciesResultList.Add(importUserAccessPoliciesResult);
            }
        }
        /// <summary>
        /// Returns the consolidated policy after overwriting its application rule method, rule
        /// config and application list with the stored policy's values and saving it for the
        /// configured user. The argument object is changed in place and is the same instance that
        /// is returned.
        /// </summary>
        public static UserAccessPolicy ApplicationRuleMapping(BizTalkEnvironmentSetting environment, UserAccessPolicy existingPolicy, UserAccessPoliciesConfiguration userAccessPoliciesConfiguration, UserAccessPolicy consolidatedUserAccessPolicy)
        {
            consolidatedUserAccessPolicy.applicationRuleMethod = existingPolicy.applicationRuleMethod;
            consolidatedUserAccessPolicy.serializedApplicationRuleConfig = existingPolicy.serializedApplicationRuleConfig;
            consolidatedUserAccessPolicy.applicationList = existingPolicy.applicationList;
            // The write uses the domain and user name from the import entry and the current
            // executing identity as the modifier. Callers get no indication of whether the update
            // succeeded.
            UserAccessPolicyDb.UpdateUserAccessPolicy(environment, userAccessPoliciesConfiguration.domainName, userAccessPoliciesConfiguration.userName,consolidatedUserAccessPolicy, IdentityHelper.GetExecutingUser());
            return consolidatedUserAccessPolicy;
        }
    }
}
