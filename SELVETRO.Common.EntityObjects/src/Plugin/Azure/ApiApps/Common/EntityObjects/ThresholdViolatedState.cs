using System.Runtime.Serialization;


namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    /// <summary>
    /// Represents the status of API Apps threshold violation 
    /// </summary>
    [DataContract(Name = "ThresholdViolatedState", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public enum ThresholdViolatedState
    {
        /// <summary>
        /// Members carry no explicit values, so their integer values follow declaration order;
        /// reordering changes what stored numbers mean.
        /// </summary>
        [EnumMember]
        No,
        [EnumMember]
        Yes_Error,
        [EnumMember]
        Yes_Warning,
        [EnumMember]
        Unknown

    }

}
