/*
 * Turns raw MDN-related column values from a SQL row into a display string, choosing one source by
 * precedence and resolving enum values to localized text. GetMDNProcessingStatus picks the source.
 * The two GetEnumValueString overloads turn an enum value into a resource key of the form
 * TypeName_MemberName, and fall back to the bare member name when the lookup throws
 * ArgumentException.
 */
using Zalvofen.RenreTro.BusinessService.EDIMgmt;
using Zalvofen.RenreTro.BusinessService.V2.EDIMgmt;
using Zalvofen.RenreTro.BusinessService.V2.Managers.Database;
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;

namespace Zalvofen.RenreTro.BusinessService.Managers.Database
{
    public static class BAMPrimaryImportDbHelper
    {
        /// <summary>
        /// Formats the number invariantly and lets Enum.Parse map it back to a member. A number
        /// with no defined member still parses: a value of 3 not defined in MdnProcessingStatus
        /// gives the name "3" and the key "MdnProcessingStatus_3".
        /// </summary>
        private static string GetEnumValueString(int enumValue, Type enumType)
        {
            return GetEnumValueString(Enum.Parse(enumType, enumValue.ToString(CultureInfo.InvariantCulture.NumberFormat)).ToString(), enumType);
        }

        private static string GetEnumValueString(string enumValueName, Type enumType)
        {
            string enumValueString = string.Empty;

            // An ArgumentException from the resource lookup makes the display text fall back to
            // the member name itself; any other exception propagates to the caller.
            try
            {
                enumValueString = StringResources.GetString(enumType.Name + "_" + enumValueName);
            }
            catch (ArgumentException)
            {
                enumValueString = enumValueName;                
            }

            return enumValueString;
        }

        /// <summary>
        /// Get MDNProcessingStatus for the given sql data object values
        /// </summary>
        /// <returns>MDN Processing status string</returns>
        public static string GetMDNProcessingStatus(object objDispositionModifierExtType, object objDispositionModifierExtDescription, object objMdnDispositionType, string resendStatus, string mdnProcessingStatus)
        {
            string modifierValueString = string.Empty;

            DispositionModifierEXType dispositionModifierExType = DispositionModifierEXType.NotValued;
            DispositionModifierEXTypeDescription dispositionModifierExTypeDescription = DispositionModifierEXTypeDescription.NotValued;

            // DBNull keeps the NotValued default. Any other value is parsed through ToString, by
            // name or number, and an unrecognized name throws ArgumentException.
            if (!DBNull.Value.Equals(objDispositionModifierExtType)) dispositionModifierExType = (DispositionModifierEXType)Enum.Parse(typeof(DispositionModifierEXType), objDispositionModifierExtType.ToString());

            // Precedence runs as follows: a valued modifier extension type wins, then the
            // disposition type, then the resend status, and only then the raw processing status.
            // The description defaults to NotValued when its column is DBNull, so the result still
            // has the form "type: description".
            if (dispositionModifierExType != DispositionModifierEXType.NotValued)
            {
                if (!DBNull.Value.Equals(objDispositionModifierExtDescription)) dispositionModifierExTypeDescription = (DispositionModifierEXTypeDescription)Enum.Parse(typeof(DispositionModifierEXTypeDescription), objDispositionModifierExtDescription.ToString());

                modifierValueString = GetEnumValueString((int)dispositionModifierExType, typeof(DispositionModifierEXType)) + ": " + GetEnumValueString((int)dispositionModifierExTypeDescription, typeof(DispositionModifierEXTypeDescription));
            }
            else if (!DBNull.Value.Equals(objMdnDispositionType))
            {
                modifierValueString = GetEnumValueString((int)Enum.Parse(typeof(MdnProcessingStatus), objMdnDispositionType.ToString()), typeof(MdnProcessingStatus));
            }
            else
            {
                // With no resend status, mdnProcessingStatus must name or number an
                // MdnProcessingStatus member; null throws ArgumentNullException.
                if (String.IsNullOrEmpty(resendStatus))
                {
                    modifierValueString = GetEnumValueString((int)Enum.Parse(typeof(MdnProcessingStatus), mdnProcessingStatus), typeof(MdnProcessingStatus));
                }
                else
                {
                    // A resend status equal to the attempts-exceeded resource text maps to the
                    // exhausted message. Any other non-empty value maps to the timeout message.
                    modifierValueString = resendStatus == StringResources.GetString("AS2DBResendStatusAttemptsExceeded") ? StringResources.GetString("MdnProcessingStatus_ResendAttemptsExhausted") : StringResources.GetString("MdnProcessingStatus_ResendTimeout");
                }
            }

            return modifierValueString;
        }

       
    }
}
