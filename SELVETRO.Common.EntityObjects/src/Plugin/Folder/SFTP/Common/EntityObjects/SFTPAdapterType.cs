/*
 * Selects which SFTP adapter is in use; SFTP is value 0 and the default for unset fields.
 */
using System.Runtime.Serialization;


namespace SELVETRO.Plugin.Folder.SFTP.Common.EntityObjects
{
    [DataContract(Name = "SFTPAdapterType", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin")]
    public enum SFTPAdapterType
    {
        [EnumMember]
        SFTP,
        [EnumMember]
        nsoftware,
    }
}
