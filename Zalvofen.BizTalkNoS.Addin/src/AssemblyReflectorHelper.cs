/*
 * Copies the deployment cab blobs of a BizTalk application out of a SQL database, unpacks them
 * into a new temp folder, and reflects over DLLs to list assembly versions and the orchestrations,
 * schemas, maps and pipelines they hold. Each Extract method opens its own connection, runs a
 * query filtered by application name, and matches every row against the caller's selection. It
 * writes each matched blob to a GUID-named .cab in one shared folder, unpacks it there and returns
 * that folder. The reflection methods share no state with them and take paths or assemblies
 * directly. Every method logs and swallows exceptions, so callers receive an empty string, an
 * empty or partial list, or Unknown rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hot = System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using Microsoft.BizTalk.ExplorerOM;
using System.Reflection;

using Zalvofen.BizTalkNoS.EntityObjects;
using Microsoft.Deployment.Compression.Cab;

namespace Zalvofen.BizTalkNoS.Addin
{
    public class AssemblyReflectorHelper
    {
        public AssemblyReflectorHelper()
        {

        }

        #region Extract Assembly
        /// <summary>
        /// Each call yields a different GUID-named folder path under the user temp directory,
        /// ending in a backslash; the folder is not created here, so callers run
        /// Directory.CreateDirectory before writing into it.
        /// </summary>
        private string getExtractLocation()
        {
            string extractLocation = Path.GetTempPath() + "\\" + Guid.NewGuid().ToString() + "\\";

            return extractLocation;
        }
        /// <summary>
        /// A row is unpacked only when its luid text equals the assemblyVersion of some selected
        /// item whose assemblyName is non-empty; rows without a match are skipped.
        /// </summary>
        internal string ExtractAssembilies(string server, string database, string application, List<ExtractAssemblyInformation> lstSelectedAssembilies)
        {
            string extractDirectory = String.Empty;

            try
            {
                var sqlConnection = new SqlConnection(GlobalHelper.GetBTSSQLConnection(server, database));
                sqlConnection.Open();

                var cmd = new SqlCommand(
                        "SELECT cabContent, luid FROM [bts_application] o JOIN adpl_sat a ON o.nID = a.applicationId Where o.nvcName = @applicationName", sqlConnection);
                // A null application name is sent as an empty string, so the query simply matches
                // no application instead of binding a null parameter.
                cmd.Parameters.Add(new SqlParameter("applicationName", application ?? string.Empty));

                var reader = cmd.ExecuteReader();
                byte[] buffer = null;
                // The folder is chosen only after the query has run, so a connection or query
                // failure leaves the return value as the empty string; a failure later still
                // returns the folder with whatever was unpacked so far.
                extractDirectory = getExtractLocation();
                Directory.CreateDirectory(extractDirectory);

                while (reader.Read())
                {
                    ExtractAssemblyInformation objAssembily = lstSelectedAssembilies.Where(objArtifact => objArtifact.assemblyVersion.Equals(reader.GetValue(1))).FirstOrDefault();
                    if (objAssembily != null)
                    {
                        if (!string.IsNullOrEmpty(objAssembily.assemblyName))
                        {
                            buffer = (byte[])reader.GetValue(0);

                            string guid = Guid.NewGuid().ToString();
                            // A fresh GUID per row keeps cab files from overwriting each other,
                            // while every cab unpacks into the same extractDirectory.
                            string cabFile = string.Format("{0}\\{1}.cab", extractDirectory, guid);

                            FileStream cabFileAsFstream = new FileStream(cabFile, FileMode.Create);
                            cabFileAsFstream.Write(buffer, 0, buffer.Length);
                            cabFileAsFstream.Close();

                            CabInfo cabInfo = new CabInfo(cabFile);
                            cabInfo.Unpack(extractDirectory);
                        }
                    }
                }
                reader.Close();

                sqlConnection.Close();
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact,"AssemblyReflectorHelper.ExtractAssembilies : " + ex.Message);
            }
            return extractDirectory;
        }

        /// <summary>
        /// The query returns one row per orchestration, pairing its full name with the cab of the
        /// assembly whose full name equals the adpl_sat luid. A row is unpacked when a selected
        /// artifact has that orchestration name as artifactName and the luid as assemblyName.
        /// Selecting two orchestrations from the same assembly therefore writes and unpacks that
        /// assembly's cab twice.
        /// </summary>
        internal string ExtractOrchestrationAssembly(string server, string database, string application, List<ArtifactDetails> lstSelectedArtifacts)
        {
            string extractDirectory = string.Empty;
            string query = string.Empty;
            try
            {
                var sqlConnection = new SqlConnection(GlobalHelper.GetBTSSQLConnection(server, database));
                sqlConnection.Open();
                query = "  SELECT adpl.cabContent, adpl.luid, o.nvcFullName as OrchestrationFullName, ass.nvcFullName as AssemblyFullName FROM bts_orchestration o";
                query += " JOIN bts_assembly ass ON ass.nID = o.nAssemblyID";
                query += " JOIN adpl_sat adpl ON adpl.applicationId = ass.nApplicationID";
                query += " JOIN [bts_application] app ON app.nID = adpl.applicationId";
                // Tying luid to the assembly full name limits each row to the cab that actually
                // contains that assembly, not every cab of the application.
                query += " AND adpl.luid = ass.nvcFullName";
                query += " AND app.nvcName = @applicationName";

                using (var cmd = new SqlCommand(query, sqlConnection))
                {
                    cmd.Parameters.Add(new SqlParameter("applicationName", application));

                    var reader = cmd.ExecuteReader();
                    byte[] buffer = null;
                    extractDirectory = getExtractLocation();
                    Directory.CreateDirectory(extractDirectory);

                    while (reader.Read())
                    {
                        // Column 2 is the orchestration full name and column 1 the luid, so
                        // assemblyName must hold the assembly full name exactly as stored.
                        var objArtifactDetails = lstSelectedArtifacts.Where(objArtifact => objArtifact.artifactName.Equals(reader.GetValue(2)) && objArtifact.assemblyName.Equals(reader.GetValue(1))).FirstOrDefault();
                        if (objArtifactDetails != null)
                        {
                            if (!string.IsNullOrEmpty(objArtifactDetails.artifactName))
                            {
                                buffer = (byte[])reader.GetValue(0);

                                string guid = Guid.NewGuid().ToString();
                                string cabFile = string.Format("{0}\\{1}.cab", extractDirectory, guid);

                                FileStream cabFileAsFstream = new FileStream(cabFile, FileMode.Create);
                                cabFileAsFstream.Write(buffer, 0, buffer.Length);
                                cabFileAsFstream.Close();

                                CabInfo cabInfo = new CabInfo(cabFile);
                                cabInfo.Unpack(extractDirectory);
                            }
                        }
                    }
                    reader.Close();
                    sqlConnection.Close();
                }

            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact,"AssemblyReflectorHelper.ExtractOrchestrations : " + ex.Message);
            }
            return extractDirectory;
        }

        /// <summary>
        /// Works like ExtractOrchestrationAssembly, but the rows come from map specifications, and
        /// the name compared with artifactName is the bts_item FullName of each map.
        /// </summary>
        internal string ExtractTransformAssembly(string server, string database, string application, List<ArtifactDetails> lstSelectedArtifacts)
        {
            string extractDirectory = string.Empty;
            string query = string.Empty;
            try
            {
                var sqlConnection = new SqlConnection(GlobalHelper.GetBTSSQLConnection(server, database));
                sqlConnection.Open();
                query = "  SELECT adpl.cabContent, adpl.luid, item.FullName as TransformFullName, ass.nvcFullName as AssemblyFullName FROM [bt_MapSpec] map";
                query += "  JOIN bts_item item ON map.itemid = item.id";
                query += " JOIN bts_assembly ass ON ass.nID = map.AssemblyID";
                query += " JOIN adpl_sat adpl ON adpl.applicationId = ass.nApplicationID";
                query += " JOIN [bts_application] app ON app.nID = adpl.applicationId";
                query += " AND adpl.luid = ass.nvcFullName";
                query += " AND app.nvcName = @applicationName";
                using (var cmd = new SqlCommand(query, sqlConnection))
                {
                    cmd.Parameters.Add(new SqlParameter("applicationName", application));

                    var reader = cmd.ExecuteReader();
                    byte[] buffer = null;
                    extractDirectory = getExtractLocation();
                    Directory.CreateDirectory(extractDirectory);

                    while (reader.Read())
                    {
                        var objArtifactDetails = lstSelectedArtifacts.Where(objArtifact => objArtifact.artifactName.Equals(reader.GetValue(2)) && objArtifact.assemblyName.Equals(reader.GetValue(1))).FirstOrDefault();
                        if (objArtifactDetails != null)
                        {
                            if (!string.IsNullOrEmpty(objArtifactDetails.artifactName))
                            {
                                buffer = (byte[])reader.GetValue(0);

                                string guid = Guid.NewGuid().ToString();
                                string cabFile = string.Format("{0}\\{1}.cab", extractDirectory, guid);

                                FileStream cabFileAsFstream = new FileStream(cabFile, FileMode.Create);
                                cabFileAsFstream.Write(buffer, 0, buffer.Length);
                                cabFileAsFstream.Close();

                                CabInfo cabInfo = new CabInfo(cabFile);
                                cabInfo.Unpack(extractDirectory);
                            }
                        }

                    }
                    reader.Close();
                    sqlConnection.Close();
                }

            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "AssemblyReflectorHelper.ExtractTransforms : " + ex.Message);
            }
            return extractDirectory;
        }

        /// <summary>
        /// Works like the other Extract methods for pipelines, except that names are compared after
        /// ToString and Trim on both sides. For example, a stored name "Ns.RcvPipe " still matches
        /// the selected "Ns.RcvPipe".
        /// </summary>
        internal string ExtractPipelineAssembly(string server, string database, string application, List<ArtifactDetails> lstSelectedArtifacts)
        {
            string extractDirectory = string.Empty;
            string query = string.Empty;
            try
            {
                var sqlConnection = new SqlConnection(GlobalHelper.GetBTSSQLConnection(server, database));
                sqlConnection.Open();
                query = "  SELECT adpl.cabContent, adpl.luid, pipe.Name as PipelineFullName, ass.nvcFullName as AssemblyFullName FROM bts_pipeline pipe";
                query += " JOIN bts_assembly ass ON ass.nID = pipe.nAssemblyID";
                query += " JOIN adpl_sat adpl ON adpl.applicationId = ass.nApplicationID";
                query += " JOIN [bts_application] app ON app.nID = adpl.applicationId";
                query += " AND adpl.luid = ass.nvcFullName";
                query += " AND app.nvcName = @applicationName";
                using (var cmd = new SqlCommand(query, sqlConnection))
                {
                    cmd.Parameters.Add(new SqlParameter("applicationName", application));
                    var reader = cmd.ExecuteReader();
                    byte[] buffer = null;
                    extractDirectory = getExtractLocation();
                    Directory.CreateDirectory(extractDirectory);

                    while (reader.Read())
                    {
                        // The conversion to text lets the comparison succeed even when a column is
                        // not returned as a string, and Trim removes padding on either side.
                        var objArtifactDetails = lstSelectedArtifacts.Where(objArtifact => objArtifact.artifactName.Trim().Equals(reader.GetValue(2).ToString().Trim()) && objArtifact.assemblyName.Trim().Equals(reader.GetValue(1).ToString().Trim())).FirstOrDefault();
                        if (objArtifactDetails != null)
                        {
                            if (!string.IsNullOrEmpty(objArtifactDetails.artifactName))
                            {
                                buffer = (byte[])reader.GetValue(0);

                                string guid = Guid.NewGuid().ToString();
                                string cabFile = string.Format("{0}\\{1}.cab", extractDirectory, guid);

                                FileStream cabFileAsFstream = new FileStream(cabFile, FileMode.Create);
                                cabFileAsFstream.Write(buffer, 0, buffer.Length);
                                cabFileAsFstream.Close();

                                CabInfo cabInfo = new CabInfo(cabFile);
                                cabInfo.Unpack(extractDirectory);
                            }
                        }

                    }
                    reader.Close();
                    sqlConnection.Close();
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "AssemblyReflectorHelper.ExtractPipelineAssembly : " + ex.Message);
            }
            return extractDirectory;
        }
        /// <summary>
        /// The inner DISTINCT subquery yields one row per schema name, application and assembly
        /// full name for the named application. The outer join then attaches the cab whose luid
        /// equals that assembly name. Matching and unpacking then follow the other Extract methods.
        /// </summary>
        internal string ExtractSchemaAssembly(string server, string database, string application, List<ArtifactDetails> lstSelectedArtifacts)
        {
            string extractDirectory = string.Empty;
            string query = string.Empty;
            try
            {
                var sqlConnection = new SqlConnection(GlobalHelper.GetBTSSQLConnection(server, database));
                sqlConnection.Open();
                query += " SELECT adpl.cabContent, adpl.luid, [Schemas].Name,[Schemas].[Assembly]  FROM ";
                query += " ( SELECT DISTINCT  i.FullName as [Name], a.nApplicationID, a.nvcFullName as [Assembly]";
                query += " FROM [dbo].[bt_DocumentSpec] ds";
                query += " JOIN [dbo].[bts_assembly] a ON a.nID = ds.assemblyid";
                query += " JOIN [dbo].[bts_application] app ON app.nID = a.nApplicationID";
                query += " LEFT JOIN [dbo].[bt_XMLShare] sr ON sr.id = ds.shareid";
                query += " JOIN [dbo].[bts_item] i ON i.id = ds.itemid";
                // This condition filters the inner join to the requested application, so only that
                // application's schemas reach the outer query.
                query += " AND app.nvcName = @applicationName";
                query += " ) as [Schemas]";
                query += " JOIN adpl_sat adpl ON adpl.applicationId = [Schemas].nApplicationID";
                query += " AND adpl.luid = [Schemas].[Assembly]";
                using (var cmd = new SqlCommand(query, sqlConnection))
                {
                    cmd.Parameters.Add(new SqlParameter("applicationName", application));
                    var reader = cmd.ExecuteReader();
                    byte[] buffer = null;
                    extractDirectory = getExtractLocation();
                    Directory.CreateDirectory(extractDirectory);

                    while (reader.Read())
                    {
                        var objArtifactDetails = lstSelectedArtifacts.Where(objArtifact => objArtifact.artifactName.Equals(reader.GetValue(2)) && objArtifact.assemblyName.Equals(reader.GetValue(1))).FirstOrDefault();
                        if (objArtifactDetails != null)
                        {
                            if (!string.IsNullOrEmpty(objArtifactDetails.artifactName))
                            {
                                buffer = (byte[])reader.GetValue(0);

                                string guid = Guid.NewGuid().ToString();
                                string cabFile = string.Format("{0}\\{1}.cab", extractDirectory, guid);

                                FileStream cabFileAsFstream = new FileStream(cabFile, FileMode.Create);
                                cabFileAsFstream.Write(buffer, 0, buffer.Length);
                                cabFileAsFstream.Close();

                                CabInfo cabInfo = new CabInfo(cabFile);
                                cabInfo.Unpack(extractDirectory);

                            }
                        }

                    }
                    reader.Close();
                    sqlConnection.Close();
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.Artifact, "AssemblyReflectorHelper.ExtractSchemaAssembly : " + ex.Message);
            }
            return extractDirectory;
        }

        #endregion
        #region Get Files In Assemblies
        /// <summary>
        /// Looks only at the immediate subfolders of sDirectory and records each .dll found, with
        /// its folder, full file path and four-part version. Assembly.LoadFrom loads every DLL into
        /// the current domain. A load failure stops the whole scan, but entries gathered before it
        /// are still returned.
        /// </summary>
        internal List<ExtractAssemblyInformation> GetExtractAssemblyInformation(string sDirectory)
        {
            List<ExtractAssemblyInformation> lstExtractAssemblyDetail = new List<ExtractAssemblyInformation>();

            try
            {
                string[] lstDirectory = Directory.GetDirectories(sDirectory);

                for (int index = 0; index < lstDirectory.Length; index++)
                {
                    string sSubDirectory = lstDirectory[index];
                    ExtractAssemblyInformation assemblyInfo = new ExtractAssemblyInformation();
                    string[] lstFiles = Directory.GetFiles(sSubDirectory);
                    for (int indexFiles = 0; indexFiles < lstFiles.Length; indexFiles++)
                    {
                        // The extension is lower-cased so ".DLL" and ".dll" both qualify.
                        if (Path.GetExtension(lstFiles[indexFiles]).ToLower() == ".dll")
                        {
                            assemblyInfo.assemblyPath = sSubDirectory;
                            assemblyInfo.assemblyName = lstFiles[indexFiles];
                            Assembly assembly = null;
                            assembly = Assembly.LoadFrom(lstFiles[indexFiles]);
                            if (assembly != null)
                            {
                                var tempVersion = assembly.GetName().Version;
                                assemblyInfo.assemblyVersion = tempVersion.Major.ToString() + "." + tempVersion.Minor.ToString() + "." + tempVersion.Build.ToString() + "." + tempVersion.Revision.ToString();
                            }
                            lstExtractAssemblyDetail.Add(assemblyInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General,"AssemblyReflectorHelper.GetExtractAssemblyInformation : " + ex.Message);
            }
            return lstExtractAssemblyDetail;
        }
        /// <summary>
        /// Loads the DLL at the given path and adds one entry per type that derives from a known
        /// BizTalk base class. A type that fits several checks is added once for each category it
        /// matches. Only artifactName and artifactType are filled in. If loading or GetTypes
        /// throws, the list is empty.
        /// </summary>
        internal List<ArtifactDetails> GetFilesInAssembly(string assemblyName)
        {
            List<ArtifactDetails> lstArtifactDetail = new List<ArtifactDetails>();
            try
            {
                Assembly assembly = Assembly.LoadFrom(assemblyName);
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    if (type.IsSubclassOf(typeof(Microsoft.BizTalk.XLANGs.BTXEngine.BTXService)))
                    {
                        if (type.FullName != null)
                        {
                            ArtifactDetails objArtifactDetails = new ArtifactDetails();
                            objArtifactDetails.artifactName = type.FullName;
                            objArtifactDetails.artifactType = ArtifactType.Orchestration;

                            lstArtifactDetail.Add(objArtifactDetails);
                        }
                    }

                    // Both the test-tool schema base and the runtime SchemaBase count as schemas;
                    // the same two-way check is used for maps and pipelines below.
                    if (type.IsSubclassOf(typeof(Microsoft.BizTalk.TestTools.Schema.TestableSchemaBase)) || type.IsSubclassOf(typeof(Microsoft.XLANGs.BaseTypes.SchemaBase)))
                    {
                        if (type.FullName != null)
                        {
                            ArtifactDetails objArtifactDetails = new ArtifactDetails();
                            objArtifactDetails.artifactName = type.FullName;
                            objArtifactDetails.artifactType = ArtifactType.Schema;
                            lstArtifactDetail.Add(objArtifactDetails);
                        }
                    }

                    if (type.IsSubclassOf(typeof(Microsoft.BizTalk.TestTools.Mapper.TestableMapBase)) || type.IsSubclassOf(typeof(Microsoft.XLANGs.BaseTypes.TransformBase)))
                    {
                        if (type.FullName != null)
                        {
                            ArtifactDetails objArtifactDetails = new ArtifactDetails();
                            objArtifactDetails.artifactName = type.FullName;
                            objArtifactDetails.artifactType = ArtifactType.Transform;
                            lstArtifactDetail.Add(objArtifactDetails);
                        }
                    }

                    if (type.IsSubclassOf(typeof(Microsoft.BizTalk.TestTools.Pipeline.TestableReceivePipeline)) || type.IsSubclassOf(typeof(Microsoft.BizTalk.TestTools.Pipeline.TestableSendPipeline)) || type.IsSubclassOf(typeof(Microsoft.XLANGs.BaseTypes.PipelineBase)))
                    {
                        if (type.FullName != null)
                        {
                            ArtifactDetails objArtifactDetails = new ArtifactDetails();
                            objArtifactDetails.artifactName = type.FullName;
                            objArtifactDetails.artifactType = ArtifactType.Pipeline;
                            lstArtifactDetail.Add(objArtifactDetails);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General,"AssemblyReflectorHelper.GetFilesInAssembly : " + ex.Message);
            }
            // Sorting by the artifactType enum groups entries by category in the enum's declared
            // order. OrderBy is stable, so types within a category keep the order reflection
            // returned them in.
            var lstArtifactDetailOrdered = (from objArtifact in lstArtifactDetail
                                            orderby objArtifact.artifactType
                                            select objArtifact).ToList();
            return lstArtifactDetailOrdered;
        }

        /// <summary>
        /// Searches only the assembly that defines TBaseType, not loaded or extracted ones.
        /// GetTypes runs at call time, while the IsSubclassOf filter runs lazily each time the
        /// result is enumerated.
        /// </summary>
        internal IEnumerable<Type> FindSubClassesOf<TBaseType>()
        {
            Type baseType = typeof(TBaseType);
            var assembly = baseType.Assembly;
            return assembly.GetTypes().Where(t => t.IsSubclassOf(baseType));
        }

        /// <summary>
        /// Scans every type of the given assembly for an exact FullName match and checks whether it
        /// derives from the PipelineOM receive or send base. The Send check comes second, so it
        /// wins if both apply. A name with no match, or an error from GetTypes, leaves Unknown.
        /// </summary>
        internal PipelineType GetPipelineType(Assembly assembly, string pipelineName)
        {
            PipelineType pipelineType = PipelineType.Unknown;

            try
            {
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    if (type.FullName == pipelineName)
                    {
                        if (type.IsSubclassOf(typeof(Microsoft.BizTalk.PipelineOM.ReceivePipeline)))
                        {
                            pipelineType = PipelineType.ReceivePipeline;
                        }

                        if (type.IsSubclassOf(typeof(Microsoft.BizTalk.PipelineOM.SendPipeline)))
                        {
                            pipelineType = PipelineType.SendPipeline;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General,"AssemblyReflectorHelper.GetPipelineType : " + ex.Message);
            }
            return pipelineType;
        }
        /// <summary>
        /// Classifies pipeline source text by substring search for the receive or send base class
        /// names. Send is tested second, so text naming both classes yields SendPipeline. Text
        /// naming neither yields Unknown, as does a null string, whose NullReferenceException is
        /// caught and logged.
        /// </summary>
        internal PipelineType GetPipelineType(string classContent)
        {
            PipelineType pipelineType = PipelineType.Unknown;

            try
            {
                if (classContent.Contains("Microsoft.BizTalk.TestTools.Pipeline.TestableReceivePipeline") || classContent.Contains("Microsoft.BizTalk.PipelineOM.ReceivePipeline"))
                {
                    pipelineType = PipelineType.ReceivePipeline;
                }
                if (classContent.Contains("Microsoft.BizTalk.TestTools.Pipeline.TestableSendPipeline") || classContent.Contains("Microsoft.BizTalk.PipelineOM.SendPipeline"))
                {
                    pipelineType = PipelineType.SendPipeline;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General,"AssemblyReflectorHelper.GetPipelineType : " + ex.Message);
            }
            return pipelineType;
        }
        #endregion

    }
}
