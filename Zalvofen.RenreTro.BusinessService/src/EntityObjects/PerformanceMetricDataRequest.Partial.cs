using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DebuggerStepThrough]
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "PerformanceMetricDataRequest", Namespace = "http://schemas.vendor.example/renretro/schemas/entity/analytics/1.0")]
    public class PerformanceMetricDataRequest : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataField;
        private string environmentIdField;
        private DateTimeRange dateTimeRangeField;
        private Metric metricField;

        public ExtensionDataObject ExtensionData
        {
            get { return extensionDataField; }
            set { extensionDataField = value; }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string environmentId
        {
            get { return environmentIdField; }
            set { environmentIdField = value; }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 1)]
        public DateTimeRange dateTimeRange
        {
            get { return dateTimeRangeField; }
            set { dateTimeRangeField = value; }
        }

        [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 2)]
        public Metric metric
        {
            get { return metricField; }
            set { metricField = value; }
        }

        public PerformanceMetricDataRequest() { }
    }
}
