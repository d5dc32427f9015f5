/*
 * Defines an extension for the AppDynamics extension SDK that is named after the first performance
 * counter's server and category. The constructor sets every descriptive property and starts with
 * no instances. The overridden lifecycle methods only log: Initialize does nothing, Execute
 * returns true, and Stop writes an info line.
 */
using System;
using AppDynamics.Extension.SDK;
using AppDynamics.Extension.SDK.Model;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using System.Collections.Generic;
using AppDynamics.Extension.SDK.Model.Enumeration;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.Analytics.Utility;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.AppDynamicsActivity
{
    public class AppDynamicsPlugin :AExtensionBase
    {

        #region Variables

        private readonly List<ExtensionMetric> extensionMetrics = new List<ExtensionMetric>();
        private readonly string _agentName;

        private Guid _environmentId;

        #endregion

        #region Constructor

        public AppDynamicsPlugin(string agentName, Guid environmentId, List<in_PerfCounterData> counter)
        {
            _agentName = agentName;
            _environmentId = environmentId;

            // The name is built from counter[0], so an empty list throws here; for server "Web1"
            // and category "App:Pool" the name is "Web1(App-Pool)".
            this.ExtensionName = string.Format("{0}({1})", counter[0].ServerName, RemoveSpecialCharacters(counter[0].CategoryName));
            this.Type = ExtensionType.CLRProfileAgent;

            this.Description = "";
            this.Enabled = true;
            

            this.ExecutionType = ExecutionType.SINGLETON;
            this.ExecutionMode = ExecutionMode.DEV;

            // The instance list starts empty; whatever fills it is outside this class.
            this.ListExtensionInstance = new List<ExtensionInstance>();
        }

        #endregion

        #region Override Method
        public override void Initialize()
        {
        }

        public override void Stop()
        {
            logger.Info("Stopping..");
        }
        #endregion

        #region Private Method
        private string RemoveSpecialCharacters(string categoryName)
        {
            // Replaces each colon with a hyphen and leaves other characters as they are; "A:B:C"
            // becomes "A-B-C".
            return System.Text.RegularExpressions.Regex.Replace(categoryName, @"(:)", "-");
        }
        #endregion

        #region Override Method

        public override bool Execute()
        {
            logger.Trace("Executing..");
            return true;
        }

        #endregion
    }
}
