// Stand-in for the integration server's health monitor tool: a console program of the host, which is not
// rebuilt here. The monitor engine's BHM job (037 BHMActivityImpl) runs BHMTool.exe from the folder named by the
// BHM_TOOL_DIRECTORY global property, as
//     BHMTool.exe <management SQL instance> <management database> <profile file> <output folder>
// and reads what it writes into the output folder: Report.xml (the report, in the MBVReport form the product
// stores), Report.htm (the same as HTML) and QueryReport.xml (one element per row, values in attributes).
// Its only check is the one it can make from its arguments: that the group's management database answers.
// Exit code 0 when the report is written, 2 when the arguments or the profile file are wrong.
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace BHMTool
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 4 || !File.Exists(args[2]))
            {
                Console.Error.WriteLine("Usage: BHMTool.exe <management SQL instance> <management database> <profile file> <output folder>");
                return 2;
            }
            string server = args[0], database = args[1], profile = Path.GetFileNameWithoutExtension(args[2]), output = args[3];
            DateTime created = DateTime.UtcNow;
            Console.WriteLine("Profile {0}: checking management database {1} on {2}", profile, database, server);

            var headers = new[] { Tuple.Create("Profile", profile), Tuple.Create("Management SQL instance", server),
                                  Tuple.Create("Management database", database), Tuple.Create("Collected on", Environment.MachineName) };
            string connectionError = null;
            try
            {
                using (var connection = new SqlConnection(new SqlConnectionStringBuilder { DataSource = server, InitialCatalog = database, IntegratedSecurity = true, ConnectTimeout = 5 }.ConnectionString))
                {
                    connection.Open();
                }
            }
            catch (Exception ex)
            {
                connectionError = ex.Message;
            }
            Console.WriteLine(connectionError == null ? "Management database answered." : "Management database did not answer: " + connectionError);

            Directory.CreateDirectory(output);
            new XElement("MBVReport",
                new XElement("createdDateTime", created.ToString("yyyy-MM-ddTHH:mm:ssZ")),
                new XElement("header", headers.Select(h => new XElement("MBVHeader", new XElement("caption", h.Item1), new XElement("value", h.Item2)))),
                new XElement("errors", connectionError == null ? null :
                    new XElement("MBVError", new XElement("category", "Management database"), new XElement("caption", "Cannot connect to " + database + " on " + server), new XElement("value", connectionError))),
                new XElement("warnings"),
                new XElement("summary", new XElement("MBVSummary", new XElement("category", "Checks"), new XElement("caption", "Errors"), new XElement("value", connectionError == null ? "0" : "1"))))
                .Save(Path.Combine(output, "Report.xml"));

            new XElement("QueryReport",
                headers.Select(h => new XElement("Header", new XAttribute("Caption", h.Item1), new XAttribute("Value", h.Item2))),
                new XElement("ManagementDatabase", new XAttribute("Server", server), new XAttribute("Database", database), new XAttribute("Answered", connectionError == null)))
                .Save(Path.Combine(output, "QueryReport.xml"));

            File.WriteAllText(Path.Combine(output, "Report.htm"),
                "<html><body><h1>Health report: " + WebUtility.HtmlEncode(profile) + "</h1><table>"
                + string.Concat(headers.Select(h => "<tr><td>" + WebUtility.HtmlEncode(h.Item1) + "</td><td>" + WebUtility.HtmlEncode(h.Item2) + "</td></tr>"))
                + "</table><p>" + WebUtility.HtmlEncode(connectionError == null ? "No errors." : "Error: " + connectionError) + "</p></body></html>");
            return 0;
        }
    }
}
