/*
 * Names seventeen audit operation kinds with implicit values, from Create at 0 to Disable at 16.
 */
namespace Zalvofen.RenreTro.BusinessService.Utility
{
  public enum RenreTroAuditOperation
  {
    Create,
    Update,
    Reset,
    Delete,
    Modify,
    Execute,
    Map,
    Unmap,
    Import,
    Activate,
    Deactivate,
    Remove,
    Add,
    Switch,
    Clone,
    Enable,
    Disable,
  }
}
