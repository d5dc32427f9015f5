/*
 * Declares the four expected monitoring states as a data-contract enum.
 */
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.ReceiveLocations.Common.EntityObjects
{
    [DataContract(Name = "ExpectedMonitoringState", Namespace = "http://schemas.vendor.example/plugin/Application/ReceiveLocations/1.0")]
    public enum ExpectedMonitoringState
    {
        /// <summary>
        /// Members serialize by name, so renaming one changes the wire value.
        /// </summary>
        [EnumMember]
        Enabled,
        [EnumMember]
        Disabled,
        [EnumMember]
        Ignore,
        [EnumMember]
        Remove
    }
}
