using System;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the DispositionModifierEXTypeDescription enumerator
    /// The DispositionModifierEXTypeDescription enumerator provides the different DispositionModifierEXTypeDescription values
    /// </summary>
    [Flags]
    public enum DispositionModifierEXTypeDescription
    {
        /// <summary>
        /// Disposition ModifierEXTypeDescription NotValued
        /// </summary>
        NotValued = 1,

        /// <summary>
        /// Disposition ModifierEXTypeDescription AuthenticationFailed
        /// </summary>
        AuthenticationFailed =2,

        /// <summary>
        /// Disposition ModifierEXTypeDescription DecryptionFailed
        /// </summary>
        DecryptionFailed=3,

        /// <summary>
        /// Disposition ModifierEXTypeDescription InsufficientMessageSecurity
        /// </summary>
        InsufficientMessageSecurity=4,

        /// <summary>
        /// Disposition ModifierEXTypeDescription IntegrityCheckFailed
        /// </summary>
        IntegrityCheckFailed=5,

        /// <summary>
        /// Disposition ModifierEXTypeDescription UnexpectedProcessingError
        /// </summary>
        UnexpectedProcessingError=6
    }
}
