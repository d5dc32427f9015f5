/*
 * Collection contract that writes a list of Issue objects, naming each element issue.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Notifier.Common
{
    [CollectionDataContract(Name = "Issues", Namespace = "http://www.zalvofen.example/renretro/schemas/entity/alert/1.0",
            ItemName = "issue")]
    public class Issues : List<Issue>
    {
    }
}
