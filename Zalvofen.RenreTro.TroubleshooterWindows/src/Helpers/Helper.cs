using System;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Helpers
{
    /// <summary>
    /// Represents BizTalk database types
    /// </summary>
    public enum BizTalkDatabaseType
    {
        /// <summary>
        /// Represents BizTalk MessageBox database
        /// </summary>
        BizTalkMsgboxDb,

        /// <summary>
        /// Represents BizTalk Management database
        /// </summary>
        BizTalkMgmtDb,

        /// <summary>
        /// Represents BizTalk DTA database
        /// </summary>
        BizTalkDTADb,

        /// <summary>
        /// Represents BizTalk Rules Engine database
        /// </summary>
        BizTalkRulesEngineDb,

        /// <summary>
        /// Represents SSO database
        /// </summary>
        SSODb,

        /// <summary>
        /// Represents BAM Primary Import database
        /// </summary>
        BAMPrimaryImportDb,

        /// <summary>
        /// Represents BAM Archive database
        /// </summary>
        BAMArchiveDb,

        /// <summary>
        /// Represents BizTalk Human Workflow Services database
        /// </summary>
        BizTalkHwsDb,

        /// <summary>
        /// Represents BAM Analysis database
        /// </summary>
        BAMAnalysis,

        /// <summary>
        /// Represents BAM Alerts application database
        /// </summary>
        BAMAlertsApplication,

        /// <summary>
        /// Represents BAM Alerts NS main database
        /// </summary>
        BAMAlertsNSMain,

        /// <summary>
        /// Represents BAM Star-schema database
        /// </summary>
        BAMStarSchema,

        /// <summary>
        /// Represents BizTalk EDI database
        /// </summary>
        BizTalkEDIdb,

        /// <summary>
        /// Represents BizTalk Analysis database
        /// </summary>
        BizTalkAnalysisDb,

        /// <summary>
        /// Represents RenreTro database
        /// </summary>
        RenreTro,

        /// <summary>
        /// Represnets BizTalk ESB Exception database
        /// </summary>
        EsbExceptionDb,

        /// <summary>
        /// Represents BizTalk ESB itinerary database
        /// </summary>
        EsbItineraryDb
    }

    /// <summary>
    /// Represents Windows internal product version
    /// </summary>
    public struct WindowsInternalVersions
    {
        /// <summary>
        /// Windows 7
        /// </summary>
        public const double Windows7 = 6.1;

        /// <summary>
        /// Windows 2008 R2
        /// </summary>
        public const double Windows2008R2 = 6.1;

        /// <summary>
        /// Windows 8
        /// </summary>
        public const double Windows8 = 6.2;

        /// <summary>
        /// Windows 2012
        /// </summary>
        public const double Windows2012 = 6.2;

        /// <summary>
        /// Windows 2012 R2
        /// </summary>
        public const double Windows2012R2 = 6.3;

        /// <summary>
        /// Windows 2008
        /// </summary>
        public const double Windows2008 = 6;
    }
}
