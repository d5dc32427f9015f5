/*
 * Describes one group in a grouping result: its key, item count, the items, and nested groups of
 * the same type.
 */
using System.Collections.Generic;
using System.Collections;
using System.Web;

namespace Zalvofen.RenreTro.BusinessService.V2.Analytics
{
    public class GroupResult
    {
        public object Key { get; set; }
        public int Count { get; set; }
        public IEnumerable Items { get; set; }
        public IEnumerable<GroupResult> SubGroups { get; set; }
    }
}
