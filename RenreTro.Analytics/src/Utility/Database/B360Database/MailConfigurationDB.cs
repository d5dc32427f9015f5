/*
 * Reads the SMTP setting from the global properties table over the RENRETROCONNECTIONSTRING
 * connection, using the SettingValue of one row whose SettingKey equals
 * GlobalProperties.SMTP_SETTING. The stored text is XML-deserialized into an SMTPSetting, passed
 * through RenreTroCryptoGraphyHandler.DecryptServerObject and cast back, and null comes back when
 * no row matches.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.Utility;
using System;
using System.Data.SqlClient;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using XmlSerializerHelper = SELVETRO.Plugin.Common.XmlSerializerHelper;
using SqlTableNames = Zalvofen.RenreTro.BusinessService.Utility.SqlTableNames;
namespace Zalvofen.RenreTro.Analytics.Utility.Database.B360Database
{
    internal static class MailConfigurationDB
    {
        internal static SMTPSetting GetSmtpSettings()
        {
            using (var sqlConnection = new SqlConnection(Constants.RENRETROCONNECTIONSTRING))
            {
                sqlConnection.Open();

                using (SqlCommand sqlCommand = new SqlCommand(string.Format(@"SELECT TOP(1) [SettingValue] FROM {0} WHERE SettingKey = '{1}'", SqlTableNames.selvetro_admin_GlobalProperties, GlobalProperties.SMTP_SETTING), sqlConnection))
                {
                    Object result = sqlCommand.ExecuteScalar();

                    if (result == null)
                    {
                        return null;
                    }

                    // The cast back to SMTPSetting throws InvalidCastException if
                    // DecryptServerObject returns an object of any other type.
                    return (SMTPSetting)RenreTroCryptoGraphyHandler.DecryptServerObject(XmlSerializerHelper.Deserialize<SMTPSetting>(result.ToString()));
                }
            }
        }
    }
}
