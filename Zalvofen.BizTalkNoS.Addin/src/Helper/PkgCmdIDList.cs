/*
 * Holds the numeric command IDs as uint constants, grouped by the toolbar or context menu that the
 * comments assign them to. Because the class is internal, only this assembly can use them. Because
 * each one is const, its value is copied into the calling code at compile time, so changing an ID
 * means rebuilding that code.
 */
namespace Zalvofen.BizTalkNoS.Addin.Helper
{

    /// <summary>
    /// Helper class that encapsulates all CommandIDs uses by this package.
    /// </summary>
    internal static class PkgCmdIDList
    {
        //Button Name in Premium Tools ToolBar
        public const uint cmdManageLicenseItem = 4249;
        public const uint cmdWildSearchItem = 8193;
        /// <summary>
        /// These two toolbar IDs, 65665 and 65669, are above 65535 and so need more than 16 bits,
        /// unlike every other ID here.
        /// </summary>
        public const uint cmdJackhammeringItem = 65665;
        public const uint cmdSolutionSetting = 65669;

        //Commands and buttons Name in File level Context Menu
        public const uint cmdExpandSolutionItem = 4105;
        public const uint cmdResourceSolutionItem = 4112;
        public const uint cmdCriticalDependenciesItem = 4116;
        public const uint cmdBuildprojectItem = 4117;
        public const uint cmdregisterinGACItem = 4131;
        public const uint cmdunregisterinGACItem = 4132;
        public const uint cmdTestPipelineItem = 4136;
        public const uint cmdTestPipelineComponentItem = 4137;
        public const uint cmdDeployassemblyItem = 4147;
        // Buttons Name in Solution level context menu
        public const uint cmdReflectorItem = 4151;
        /// <summary>
        /// The IDs are not in numeric order: 4181 and 4182 sit between 4151 and 4152, so check the
        /// whole list before choosing a new value.
        /// </summary>
        public const uint cmdReflectorProjectItem = 4181;
        public const uint cmdReflectorSolutionItem = 4182;
        public const uint cmdRefactoryItem = 4152;
        public const uint cmdJackhammeringIndividualItem = 4162;
        public const uint cmdExternalDependenciesItem = 4163;
        public const uint cmdInternalDependenciesItem = 4164;
        public const uint cmdHeuristicInternalPropagationItem = 4165;
        public const uint cmdHeuristicExternalPropagationItem = 4166;
        public const uint cmdHeuristicCircularPropagationItem = 4167;
        public const uint cmdHeuristicAnchoringDependenciesItem = 4168;
        public const uint cmdHeuristicSimilarityDependenciesItem = 4169;
        /// <summary>
        /// No two constants here share a value. The jump from 4169 to 4176 leaves 4170 to 4175
        /// unused.
        /// </summary>
        public const uint cmdHeuristicContagionDependenciesItem = 4176;
        public const uint cmdLocateItItem = 4243;
    }
}
