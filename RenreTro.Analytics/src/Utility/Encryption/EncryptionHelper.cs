using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.Analytics.Utility.Encryption
{
    /// <summary>
    /// Server-side encryption of values compared with encrypted database columns; hands
    /// on to RenreTroAES.
    /// </summary>
    internal static class EncryptionHelper
    {
        internal static string Encrypt(string value)
        {
            return new RenreTroAES().EncryptToString(value);
        }
    }
}
