/*
 * Proxy choice for FTP connections: none, SOCKS 4 or SOCKS 5; each Description matches its member
 * name and None is value 0.
 */
using System.Runtime.Serialization;
using System.ComponentModel;


namespace SELVETRO.Plugin.Folder.FTP.Common.EntityObjects
{
    [DataContract(Name = "FirewallProxyType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum FirewallProxyType
    {
        [EnumMember]
        [Description("None")]
        None,
        [EnumMember]
        [Description("Socks_4")]
        Socks_4 ,
        [EnumMember]
        [Description("Socks_5")]
        Socks_5,
    }
}
