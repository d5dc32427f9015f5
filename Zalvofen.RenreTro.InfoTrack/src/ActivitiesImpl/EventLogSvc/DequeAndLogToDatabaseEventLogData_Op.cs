/*
 * Declares a parameterless, void-returning delegate type for the dequeue-and-log-to-database
 * operation.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.EventLogSvc
{
    internal delegate void DequeAndLogToDatabaseEventLogDataOp();
}
