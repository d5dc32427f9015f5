/*
 * Builds the error, warning and information objects, either as single items or wrapped in a
 * one-item collection. Only the exception overloads differ. CreateError(Exception) always fills
 * stackTrace, while CreateBaseErrors(Exception) fills it only when the includeExceptionDetail app
 * setting is true.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System;
using System.Configuration;

namespace Zalvofen.RenreTro.BusinessService.Utility
{
    public class ErrorsWarningsHelper
    {

        public static BaseError CreateError(string description)
        {
            return new BaseError { description = description };
        }

        public static BaseError CreateError(Exception ex)
        {
            // The stack trace field gets ex.ToString(), which holds the exception type, message
            // and stack together; ex must not be null.
            return new BaseError { description = ex.Message, stackTrace = ex.ToString() };
        }

        public static BaseWarning CreateWarning(string description)
        {
            return new BaseWarning { description = description };
        }

        public static BaseWarnings CreateBaseWarnings(string description)
        {
            var baseWarning = new BaseWarning { description = description };
            // The collection initializer adds the one warning, so the result always holds exactly
            // one item.
            return new BaseWarnings() { baseWarning };
        }

        public static BaseInformation CreateInformation(string description)
        {
            return new BaseInformation { description = description };
        }

        public static BaseErrors CreateBaseErrors(string message)
        {
            var baseError = new BaseError { description = message };
            return new BaseErrors() { baseError };
        }

        public static BaseErrors CreateBaseErrors(Exception ex)
        {            
            var baseError = new BaseError { description = ex.Message };

            bool includeExceptionDetailInMessage = false;
            // A missing or empty setting leaves the detail off. Any value other than true or
            // false, ignoring case, makes Convert.ToBoolean throw a FormatException.
            string includeExceptionDetailAppSetting = ConfigurationManager.AppSettings["includeExceptionDetail"];
            if (!string.IsNullOrEmpty(includeExceptionDetailAppSetting))
            {
                includeExceptionDetailInMessage = Convert.ToBoolean(includeExceptionDetailAppSetting);
            }
            if (includeExceptionDetailInMessage)
            {
                baseError.stackTrace = ex.ToString();
            }
           
            return new BaseErrors() { baseError };
        }
    }
}
