/*
 * Declares a parameterless delegate type that clears unused attachments and returns a list of
 * strings.
 */
using System.Collections.Generic;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.PurgeDataSvc
{
    internal delegate List<string> ClearUnusedAttachmentsOp();
}
