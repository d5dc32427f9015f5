namespace SELVETRO.Plugin.Azure.LogicApps
{
    /// <summary>
    /// Logic Apps Operations that can be performed
    /// </summary>
    public enum LogicAppOperation
    {
        /// <summary>
        /// Members are implicitly numbered from 0, so reordering changes their values.
        /// </summary>
        Enabled,
        Disabled,
        Run,
        Delete
    }
}
