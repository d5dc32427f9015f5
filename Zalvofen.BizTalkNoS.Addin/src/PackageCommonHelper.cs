using System;
using System.IO;
using System.Linq;
using System.Xml;
using EnvDTE;
using EnvDTE80;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// What the command handlers share: the built assembly of a project, the BizTalk application
    /// named in a project's .user file, and schema type names resolved against the scanned solution.
    /// </summary>
    public class PackageCommonHelper
    {
        public DTE2 ApplicationObject { get; set; }

        public SolutionHelper SolutionHelperObject { get; set; }

        /// <summary>
        /// Full path of the assembly the project builds in its active configuration.
        /// </summary>
        public string GetAssemblyPath(Project project)
        {
            string outputPath = project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value.ToString();
            string outputFileName = project.Properties.Item("OutputFileName").Value.ToString();
            return Path.Combine(Path.GetDirectoryName(project.FullName), outputPath, outputFileName);
        }

        /// <summary>
        /// Built assembly of the first active project, and its output folder with a trailing separator.
        /// Both stay as given when no project is active.
        /// </summary>
        public void GetAssemblyofAcriveProject(ref string assemblyFile, ref string assemblyDirectory)
        {
            Array activeSolutionProjects = ApplicationObject.ActiveSolutionProjects as Array;
            if (activeSolutionProjects == null || activeSolutionProjects.Length == 0)
                return;
            Project activeProject = activeSolutionProjects.GetValue(0) as Project;
            if (activeProject == null)
                return;
            assemblyFile = GetAssemblyPath(activeProject);
            assemblyDirectory = Path.GetDirectoryName(assemblyFile) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The BizTalk application name from the deployment properties in a project's .user file;
        /// empty when the file or the setting is missing.
        /// </summary>
        public string GetBizTalkApplicationName(string userFile)
        {
            if (!File.Exists(userFile))
                return string.Empty;
            XmlDocument doc = new XmlDocument();
            doc.Load(userFile);
            XmlNode node = doc.SelectSingleNode("//*[local-name()='ApplicationName']");
            return node == null ? string.Empty : node.InnerText.Trim();
        }

        /// <summary>
        /// A schema type name as the solution lists it: '+' becomes '.', and when there is no exact
        /// match the last segment (a root node) is dropped and tried again. Unmatched names come back
        /// unchanged.
        /// </summary>
        public string GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList(string typname)
        {
            if (typname.IndexOf('+') > 0) typname = typname.Replace("+", ".");
            string tmptypname = "";
            try
            {
                if (typname.Length > 0)
                {
                    tmptypname = SolutionHelperObject.listSolutionItems.Where(d => d.itemTypeName == typname)
                        .Select(d => d.itemTypeName).FirstOrDefault(d => d.Length > 0) ?? "";
                    if (tmptypname.Length == 0)
                    {
                        var newtypname = typname.Substring(0, typname.LastIndexOf('.'));
                        tmptypname = SolutionHelperObject.listSolutionItems.Where(d => d.itemTypeName == newtypname)
                            .Select(d => d.itemTypeName).FirstOrDefault(d => d.Length > 0) ?? "";
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Error(LoggingArea.General, "PackageCommonHelper.GetRealSchemaTypeNameFromSchemaWithRootNodeInSolutionList:" + ex.Message);
            }
            return tmptypname.Length > 0 ? tmptypname : typname;
        }
    }
}
