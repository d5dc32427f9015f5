using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Zalvofen.RenreTro.BusinessService.Utility;

// The test collections run one after another: Mono's configuration is not safe when two threads read sections of one
// section group (system.net: mail, web requests) for the first time at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace RenreTro.Tests
{
    // The product as the tests reach it: its databases on the SQL Server stand-in, its non-public members and the
    // monitor engine's activities.
    internal static class Product
    {
        // The environment that the plug-ins are handed; its management database is on no server.
        internal static readonly SELVETRO.Plugin.Common.BizTalkEnvironmentSetting PluginEnvironment = new SELVETRO.Plugin.Common.BizTalkEnvironmentSetting
        {
            Id = Guid.NewGuid().ToString(), Name = "Test", MgmtDbName = "BizTalkMgmtDb", MgmtDbSqlInstanceName = "SQL01"
        };

        // A statement on the product database; values are @p0, @p1, ...; the first column of the first row.
        internal static object Sql(string query, params object[] values) => SqlOn("RenreTro", query, values);

        internal static object SqlOn(string database, string query, params object[] values)
        {
            using (var connection = new SqlConnection("Data Source=localhost;Initial Catalog=" + database + ";Integrated Security=True;Enlist=false"))
            using (var command = new SqlCommand(query, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        // A new active environment on the management database BizTalkMgmtDb.
        internal static Guid AddEnvironment()
        {
            Guid environment = Guid.NewGuid();
            Sql("INSERT INTO selvetro_admin_BizTalkEnvironment ([EnvironmentId],[Name],[BizTalkMgmtSqlInstance],[BizTalkMgmtDb],[Sequence],[IsActive]) VALUES (@p0,@p1,'localhost','BizTalkMgmtDb',1,1)",
                environment, "Env" + environment.ToString("N").Substring(0, 8));
            return environment;
        }

        // A new application in the management database BizTalkMgmtDb, as deploying it writes it (the catalog of the
        // ExplorerOM stand-in): an assembly with an orchestration on the default host (bound, unenlisted), a schema, a
        // map and a pipeline; a receive port <name>In with a disabled FILE location <name>In.File; an unenlisted send
        // port <name>Out with a FILE transport; an unenlisted send port group <name>Group. Returns its name.
        internal static string DeployApplication()
        {
            string name = "App" + Guid.NewGuid().ToString("N").Substring(0, 12);
            SqlOn("BizTalkMgmtDb", @"DECLARE @app int, @asm int, @host int, @file int, @pl int, @rp int, @sp int;
                SET @host = (SELECT MIN(Id) FROM adm_Host WHERE IsDefault = 1);
                IF NOT EXISTS (SELECT 1 FROM adm_Adapter WHERE Name = 'FILE') INSERT INTO adm_Adapter (Name) VALUES ('FILE');
                SET @file = (SELECT MIN(Id) FROM adm_Adapter WHERE Name = 'FILE');
                INSERT INTO bts_application (nvcName) VALUES (@p0); SET @app = SCOPE_IDENTITY();
                INSERT INTO bts_assembly (nvcName, nvcVersion, nvcCulture, nvcPublicKeyToken, nvcFullName, nApplicationID)
                VALUES (@p0, '1.0.0.0', 'neutral', '0123456789abcdef', @p0 + ', Version=1.0.0.0, Culture=neutral, PublicKeyToken=0123456789abcdef', @app); SET @asm = SCOPE_IDENTITY();
                INSERT INTO bts_item (AssemblyId, FullName) VALUES (@asm, @p0 + '.Process');
                INSERT INTO bts_orchestration (nItemID, nAssemblyID, nvcFullName, nOrchestrationStatus, nAdminHostID) VALUES (SCOPE_IDENTITY(), @asm, @p0 + '.Process', 2, @host);
                INSERT INTO bts_item (AssemblyId, FullName) VALUES (@asm, @p0 + '.Order');
                INSERT INTO bt_DocumentSpec (itemid, assemblyid, msgtype, clr_assemblyname, target_namespace)
                VALUES (SCOPE_IDENTITY(), @asm, 'http://orders#Order', @p0 + ', Version=1.0.0.0, Culture=neutral, PublicKeyToken=0123456789abcdef', 'http://orders');
                INSERT INTO bts_item (AssemblyId, FullName) VALUES (@asm, @p0 + '.OrderToOrder');
                INSERT INTO bt_MapSpec (itemid, assemblyid, indoc_docspec_name, outdoc_docspec_name) VALUES (SCOPE_IDENTITY(), @asm, @p0 + '.Order', @p0 + '.Order');
                INSERT INTO bts_pipeline (Name, nAssemblyID) VALUES (@p0 + '.ReceiveOrders', @asm); SET @pl = SCOPE_IDENTITY();
                INSERT INTO bts_receiveport (nvcName, nApplicationID) VALUES (@p0 + 'In', @app); SET @rp = SCOPE_IDENTITY();
                INSERT INTO adm_ReceiveHandler (HostId, AdapterId) VALUES (@host, @file);
                INSERT INTO adm_ReceiveLocation (Name, ReceivePortId, AdapterId, ReceiveHandlerId, InboundTransportURL, Disabled, IsPrimary, ReceivePipelineId, RecurrenceType, RecurFrom, RecurInterval)
                VALUES (@p0 + 'In.File', @rp, @file, SCOPE_IDENTITY(), 'C:\in\*.xml', 1, 1, @pl, 0, GETDATE(), 1);
                INSERT INTO bts_sendport (nvcName, nApplicationID) VALUES (@p0 + 'Out', @app); SET @sp = SCOPE_IDENTITY();
                INSERT INTO adm_SendHandler (HostId, AdapterId) VALUES (@host, @file);
                INSERT INTO bts_sendport_transport (nSendPortID, bIsPrimary, nTransportTypeId, nSendHandlerID, nvcAddress) VALUES (@sp, 1, @file, SCOPE_IDENTITY(), 'C:\out\%MessageID%.xml');
                INSERT INTO bts_sendportgroup (nvcName, nApplicationID) VALUES (@p0 + 'Group', @app)", name);
            return name;
        }

        // The catalog (ExplorerOM) of BizTalkMgmtDb, as a new explorer reads it.
        internal static Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer Catalog() =>
            new Microsoft.BizTalk.ExplorerOM.BtsCatalogExplorer { ConnectionString = "Data Source=localhost;Initial Catalog=BizTalkMgmtDb;Integrated Security=True;Enlist=false" };

        internal static void SetGlobalProperty(string key, string value) =>
            Sql("DELETE FROM selvetro_admin_GlobalProperties WHERE SettingKey=@p0; INSERT INTO selvetro_admin_GlobalProperties ([SettingKey],[SettingValue]) VALUES (@p0,@p1)", key, value);

        // The user (by default the executing user as the business layer reads it, here the process user) becomes a
        // super user once; the row stays, since other tests run as it too. Returns the user's name, as a request to the
        // web host names it.
        internal static string SignInAsSuperUser(string user = null)
        {
            user = user ?? IdentityHelper.GetExecutingUser();
            Sql("IF NOT EXISTS (SELECT 1 FROM selvetro_admin_AdminUserOrRole WHERE DomainName=@p0 AND UserOrRoleName=@p1) " +
                "INSERT INTO selvetro_admin_AdminUserOrRole ([DomainName],[UserOrRoleName],[IsRole],[CreatedBy],[CreatedDate]) VALUES (@p0,@p1,0,@p1,GETUTCDATE())",
                IdentityHelper.GetDomainName(user), IdentityHelper.GetUserName(user));
            return IdentityHelper.GetUserName(user);
        }

        // A member of the product's code (non-public and inherited ones too), static when target is a Type; null
        // arguments match any type.
        internal static object Call(object target, string method, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo member = Array.Find(type.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy),
                m => m.Name == method && m.GetParameters().Length == args.Length
                    && Array.TrueForAll(m.GetParameters(), p => args[p.Position] == null || p.ParameterType.IsInstanceOfType(args[p.Position])));
            try
            {
                return member.Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // The monitor engine's (037) activity run once on this machine as the active node.
        internal static void RunActivity(string activity)
        {
            Sql("IF NOT EXISTS (SELECT 1 FROM selvetro_admin_MonitoringServerHA WHERE RegisteredServer=@p0) INSERT INTO selvetro_admin_MonitoringServerHA ([Id],[RegisteredServer],[CurrentlyActive]) VALUES (NEWID(),@p0,1);" +
                "UPDATE selvetro_admin_MonitoringServerHA SET CurrentlyActive=1, LastLiveTiming=GETUTCDATE() WHERE RegisteredServer=@p0", Environment.MachineName);
            Tick(Activator.CreateInstance(Assembly.Load("Zalvofen.RenreTro.InfoTrack").GetType("Zalvofen.RenreTro.InfoTrack.ActivitiesMain." + activity), true));
        }

        // Starts an activity (BaseActivity) far from its first tick, runs one tick as the timer would, and stops it.
        internal static void Tick(object activity)
        {
            Call(activity, "StartActivity", int.MaxValue, 60000);
            try
            {
                Call(activity, "TimerElapsed", null, null);
            }
            finally
            {
                Call(activity, "StopActivity");
            }
        }
    }
}
