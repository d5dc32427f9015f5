/*
 * Maps fixed keys to English display text through one switch, with no resource file behind it.
 * Most keys follow the "EnumTypeName_MemberName" form built by BAMPrimaryImportDbHelper, and a few
 * are standalone labels or comparison values.
 */
using System.Web.Configuration;
using System.Resources;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.Database
{
    internal static class StringResources
    {
        /// <summary>
        /// Matches are exact and case-sensitive. A null key or any unlisted key falls to default
        /// and returns an empty string, so callers cannot tell a missing key from one mapped to
        /// empty text.
        /// </summary>
        internal static string GetString(string paramName)
        {
            string success = string.Empty;
            switch (paramName)
            {
                case ("AS2JournalStatus_ResendSuccess"):
                    success = "Resend successful";
                    break;
                // Empty text here makes a modifier type with no description render as the type
                // name followed by ": ".
                case ("DispositionModifierEXTypeDescription_NotValued"):
                    success = "";
                    break;
                case ("AckProcessingStatus_Generated"):
                    success = "Generated";
                    break;
                case ("DisplayAckStatusCode_Processed"):
                    success = "Processed";
                    break;
                case ("DispositionModifierEXTypeDescription_InsufficientMessageSecurity"):
                    success = "Insufficient message security";
                    break;
                case ("DispositionModifierEXTypeDescription_AuthenticationFailed"):
                    success = "Authentication failed";
                    break;
                // The MdnProcessingStatus entries read as acknowledgement states: Failed shows as
                // a rejection, Processed as an acceptance, and Expected and NotExpected as
                // processed with or without a pending MDN.
                case ("MdnProcessingStatus_Failed"):
                    success = "Acknowledged - Rejected";
                    break;
                case ("MdnProcessingStatus_All"):
                    success = "All";
                    break;
                // Not display text: BAMPrimaryImportDbHelper compares a row's resend status with
                // this value to choose between the two "Not acknowledged" messages further down.
                case ("AS2DBResendStatusAttemptsExceeded"):
                    success = "ResendAttemptsExhausted";
                    break;
                case ("AS2ResendReportResendCount"):
                    success = "Number of resends";
                    break;
                case ("AS2JournalStatus_ResendFailed"):
                    success = "Resend failed";
                    break;
                case ("AS2SignatureChoiceSigned"):
                    success = "Signed";
                    break;
                case ("DispositionModifierEXType_Error"):
                    success = "Error";
                    break;
                case ("DispositionModifierEXType_Warning"):
                    success = "Warning";
                    break;
                case ("DispositionModifierEXTypeDescription_IntegrityCheckFailed"):
                    success = "Integrity check failed";
                    break;
                case ("MdnProcessingStatus_Processed"):
                    success = "Acknowledged - Processed";
                    break;
                case ("AckProcessingStatus_NotExpected"):
                    success = "Not Expected";
                    break;
                case ("MdnProcessingStatus_Expected"):
                    success = "Processed - MDN pending";
                    break;
                case ("MdnProcessingStatus_NotExpected"):
                    success = "Processed - MDN not expected";
                    break;
                case ("AS2ResendStatus"):
                    success = "Event";
                    break;
                case ("DispositionModifierEXTypeDescription_UnexpectedProcessingError"):
                    success = "Unexpected processing error";
                    break;
                case ("AS2JournalStatus_OriginalSendFailed"):
                    success = "Original send failed";
                    break;
                // These two entries are looked up by literal key when a resend status is present,
                // rather than built from an enum member name.
                case ("MdnProcessingStatus_ResendAttemptsExhausted"):
                    success = "Not acknowledged - Resend attempts exceeded";
                    break;
                case ("MdnProcessingStatus_ResendTimeout"):
                    success = "Not acknowledged - Resend duration exceeded";
                    break;
                case ("AckProcessingStatus_Sent"):
                    success = "Sent";
                    break;
                case ("DispositionModifierEXTypeDescription_DecryptionFailed"):
                    success = "Decryption failed";
                    break;
                case ("AS2ResendReportRetryCount"):
                    success = "Number of retries";
                    break;
                case ("AS2JournalStatus_ResendTimeout"):
                    success = "Resend duration exceeded";
                    break;
                // Unlisted keys leave success as the empty string it started with.
                default:
                    break;
            }
            return success;
        }
     
    }
}
