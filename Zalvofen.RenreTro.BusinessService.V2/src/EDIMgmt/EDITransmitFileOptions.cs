using System.ComponentModel;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the EDITransmitFileOptions enumerator
    /// The EDITransmitFileOptions enumerator provides the different EDITransmitFileOptions values
    /// </summary>
    internal enum EDITransmitFileOptions
    {
        /// <summary>
        /// Tells whether the transmitted file name is entered or generated.
        /// </summary>
        [Description("SpecifyFileName")]
        SpecifyFileName = 0,

        [Description("AutogenerateFileName")]
        AutogenerateFileName = 1
    }
}
