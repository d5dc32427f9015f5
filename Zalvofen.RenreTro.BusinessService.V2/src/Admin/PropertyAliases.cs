/*
 * Holds two sets of string constants for admin properties: PropertyNames has the raw key strings
 * and PropertyAliases has readable labels with spaces. Fields with the same name in both structs
 * correspond, for example HostName is "HostName" in one and "Host Name" in the other. The fields
 * are static and not readonly, so each holds its value only until something assigns it.
 */
namespace Zalvofen.RenreTro.BusinessService.V2.Admin
{
    /// <summary>
    /// Key strings usually equal the field name, but Timestamp, Application, ESBAction and
    /// ESBUserName hold different text.
    /// </summary>
    internal struct PropertyNames
    {
        internal static string HostName = "HostName";
        internal static string ServerName = "ServerName";
        internal static string ServiceType = "ServiceType";
        internal static string ServerType = "ServerType";
        internal static string Operation = "Operation";
        internal static string UserName = "UserName";
        internal static string Timestamp = "ActivityDateTime";
        /// <summary>
        /// AuditDate has no field of the same name in PropertyAliases.
        /// </summary>
        internal static string AuditDate = "AuditDate";
        internal static string Application = "ApplicationName";
        internal static string ServiceName = "ServiceName";
        internal static string ServiceClass = "ServiceClass";
        internal static string ServiceStatus = "ServiceStatus";
        internal static string ArtifactType = "ArtifactType";
        internal static string ArtifactName = "ArtifactName";
        internal static string ESBAction = "ActionName";
        internal static string MessageID = "MessageID";
        internal static string ESBUserName = "AuditUserName";
        internal static string PolicyName = "PolicyName";
        internal static string PolicyVersion = "PolicyVersion";
        internal static string ResourceName = "ResourceName";
        internal static string ResourceType = "ResourceType";
    }
    /// <summary>
    /// Labels here are not unique, so a label cannot always be traced back to a single key.
    /// </summary>
    internal struct PropertyAliases
    {
        internal static string HostName = "Host Name";
        internal static string ServerName = "Server Name";
        internal static string ServerType = "Server Type";
        internal static string ServiceType = "Service Type";
        internal static string Operation = "Operation";
        internal static string UserName = "User Name";
        /// <summary>
        /// The label "Timestamp" differs from its key "ActivityDateTime".
        /// </summary>
        internal static string Timestamp = "Timestamp";
        internal static string Application = "Application Name";
        internal static string ServiceName = "Service Name";
        internal static string ServiceClass = "Service Class";
        internal static string ServiceStatus = "Service Status";
        internal static string ArtifactType = "Artifact Type";
        internal static string ArtifactName = "Artifact Name";
        internal static string ESBAction = "Action";
        internal static string MessageID = "Message ID";
        /// <summary>
        /// This is the same label as UserName even though the two keys differ ("UserName" and
        /// "AuditUserName").
        /// </summary>
        internal static string ESBUserName = "User Name";
        internal static string PolicyName = "Policy Name";
        internal static string PolicyVersion = "Policy Version";
        /// <summary>
        /// ResourceName and ResourceType are labelled as alarm fields rather than resource fields.
        /// </summary>
        internal static string ResourceName = "Alarm Name";
        internal static string ResourceType = "Alarm Type";
        /// <summary>
        /// The fields from here on have no counterpart in PropertyNames. Several of them repeat
        /// labels used above, such as "Artifact Name" and "Resource Name".
        /// </summary>
        internal static string SecureSQLQueryName = "Query Name";
        internal static string MappedArtifactName = "Artifact Name";
        internal static string MappedArtifactType = "Artifact Type";
        internal static string MappedAlarmName = "Alarm Name";
        internal static string MappedResourceName = "Resource Name";
        internal static string LicenseType = "License Type";
        internal static string UserAccessPolicyType = "User Access Policy Type";
        internal static string UserAccessPolicyResourceName = "Resource Name";

    }

}
