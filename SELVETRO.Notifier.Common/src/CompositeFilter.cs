/*
 * Plain data holder for a filter, made of a filter descriptor collection plus three string fields,
 * filled in through the empty constructor and the property setters.
 */
namespace SELVETRO.Notifier.Common
{
    public class CompositeFilter
    {
        public string ExtensionData { get; set; }
        public string CompositeFilterCollection { get; set; }
        public FilterDescriptorCollection FilterDescriptorCollection { get; set; }
        public string CompositFilterLogicalOperator { get; set; }

        public CompositeFilter()
        {

        }
    }
}
