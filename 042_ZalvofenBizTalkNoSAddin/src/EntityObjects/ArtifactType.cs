namespace Zalvofen.BizTalkNoS.EntityObjects
{
    /// <summary>
    /// Kind of a BizTalk artifact. The lower-case members are the solution item kinds read from file
    /// extensions; the others are the report and catalog kinds.
    /// </summary>
    public enum ArtifactType
    {
        undef,
        none,
        orch,
        schema,
        map,
        pipeline,
        Invalid,
        Orchestration,
        Transform,
        Schema,
        Pipeline,
        Map,
        SchemaAny,
        BTSPipeline,
        ReceivePort,
        ReceivePorts,
        SendPort,
        SendPorts,
        ReceiveLocation,
        Host,
        ADF,
        Project,
        Solution
    }

}
