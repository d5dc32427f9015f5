// Scheduler data contracts (process/data monitor schedules, frequencies, results, BHM and backup schedules).

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SchedulerServiceResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class SchedulerServiceResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteMultipleDataMonitorSchedulesRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class DeleteMultipleDataMonitorSchedulesRequest : BaseRequest
    {
        private StringList scheduleIdsField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList scheduleIds
        {
            get
            {
                return this.scheduleIdsField;
            }
            set
            {
                this.scheduleIdsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteMultipleProcessMonitorSchedulesRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class DeleteMultipleProcessMonitorSchedulesRequest : BaseRequest
    {
        private StringList scheduleIdsField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList scheduleIds
        {
            get
            {
                return this.scheduleIdsField;
            }
            set
            {
                this.scheduleIdsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResetDataMonitorSchedulesRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class ResetDataMonitorSchedulesRequest : BaseRequest
    {
        private StringList scheduleIdsField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StringList scheduleIds
        {
            get
            {
                return this.scheduleIdsField;
            }
            set
            {
                this.scheduleIdsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageDataMonitorScheduleRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class ManageDataMonitorScheduleRequest : BaseRequest
    {
        private DataMonitorSchedule dataMonitorScheduleField;
        private ScheduleOperation operationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DataMonitorSchedule dataMonitorSchedule
        {
            get
            {
                return this.dataMonitorScheduleField;
            }
            set
            {
                this.dataMonitorScheduleField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ScheduleOperation operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageDataMonitorScheduleResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class ManageDataMonitorScheduleResponse : BaseResponse
    {
        private DataMonitorSchedule dataMonitorScheduleField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DataMonitorSchedule dataMonitorSchedule
        {
            get
            {
                return this.dataMonitorScheduleField;
            }
            set
            {
                this.dataMonitorScheduleField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageProcessMonitorScheduleRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class ManageProcessMonitorScheduleRequest : BaseRequest
    {
        private ProcessMonitorSchedule processMonitorScheduleField;
        private ScheduleOperation operationField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProcessMonitorSchedule processMonitorSchedule
        {
            get
            {
                return this.processMonitorScheduleField;
            }
            set
            {
                this.processMonitorScheduleField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ScheduleOperation operation
        {
            get
            {
                return this.operationField;
            }
            set
            {
                this.operationField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ManageProcessMonitorScheduleResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class ManageProcessMonitorScheduleResponse : BaseResponse
    {
        private ProcessMonitorSchedule processMonitorScheduleField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProcessMonitorSchedule processMonitorSchedule
        {
            get
            {
                return this.processMonitorScheduleField;
            }
            set
            {
                this.processMonitorScheduleField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetConsolidatedDataMonitorResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetConsolidatedDataMonitorResponse : BaseResponse
    {
        private ConsoliatedDataMonitorStatusesByDateRange dataMonitorStatusesField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ConsoliatedDataMonitorStatusesByDateRange dataMonitorStatuses
        {
            get
            {
                return this.dataMonitorStatusesField;
            }
            set
            {
                this.dataMonitorStatusesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataMonitorExecutionResultResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetDataMonitorExecutionResultResponse : BaseResponse
    {
        private DataMonitorResults resultsField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DataMonitorResults results
        {
            get
            {
                return this.resultsField;
            }
            set
            {
                this.resultsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataMonitoringStatisticsResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetDataMonitoringStatisticsResponse : BaseResponse
    {
        private DataMonitoringStatistics statisticsField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DataMonitoringStatistics statistics
        {
            get
            {
                return this.statisticsField;
            }
            set
            {
                this.statisticsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataMonitorScheduleListResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetDataMonitorScheduleListResponse : BaseResponse
    {
        private ScheduleBasicInfoList scheduleBasicInfoListField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ScheduleBasicInfoList scheduleBasicInfoList
        {
            get
            {
                return this.scheduleBasicInfoListField;
            }
            set
            {
                this.scheduleBasicInfoListField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataMonitorScheduleResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetDataMonitorScheduleResponse : BaseResponse
    {
        private DataMonitorSchedule dataMonitorScheduleField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DataMonitorSchedule dataMonitorSchedule
        {
            get
            {
                return this.dataMonitorScheduleField;
            }
            set
            {
                this.dataMonitorScheduleField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataMonitorStatusByDayResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetDataMonitorStatusByDayResponse : BaseResponse
    {
        private DataMonitorStatusesByDay statusesField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DataMonitorStatusesByDay statuses
        {
            get
            {
                return this.statusesField;
            }
            set
            {
                this.statusesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataMonitorStatusResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetDataMonitorStatusResponse : BaseResponse
    {
        private DataMonitorStatuses statusesField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DataMonitorStatuses statuses
        {
            get
            {
                return this.statusesField;
            }
            set
            {
                this.statusesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetProcessMonitorExecutionResultResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetProcessMonitorExecutionResultResponse : BaseResponse
    {
        private ProcessMonitorResults resultsField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProcessMonitorResults results
        {
            get
            {
                return this.resultsField;
            }
            set
            {
                this.resultsField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetProcessMonitorScheduleListResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetProcessMonitorScheduleListResponse : BaseResponse
    {
        private ScheduleBasicInfoList scheduleBasicInfoListField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ScheduleBasicInfoList scheduleBasicInfoList
        {
            get
            {
                return this.scheduleBasicInfoListField;
            }
            set
            {
                this.scheduleBasicInfoListField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetProcessMonitorScheduleResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetProcessMonitorScheduleResponse : BaseResponse
    {
        private ProcessMonitorSchedule processMonitorScheduleField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProcessMonitorSchedule processMonitorSchedule
        {
            get
            {
                return this.processMonitorScheduleField;
            }
            set
            {
                this.processMonitorScheduleField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetProcessMonitorStatusByDayResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetProcessMonitorStatusByDayResponse : BaseResponse
    {
        private ProcessMonitorStatusesByDay statusesField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProcessMonitorStatusesByDay statuses
        {
            get
            {
                return this.statusesField;
            }
            set
            {
                this.statusesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetProcessMonitorStatusResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/scheduler/1.0")]
    public partial class GetProcessMonitorStatusResponse : BaseResponse
    {
        private ProcessMonitorStatuses statusesField;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProcessMonitorStatuses statuses
        {
            get
            {
                return this.statusesField;
            }
            set
            {
                this.statusesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetMBVScheduleResponse", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class GetMBVScheduleResponse : BaseResponse
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateMBVScheduleRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class UpdateMBVScheduleRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RemoveBHMScheduleRequest", Namespace="http://www.zalvofen.co.uk/renretro/schemas/service/admin/1.0")]
    public partial class RemoveBHMScheduleRequest : BaseRequest
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DaySpecificFrequency", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0")]
    public partial class DaySpecificFrequency : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private int startDateField;
        private int startTimeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int startDate
        {
            get
            {
                return this.startDateField;
            }
            set
            {
                this.startDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int startTime
        {
            get
            {
                return this.startTimeField;
            }
            set
            {
                this.startTimeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WeeklyFrequency", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0")]
    public partial class WeeklyFrequency : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private int intervalField;
        private DayNames dayNamesField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int interval
        {
            get
            {
                return this.intervalField;
            }
            set
            {
                this.intervalField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DayNames dayNames
        {
            get
            {
                return this.dayNamesField;
            }
            set
            {
                this.dayNamesField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonthlyFrequency", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0")]
    public partial class MonthlyFrequency : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private MonthlySpecificFrequency specificField;
        private MonthlyRelativeFrequency relativeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public MonthlySpecificFrequency specific
        {
            get
            {
                return this.specificField;
            }
            set
            {
                this.specificField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public MonthlyRelativeFrequency relative
        {
            get
            {
                return this.relativeField;
            }
            set
            {
                this.relativeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonthlySpecificFrequency", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0")]
    public partial class MonthlySpecificFrequency : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private int dayField;
        private int monthField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int day
        {
            get
            {
                return this.dayField;
            }
            set
            {
                this.dayField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int month
        {
            get
            {
                return this.monthField;
            }
            set
            {
                this.monthField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MonthlyRelativeFrequency", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0")]
    public partial class MonthlyRelativeFrequency : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private MonthlyRelativeWeek nthDayOfWeekField;
        private DayName dayNameField;
        private int intervalField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public MonthlyRelativeWeek nthDayOfWeek
        {
            get
            {
                return this.nthDayOfWeekField;
            }
            set
            {
                this.nthDayOfWeekField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DayName dayName
        {
            get
            {
                return this.dayNameField;
            }
            set
            {
                this.dayNameField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int interval
        {
            get
            {
                return this.intervalField;
            }
            set
            {
                this.intervalField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SubDayFrequency", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0")]
    public partial class SubDayFrequency : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private bool isRecurringField;
        private int occursOnceField;
        private TimeFrequency occursEveryField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isRecurring
        {
            get
            {
                return this.isRecurringField;
            }
            set
            {
                this.isRecurringField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int occursOnce
        {
            get
            {
                return this.occursOnceField;
            }
            set
            {
                this.occursOnceField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TimeFrequency occursEvery
        {
            get
            {
                return this.occursEveryField;
            }
            set
            {
                this.occursEveryField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DayNames", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="dayName")]
    public class DayNames : System.Collections.Generic.List<DayName>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DataMonitorScheduleList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="dataMonitorSchedule")]
    public class DataMonitorScheduleList : System.Collections.Generic.List<DataMonitorSchedule>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ProcessMonitorScheduleList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="processMonitorSchedule")]
    public class ProcessMonitorScheduleList : System.Collections.Generic.List<ProcessMonitorSchedule>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ScheduleBasicInfoList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="scheduleBasicInfo")]
    public class ScheduleBasicInfoList : System.Collections.Generic.List<ScheduleBasicInfo>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ProcessMonitorPorts", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="processMonitorPort")]
    public class ProcessMonitorPorts : System.Collections.Generic.List<ProcessMonitorPort>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ProcessMonitorResults", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="processMonitorResult")]
    public class ProcessMonitorResults : System.Collections.Generic.List<ProcessMonitorResult>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DataMonitorResults", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="dataMonitorResult")]
    public class DataMonitorResults : System.Collections.Generic.List<DataMonitorResult>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DataMonitorTaskResultActions", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="dataMonitorTaskResultAction")]
    public class DataMonitorTaskResultActions : System.Collections.Generic.List<DataMonitorTaskResultAction>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProcessMonitorStatus", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0")]
    public partial class ProcessMonitorStatus : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string activityDateField;
        private ProcessMonitoringStatus monitorStatusField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string activityDate
        {
            get
            {
                return this.activityDateField;
            }
            set
            {
                this.activityDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProcessMonitoringStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                this.monitorStatusField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ProcessMonitorStatuses", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="processMonitorStatus")]
    public class ProcessMonitorStatuses : System.Collections.Generic.List<ProcessMonitorStatus>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ProcessMonitorStatusesByDay", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="processMonitorStatusByDay")]
    public class ProcessMonitorStatusesByDay : System.Collections.Generic.List<ProcessMonitorStatusByDay>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DataMonitorStatus", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0")]
    public partial class DataMonitorStatus : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private string activityDateField;
        private DataMonitoringStatus monitorStatusField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string activityDate
        {
            get
            {
                return this.activityDateField;
            }
            set
            {
                this.activityDateField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DataMonitoringStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                this.monitorStatusField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DataMonitorStatuses", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="dataMonitorStatus")]
    public class DataMonitorStatuses : System.Collections.Generic.List<DataMonitorStatus>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="DataMonitorStatusesByDay", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="dataMonitorStatusByDay")]
    public class DataMonitorStatusesByDay : System.Collections.Generic.List<DataMonitorStatusByDay>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ConsoliatedDataMonitorStatusesByDateRange", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="dataMonitorStatusByDateRange")]
    public class ConsoliatedDataMonitorStatusesByDateRange : System.Collections.Generic.List<DataMonitorStatusByDateRange>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ImportProcessMonitorResultList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="importProcessMonitorResult")]
    public class ImportProcessMonitorResultList : System.Collections.Generic.List<ImportProcessMonitorResult>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ImportDataMonitorResultList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="importDataMonitorResult")]
    public class ImportDataMonitorResultList : System.Collections.Generic.List<ImportDataMonitorResult>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ImportMappingResultList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="importMappingResult")]
    public class ImportMappingResultList : System.Collections.Generic.List<ImportMappingResult>
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ImportAlarmResultList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/scheduler/1.0", ItemName="importAlarmResult")]
    public class ImportAlarmResultList : System.Collections.Generic.List<ImportAlarmResult>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BHMSchedule", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BHMSchedule : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private DaysOfWeek daysOfWeekField;
        private TimeOfDays timeOfDaysField;
        private string selectedProfilesField;
        private string lastModifiedUserField;
        private string lastModifiedDomainField;
        private string lastModifiedDateTimeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DaysOfWeek daysOfWeek
        {
            get
            {
                return this.daysOfWeekField;
            }
            set
            {
                this.daysOfWeekField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TimeOfDays timeOfDays
        {
            get
            {
                return this.timeOfDaysField;
            }
            set
            {
                this.timeOfDaysField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string selectedProfiles
        {
            get
            {
                return this.selectedProfilesField;
            }
            set
            {
                this.selectedProfilesField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string lastModifiedUser
        {
            get
            {
                return this.lastModifiedUserField;
            }
            set
            {
                this.lastModifiedUserField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string lastModifiedDomain
        {
            get
            {
                return this.lastModifiedDomainField;
            }
            set
            {
                this.lastModifiedDomainField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string lastModifiedDateTime
        {
            get
            {
                return this.lastModifiedDateTimeField;
            }
            set
            {
                this.lastModifiedDateTimeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ScheduledBHMProfileList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName="scheduledBHMProfile")]
    public class ScheduledBHMProfileList : System.Collections.Generic.List<ScheduledBHMProfile>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BHMScheduledEnvironmentSetting", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BHMScheduledEnvironmentSetting : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private BizTalkEnvironmentSetting bizTalkEnvironmentSettingField;
        private string profileIdsField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BizTalkEnvironmentSetting bizTalkEnvironmentSetting
        {
            get
            {
                return this.bizTalkEnvironmentSettingField;
            }
            set
            {
                this.bizTalkEnvironmentSettingField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string profileIds
        {
            get
            {
                return this.profileIdsField;
            }
            set
            {
                this.profileIdsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="BHMScheduledEnvironmentList", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0", ItemName="bhmScheduledEnvironmentSetting")]
    public class BHMScheduledEnvironmentList : System.Collections.Generic.List<BHMScheduledEnvironmentSetting>
    {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackupJobSchedule", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/biztalkGroup/1.0")]
    public partial class BackupJobSchedule : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        private int timeLengthField;
        private BackupTimeUnit timeUnitField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int timeLength
        {
            get
            {
                return this.timeLengthField;
            }
            set
            {
                this.timeLengthField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BackupTimeUnit timeUnit
        {
            get
            {
                return this.timeUnitField;
            }
            set
            {
                this.timeUnitField = value;
            }
        }
    }
}
