/*
 * Data contract that carries one column's name and its type, both as plain strings, across the
 * service boundary.
 */
using System.Runtime.Serialization;

namespace Zalvofen.RenreTro.BusinessService.WCFContracts
{
    /// <summary>
    /// filters
    /// </summary>
    [DataContract]
    public class ActivityColumn
    {
        [DataMember]
        public string ColumnName { get; set; }

        [DataMember]
        public string ColumnType { get; set; }
    }
}
