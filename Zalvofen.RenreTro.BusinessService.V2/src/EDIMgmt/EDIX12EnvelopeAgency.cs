using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDIX12EnvelopeAgency enumerator
    /// The EDIX12EnvelopeAgency enumerator provides the different EDIX12EnvelopeAgency values
    /// </summary>
    internal enum EDIX12EnvelopeAgency
    {
        /// <summary>
        /// The single letter is both the member name and the start of the description, and it is
        /// followed by the agency name.
        /// </summary>
        [Description("T-Transportation Data Coordinating Committee (TDCC)")]
        T = 0,

        [Description("X-Accredited Standards Committee X12 ")]
        X = 1
    }
}
