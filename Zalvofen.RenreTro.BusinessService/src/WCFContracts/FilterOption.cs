/*
 * Data contract response that pairs a column name with a list of option strings, alongside
 * whatever fields BaseResponse contributes.
 */
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// Returns the Filters
    /// </summary>
    [DataContract]
    public class FilterOption : BaseResponse
    {
        [DataMember]
        public string ColumnName { get; set; }

        [DataMember]
        public List<string> Options { get; set; }
    }
}
