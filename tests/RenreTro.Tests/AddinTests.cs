/*
 * Runs the add-in's rules without Visual Studio: artifact reflection over a freshly compiled
 * assembly, licence-key parsing, the gateway's activation XML, the kind given to each solution
 * file extension, and the dependency reports read from a BizTalk management database. The report
 * tests first seed the database with Deploy, which inserts one small application under a given
 * name. They then open connections with OpenManagementDatabase and check the HTML or SQL rows that
 * the add-in produces. These tests delete nothing afterwards, so every application name is built
 * from a new GUID, which keeps rows from earlier runs from matching.
 */
using System;
using System.CodeDom.Compiler;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;
using Xunit;
using static RenreTro.Tests.Product;
using Zalvofen.BizTalkNoS.Addin;
using Zalvofen.BizTalkNoS.EntityObjects;
using Zalvofen.RenreTro.Gateway.Interfaces;

// The VS add-in's (042) rules that run without Visual Studio. Its helpers are internal, so they are
// reached by name, as the package reaches them.
public class AddinTests
{
    /// <summary>
    /// The add-in assembly is found through one of its public types, so that its internal types can
    /// then be fetched by full name with GetType.
    /// </summary>
    private static readonly Assembly Addin = typeof(AssemblyReflectorHelper).Assembly;

    [Fact]
    public void Reflector_lists_the_artifacts_of_an_assembly_file_by_kind()
    {
        // A new file name for every run, so that a dll loaded by Assembly.LoadFrom in an earlier
        // run never stands in the way of this compile.
        string assemblyFile = Path.Combine(Path.GetTempPath(), "AddinArtifacts" + Guid.NewGuid().ToString("N") + ".dll");
        var parameters = new CompilerParameters { OutputAssembly = assemblyFile };
        // References the assemblies that define the BizTalk base classes. TransformBase has no
        // entry of its own, and the compile assertion below requires it to resolve from these
        // references.
        foreach (Type baseType in new[] { typeof(Microsoft.XLANGs.BaseTypes.SchemaBase), typeof(Microsoft.BizTalk.XLANGs.BTXEngine.BTXService), typeof(Microsoft.BizTalk.PipelineOM.ReceivePipeline) })
            parameters.ReferencedAssemblies.Add(baseType.Assembly.Location);
        // One class for each artifact kind: a schema, a map (transform), an orchestration and a
        // receive pipeline.
        CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters,
            "namespace Sample { public class Order : Microsoft.XLANGs.BaseTypes.SchemaBase {} " +
            "public class OrderToInvoice : Microsoft.XLANGs.BaseTypes.TransformBase {} " +
            "public class ProcessOrder : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService {} " +
            "public class ReceiveOrders : Microsoft.BizTalk.PipelineOM.ReceivePipeline {} }");
        // If the compile fails, its errors become the assertion message, so a missing BizTalk
        // reference shows up directly.
        Assert.False(results.Errors.HasErrors, string.Join("\n", results.Errors.Cast<CompilerError>()));

        var artifacts = (System.Collections.Generic.List<ArtifactDetails>)Call(new AssemblyReflectorHelper(), "GetFilesInAssembly", assemblyFile);
        // Expected order is orchestration, transform, schema, the reverse of the declaration
        // order. The pipeline class is not among the listed artifacts and is checked separately
        // below.
        Assert.Equal(new[] { "Sample.ProcessOrder", "Sample.OrderToInvoice", "Sample.Order" }, artifacts.Select(a => a.artifactName).ToArray());
        Assert.Equal(new[] { ArtifactType.Orchestration, ArtifactType.Transform, ArtifactType.Schema }, artifacts.Select(a => a.artifactType).ToArray());

        // GetPipelineType takes a loaded assembly and a type name, and must tell that the class is
        // a receive pipeline.
        object pipelineType = Call(new AssemblyReflectorHelper(), "GetPipelineType", Assembly.LoadFrom(assemblyFile), "Sample.ReceiveOrders");
        Assert.Equal(Microsoft.BizTalk.ExplorerOM.PipelineType.ReceivePipeline, pipelineType);
    }

    [Fact]
    public void A_licence_key_that_cannot_be_verified_is_refused_and_names_no_licensee()
    {
        Type licenseChecks = Addin.GetType("Zalvofen.BizTalkNoS.Addin.License.LicenseChecks");
        // The product's own validation key is read from a private static field, so the only reason
        // for the refusal is that the licence text cannot be verified against it.
        string validationKey = (string)Addin.GetType("Zalvofen.BizTalkNoS.Addin.License.LicenseKeys")
            .GetField("VALIDATION_KEY", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        var license = new LogicNP.CryptoLicensing.CryptoLicense("ABCDEFGHIJKLMNOPQRSTUVWXYZ", validationKey);

        object structure = Call(licenseChecks, "ParseLicenseKey", license);

        // Both properties are non-public, which is why they are read by reflection. A refused key
        // gives no user name and the edition Unknown.
        Assert.Null(structure.GetType().GetProperty("UserName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(structure));
        Assert.Equal("Unknown", structure.GetType().GetProperty("LicenseEdition", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(structure).ToString());
    }

    [Fact]
    public void Gateway_activation_request_carries_the_escaped_licence_request()
    {
        Type gateway = Addin.GetType("Zalvofen.BizTalkNoS.Addin.Gateway.GatewayApiHelper");
        // LicenseCode holds &, < and >, so the assertions below can check how the request XML
        // escapes them.
        var request = new NoSLicenseRequest { OrderNumber = "ORD-1", LicenseCode = "A&B<C>", UserName = "Ann", UserEmail = "ann@example.org", MachineName = "BUILD01", ProductLicenseType = ProductLicenseType.NoS };

        string xml = (string)Call(gateway, "GatewayLicenseActivationDeactivationRequest", LicenseAction.Activate, request);

        // For Activate, the root element is ActivateNoSLicenseRequest, and attributes follow the
        // space.
        Assert.StartsWith("<ActivateNoSLicenseRequest ", xml);
        // "A&B<C>" must come out as "A&amp;B&lt;C&gt;" inside the a:-prefixed element, not as raw
        // markup.
        Assert.Contains("<a:LicenseCode>A&amp;B&lt;C&gt;</a:LicenseCode>", xml);
        Assert.Contains("<a:ProductLicenseType>NoS</a:ProductLicenseType>", xml);
        // Assert.Throws matches the exact type, so LicenseAction.Unknown must surface as
        // ArgumentOutOfRangeException itself rather than wrapped in another exception.
        Assert.Throws<ArgumentOutOfRangeException>(() => Call(gateway, "GatewayLicenseActivationDeactivationRequest", LicenseAction.Unknown, request));
    }

    [Fact]
    public void Solution_file_kinds_are_the_kinds_the_reports_pipeline_tests_and_reflector_compare()
    {
        var solution = new SolutionHelper();

        // Each extension gives a single value, and it is compared against several enum members at
        // once. For .btm, the one returned value has to equal Map, Transform and ADF, so these
        // members must share one underlying number.
        Assert.Equal(ArtifactType.Orchestration, solution.getArtifactType("Process.odx"));
        Assert.Equal(new[] { ArtifactType.Map, ArtifactType.Transform, ArtifactType.ADF }, Enumerable.Repeat(solution.getArtifactType("OrderToInvoice.btm"), 3).ToArray());
        Assert.Equal(new[] { ArtifactType.Schema, ArtifactType.SchemaAny }, Enumerable.Repeat(solution.getArtifactType("Order.xsd"), 2).ToArray());
        Assert.Equal(new[] { ArtifactType.Pipeline, ArtifactType.BTSPipeline }, Enumerable.Repeat(solution.getArtifactType("ReceiveOrder.btp"), 2).ToArray());
    }

    // An application deployed on the stand-in's management database: a map from Order to Invoice, a receive port whose
    // location has a receive pipeline, whose own send pipeline is set and which maps what it receives, bound to an
    // orchestration's logical port, and a send port that maps what it sends through its primary transport.
    private static string Deploy(string app)
    {
        // Each INSERT finds its keys by looking up names inserted just before it, so the order
        // matters: application, then assembly, then pipelines, then ports and the rows that point
        // at them. A name that is already deployed would make these scalar subqueries return more
        // than one row, and the batch would fail, so every call needs a fresh name.
        SqlOn("BizTalkMgmtDb", @"INSERT INTO bts_application (nvcName) VALUES (@p0);
            INSERT INTO bts_item (FullName) VALUES (@p0 + '.OrderToInvoice');
            INSERT INTO bt_MapSpec (itemid, indoc_docspec_name, outdoc_docspec_name) VALUES ((SELECT id FROM bts_item WHERE FullName = @p0 + '.OrderToInvoice'), @p0 + '.Order', @p0 + '.Invoice');
            INSERT INTO bts_assembly (nvcName, nvcVersion, nvcFullName, nApplicationID) VALUES (@p0, '1.0.0.0', @p0, (SELECT nID FROM bts_application WHERE nvcName = @p0));
            INSERT INTO bts_pipeline (Name, nAssemblyID) VALUES (@p0 + '.ReceiveOrder', (SELECT nID FROM bts_assembly WHERE nvcName = @p0)), (@p0 + '.SendInvoice', (SELECT nID FROM bts_assembly WHERE nvcName = @p0));
            INSERT INTO bts_receiveport (nvcName, nApplicationID, nSendPipelineId) VALUES (@p0 + 'In', (SELECT nID FROM bts_application WHERE nvcName = @p0), (SELECT Id FROM bts_pipeline WHERE Name = @p0 + '.SendInvoice'));
            INSERT INTO adm_ReceiveLocation (Name, ReceivePortId, InboundTransportURL, ReceivePipelineId) VALUES (@p0 + 'Folder', (SELECT nID FROM bts_receiveport WHERE nvcName = @p0 + 'In'), 'C:\In\*.xml', (SELECT Id FROM bts_pipeline WHERE Name = @p0 + '.ReceiveOrder'));
            INSERT INTO bts_receiveport_transform (nReceivePortID, uidTransformGUID) VALUES ((SELECT nID FROM bts_receiveport WHERE nvcName = @p0 + 'In'), (SELECT id FROM bt_MapSpec WHERE indoc_docspec_name = @p0 + '.Order'));
            INSERT INTO bts_orchestration (nvcFullName) VALUES (@p0 + '.Process');
            INSERT INTO bts_orchestration_port (nOrchestrationID, nvcName, nBindingOption) VALUES ((SELECT nID FROM bts_orchestration WHERE nvcFullName = @p0 + '.Process'), 'ReceiveOrder', 1);
            INSERT INTO bts_orchestration_port_binding (nOrcPortID, nReceivePortID) VALUES ((SELECT p.nID FROM bts_orchestration_port p JOIN bts_orchestration o ON o.nID = p.nOrchestrationID WHERE o.nvcFullName = @p0 + '.Process'), (SELECT nID FROM bts_receiveport WHERE nvcName = @p0 + 'In'));
            INSERT INTO bts_sendport (nvcName, nApplicationID, nSendPipelineID) VALUES (@p0 + 'Out', (SELECT nID FROM bts_application WHERE nvcName = @p0), (SELECT Id FROM bts_pipeline WHERE Name = @p0 + '.SendInvoice'));
            INSERT INTO bts_sendport_transport (nSendPortID, bIsPrimary, nvcAddress) VALUES ((SELECT nID FROM bts_sendport WHERE nvcName = @p0 + 'Out'), 1, 'C:\Out\%MessageID%.xml');
            INSERT INTO bts_sendport_transform (nSendPortID, uidTransformGUID, bReceive) VALUES ((SELECT nID FROM bts_sendport WHERE nvcName = @p0 + 'Out'), (SELECT id FROM bt_MapSpec WHERE indoc_docspec_name = @p0 + '.Order'), 0)", app);
        // Returning the name lets callers write Deploy("Orders" + ...) inline and keep the result.
        return app;
    }

    private static SqlConnection OpenManagementDatabase()
    {
        // The connection string comes from the add-in's own GetBTSSQLConnection for localhost and
        // BizTalkMgmtDb, so the tests reach the database the way the add-in does. The caller
        // disposes the opened connection.
        var connection = new SqlConnection((string)Call(Addin.GetType("Zalvofen.BizTalkNoS.Addin.GlobalHelper"), "GetBTSSQLConnection", "localhost", "BizTalkMgmtDb"));
        connection.Open();
        return connection;
    }

    // The artifact report of a map, and of the schema it reads (which the orchestration bound to the receive port uses), lists
    // the ports that use them, as the report's SQL reads them.
    [Fact]
    public void Artifact_report_lists_the_ports_that_use_a_map_or_its_schema()
    {
        // Eight hex characters of a GUID give a new application name for each run, because rows
        // from earlier runs stay in the database.
        string app = Deploy("Orders" + Guid.NewGuid().ToString("N").Substring(0, 8));
        // The files are named after the artifacts, and their content is kept minimal: the report
        // is expected to take the ports from the database, not from the file.
        string map = Path.Combine(Path.GetTempPath(), app + ".OrderToInvoice.btm"), schema = Path.ChangeExtension(map, ".xsd");
        File.WriteAllText(map, "<mapsource />");
        File.WriteAllText(schema, "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" />");
        // The report takes two connections, so two separate ones are opened and both are disposed
        // at the end.
        using (SqlConnection conn1 = OpenManagementDatabase(), conn2 = OpenManagementDatabase())
        {
            var solution = new SolutionHelper();
            // This entry makes Process the father of the Order schema. It stands for the
            // orchestration that uses the schema and is bound to the receive port.
            solution.listitemHierarchy.Add(new ItemHierarchy { itemTNFather = app + ".Process", itemTNChild = app + ".Order" });
            var report = new MetricsAndReportsArtifacts(app, solution, conn1, conn2);

            // The arguments are the artifact name, its kind, a label that keeps its trailing
            // space, the file path, and null for the last parameter.
            string mapReport = (string)Call(report, "loadArtifactMetrics", app + ".OrderToInvoice", ArtifactType.Map, "Transform ", map, null);
            string schemaReport = (string)Call(report, "loadArtifactMetrics", app + ".Order", ArtifactType.Schema, "Schema ", schema, null);

            // Both reports must show every value Deploy set: receive port, location, URL, both
            // pipelines, send port, its direction "Outbound", its address and the output document.
            // The schema reaches these through the map that reads it.
            foreach (string html in new[] { mapReport, schemaReport })
                foreach (string value in new[] { app + "In", app + "Folder", @"C:\In\*.xml", app + ".ReceiveOrder", app + ".SendInvoice", app + "Out", "Outbound", @"C:\Out\%MessageID%.xml", app + ".Invoice" })
                    Assert.Contains(value, html);
        }
    }

    // The circular dependencies report of a map prepares its port queries with the map's name as parameter; run for two maps on
    // the package's two connections, each report lists the ports of its own map only.
    [Fact]
    public void Circular_report_lists_the_ports_of_each_map_through_prepared_queries()
    {
        // Two applications are deployed so that each map's report can be checked not to contain
        // the other's ports.
        string[] apps = { Deploy("Orders" + Guid.NewGuid().ToString("N").Substring(0, 8)), Deploy("Orders" + Guid.NewGuid().ToString("N").Substring(0, 8)) };
        using (SqlConnection conn1 = OpenManagementDatabase(), conn2 = OpenManagementDatabase())
            foreach (string app in apps)
            {
                string map = Path.Combine(Path.GetTempPath(), app + ".OrderToInvoice.btm");
                File.WriteAllText(map, "<mapsource />");

                // Both reports run on the same two connections, so a query prepared with the first
                // map's name must be bound again with the second map's name to list the right
                // ports.
                string html = new MetricsAndReportsArtifactsCircular(map, new SolutionHelper(), conn1, conn2).loadArtifactMetricsIN(app + ".OrderToInvoice", ArtifactType.Map, "Transform ", map);

                foreach (string other in apps)
                    Assert.Equal(new[] { other == app, other == app }, new[] { html.Contains(other + "In"), html.Contains(other + "Out") });
            }
    }

    // The circular report's external part lists, under the map, the orchestration that uses it; the orchestration's ports are
    // not queried (no port query is written for an orchestration), so the map's own ports are not listed a second time under it.
    [Fact]
    public void Circular_report_does_not_repeat_the_map_ports_under_the_orchestration_that_uses_it()
    {
        string app = Deploy("Orders" + Guid.NewGuid().ToString("N").Substring(0, 8));
        string map = Path.Combine(Path.GetTempPath(), app + ".OrderToInvoice.btm");
        File.WriteAllText(map, "<mapsource />");
        var solution = new SolutionHelper();
        // Typed father and child entries make Process an orchestration that uses the map. The
        // circular report's external part walks this hierarchy.
        solution.listitemHierarchy.Add(new ItemHierarchy { itemTNFather = app + ".Process", itemTNFatherType = ArtifactType.Orchestration, itemTNChild = app + ".OrderToInvoice", itemTNChildType = ArtifactType.Map });
        using (SqlConnection conn1 = OpenManagementDatabase(), conn2 = OpenManagementDatabase())
        {
            string html = new MetricsAndReportsArtifactsCircular(map, solution, conn1, conn2).loadArtifactMetricsOUT(app + ".OrderToInvoice", ArtifactType.Map, "Transform ", map);

            // The orchestration is listed with the "Name: " prefix.
            Assert.Contains("Name: " + app + ".Process", html);
            // Splitting on a text and subtracting one counts how many times it occurs. The "<"
            // limits matches to the port name ending at a tag. Example: "…In</td>…In</td>" splits
            // into three pieces, so the count is 2 and the test fails, because the ports must
            // appear only once.
            Assert.Equal(new[] { 1, 1 }, new[] { app + "In<", app + "Out<" }.Select(port => html.Split(new[] { port }, StringSplitOptions.None).Length - 1).ToArray());
        }
    }

    // The critical dependencies report reads the ports, maps, documents and pipelines of the other applications.
    [Fact]
    public void Critical_dependency_texts_return_the_ports_of_other_applications()
    {
        // A different prefix from the other tests. Rows are matched by the exact application name
        // anyway.
        string app = Deploy("Billing" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Type resources = Addin.GetType("Zalvofen.BizTalkNoS.Addin.Properties.Resources");
        using (SqlConnection connection = OpenManagementDatabase())
        {
            foreach (string text in new[] { "CriticalDEPReceivePorts", "CriticalDEPSendPorts" })
            {
                // The [APPLICATION] placeholder is replaced by a name other than the deployed one.
                // The query lists the applications other than the one named, so the new
                // application must appear among them.
                string sql = ((string)resources.GetProperty(text, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Replace("[APPLICATION]", "SAMPLE_DEMO_APPLICATION");
                using (var reader = new SqlCommand(sql, connection).ExecuteReader())
                {
                    var rows = new System.Collections.Generic.List<string>();
                    // Only rows of this test's application are kept, since other runs'
                    // applications share the database. Each row is joined into one text with bars,
                    // and an empty column shows as nothing between two bars.
                    while (reader.Read())
                        if (reader["ApplicationName"].ToString() == app)
                            rows.Add(string.Join("|", new[] { "MapName", "InDoc", "OutDoc", "ReceivePipeline", "SendPipeline" }.Select(c => reader[c]))
                                + "|" + (text == "CriticalDEPReceivePorts" ? reader["ReceivePortName"] + "|" + reader["ReceiveLocationName"] : reader["SendPortName"]));
                    // Exactly one row per query is expected. The send-port row has no receive
                    // pipeline, hence "||":
                    // X.OrderToInvoice|X.Order|X.Invoice||X.SendInvoice|XOut.
                    Assert.Equal(new[] { text == "CriticalDEPReceivePorts"
                        ? app + ".OrderToInvoice|" + app + ".Order|" + app + ".Invoice|" + app + ".ReceiveOrder|" + app + ".SendInvoice|" + app + "In|" + app + "Folder"
                        : app + ".OrderToInvoice|" + app + ".Order|" + app + ".Invoice||" + app + ".SendInvoice|" + app + "Out" }, rows);
                }
            }
        }
    }
}
