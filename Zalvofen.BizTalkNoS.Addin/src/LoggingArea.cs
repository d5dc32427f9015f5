/*
 * Three logging areas with default values: General 0, Artifact 1, Metrics 2.
 */
namespace Zalvofen.BizTalkNoS.Addin
{
    public enum LoggingArea
    {
        General,
        Artifact,
        Metrics
    }
}
