using Zalvofen.RenreTro.Analytics.Interfaces;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.MappingActivity
{
    /// <summary>
    /// The job MappingActivity runs (missing from the first commit). Written from its caller only:
    /// the code base holds no mapping logic, so Initialize, Execute and Dispose do nothing.
    /// </summary>
    class MappingActivityImpl : IActivityImpl
    {
        public void Initialize()
        {
        }

        public void Execute()
        {
        }

        public void Dispose()
        {
        }
    }
}
