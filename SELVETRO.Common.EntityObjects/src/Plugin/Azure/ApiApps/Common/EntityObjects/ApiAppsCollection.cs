/*
 * Defines a list of AzureApiApps that data contract serialization writes as ApiAppsCollection,
 * with each entry as an apiApps element.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.Azure.ApiApps.Common.EntityObjects
{
    [CollectionDataContract(Name = "ApiAppsCollection",
        Namespace = "http://schemas.example/plugin/AzureServices/ApiApps/1.0",
        ItemName = "apiApps")]
    public class ApiAppsCollection : List<AzureApiApps>
    {
        public ApiAppsCollection() { }
    }
}
