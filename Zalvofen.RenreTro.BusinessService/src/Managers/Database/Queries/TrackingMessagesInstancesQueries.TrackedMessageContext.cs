using System;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    internal partial class TrackingMessagesInstancesQueries
    {
        /// <summary>
        /// The context properties and part names of a tracked message, read from the context file that
        /// MSBTS_TrackedMessageInstance2.SaveToFile writes (&lt;message id&gt;_context.xml) into a temporary folder.
        /// Returns null when the message is not found.
        /// </summary>
        private MessageContextProperties ops_LoadTrackedMessageContext(Guid messageId, int spoolId, out MessagePartNames partNames)
        {
            return MessagesInstancesQueries.LoadSavedContext(environmentSettings, "MSBTS_TrackedMessageInstance2", messageId, out partNames);
        }
    }
}
