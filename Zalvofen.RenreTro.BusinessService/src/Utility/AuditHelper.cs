/*
 * Turns each kind of change into one call of GovernanceAuditDb.ManageAuditData. The constructor
 * resolves the executing user once and splits it into domain and user name. Each audit method then
 * maps its own inputs onto the same positional slots (name, type, artifact type, artifact name,
 * configuration, comment, broadcast type) and passes them to Write, which adds the environment and
 * that user. AuditDeleteOrResetAlarm alone skips Write: it keeps the domain but takes the user
 * from its caller. Objects are stored as JSON strings made by JsonConvert.
 */
using Newtonsoft.Json;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using B360Database = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    /// <summary>
    /// Writes the RenreTro audit history (alarms, mappings, queries, licences, user access policies)
    /// for one environment, under the user who constructed the helper.
    /// </summary>
    public class AuditHelper
    {
        /// <summary>
        /// Environment passed with every audit row; it is also the fallback name of a licence row
        /// when no licence is given.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;
        /// <summary>
        /// Domain and user name are fixed at construction, so a helper kept for later calls still
        /// records the user who created it.
        /// </summary>
        private readonly string domainName;
        private readonly string userName;

        /// <summary>
        /// One monitor mapped to an alarm.
        /// </summary>
        public class AlertMonitoringData
        {
            public string MonitorGroupName { get; set; }
            public string MonitorGroupType { get; set; }
            public string MonitorName { get; set; }
        }

        /// <summary>
        /// GetExecutingUser is called only here, and both names are derived from that one value.
        /// </summary>
        internal AuditHelper(BizTalkEnvironmentSetting environment)
        {
            this.setting = environment;
            string executingUser = IdentityHelper.GetExecutingUser();
            this.domainName = IdentityHelper.GetDomainName(executingUser);
            this.userName = IdentityHelper.GetUserName(executingUser);
        }

        internal void AuditCreateAlarm(UserAlarm alarm, RenreTroAuditOperation operation)
        {
            // The whole alarm is serialized as the configuration, and the artifact slots stay
            // empty.
            Write(GovernanceAuditType.Alarm, operation, alarm.name, "Alarm", string.Empty, string.Empty,
                JsonConvert.SerializeObject(alarm), string.Empty, BroadcastTypes.selvetro_broadcast_Alarm);
        }

        internal void AuditMappingArtifactsActivities(string alarmId, string monitorGroupName, string monitorGroupType,
            string monitorName, string configuration, RenreTroAuditOperation operation, string previousConfiguration = "")
        {
            // The alarm id fills the name slot and the monitor name the type slot. The earlier
            // configuration goes into the comment slot and defaults to empty for a new mapping.
            Write(GovernanceAuditType.ArtifactsMapping, operation, alarmId, monitorName, monitorGroupType, monitorGroupName,
                configuration, previousConfiguration, BroadcastTypes.selvetro_broadcast_ArtifactsMapping);
        }

        internal void AuditQueryActivities(CustomSQLQuery query, RenreTroAuditOperation operation, string comment)
        {
            // The SQL instance and database fill the artifact slots, and the query text itself is
            // the configuration.
            Write(GovernanceAuditType.SecureSQLQuery, operation, query.name, "SQLQuery", query.sqlInstance, query.database,
                query.sqlQuery, comment, BroadcastTypes.selvetro_broadcast_SecureSQLQuery);
        }

        internal void AuditLicenseActivities(LicenseActivation license, RenreTroAuditOperation operation)
        {
            // With a null licence, the name falls back to the environment's name and both artifact
            // slots are null. For example, AuditLicenseActivities(null, op) on environment "Prod"
            // writes name "Prod" with no edition or order number.
            Write(GovernanceAuditType.License, operation, license?.EnvironmentName ?? setting?.name, "License",
                license?.LicenseEdition.ToString(), license?.OrderNumber, string.Empty, string.Empty,
                BroadcastTypes.selvetro_broadcast_License);
        }

        /// <summary>
        /// previousPolicy is null when the policy is new.
        /// </summary>
        internal void AuditUserAccessPolicyActivities(object previousPolicy, object policy, string policyUserName,
            RenreTroAuditOperation operation, UserType userType, bool isRole, UserAccessPolicyType policyType)
        {
            // The new policy is the configuration and the previous one goes into the comment slot,
            // empty when it is null. isRole picks the artifact name "Role" or "User".
            Write(GovernanceAuditType.UserAccessPolicy, operation, policyUserName, policyType.ToString(), userType.ToString(),
                isRole ? "Role" : "User", JsonConvert.SerializeObject(policy),
                previousPolicy == null ? string.Empty : JsonConvert.SerializeObject(previousPolicy),
                BroadcastTypes.selvetro_broadcast_UserAccessPolicy);
        }

        /// <summary>
        /// Records that an alarm was deleted or reset by the given user (the monitor service passes its own name).
        /// </summary>
        internal void AuditDeleteOrResetAlarm(string user, UserAlarm alarm, RenreTroAuditOperation operation, string comment)
        {
            // The domain stays the helper's own, but the user is whatever the caller passes, so
            // the same row shape can carry a service name instead of the constructing user.
            B360Database.GovernanceAuditDb.ManageAuditData(this.setting, this.domainName, user, GovernanceAuditType.Alarm,
                operation, alarm.name, "Alarm", string.Empty, string.Empty, JsonConvert.SerializeObject(alarm), comment,
                BroadcastTypes.selvetro_broadcast_Alarm);
        }

        /// <summary>
        /// Single funnel for the helper's own user. Its parameters are in the same order as
        /// ManageAuditData's after the environment, domain and user.
        /// </summary>
        private void Write(GovernanceAuditType auditType, RenreTroAuditOperation operation, string name, string type,
            string artifactType, string artifactName, string configuration, string comment, string broadcastType)
        {
            B360Database.GovernanceAuditDb.ManageAuditData(this.setting, this.domainName, this.userName, auditType,
                operation, name, type, artifactType, artifactName, configuration, comment, broadcastType);
        }
    }
}
