/*
 * Declares a list of SendPortGroup objects that the data contract serializer writes as a named
 * collection, each item under a sendPortGroup element, with no added behavior.
 */
namespace SELVETRO.Plugin.App.SendPortGroups.Common.EntityObjects
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [CollectionDataContract(Namespace = "http://www.vendor.example/monitor/schemas/plugin/Application/SendPortGroups/1.0", Name = "SendPortGroupCollection", ItemName = "sendPortGroup")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
    public class SendPortGroupCollection : List<SendPortGroup>
    {
    }
}
