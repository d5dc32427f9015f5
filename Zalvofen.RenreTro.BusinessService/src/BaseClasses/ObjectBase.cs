namespace Zalvofen.RenreTro.BusinessService.BaseClasses
{
    /// <summary>
    /// Common root type for business-service objects; it declares no members of its own.
    /// </summary>
    public class ObjectBase
    {
    }
}
