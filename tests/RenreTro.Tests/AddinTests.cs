using System;
using System.CodeDom.Compiler;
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
    private static readonly Assembly Addin = typeof(AssemblyReflectorHelper).Assembly;

    [Fact]
    public void Reflector_lists_the_artifacts_of_an_assembly_file_by_kind()
    {
        string assemblyFile = Path.Combine(Path.GetTempPath(), "AddinArtifacts" + Guid.NewGuid().ToString("N") + ".dll");
        var parameters = new CompilerParameters { OutputAssembly = assemblyFile };
        foreach (Type baseType in new[] { typeof(Microsoft.XLANGs.BaseTypes.SchemaBase), typeof(Microsoft.BizTalk.XLANGs.BTXEngine.BTXService), typeof(Microsoft.BizTalk.PipelineOM.ReceivePipeline) })
            parameters.ReferencedAssemblies.Add(baseType.Assembly.Location);
        CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters,
            "namespace Sample { public class Order : Microsoft.XLANGs.BaseTypes.SchemaBase {} " +
            "public class OrderToInvoice : Microsoft.XLANGs.BaseTypes.TransformBase {} " +
            "public class ProcessOrder : Microsoft.BizTalk.XLANGs.BTXEngine.BTXService {} " +
            "public class ReceiveOrders : Microsoft.BizTalk.PipelineOM.ReceivePipeline {} }");
        Assert.False(results.Errors.HasErrors, string.Join("\n", results.Errors.Cast<CompilerError>()));

        var artifacts = (System.Collections.Generic.List<ArtifactDetails>)Call(new AssemblyReflectorHelper(), "GetFilesInAssembly", assemblyFile);
        Assert.Equal(new[] { "Sample.ProcessOrder", "Sample.OrderToInvoice", "Sample.Order" }, artifacts.Select(a => a.artifactName).ToArray());
        Assert.Equal(new[] { ArtifactType.Orchestration, ArtifactType.Transform, ArtifactType.Schema }, artifacts.Select(a => a.artifactType).ToArray());

        object pipelineType = Call(new AssemblyReflectorHelper(), "GetPipelineType", Assembly.LoadFrom(assemblyFile), "Sample.ReceiveOrders");
        Assert.Equal(Microsoft.BizTalk.ExplorerOM.PipelineType.ReceivePipeline, pipelineType);
    }

    [Fact]
    public void A_licence_key_that_cannot_be_verified_is_refused_and_names_no_licensee()
    {
        Type licenseChecks = Addin.GetType("Zalvofen.BizTalkNoS.Addin.License.LicenseChecks");
        string validationKey = (string)Addin.GetType("Zalvofen.BizTalkNoS.Addin.License.LicenseKeys")
            .GetField("VALIDATION_KEY", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        var license = new LogicNP.CryptoLicensing.CryptoLicense("ABCDEFGHIJKLMNOPQRSTUVWXYZ", validationKey);

        object structure = Call(licenseChecks, "ParseLicenseKey", license);

        Assert.Null(structure.GetType().GetProperty("UserName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(structure));
        Assert.Equal("Unknown", structure.GetType().GetProperty("LicenseEdition", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(structure).ToString());
    }

    [Fact]
    public void Gateway_activation_request_carries_the_escaped_licence_request()
    {
        Type gateway = Addin.GetType("Zalvofen.BizTalkNoS.Addin.Gateway.GatewayApiHelper");
        var request = new NoSLicenseRequest { OrderNumber = "ORD-1", LicenseCode = "A&B<C>", UserName = "Ann", UserEmail = "ann@example.org", MachineName = "BUILD01", ProductLicenseType = ProductLicenseType.NoS };

        string xml = (string)Call(gateway, "GatewayLicenseActivationDeactivationRequest", LicenseAction.Activate, request);

        Assert.StartsWith("<ActivateNoSLicenseRequest ", xml);
        Assert.Contains("<a:LicenseCode>A&amp;B&lt;C&gt;</a:LicenseCode>", xml);
        Assert.Contains("<a:ProductLicenseType>NoS</a:ProductLicenseType>", xml);
        Assert.Throws<ArgumentOutOfRangeException>(() => Call(gateway, "GatewayLicenseActivationDeactivationRequest", LicenseAction.Unknown, request));
    }
}
