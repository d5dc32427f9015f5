/*
 * Declares the anchor onclick delegate, which takes no arguments, returns bool and is marked for
 * COM type equivalence. All warnings are suppressed here.
 */
#pragma warning disable

namespace mshtml
{
    #region Event handler delegate declarations for mshtml.HTMLAnchorEvents

    [System.Runtime.InteropServices.TypeIdentifierAttribute("3050f1c5-98b5-11cf-bb82-00aa00bdce0b", "mshtml.HTMLAnchorEvents_onclickEventHandler")]
    public delegate bool HTMLAnchorEvents_onclickEventHandler();

    #endregion

}
