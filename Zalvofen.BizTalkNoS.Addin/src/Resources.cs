/*
 * Builds the SQL texts that read BizTalk port bindings from the management database, by joining
 * shared column and join fragments at compile time. ReceivePortRows and SendPortRows each wrap one
 * derived table under the alias ReceivePort or SendPort and end in an open WHERE. Every query
 * property therefore puts its own SELECT list in front and its own condition behind. The
 * Properties class reuses those two row texts for its distinct-dependency queries and forwards the
 * window error text, so a change to a fragment affects both classes.
 */
namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// The package's resource strings (VSPackage resources), with the SQL texts over the management
    /// database that the metrics reports read ports with. Each text selects from one row per port,
    /// location (or primary transport), map and orchestration port bound to it, under the alias
    /// ReceivePort or SendPort, whose columns the callers' @WHERE, @NAME, @SCHEMAUND, @SCHEMAPURE
    /// and [APPLICATION] placeholders name.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The Properties class returns this same text under the same name.
        /// </summary>
        internal static string CanNotCreateWindow { get { return "Can not create tool window."; } }

        /// <summary>
        /// Shared column list. It ends in a comma and a space so each row text can append its port
        /// columns directly. The aliases o, op, mi and m are defined in Joins, while rpl, spl and
        /// app must be defined in the FROM clause of each text that includes it.
        /// </summary>
        private const string Orchestrations = "o.nvcFullName AS Orchestration_OrchestrationName, op.nvcName AS Orchestration_LogicalPortName, " +
            "op.nBindingOption AS Orchestration_LogicalPortBindingType, mi.FullName AS MapName, m.indoc_docspec_name AS InDoc, m.outdoc_docspec_name AS OutDoc, " +
            "rpl.Name AS ReceivePipeline, spl.Name AS SendPipeline, app.nvcName AS ApplicationName, ";

        /// <summary>
        /// These joins need t (the port's transform rows) and b (its orchestration port bindings)
        /// to be joined already, which is why each row text appends this fragment last. All of them
        /// are LEFT JOINs, so a port with no map or bound orchestration still yields a row, with
        /// nulls in those columns.
        /// </summary>
        private const string Joins = "LEFT JOIN bt_MapSpec m ON m.id = t.uidTransformGUID LEFT JOIN bts_item mi ON mi.id = m.itemid " +
            "LEFT JOIN bts_orchestration_port op ON op.nID = b.nOrcPortID LEFT JOIN bts_orchestration o ON o.nID = op.nOrchestrationID";

        /// <summary>
        /// Locations, transforms and bindings all join to the port, so their rows multiply: a port
        /// with two locations and two maps yields four rows. Port and location names appear twice,
        /// once plain and once with the ReceivePort_ prefix. The text ends in 'WHERE ', so a
        /// condition must always follow it.
        /// </summary>
        internal const string ReceivePortRows = " FROM (SELECT " + Orchestrations + "rp.nvcName AS ReceivePortName, rl.Name AS ReceiveLocationName, " +
            "rp.nvcName AS ReceivePort_ReceivePortName, rl.Name AS ReceivePort_ReceiveLocationName, h.Name AS ReceivePort_HostName, " +
            "ad.Name AS ReceivePort_ReceiveLocationAdapter, rl.CustomCfg AS ReceivePort_ReceiveLocationAdapterDetail, " +
            "rl.InboundTransportURL AS ReceivePort_ReceiveLocationAddress, rpl.Name AS ReceivePort_ReceivePipeline, spl.Name AS ReceivePort_SendPipeline, " +
            "mi.FullName AS ReceivePort_MapName, m.indoc_docspec_name AS ReceivePort_InDoc, m.outdoc_docspec_name AS ReceivePort_OutDoc " +
            "FROM bts_receiveport rp JOIN bts_application app ON app.nID = rp.nApplicationID LEFT JOIN adm_ReceiveLocation rl ON rl.ReceivePortId = rp.nID " +
            "LEFT JOIN adm_Adapter ad ON ad.Id = rl.AdapterId LEFT JOIN adm_ReceiveHandler rh ON rh.Id = rl.ReceiveHandlerId LEFT JOIN adm_Host h ON h.Id = rh.HostId " +
            "LEFT JOIN bts_pipeline rpl ON rpl.Id = rl.ReceivePipelineId LEFT JOIN bts_pipeline spl ON spl.Id = rp.nSendPipelineId " +
            "LEFT JOIN bts_receiveport_transform t ON t.nReceivePortID = rp.nID LEFT JOIN bts_orchestration_port_binding b ON b.nReceivePortID = rp.nID " +
            Joins + ") ReceivePort WHERE ";

        /// <summary>
        /// Only the primary transport is joined (st.bIsPrimary = 1), so extra transports never add
        /// rows, but maps and bindings still multiply them. SendPort_MapDirection is NULL for a
        /// port with no transform row, because the CASE has no ELSE.
        /// </summary>
        internal const string SendPortRows = " FROM (SELECT " + Orchestrations + "sp.nvcName AS SendPortName, " +
            "sp.nvcName AS SendPort_SendPortName, sp.bDynamic AS SendPort_DynamicPort, h.Name AS SendPort_SendHandler, ad.Name AS SendPort_SendPortAdapter, " +
            "st.nvcTransportTypeData AS SendPort_SendPortAdapterDetail, st.nvcAddress AS SendPort_SendPortAddress, rpl.Name AS SendPort_ReceivePipeline, " +
            "spl.Name AS SendPort_SendPipeline, mi.FullName AS SendPort_MapName, CASE WHEN t.bReceive = 1 THEN 'Inbound' WHEN t.bReceive = 0 THEN 'Outbound' END " +
            "AS SendPort_MapDirection, m.indoc_docspec_name AS SendPort_InDoc, m.outdoc_docspec_name AS SendPort_OutDoc " +
            "FROM bts_sendport sp JOIN bts_application app ON app.nID = sp.nApplicationID " +
            "LEFT JOIN bts_sendport_transport st ON st.nSendPortID = sp.nID AND st.bIsPrimary = 1 LEFT JOIN adm_Adapter ad ON ad.Id = st.nTransportTypeId " +
            "LEFT JOIN adm_SendHandler sh ON sh.Id = st.nSendHandlerID LEFT JOIN adm_Host h ON h.Id = sh.HostId " +
            "LEFT JOIN bts_pipeline rpl ON rpl.Id = sp.nReceivePipelineID LEFT JOIN bts_pipeline spl ON spl.Id = sp.nSendPipelineID " +
            "LEFT JOIN bts_sendport_transform t ON t.nSendPortID = sp.nID LEFT JOIN bts_orchestration_port_binding b ON b.nSendPortID = sp.nID " +
            Joins + ") SendPort WHERE ";

        internal static string ReceivePorts { get { return "SELECT *" + ReceivePortRows + "ReceivePort.Orchestration_OrchestrationName = '@NAME'"; } }

        internal static string SendPorts { get { return "SELECT *" + SendPortRows + "SendPort.Orchestration_OrchestrationName = '@NAME'"; } }

        internal static string ReceiveArtifatc { get { return "SELECT *" + ReceivePortRows + "1 = 1@WHERE"; } }

        internal static string SendArtifacts { get { return "SELECT *" + SendPortRows + "1 = 1@WHERE"; } }

        /// <summary>
        /// A row matches when either document name equals either placeholder form. Both
        /// placeholders are quoted literals that are replaced in the text.
        /// </summary>
        internal static string SchemaReceive { get { return "SELECT *" + ReceivePortRows + "ReceivePort.InDoc IN ('@SCHEMAPURE', '@SCHEMAUND') OR ReceivePort.OutDoc IN ('@SCHEMAPURE', '@SCHEMAUND')"; } }

        internal static string SchemaSend { get { return "SELECT *" + SendPortRows + "SendPort.InDoc IN ('@SCHEMAPURE', '@SCHEMAUND') OR SendPort.OutDoc IN ('@SCHEMAPURE', '@SCHEMAUND')"; } }
    }
}

namespace Zalvofen.BizTalkNoS.Addin.Properties
{
    /// <summary>
    /// The project's resource strings: the critical dependencies SQL texts, the ports, maps,
    /// documents and pipelines of the applications other than the one named for [APPLICATION].
    /// </summary>
    internal static class Resources
    {
        internal static string CanNotCreateWindow { get { return Addin.Resources.CanNotCreateWindow; } }

        /// <summary>
        /// DISTINCT over these eight columns collapses the repeated rows that the joins of
        /// ReceivePortRows produce, such as one location and map seen once per orchestration
        /// binding. The columns are the unprefixed aliases from the derived table.
        /// </summary>
        internal static string CriticalDEPReceivePorts { get { return "SELECT DISTINCT ApplicationName, ReceivePortName, ReceiveLocationName, " +
            "MapName, InDoc, OutDoc, ReceivePipeline, SendPipeline" + Addin.Resources.ReceivePortRows + "ReceivePort.ApplicationName <> '[APPLICATION]'"; } }

        /// <summary>
        /// Works like the receive text but has no location column, since SendPortRows joins only
        /// the primary transport.
        /// </summary>
        internal static string CriticalDEPSendPorts { get { return "SELECT DISTINCT ApplicationName, SendPortName, MapName, InDoc, " +
            "OutDoc, ReceivePipeline, SendPipeline" + Addin.Resources.SendPortRows + "SendPort.ApplicationName <> '[APPLICATION]'"; } }
    }
}
