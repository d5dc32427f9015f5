/*
 * Identifies a monitored environment; ToHtml prints its name, management SQL instance and database
 * name.
 */
namespace SELVETRO.Notifier.Common
{
    public class BizTalkEnvironment
    {
        public string id { get; set; }

        public string Name { get; set; }

        public string MgmtSqlInstanceName { get; set; }

        public string MgmtSqlDbName { get; set; }
    }
}
