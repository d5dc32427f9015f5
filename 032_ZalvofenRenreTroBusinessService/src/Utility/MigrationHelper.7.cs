namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public partial class MigrationHelper
    {
    }
}
