using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Reads and writes a project item's metadata (an attribute of its item in the project file),
    /// where the pipeline test keeps its input instance and context file names.
    /// </summary>
    internal static class ProjectItemSupport
    {
        public static string GetItemAttribute(ProjectItem item, string attributeName)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            IVsBuildPropertyStorage storage;
            uint itemId;
            string value;
            if (!GetStorage(item, out storage, out itemId) || storage.GetItemAttribute(itemId, attributeName, out value) != VSConstants.S_OK)
                return string.Empty;
            return value ?? string.Empty;
        }

        public static void SetItemAttribute(ProjectItem item, string attributeName, string value)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            IVsBuildPropertyStorage storage;
            uint itemId;
            if (GetStorage(item, out storage, out itemId))
                ErrorHandler.ThrowOnFailure(storage.SetItemAttribute(itemId, attributeName, value));
        }

        private static bool GetStorage(ProjectItem item, out IVsBuildPropertyStorage storage, out uint itemId)
        {
            ThreadHelper.ThrowIfNotOnUIThread();
            storage = null;
            itemId = VSConstants.VSITEMID_NIL;
            IVsSolution solution = (IVsSolution)Package.GetGlobalService(typeof(SVsSolution));
            IVsHierarchy hierarchy;
            if (solution == null || solution.GetProjectOfUniqueName(item.ContainingProject.UniqueName, out hierarchy) != VSConstants.S_OK)
                return false;
            if (hierarchy.ParseCanonicalName(item.FileNames[1], out itemId) != VSConstants.S_OK)
                return false;
            storage = hierarchy as IVsBuildPropertyStorage;
            return storage != null;
        }
    }

    /// <summary>
    /// Adds one pipeline test setting to the Properties window of pipeline (.btp) files; the value
    /// is kept as the file's item metadata under the extender's name.
    /// </summary>
    public abstract class CustomPropertiesExtenderProvider : EnvDTE.IExtenderProvider
    {
        private readonly string attributeName;

        protected CustomPropertiesExtenderProvider(string attributeName)
        {
            this.attributeName = attributeName;
        }

        public bool CanExtend(string ExtenderCATID, string ExtenderName, object ExtendeeObject)
        {
            return ExtenderName == attributeName
                && string.Equals(ExtendeeObject.GetPropertyValue("Extension"), ".btp", StringComparison.OrdinalIgnoreCase);
        }

        public object GetExtender(string ExtenderCATID, string ExtenderName, object ExtendeeObject, IExtenderSite ExtenderSite, int Cookie)
        {
            if (!CanExtend(ExtenderCATID, ExtenderName, ExtendeeObject))
                return null;
            DTE dte = (DTE)Package.GetGlobalService(typeof(DTE));
            ProjectItem item = dte.Solution.FindProjectItem(ExtendeeObject.GetPropertyValue("FullPath"));
            return item == null ? null : CreateExtender(item);
        }

        protected abstract object CreateExtender(ProjectItem item);
    }

    public class PipelineInstanceExtenderProvider : CustomPropertiesExtenderProvider
    {
        public PipelineInstanceExtenderProvider() : base("BizTalkNoSPipelineInstanceFile") { }

        protected override object CreateExtender(ProjectItem item)
        {
            return new PipelineInstanceExtender(item);
        }
    }

    public class PipelineContextExtenderProvider : CustomPropertiesExtenderProvider
    {
        public PipelineContextExtenderProvider() : base("BizTalkNoSPipelineContextFile") { }

        protected override object CreateExtender(ProjectItem item)
        {
            return new PipelineContextExtender(item);
        }
    }

    /// <summary>The pipeline test's input instance file, shown in the Properties window.</summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PipelineInstanceExtender
    {
        private readonly ProjectItem item;

        internal PipelineInstanceExtender(ProjectItem item)
        {
            this.item = item;
        }

        [Category("BizTalk NoS")]
        [DisplayName("BizTalkNoS Input Instance Filename")]
        public string BizTalkNoSPipelineInstanceFile
        {
            get { return ProjectItemSupport.GetItemAttribute(item, "BizTalkNoSPipelineInstanceFile"); }
            set { ProjectItemSupport.SetItemAttribute(item, "BizTalkNoSPipelineInstanceFile", value); }
        }
    }

    /// <summary>The pipeline test's message context file, shown in the Properties window.</summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PipelineContextExtender
    {
        private readonly ProjectItem item;

        internal PipelineContextExtender(ProjectItem item)
        {
            this.item = item;
        }

        [Category("BizTalk NoS")]
        [DisplayName("BizTalkNoS Input Context Filename")]
        public string BizTalkNoSPipelineContextFile
        {
            get { return ProjectItemSupport.GetItemAttribute(item, "BizTalkNoSPipelineContextFile"); }
            set { ProjectItemSupport.SetItemAttribute(item, "BizTalkNoSPipelineContextFile", value); }
        }
    }
}
