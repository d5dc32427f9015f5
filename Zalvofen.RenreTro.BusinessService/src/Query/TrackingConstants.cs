/*
 * Pairs property identifiers with display labels for tracked service instances and tracked message
 * events. Each Name struct has an Alias struct with the same field names, so a column identifier
 * and its label can be paired through the shared field name.
 */
namespace Zalvofen.RenreTro.BusinessService.Query
{
    /// <summary>
    /// Property identifiers for tracked service instances, paired by field name with
    /// TrackingServiceInstPropertyAlias.
    /// </summary>
    internal struct TrackingServiceInstPropertyName
    {
        internal static string AssemblyName = "AssemblyName";

        internal static string AssemblyVersion = "AssemblyVersion";

        internal static string ErrorCode = "ErrorCode";

        internal static string ErrorDescription = "ErrorDescription";

        internal static string StartTime = "StartTime";

        internal static string EndTime = "EndTime";

        internal static string ServiceClass = "ServiceClass";

        internal static string ServiceClassID = "ServiceClassID";

        internal static string ServiceName = "ServiceName";

        internal static string ServiceInstanceID = "ServiceInstanceID";

        internal static string State = "State";

        internal static string HostName = "HostName";
    }

    /// <summary>
    /// Display labels for tracked service instance properties. Only State reads the same as its
    /// identifier.
    /// </summary>
    internal struct TrackingServiceInstPropertyAlias
    {
        internal static string AssemblyName = "Assembly Name";

        internal static string AssemblyVersion = "Assembly Version";

        internal static string ErrorCode = "Error Code";

        internal static string ErrorDescription = "Error Description";

        internal static string StartTime = "Start Time";

        internal static string EndTime = "End Time";

        internal static string ServiceClass = "Service Class";

        internal static string ServiceClassID = "Service Class ID";

        internal static string ServiceName = "Service Name";

        internal static string ServiceInstanceID = "Service Instance ID";

        internal static string State = "State";

        internal static string HostName = "Host Name";
    }

    /// <summary>
    /// Property identifiers for tracked message events, paired by field name with
    /// TrackingMessageEventPropertyAlias.
    /// </summary>
    internal struct TrackingMessageEventPropertyName
    {
        internal static string CreationTime = "CreationTime";

        internal static string EventType = "EventType";

        internal static string PartyName = "PartyName";

        internal static string PortName = "PortName";

        internal static string SchemaName = "SchemaName";

        internal static string URI = "URI";

        internal static string ServiceInstanceID = "Service Instance ID";
    }

    /// <summary>
    /// Display labels for tracked message event properties. EventType and URI read the same as
    /// their identifiers.
    /// </summary>
    internal struct TrackingMessageEventPropertyAlias
    {
        internal static string CreationTime = "Creation Time";

        internal static string EventType = "EventType";

        internal static string PartyName = "Party Name";

        internal static string PortName = "Port Name";

        internal static string SchemaName = "Schema Name";

        internal static string URI = "URI";

        internal static string ServiceInstanceID = "ServiceInstanceID";
    }
}
