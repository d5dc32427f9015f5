/*
 * Selects Windows or SQL authentication for database query connections; WindowsAuthentication is
 * value 0 and so the default.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects
{
    [DataContract(Name = "AuthenticationMode", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseQuery")]
    public enum AuthenticationMode
    {
        [EnumMember]
        WindowsAuthentication,
        [EnumMember]
        SQLAuthentication
    }
}
