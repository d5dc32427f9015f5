/*
 * Defines four analytics service responses as WCF data contracts, each extending BaseResponse,
 * whose members serialize ahead of the derived ones. All share one XML namespace, so changing it
 * changes the contract clients see. Members marked EmitDefaultValue = false are left out when
 * null.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Namespace = "http://www.acme.example/renretro/schemas/service/analyticsService/1.0")]
    public class GetAnalyticsServicesResponse : BaseResponse
    {
        /// <summary>
        /// Members without an Order are written before ordered ones, so this precedes
        /// analyticsServiceHealth.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public AnalyticsServices analyticsServices { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public AnalyticsServiceHealth analyticsServiceHealth { get; set; }
    }

    [DataContract(Namespace = "http://www.acme.example/renretro/schemas/service/analyticsService/1.0")]
    public class GetPerformanceMetricsResponse : BaseResponse
    {
        /// <summary>
        /// Neither member has an Order, so they serialize alphabetically, environmentId first.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string environmentId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public MetricItems performanceMetrics { get; set; }
    }

    [DataContract(Namespace = "http://www.acme.example/renretro/schemas/service/analyticsService/1.0")]
    public class GetThrottlingErrorsResponse : BaseResponse
    {
        [DataMember(EmitDefaultValue = false)]
        public ThrottlingCollectionErrors errorList { get; set; }

        /// <summary>
        /// Sent even when zero, unlike the optional errorList.
        /// </summary>
        [DataMember]
        public int totalErrors { get; set; }
    }

    [DataContract(Namespace = "http://www.acme.example/renretro/schemas/service/analyticsService/1.0")]
    public class GetThrottlingDataResponse : BaseResponse
    {
        /// <summary>
        /// Written first, then hostName through graphPoints by their Order values 1 to 4.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string serverName { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public string hostName { get; set; }

        /// <summary>
        /// Sent even at its default value, since EmitDefaultValue is not turned off.
        /// </summary>
        [DataMember(Order = 2)]
        public ThrottlingType throttlingType { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public ThrottlingErrors throttlingErrors { get; set; }

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public GraphPoints graphPoints { get; set; }
    }
}
