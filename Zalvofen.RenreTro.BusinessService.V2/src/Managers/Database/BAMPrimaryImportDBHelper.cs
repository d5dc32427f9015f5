/*
 * Builds the text shown for an AS2 message's MDN state from raw tracking-row values. A valued
 * disposition modifier type takes precedence, then the MDN disposition type, then the resend
 * status, and last the stored MDN processing status. Enum values become text through keys of the
 * form "EnumTypeName_MemberName" looked up in StringResources.
 */
using System;
using System.Data;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.V2.EDIMgmt;
using Zalvofen.RenreTro.BusinessService.V2.Managers.Database;

namespace Zalvofen.RenreTro.BusinessService.V2.Managers.Database
{
    public static class BAMPrimaryImportDbHelper
    {
        #region Get disposition value

        /// <summary>
        /// This function returns disposition type based upon mdn processing event
        /// </summary>
        /// <param name="objDispositionModifierExtType"></param>
        /// <param name="objDispositionModifierExtDescription"></param>
        /// <param name="objMdnDispositionType"></param>
        /// <param name="resendStatus"></param>
        /// <param name="mdnProcessingStatus"></param>
        /// <returns></returns>
        public static string GetMDNProcessingStatus(Object objDispositionModifierExtType, Object objDispositionModifierExtDescription, Object objMdnDispositionType, string resendStatus, string mdnProcessingStatus)
        {
            string displayMdnDispositionStatus = string.Empty;
            DispositionModifierEXType dispositionModifierExtType = DispositionModifierEXType.NotValued;
            DispositionModifierEXTypeDescription dispositionModifierExtDescription = DispositionModifierEXTypeDescription.NotValued;

            // A DBNull cell leaves NotValued in place; Enum.Parse accepts either the member name
            // or its numeric text.
            if (!DBNull.Value.Equals(objDispositionModifierExtType))
                dispositionModifierExtType = (DispositionModifierEXType)Enum.Parse(typeof(DispositionModifierEXType), objDispositionModifierExtType.ToString());
            if (dispositionModifierExtType != DispositionModifierEXType.NotValued)
            {
                if (!DBNull.Value.Equals(objDispositionModifierExtDescription))
                    dispositionModifierExtDescription = (DispositionModifierEXTypeDescription)Enum.Parse(typeof(DispositionModifierEXTypeDescription), objDispositionModifierExtDescription.ToString());

                // Example: type Error with description DecryptionFailed gives "Error: Decryption
                // failed"; a DBNull description stays NotValued, whose text is empty, so the
                // result is "Error: ".
                displayMdnDispositionStatus = GetEnumValueString((int)dispositionModifierExtType, typeof(DispositionModifierEXType))
                    + ": " + GetEnumValueString((int)dispositionModifierExtDescription, typeof(DispositionModifierEXTypeDescription));
            }
            else
            {
                if (!DBNull.Value.Equals(objMdnDispositionType))
                {
                    displayMdnDispositionStatus = GetEnumValueString((int)Enum.Parse(typeof(MdnProcessingStatus), objMdnDispositionType.ToString()), typeof(MdnProcessingStatus));
                }
                else
                {
                    // An empty or null resend status falls back to mdnProcessingStatus, which must
                    // parse as an MdnProcessingStatus member; a resend status of
                    // "ResendAttemptsExhausted" selects the attempts-exceeded text, and any other
                    // non-empty value selects the duration-exceeded text.
                    displayMdnDispositionStatus = string.IsNullOrEmpty(resendStatus) ? GetEnumValueString((int)Enum.Parse(typeof(MdnProcessingStatus), mdnProcessingStatus), typeof(MdnProcessingStatus)) :
                        resendStatus == StringResources.GetString("AS2DBResendStatusAttemptsExceeded") ?
                        StringResources.GetString("MdnProcessingStatus_ResendAttemptsExhausted") : StringResources.GetString("MdnProcessingStatus_ResendTimeout");
                }
            }

            return displayMdnDispositionStatus;
        }
        #endregion

        #region Get enum values based upon string
        private static string GetEnumValueString(int enumValue, Type enumType)
        {
            // Parsing the number's invariant text and calling ToString yields the member name; a
            // number with no matching member yields its digits, which match no key.
            return GetEnumValueString(Enum.Parse(enumType, enumValue.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat)).ToString(), enumType);
        }
        private static string GetEnumValueString(string enumValueName, Type enumType)
        {
            string returnString = String.Empty;
            try
            {
                // An unmatched key makes GetString return an empty string rather than throw.
                String resourceKey = enumType.Name + "_" + enumValueName;
                returnString = StringResources.GetString(resourceKey);
            }
            catch (ArgumentException)
            {
                // If the lookup throws ArgumentException, the bare member name is shown.
                returnString = enumValueName;
            }
            return returnString;
        }
        #endregion
    }
}
