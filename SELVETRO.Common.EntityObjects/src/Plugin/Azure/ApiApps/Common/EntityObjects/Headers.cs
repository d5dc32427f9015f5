/*
 * A list of Header items, written as a collection contract named Headers whose items are also
 * named Headers, under the web endpoint namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SELVETRO.Plugin.WebEndpoints.Common.EntityObjects;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [CollectionDataContractAttribute(Name = "Headers", ItemName = "Headers", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint")]
    public class Headers : List<Header>
    {

    }
}
