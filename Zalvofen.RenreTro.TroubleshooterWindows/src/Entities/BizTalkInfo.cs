/*
 * Identifies a BizTalk installation by version, version number and edition, and names its
 * management database and the SQL instance that hosts it. Each property reads and writes its
 * public field directly.
 */
namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public class BizTalkInfo
    {
        #region Private Variables
        public string bizTalkVersion;
        public string bizTalkVersionNumber;
        public string bizTalkEdition;
        /// <summary>
        /// ValidateRenreTroHealth fills this and the instance below from the first configured
        /// environment.
        /// </summary>
        public string bizTalkMgmtDb;
        public string bizTalkMgmtSqlInstance;
        #endregion
        
        #region Public Properties
        public string BizTalkVersion
        {
            get { return bizTalkVersion; }
            set { bizTalkVersion = value; }
        }


        public string BizTalkVersionNumber
        {
            get { return bizTalkVersionNumber; }
            set { bizTalkVersionNumber = value; }
        }

        public string BizTalkEdition
        {
            get { return bizTalkEdition; }
            set { bizTalkEdition = value; }
        }

        public string BizTalkMgmtDb
        {
            get { return bizTalkMgmtDb; }
            set { bizTalkMgmtDb = value; }
        }

        public string BizTalkMgmtSqlInstance
        {
            get { return bizTalkMgmtSqlInstance; }
            set { bizTalkMgmtSqlInstance = value; }
        }
        #endregion
    }
}
