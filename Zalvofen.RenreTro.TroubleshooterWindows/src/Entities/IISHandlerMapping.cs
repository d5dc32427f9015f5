using System;
using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    /// <summary>
    /// Represents individual IIS Handler Mapping details
    /// </summary>
    public class IISHandlerMapping
    {
        /// <summary>
        /// Holds the name of the handler mapping
        /// </summary>
        public string name;

        /// <summary>
        /// Holds the path of the handler mapping
        /// </summary>
        public string path;

        /// <summary>
        /// Holds the type of handler mapping
        /// </summary>
        public string type;

        /// <summary>
        /// Holds the script processor of handler mapping
        /// </summary>
        public string scriptProcessor;

        /// <summary>
        /// Holds the value whether handler mapping is enabled or not
        /// </summary>
        public bool enabled;

        /// <summary>
        /// Gets or sets the handler mapping name
        /// </summary>
        public string Name
        {
            // The public field and this property share one value, so a write through either is
            // seen by both.
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the value of path value
        /// </summary>
        public string Path
        {
            // No check is made on the path; null and empty are stored as given.
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// Gets or sets the handler mapping type
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets the handler mapping script processor
        /// </summary>
        public string ScriptProcessor
        {
            get { return scriptProcessor; }
            set { scriptProcessor = value; }
        }

        /// <summary>
        /// Gets ro sets the value indication whether handler mapping is enabled or not
        /// </summary>
        public bool Enabled
        {
            // Defaults to false until set, so an unset mapping reads as disabled.
            get { return enabled; }
            set { enabled = value; }
        }
    }

    /// <summary>
    /// Represents the collection of IIsHandlerMapping class
    /// </summary>
    public class IISHandlerMappingCollection : List<IISHandlerMapping>
    {
    }
}
