/*
 * Serializable list of send ports, each written under the element name "sendPort".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.App.SendPorts.Common.EntityObjects
{
    [CollectionDataContract(Name = "SendPortCollection", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/Application/SendPorts/1.0", ItemName = "sendPort")]
    public class SendPortCollection : List<SendPort>
    {
    }
}
