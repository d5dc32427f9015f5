using System;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace RenreTro.Tests
{
    // The product as the tests reach it: its databases on the SQL Server stand-in, its non-public members and the
    // monitor engine's activities.
    internal static class Product
    {
        private static readonly object SuperUser = new object();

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

        internal static void SetGlobalProperty(string key, string value) =>
            Sql("DELETE FROM selvetro_admin_GlobalProperties WHERE SettingKey=@p0; INSERT INTO selvetro_admin_GlobalProperties ([SettingKey],[SettingValue]) VALUES (@p0,@p1)", key, value);

        // The user (by default the executing user as the business layer reads it, here the process user) becomes a
        // super user once; the row stays, since other tests may run as it meanwhile (test classes run in parallel, hence
        // the lock). Returns the user's name, as a request to the web host names it.
        internal static string SignInAsSuperUser(string user = null)
        {
            user = user ?? IdentityHelper.GetExecutingUser();
            lock (SuperUser)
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
