using System.Drawing;
using System.Windows.Forms;

namespace Zalvofen.RenreTro.TroubleshooterWindows
{
    public partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        private ImageList imgList, treeImages;
        private TreeView treeView1;
        private Panel panWeb, panDatabase, panMonitoring, panAnalytics, panEnvironment, panServerChecks, singleAccountView, multipleAccountView;
        private Label lblGeneralWindowsVersion, lblGeneralIISVersion, lblGeneralToolVersion, lblBtsVersion, lblBtsEdition, lblBtsVersionNumber,
            lblIISASPNETInstalled, lblIISWindowsAuthInstalled, lblIISWCFHTTPActivation, lblIISStaticContentInstalled,
            lblRenreTroWebVersion, lblRenreTroAdminSvcUrl, lblRenreTroSiteName, lblRenreTroVirtualDirName, lblRenreTroWebInstallationFolder,
            lblRenreTroAppPoolName, lblRenreTroAppPoolIdentity, lblRenreTroAppPoolNETVersion, lblRenreTroEnabled32BitApps, lblRenreTroWebConfigConnString,
            lbDatabaseName, lblInstanceName, lblDatabaseVersion, lblDatabaseSecurityMode,
            lblMonitoringVersion, lblMonitorInstallationFolder, lblMonitorServiceAccount, lblMonitorDatabaseConfiguration, lblRenreTroMonitoringSvcIdentity,
            lblAnalyticsVersion, lblAnalyticsInstallationFolder, lblAnalyticsServiceAccount, lblAnalyticsDatabaseConfiguration, lblRenreTroAnalyticsSvcIdentity,
            lblEnviromentSQLInstance, lblEnviromentMgmtDb, singleAccountLabel, lblUniAccountName;
        private LinkLabel lblRenreTroUrl, lnkbtnAdminSvcLink, lnkbtnAppPoolGroups, lnkbtnMonSvcGroups, lnkbtnAnaSvcGroups, lnkbtnChangeMgmtDetails,
            lnkbtnHelpSQL, lnkbtnHelpConfig, lnkbtnHelpIIS, lnkbtnHelpAD, lnkbtnHelpHotfix, lnkExceptionDetail, zipDownloadLink;
        private PictureBox picException, zipImage, pic_Hotfix_KB980368,
            pic_IIS_ASPNET, pic_IIS_Windows_Auth, pic_IIS_StaticContentInstalled, pic_IIS_WCFHTTPActivation, pic_IIS_32BitApp, pic_IIS_MIME_Maps,
            pic_IIS_AppPool_NET, pic_IIS_AdminService_Accessible,
            pic_SQL_adm_OtherDatabases, pic_SQL_adm_BackupHistory, pic_SQL_adm_Server2HostMapping, pic_SQL_adm_ServiceClass,
            pic_SQL_bts_dynamic_sendport_handlers, pic_SQL_bts_dynamicport_subids, pic_SQL_BizTalkDbVersion,
            pic_AD_IIS_BizTalk_Server_Administrators, pic_AD_IIS_BizTalk_Server_Operators, pic_AD_IIS_BizTalk_Application_Users, pic_AD_IIS_BizTalk_Isolated_Host_Users,
            pic_AD_IIS_SSO_Administrators, pic_AD_IIS_Builtin_Administrators, pic_AD_IIS_SQL_Sys_Admin,
            pic_AD_MON_BizTalk_Server_Administrators, pic_AD_MON_BizTalk_Server_Operators, pic_AD_MON_BizTalk_Application_Users, pic_AD_MON_BizTalk_Isolated_Host_Users,
            pic_AD_MON_SSO_Administrators, pic_AD_MON_Builtin_Administrators, pic_AD_MON_SQL_Sys_Admin,
            pic_AD_ANA_BizTalk_Server_Administrators, pic_AD_ANA_BizTalk_Server_Operators, pic_AD_ANA_BizTalk_Application_Users, pic_AD_ANA_BizTalk_Isolated_Host_Users,
            pic_AD_ANA_SSO_Administrators, pic_AD_ANA_Builtin_Administrators, pic_AD_ANA_SQL_Sys_Admin;
        private TextBox txtUniPassword, txtIISAppPoolPassword, txtMonitorSvcPassword, txtAnalyticsSvcPassword;
        private CheckBox chckPassword, chckGMSA, chckAppPoolGMSA, chckMonitoringGMSA, chckAnalyticsGMSA;
        private ListBox listNetVersions, ntGroupsList;
        private DataGridView dataGridTopTables;
        private Button btnRunTroubleshooter, btnGenerateReport, btnLoadReport;

        private static T Add<T>(Control parent, T control, string name, int x, int y, int width, int height = 18) where T : Control
        {
            control.Name = name;
            control.Location = new Point(x, y);
            control.Size = new Size(width, height);
            parent.Controls.Add(control);
            return control;
        }

        private static Label Caption(Control parent, string text, int x, int y, int width = 110)
        {
            return Add(parent, new Label { Text = text }, "", x, y, width);
        }

        private static Label Value(Control parent, string caption, string name, int x, int y, int width = 170)
        {
            Caption(parent, caption, x, y);
            return Add(parent, new Label(), name, x + 110, y, width);
        }

        private static PictureBox Check(Control parent, string caption, string name, int x, int y)
        {
            Caption(parent, caption, x + 20, y, 220);
            return Add(parent, new PictureBox { SizeMode = PictureBoxSizeMode.Zoom }, name, x, y, 16, 16);
        }

        private static LinkLabel Link(Control parent, string text, string name, int x, int y, int width, LinkLabelLinkClickedEventHandler handler)
        {
            var link = Add(parent, new LinkLabel { Text = text }, name, x, y, width);
            link.LinkClicked += handler;
            return link;
        }

        private static Panel SectionPanel(Control parent, string name)
        {
            return Add(parent, new Panel { BorderStyle = BorderStyle.FixedSingle, AutoScroll = true, Visible = false }, name, 210, 120, 570, 360);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            Text = "RenreTro Troubleshooting Diagnoser Tool";
            ClientSize = new Size(1120, 700);
            StartPosition = FormStartPosition.CenterScreen;

            // Status images: 0 good, 1 error, 2 warning, 3 unknown. The tree's: 0 not checked, 1 failed, 2 loaded.
            imgList = new ImageList(components);
            foreach (var name in new[] { "good.png", "error.png", "warn.png", "unknown.png" })
                imgList.Images.Add(Properties.Resources.GetImage(name));
            treeImages = new ImageList(components);
            foreach (var name in new[] { "unknown.png", "error.png", "good.png" })
                treeImages.Images.Add(Properties.Resources.GetImage(name));

            // General information
            lblGeneralWindowsVersion = Value(this, "Windows:", "lblGeneralWindowsVersion", 5, 8, 230);
            lblGeneralIISVersion = Value(this, "IIS version:", "lblGeneralIISVersion", 360, 8, 60);
            lblGeneralToolVersion = Value(this, "Tool version:", "lblGeneralToolVersion", 540, 8, 100);
            lblBtsVersion = Value(this, "BizTalk:", "lblBtsVersion", 5, 30, 230);
            lblBtsEdition = Value(this, "Edition:", "lblBtsEdition", 360, 30, 60);
            lblBtsVersionNumber = Value(this, "Version:", "lblBtsVersionNumber", 540, 30, 100);
            lblIISASPNETInstalled = Value(this, "ASP.NET:", "lblIISASPNETInstalled", 5, 52, 60);
            lblIISWindowsAuthInstalled = Value(this, "Windows Auth:", "lblIISWindowsAuthInstalled", 190, 52, 60);
            lblIISWCFHTTPActivation = Value(this, "WCF Activation:", "lblIISWCFHTTPActivation", 375, 52, 60);
            lblIISStaticContentInstalled = Value(this, "Static Content:", "lblIISStaticContentInstalled", 560, 52, 60);
            lnkbtnChangeMgmtDetails = Link(this, "Change BizTalk management database...", "lnkbtnChangeMgmtDetails", 5, 80, 300, lnkbtnChangeMgmtDetails_LinkClicked);
            Caption(this, ".NET versions:", 790, 8);
            listNetVersions = Add(this, new ListBox(), "listNetVersions", 900, 8, 210, 100);

            // The four sections and the environments
            treeView1 = Add(this, new TreeView { ImageList = treeImages, HideSelection = false }, "treeView1", 5, 120, 200, 360);
            treeView1.Nodes.Add(new TreeNode("RenreTro Web") { Name = "nodWeb" });
            treeView1.Nodes.Add(new TreeNode("RenreTro Database") { Name = "nodDatabase" });
            treeView1.Nodes.Add(new TreeNode("Monitoring Service") { Name = "nodMonitoring" });
            treeView1.Nodes.Add(new TreeNode("Analytics Service") { Name = "nodAnalytics" });
            treeView1.AfterSelect += treeView1_AfterSelect;

            panWeb = SectionPanel(this, "panWeb");
            panWeb.Visible = true;
            lblRenreTroWebVersion = Value(panWeb, "Version:", "lblRenreTroWebVersion", 5, 5);
            Caption(panWeb, "Site URL:", 5, 27);
            lblRenreTroUrl = Link(panWeb, "", "lblRenreTroUrl", 115, 27, 170, lblRenreTroUrl_LinkClicked);
            lblRenreTroAdminSvcUrl = Value(panWeb, "Admin service:", "lblRenreTroAdminSvcUrl", 5, 49);
            lblRenreTroSiteName = Value(panWeb, "Site:", "lblRenreTroSiteName", 5, 71);
            lblRenreTroVirtualDirName = Value(panWeb, "Virtual directory:", "lblRenreTroVirtualDirName", 5, 93);
            lblRenreTroWebInstallationFolder = Value(panWeb, "Installation folder:", "lblRenreTroWebInstallationFolder", 5, 115);
            lblRenreTroAppPoolName = Value(panWeb, "App pool:", "lblRenreTroAppPoolName", 5, 137);
            lblRenreTroAppPoolIdentity = Value(panWeb, "App pool identity:", "lblRenreTroAppPoolIdentity", 5, 159);
            lnkbtnAppPoolGroups = Link(panWeb, "Member of...", "lnkbtnAppPoolGroups", 115, 179, 170, lnkbtnAppPoolGroups_LinkClicked);
            lnkbtnAppPoolGroups.Visible = false;
            lblRenreTroAppPoolNETVersion = Value(panWeb, "App pool .NET:", "lblRenreTroAppPoolNETVersion", 5, 201);
            lblRenreTroEnabled32BitApps = Value(panWeb, "32-bit apps:", "lblRenreTroEnabled32BitApps", 5, 223);
            lblRenreTroWebConfigConnString = Value(panWeb, "Connection string:", "lblRenreTroWebConfigConnString", 5, 245, 170);
            lblRenreTroWebConfigConnString.Height = 54;
            lnkbtnHelpConfig = Link(panWeb, "Help", "lnkbtnHelpConfig", 115, 301, 60, lnkbtnHelp_LinkClicked);
            Caption(panWeb, "IIS checks", 290, 5, 120);
            lnkbtnHelpIIS = Link(panWeb, "Help", "lnkbtnHelpIIS", 420, 5, 40, lnkbtnHelp_LinkClicked);
            pic_IIS_ASPNET = Check(panWeb, "ASP.NET installed", "pic_IIS_ASPNET", 290, 24);
            pic_IIS_Windows_Auth = Check(panWeb, "Windows Authentication", "pic_IIS_Windows_Auth", 290, 43);
            pic_IIS_StaticContentInstalled = Check(panWeb, "Static Content", "pic_IIS_StaticContentInstalled", 290, 62);
            pic_IIS_WCFHTTPActivation = Check(panWeb, "WCF HTTP Activation", "pic_IIS_WCFHTTPActivation", 290, 81);
            pic_IIS_32BitApp = Check(panWeb, "32-bit applications enabled", "pic_IIS_32BitApp", 290, 100);
            pic_IIS_MIME_Maps = Check(panWeb, ".svc handler mappings", "pic_IIS_MIME_Maps", 290, 119);
            pic_IIS_AppPool_NET = Check(panWeb, "App pool .NET version mapped", "pic_IIS_AppPool_NET", 290, 138);
            pic_IIS_AdminService_Accessible = Check(panWeb, "Admin service", "pic_IIS_AdminService_Accessible", 290, 157);
            lnkbtnAdminSvcLink = Link(panWeb, "Access", "lnkbtnAdminSvcLink", 420, 157, 70, lnkbtnAdminSvcLink_LinkClicked);
            lnkbtnAdminSvcLink.Visible = false;
            pic_Hotfix_KB980368 = Check(panWeb, "Hotfix KB980368", "pic_Hotfix_KB980368", 290, 176);
            lnkbtnHelpHotfix = Link(panWeb, "Help", "lnkbtnHelpHotfix", 420, 176, 40, lnkbtnHelp_LinkClicked);
            Caption(panWeb, "App pool identity groups", 290, 200, 150);
            lnkbtnHelpAD = Link(panWeb, "Help", "lnkbtnHelpAD", 445, 200, 40, lnkbtnHelp_LinkClicked);
            pic_AD_IIS_BizTalk_Server_Administrators = Check(panWeb, "BizTalk Server Administrators", "pic_AD_IIS_BizTalk_Server_Administrators", 290, 219);
            pic_AD_IIS_BizTalk_Server_Operators = Check(panWeb, "BizTalk Server Operators", "pic_AD_IIS_BizTalk_Server_Operators", 290, 238);
            pic_AD_IIS_BizTalk_Application_Users = Check(panWeb, "BizTalk Application Users", "pic_AD_IIS_BizTalk_Application_Users", 290, 257);
            pic_AD_IIS_BizTalk_Isolated_Host_Users = Check(panWeb, "BizTalk Isolated Host Users", "pic_AD_IIS_BizTalk_Isolated_Host_Users", 290, 276);
            pic_AD_IIS_SSO_Administrators = Check(panWeb, "SSO Administrators", "pic_AD_IIS_SSO_Administrators", 290, 295);
            pic_AD_IIS_Builtin_Administrators = Check(panWeb, "Administrators", "pic_AD_IIS_Builtin_Administrators", 290, 314);
            pic_AD_IIS_SQL_Sys_Admin = Check(panWeb, "SQL Server sysadmin", "pic_AD_IIS_SQL_Sys_Admin", 290, 333);

            panDatabase = SectionPanel(this, "panDatabase");
            lbDatabaseName = Value(panDatabase, "Database:", "lbDatabaseName", 5, 5, 300);
            lblInstanceName = Value(panDatabase, "SQL instance:", "lblInstanceName", 5, 27, 300);
            lblDatabaseVersion = Value(panDatabase, "Version:", "lblDatabaseVersion", 5, 49, 300);
            lblDatabaseSecurityMode = Value(panDatabase, "Security mode:", "lblDatabaseSecurityMode", 5, 71, 300);
            Caption(panDatabase, "Largest tables:", 5, 97);
            dataGridTopTables = Add(panDatabase, new DataGridView { ReadOnly = true, AllowUserToAddRows = false }, "dataGridTopTables", 5, 117, 555, 235);

            panMonitoring = SectionPanel(this, "panMonitoring");
            lblMonitoringVersion = Value(panMonitoring, "Version:", "lblMonitoringVersion", 5, 5);
            lblMonitorInstallationFolder = Value(panMonitoring, "Installation folder:", "lblMonitorInstallationFolder", 5, 27);
            lblMonitorServiceAccount = Value(panMonitoring, "Service account:", "lblMonitorServiceAccount", 5, 49);
            lblMonitorDatabaseConfiguration = Value(panMonitoring, "Connection string:", "lblMonitorDatabaseConfiguration", 5, 71);
            lblMonitorDatabaseConfiguration.Height = 54;
            lblRenreTroMonitoringSvcIdentity = Value(panMonitoring, "Identity:", "lblRenreTroMonitoringSvcIdentity", 290, 5, 160);
            lnkbtnMonSvcGroups = Link(panMonitoring, "Member of...", "lnkbtnMonSvcGroups", 400, 24, 100, lnkbtnMonSvcGroups_LinkClicked);
            lnkbtnMonSvcGroups.Visible = false;
            pic_AD_MON_BizTalk_Server_Administrators = Check(panMonitoring, "BizTalk Server Administrators", "pic_AD_MON_BizTalk_Server_Administrators", 290, 45);
            pic_AD_MON_BizTalk_Server_Operators = Check(panMonitoring, "BizTalk Server Operators", "pic_AD_MON_BizTalk_Server_Operators", 290, 64);
            pic_AD_MON_BizTalk_Application_Users = Check(panMonitoring, "BizTalk Application Users", "pic_AD_MON_BizTalk_Application_Users", 290, 83);
            pic_AD_MON_BizTalk_Isolated_Host_Users = Check(panMonitoring, "BizTalk Isolated Host Users", "pic_AD_MON_BizTalk_Isolated_Host_Users", 290, 102);
            pic_AD_MON_SSO_Administrators = Check(panMonitoring, "SSO Administrators", "pic_AD_MON_SSO_Administrators", 290, 121);
            pic_AD_MON_Builtin_Administrators = Check(panMonitoring, "Administrators", "pic_AD_MON_Builtin_Administrators", 290, 140);
            pic_AD_MON_SQL_Sys_Admin = Check(panMonitoring, "SQL Server sysadmin", "pic_AD_MON_SQL_Sys_Admin", 290, 159);

            panAnalytics = SectionPanel(this, "panAnalytics");
            lblAnalyticsVersion = Value(panAnalytics, "Version:", "lblAnalyticsVersion", 5, 5);
            lblAnalyticsInstallationFolder = Value(panAnalytics, "Installation folder:", "lblAnalyticsInstallationFolder", 5, 27);
            lblAnalyticsServiceAccount = Value(panAnalytics, "Service account:", "lblAnalyticsServiceAccount", 5, 49);
            lblAnalyticsDatabaseConfiguration = Value(panAnalytics, "Connection string:", "lblAnalyticsDatabaseConfiguration", 5, 71);
            lblAnalyticsDatabaseConfiguration.Height = 54;
            lblRenreTroAnalyticsSvcIdentity = Value(panAnalytics, "Identity:", "lblRenreTroAnalyticsSvcIdentity", 290, 5, 160);
            lnkbtnAnaSvcGroups = Link(panAnalytics, "Member of...", "lnkbtnAnaSvcGroups", 400, 24, 100, lnkbtnAnaSvcGroups_LinkClicked);
            lnkbtnAnaSvcGroups.Visible = false;
            pic_AD_ANA_BizTalk_Server_Administrators = Check(panAnalytics, "BizTalk Server Administrators", "pic_AD_ANA_BizTalk_Server_Administrators", 290, 45);
            pic_AD_ANA_BizTalk_Server_Operators = Check(panAnalytics, "BizTalk Server Operators", "pic_AD_ANA_BizTalk_Server_Operators", 290, 64);
            pic_AD_ANA_BizTalk_Application_Users = Check(panAnalytics, "BizTalk Application Users", "pic_AD_ANA_BizTalk_Application_Users", 290, 83);
            pic_AD_ANA_BizTalk_Isolated_Host_Users = Check(panAnalytics, "BizTalk Isolated Host Users", "pic_AD_ANA_BizTalk_Isolated_Host_Users", 290, 102);
            pic_AD_ANA_SSO_Administrators = Check(panAnalytics, "SSO Administrators", "pic_AD_ANA_SSO_Administrators", 290, 121);
            pic_AD_ANA_Builtin_Administrators = Check(panAnalytics, "Administrators", "pic_AD_ANA_Builtin_Administrators", 290, 140);
            pic_AD_ANA_SQL_Sys_Admin = Check(panAnalytics, "SQL Server sysadmin", "pic_AD_ANA_SQL_Sys_Admin", 290, 159);

            panEnvironment = SectionPanel(this, "panEnvironment");
            lblEnviromentSQLInstance = Value(panEnvironment, "Management SQL:", "lblEnviromentSQLInstance", 5, 5);
            lblEnviromentMgmtDb = Value(panEnvironment, "Management DB:", "lblEnviromentMgmtDb", 5, 27);
            Caption(panEnvironment, "BizTalk NT groups:", 5, 71);
            ntGroupsList = Add(panEnvironment, new ListBox(), "ntGroupsList", 5, 91, 270, 200);
            Caption(panEnvironment, "SELECT rights of BTS_ADMIN_USERS", 290, 5, 220);
            lnkbtnHelpSQL = Link(panEnvironment, "Help", "lnkbtnHelpSQL", 515, 5, 40, lnkbtnHelp_LinkClicked);
            pic_SQL_adm_OtherDatabases = Check(panEnvironment, "adm_OtherDatabases", "pic_SQL_adm_OtherDatabases", 290, 24);
            pic_SQL_adm_BackupHistory = Check(panEnvironment, "adm_BackupHistory", "pic_SQL_adm_BackupHistory", 290, 43);
            pic_SQL_adm_Server2HostMapping = Check(panEnvironment, "adm_Server2HostMapping", "pic_SQL_adm_Server2HostMapping", 290, 62);
            pic_SQL_adm_ServiceClass = Check(panEnvironment, "adm_ServiceClass", "pic_SQL_adm_ServiceClass", 290, 81);
            pic_SQL_bts_dynamic_sendport_handlers = Check(panEnvironment, "bts_dynamic_sendport_handlers", "pic_SQL_bts_dynamic_sendport_handlers", 290, 100);
            pic_SQL_bts_dynamicport_subids = Check(panEnvironment, "bts_dynamicport_subids", "pic_SQL_bts_dynamicport_subids", 290, 119);
            pic_SQL_BizTalkDbVersion = Check(panEnvironment, "BizTalkDbVersion", "pic_SQL_BizTalkDbVersion", 290, 138);

            Caption(this, "Server checks:", 5, 490, 200);
            panServerChecks = Add(this, new Panel { BorderStyle = BorderStyle.FixedSingle, AutoScroll = true }, "panServerChecks", 210, 490, 570, 200);

            // Accounts, passwords and actions
            chckPassword = Add(this, new CheckBox { Text = "One account and password for all" }, "chckPassword", 790, 120, 320);
            chckPassword.Click += chckPassword_Click;
            singleAccountView = Add(this, new Panel { Visible = false }, "singleAccountView", 790, 145, 320, 125);
            singleAccountLabel = Add(singleAccountView, new Label { Text = "Identity" }, "singleAccountLabel", 0, 0, 320, 30);
            lblUniAccountName = Add(singleAccountView, new Label(), "lblUniAccountName", 0, 32, 320);
            Caption(singleAccountView, "Password:", 0, 56, 80);
            txtUniPassword = Add(singleAccountView, new TextBox { UseSystemPasswordChar = true }, "txtUniPassword", 80, 53, 160, 22);
            chckGMSA = Add(singleAccountView, new CheckBox { Text = "gMSA" }, "chckGMSA", 250, 54, 70);
            chckGMSA.CheckedChanged += chckGMSA_CheckedChanged;
            multipleAccountView = Add(this, new Panel(), "multipleAccountView", 790, 145, 320, 125);
            Caption(multipleAccountView, "IIS App Pool password:", 0, 0, 240);
            txtIISAppPoolPassword = Add(multipleAccountView, new TextBox { UseSystemPasswordChar = true }, "txtIISAppPoolPassword", 0, 18, 240, 22);
            chckAppPoolGMSA = Add(multipleAccountView, new CheckBox { Text = "gMSA" }, "chckAppPoolGMSA", 250, 19, 70);
            chckAppPoolGMSA.CheckedChanged += chckAppPoolGMSA_CheckedChanged;
            Caption(multipleAccountView, "Monitoring Service password:", 0, 42, 240);
            txtMonitorSvcPassword = Add(multipleAccountView, new TextBox { UseSystemPasswordChar = true }, "txtMonitorSvcPassword", 0, 60, 240, 22);
            chckMonitoringGMSA = Add(multipleAccountView, new CheckBox { Text = "gMSA" }, "chckMonitoringGMSA", 250, 61, 70);
            chckMonitoringGMSA.CheckedChanged += chckMonitoringGMSA_CheckedChanged;
            Caption(multipleAccountView, "Analytics Service password:", 0, 84, 240);
            txtAnalyticsSvcPassword = Add(multipleAccountView, new TextBox { UseSystemPasswordChar = true }, "txtAnalyticsSvcPassword", 0, 102, 240, 22);
            chckAnalyticsGMSA = Add(multipleAccountView, new CheckBox { Text = "gMSA" }, "chckAnalyticsGMSA", 250, 103, 70);
            chckAnalyticsGMSA.CheckedChanged += chckAnalyticsGMSA_CheckedChanged;

            btnRunTroubleshooter = Add(this, new Button { Text = "Run Troubleshooter" }, "btnRunTroubleshooter", 790, 280, 160, 26);
            btnRunTroubleshooter.Click += btnRunTroubleshooter_Click;
            btnGenerateReport = Add(this, new Button { Text = "Generate Report" }, "btnGenerateReport", 790, 312, 160, 26);
            btnGenerateReport.Click += btnGenerateReport_Click;
            btnLoadReport = Add(this, new Button { Text = "Load Report" }, "btnLoadReport", 790, 344, 160, 26);
            btnLoadReport.Click += btnLoadReport_Click;
            zipImage = Add(this, new PictureBox { Image = Properties.Resources.info, SizeMode = PictureBoxSizeMode.Zoom, Visible = false }, "zipImage", 790, 382, 16, 16);
            zipDownloadLink = Link(this, "Save report and log files (zip)", "zipDownloadLink", 810, 382, 300, zipDownloadLink_LinkClicked);
            zipDownloadLink.Visible = false;
            picException = Add(this, new PictureBox { Image = Properties.Resources.warning, SizeMode = PictureBoxSizeMode.Zoom, Visible = false }, "picException", 790, 406, 16, 16);
            lnkExceptionDetail = Add(this, new LinkLabel { Text = "Exception details", Visible = false }, "lnkExceptionDetail", 810, 406, 300);

            Load += frmMain_Load;
            ResumeLayout(false);
        }
    }
}
