/*
 * Holds two string keys: one for an auto-correct count and one for a last execution time.
 */
namespace Zalvofen.RenreTro.Common.Database
{
    public class AutoCorrectConstant
    {
        public const string autoCorrectCount = "AUTOCORRECTCOUNT";
        public const string autoCorrectLastExecutionTime = "LASTEXECUTIONTIME";
    }
}
