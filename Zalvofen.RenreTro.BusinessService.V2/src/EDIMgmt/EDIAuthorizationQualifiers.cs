/*
 * Lists the authorization information qualifiers. Each member carries a Description whose text is
 * the code, a hyphen and a label. The member value is a plain int, so the two-digit code with its
 * leading zero, such as "01" for value 1, exists only in that text.
 */
using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIAuthorizationQualifiers enumerator
    /// The EDIAuthorizationQualifiers enumerator provides the different EDIAuthorizationQualifiers values
    /// </summary>
    internal enum EDIAuthorizationQualifiers
    {
        /// <summary>
        /// Values run from 0 to 8 with no gaps, so every int in that range casts to a named member.
        /// </summary>
        [Description("00-No Authorization Information Present")]
        NoAuthorization = 0,

        [Description("01-UCS Communications ID")]
        UCSCommunicationsId = 1,

        [Description("02-EDX Communications ID")]
        EDXCommunicationsId = 2,

        [Description("03-Additional Data Identification")]
        AdditionalDataId = 3,

        [Description("04-Rail Communications ID")]
        RailCommunicationId = 4,

        [Description("05-Department of Defense (DoD) Communication Identifier")]
        DoDCommunicationsId = 5,

        [Description("06-United States Federal Government Communications Identifier")]
        USFederalGovernmentCommunicationsId = 6,

        [Description("07-Truck Communications ID")]
        TruckCommunicationsId = 7,

        [Description("08-Ocean Communications ID")]
        OceanCommunicationsId = 8
    }
}
