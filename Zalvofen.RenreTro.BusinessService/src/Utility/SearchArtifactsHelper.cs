/*
 * Fixed status and type labels for artifact search, grouped as one nested struct per artifact
 * kind, each holding static strings.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
    class SearchArtifactsHelper
    {
        internal struct OrchestrationStatusList
        {
            internal static string Started = "Started";
            internal static string Stopped = "Stopped";
            internal static string Unenlisted = "Unenlisted";
            internal static string Orphaned = "Orphaned";

        }
        internal struct SendPortStatusList
        {
            internal static string Started = "Started";
            internal static string Stopped = "Stopped";
            internal static string Unenlisted = "Unenlisted";
            internal static string Orphaned = "Orphaned";

        }
        /// <summary>
        /// Receive locations use Enabled and Disabled where orchestrations and send ports use
        /// Started and Stopped, so a status label that fits one kind may not exist for another.
        /// </summary>
        internal struct ReceiveLocationStatusList
        {
            internal static string Enabled = "Enabled";
            internal static string Disabled = "Disabled";
            internal static string Orphaned = "Orphaned";

        }
        internal struct PipelineTypesList
        {

            internal static string Receive = "Receive";
            internal static string Send = "Send";

        }
        internal struct SchemaTypesList
        {

            internal static string Property = "Property";
            internal static string Document = "Document";

        }
    }
}
