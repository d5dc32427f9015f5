/*
 * Defines three enums serialized as data contracts under one schema namespace: a send port's
 * reported state, the state monitoring expects of it, and an hourly or daily monitoring period.
 */
#region Using directives
using System.Xml.Serialization;
using System.Runtime.Serialization;

#endregion

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    //============================================================
    // Data Contracts
    //============================================================
    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0", Name = "PortStatus")]
    public enum PortStatus
    {
        /// <summary>
        /// With no Value given, EnumMember serializes each member by its name, so renaming a member
        /// changes the wire contract.
        /// </summary>
        [EnumMember]
        Bound = 0,
        [EnumMember]
        Started = 1,
        [EnumMember]
        Stopped = 2,
        [EnumMember]
        NotPresent = 3
    };




    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0", Name = "ExpectedMonitoringState")]
    public enum ExpectedMonitoringState
    {
        [EnumMember]
        Bound = 0,
        /// <summary>
        /// Numbers differ from PortStatus, so an integer cast of PortStatus.Started (1) lands on no
        /// named member here.
        /// </summary>
        [EnumMember]
        Started = 2,
        [EnumMember]
        Stopped = 3,
        [EnumMember]
        Ignore = 4,
        [EnumMember]
        Remove = 5
    };

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0", Name = "ProcessMonitoringType")]
    public enum ProcessMonitoringType
    {
        [EnumMember]
        Hourly = 0,
        [EnumMember]
        Daily = 1
    };

}
