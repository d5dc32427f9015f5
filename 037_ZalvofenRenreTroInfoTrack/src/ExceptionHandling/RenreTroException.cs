using System;

namespace Zalvofen.RenreTro.BusinessService.ExceptionHandling
{
    /// <summary>
    /// Missing from the code base; written from its callers (CreateMailActivityImpl): an exception
    /// that carries the activity type, severity, key, source and details of a failure.
    /// </summary>
    public class RenreTroException : Exception
    {
        public RenreTroException(ExceptionActivityType activityType, ExceptionSeverityType severity, string key, string source, string message, string details, Exception innerException)
            : base(message, innerException)
        {
            ActivityType = activityType;
            Severity = severity;
            Key = key;
            Source = source;
            Details = details;
        }

        public ExceptionActivityType ActivityType { get; private set; }
        public ExceptionSeverityType Severity { get; private set; }
        public string Key { get; private set; }
        public string Details { get; private set; }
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
