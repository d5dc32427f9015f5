/*
 * Holds permission and SQL authentication states, and a user name with its isGMSAAccount flag.
 */
namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public enum PermissionStatus
    {
        Good,
        Error,
        Warning,
        Unknown,
        /// <summary>
        /// Ok equals Good and NotOk equals Error, so each pair compares equal and cannot be told
        /// apart.
        /// </summary>
        Ok = Good,
        NotOk = Error
    }

    public enum SqlAuthenticationMode
    {
        Integrated,
        Mixed,
        Unknown
    }

    public class ValidateUser
    {
        public string userName { get; set; }

        public bool isGMSAAccount { get; set; }
    }
}
