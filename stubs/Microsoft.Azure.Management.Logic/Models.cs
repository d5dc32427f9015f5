// Stand-in for Microsoft.Azure.Management.Logic.Models (Azure Logic Apps management SDK), which no registry serves.
// Only the members the code base calls (001, 002, 009, 032), typed as those callers use them.
using System;
using System.Collections.Generic;

namespace Microsoft.Azure.Management.Logic.Models
{
    public class WorkflowFilter { }

    public class Workflow
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
        public string State { get; set; }
        public string Version { get; set; }
        public string AccessEndpoint { get; set; }
        public DateTime? ChangedTime { get; set; }
    }

    public class WorkflowRun
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string Status { get; set; }
        public object Error { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
    }

    public class WorkflowRunAction
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string Status { get; set; }
        public object Error { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
    }

    public class WorkflowTrigger
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string State { get; set; }
        public string Status { get; set; }
        public string ProvisioningState { get; set; }
        public DateTime? CreatedTime { get; set; }
        public DateTime? ChangedTime { get; set; }
        public DateTime? LastExecutionTime { get; set; }
        public DateTime? NextExecutionTime { get; set; }
        public WorkflowTriggerRecurrence Recurrence { get; set; }
    }

    public class WorkflowTriggerRecurrence
    {
        public string Frequency { get; set; }
        public int? Interval { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string TimeZone { get; set; }
        public RecurrenceSchedule Schedule { get; set; }
    }

    public class RecurrenceSchedule
    {
        public IList<int> Minutes { get; set; }
        public IList<int> Hours { get; set; }
        public IList<int> MonthDays { get; set; }
        public IList<DayOfWeek?> WeekDays { get; set; }
        public IList<RecurrenceScheduleOccurrence> MonthlyOccurrences { get; set; }
    }

    public class RecurrenceScheduleOccurrence
    {
        public DayOfWeek? Day { get; set; }
        public int? Occurrence { get; set; }
    }

    public class WorkflowTriggerHistory
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string Status { get; set; }
        public string TrackingId { get; set; }
        public object Error { get; set; }
        public bool? Fired { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
    }

    public class WorkflowVersion
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string State { get; set; }
        public string Version { get; set; }
        public string AccessEndpoint { get; set; }
        public object Definition { get; set; }
        public DateTime? CreatedTime { get; set; }
        public DateTime? ChangedTime { get; set; }
    }

    /// <summary>
    /// These classes carry no members here, while the SDK's integration account types have Id,
    /// Name, Type and properties. Code built on this stub can only enumerate them, never read their
    /// fields.
    /// </summary>
    public class IntegrationAccount { }
    public class IntegrationAccountMap { }
    public class IntegrationAccountSchema { }
    public class IntegrationAccountPartner { }
    public class IntegrationAccountCertificate { }
}
