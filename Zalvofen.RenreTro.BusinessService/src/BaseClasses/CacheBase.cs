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
