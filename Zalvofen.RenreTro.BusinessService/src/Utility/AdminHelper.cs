/*
 * Checks ESB portal settings by contacting each configured endpoint and opening the ESB database,
 * and returns one success flag per item plus the collected error messages. ValidatePortalSetting
 * runs each non-empty URL through IsValidUrl and the connection string through
 * IsValidDatabaseConnection. Both helpers return false with a message instead of throwing for the
 * exception types they catch. All flags start false, so a blank URL leaves its flag false and adds
 * no message, while a blank connection string is reported as an error.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Data.SqlClient;
using System.Net;
using System.Text;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    internal class AdminHelper
    {
        internal static ESBPortalSettingValidationResult ValidatePortalSetting(ESBPortalSetting esbPortalSetting)
        {
            string exceptionDetail = string.Empty;

            // Messages are appended with no separator, so two failures such as a bad URL and a
            // failed login end up as one continuous string.
            StringBuilder exceptions = new StringBuilder();
            ESBPortalSettingValidationResult validationResult = new ESBPortalSettingValidationResult
            {
                isEsbDbConnectionGood = false,
                isEsbSoapOnRampUrlGood = false,
                isEsbWcfOnRampUrlGood = false,
                isEsbItinerarySoapOnRampUrlGood = false,
                isEsbItineraryWcfOnRampUrlGood = false,
                isEsbHTTPReceiveLocationUrlGood = false,
                exceptionDetail = string.Empty
            };

            // A URL is optional: when it is empty its check is skipped, its flag stays false and
            // no message is added.
            if (!string.IsNullOrEmpty(esbPortalSetting.esbSoapUrl))
            {
                if (IsValidUrl(esbPortalSetting.esbSoapUrl, out exceptionDetail))
                    validationResult.isEsbSoapOnRampUrlGood = true;
                else
                    exceptions.Append(exceptionDetail);
            }
            if (!string.IsNullOrEmpty(esbPortalSetting.esbWcfUrl))
            {
                if (IsValidUrl(esbPortalSetting.esbWcfUrl, out exceptionDetail))
                    validationResult.isEsbWcfOnRampUrlGood = true;
                else
                    exceptions.Append(exceptionDetail);
            }
            if (!string.IsNullOrEmpty(esbPortalSetting.esbItinerarySoapUrl))
            {
                if (IsValidUrl(esbPortalSetting.esbItinerarySoapUrl, out exceptionDetail))
                    validationResult.isEsbItinerarySoapOnRampUrlGood = true;
                else
                    exceptions.Append(exceptionDetail);
            }
            if (!string.IsNullOrEmpty(esbPortalSetting.esbItineraryWcfUrl))
            {
                if (IsValidUrl(esbPortalSetting.esbItineraryWcfUrl, out exceptionDetail))
                    validationResult.isEsbItineraryWcfOnRampUrlGood = true;
                else
                    exceptions.Append(exceptionDetail);
            }
            if (!string.IsNullOrEmpty(esbPortalSetting.esbHTTPReceiveLocationUrl))
            {
                if (IsValidUrl(esbPortalSetting.esbHTTPReceiveLocationUrl, out exceptionDetail))
                    validationResult.isEsbHTTPReceiveLocationUrlGood = true;
                else
                    exceptions.Append(exceptionDetail);
            }
            // The connection string is the only required setting, so it alone produces a message
            // when it is empty.
            if (!string.IsNullOrEmpty(esbPortalSetting.esbDBConnectionString))
            {
                if (IsValidDatabaseConnection(esbPortalSetting.esbDBConnectionString, out exceptionDetail))
                    validationResult.isEsbDbConnectionGood = true;
                else
                    exceptions.Append(exceptionDetail);
            }
            else
                exceptions.Append("ESB Database Connection String is mandatory, supplied value is null or empty");

            // An empty result here means the connection string was supplied and every supplied
            // item passed its check.
            validationResult.exceptionDetail=exceptions.ToString();

            return validationResult;
        }

        private static bool IsValidUrl(string urlString, out string urlException)
        {
            try
            {
                // Create throws UriFormatException for malformed text and NotSupportedException
                // for an unregistered scheme. GetResponse throws WebException when the request
                // fails, including for HTTP error statuses. Other exception types are not caught
                // and reach the caller.
                WebRequest webRequest = WebRequest.Create(urlString);
                // The request carries the credentials of the identity the process runs as.
                webRequest.UseDefaultCredentials = true;
                // The response is disposed at once and its body is never read; reaching the
                // endpoint with a success status is all that counts.
                using (WebResponse webResponse = webRequest.GetResponse())
                {
                }
                urlException = string.Empty;
                return true;
            }
            catch (Exception ex) when (ex is WebException || ex is UriFormatException || ex is NotSupportedException)
            {
                urlException = ex.Message;
                return false;
            }
        }

        private static bool IsValidDatabaseConnection(string connectionString, out string connectionException)
        {
            // The message is assigned before the try so the out value is set on the success path
            // as well.
            connectionException = string.Empty;
            try
            {
                // The constructor throws ArgumentException for a malformed connection string, and
                // Open throws SqlException when the server or login fails. The using block closes
                // the connection even after a successful open.
                using (var connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    return true;
                }
            }
            catch (Exception ex) when (ex is SqlException || ex is ArgumentException)
            {
                connectionException = ex.Message;
                return false;
            }
        }
    }
}
