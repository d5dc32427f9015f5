// Stand-in for Microsoft.ServiceBus.Messaging.EntityStatus (Azure Service Bus client), which no registry serves.
// Values as the callers use them: 010 casts it to the topics' ExpectedMonitoringState (Active, Disabled, .., SendDisabled).
namespace Microsoft.ServiceBus.Messaging
{
    public enum EntityStatus
    {
        Active = 0,
        Disabled = 1,
        SendDisabled = 3
    }
}
