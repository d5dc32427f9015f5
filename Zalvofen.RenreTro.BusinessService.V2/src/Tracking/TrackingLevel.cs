namespace Zalvofen.RenreTro.BusinessService.V2.Tracking
{
    /// <summary>
    /// Tracking state names the V2 TrackingManager writes into the tracking lists (as text).
    /// </summary>
    public enum TrackingLevel
    {
        Tracked,
        NotTracked,
        PartiallyTracked,
        FullyTracked,
        NoReceivePorts,
        NoSendPorts,
        NoSchemas,
        NoOrchestrations,
        NoPipelines,
        NoRules
    }

    /// <summary>
    /// State of a rule policy as the V2 TrackingManager reads it from the rule store.
    /// </summary>
    public enum BREPolicyStatus
    {
        Unpublished,
        Published,
        Applied
    }
}
