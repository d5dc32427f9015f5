/*
 * Declares four list types that serialize as named XML collections. Each derives from List of one
 * alert item type. CollectionDataContract sets the element name of the collection and of every
 * item, so a StatusAlertObjects with two entries is written as a StatusAlertObjects element
 * holding two StatusAlertObject elements.
 */
namespace SELVETRO.Plugin.WebEndpoints.Common.EntityObjects
{
    using System.Runtime.Serialization;

    [CollectionDataContract(Name = "StatusAlertObjects", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint", ItemName = "StatusAlertObject")]
    public class StatusAlertObjects : System.Collections.Generic.List<StatusAlertObject>
    {
    }

    /// <summary>
    /// These classes add no members, so ordinary List rules apply: duplicates and null entries are
    /// allowed and are kept in insertion order when written.
    /// </summary>
    [CollectionDataContract(Name = "KeywordAlertObjects", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint", ItemName = "KeywordAlertObject")]
    public class KeywordAlertObjects : System.Collections.Generic.List<KeywordAlertObject>
    {
    }

    [CollectionDataContract(Name = "XmlAlertObjects", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint", ItemName = "XmlAlertObject")]
    public class XmlAlertObjects : System.Collections.Generic.List<XmlAlertObject>
    {
    }

    [CollectionDataContract(Name = "JsonAlertObjects", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/WebEndpoint", ItemName = "JsonAlertObject")]
    public class JsonAlertObjects : System.Collections.Generic.List<JsonAlertObject>
    {
    }
}
