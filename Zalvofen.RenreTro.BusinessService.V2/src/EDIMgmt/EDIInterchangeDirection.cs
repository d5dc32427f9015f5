using System;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIInterchangeDirection enumerator
    /// The EDIInterchangeDirection enumerator provides the different EDIInterchangeDirection values
    /// </summary>
    [Flags]
    public enum EDIInterchangeDirection
    {
        /// <summary>
        /// EDI Interchange Direction of Receive
        /// </summary>
        Receive = 1,

        /// <summary>
        /// EDI Interchange Direction of Send
        /// </summary>
        Send = 2
    }
}
