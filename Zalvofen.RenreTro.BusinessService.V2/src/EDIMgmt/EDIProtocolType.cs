namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIProtocolType enumerator
    /// The EDIProtocolType enumerator provides the different EDIProtocolType values
    /// </summary>
    internal enum EDIProtocolType
    {
        /// <summary>
        /// Tells AS2 transport apart from plain EDI; the number is the stored value.
        /// </summary>
        AS2 = 0,

        EDI = 1
    }
}
