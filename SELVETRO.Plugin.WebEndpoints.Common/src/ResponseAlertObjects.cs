/*
 * A serializable list of ResponseAlertObject items. Each element is written under the name
 * ResponseAlertObject, and the type adds nothing to List behavior.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    [CollectionDataContract(Name = "ResponseAlertObjects", Namespace = "http://www.vendor.example/monitor/schemas/plugin/WebEndpoint", ItemName = "ResponseAlertObject")]
    public class ResponseAlertObjects : List<ResponseAlertObject>
    {
    }
}
