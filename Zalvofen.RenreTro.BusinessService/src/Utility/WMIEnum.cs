/*
 * Internal enums for transports, instance kinds and status values. Both status enums start at 1,
 * so a default of 0 matches no member.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
  enum SendPortTransport
  {
    Primary,
    Secondary
  }

  enum ServiceInstanceType
  {
    ReceivePort,
    SendPort
  }

  enum OrchestrationStatus
  {
    Unbound = 1,
    Bound = 2,
    Stopped = 3,
    Started = 4,
  }

  enum PortStatus
  {
    Bound = 1,
    Stopped = 2,
    Started = 3
  }
}
