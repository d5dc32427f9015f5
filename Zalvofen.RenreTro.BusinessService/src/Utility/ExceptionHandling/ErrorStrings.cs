/*
 * Message templates for String.Format: the 2ARGS name takes {0} for the user and {1} for the view,
 * the 1ARG name takes {0} for the view, and the last two have no placeholders.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility.ExceptionHandling
{
    internal struct ErrorStrings
    {
        internal static string BAM_VIEW_NO_PERMISSIOM_2ARGS = "Supplied user {0} do not have permission on the view {1}";
        internal static string BAM_VIEW_DOES_NOT_EXISTS_1ARG = "Supplied View name '{0}' does not exists.";
        internal static string BAM_NOT_CONFIGURED = "BAM not configured for this environment.";
        internal static string SERVER_DOWLOAD_PATH = "Server download path either not found nor accessible.";
    }
}
