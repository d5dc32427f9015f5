/*
 * Carries a throttling query for a host and server, with a direction and a from-to time window, as
 * a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [DataContract(Name = "GetThrottlingRequest", Namespace = "http://www.vendor.example/product/schemas/service/graphData/1.0")]
    public class GetThrottlingRequest : BaseRequest
    {
        /// <summary>
        /// A null hostName fails serialization, since it is required but not emitted; unordered
        /// members like this one are written before ordered ones.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = true)]
        public string hostName { get; set; }

        [DataMember(IsRequired = true)]
        public ThrottlingDirection throttlingType { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = true, Order = 2)]
        public string serverName { get; set; }
 
        [DataMember(IsRequired = true, Order = 3)] 
        public DateTime from { get; set; }

		[DataMember(IsRequired = true, Order = 4)] 
        public DateTime to { get; set; }
    }

	/// <summary>
	/// Members serialize by their names.
	/// </summary>
	[DataContract(Name = "ThrottlingDirection", Namespace = "http://www.vendor.example/product/schemas/entity/graphData/1.0")]
	public enum ThrottlingDirection
	{
        [EnumMember]
		Publishing,

        [EnumMember]
		Delivery,
	}
}
