/*
 * Holds a single public string constant and has no other members.
 */
using System.Configuration.Provider;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
  public struct DBCacheSection
  {
    public const string NTUserGroup = "NTUSERGROUP";
  }
}
