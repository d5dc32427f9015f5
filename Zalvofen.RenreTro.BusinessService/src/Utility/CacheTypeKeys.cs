/*
 * Holds one assembly-internal cache key string as a compile-time constant and has no other
 * members.
 */
using System.Configuration.Provider;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
  public struct CacheTypeKeys
  {
    internal const string KB_SERVICEINSTANCES = "Zalvofen.RenreTro.BusinessService.Managers.Database.B360Database.KnowledgebaseDb::GetServiceInstanceTags{}()";
  }
}
