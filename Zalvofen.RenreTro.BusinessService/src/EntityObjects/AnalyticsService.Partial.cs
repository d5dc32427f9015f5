using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "AnalyticsService", Namespace = "http://schemas.vendor.example/renretro/schemas/entity/analytics/1.0")]
    public class AnalyticsService : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private string serviceNameField;
        private string serviceFriendlyNameField;
        private ChoiceYesNoUnknown isRunningField;
        private ChoiceYesNoUnknown isPausedField;
        private int pollingIntervalField;
        private ChoiceYesNoUnknown isLastExecutionSuccessfulField;
        private string lastExceptionField;
        private string descriptionField;
        private string startedDateTimeField;
        private string stoppedDateTimeField;
        private string lastExecutiongDateTimeField;

        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string serviceName
        {
            get { return serviceNameField; }
            set { serviceNameField = value; }
        }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string serviceFriendlyName
        {
            get { return serviceFriendlyNameField; }
            set { serviceFriendlyNameField = value; }
        }

        [DataMember(Order = 2)]
        public ChoiceYesNoUnknown isRunning
        {
            get { return isRunningField; }
            set { isRunningField = value; }
        }

        [DataMember(IsRequired = true, Order = 3)]
        public ChoiceYesNoUnknown isPaused
        {
            get { return isPausedField; }
            set { isPausedField = value; }
        }

        [DataMember(Order = 4)]
        public int pollingInterval
        {
            get { return pollingIntervalField; }
            set { pollingIntervalField = value; }
        }

        [DataMember(Order = 5)]
        public ChoiceYesNoUnknown isLastExecutionSuccessful
        {
            get { return isLastExecutionSuccessfulField; }
            set { isLastExecutionSuccessfulField = value; }
        }

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string lastException
        {
            get { return lastExceptionField; }
            set { lastExceptionField = value; }
        }

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string startedDateTime
        {
            get { return startedDateTimeField; }
            set { startedDateTimeField = value; }
        }

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public string stoppedDateTime
        {
            get { return stoppedDateTimeField; }
            set { stoppedDateTimeField = value; }
        }

        [DataMember(EmitDefaultValue = false, Order = 10)]
        public string lastExecutiongDateTime
        {
            get { return lastExecutiongDateTimeField; }
            set { lastExecutiongDateTimeField = value; }
        }

        public AnalyticsService()
        {
        }
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "AnalyticsServer", Namespace = "http://schemas.vendor.example/renretro/schemas/entity/analytics/1.0")]
    public class AnalyticsServer : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private string idField;
        private bool currentlyActiveField;
        private string lastLiveTimeField;
        private string registeredServerNameField;

        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string id
        {
            get { return idField; }
            set { idField = value; }
        }

        [DataMember(IsRequired = true, Order = 1)]
        public bool currentlyActive
        {
            get { return currentlyActiveField; }
            set { currentlyActiveField = value; }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public string lastLiveTime
        {
            get { return lastLiveTimeField; }
            set { lastLiveTimeField = value; }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string registeredServerName
        {
            get { return registeredServerNameField; }
            set { registeredServerNameField = value; }
        }

        public AnalyticsServer()
        {
        }
    }
}
