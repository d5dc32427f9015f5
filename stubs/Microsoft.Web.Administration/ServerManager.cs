// Stand-in for Microsoft.Web.Administration (IIS management): the members the troubleshooter
// helpers call. There is no IIS here, so the server has no sites and no application pools: a name
// looked up by index gives null, as for a site or pool that does not exist.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Web.Administration
{
    public class ServerManager : IDisposable
    {
        public SiteCollection Sites { get; } = new SiteCollection();

        public ApplicationPoolCollection ApplicationPools { get; } = new ApplicationPoolCollection();

        public void Dispose()
        {
        }
    }

    public class SiteCollection : List<Site>
    {
        public Site this[string name]
        {
            get { return this.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class Site
    {
        public string Name { get; set; }

        public List<Application> Applications { get; } = new List<Application>();
    }

    public class Application
    {
        public string Path { get; set; }

        public string ApplicationPoolName { get; set; }

        public Configuration GetWebConfiguration()
        {
            return new Configuration();
        }
    }

    public class ApplicationPoolCollection : List<ApplicationPool>
    {
        public ApplicationPool this[string name]
        {
            get { return this.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    public class ApplicationPool
    {
        public string Name { get; set; }

        public string ManagedRuntimeVersion { get; set; }

        public bool Enable32BitAppOnWin64 { get; set; }

        public ProcessModel ProcessModel { get; } = new ProcessModel();
    }

    public class ProcessModel
    {
        public string UserName { get; set; }
    }

    public class Configuration
    {
        public ConfigurationSection GetSection(string sectionPath)
        {
            return new ConfigurationSection();
        }
    }

    public class ConfigurationElement
    {
        // There is no IIS configuration here: an element holds no attributes and no child elements.
        public ConfigurationAttribute GetAttribute(string attributeName)
        {
            throw new ArgumentException("Unrecognized attribute '" + attributeName + "'.");
        }

        public ConfigurationElementCollection GetCollection()
        {
            return new ConfigurationElementCollection();
        }
    }

    public class ConfigurationSection : ConfigurationElement
    {
    }

    public class ConfigurationElementCollection : List<ConfigurationElement>
    {
    }

    public class ConfigurationAttribute
    {
        public object Value { get; set; }
    }
}
