// Stand-in for the mshtml primary interop assembly: the HTML document and anchor interfaces the VS
// add-in (042) hooks its report links with. Plain interfaces; the real ones are COM interfaces that
// Internet Explorer's document implements.
using System.Collections;

namespace mshtml
{
    public interface HTMLDocument
    {
        IEnumerable links { get; }
    }

    public interface HTMLAnchorElement
    {
        object onclick { get; set; }

        string href { get; }
    }
}
