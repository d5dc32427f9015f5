using System;

namespace Zalvofen.RenreTro.BusinessService.ExceptionHandling
{
    /// <summary>
    /// A job's failure (CreateMailActivityImpl), wrapped
    /// once with the method it came from as its source (nothing reads the activity type, severity, key or details).
    /// </summary>
    public class RenreTroException : Exception
    {
        public RenreTroException(ExceptionActivityType activityType, ExceptionSeverityType severity, string key, string source, string message, string details, Exception innerException)
            : base(message, innerException)
        {
            Source = source;
        }
    }

    public enum ExceptionActivityType
    {
        ServiceActivity
    }

    public enum ExceptionSeverityType
    {
        Critical
    }
}
