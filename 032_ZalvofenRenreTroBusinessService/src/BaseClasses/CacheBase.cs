using RenreTro.Model.Generic;
using RenreTro.Model.Search.SearchV2;
using RenreTro.Model.Statistics;
using RenreTro.Model.Monitoring;
using RenreTro.Model.Settings;
using RenreTro.StatisticsReport.Trigger;
using Zalvofen.Log;

namespace Zalvofen.RenreTro.BusinessService.BaseClasses
{
    /// <summary>
    /// Base for cache-holding managers; adds only a key prefix to what ObjectBase carries.
    /// </summary>
    public class CacheBase : ObjectBase
    {
        public string BaseKeyPrefix { get; set; }
    }
}
