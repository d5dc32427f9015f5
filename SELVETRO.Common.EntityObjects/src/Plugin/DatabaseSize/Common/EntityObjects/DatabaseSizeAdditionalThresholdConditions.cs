/*
 * A list of DatabaseSizeAdditionalThresholdCondition serialized in the DatabaseSize namespace,
 * where the collection and each item share the name DatabaseSizeAdditionalThresholdConditions.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.DatabaseSize.Common.EntityObjects
{
    [CollectionDataContract(Name = "DatabaseSizeAdditionalThresholdConditions", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseSize", ItemName = "DatabaseSizeAdditionalThresholdConditions")]
    public class DatabaseSizeAdditionalThresholdConditions : List<DatabaseSizeAdditionalThresholdCondition>
    { }
}
