/*
 * Describes a database by name, SQL instance, physical server and BizTalk database type; Databases
 * is a plain list of these.
 */
using Zalvofen.RenreTro.TroubleshooterWindows.Helpers;
using System;
using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    public class Database
    {
        public String name { set; get; }
        public String sqlInstanceName { set; get; }
        public String sqlPhysicalServerName { set; get; }

        public BizTalkDatabaseType biztalkDatabaseType { set; get; }
    }

    public class Databases: List<Database>
    {

    }
}
