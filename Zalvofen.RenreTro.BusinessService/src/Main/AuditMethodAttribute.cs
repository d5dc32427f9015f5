using System;

namespace Zalvofen.RenreTro.BusinessService.Administration
{
    /// <summary>
    /// Marks a service method with the text its audit entry carries (AdminBusinessService.3).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AuditMethodAttribute : Attribute
    {
        public string AuditDescription { get; set; }
    }
}
