/*
 * Imports user access policies and saved queries from a configuration list into one environment
 * and reports an outcome for each entry. Non-super-user and super-user entries are split by their
 * isSuperUser flag and handled by separate loops. Both loops verify the NT identity first, then
 * query the policy database to choose between creating, overwriting, merging or rejecting, and
 * append exactly one result per entry to a list the caller supplies. ApplicationRuleMapping
 * carries a stored policy's application rule onto the policy being written, and
 * ValidateUserAccessPoliciesMapping checks a policy's feature flags against the environment's
 * system profile. Saved-query import builds and returns its own result list.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using Zalvofen.RenreTro.BusinessService.Utility;
using Microsoft.Web.Administration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Transactions;
using System.Xml.XPath;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;
using RenreTroAuditOperation = Zalvofen.RenreTro.BusinessService.Utility.RenreTroAuditOperation;
using XmlSerializerHelper = SELVETRO.Notifier.Common.XmlSerializerHelper;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    internal partial class ImportExportManagement
    {
        #region Manage UAP Configuration

        /// <summary>
        /// Handles each entry whose isSuperUser is false, and treats a null list as empty. Each
        /// entry ends with exactly one ImportUserAccessPoliciesResult in
        /// importUserAccessPoliciesResultList: the identity-check failures add theirs and continue
        /// early, and every other path falls through to the single Add at the bottom of the loop.
        /// </summary>
        private static void ManageNonSuperUser(BizTalkEnvironmentSetting environment, UserAccessPoliciesConfigurationList userAccessPoliciesConfigurationList, ImportUserAccessPoliciesResultList importUserAccessPoliciesResultList)
        {
            var nonSuperUserAccessPolicies = userAccessPoliciesConfigurationList?.Where(configUAP => !configUAP.isSuperUser) ?? Enumerable.Empty<UserAccessPoliciesConfiguration>();
            foreach (UserAccessPoliciesConfiguration nonSuperUserAccessPolicy in nonSuperUserAccessPolicies)
            {
                // The result starts from the entry's own fields. overwriteStatus begins as the
                // requested option and is reassigned to the option actually applied on the
                // overwrite and merge paths.
                ImportUserAccessPoliciesResult nonSuperUserAccessPolicyImportResult = new ImportUserAccessPoliciesResult
                {
                    domainName = nonSuperUserAccessPolicy.domainName,
                    userOrRoleName = nonSuperUserAccessPolicy.userName,
                    overwriteStatus = nonSuperUserAccessPolicy.overwriteExistingUserAccessPolicy,
                    exceptionDetail = string.Empty,
                    isRole = nonSuperUserAccessPolicy.isRole,
                    isSuperUser = false
                };

                try
                {
                    // msgToShow is declared outside the inner try blocks so each catch can rethrow
                    // with the message of the check that was running. The rethrown exception lands
                    // in the outer catch, which records that message as the entry's failure
                    // detail.
                    string msgToShow = string.Empty;
                    try
                    {
                        msgToShow = "Supplied '" + nonSuperUserAccessPolicy.domainName + "\\" + nonSuperUserAccessPolicy.userName + "' cannot be verified. Are you sure it's a valid NT group?";
                        // Only role entries reach IsValidRole. A role the helper rejects is
                        // recorded as a failure, and the loop moves on without touching the
                        // database.
                        if (nonSuperUserAccessPolicy.isRole && !IdentityHelper.IsValidRole(nonSuperUserAccessPolicy.domainName, nonSuperUserAccessPolicy.userName))
                        {
                            nonSuperUserAccessPolicyImportResult.exceptionDetail = msgToShow;
                            nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.Failure;
                            nonSuperUserAccessPolicyImportResult.isAnyMappingException = true;
                            importUserAccessPoliciesResultList.Add(nonSuperUserAccessPolicyImportResult);
                            continue;
                        }
                    }
                    catch
                    {
                        // An error thrown by the role lookup is replaced by the prepared message,
                        // so the original exception text does not reach the result.
                        throw new Exception(msgToShow);
                    }

                    try
                    {
                        msgToShow = "Please make sure the supplied user '" + nonSuperUserAccessPolicy.domainName + "\\" + nonSuperUserAccessPolicy.userName + "' is available in environment";
                        // This check mirrors the role check but runs only for non-role entries, so
                        // each entry is verified by exactly one of the two helpers.
                        if (!nonSuperUserAccessPolicy.isRole && !IdentityHelper.IsValidUser(nonSuperUserAccessPolicy.domainName, nonSuperUserAccessPolicy.userName))
                        {
                            nonSuperUserAccessPolicyImportResult.exceptionDetail = msgToShow;
                            nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.Failure;
                            nonSuperUserAccessPolicyImportResult.isAnyMappingException = true;
                            importUserAccessPoliciesResultList.Add(nonSuperUserAccessPolicyImportResult);
                            continue;
                        }
                    }
                    catch
                    {
                        throw new Exception(msgToShow);
                    }

                    // If a non-super-user policy already exists for this domain and name, the
                    // overwrite, merge or create handling runs. Otherwise the entry is added,
                    // unless the same identity already exists as a super user.
                    if (B360Database.UserAccessPolicyDb.IsNonSuperUserPresent(environment, nonSuperUserAccessPolicy.domainName, nonSuperUserAccessPolicy.userName))
                    {
                        UserAccessPolicy sourceUserAccessPolicy = nonSuperUserAccessPolicy.serializedUserAccessPolicy;
                        // The stored policy is read before any update. It serves as the baseline
                        // for merging, as the source of the kept application rule, and as the old
                        // value in audit records.
                        UserAccessPolicy existingUserAccessPolicy = B360Database.UserAccessPolicyDb.GetUserAccessPolicy(environment, nonSuperUserAccessPolicy.domainName, nonSuperUserAccessPolicy.userName);
                        // Any option without a case here, such as Ignore, writes nothing and
                        // leaves importStatus unset by this switch.
                        switch (nonSuperUserAccessPolicy.overwriteExistingUserAccessPolicy)
                        {
                            case OverwriteOption.Overwrite:
                                // For an ApplicationGroup source in Overwrite mode, the imported
                                // application rule is not applied. ApplicationRuleMapping receives
                                // the source policy itself, replaces its method, rule config and
                                // application list with the stored ones, and writes it back.
                                if (sourceUserAccessPolicy.applicationRuleMethod == ApplicationUserAccessPolicyRuleMethod.ApplicationGroup)
                                {
                                    List<UserAccessPolicy> policyList = new List<UserAccessPolicy> { existingUserAccessPolicy, sourceUserAccessPolicy };
                                    // A rule config that is not a JSON string array makes this
                                    // deserialization throw, and the outer catch records the entry
                                    // as a failure.
                                    List<string> applicationConfiguredList = Newtonsoft.Json.JsonConvert.DeserializeObject<StringList>(sourceUserAccessPolicy.serializedApplicationRuleConfig);
                                    // The loop body has the same effect on every pass. If the list
                                    // is empty, nothing is written and this branch sets no
                                    // importStatus. This path never writes an audit record.
                                    foreach (string rule in applicationConfiguredList)
                                    {
                                        UserAccessPolicy consolidatedUserAccessPolicy = UserAccessPolicyHelper.ConsolidateUserAccessPolicies(environment, policyList);
                                        ApplicationRuleMapping(environment, existingUserAccessPolicy, nonSuperUserAccessPolicy, sourceUserAccessPolicy);
                                        nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.PartialSuccess;
                                        nonSuperUserAccessPolicyImportResult.overwriteStatus = OverwriteOption.Overwrite;
                                        nonSuperUserAccessPolicyImportResult.exceptionDetail = "The application rule configuration will be associated to the existing rule";
                                    }
                                }
                                else
                                {
                                    // For any method other than ApplicationGroup, the stored
                                    // policy is replaced wholesale by the imported one.
                                    bool isUpdated = B360Database.UserAccessPolicyDb.UpdateUserAccessPolicy(environment, nonSuperUserAccessPolicy.domainName,
                                    nonSuperUserAccessPolicy.userName, nonSuperUserAccessPolicy.serializedUserAccessPolicy, IdentityHelper.GetExecutingUser());
                                    nonSuperUserAccessPolicyImportResult.serializedUserAccessPolicy = nonSuperUserAccessPolicy.serializedUserAccessPolicy;
                                    // Validation compares the imported flags with the system
                                    // profile. Any feature the profile disables turns the status
                                    // into PartialSuccess and sets isAnyMappingException.
                                    nonSuperUserAccessPolicyImportResult.importStatus = ValidateUserAccessPoliciesMapping(environment, nonSuperUserAccessPolicy.serializedUserAccessPolicy, nonSuperUserAccessPolicyImportResult) ? ImportStatus.Success : ImportStatus.PartialSuccess;
                                    nonSuperUserAccessPolicyImportResult.exceptionDetail = string.Empty;
                                    nonSuperUserAccessPolicyImportResult.overwriteStatus = OverwriteOption.Overwrite;
                                    // The audit is skipped when the update returns false or when
                                    // validation produced PartialSuccess.
                                    if (isUpdated && nonSuperUserAccessPolicyImportResult.importStatus == ImportStatus.Success)
                                    {
                                        AuditHelper auditHelper = new AuditHelper(environment);
                                        auditHelper.AuditUserAccessPolicyActivities(existingUserAccessPolicy, nonSuperUserAccessPolicy.serializedUserAccessPolicy, nonSuperUserAccessPolicy.userName, RenreTroAuditOperation.Import, UserType.NormalUser, nonSuperUserAccessPolicy.isRole, UserAccessPolicyType.ManageUsers);
                                    }
                                }
                                break;
                            case OverwriteOption.Merge:
                                // Merging is allowed only when both policies use the same
                                // application rule method. A mismatch is rejected as a failure in
                                // the else branch below.
                                if (existingUserAccessPolicy.applicationRuleMethod == sourceUserAccessPolicy.applicationRuleMethod)
                                {
                                    List<UserAccessPolicy> policyList = new List<UserAccessPolicy> { existingUserAccessPolicy, sourceUserAccessPolicy };
                                    // The helper receives the stored policy first and the imported
                                    // one second and returns a single merged policy.
                                    UserAccessPolicy consolidatedUserAccessPolicy = UserAccessPolicyHelper.ConsolidateUserAccessPolicies(environment, policyList);
                                    // A rule method with no matching case leaves the database
                                    // unchanged and the status unset by this switch.
                                    switch (sourceUserAccessPolicy.applicationRuleMethod)
                                    {
                                        // For ApplicationGroup and WildCard,
                                        // ApplicationRuleMapping copies the stored application
                                        // rule onto the merged policy and persists the result, so
                                        // the imported rule is not applied.
                                        case ApplicationUserAccessPolicyRuleMethod.ApplicationGroup:
                                            consolidatedUserAccessPolicy = ApplicationRuleMapping(environment, existingUserAccessPolicy, nonSuperUserAccessPolicy, consolidatedUserAccessPolicy);
                                            nonSuperUserAccessPolicyImportResult.serializedUserAccessPolicy = consolidatedUserAccessPolicy;
                                            // Validation still runs and can set
                                            // isAnyMappingException. However, the next two lines
                                            // replace its message and force PartialSuccess, so
                                            // these two cases always end as PartialSuccess and
                                            // write no audit record.
                                            nonSuperUserAccessPolicyImportResult.importStatus = ValidateUserAccessPoliciesMapping(environment, consolidatedUserAccessPolicy, nonSuperUserAccessPolicyImportResult) ? ImportStatus.Success : ImportStatus.PartialSuccess;
                                            nonSuperUserAccessPolicyImportResult.exceptionDetail = "The Application Rule configuration will be associated to the existing Application Rule";
                                            nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.PartialSuccess;
                                            nonSuperUserAccessPolicyImportResult.overwriteStatus = OverwriteOption.Merge;
                                            break;
                                        // WildCard takes exactly the same steps as
                                        // ApplicationGroup above.
                                        case ApplicationUserAccessPolicyRuleMethod.WildCard:
                                            consolidatedUserAccessPolicy = ApplicationRuleMapping(environment, existingUserAccessPolicy, nonSuperUserAccessPolicy, consolidatedUserAccessPolicy);
                                            nonSuperUserAccessPolicyImportResult.serializedUserAccessPolicy = consolidatedUserAccessPolicy;
                                            nonSuperUserAccessPolicyImportResult.importStatus = ValidateUserAccessPoliciesMapping(environment, consolidatedUserAccessPolicy, nonSuperUserAccessPolicyImportResult) ? ImportStatus.Success : ImportStatus.PartialSuccess;
                                            nonSuperUserAccessPolicyImportResult.exceptionDetail = "The Application Rule configuration will be associated to the existing Application Rule";
                                            nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.PartialSuccess;
                                            nonSuperUserAccessPolicyImportResult.overwriteStatus = OverwriteOption.Merge;
                                            break;
                                        // For Default, the merged policy is written as the helper
                                        // produced it, without passing through
                                        // ApplicationRuleMapping.
                                        case ApplicationUserAccessPolicyRuleMethod.Default:
                                            bool isDefaultConfiguredUapUpdated = B360Database.UserAccessPolicyDb.UpdateUserAccessPolicy(environment, nonSuperUserAccessPolicy.domainName,
                                            nonSuperUserAccessPolicy.userName, consolidatedUserAccessPolicy, IdentityHelper.GetExecutingUser());
                                            nonSuperUserAccessPolicyImportResult.serializedUserAccessPolicy = consolidatedUserAccessPolicy;
                                            nonSuperUserAccessPolicyImportResult.importStatus = ValidateUserAccessPoliciesMapping(environment, consolidatedUserAccessPolicy, nonSuperUserAccessPolicyImportResult) ? ImportStatus.Success : ImportStatus.PartialSuccess;
                                            nonSuperUserAccessPolicyImportResult.exceptionDetail = string.Empty;
                                            nonSuperUserAccessPolicyImportResult.overwriteStatus = OverwriteOption.Merge;
                                            // Example: if the write returns true and no
                                            // profile-disabled feature is enabled, the status is
                                            // Success and one audit record compares the stored
                                            // policy with the merged one. If either condition
                                            // fails, no audit is written.
                                            if (isDefaultConfiguredUapUpdated && nonSuperUserAccessPolicyImportResult.importStatus == ImportStatus.Success)
                                            {
                                                AuditHelper auditHelper = new AuditHelper(environment);
                                                auditHelper.AuditUserAccessPolicyActivities(existingUserAccessPolicy, consolidatedUserAccessPolicy, nonSuperUserAccessPolicy.userName, RenreTroAuditOperation.Import, UserType.NormalUser, nonSuperUserAccessPolicy.isRole, UserAccessPolicyType.ManageUsers);
                                            }
                                            break;
                                        // GrantAll follows the same steps as Default.
                                        case ApplicationUserAccessPolicyRuleMethod.GrantAll:
                                            bool isGrantAllConfiguredUapUpdated = B360Database.UserAccessPolicyDb.UpdateUserAccessPolicy(environment, nonSuperUserAccessPolicy.domainName,
                                            nonSuperUserAccessPolicy.userName, consolidatedUserAccessPolicy, IdentityHelper.GetExecutingUser());
                                            nonSuperUserAccessPolicyImportResult.serializedUserAccessPolicy = consolidatedUserAccessPolicy;
                                            nonSuperUserAccessPolicyImportResult.importStatus = ValidateUserAccessPoliciesMapping(environment, consolidatedUserAccessPolicy, nonSuperUserAccessPolicyImportResult) ? ImportStatus.Success : ImportStatus.PartialSuccess;
                                            nonSuperUserAccessPolicyImportResult.exceptionDetail = string.Empty;
                                            nonSuperUserAccessPolicyImportResult.overwriteStatus = OverwriteOption.Merge;
                                            if (isGrantAllConfiguredUapUpdated && nonSuperUserAccessPolicyImportResult.importStatus == ImportStatus.Success)
                                            {
                                                AuditHelper auditHelper = new AuditHelper(environment);
                                                auditHelper.AuditUserAccessPolicyActivities(existingUserAccessPolicy, consolidatedUserAccessPolicy, nonSuperUserAccessPolicy.userName, RenreTroAuditOperation.Import, UserType.NormalUser, nonSuperUserAccessPolicy.isRole, UserAccessPolicyType.ManageUsers);
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    // The message names both rule methods so the caller can see
                                    // why the merge was refused.
                                    nonSuperUserAccessPolicyImportResult.exceptionDetail = $"The Appplication Rule Configuration '{sourceUserAccessPolicy.applicationRuleMethod}' is different from the" +
                                         $" existing rule '{existingUserAccessPolicy.applicationRuleMethod}'. Hence, it cannot be imported ";
                                    nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.Failure;
                                    nonSuperUserAccessPolicyImportResult.isAnyMappingException = true;
                                }
                                break;
                            // Create mode forbids replacing an existing policy, so an already
                            // present non-super user is a failure.
                            case OverwriteOption.Create:
                                nonSuperUserAccessPolicyImportResult.exceptionDetail = "The user '" + nonSuperUserAccessPolicy.domainName + "\\" + nonSuperUserAccessPolicy.userName + "' is already exist in environment";
                                nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.Failure;
                                nonSuperUserAccessPolicyImportResult.isAnyMappingException = true;
                                break;
                        }
                    }
                    else if (!B360Database.UserAccessPolicyDb.IsSuperUserPresent(environment, nonSuperUserAccessPolicy.domainName, nonSuperUserAccessPolicy.userName))
                    {
                        // Reached when no policy exists for the identity and it is not a super
                        // user, so the entry is created. The imported policy alone is passed
                        // through the consolidation helper to build the policy that will be
                        // stored.
                        UserAccessPolicy sourceUserAccessPolicy = nonSuperUserAccessPolicy.serializedUserAccessPolicy;
                        UserAccessPolicy consolidatedUserAccessPolicy = UserAccessPolicyHelper.ConsolidateUserAccessPolicies(environment, new List<UserAccessPolicy> { sourceUserAccessPolicy });
                        bool isConfiguredAppGroup = false;
                        // The environment's application groups are loaded so that names in the
                        // rule config can be checked against groups that exist here.
                        ApplicationGroupList groupList =  B360Database.EnvironmentDb.GetApplicationGroups(environment.id);
                        if (!string.IsNullOrEmpty(nonSuperUserAccessPolicy.serializedUserAccessPolicy.serializedApplicationRuleConfig))
                        {
                            // isConfiguredAppGroup becomes true when any configured name is
                            // missing from the environment's groups. Example: config ["A","B"]
                            // against groups ["A"] leaves ["B"] after Except, so the flag is true.
                            // The parse runs for every non-empty config regardless of rule method,
                            // so a config that is not a JSON string array throws into the outer
                            // catch.
                            isConfiguredAppGroup = JsonConvert.DeserializeObject<List<string>>(nonSuperUserAccessPolicy.serializedUserAccessPolicy?.serializedApplicationRuleConfig).
                                 Except(groupList.Select(applicationGroup => applicationGroup.groupName).ToArray()).Any();
                        }

                        // Only ApplicationGroup policies that reference unknown groups are
                        // rejected. Both operands are plain bools, so the non-short-circuit &
                        // gives the same result as &&. This failure leaves isAnyMappingException
                        // unset.
                        if (sourceUserAccessPolicy.applicationRuleMethod == ApplicationUserAccessPolicyRuleMethod.ApplicationGroup & isConfiguredAppGroup)
                        {
                            nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.Failure;
                            nonSuperUserAccessPolicyImportResult.exceptionDetail = "The User Access Policy cannot be imported because it contains an Application Group";
                        }                        
                        else
                        {
                            // The rule method and config are copied back from the imported policy
                            // after consolidation, so the stored application rule is exactly the
                            // imported one.
                            consolidatedUserAccessPolicy.applicationRuleMethod = sourceUserAccessPolicy.applicationRuleMethod;
                            consolidatedUserAccessPolicy.serializedApplicationRuleConfig = sourceUserAccessPolicy.serializedApplicationRuleConfig;
                            // serviceBusIdentity and isRole are passed only on this creation path.
                            // None of the update calls above receive them.
                            bool isNonSuperUserAddted = B360Database.UserAccessPolicyDb.AddUserAccessPolicy(environment, nonSuperUserAccessPolicy.domainName,
                            nonSuperUserAccessPolicy.userName, nonSuperUserAccessPolicy.serviceBusIdentity, nonSuperUserAccessPolicy.isRole, consolidatedUserAccessPolicy, IdentityHelper.GetExecutingUser());
                            // The status is Success whatever AddUserAccessPolicy returned. That
                            // return value only decides whether an audit record is written.
                            nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.Success;
                            nonSuperUserAccessPolicyImportResult.exceptionDetail = string.Empty;

                            if (isNonSuperUserAddted && nonSuperUserAccessPolicyImportResult.importStatus == ImportStatus.Success)
                            {
                                AuditHelper auditHelper = new AuditHelper(environment);
                                // A new policy has no previous version, so null is passed as the
                                // old value and the configuration entry itself as the new one.
                                auditHelper.AuditUserAccessPolicyActivities(null, nonSuperUserAccessPolicy, nonSuperUserAccessPolicy.userName, RenreTroAuditOperation.Import, UserType.NormalUser, nonSuperUserAccessPolicy.isRole, UserAccessPolicyType.ManageUsers);
                            }
                        }
                    }
                    else
                    {                     
                        // An identity already registered as a super user cannot also be imported
                        // as a normal user.
                        nonSuperUserAccessPolicyImportResult.exceptionDetail = "The user '" + nonSuperUserAccessPolicy.domainName + "\\" + nonSuperUserAccessPolicy.userName + "' is already available in environment as super user";
                        nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.Failure;
                        nonSuperUserAccessPolicyImportResult.isAnyMappingException = true;
                    }                   
                }
                catch (Exception e)
                {
                    // Exceptions from the identity checks, the database calls or JSON parsing all
                    // end here. One bad entry is recorded as a failure, and the remaining entries
                    // are still processed.
                    nonSuperUserAccessPolicyImportResult.exceptionDetail = e.Message;
                    nonSuperUserAccessPolicyImportResult.importStatus = ImportStatus.Failure;
                    nonSuperUserAccessPolicyImportResult.isAnyMappingException = true;
                }
                importUserAccessPoliciesResultList.Add(nonSuperUserAccessPolicyImportResult);
            }
        }

        /// <summary>
        /// Keeps the stored application rule on a policy being written. The method, rule config and
        /// application list of existingPolicy are assigned to consolidatedUserAccessPolicy, which
        /// is then saved under the configuration's domain and user name. The passed object is
        /// changed in place and returned, so callers can use either reference. The bool returned by
        /// the update is not checked.
        /// </summary>
        public static UserAccessPolicy ApplicationRuleMapping(BizTalkEnvironmentSetting environment, UserAccessPolicy existingPolicy,
            UserAccessPoliciesConfiguration userAccessPoliciesConfiguration, UserAccessPolicy consolidatedUserAccessPolicy)
        {
            consolidatedUserAccessPolicy.applicationRuleMethod = existingPolicy.applicationRuleMethod;
            consolidatedUserAccessPolicy.serializedApplicationRuleConfig = existingPolicy.serializedApplicationRuleConfig;
            consolidatedUserAccessPolicy.applicationList = existingPolicy.applicationList;

            B360Database.UserAccessPolicyDb.UpdateUserAccessPolicy(environment, userAccessPoliciesConfiguration.domainName,
            userAccessPoliciesConfiguration.userName, consolidatedUserAccessPolicy, IdentityHelper.GetExecutingUser());
            return consolidatedUserAccessPolicy;
        }
        /// <summary>
        /// Handles each entry with isSuperUser set, using the same identity checks and the same
        /// one-result-per-entry rule as the non-super-user loop. Super users are added without a
        /// policy body, and an existing super user is not treated as an error.
        /// </summary>
        private static void ManageSuperUser(BizTalkEnvironmentSetting environment, UserAccessPoliciesConfigurationList userAccessPoliciesConfigurationList, ImportUserAccessPoliciesResultList importUserAccessPoliciesResultList)
        {
            var superUserAccessPolicies = userAccessPoliciesConfigurationList?.Where(configUAP => configUAP.isSuperUser) ?? Enumerable.Empty<UserAccessPoliciesConfiguration>();
            foreach (UserAccessPoliciesConfiguration superUserAccessPolicy in superUserAccessPolicies)
            {
                ImportUserAccessPoliciesResult superUserAccessPolicyImportResult = new ImportUserAccessPoliciesResult
                {
                    domainName = superUserAccessPolicy.domainName,
                    userOrRoleName = superUserAccessPolicy.userName,
                    overwriteStatus = superUserAccessPolicy.overwriteExistingUserAccessPolicy,
                    exceptionDetail = string.Empty,
                    isSuperUser = true
                };

                try
                {
                    string msgToShow = string.Empty;
                    try
                    {
                        msgToShow = "Supplied '" + superUserAccessPolicy.domainName + "\\" + superUserAccessPolicy.userName + "' cannot be verified. Are you sure it's a valid NT group?";
                        if (superUserAccessPolicy.isRole && !IdentityHelper.IsValidRole(superUserAccessPolicy.domainName, superUserAccessPolicy.userName))
                        {
                            superUserAccessPolicyImportResult.exceptionDetail = msgToShow;
                            superUserAccessPolicyImportResult.importStatus = ImportStatus.Failure;
                            superUserAccessPolicyImportResult.isAnyMappingException = true;
                            importUserAccessPoliciesResultList.Add(superUserAccessPolicyImportResult);
                            continue;
                        }
                    }
                    catch
                    {
                        throw new Exception(msgToShow);
                    }

                    try
                    {
                        msgToShow = "Please make sure the supplied user '" + superUserAccessPolicy.domainName + "\\" + superUserAccessPolicy.userName + "' is available in environment";
                        if (!superUserAccessPolicy.isRole && !IdentityHelper.IsValidUser(superUserAccessPolicy.domainName, superUserAccessPolicy.userName))
                        {
                            superUserAccessPolicyImportResult.exceptionDetail = msgToShow;
                            superUserAccessPolicyImportResult.importStatus = ImportStatus.Failure;
                            superUserAccessPolicyImportResult.isAnyMappingException = true;
                            importUserAccessPoliciesResultList.Add(superUserAccessPolicyImportResult);
                            continue;
                        }
                    }
                    catch
                    {
                        throw new Exception(msgToShow);
                    }

                    // Only super-user presence is checked here. This method does not look up
                    // non-super-user policies for the identity.
                    if (!B360Database.UserAccessPolicyDb.IsSuperUserPresent(environment, superUserAccessPolicy.domainName, superUserAccessPolicy.userName))
                    {
                        // AddSuperUser takes no environment argument, unlike the policy-level
                        // database calls.
                        bool isSuperUserAdded = B360Database.UserAccessPolicyDb.AddSuperUser(superUserAccessPolicy.domainName, superUserAccessPolicy.userName,
                        superUserAccessPolicy.serviceBusIdentity, superUserAccessPolicy.isRole, IdentityHelper.GetExecutingUser());
                        // As on the non-super-user creation path, the status is Success whatever
                        // the add returned. The return value only decides whether an audit record
                        // is written.
                        superUserAccessPolicyImportResult.importStatus = ImportStatus.Success;
                        superUserAccessPolicyImportResult.exceptionDetail = string.Empty;
                        if (isSuperUserAdded && superUserAccessPolicyImportResult.importStatus == ImportStatus.Success)
                        {
                            AuditHelper auditHelper = new AuditHelper(environment);
                            // The audit passes SuperUser as the user type and false for isRole,
                            // whatever the entry's own isRole flag.
                            auditHelper.AuditUserAccessPolicyActivities(null, superUserAccessPolicy, superUserAccessPolicy.userName, RenreTroAuditOperation.Import, UserType.SuperUser, false, UserAccessPolicyType.ManageUsers);
                        }
                    }
                    else
                    {
                        // An existing super user counts as Success with overwriteStatus Ignore,
                        // and the message tells the caller that nothing was changed.
                        superUserAccessPolicyImportResult.importStatus = ImportStatus.Success;
                        superUserAccessPolicyImportResult.exceptionDetail = string.Empty;
                        superUserAccessPolicyImportResult.overwriteStatus = OverwriteOption.Ignore;
                        superUserAccessPolicyImportResult.exceptionDetail = "Super User " + superUserAccessPolicy.domainName + "\\" + superUserAccessPolicy.userName + " already exists!'";
                    }
                }
                catch (Exception e)
                {
                    superUserAccessPolicyImportResult.exceptionDetail = e.Message;
                    superUserAccessPolicyImportResult.importStatus = ImportStatus.Failure;
                    superUserAccessPolicyImportResult.isAnyMappingException = true;
                }
                importUserAccessPoliciesResultList.Add(superUserAccessPolicyImportResult);
            }
        }
        #endregion

        /// <summary>
        /// Returns false when the policy enables a feature that the environment's system profile
        /// disables. On false, it also sets isAnyMappingException and a message on the result. A
        /// null system profile skips every check and returns true. The policy itself is never
        /// modified.
        /// </summary>
        private static bool ValidateUserAccessPoliciesMapping(BizTalkEnvironmentSetting bizTalkEnvironment, UserAccessPolicy userAccessPolicy, ImportUserAccessPoliciesResult importUserAccessPoliciesResult)
        {
            bool isUserAccessPolicyMapped = true;
            List<string> exceptionUnmappedFeatures = new List<string>();

            // The profile is read on every call, so each validated entry triggers its own lookup.
            SystemProfile systemProfile = B360Database.AdminDb.GetSystemProfile(bizTalkEnvironment);
            if (systemProfile != null)
            {
                // Each check fires only when the profile disables a feature that the policy
                // enables. A policy that leaves a feature off passes whatever the profile says.
                if (!systemProfile.canAccessAEV && userAccessPolicy.canAccessAEV)
                {
                    exceptionUnmappedFeatures.Add("Advanced Event Viewer");
                }
                if (!systemProfile.canAccessBAM && userAccessPolicy.canAccessBAM)
                {
                    exceptionUnmappedFeatures.Add("BAM");
                }
                if (!systemProfile.canAccessMBV && userAccessPolicy.canAccessMBV)
                {
                    exceptionUnmappedFeatures.Add("BizTalk Health Monitor");
                }
                if (!systemProfile.canViewEDIData && userAccessPolicy.canViewEDIData)
                {
                    exceptionUnmappedFeatures.Add("EDI");
                }
                if (!systemProfile.canAccessMonitoringDashboard && userAccessPolicy.canAccessMonitoringDashboard)
                {
                    exceptionUnmappedFeatures.Add("Monitoring");
                }
                if (!systemProfile.canAccessESBPortal && userAccessPolicy.canAccessESBPortal)
                {
                    exceptionUnmappedFeatures.Add("ESB");
                }
                if (!systemProfile.canAccessThrottlingAnalyser && userAccessPolicy.canAccessThrottlingAnalyser)
                {
                    exceptionUnmappedFeatures.Add("Throttling Analyser");
                }
                if (!systemProfile.canAccessBackupDRVisualizer && userAccessPolicy.canAccessBackupDRVisualizer)
                {
                    exceptionUnmappedFeatures.Add("Backup DR Visualizer");
                }
                if (!systemProfile.canAccessRuleEngine && userAccessPolicy.canAccessRuleEngine)
                {
                    exceptionUnmappedFeatures.Add("Business Rule Engine");
                }
			}

            // Example: a profile without BAM and EDI, checked against a policy that enables both,
            // yields "User Access Policies of BAM,EDI are disabled due to license policies
            // restriction!". Names appear in check order, joined by commas without spaces.
            if (exceptionUnmappedFeatures.Count > 0) {
				isUserAccessPolicyMapped = false;
				importUserAccessPoliciesResult.isAnyMappingException = true;
				importUserAccessPoliciesResult.exceptionDetail = "User Access Policies of " + string.Join(",", exceptionUnmappedFeatures) + " are disabled due to license policies restriction!";
			}
			
            return isUserAccessPolicyMapped;
        }

		#region Manage SQ Configuration
		/// <summary>
		/// Imports each saved query into the environment under the domainName and userName passed
		/// in; the item's own userName is only copied into the result. Existing queries are matched
		/// by name, type and subtype within the environment. A null list returns an empty result
		/// list.
		/// </summary>
		private static ImportSavedQueriesResultList ImportSavedQueriesConfigurations(BizTalkEnvironmentSetting environment, SavedQueriesConfigurationList savedQueriesConfigurationList, string domainName, string userName)
		{
			ImportSavedQueriesResultList importSavedQueryResultList = new ImportSavedQueriesResultList();

			if (savedQueriesConfigurationList != null)
			{
				foreach (SavedQueriesConfiguration savedQueryConfigItem
				in savedQueriesConfigurationList)
				{
					ImportSavedQueriesResult importSavedQueryResult = new ImportSavedQueriesResult { name = savedQueryConfigItem.name, queryType = savedQueryConfigItem.queryType,
					querySubType = savedQueryConfigItem.querySubType,
					serializedCompositeFilter = savedQueryConfigItem.serializedCompositeFilter, maxMatches = savedQueryConfigItem.maxMatches, userName = savedQueryConfigItem.userName
					};

					// A query whose type fails the feature-access check for this environment is
					// reported as a failure and is not saved.
					if (!HasFeatureAccessForEnvironment(environment, savedQueryConfigItem.queryType))
					{
						importSavedQueryResult.importStatus = ImportStatus.Failure;
						importSavedQueryResult.exceptionDetail = "This query is not imported due to license or system profile restriction!";
						importSavedQueryResultList.Add(importSavedQueryResult);
						continue;
					}

					// The composite filter is stored as an XML string serialized with an empty
					// namespace set. A null filter is saved as an empty string.
					string serializedCompositeFilterToString = savedQueryConfigItem.serializedCompositeFilter != null ? XmlSerializerHelper.SerializeUTF8Encoding(savedQueryConfigItem.serializedCompositeFilter, new System.Xml.Serialization.XmlSerializerNamespaces()).OuterXml : string.Empty;

					var existingSavedQuery = B360Database.QueryMgmtDb.GetSavedQueryByNameAndType(environment.id, savedQueryConfigItem.queryType, savedQueryConfigItem.name, savedQueryConfigItem.querySubType);
					// With no match, SaveQuery receives string.Empty where the overwrite path
					// passes the existing id. This call is outside any try, so an exception here
					// leaves the method and no result list is returned.
					if (existingSavedQuery == null)
					{
						B360Database.QueryMgmtDb.SaveQuery(environment, domainName, userName, string.Empty,
						savedQueryConfigItem.name, savedQueryConfigItem.showInDashboard, savedQueryConfigItem.queryType, savedQueryConfigItem.querySubType,
						serializedCompositeFilterToString, savedQueryConfigItem.maxMatches);
						importSavedQueryResult.importStatus = ImportStatus.Success;
						importSavedQueryResult.overwriteStatus = OverwriteOption.Create;
						importSavedQueryResult.exceptionDetail = string.Empty;
					}
					else if (savedQueryConfigItem.overwriteExistingSavedQueries == OverwriteOption.Overwrite)
					{
						try
						{
							// The existing query's id is passed so the save targets that record
							// rather than creating a second one.
							B360Database.QueryMgmtDb.SaveQuery(environment, domainName, userName, existingSavedQuery.id,
						savedQueryConfigItem.name, savedQueryConfigItem.showInDashboard, savedQueryConfigItem.queryType, savedQueryConfigItem.querySubType,
						serializedCompositeFilterToString, savedQueryConfigItem.maxMatches);
							importSavedQueryResult.importStatus = ImportStatus.Success;
							importSavedQueryResult.exceptionDetail = string.Empty;
							importSavedQueryResult.overwriteStatus = OverwriteOption.Overwrite;
						}
						catch (Exception e)
						{
							// A failed overwrite is recorded on this item only, and the loop
							// continues with the next query.
							importSavedQueryResult.exceptionDetail = e.Message;
							importSavedQueryResult.importStatus = ImportStatus.Failure;
							importSavedQueryResult.isAnyMappingException = true;
						}
					}
					importSavedQueryResultList.Add(importSavedQueryResult);
				}
			}
			return importSavedQueryResultList;
		}
		#endregion		

	}
}
