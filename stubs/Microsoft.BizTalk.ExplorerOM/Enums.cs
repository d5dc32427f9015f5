// Stand-in for the integration server's SDK (Microsoft.BizTalk.ExplorerOM): the enumerations, with
// the members the code uses.
using System;

namespace Microsoft.BizTalk.ExplorerOM
{
    public enum Status { NotApplicable, Stopped, PartiallyStarted, Started }

    public enum PortStatus { Bound, Stopped, Started }

    /// <summary>
    /// The callers name an orchestration's states both ways: Unenlisted is Unbound, and Enlisted
    /// (bound, not running) is what they call Bound and Stopped.
    /// </summary>
    public enum OrchestrationStatus
    {
        Unenlisted,
        Enlisted,
        Started,
        Unbound = Unenlisted,
        Bound = Enlisted,
        Stopped = Enlisted
    }

    public enum AuthenticationType { NotRequired, RequiredDropMessage, RequiredKeepMessage }

    public enum HostType { None, InProcess, Isolated }

    public enum OperationType { None, OneWay, RequestResponse, SolicitResponse, Notification }

    public enum PipelineType { Unknown, Receive, Send, Transform, ReceivePipeline, SendPipeline, ReceiveOrchestration }

    public enum SchemaType { Document, Property }

    [Flags]
    public enum TrackingTypes
    {
        BeforeReceivePipeline = 1,
        AfterReceivePipeline = 2,
        BeforeSendPipeline = 4,
        AfterSendPipeline = 8,
        TrackPropertiesBeforeReceivePipeline = 16,
        TrackPropertiesAfterReceivePipeline = 32,
        TrackPropertiesBeforeSendPipeline = 64,
        TrackPropertiesAfterSendPipeline = 128
    }

    [Flags]
    public enum OrchestrationTrackingTypes
    {
        None = 0,
        ServiceStartEnd = 1,
        MessageSendReceive = 2,
        InboundMessageBody = 4,
        OutboundMessageBody = 8,
        OrchestrationEvents = 16,
        TrackPropertiesForIncomingMessages = 32,
        TrackPropertiesForOutgoingMessages = 64
    }

    [Flags]
    public enum PipelineTrackingTypes
    {
        None = 0,
        ServiceStartEnd = 1,
        MessageSendReceive = 2,
        InboundMessageBody = 4,
        OutboundMessageBody = 8,
        PipelineEvents = 16
    }
}
