using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Web;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// Labels put in front of the texts ESBManagementBusinessService shows to users.
    /// </summary>
    internal static class TranslateString
    {
        internal const string cInformation = "Information";
    }

    /// <summary>
    /// Writes the faults a search returned to a CSV file in the web application's Download\ESB folder
    /// and gives back the link to it.
    /// </summary>
    internal static class ESBManagementDataService
    {
        internal static string WriteToCSV(ESBFaults faults)
        {
            if (faults == null)
                return string.Empty;

            // One column per simple data member of ESBFault (strings, numbers, dates), in declaration order.
            System.Reflection.PropertyInfo[] columns = typeof(ESBFault).GetProperties()
                .Where(p => p.GetCustomAttribute<DataMemberAttribute>() != null && (p.PropertyType.IsValueType || p.PropertyType == typeof(string)))
                .ToArray();

            var csv = new StringBuilder();
            csv.AppendLine(string.Join(",", columns.Select(c => c.Name)));
            foreach (ESBFault fault in faults)
            {
                csv.AppendLine(string.Join(",", columns.Select(c => "\"" + Convert.ToString(c.GetValue(fault)).Replace("\"", "\"\"") + "\"")));
            }

            string fileName = Guid.NewGuid() + ".csv";
            string directory = Path.Combine(HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory, "Download", "ESB");
            Directory.CreateDirectory(directory);
            File.WriteAllText(Path.Combine(directory, fileName), csv.ToString(), Encoding.UTF8);

            // As for the other downloads: the site root is the request base URI without the service path.
            if (System.ServiceModel.Web.WebOperationContext.Current == null)
                return string.Empty;
            string baseUrl = System.ServiceModel.Web.WebOperationContext.Current.IncomingRequest.UriTemplateMatch.BaseUri.AbsoluteUri
                .Replace("Services.REST/ESBManagementService.svc", "");
            return string.Format("{0}Download/ESB/{1}", baseUrl, fileName);
        }
    }
}
