namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIISAllUsage enumerator
    /// The EDIISAllUsage enumerator provides the different EDIISAllUsage values
    /// </summary>
    internal enum EDIISAllUsage
    {
        /// <summary>
        /// Two usage options; the number is the stored value.
        /// </summary>
        Standard = 0,

        Repetition = 1
    }
}
