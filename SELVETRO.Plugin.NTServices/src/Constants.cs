namespace SELVETRO.Plugin.NTServices
{
    internal class Constants
    {
        /// <summary>
        /// Log-on account shown when WMI returns no StartName for a service.
        /// </summary>
        internal const string DefaultNTServiceLogOnAs = "LocalSystem";
    }
}
