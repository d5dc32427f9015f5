/*
 * Reads BizTalk project artifacts from disk and works out the type names they define or reference.
 * It parses orchestration designer XML, the generated C# class files of schemas, maps and
 * pipelines, and pipeline XML, using plain string searches and XPath. TestPipeline combines these
 * pieces: it builds an IBaseMessage from an input instance and an optional context file, finds
 * whether the pipeline is a receive or send pipeline, loads the document specs it names, runs it
 * through the pipeline test objects, and writes the output to a file that it then opens. Other
 * members start BTSTask batch files, install or remove GAC entries, and run PowerShell. The static
 * message helpers all share one message factory to build messages and parts and read them back.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.EnterpriseServices.Internal;
using System.Diagnostics;
using Process = System.Diagnostics.Process;
using System.Reflection;

using Microsoft.Win32;

using EnvDTE;
using EnvDTE80;
using Microsoft.BizTalk.Message.Interop;
using System.Collections.Generic;
using Microsoft.Test.BizTalk.PipelineObjects;
using Microsoft.BizTalk.Pipeline;
using Microsoft.BizTalk.PipelineOM;
using Microsoft.BizTalk.Bam.EventObservation;
using System.Management.Automation.Runspaces;
using System.Management.Automation;

using System.Collections.ObjectModel;
using Zalvofen.BizTalkNoS.Addin;
using System.Xml.XPath;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Holds no per-instance state, so any instance can serve any call, and the static message
    /// helpers can be used without one.
    /// </summary>
    public class ArtifactsHelper
    {
        /// <summary>
        /// Shared by every static builder below; each message, context and part they return comes
        /// from this single factory instance.
        /// </summary>
        private static IBaseMessageFactory _factory = new MessageFactory();

        /// <summary>
        /// Does nothing; the instance methods read everything they need from their arguments and
        /// from disk.
        /// </summary>
        public ArtifactsHelper()
        {
        }

        #region Load all artifacts

        /// <summary>
        /// Returns "Module.ServiceName" from an orchestration file's embedded designer XML. For
        /// example, a Module element named "Proj" and a ServiceDeclaration named "Orch1" give
        /// "Proj.Orch1". Any failure is logged and gives an empty string.
        /// </summary>
        public string LoadOrchTypeName(string filename)
        {
            // Declared outside the try so the catch block can log the file text and both cut
            // positions.
            string filedata = string.Empty;
            int posvar1 = 0;
            int poslast = 0;
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlNodeList docSpecNodes;
                XmlNamespaceManager nsmgr;
                string Module = "";
                string OrchName = "";

                filedata = System.IO.File.ReadAllText(filename);
                filedata.Replace("encoding=\"utf-16\"", "encoding=\"utf-8\"");
                // The designer XML starts after the first "?>" and ends before the designer-data
                // end marker. Cutting at both points leaves only XML that LoadXml can parse.
                posvar1 = filedata.IndexOf("?>");
                poslast = filedata.IndexOf("#endif // __DESIGNER_DATA");
                if (posvar1 > 0 && poslast > 0)
                {
                    // Worked numbers: with "?>" at 10 and the marker at 500, Substring(12, 488)
                    // keeps characters 12 to 499. If either marker is missing or sits at index 0,
                    // the whole file text goes to LoadXml.
                    filedata = filedata.Substring(posvar1 + 2, poslast - (posvar1 + 2));
                }
                doc.LoadXml(filedata);
                nsmgr = new XmlNamespaceManager(doc.NameTable);
                // Designer elements live in this namespace, so every XPath below must use the "om"
                // prefix or it matches nothing.
                nsmgr.AddNamespace("om", "http://schemas.microsoft.com/BizTalk/2003/DesignerData");

                //Where to save in the name space
                if (doc != null)
                {
                    docSpecNodes = null;
                    docSpecNodes = doc.SelectNodes(".//om:Element[@Type='Module']", nsmgr);
                    // Takes only the first Module element. If there is none, the indexer yields
                    // null, the chained calls throw, and the catch returns an empty string.
                    Module = docSpecNodes[0].SelectSingleNode("om:Property[@Name='Name']", nsmgr).Attributes.GetNamedItem("Value").Value;
                    docSpecNodes = doc.SelectNodes(".//om:Element[@Type='ServiceDeclaration']", nsmgr);
                    // The first ServiceDeclaration supplies the orchestration's own name.
                    OrchName = docSpecNodes[0].SelectSingleNode("om:Property[@Name='Name']", nsmgr).Attributes.GetNamedItem("Value").Value;
                }

                return Module + "." + OrchName;
            }
            catch (Exception ex)
            {
                // Logs the exception, the text that failed to parse and both cut positions, so a
                // bad slice can be traced afterwards.
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadOrchTypeName : " + ex.Message + " \r\n" + ex.StackTrace);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadOrchTypeName artifactData : " + filedata);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadOrchTypeName pos Variable : " + posvar1.ToString());
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadOrchTypeName poslast Variable : " + poslast.ToString());
                return "";
            }
        }

        /// <summary>
        /// Builds "Namespace.Class" from the generated class file that sits next to a schema. The
        /// namespace is the text between the first "namespace " and the first " {". The class name
        /// runs from "public sealed class " to the base-type marker. Returns an empty string if
        /// either file is missing or the slicing throws.
        /// </summary>
        public string LoadTypeNameForSchema(string filename)
        {
            string NameSpace = "";
            string ClassName = "";
            string FileData = "";
            int pos1 = 0;
            int pos2 = 0;
            string tocReplace = "";

            // The generated class file name is the artifact path with ".cs" appended, for example
            // "Order.xsd" becomes "Order.xsd.cs".
            string Filepath = filename + ".cs";
            try
            {
                // A missing artifact returns an empty string quietly. Only a missing class file
                // triggers the warning below.
                if (!File.Exists(filename)) return "";
                if (!File.Exists(Filepath))
                {
                    GlobalHelper.VerboseMessage("LoadTypeNameForSchema", "Warning--Classfile..." + Filepath + "\r\n Doesn't exist the class file for this artifact, compile the project to create it.", null);
                    return "";
                }
                FileData = File.ReadAllText(Filepath);
                FileData.Replace("\r", "");

                pos1 = FileData.IndexOf("namespace ");
                tocReplace = " {";
                pos2 = FileData.IndexOf(tocReplace);
                // Worked numbers: for "namespace Proj.Schemas {", pos1 is 0, pos2 is 22, and
                // Substring(10, 12) gives "Proj.Schemas". If the first " {" comes before
                // "namespace ", the length is negative and the catch returns an empty string.
                NameSpace = FileData.Substring(pos1 + "namespace ".Length, pos2 - pos1 - "namespace ".Length);

                pos1 = FileData.IndexOf("public sealed class ");
                tocReplace = " : Microsoft.XLANGs.BaseTypes";
                pos2 = FileData.IndexOf(tocReplace);
                // Schemas generated as testable classes derive from the TestTools base, so that
                // marker is tried when the XLANGs one is absent.
                if (pos2 < 0)
                {
                    tocReplace = " : Microsoft.BizTalk.TestTools.Schema.TestableSchemaBase";
                    pos2 = FileData.IndexOf(tocReplace);
                }
                // Example: "public sealed class Order : Microsoft.XLANGs.BaseTypes..." yields
                // "Order", so the result is "Proj.Schemas.Order".
                ClassName = FileData.Substring(pos1 + "public sealed class ".Length, pos2 - pos1 - "public sealed class ".Length);

                return NameSpace + "." + ClassName;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForSchema : " + ex.Message + " \r\n" + ex.StackTrace);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForSchema - contents : " + FileData);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForSchema - first Variable : " + pos1.ToString());
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForSchema -  second Variable : " + pos2.ToString());
                return "";
            }
        }

        /// <summary>
        /// Same slicing as LoadTypeNameForSchema, but the base-type markers carry the "global::"
        /// prefix. On failure it returns the literal text "Error in get type name Map" instead of
        /// an empty string; a missing file still gives an empty string.
        /// </summary>
        public string LoadTypeNameForMap(string filename)
        {
            string NameSpace = "";
            string ClassName = "";
            int pos1 = 0;
            int pos2 = 0;
            string contents = "";
            try
            {
                string tocReplace = "";
                string Filepath = filename + ".cs";
                // A missing map file returns an empty string before the class-file check runs.
                if (!File.Exists(filename)) return "";
                if (!File.Exists(Filepath))
                {
                    GlobalHelper.VerboseMessage("LoadTypeNameForMap", "Warning--Classfile..." + Filepath + "\r\nDoesn't exist the class file for this artifact, compile the project to create it.", null);
                    return "";
                }
                contents = File.ReadAllText(Filepath);
                contents.Replace("\r", "");

                pos1 = contents.IndexOf("namespace ");
                tocReplace = " {";
                pos2 = contents.IndexOf(tocReplace);
                NameSpace = contents.Substring(pos1 + "namespace ".Length, pos2 - pos1 - "namespace ".Length);

                pos1 = contents.IndexOf("public sealed class ");
                // Checked first; the TestableMapBase marker below is used only when this one is
                // not found.
                tocReplace = " : global::Microsoft.XLANGs.BaseTypes";
                pos2 = contents.IndexOf(tocReplace);
                if (pos2 < 0)
                {
                    tocReplace = " : global::Microsoft.BizTalk.TestTools.Mapper.TestableMapBase";
                    pos2 = contents.IndexOf(tocReplace);
                }
                // The class name is the text between "public sealed class " and whichever base
                // marker was found.
                ClassName = contents.Substring(pos1 + "public sealed class ".Length, pos2 - pos1 - "public sealed class ".Length);
                return NameSpace + "." + ClassName;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForMap :" + ex.Message + " \r\n" + ex.StackTrace);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForMap - contents : " + contents);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForMap - first Variable : " + pos1.ToString());
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForMap - second Variable : " + pos2.ToString());
                return "Error in get type name Map";
            }
        }

        /// <summary>
        /// Returns the short base-class name of a compiled pipeline, such as "ReceivePipeline" or
        /// "SendPipeline", read from its generated class file. TestPipeline switches on this value.
        /// A missing class file returns an empty string, and errors are logged and also leave it
        /// empty.
        /// </summary>
        public string GetPipeTypeRecOrSend(string filename)
        {
            string retstring = string.Empty;
            string contents = "";
            string file = filename + ".cs";
            int posvar1 = 0;
            int poslast = 0;
            try
            {
                // Only the generated class file is checked here; the pipeline file itself is not
                // required.
                if (!File.Exists(file))
                {
                    GlobalHelper.VerboseMessage("GetPipeTypeRecOrSend", "Warning--Classfile..." + file + "\r\nDoesn't exist the class file for this artifact, compile the project to create it.", null);
                    return "";
                }
                contents = File.ReadAllText(filename + ".cs");
                posvar1 = contents.IndexOf("namespace ");
                poslast = contents.IndexOf("{");
                string nameSpace = contents.Substring(posvar1 + "namespace ".Length, poslast - "namespace ".Length).Trim();
                const string BAREPIPELINE = " : Microsoft.BizTalk.PipelineOM.";
                // Finds the end of the PipelineOM base-class prefix so that the text after it is
                // the base-class name.
                posvar1 = contents.IndexOf(BAREPIPELINE);
                int poslast2 = contents.IndexOf("{");
                // The search starts two characters past the first "{", which skips the namespace's
                // opening brace so that the class body's brace is found.
                poslast = contents.IndexOf("{", poslast2 + 2);
                // Example: " : Microsoft.BizTalk.PipelineOM.ReceivePipeline\r\n    {" gives
                // "ReceivePipeline" once Trim removes the line break and spaces.
                retstring = contents.Substring(posvar1 + BAREPIPELINE.Length, poslast - posvar1 - BAREPIPELINE.Length).Trim();
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.GetPipeTypeRecOrSend :" + ex.Message + " \r\n" + ex.StackTrace);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.GetPipeTypeRecOrSend - contents : " + contents);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.GetPipeTypeRecOrSend - first Variable : " + posvar1.ToString());
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.GetPipeTypeRecOrSend - second Variable : " + poslast.ToString());
            }
            return retstring;
        }

        /// <summary>
        /// Builds "Namespace.Class" for a pipeline from its generated class file. It follows the
        /// same pattern as the schema and map loaders, but the namespace ends at the first "{"
        /// rather than " {".
        /// </summary>
        public string LoadTypeNameForPipeline(string filename)
        {
            string NameSpace = "";
            string ClassName = "";
            string contents = "";
            int pos1 = 0;
            int pos2 = 0;

            string tocReplace = "";
            string Filepath = filename + ".cs";
            try
            {
                // A missing pipeline file returns an empty string before the class-file check.
                if (!File.Exists(filename)) return "";
                if (!File.Exists(Filepath))
                {
                    GlobalHelper.VerboseMessage("LoadTypeNameForPipeline", "Warning3..." + Filepath + "\r\nDoesn't exist the class file for this artifact, compile the project to create it.", null);
                    return "";
                }
                contents = File.ReadAllText(Filepath);

                pos1 = contents.IndexOf("namespace ");
                tocReplace = "{";
                pos2 = contents.IndexOf(tocReplace);
                // Because the cut ends at "{", a brace on the next line leaves "\r\n" inside
                // NameSpace; the return statement strips it.
                NameSpace = contents.Substring(pos1 + "namespace ".Length, pos2 - pos1 - "namespace ".Length);

                pos1 = contents.IndexOf("public sealed class ");
                // Matches both the PipelineOM receive and send base classes. The TestTools marker
                // is the fallback.
                tocReplace = " : Microsoft.BizTalk.PipelineOM";
                pos2 = contents.IndexOf(tocReplace);
                if (pos2 < 0)
                {
                    tocReplace = " : Microsoft.BizTalk.TestTools.Pipeline";
                    pos2 = contents.IndexOf(tocReplace);
                }
                ClassName = contents.Substring(pos1 + "public sealed class ".Length, pos2 - pos1 - "public sealed class ".Length);

                // Example: "namespace P.Pipes\r\n{" and class "Rcv" give "P.Pipes.Rcv".
                return NameSpace.Replace("\r\n", "") + "." + ClassName;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForPipeline :" + ex.Message + " \r\n" + ex.StackTrace);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForPipeline - contents : " + contents);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForPipeline - first Variable : " + pos1.ToString());
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadTypeNameForPipeline - second Variable : " + pos2.ToString());
                return "";
            }
        }

        #endregion

        #region Artifacts internal References

        /// <summary>
        /// Lists the Invokee value of every Call shape in an orchestration, one entry per shape,
        /// duplicates kept. Nothing is caught, so read, parse or missing-property errors reach the
        /// caller.
        /// </summary>
        public List<string> LoadInternaOrchestrationTypeNameFromOrch(string filename)
        {
            List<string> ReferenceList = new List<string>();
            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager nsmgr;
            string filedata = File.ReadAllText(filename);
            filedata.Replace("encoding=\"utf-16\"", "encoding=\"utf-8\"");

            // Same designer-XML cut as LoadOrchTypeName.
            int posvar1 = filedata.IndexOf("?>");
            int poslast = filedata.IndexOf("#endif // __DESIGNER_DATA");
            if (posvar1 > 0 && poslast > 0)
            {
                filedata = filedata.Substring(posvar1 + 2, poslast - (posvar1 + 2));
            }

            doc.LoadXml(filedata);
            nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("om", "http://schemas.microsoft.com/BizTalk/2003/DesignerData");

            string orchReferenceName = "";
            XmlNodeList docSpecNodes = doc.SelectNodes(".//om:Element[@Type='Call']", nsmgr);
            foreach (XmlNode messageNode in docSpecNodes)
            {
                // A Call element without an Invokee property makes SelectSingleNode return null,
                // and the chained access throws.
                orchReferenceName = messageNode.SelectSingleNode("om:Property[@Name='Invokee']", nsmgr).Attributes.GetNamedItem("Value").Value;
                ReferenceList.Add(orchReferenceName);
            }
            return ReferenceList;
        }

        /// <summary>
        /// Lists the Type of every message declaration in an orchestration, one entry per
        /// declaration. When the last dotted segment is "request" or "requestresponse" (any case),
        /// that segment is removed.
        /// </summary>
        public List<string> LoadInternaSchemasTypeNameFromOrch(string filename)
        {
            List<string> ReferenceList = new List<string>();
            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager nsmgr;
            string filedata = File.ReadAllText(filename);
            filedata.Replace("encoding=\"utf-16\"", "encoding=\"utf-8\"");
            int posvar1 = filedata.IndexOf("?>");
            int poslast = filedata.IndexOf("#endif // __DESIGNER_DATA");
            if (posvar1 > 0 && poslast > 0)
            {
                filedata = filedata.Substring(posvar1 + 2, poslast - (posvar1 + 2));
            }
            doc.LoadXml(filedata);
            nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("om", "http://schemas.microsoft.com/BizTalk/2003/DesignerData");

            string Type = "";
            XmlNodeList docSpecNodes = doc.SelectNodes(".//om:Element[@Type='MessageDeclaration']", nsmgr);
            foreach (XmlNode messageNode in docSpecNodes)
            {
                // The Type property value is read as written; no lookup or validation is done.
                Type = messageNode.SelectSingleNode("om:Property[@Name='Type']", nsmgr).Attributes.GetNamedItem("Value").Value;
                int poslastdot = -1;
                // If the type has no dot, LastIndexOf gives -1 and Substring(0) compares the whole
                // string.
                if (Type.Length > 0) poslastdot = Type.LastIndexOf('.');
                bool lastreferenceCheck = (Type.Substring(poslastdot + 1).ToLower() == "request"
                                            || Type.Substring(poslastdot + 1).ToLower() == "requestresponse");
                if (lastreferenceCheck)
                {
                    // Example: "Proj.Svc.Request" becomes "Proj.Svc"; "Proj.Order" is added
                    // unchanged.
                    Type = Type.Substring(0, poslastdot);
                }
                ReferenceList.Add(Type);

            }
            return ReferenceList;
        }

        /// <summary>
        /// Collects map class names referenced by an orchestration from two places. The first is
        /// un-namespaced Reference elements with Location "Transform". The second is designer
        /// Transform elements, which add both their ClassName and Name values. Each property read
        /// has its own try, so one bad element is logged and skipped, and the rest are still
        /// collected.
        /// </summary>
        public List<string> LoadInternaMapsTypeNameFromOrch(string filename)
        {
            List<string> ReferenceList = new List<string>();

            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager nsmgr;
            string filedata = System.IO.File.ReadAllText(filename);
            filedata.Replace("encoding=\"utf-16\"", "encoding=\"utf-8\"");


            int posvar1 = filedata.IndexOf("?>");
            int poslast = filedata.IndexOf("#endif // __DESIGNER_DATA");
            if (posvar1 > 0 && poslast > 0)
            {
                filedata = filedata.Substring(posvar1 + 2, poslast - (posvar1 + 2));
            }

            doc.LoadXml(filedata);
            nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("om", "http://schemas.microsoft.com/BizTalk/2003/DesignerData");
            try
            {
                // Has no "om" prefix, so it matches only Reference elements outside the designer
                // namespace.
                XmlNodeList docSpecNodes = doc.SelectNodes(".//Reference[@Location='Transform']", nsmgr);
                String mapReference = "";
                foreach (XmlNode messageNode in docSpecNodes)
                {
                    try
                    {
                        mapReference = messageNode.SelectSingleNode("om:Property[@Name='ClassName']", nsmgr).Attributes.GetNamedItem("Value").Value;
                        ReferenceList.Add(mapReference);
                    }
                    catch (Exception ex)
                    {
                        LoggerHelper.Info(LoggingArea.Artifact, " LoadInternaMapsTypeNameFromOrch :" + ex.Message);
                    }
                }
                // A Transform element can add up to two entries, its ClassName and its Name.
                docSpecNodes = doc.SelectNodes(".//om:Element[@Type='Transform']", nsmgr);
                foreach (XmlNode messageNode in docSpecNodes)
                {
                    try
                    {
                        mapReference = messageNode.SelectSingleNode("om:Property[@Name='ClassName']", nsmgr).Attributes.GetNamedItem("Value").Value;
                        ReferenceList.Add(mapReference);
                    }
                    catch (Exception ex)
                    {
                        LoggerHelper.Info(LoggingArea.Artifact, " LoadInternaMapsTypeNameFromOrch :" + ex.Message);
                    }
                    try
                    {
                        mapReference = messageNode.SelectSingleNode("om:Property[@Name='Name']", nsmgr).Attributes.GetNamedItem("Value").Value;
                        ReferenceList.Add(mapReference);
                    }
                    catch (Exception ex)
                    {
                        LoggerHelper.Info(LoggingArea.Artifact, " LoadInternaMapsTypeNameFromOrch :" + ex.Message);
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any outer failure is swallowed, so the caller gets whatever entries were gathered
            // before it.
            return ReferenceList;

        }

        /// <summary>
        /// Scans a schema's or map's generated class file for SchemaReference attributes and
        /// returns the referenced schema type names. Returns null rather than an empty list when
        /// either file is missing.
        /// </summary>
        public List<string> LoadInternalTypeNamesFromSchemaAndMap(string filename)
        {
            List<string> ReferenceList = new List<string>();
            string src = filename + ".cs";
            if (!File.Exists(filename) || !File.Exists(src)) return null;
            string[] ss = File.ReadAllLines(src);
            string line;
            string typenamew;
            string mach = "[Microsoft.XLANGs.BaseTypes.SchemaReference(@\"";
            for (int i = 0; i < ss.Length; i++)
            {
                line = ss[i];
                // The marker must start after column 0, since pos has to be positive.
                int pos = line.IndexOf(mach);
                if (pos > 0)
                {
                    int posacapar = line.IndexOf("\", typeof(global::");
                    // The name is the text between the marker and the following "\",
                    // typeof(global::".
                    typenamew = line.Substring(pos + mach.Length, posacapar - (pos + mach.Length));
                    // A "+" after the first character means a nested root type; the text before
                    // the last "+" is kept. For example, "Proj.Order+Header" gives "Proj.Order".
                    if (typenamew.IndexOf("+") > 0) ReferenceList.Add(typenamew.Substring(0, typenamew.LastIndexOf("+")));
                    else ReferenceList.Add(typenamew);

                }
            }
            return ReferenceList;
        }

        /// <summary>
        /// Lists the document spec type names that a pipeline file configures. The file is parsed
        /// as XML, and the queries use no prefix, so they match un-namespaced Property elements.
        /// Returns null if the file does not exist.
        /// </summary>
        public List<string> LoadInternalTypeNamesFromPipeline(string filename)
        {
            List<string> ReferenceList = new List<string>();
            XmlDocument documentSpecExtract = new XmlDocument();
            if (!File.Exists(filename)) return null;
            string documentSpecData = File.ReadAllText(filename);
            documentSpecData.Replace("encoding=\"utf-16\"", "encoding=\"utf-8\"");
            documentSpecExtract.LoadXml(documentSpecData);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(documentSpecExtract.NameTable);
            nsmgr.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");

            XmlNodeList docSpecNodes = documentSpecExtract.SelectNodes(".//Property[@Name='DocumentSpecName']/Value", nsmgr);
            string retName = "";
            foreach (XmlNode docSpecNode in docSpecNodes)
            {
                // DocumentSpecName may be assembly-qualified; only the text before the first comma
                // is kept. Example: "Proj.A, ProjAsm" gives "Proj.A".
                int indexNamePipe = docSpecNode.InnerText.IndexOf(",");
                if (indexNamePipe > 0) ReferenceList.Add(docSpecNode.InnerText.Substring(0, indexNamePipe));
                else
                {
                    retName = docSpecNode.InnerText;
                    ReferenceList.Add(retName);
                }
            }
            // DocumentSpecNames holds several specs separated by '|'. Example: "Proj.A,
            // ProjAsm|Proj.B" adds "Proj.A" and then "Proj.B".
            docSpecNodes = documentSpecExtract.SelectNodes(".//Property[@Name='DocumentSpecNames']/Value", nsmgr);
            foreach (XmlNode docSpecNode in docSpecNodes)
            {
                retName = docSpecNode.InnerText;
                string[] sret = retName.Split('|');
                int indexNamePipe = 0;
                for (int i = 0; i < sret.Length; i++)
                {
                    indexNamePipe = sret[i].IndexOf(",");
                    if (indexNamePipe > 0) ReferenceList.Add(sret[i].Substring(0, indexNamePipe));
                    else ReferenceList.Add(sret[i]);
                }
            }
            return ReferenceList;
        }

        #endregion

        #region DeploymentRelated
        /// <summary>
        /// Runs a compiled pipeline against one input instance and shows the output. It loads the
        /// pipeline type from assemblyfile, builds the input message, picks the receive or send
        /// path from the generated class file's base class, and registers a document spec. Then it
        /// executes the pipeline and writes the result into assdirectory under a GUID-suffixed
        /// name. Any exception is written to a .txt file, which is opened in the IDE.
        /// </summary>
        public void TestPipeline(string assemblyfile, string assdirectory, string pipetype, string inputinstance, string contextFile,
                                    string filename, DTE2 applicationObject)
        {
            IBaseMessage inmsg;
            // LoadFile loads the assembly from this exact path, and pipetype must be a full type
            // name inside it.
            Assembly assembly = Assembly.LoadFile(assemblyfile);  //Load the dll and type from pipeline selected
            AssemblyLoadHelper ass;
            Type type = assembly.GetType(pipetype);
            string fullname = assembly.FullName;

            // The receive-or-send decision comes from the generated class file, not from the
            // loaded type.
            string pipelinetype = GetPipeTypeRecOrSend(filename);
            Type maintype = null;
            List<string> submessagespecs = null;
            string typename = "";
            string pipelineassembly = "";

            MsgColl msgcollresult = null;
            Microsoft.BizTalk.Message.Interop.IBaseMessage outmsg = null;
            System.IO.StreamReader sr = null;

            try
            {
                // interchange instance is IBasemessage, input to RecPipeline.
                if (!string.IsNullOrEmpty(contextFile) && System.IO.File.Exists(contextFile))
                {
                    if (GlobalHelper.IsValidXML(contextFile))
                    {
                        // This overload copies the file's Property and ArrayProperty entries into
                        // the message context before attaching the body.
                        inmsg = CreateFromStream(BTSMessageHelper.LoadMessage(inputinstance), contextFile);
                    }
                    else
                    {
                        GlobalHelper.message("Please input the valid context file.", MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    inmsg = CreateFromStream(BTSMessageHelper.LoadMessage(inputinstance));
                }
                // Only the exact strings "ReceivePipeline" and "SendPipeline" run a pipeline; any
                // other value shows a message box.
                switch (pipelinetype)
                {
                    case "ReceivePipeline":
                        {
                            RWPipeline rpobj = MainPipelineHelper.RetReceivePipeline(type);
                            // Each entry comes back as "type|assemblyPath". A missing type stops
                            // the run with a warning, before the pipeline executes.
                            submessagespecs = getspecandassnamefrompipeline(filename, "/Document/Stages/Stage/Components/Component/Properties/Property[@Name='DocumentSpecName']/Value", assemblyfile, assdirectory);
                            foreach (string spec in submessagespecs)
                            {
                                // Splits at the first '|': "Proj.Order|bin\Proj.dll" gives the
                                // type "Proj.Order" and the assembly path "bin\Proj.dll".
                                typename = spec.Substring(0, spec.IndexOf('|'));
                                pipelineassembly = spec.Substring(spec.IndexOf('|') + 1);
                                Assembly specassembly = Assembly.LoadFile(pipelineassembly);
                                //load the sub message spec
                                ass = new AssemblyLoadHelper(specassembly);
                                maintype = specassembly.GetType(typename);
                                if (maintype == null)
                                {
                                    GlobalHelper.message("Cannot find schema document in " + pipelineassembly, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            // maintype holds the type from the last spec in the loop, so only that
                            // one document spec is registered.
                            rpobj.AddDocSpec(maintype);//mainspec is the specname for the input instance
                            // A receive pipeline can return several messages; only the body of the
                            // first one is read.
                            msgcollresult = rpobj.Execute(inmsg);
                            sr = new System.IO.StreamReader(msgcollresult[0].BodyPart.Data);
                            break;
                        }
                    case "SendPipeline":
                        {
                            SWPipeline spobj = MainPipelineHelper.RetSendPipeline(type);
                            submessagespecs = getspecandassnamefrompipeline(filename, "/Document/Stages/Stage/Components/Component/Properties/Property[@Name='DocumentSpecName']/Value", assemblyfile, assdirectory);
                            foreach (string spec in submessagespecs)
                            {
                                typename = spec.Substring(0, spec.IndexOf('|'));
                                pipelineassembly = spec.Substring(spec.IndexOf('|') + 1);
                                Assembly specassembly = Assembly.LoadFile(pipelineassembly);
                                //load the sub message spec
                                ass = new AssemblyLoadHelper(specassembly);
                                maintype = specassembly.GetType(typename);
                                if (maintype == null)
                                {
                                    GlobalHelper.message("Cannot find schema document in " + pipelineassembly, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            spobj.AddDocSpec(maintype);//mainspec is the specname for the input instance
                            // Execute the pipeline 
                            outmsg = spobj.Execute(new IBaseMessage[] { inmsg });
                            sr = new System.IO.StreamReader(outmsg.BodyPart.Data);
                            break;
                        }
                    default:
                        MessageBox.Show("Select a correct pipeline.");
                        break;
                }

                // The whole output is read into memory, and it is then saved as either XML or
                // text.
                string sdata = sr.ReadToEnd();
                string extension = "";
                try
                {
                    XmlDocument xdoc = new XmlDocument();
                    // A successful parse picks the .xml path. An XmlException moves to the .txt
                    // branch, which writes the same text and opens it in the IDE editor.
                    xdoc.LoadXml(sdata);
                    extension = ".xml";
                    // Output without an XML declaration gets one prepended before it is saved.
                    if (!(xdoc.FirstChild is XmlDeclaration))
                        sdata = "<?xml version=\"1.0\"?> " + sdata;// to set the xml version if other than 1.0
                    // assdirectory is joined by plain concatenation, so it must end with a
                    // separator. Example: "C:\out\" and "order.xml" give
                    // "C:\out\order_<guid>.xml"; the GUID keeps repeated runs from overwriting
                    // each other.
                    string filepath = assdirectory + Path.GetFileNameWithoutExtension(inputinstance) + "_" + System.Guid.NewGuid().ToString() + extension;
                    File.WriteAllText(filepath, sdata);
                    System.Diagnostics.Process.Start("IExplore.exe", filepath);

                }
                catch (XmlException ex)
                {
                    extension = ".txt";
                    string filepath = assdirectory + Path.GetFileNameWithoutExtension(inputinstance) + "_" + System.Guid.NewGuid().ToString() + extension;
                    File.WriteAllText(filepath, sdata);
                    applicationObject.ItemOperations.OpenFile(filepath, EnvDTE.Constants.vsViewKindPrimary);

                    LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.TestPipeline(1): " + ex.Message);
                }
            }
            catch (Exception ex)
            {
                // Failures anywhere above end here: the message and stack trace are saved to a new
                // .txt file and opened in the IDE.
                string filepath = assdirectory + Path.GetFileNameWithoutExtension(inputinstance) + "_" + System.Guid.NewGuid().ToString() + ".txt";

                File.WriteAllText(filepath, "Error: " + ex.Message + "\r\n\r\n" + ex.StackTrace);

                applicationObject.ItemOperations.OpenFile(filepath, EnvDTE.Constants.vsViewKindPrimary);
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.TestPipeline(2): " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns "type|assemblyPath" pairs for the document specs named at pathnodes in a
        /// pipeline file. A spec without an assembly part maps to the pipeline's own assembly. A
        /// spec with one is looked up as "&lt;name&gt;.dll" in assdirectory.
        /// </summary>
        private List<string> getspecandassnamefrompipeline(string xmlfile, string pathnodes, string assemblypath, string assdirectory)
        {

            List<string> ReferenceList = new List<string>();
            XmlDocument documentSpecExtract = new XmlDocument();

            string documentSpecData = File.ReadAllText(xmlfile);
            documentSpecData.Replace("encoding=\"utf-16\"", "encoding=\"utf-8\"");
            documentSpecExtract.LoadXml(documentSpecData);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(documentSpecExtract.NameTable);
            nsmgr.AddNamespace("xsd", "http://www.w3.org/2001/XMLSchema");

            // pathnodes is an absolute path from the Document root; the xsd binding is not used by
            // it.
            XmlNodeList docSpecNodes = documentSpecExtract.SelectNodes(pathnodes, nsmgr);
            if (docSpecNodes.Count == 0)
            {
                //it could be DocumentSpecNames
                pathnodes = pathnodes.Replace("DocumentSpecName", "DocumentSpecNames");
                docSpecNodes = documentSpecExtract.SelectNodes(pathnodes, nsmgr);
            }

            string msgspec = "";
            string ass = "";
            foreach (XmlNode docSpecNode in docSpecNodes)
            {
                // Each '|'-separated entry is handled on its own, so one node can yield several
                // pairs.
                foreach (string specText in docSpecNode.InnerText.Split('|'))
                {
                    try
                    {
                        int pos1 = specText.IndexOf(',');
                        if (pos1 < 0)
                        {
                            msgspec = specText.Trim();
                            ass = assemblypath;
                        }
                        else
                        {
                            // pos2 is the index of the character before the second comma. If there
                            // is only one comma, IndexOf gives -1, the Substring length is
                            // negative, and the catch below skips that entry.
                            int pos2 = specText.IndexOf(',', pos1 + 1) - 1;
                            msgspec = specText.Substring(0, specText.IndexOf(',')).Trim();
                            // Example: "Proj.Order, ProjSchemas, Culture=neutral" has commas at 10
                            // and 23. Substring(11, 12) trimmed is "ProjSchemas", giving
                            // assdirectory + "ProjSchemas.dll".
                            ass = assdirectory + specText.Substring(pos1 + 1, pos2 - pos1).Trim() + ".dll";
                        }

                        ReferenceList.Add(msgspec + '|' + ass);
                    }
                    catch (Exception ex)
                    {
                        // A failed entry is logged and reported, and the remaining entries are
                        // still processed.
                        LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.getspecandassnamefrompipeline: " + ex.Message);
                        MessageBox.Show("Cannot extract docspec from pipeline.");
                    }
                }
            }
            return ReferenceList;
        }
        /* Deploy in BizTalk Related  */

        public void DeployGAC(string filename, string commandname)
        {
            //start gac 
            try
            {
                // Only "gacout" and "gacin" do anything; any other command returns silently.
                if (commandname == "gacout") //uninstall
                {
                    Publish pb = new Publish();
                    pb.GacRemove(filename);
                    GlobalHelper.message("Unregister from GAC has been completed successfully!", MessageBoxIcon.Information);
                }
                if (commandname == "gacin")//install
                {
                    Publish pb = new Publish();
                    pb.GacInstall(filename);
                    GlobalHelper.message("Register in GAC has been completed successfully!", MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; no failure message is shown.
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.DeployGAC: " + ex.Message);

            }
        }

        /// <summary>
        /// Starts createapplication.bat from the BatchFiles folder beside the add-in assembly. It
        /// passes the BTSTask path and the application name as quoted arguments, then returns
        /// without waiting for the batch to finish.
        /// </summary>
        public void CreateBizTalkApplication(string applicationName)
        {
            try
            {
                string biztalkInstallationFolder = GetBizTalkInstallationFolder();
                string installerLocation = biztalkInstallationFolder + @"\BTSTask.exe";

                string commandLine = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\BatchFiles\createapplication.bat";

                // Each argument is quoted by addapp, so paths and names that contain spaces reach
                // the batch file as single arguments.
                string parameters = addapp(installerLocation) + " " + addapp(applicationName);

                Process p = new Process();
                ProcessStartInfo info = new ProcessStartInfo();
                info.WindowStyle = ProcessWindowStyle.Maximized;

                info.FileName = commandLine;
                info.Arguments = parameters;
                p.StartInfo = info;
                p.Start();

            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.addResourceBinding: " + ex.Message);
            }
        }
        /// <summary>
        /// Starts addresourcebindings.bat with seven quoted arguments: the BTSTask path,
        /// Destination, the source assembly's full display name, Server, Database, Source and
        /// ApplicationName. It does not wait for the process.
        /// </summary>
        public void addResourceBinding(string Destination, string Server, string Database,string Source, string ApplicationName)
        {
            try
            {
                string biztalkInstallationFolder = GetBizTalkInstallationFolder();
                string installerLocation = biztalkInstallationFolder + @"\BTSTask.exe";
                string commandLine = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\BatchFiles\addresourcebindings.bat";
                // The assembly is loaded into the add-in's own process just to read FullName; a
                // path that cannot be loaded ends in the catch, and no process is started.
                Assembly assembly = Assembly.LoadFrom(Source);
                string appassemblyshortName = assembly.FullName;

                string parameters =
                    addapp(installerLocation) + " " +
                    addapp(Destination) + " " +
                    addapp(appassemblyshortName) + " " +
                    addapp(Server) + " " +
                    addapp(Database) + " " +
                    addapp(Source) + " " +
                    addapp(ApplicationName);

                Process p = new Process();
                ProcessStartInfo info = new ProcessStartInfo();
                info.WindowStyle = ProcessWindowStyle.Maximized;

                info.FileName = commandLine;
                info.Arguments = parameters;
                p.StartInfo = info;

                p.Start();

            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.addResourceBinding: " + ex.Message);
            }
        }

        /// <summary>
        /// Wraps a value in double quotes after removing any quotes inside it. Null gives "\"\"",
        /// "My App" gives "\"My App\"", and a"b gives "\"ab\"".
        /// </summary>
        public string addapp(string value)
        {
            string retvalue = "";
            retvalue = "\"" + (value ?? string.Empty).Replace("\"", string.Empty) + "\"";
            return retvalue;
        }

        /// <summary>
        /// Reads InstallPath from the BizTalk Server key under HKLM. A missing value yields an
        /// empty string, and the callers then build "\BTSTask.exe".
        /// </summary>
        public string GetBizTalkInstallationFolder()
        {
            string installationFolder = string.Empty;

            using (RegistryKey x = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\BizTalk Server\3.0"))
            {
                // The using block disposes the key once the value has been read.
                installationFolder = x.GetValue("InstallPath", string.Empty).ToString();
            }

            return installationFolder;
        }

        #endregion

        #region Powershell

        private string RunScript(string scriptText)
        {

            // create Powershell runspace 
            Runspace runspace = RunspaceFactory.CreateRunspace();

            // open it 
            runspace.Open();

            // create a pipeline and feed it the script text 
            Pipeline pipeline = runspace.CreatePipeline();
            // The whole text is added as one script, so it can hold several statements.
            pipeline.Commands.AddScript(scriptText);

            // add an extra command to transform the script output objects into nicely formatted strings 
            pipeline.Commands.Add("Out-String");

            //execute the script
            Collection<PSObject> results = pipeline.Invoke();

            //close the runspace 
            runspace.Close();

            //convert the script results into a single string 
            StringBuilder builder = new StringBuilder();

            foreach (PSObject obj in results)
            {
                // Out-String already turns the output into formatted text; each resulting object
                // becomes one line of the returned string.
                builder.AppendLine(obj.ToString());
            }

            return builder.ToString();

        }

        #endregion


        #region BTS Message Stuff

        public static IBaseMessage CreateFromString(string body)
        {
            if (body == null) throw new ArgumentNullException("body");

            // Encoding.Unicode is UTF-16 little endian, and GetBytes writes no byte-order mark, so
            // "ab" becomes 4 bytes.
            byte[] bytes = Encoding.Unicode.GetBytes(body);
            Stream stream = new MemoryStream(bytes);

            IBaseMessage msg = ArtifactsHelper.CreateFromStream(stream);
            // Setting Charset to match the bytes lets ReadString(IBaseMessagePart) pick the same
            // encoding when it reads the part back.
            msg.BodyPart.Charset = "UTF-16"; // Unicode little endian
            return msg;

        }

        /// <summary>
        /// Create a new IBaseMessage containing a single part flagged as the body part
        /// 
        /// It is important the stream supports proper seeking to ensure that the message stream
        /// can be used with any transforms and pipelines
        /// </summary>
        /// <param name="body">A stream containing the data to make the body part of the message</param>
        /// <returns>A new message with a single part flagged as the body part</returns>
        public static IBaseMessage CreateFromStream(Stream body)
        {
            if (body == null) throw new ArgumentNullException("body");

            // Each message gets a fresh, empty context; nothing from earlier messages carries
            // over.
            IBaseMessage msg = _factory.CreateMessage();
            msg.Context = _factory.CreateMessageContext();

            IBaseMessagePart part = CreatePartFromStream(body);
            // The part is named "body" and flagged as the body part, so message.BodyPart returns
            // it.
            msg.AddPart("body", part, true);

            return msg;

        }
        public static IBaseMessage CreateFromStream(Stream body, string contextFile)
        {
            if (body == null) throw new ArgumentNullException("body");

            IBaseMessage msg = _factory.CreateMessage();
            msg.Context = _factory.CreateMessageContext();
            XPathDocument xpathDocument = new XPathDocument(contextFile);
            XPathNavigator nav = xpathDocument.CreateNavigator();
            // Every Property element anywhere in the context file is written as a string value; a
            // missing attribute reads as an empty string.
            XPathNodeIterator iterator = nav.Select("//Property");
            foreach (XPathNavigator property in iterator)
            {
                msg.Context.Write(
                    property.GetAttribute("Name", ""),
                    property.GetAttribute("Namespace", ""),
                    property.GetAttribute("Value", ""));
            }
            // Each ArrayProperty becomes one context property whose value is a string array taken
            // from its child elements in document order.
            foreach (XPathNavigator array in nav.Select("//ArrayProperty"))
            {
                int value = 0;
                // The array is sized to the number of element children. Example: three item
                // children give string[3], filled at index 0, 1 and 2.
                string[] stringArray = new string[array.SelectChildren(XPathNodeType.Element).Count];
                foreach (XPathNavigator item in array.SelectChildren(XPathNodeType.Element))
                {
                    stringArray[value] = item.GetAttribute("Value", "");
                    value++;
                }
                msg.Context.Write(
                    array.GetAttribute("Name", ""),
                    array.GetAttribute("Namespace", ""),
                    stringArray);
            }

            IBaseMessagePart part = CreatePartFromStream(body);
            // The context is filled before the body part is added; the body stream is used as
            // given.
            msg.AddPart("body", part, true);

            return msg;

        }

        /// <summary>
        /// Create a new IBaseMessagePart from a string
        /// </summary>
        /// <param name="body">The string content of the new part</param>
        /// <returns>A new IBaseMessagePart with the body set to the string content</returns>
        public static IBaseMessagePart CreatePartFromString(string body)
        {
            if (body == null) throw new ArgumentNullException("body");

            // Same UTF-16 encoding as CreateFromString, so the Charset set below matches the
            // bytes.
            byte[] bytes = Encoding.Unicode.GetBytes(body);
            Stream stream = new MemoryStream(bytes);

            IBaseMessagePart part = CreatePartFromStream(stream);
            part.Charset = "UTF-16"; // Unicode little endian

            return part;

        }

        /// <summary>
        /// Create a new IBaseMessagePart using a stream as its body
        /// </summary>
        /// <param name="body">The stream to use as the body of the new part</param>
        /// <returns>A new IBaseMessagePart from the provided stream</returns>
        public static IBaseMessagePart CreatePartFromStream(Stream body)
        {
            if (body == null) throw new ArgumentNullException("body");

            // The caller's stream becomes the part's Data, so its position and lifetime are still
            // the caller's concern.
            IBaseMessagePart part = _factory.CreateMessagePart();
            part.Data = body;

            return part;

        }

        /// <summary>
        /// Create a multipart IBaseMessage.  The first part will be marked as the body
        /// </summary>
        /// <param name="parts">Multiple strings to define the parts in the message.  At least one part must be passed in</param>
        /// <returns>A message with multiple parts</returns>
        public static IBaseMessage Create(params string[] parts)
        {
            if (parts == null || parts.Length < 1) throw new ArgumentException("Need to specify at least one part", "parts");

            // The first string becomes the body part. Later ones are added as "part1", "part2" and
            // so on, none of them flagged as body. Three strings give "body", "part1" and "part2".
            IBaseMessage msg = CreateFromString(parts[0]);
            for (int i = 1; i < parts.Length; i++)
                msg.AddPart("part" + i.ToString(), CreatePartFromString(parts[i]), false);

            return msg;

        }

        /// <summary>
        /// Create a multipart IBaseMessage.  The first part will be marked as the body
        /// </summary>
        /// <param name="parts">Multiple streams to define the parts in the message.  At least one part must be passed in</param>
        /// <returns>A message with multiple parts</returns>
        public static IBaseMessage Create(params Stream[] parts)
        {
            if (parts == null || parts.Length < 1) throw new ArgumentException("Need to specify at least one part", "parts");

            // Same naming as the string overload: the first stream is "body", then "part1",
            // "part2" and so on.
            IBaseMessage msg = CreateFromStream(parts[0]);
            for (int i = 1; i < parts.Length; i++)
                msg.AddPart("part" + i.ToString(), CreatePartFromStream(parts[i]), false);

            return msg;

        }

        /// <summary>
        /// Reads a stream until it reaches the end.  This is useful to consume a stream from a pipeline in order
        /// to allow for downstream processing to look at the stream, but still retain the orchestration
        /// variable
        /// 
        /// Important note: This method will move the position of the stream as it moves through
        /// reading it.  If you need to reset the position, you will need to seek the stream to its beginning
        /// before making calls to the pipeline
        /// </summary>
        /// <param name="stream"></param>
        public static void ConsumeStream(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");

            // Reads in 4 KB blocks until Read returns 0. The data is thrown away, and the stream
            // is left at its end.
            byte[] buf = new byte[4 * 1024];
            int count = 0;
            while ((count = stream.Read(buf, 0, buf.Length)) > 0)
            {

            }

        }

        /// <summary>
        /// Consumes the BodyPart in the IBaseMessage
        /// </summary>
        /// <param name="message">The IBaseMessage to consume</param>
        public static void ConsumeStream(IBaseMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");

            // Resolves to the IBaseMessagePart overload, which consumes the body part's Data
            // stream.
            ConsumeStream(message.BodyPart);

        }

        /// <summary>
        /// Consume the body of the part and set it back in the part
        /// </summary>
        /// <param name="part">The IBaseMessagesPart to consume</param>
        public static void ConsumeStream(IBaseMessagePart part)
        {
            if (part == null) throw new ArgumentNullException("part");

            ConsumeStream(part.Data);

        }

        /// <summary>
        /// Reads the content of a stream using an encoding and returns the string that it found,
        /// but without returning each StreamReader line by line
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static string ReadString(Stream stream, Encoding encoding)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            if (encoding == null) throw new ArgumentNullException("encoding");

            // Disposing the reader also closes the stream, so the stream cannot be read again
            // after this call.
            using (StreamReader reader = new StreamReader(stream, encoding))
            {
                return reader.ReadToEnd();
            }

        }

        /// <summary>
        /// Retrieves the string content of an IBaseMessagePart using the proper encoding defined
        /// in the part content
        /// </summary>
        /// <param name="message">The message to read the body content from</param>
        /// <returns>A string representing the body of the message</returns>
        public static string ReadString(IBaseMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            // Uses the body part's Charset through the part overload.
            return ReadString(message.BodyPart);
        }

        /// <summary>
        /// Retrieves the string content of an IBaseMessagePart using the proper encoding defined
        /// in the part content
        /// </summary>
        /// <param name="part">The IBaseMessagePart part to read</param>
        /// <returns>A string representation of the part</returns>
        public static string ReadString(IBaseMessagePart part)
        {
            if (part == null) throw new ArgumentNullException("part");
            // UTF-8 is the default when Charset is empty. A Charset name that Encoding.GetEncoding
            // does not know throws an ArgumentException.
            Encoding enc = Encoding.UTF8;
            if (!string.IsNullOrEmpty(part.Charset))
                enc = Encoding.GetEncoding(part.Charset);

            return ReadString(part.Data, enc);
        }

        /// <summary>
        /// Method that will load a message for testing scenarios.  This method is example of support we can 
        /// add to the MessageGenerator to allow for XML context definitions
        /// </summary>
        /// <param name="contextFile"></param>
        /// <returns></returns>
        public static IBaseMessage LoadMessage(string contextFile)
        {
            // Builds a message entirely from a context XML file. Property elements go into the
            // context, and each MessagePart element loads a part from a file. ArrayProperty
            // elements are not read here, unlike the CreateFromStream overload that takes a
            // context file.
            IBaseMessage msg = _factory.CreateMessage();
            IBaseMessageContext context = _factory.CreateMessageContext();
            msg.Context = context;

            XPathDocument doc = new XPathDocument(contextFile);
            XPathNavigator nav = doc.CreateNavigator();

            XPathNodeIterator msgContext = nav.Select("//Property");
            foreach (XPathNavigator property in msgContext)
                context.Write(
                    property.GetAttribute("Name", ""),
                    property.GetAttribute("Namespace", ""),
                    property.GetAttribute("Value", ""));

            // Parts are added in document order, and each part's IsBodyPart attribute decides
            // which one is the body.
            XPathNodeIterator messageParts = nav.Select("//MessagePart");
            foreach (XPathNavigator node in messageParts)
                LoadPart(msg, node, contextFile);

            return msg;

        }

        /// <summary>
        /// Method that will load the IBaseMessagePart from disk
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="node"></param>
        private static void LoadPart(IBaseMessage msg, XPathNavigator node, string contextFile)
        {
            try
            {
                string name = node.GetAttribute("Name", "");
                string file = node.GetAttribute("FileName", "");
                string charset = node.GetAttribute("Charset", "");
                string contentType = node.GetAttribute("ContentType", "");
                // XmlConvert accepts "true", "false", "1" or "0". A missing attribute is an empty
                // string, which throws, so that part is skipped through the catch.
                bool isBodyPart = XmlConvert.ToBoolean(node.GetAttribute("IsBodyPart", ""));

                XmlResolver resolver = new XmlUrlResolver();
                // FileName is resolved relative to the context file. Example: context
                // "C:\t\ctx.xml" and FileName "body.xml" give C:\t\body.xml. contextFile must be
                // an absolute path for new Uri to accept it.
                Uri contextFileUri = resolver.ResolveUri(new Uri(contextFile), file);

                // The opened file stream becomes the part's data and is not closed here.
                IBaseMessagePart part = CreatePartFromStream(File.OpenRead(contextFileUri.LocalPath));

                part.Charset = charset;
                part.ContentType = contentType;
                msg.AddPart(name, part, isBodyPart);
            }
            catch (Exception ex)
            {
                // A failing part is logged and left out, and the message is still returned with
                // its other parts.
                LoggerHelper.Info(LoggingArea.Artifact, "ArtifactsHelper.LoadPart: " + ex.Message);
            }

        }
        #endregion

    }
}
