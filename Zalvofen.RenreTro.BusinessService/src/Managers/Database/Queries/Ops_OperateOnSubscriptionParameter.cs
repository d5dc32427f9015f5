/*
 * Plain data holders with internal fields and no behavior of their own. One groups Guid and int
 * values with a maximum match count. One pairs a property id and comparison with a value and group
 * and subscription ids. One pairs a property id with an untyped value.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database.Queries
{
    internal class ops_OperateOnSubscriptionParameter
    {
        internal Guid accessorGuid;
        internal Guid instanceId;
        internal int subscriptionType;
        internal int subscriptionTypeOperator;
        internal Guid serviceType;
        internal int serviceTypeOpeartor;
        internal int maxMatches;
    }

    internal class ops_SubscriptionPredicates
    {
        internal string propId;
        internal PredicateComparison predicateComparison;
        internal string value;
        internal string predicateGroupId;
        internal string subscriptionId;
    }

    internal class PredicateValue
    {
        internal string propId;
        internal object value;
    }
}
