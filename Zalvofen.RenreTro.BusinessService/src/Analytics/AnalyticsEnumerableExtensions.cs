/*
 * Groups a sequence on several levels at once, returning a tree of GroupResult nodes. GroupByMany
 * applies the first key selector, then calls itself on each group with the remaining selectors.
 * Each node carries its key, count, items and its next level of subgroups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zalvofen.RenreTro.BusinessService.Analytics
{
    public class GroupResult
    {
        /// <summary>
        /// The key for the current group.
        /// In case of queries like p => new { p.Type }", Key will be the value of Type
        /// In case of queries like p => new { p.Type, p.Colour }", Key will be anonymous type of Type and Colour values.
        /// </summary>
        public object Key { get; set; }
        /// <summary>
        /// The number of elements in the current group
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// Set of elements of the current group
        /// </summary>
        public IEnumerable Items { get; set; } 
        /// <summary>
        /// Holds the next level of grouping; null at the deepest level because the recursion
        /// returns null once no selectors remain.
        /// </summary>
        public IEnumerable<GroupResult> SubGroups { get; set; }
    }
    public static class AnalyticsEnumerableExtensions
    {
        /// <summary>
        /// Example: items (A,red), (A,blue), (B,red) grouped by type then colour give A with Count
        /// 2 and subgroups red and blue of Count 1 each, and B with Count 1 and one subgroup red.
        /// Their subgroups are null.
        /// </summary>
        public static IEnumerable<GroupResult> GroupByMany<TElement>(this IEnumerable<TElement> elements, params Func<TElement, object>[] groupSelectors)
        {
            if (groupSelectors.Length > 0)
            {
                var selector = groupSelectors.First();
                var nextSelectors = groupSelectors.Skip(1).ToArray();
                // GroupBy and Select are deferred, so grouping, counting and recursion run again
                // each time the result is enumerated.
                return elements.GroupBy(selector).Select(g => new GroupResult
                {
                    Key = g.Key,
                    Count = g.Count(),
                    Items = g.AsEnumerable(),
                    SubGroups = g.GroupByMany(nextSelectors),
                });
            }
            return null;
        }
    }
}
