using AdminDb = Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.AdminDb;

namespace RenreTro.Web.DataAccess
{
    /// <summary>
    /// Server settings the portal pages read; the values live in the business layer's global properties.
    /// </summary>
    public static class ServerUpdateDA
    {
        public static bool IsLiveFeedEnabled()
        {
            bool isEnabled;
            return bool.TryParse(AdminDb.GetLiveFeedIsEnabled(), out isEnabled) && isEnabled;
        }
    }
}
