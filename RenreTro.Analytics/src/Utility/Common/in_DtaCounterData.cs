/*
 * One collected counter value, tied to an expanded counter id and the time it was collected.
 */
using System;
namespace Zalvofen.RenreTro.Analytics.Utility.Common
{
    internal class in_DtaCounterData
    {
        internal int PerfCounterExpandedId { get; set; }
        /// <summary>
        /// Stored as a decimal, so collected counter values keep their exact decimal digits.
        /// </summary>
        internal decimal Value { get; set; }
        internal DateTime CollectedDateTime { get; set; }
    }
}
