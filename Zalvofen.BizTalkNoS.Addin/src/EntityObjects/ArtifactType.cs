namespace Zalvofen.BizTalkNoS.EntityObjects
{
    /// <summary>
    /// Kind of a BizTalk artifact. The solution item kinds read from file extensions (lower case) and
    /// the report and catalog names of the same kind share one value: orch is Orchestration; map is
    /// Map, Transform and ADF; schema is Schema and SchemaAny; pipeline is Pipeline and BTSPipeline.
    /// The reflector sorts its lists by value: orchestrations, transforms, schemas, pipelines.
    /// </summary>
    public enum ArtifactType
    {
        undef,
        none,
        Invalid,
        orch,
        Orchestration = orch,
        map,
        Map = map,
        Transform = map,
        ADF = map,
        schema,
        Schema = schema,
        SchemaAny = schema,
        pipeline,
        Pipeline = pipeline,
        BTSPipeline = pipeline,
        ReceivePort,
        ReceivePorts,
        SendPort,
        SendPorts,
        ReceiveLocation,
        Host,
        Project,
        Solution
    }

}
