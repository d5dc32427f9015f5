/*
 * Named list of strings, usable wherever a List<string> is accepted.
 */
using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public class StringCollection : List<string>
    {
    }
}
