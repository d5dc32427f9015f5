using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDITimeOptions enumerator
    /// The EDITimeOptions enumerator provides the different EDITimeOptions values
    /// </summary>
    internal enum EDITimeOptions
    {
        /// <summary>
        /// Gives the unit of a time interval, shown in the description.
        /// </summary>
        [Description("Hour(s)")]
        Hours = 0,

        [Description("Minute(s)")]
        Minutes = 1
    }
}
