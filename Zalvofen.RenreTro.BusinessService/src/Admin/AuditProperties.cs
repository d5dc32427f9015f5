/*
 * Two parallel sets of string constants for audit log properties: PropertyNames holds the keys
 * properties are stored under, and PropertyAliases holds the labels shown for them. Members with
 * the same name pair a key with its label; for example, Timestamp pairs the key "ActivityDateTime"
 * with the label "Timestamp". The two sets do not match one to one, so some keys have no label and
 * some labels have no key. All fields are static and not readonly, and they are shared across the
 * assembly.
 */
using System;

namespace Zalvofen.RenreTro.BusinessService.Admin
{
    /// <summary>
    /// AuditDate, AuditCategory, TrackingEvent, Name, LogicAppName, ResourceGroup and Subscription
    /// have no PropertyAliases member with the same name.
    /// </summary>
    internal struct PropertyNames
    {
        internal static string HostName = "HostName";
        internal static string ServerName = "ServerName";
        internal static string ServiceType = "ServiceType";
        internal static string ServerType = "ServerType";
        internal static string Operation = "Operation";
        internal static string UserName = "UserName";
        /// <summary>
        /// The stored key, "ActivityDateTime", differs from the member name.
        /// </summary>
        internal static string Timestamp = "ActivityDateTime";
        internal static string AuditDate = "AuditDate";
        internal static string AuditCategory = "AuditCategory";
        internal static string TrackingEvent = "TrackingEvent";
        internal static string Name = "Name";
        /// <summary>
        /// The key carries a "Name" suffix that the member name lacks.
        /// </summary>
        internal static string Application = "ApplicationName";
        internal static string ServiceName = "ServiceName";
        internal static string ServiceClass = "ServiceClass";
        internal static string ServiceStatus = "ServiceStatus";
        internal static string ArtifactType = "ArtifactType";
        internal static string ArtifactName = "ArtifactName";

        #region ESB Fault Audit Log Properties
        internal static string ESBAction = "ActionName";
        internal static string MessageID = "MessageID";
        /// <summary>
        /// This key is separate from UserName's key, so ESB fault entries keep the user under their
        /// own key.
        /// </summary>
        internal static string ESBUserName = "AuditUserName";
        #endregion

        #region SLA Alarm Audit Log Properties
        internal static string PolicyName = "PolicyName";
        internal static string PolicyVersion = "PolicyVersion";
        internal static string ResourceName = "ResourceName";
        internal static string ResourceType = "ResourceType";
        #endregion

        #region Logic App Audit Log Properties
        internal static string LogicAppName = "LogicAppName";
        internal static string ResourceGroup = "ResourceGroup";
        internal static string Subscription = "Subscription";
        #endregion
    }

    /// <summary>
    /// SecureSQLQueryName, the Mapped* members, LicenseType and the UserAccessPolicy* members have
    /// no PropertyNames counterpart. Their labels are used without a paired key.
    /// </summary>
    internal struct PropertyAliases
    {
        internal static string HostName = "Host Name";
        internal static string ServerName = "Server Name";
        internal static string ServerType = "Server Type";
        internal static string ServiceType = "Service Type";
        internal static string Operation = "Operation";
        internal static string UserName = "User Name";
        internal static string Timestamp = "Timestamp";
        internal static string Application = "Application Name";
        internal static string ServiceName = "Service Name";
        internal static string ServiceClass = "Service Class";
        internal static string ServiceStatus = "Service Status";
        internal static string ArtifactType = "Artifact Type";
        internal static string ArtifactName = "Artifact Name";

        #region ESB Fault Audit Log Aliases
        internal static string ESBAction = "Action";
        internal static string MessageID = "Message ID";
        /// <summary>
        /// This label is the same as the UserName label, so two different keys are shown as "User
        /// Name".
        /// </summary>
        internal static string ESBUserName = "User Name";
        #endregion

        #region SLA Alarm Audit Log Aliases
        internal static string PolicyName = "Policy Name";
        internal static string PolicyVersion = "Policy Version";
        /// <summary>
        /// The key "ResourceName" is shown as "Alarm Name", which is also the MappedAlarmName
        /// label.
        /// </summary>
        internal static string ResourceName = "Alarm Name";
        internal static string ResourceType = "Alarm Type";
        #endregion

        #region SQL Query Audit Log Aliases
        internal static string SecureSQLQueryName = "Query Name";
        #endregion

        #region Verify Mapping Audit Log Aliases
        /// <summary>
        /// These two labels repeat the ArtifactName and ArtifactType labels exactly.
        /// </summary>
        internal static string MappedArtifactName = "Artifact Name";
        internal static string MappedArtifactType = "Artifact Type";
        #endregion

        #region SLA Alarm Mapping Audit Log Aliases
        internal static string MappedAlarmName = "Alarm Name";
        internal static string MappedResourceName = "Resource Name";
        #endregion       

        #region License Audit Log Aliases
        internal static string LicenseType = "License Type";
        #endregion

        #region User Access Policy Audit Log Aliases
        internal static string UserAccessPolicyType = "User Access Policy Type";
        /// <summary>
        /// This label is the same as MappedResourceName's label.
        /// </summary>
        internal static string UserAccessPolicyResourceName = "Resource Name";
        #endregion
    }
   
}
