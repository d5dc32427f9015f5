using System;

namespace Zalvofen.RenreTro.BusinessService.V2.EDIMgmt
{
    /// <summary>
    /// Creates the DispositionModifierEXType enumerator
    /// The DispositionModifierEXType enumerator provides the different DispositionModifierEXType values
    /// </summary>
    [Flags]
    public enum DispositionModifierEXType
    {
        /// <summary>
        /// Disposition ModifierEXType NotValued
        /// </summary>
        NotValued =1,

        /// <summary>
        /// Disposition ModifierEXType Error
        /// </summary>
        Error =2,

        /// <summary>
        /// Disposition ModifierEXType Warning
        /// </summary>
        Warning =3
    }
}
