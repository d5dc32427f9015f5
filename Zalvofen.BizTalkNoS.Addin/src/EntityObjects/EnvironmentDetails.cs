using System.Xml.Serialization;

namespace Zalvofen.BizTalkNoS.EntityObjects
{
    /// <summary>
    /// One environment of the add-in's settings file (Config\BizTalkNoSSettings.xml). The list is
    /// written by XmlSerializer, so each item is an Environment element under ArrayOfEnvironment.
    /// </summary>
    [XmlType("Environment")]
    public class EnvironmentDetails
    {
        public string EnvironmentName { get; set; }
        public string BizTalkServer { get; set; }
        public string ConfigurationDatabase { get; set; }
        public string ApplicationName { get; set; }
        public bool IsCurrentEnvironment { get; set; }
        public bool beVerbose { get; set; }
        public bool IsDynamicNavigationSelection { get; set; }
        public bool IsDynamicNavigationFeature { get; set; }
    }
}
