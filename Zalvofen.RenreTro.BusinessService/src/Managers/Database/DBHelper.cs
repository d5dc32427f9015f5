using System.Linq;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    /// <summary>
    /// Small helpers for values read from the databases.
    /// </summary>
    internal static class DBHelper
    {
        /// <summary>
        /// The same entries with leading and trailing white space removed.
        /// </summary>
        internal static StringList TrimAll(StringList values)
        {
            var trimmed = new StringList();
            trimmed.AddRange(values.Select(value => value.Trim()));
            return trimmed;
        }
    }
}
