namespace Zalvofen.BizTalkNoS.EntityObjects
{
    /// <summary>A BizTalk item of the scanned solution: its type name, kind, project and Solution Explorer node.</summary>
    public class ItemSolution
    {
        public string itemTypeName { get; set; }
        public ArtifactType artType { get; set; }
        public EnvDTE.Project containProject { get; set; }
        public EnvDTE.ProjectItem projectItem { get; set; }
        public EnvDTE.UIHierarchyItem uIHierarchyItem { get; set; }
    }

    /// <summary>A father/child use between two solution items (e.g. an orchestration and the schema it uses).</summary>
    public class ItemHierarchy
    {
        public string itemTNFather { get; set; }
        public ArtifactType itemTNFatherType { get; set; }
        public EnvDTE.UIHierarchyItem itemTNFatherUIH { get; set; }
        public string itemTNChild { get; set; }
        public ArtifactType itemTNChildType { get; set; }
        public EnvDTE.UIHierarchyItem itemTNChildrUIH { get; set; }
        public ItemHierarchy itemHierarchyobj { get; set; }
    }
}
