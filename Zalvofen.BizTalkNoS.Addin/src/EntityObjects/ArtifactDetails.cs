using System.ComponentModel;

namespace Zalvofen.BizTalkNoS.EntityObjects
{
    /// <summary>
    /// An artifact listed by the assembly reflector: from a deployed application, a local assembly
    /// or the solution. isChecked is bound two-way to the lists' check boxes.
    /// </summary>
    public class ArtifactDetails : INotifyPropertyChanged
    {
        private bool _isChecked;

        public string artifactName { get; set; }
        public ArtifactType artifactType { get; set; }
        public string assemblyName { get; set; }
        public string projectArtifactName { get; set; }
        public string projectFilePath { get; set; }

        public bool isChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("isChecked"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>An assembly unpacked from a deployed application's cab (one per sub folder).</summary>
    public class ExtractAssemblyInformation
    {
        public string assemblyPath { get; set; }
        public string assemblyName { get; set; }
        public string assemblyVersion { get; set; }
    }

    /// <summary>One line of the extraction report: the artifact, what happened, and the file written.</summary>
    public class ReportDetails
    {
        public string artifactName { get; set; }
        public string status { get; set; }
        public string filePath { get; set; }
    }

    /// <summary>A deployed assembly in the reflector's list, with its check box state.</summary>
    public class BTSAssembly
    {
        public Microsoft.BizTalk.ExplorerOM.BtsAssembly btsAssembly { get; set; }
        public bool isChecked { get; set; }
    }

    /// <summary>An artifact kind in the reflector's type list.</summary>
    public class ArtifactTypeItem
    {
        public string Name { get; set; }
        public bool IsChecked { get; set; }
    }
}
