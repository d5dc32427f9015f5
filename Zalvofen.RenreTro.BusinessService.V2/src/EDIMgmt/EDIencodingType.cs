using System;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIEncodingType enumerator
    /// The EDIEncodingType enumerator provides the different EDIEncodingType values
    /// </summary>
    [Flags]
    public enum EDIEncodingType
    {
        /// <summary>
        /// EDI EncodingType X12
        /// </summary>
        X12=0,

        /// <summary>
        /// EDI EncodingType EDIFACT
        /// </summary>
        EDIFACT=1
    }
}
