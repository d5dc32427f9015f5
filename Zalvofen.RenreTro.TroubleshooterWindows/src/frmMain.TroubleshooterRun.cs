/*
 * Gathers this server's installation details (Windows, BizTalk, the IIS site, the monitoring and
 * analytics services, the database) and its configured BizTalk environments when the form loads,
 * keeps them in instance fields and in one ConfigurationInformation, and draws them. The Run
 * button passes that configuration, the connection string and the entered passwords and gMSA flags
 * to the shared TroubleshooterHelp, takes the returned configuration in place of the old one and
 * redraws it. UpdateConfigVocab sets depend, webInfo, monitorConfig and analyticsConfig again from
 * whatever configuration it is given, so after each call those fields match it. Selecting a tree
 * node shows one panel and draws that section again, after RemoveHandlers has emptied the shared
 * exception link.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;
using Zalvofen.RenreTro.TroubleshooterWindows.Helpers;

namespace Zalvofen.RenreTro.TroubleshooterWindows
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Static, so every frmMain instance shares this one helper.
        /// </summary>
        private static TroubleshooterHelp troubleshoot = new TroubleshooterHelp();
        private ConfigurationInformation config;
        private WebConfiguration webInfo;
        private MonitoringConfiguration monitorConfig;
        private AnalyticsConfiguration analyticsConfig;
        private Dependencies depend;
        private string connectionString;
        private string jsonOutput;
        private bool isShown;

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads what this server has installed, the configured environments and their servers, and
        /// draws it. The checks themselves run from the Run button.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            UpdateUI();
            // Without the Windows version key nothing about this server can be read; an empty
            // record keeps the other lookups going so each reports what it cannot reach.
            depend = GetGeneralInfo() ?? new Dependencies { localServerInfo = new LocalServerInformation() };
            depend.bizTalkServer = GetBizTalkInfo();
            depend.bt360WebConfiguration = GetIISInfo();
            webInfo = depend.bt360WebConfiguration;
            // GetWebConfiguration runs only when IIS information was found. Its result goes only
            // into webInfo, while depend keeps GetIISInfo's record, so UpdateConfigVocab at the
            // end of this method sets webInfo back from depend.
            if (webInfo != null)
                webInfo = GetWebConfiguration();
            monitorConfig = GetMonitoringConfiguration();
            analyticsConfig = GetAnalyticsConfiguration();
            depend.bt360MonitoringConfiguration = monitorConfig;
            depend.bt360AnalyticsConfiguration = analyticsConfig;
            // Kept in a field because the Run button passes it to ValidateEnviroments.
            connectionString = GetConnectionString();
            depend.bt360DatabaseConfiguration = GetRenreTroDb();
            config = new ConfigurationInformation
            {
                bt360Components = new Components { bt360Dependencies = depend },
                bt360ConfigEnviroments = GetConfiguredEnviroments()
            };
            // Server checks are read only when environments were found. If they throw, the message
            // is shown and loading goes on with bt360ServerChecks left null, so no server check
            // controls are built.
            if (config.bt360ConfigEnviroments != null)
            {
                try
                {
                    config.bt360ServerChecks = GetServerChecks(config.bt360ConfigEnviroments);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", ex.Message, ex.StackTrace));
                }
            }
            // UpdateAccountView is the only call here that sees webInfo as GetWebConfiguration
            // returned it; the next call sets webInfo again from depend.
            UpdateAccountView(webInfo, monitorConfig, analyticsConfig);
            CreateNodesInTreeView(config);
            UpdateConfigVocab(config);
        }

        /// <summary>
        /// Runs the checks of every configured environment with the passwords given and draws the
        /// first environment's results.
        /// </summary>
        private void btnRunTroubleshooter_Click(object sender, EventArgs e)
        {
            // Besides the message, this guard keeps the [0] index at the end of the method from
            // failing on an empty collection.
            if (config.bt360ConfigEnviroments == null || config.bt360ConfigEnviroments.Count == 0)
            {
                MessageBox.Show("No BizTalk environment is configured. Use Change to enter the BizTalk management database.", "Error");
                return;
            }
            // In single mode the one password and one gMSA flag stand for all three accounts (IIS
            // app pool, monitoring service, analytics service); otherwise each account uses its
            // own box.
            bool single = chckPassword.CheckState == CheckState.Checked;
            ConfigurationInformation result;
            try
            {
                Cursor = Cursors.WaitCursor;
                result = troubleshoot.ValidateEnviroments(config,
                    single ? txtUniPassword.Text : txtIISAppPoolPassword.Text,
                    single ? txtUniPassword.Text : txtMonitorSvcPassword.Text,
                    single ? txtUniPassword.Text : txtAnalyticsSvcPassword.Text,
                    connectionString,
                    single ? chckGMSA.Checked : chckAppPoolGMSA.Checked,
                    single ? chckGMSA.Checked : chckMonitoringGMSA.Checked,
                    single ? chckGMSA.Checked : chckAnalyticsGMSA.Checked);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", ex.Message, ex.StackTrace));
                return;
            }
            finally
            {
                // Runs both after success and on the error return, so the wait cursor never stays.
                Cursor = Cursors.Default;
            }
            // config is replaced only when validation returned without throwing; on failure the
            // previous configuration and drawing stay.
            config = result;
            UpdateConfigVocab(config);
            CheckForErrors(config.bt360ConfigEnviroments);
            // Only the first environment's checks are drawn on the panels; every environment's
            // node still gets its status icon from CheckForErrors.
            UpdateUI(config.bt360ConfigEnviroments[0].enviromentCheck, config.bt360Components.bt360Dependencies);
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The four fixed nodes carry no Tag, so env is non-null only for nodes added by
            // CreateNodesInTreeView.
            var env = e.Node.Tag as ConfiguredEnviroments;
            panWeb.Visible = e.Node.Name == "nodWeb";
            panDatabase.Visible = e.Node.Name == "nodDatabase";
            panMonitoring.Visible = e.Node.Name == "nodMonitoring";
            panAnalytics.Visible = e.Node.Name == "nodAnalytics";
            panEnvironment.Visible = env != null;
            // Must run before the section is drawn again; otherwise handlers attached for sections
            // shown earlier would stay on the link and run along with the current one.
            RemoveHandlers();
            lnkExceptionDetail.Visible = false;
            picException.Visible = false;

            // Drawing the selected section again attaches its exceptions to the link.
            switch (e.Node.Name)
            {
                case "nodWeb": UpdateWebUI(); break;
                case "nodDatabase": UpdateUI(depend?.bt360DatabaseConfiguration); break;
                case "nodMonitoring": UpdateUI(monitorConfig); break;
                case "nodAnalytics": UpdateUI(analyticsConfig); break;
            }
            if (env != null)
            {
                lblEnviromentSQLInstance.Text = env.sqlInstanceName;
                lblEnviromentMgmtDb.Text = env.databaseName;
                // Cleared so the previous environment's groups do not stay listed when this
                // environment has none.
                ntGroupsList.DataSource = null;
                if (env.enviromentCheck != null)
                    UpdateUI(env.enviromentCheck.sqlInstanceCheck);
                if (env.ntGroups != null || env.enviromentCheck?.sqlInstanceCheck != null)
                    UpdateUI(env);
            }
        }

        /// <summary>
        /// Adds one node per configured environment after the four fixed nodes.
        /// </summary>
        private void CreateNodesInTreeView(ConfigurationInformation configuration)
        {
            // The first four nodes (Web, Database, Monitoring, Analytics) are fixed. Removing
            // everything after them keeps repeated calls from adding environment nodes twice.
            while (treeView1.Nodes.Count > 4)
                treeView1.Nodes.RemoveAt(4);
            if (configuration?.bt360ConfigEnviroments == null)
                return;
            for (int i = 0; i < configuration.bt360ConfigEnviroments.Count; i++)
            {
                var env = configuration.bt360ConfigEnviroments[i];
                // The index in the name is the lookup key CheckForErrors uses, so node i always
                // belongs to collection item i.
                treeView1.Nodes.Add(new TreeNode("Environment: " + env.enviromentName) { Name = "nodEnviroment" + i, Tag = env });
            }
        }

        /// <summary>
        /// Takes the form's data from a configuration (read here or loaded from a report) and draws it.
        /// </summary>
        private void UpdateConfigVocab(ConfigurationInformation configuration)
        {
            // Every field uses null propagation because a configuration loaded from a report may
            // lack any part; each UpdateUI call below then receives null.
            depend = configuration.bt360Components?.bt360Dependencies;
            webInfo = depend?.bt360WebConfiguration;
            monitorConfig = depend?.bt360MonitoringConfiguration;
            analyticsConfig = depend?.bt360AnalyticsConfiguration;

            UpdateUI(depend);
            UpdateUI(depend?.bizTalkServer);
            UpdateUI(webInfo);
            UpdateWebUI();
            UpdateUI(depend?.bt360DatabaseConfiguration);
            UpdateUI(monitorConfig);
            UpdateUI(analyticsConfig);
            // Cleared first so checks from an earlier configuration do not remain when the new one
            // has none.
            panServerChecks.Controls.Clear();
            if (configuration.bt360ServerChecks != null)
                SetServerChecksControls(configuration.bt360ServerChecks);
        }

        private void UpdateWebUI()
        {
            // The web section is drawn as present when exceptions were recorded or when both the
            // site and the app pool are known. Any other case is drawn with a null configuration
            // and empty site and pool records.
            if (webInfo != null && ((webInfo.exceptionDetails != null && webInfo.exceptionDetails.Count > 0) || (webInfo.site != null && webInfo.applicationPoolConfig != null)))
            {
                UpdateUI(webInfo, webInfo.site, webInfo.applicationPoolConfig);
            }
            else
            {
                // A typed null local selects the UpdateUI overload whose first parameter is
                // WebConfiguration.
                WebConfiguration notInstalled = null;
                UpdateUI(notInstalled, new SiteDetails(), new ApplicationPoolConfiguration());
            }
        }

        /// <summary>
        /// Marks each environment's node as failed when its checks recorded exceptions.
        /// </summary>
        private void CheckForErrors(ConfiguredEnviromentsCollection enviroments)
        {
            if (enviroments == null)
                return;
            for (int i = 0; i < enviroments.Count; i++)
            {
                EnvironmentInfo check = enviroments[i].enviromentCheck;
                if (check == null)
                    continue;
                // Each ?.Count > 0 is false when any link in the chain is null, so a check that
                // never ran counts as passed. Example: iisCheck with 2 exceptions makes failed
                // true.
                bool failed = (check.sqlInstanceCheck?.bizTalkMgmtDbPermissionCheck?.ExceptionDetails?.Count > 0)
                    || (check.iisCheck?.exceptionDetails?.Count > 0)
                    || (check.iisAppPoolIdentityCheck?.exceptionDetails?.Count > 0)
                    || (check.monitoringServiceIdentityCheck?.exceptionDetails?.Count > 0)
                    || (check.analyticsServiceIdentityCheck?.exceptionDetails?.Count > 0);
                TreeNode[] nodes = treeView1.Nodes.Find("nodEnviroment" + i, true);
                if (nodes.Length > 0)
                {
                    // Image 1 marks a failed environment and image 2 a passed one; the same index
                    // is used selected and unselected so the icon does not change on selection.
                    nodes[0].ImageIndex = failed ? 1 : 2;
                    nodes[0].SelectedImageIndex = failed ? 1 : 2;
                }
            }
        }

        /// <summary>
        /// Asks for the SQL instance and database of the BizTalk management database of the selected
        /// environment (or of a new one when none is configured) and reads its NT groups again.
        /// </summary>
        private void ChangeBizTalkMgmtDetail()
        {
            // The selected node's environment if it is an environment node, else the first
            // configured one, else null, which leads to creating a new environment below.
            var env = treeView1.SelectedNode?.Tag as ConfiguredEnviroments ?? config.bt360ConfigEnviroments?.FirstOrDefault();
            var detail = new BizTalkMgmtDetail
            {
                SqlInstanceName = env?.sqlInstanceName ?? depend?.bizTalkServer?.bizTalkMgmtSqlInstance,
                DatabaseName = env?.databaseName ?? depend?.bizTalkServer?.bizTalkMgmtDb
            };
            // Built in code; only the OK button, or Enter through AcceptButton, returns OK.
            // Closing any other way returns without changing anything.
            using (var dlg = new Form { Text = "BizTalk management database", ClientSize = new Size(360, 110), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                var txtSql = new TextBox { Text = detail.SqlInstanceName, Location = new Point(110, 10), Width = 240 };
                var txtDb = new TextBox { Text = detail.DatabaseName, Location = new Point(110, 40), Width = 240 };
                var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(275, 75) };
                dlg.Controls.AddRange(new Control[] { new Label { Text = "SQL instance:", Location = new Point(5, 13) }, txtSql, new Label { Text = "Database:", Location = new Point(5, 43) }, txtDb, btnOk });
                dlg.AcceptButton = btnOk;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // Read inside the using block, before the dialog and its text boxes are disposed.
                detail.SqlInstanceName = txtSql.Text;
                detail.DatabaseName = txtDb.Text;
            }
            if (env == null)
            {
                // With no environment configured, a single new one named after the database
                // replaces the collection, and the tree is rebuilt to show its node.
                env = new ConfiguredEnviroments { enviromentName = detail.DatabaseName };
                config.bt360ConfigEnviroments = new ConfiguredEnviromentsCollection { env };
                CreateNodesInTreeView(config);
            }
            env.sqlInstanceName = detail.SqlInstanceName;
            env.databaseName = detail.DatabaseName;
            // Only the NT groups are read again for the new values; earlier check results on this
            // environment stay until the next run.
            env.ntGroups = troubleshoot.GetNTGroups(new BizTalkInfo { bizTalkMgmtSqlInstance = detail.SqlInstanceName, bizTalkMgmtDb = detail.DatabaseName });
            lblEnviromentSQLInstance.Text = env.sqlInstanceName;
            lblEnviromentMgmtDb.Text = env.databaseName;
            ntGroupsList.DataSource = null;
            if (env.ntGroups != null)
                UpdateUI(env);
        }

        /// <summary>
        /// Removes every Click handler from the shared exception link.
        /// </summary>
        private void RemoveHandlers()
        {
            // The key field is EventClick in .NET Framework and ClickEvent in Mono.
            FieldInfo keyField = typeof(Control).GetField("EventClick", BindingFlags.Static | BindingFlags.NonPublic)
                ?? typeof(Control).GetField("ClickEvent", BindingFlags.Static | BindingFlags.NonPublic);
            // When neither field exists, key is null and nothing is removed.
            object key = keyField?.GetValue(null);
            // Events is a protected Component property, so it is read through reflection.
            var events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lnkExceptionDetail, null);
            // events[key] is the combined delegate of every handler added under that key, so one
            // RemoveHandler call removes all of them.
            if (key != null && events[key] != null)
                events.RemoveHandler(key, events[key]);
        }

        private static string GetHelpTextFromResourceFile(string fileName)
        {
            // Resources are looked up under the namespace prefix plus fileName. A name not found
            // gives a null stream, and StreamReader then throws ArgumentNullException.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Zalvofen.RenreTro.TroubleshooterWindows.Resources." + fileName))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
