using System.Reflection;
using Xunit;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace RenreTro.Tests
{
    public class BusinessQueryTests
    {
        // A message-box search reaches the product database (the environment, the licence) before it builds its
        // query, so the rule it rests on is checked at the query builder (internal to the business layer): a
        // suspended-instances search offers exactly the two suspended statuses as values for its status filter.
        [Fact]
        public void SuspendedInstancesSearchOffersOnlyTheSuspendedStatuses()
        {
            var builderType = typeof(QueryRequest).Assembly.GetType("Zalvofen.RenreTro.BusinessService.Query.QueryBuilder", true);
            object builder = System.Activator.CreateInstance(builderType, BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { new BizTalkEnvironmentSetting() }, null);
            MethodInfo getValues = builderType.GetMethod("GetValueListForProperty", BindingFlags.Instance | BindingFlags.NonPublic);

            var values = (ValueList)getValues.Invoke(builder, new object[] { QueryType.SuspendedServiceInstances, "Instance Status", false });

            Assert.Equal(new[] { "Suspended (Non-Resumable)", "Suspended (Resumable)" }, values);
        }
    }
}
