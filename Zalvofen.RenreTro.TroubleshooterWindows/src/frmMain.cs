using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.DirectoryServices.AccountManagement;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;
using Zalvofen.RenreTro.TroubleshooterWindows.Forms;
using Zalvofen.RenreTro.TroubleshooterWindows.Helpers;
using Microsoft.Win32;
using Microsoft.Web.Administration;

namespace Zalvofen.RenreTro.TroubleshooterWindows
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Adds one bordered panel per server check to panServerChecks, stacked vertically. Each
        /// panel shows a server icon and name, then MSDTC, RPC and WMI states and the TCP 135 port
        /// state. SQL server entries also get a port 1433 row. When a check carries exception text,
        /// a warning icon is shown with that text as its tooltip. Otherwise a Running/Stopped label
        /// or a good/error image is shown. Controls are only ever added, so calling this twice
        /// without clearing panServerChecks stacks duplicate panels at the same positions.
        /// </summary>
        private void SetServerChecksControls(ServerChecks serverChecks)
        {
            // row drives both the vertical offset and the suffix of control names such as "MSDTC0"
            // or "RPCVALUE2", so names stay unique per panel.
            var row = 0;
            foreach (ServerCheck item in serverChecks)
            {
                var panelServer = new Panel();
                panelServer.Name = "serverPanel" + row;                
                // Row 0 sits at y=10, and row n sits at y=n*90, so row 1 is at 90 and row 2 at
                // 180. With a panel height of 70, this leaves a 10 pixel gap after the first panel
                // and a 20 pixel gap after each later one.
                panelServer.Location = row == 0 ? new Point(5, 10) : new Point(5, row * 90);
                panelServer.Size = new Size(520, 70);
                panelServer.BorderStyle = BorderStyle.Fixed3D;
                var pictureBixOnGoing = new PictureBox();
                // SQL servers get a narrower icon (20x25 at x=8) than other servers (30x25 at
                // x=5), so both icons end near the name label at x=35.
                pictureBixOnGoing.Image = item.isSqlServer ? Properties.Resources.sql_server : Properties.Resources.BizTalkIcon;
                pictureBixOnGoing.Location = item.isSqlServer ? new Point(8, 20) : new Point(5, 20);
                pictureBixOnGoing.Name = "InfoImage";
                pictureBixOnGoing.Size = item.isSqlServer ? new Size(20, 25) : new Size(30, 25);
                pictureBixOnGoing.SizeMode = PictureBoxSizeMode.Zoom;
                pictureBixOnGoing.TabIndex = 114;
                pictureBixOnGoing.TabStop = false;
                pictureBixOnGoing.Visible = true;
                panelServer.Controls.Add(pictureBixOnGoing);
                var lblAdapterName = new Label();
                lblAdapterName.Text = item.serverName;
                lblAdapterName.Location = new Point(35, 25);
                lblAdapterName.MaximumSize = new Size(90, 50);
                lblAdapterName.AutoSize = true;
                panelServer.Controls.Add(lblAdapterName);
                var lblMSDTC = new Label();
                lblMSDTC.Text = "MSDTC:";
                lblMSDTC.Name = "MSDTC" + row;
                lblMSDTC.Location = new Point(115, 9);
                // Non-empty exception text wins over the hasAccess flag. The check shows a warning
                // icon whose tooltip carries the exception text instead of a Running/Stopped
                // label.
                if (item != null && (item.msdtc?.exception != null && item.msdtc.exception.Length > 0))
                {
                    var pictureMSDTC = new PictureBox();
                    pictureMSDTC.Image = Properties.Resources.warning;
                    pictureMSDTC.Location = new Point(162, 6);
                    pictureMSDTC.Name = "InfoImage";
                    pictureMSDTC.Size = new Size(25, 20);
                    pictureMSDTC.SizeMode = PictureBoxSizeMode.Zoom;
                    pictureMSDTC.TabIndex = 0;
                    pictureMSDTC.TabStop = false;
                    pictureMSDTC.Visible = true;
                    // A separate ToolTip is created for each icon. ShowAlways makes the tip appear
                    // even when the form is not the active window.
                    ToolTip t = new ToolTip { ShowAlways = true };
                    t.SetToolTip(pictureMSDTC, item.msdtc.exception);
                    panelServer.Controls.Add(pictureMSDTC);
                }
                else
                {
                    var lblMSDTCValue = new Label();
                    // hasAccess true reads as "Running" in green, and false reads as "Stopped" in
                    // red. The same mapping is used for RPC and WMI below.
                    lblMSDTCValue.Text = item.msdtc.hasAccess ? "Running" : "Stopped";
                    lblMSDTCValue.ForeColor = item.msdtc.hasAccess ? Color.Green : Color.Red;
                    lblMSDTCValue.Name = "MSDTCVALUE" + row;
                    lblMSDTCValue.Location = new Point(160, 9);
                    lblMSDTCValue.Size = new Size(55, 16);
                    panelServer.Controls.Add(lblMSDTCValue);
                }
                // The caption is added after its value control. Controls added earlier sit in
                // front in the z-order, so the caption's default-width label, which would reach
                // past x=160, stays behind the value.
                panelServer.Controls.Add(lblMSDTC);
                var lblRPC = new Label();
                lblRPC.Text = "RPC:";
                lblRPC.Name = "RPC" + row;
                lblRPC.Location = new Point(255, 9);
                // RPC follows the same warning-or-state rule as MSDTC, shifted right to x=255 for
                // the caption and x=285 for the value.
                if (item != null && (item.rpc?.exception != null && item.rpc.exception.Length > 0))
                {
                    var pictureRpc = new PictureBox();
                    pictureRpc.Image = Properties.Resources.warning;
                    pictureRpc.Location = new Point(287, 6);
                    pictureRpc.Name = "InfoImage";
                    pictureRpc.Size = new Size(25, 20);
                    pictureRpc.SizeMode = PictureBoxSizeMode.Zoom;
                    pictureRpc.TabIndex = 114;
                    pictureRpc.TabStop = false;
                    pictureRpc.Visible = true;
                    ToolTip t = new ToolTip { ShowAlways = true };
                    t.SetToolTip(pictureRpc, item.rpc.exception);
                    panelServer.Controls.Add(pictureRpc);
                }
                else
                {
                    var lblRPCValue = new Label();
                    lblRPCValue.Text = item.rpc.hasAccess ? "Running" : "Stopped";
                    lblRPCValue.ForeColor = item.rpc.hasAccess ? Color.Green : Color.Red;
                    lblRPCValue.Name = "RPCVALUE" + row;
                    lblRPCValue.Location = new Point(285, 9);
                    lblRPCValue.Size = new Size(55, 16);
                    panelServer.Controls.Add(lblRPCValue);
                }
                panelServer.Controls.Add(lblRPC);
                var lblWMI = new Label();
                lblWMI.Text = "WMI:";
                lblWMI.Name = "WMI" + row;
                lblWMI.Location = new Point(380, 9);
                // WMI uses the same rule again, at x=380 for the caption and x=410 for the value.
                if (item != null && (item.wmi?.exception != null && item.wmi.exception.Length > 0))
                {
                    var pictureImage = new PictureBox();
                    pictureImage.Image = Properties.Resources.warning;
                    pictureImage.Location = new Point(413, 6);
                    pictureImage.Name = "InfoImage";
                    pictureImage.Size = new Size(25, 20);
                    pictureImage.SizeMode = PictureBoxSizeMode.Zoom;
                    pictureImage.TabIndex = 114;
                    pictureImage.TabStop = false;
                    pictureImage.Visible = true;
                    ToolTip t = new ToolTip { ShowAlways = true };
                    t.SetToolTip(pictureImage, item.wmi.exception);
                    panelServer.Controls.Add(pictureImage);
                }
                else
                {
                    var lblWMIValue = new Label();
                    lblWMIValue.Text = item.wmi.hasAccess ? "Running" : "Stopped";
                    lblWMIValue.ForeColor = item.wmi.hasAccess ? Color.Green : Color.Red;
                    lblWMIValue.Name = "WMIVALUE" + row;
                    lblWMIValue.Location = new Point(410, 9);
                    lblWMIValue.Size = new Size(55, 16);
                    panelServer.Controls.Add(lblWMIValue);
                }
                panelServer.Controls.Add(lblWMI);
                var pictureOnGoing = new PictureBox();
                // The port 135 result goes into one PictureBox. A warning icon is 25x20 at y=38; a
                // good or error image is 15x15 at y=41, so both line up with the "TCP 135" label.
                if (item.port135.exception != null && item.port135.exception.Length > 0)
                {
                    pictureOnGoing.Image = Properties.Resources.warning;
                    pictureOnGoing.Size = new Size(25, 20);
                    pictureOnGoing.Location = new Point(260, 38);
                    var t = new ToolTip { ShowAlways = true };
                    t.SetToolTip(pictureOnGoing, item.port135.exception);
                }
                else
                {
                    // GetGoodImage and GetErrorImage supply the pass and fail images; they are
                    // shared with the other status pictures in the form.
                    pictureOnGoing.Image = item.port135.hasAccess ? GetGoodImage() : GetErrorImage();
                    pictureOnGoing.Size = new Size(15, 15);
                    pictureOnGoing.Location = new Point(260, 41);
                }
                pictureOnGoing.Name = "statusImage";
                pictureOnGoing.SizeMode = PictureBoxSizeMode.Zoom;
                pictureOnGoing.TabIndex = 114;
                pictureOnGoing.TabStop = false;
                pictureOnGoing.Visible = true;
                var lblPort = new Label();
                lblPort.Text = "TCP 135";
                lblPort.Name = "PORT135" + row;
                lblPort.Location = new Point(282, 41);
                lblPort.AutoSize = true;
                var pictureAppPoolInfo = new PictureBox();
                pictureAppPoolInfo.Image = global::Zalvofen.RenreTro.TroubleshooterWindows.Properties.Resources.info;
                pictureAppPoolInfo.Location = new Point(332, 41);
                pictureAppPoolInfo.Name = "InfoImage";
                pictureAppPoolInfo.Size = new Size(15, 15);
                pictureAppPoolInfo.SizeMode = PictureBoxSizeMode.Zoom;
                pictureAppPoolInfo.TabIndex = 114;
                pictureAppPoolInfo.TabStop = false;
                pictureAppPoolInfo.Visible = true;
                // This fixed info tooltip explains the port row; it does not depend on the check
                // result.
                var t1 = new ToolTip { ShowAlways = true };
                t1.SetToolTip(pictureAppPoolInfo, "We check the status of the TCP default port 135");
                panelServer.Controls.Add(pictureOnGoing);
                panelServer.Controls.Add(lblPort);
                panelServer.Controls.Add(pictureAppPoolInfo);
                // Only SQL servers get the port 1433 row, so other servers' panels have just the
                // TCP 135 row.
                if (item.isSqlServer)
                {
                    var pictureOnGoing1433 = new PictureBox();
                    if (item != null && (item.port1433?.exception != null && item.port1433.exception.Length > 0))
                    {
                        pictureOnGoing1433.Image = Properties.Resources.warning;
                        pictureOnGoing1433.Size = new Size(25, 20);
                        // The wider warning icon starts at x=375 instead of 380, so it ends at the
                        // label's x=400 rather than running into it.
                        pictureOnGoing1433.Location = new Point(375, 38);
                        var t = new ToolTip { ShowAlways = true };
                        t.SetToolTip(pictureOnGoing1433, item.port1433.exception);
                    }
                    else
                    {
                        pictureOnGoing1433.Image = item.port1433.hasAccess ? GetGoodImage() : GetErrorImage();
                        pictureOnGoing1433.Size = new Size(15, 15);
                        pictureOnGoing1433.Location = new Point(380, 41);
                    }
                    pictureOnGoing1433.Name = "statusImage";
                    pictureOnGoing1433.SizeMode = PictureBoxSizeMode.Zoom;
                    pictureOnGoing1433.TabIndex = 114;
                    pictureOnGoing1433.TabStop = false;
                    pictureOnGoing1433.Visible = true;
                    var lblPort1433 = new Label();
                    lblPort1433.Text = "SQL Server 1433";
                    lblPort1433.Name = "PORT1433" + row;
                    lblPort1433.Location = new Point(400, 41);
                    lblPort1433.Size = new Size(90, 16);
                    var pictureclsInformation = new PictureBox();
                    pictureclsInformation.Image = Properties.Resources.info;
                    pictureclsInformation.Location = new Point(490, 41);
                    pictureclsInformation.Name = "InfoImage";
                    pictureclsInformation.Size = new Size(15, 15);
                    pictureclsInformation.SizeMode = PictureBoxSizeMode.Zoom;
                    pictureclsInformation.TabIndex = 114;
                    pictureclsInformation.TabStop = false;
                    pictureclsInformation.Visible = true;
                    var t2 = new ToolTip { ShowAlways = true };
                    t2.SetToolTip(pictureclsInformation, "We check the status of the SQL Server default port 1433");
                    panelServer.Controls.Add(pictureOnGoing1433);
                    panelServer.Controls.Add(lblPort1433);
                    panelServer.Controls.Add(pictureclsInformation);
                }
                // The panel is attached only after all of its children are added, and then row
                // advances to the next vertical slot.
                panServerChecks.Controls.Add(panelServer);
                row++;
            }
        }

        private static Dependencies GetGeneralInfo()
        {
            Dependencies generalInfo;
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            try
            {
                generalInfo = troubleshoot.ValidateLaunchConditions();
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", e.Message, e.StackTrace));
                return null;
            }
            // A null result from validation is passed back as is, without a version.
            if (generalInfo != null)
                generalInfo.troubleshooterVersion = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);
            return generalInfo;
        }

        /// <summary>
        /// Returns the local server information, or null after showing the exception in a message
        /// box.
        /// </summary>
        private BizTalkInfo GetBizTalkInfo()
        {
            try
            {
                return troubleshoot.GetLocalServerInformation();
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", e.Message, e.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// The connectionString field only decides whether to query at all. The string actually
        /// passed is rebuilt by GetConnectionString, which opens a test connection again.
        /// </summary>
        private ConfiguredEnviromentsCollection GetConfiguredEnviroments()
        {
            if (connectionString != null)
                return troubleshoot.GetConfiguredEnviroments(GetConnectionString());
            return null;
        }

        /// <summary>
        /// No exception handling here, so a failure in the server checks propagates to the caller;
        /// configEnv may be null when no connection string was found.
        /// </summary>
        private ServerChecks GetServerChecks(ConfiguredEnviromentsCollection configEnv)
        {
            return troubleshoot.GetServerChecks(configEnv);
        }

        /// <summary>
        /// Picks the first database setting that is present among the web, monitoring and analytics
        /// configurations, in that order. The connection string is returned only after a test open
        /// succeeds. The first non-empty source decides the result: if its open fails, the error is
        /// shown and null is returned without trying the later sources. Null is also returned when
        /// none of the three has a setting.
        /// </summary>
        private string GetConnectionString()
        {

            SqlConnectionStringBuilder connectionObject;
            if (webInfo != null && !string.IsNullOrEmpty(webInfo.databaseConfiguration))
            {
                // ConnectTimeout is in seconds, so an unreachable server makes this test open
                // block the UI for up to 15 seconds per call.
                connectionObject = new SqlConnectionStringBuilder(webInfo.databaseConfiguration) { ConnectTimeout = 15 };
                using (var sqlconnection = new SqlConnection(connectionObject.ConnectionString))
                {
                    try
                    {
                        // The connection is opened only to prove it works; the using block closes
                        // it before the string is handed back.
                        sqlconnection.Open();
                        return connectionObject.ConnectionString;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", e.Message, e.StackTrace));
                        return null;
                    }
                }
            }
            // Reached only when there is no web configuration or it has no database setting.
            if (monitorConfig != null && !string.IsNullOrEmpty(monitorConfig.databaseConfiguration))
            {
                connectionObject = new SqlConnectionStringBuilder(monitorConfig.databaseConfiguration) { ConnectTimeout = 15 };
                using (var sqlconnection = new SqlConnection(connectionObject.ConnectionString))
                {
                    try
                    {
                        sqlconnection.Open();
                        return connectionObject.ConnectionString;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", e.Message, e.StackTrace));
                        return null;
                    }
                }
            }
            // Last source: analytics configuration, with the same open-then-return rule.
            if (analyticsConfig != null && !string.IsNullOrEmpty(analyticsConfig.databaseConfiguration))
            {
                connectionObject = new SqlConnectionStringBuilder(analyticsConfig.databaseConfiguration) { ConnectTimeout = 15 };
                using (var sqlconnection = new SqlConnection(connectionObject.ConnectionString))
                {
                    try
                    {
                        sqlconnection.Open();
                        return connectionObject.ConnectionString;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", e.Message, e.StackTrace));
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the web configuration based on webInfo, returning null after showing any
        /// exception.
        /// </summary>
        private WebConfiguration GetWebConfiguration()
        {
            try
            {
                return troubleshoot.GetWebConfiguration(webInfo);
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", e.Message, e.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Reads IIS information based on the depend field, returning null after showing any
        /// exception.
        /// </summary>
        private WebConfiguration GetIISInfo()
        {
            try
            {
                return troubleshoot.GetIISInfo(depend);
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", e.Message, e.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Unlike GetConfiguredEnviroments, this passes the stored connectionString field directly,
        /// without another test open.
        /// </summary>
        private DatabaseConfiguration GetRenreTroDb()
        {
            if (connectionString != null)
                return troubleshoot.GetDatabaseConfiguration(connectionString);
            return null;
        }

        /// <summary>
        /// Returns the monitoring configuration, or null after showing the exception.
        /// </summary>
        private MonitoringConfiguration GetMonitoringConfiguration()
        {
            try
            {
                return troubleshoot.GetMonitoringConfiguration();
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", e.Message, e.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Returns the analytics configuration, or null after showing the exception.
        /// </summary>
        private AnalyticsConfiguration GetAnalyticsConfiguration()
        {
            try
            {
                return troubleshoot.GetAnalyticsConfiguration();
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", e.Message, e.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Reads the identity of each configured component and switches to the single-account view
        /// when all of them use the same account. For each identity found to be a GMSA account, it
        /// checks and locks that component's GMSA box and disables its password box. If no identity
        /// is found, or the identities differ, the view is left as it is.
        /// </summary>
        private void UpdateAccountView(WebConfiguration webConfig, MonitoringConfiguration monitoringConfig, AnalyticsConfiguration analyticConfig)
        {
            // With no configuration at all there is no identity to show.
            if (webConfig == null && monitoringConfig == null && analyticConfig == null) return;

            // If any supplied configuration reported exception details, its identity may be
            // unreliable, so the view is not touched, not even the GMSA boxes.
            if (((webConfig != null && webConfig.exceptionDetails.Count > 0) ||
                 ((monitoringConfig != null && monitoringConfig.exceptionDetails.Count > 0)) ||
                 ((analyticConfig != null && analyticConfig.exceptionDetails.Count > 0))))
            {
                return;
            }

            var userNames = new List<string>();
            if (webConfig != null && webConfig.applicationPoolConfig != null && !string.IsNullOrEmpty(webConfig.applicationPoolConfig.appPoolIdentity))
            {
                // The app pool identity counts only when it is non-empty. Monitoring and analytics
                // accounts below need only be non-null.
                var validateUser = getFullUserName(webConfig.applicationPoolConfig.appPoolIdentity);
                userNames.Add(validateUser.userName);
                // A confirmed GMSA account has no password to type, so the box is checked and
                // locked, and the password field is disabled.
                if (validateUser.isGMSAAccount)
                {
                    chckAppPoolGMSA.CheckState = CheckState.Checked;
                    chckAppPoolGMSA.Enabled = false;
                    txtIISAppPoolPassword.Enabled = false;
                }
            }
            if (monitoringConfig != null && monitoringConfig.serviceAccount != null)
            {
                var validateUser = getFullUserName(monitoringConfig.serviceAccount);
                userNames.Add(validateUser.userName);
                if (validateUser.isGMSAAccount)
                {
                    chckMonitoringGMSA.CheckState = CheckState.Checked;
                    chckMonitoringGMSA.Enabled = false;
                    txtMonitorSvcPassword.Enabled = false;
                }
            }
            if (analyticConfig != null && analyticConfig.serviceAccount != null)
            {
                var validateUser = getFullUserName(analyticConfig.serviceAccount);
                userNames.Add(validateUser.userName);
                if (validateUser.isGMSAAccount)
                {
                    chckAnalyticsGMSA.CheckState = CheckState.Checked;
                    chckAnalyticsGMSA.Enabled = false;
                    txtAnalyticsSvcPassword.Enabled = false;
                }
            }

            // Without any identity there is nothing to compare, so the current view is kept.
            if (userNames.Count == 0)
                return;

            // All collected names must match the first one exactly, with case sensitivity. For
            // example, "HOST\svc" from IIS and "HOST\svc" from monitoring give the single view,
            // while "HOST\svc" and "HOST\Svc" keep the multiple view.
            if ((userNames.Count == 1) || userNames.All(userName => userName == userNames[0]))
            {
                multipleAccountView.Visible = false;
                singleAccountView.Visible = true;
                lblUniAccountName.Text = userNames.First();
                // In the single view the password option is always pre-checked.
                chckPassword.CheckState = CheckState.Checked;
                // The shown name is already qualified, so getFullUserName repeats the directory
                // lookup for the GMSA flag of the shared account.
                if (getFullUserName(lblUniAccountName.Text).isGMSAAccount)
                {
                    chckGMSA.CheckState = CheckState.Checked;
                    chckGMSA.Enabled = false;
                    txtUniPassword.Enabled = false;
                }
                // The caption then lists which components share this identity.
                setSingleAccountLabel(webConfig, monitoringConfig, analyticConfig);
            }
        }

        /// <summary>
        /// Splits an account name into domain and user, replacing a missing or "." domain with the
        /// local machine name. For example, "svc" and ".\svc" both become "&lt;machine&gt;\svc". It
        /// flags GMSA only when the input had a domain part, ends with the GMSA indicator constant,
        /// and the directory object found for it has the expected structural object class. With
        /// several backslashes, only the first two segments are used.
        /// </summary>
        private ValidateUser getFullUserName(string fullName)
        {
            var validateUser = new ValidateUser { isGMSAAccount = false };
            var domainName = string.Empty;
            var userName = string.Empty;

            if (fullName.IndexOf(@"\", StringComparison.Ordinal) >= 0)
            {
                var parsedDomainNames = fullName.Split('\\');
                // Splitting "CORP\svc" gives ["CORP", "svc"], so index 0 is the domain and index 1
                // is the user.
                userName = parsedDomainNames[1];
                domainName = parsedDomainNames[0];
            }
            else
            {
                userName = fullName;
            }
            if (domainName == "." || string.IsNullOrEmpty(domainName))
            {
                domainName = Environment.MachineName;
            }

            validateUser.userName = string.Format("{0}\\{1}", domainName, userName);
            // Both flags test the original input, so "svc" stays unqualified even after the
            // machine name was filled in above.
            bool isQualifiedName = !string.IsNullOrEmpty(fullName) && (fullName.IndexOf(@"\", StringComparison.Ordinal) != -1);
            bool isGMSAAccount = !string.IsNullOrEmpty(fullName) && fullName.EndsWith(Constants.GMSAAccountNameIndicator);

            if ( isQualifiedName && isGMSAAccount )
            {
                try
                {
                    // A domain context is bound to the parsed domain name. For ".\name" input this
                    // becomes the machine name, and the lookup is done inside the try so any
                    // failure is absorbed.
                    using (PrincipalContext context = new PrincipalContext(ContextType.Domain, domainName))
                    {
                        Principal userPrinciple = Principal.FindByIdentity(context, userName);
                        // The class comparison ignores case on both sides. A principal that is not
                        // found leaves the flag false.
                        validateUser.isGMSAAccount = (userPrinciple != null && userPrinciple.StructuralObjectClass.ToString().ToLowerInvariant() == Constants.GMSAStructuralObjectClass.ToLowerInvariant());
                    }
                }
                catch (Exception) {}
            }
            // Any directory error is swallowed, so the account is then treated as not GMSA and the
            // result still carries the normalised name.
            return validateUser;
        }


        /// <summary>
        /// Builds the caption for the single-account view from the components present, joined by "/
        /// " and ending in " Identity". For example, web plus monitoring gives "IIS App Pool/
        /// Monitoring Service Identity". With nothing present it is just " Identity".
        /// </summary>
        private void setSingleAccountLabel(WebConfiguration webConfig, MonitoringConfiguration monitoringConfig, AnalyticsConfiguration analyticConfig)
        {
            string label = "";
            if (webConfig != null && webConfig.applicationPoolConfig != null && !string.IsNullOrEmpty(webConfig.applicationPoolConfig.appPoolIdentity))
            {
                label = "IIS App Pool";
            }
            // Monitoring and analytics are named whenever their configuration exists, even if it
            // had no service account. The IIS part requires a non-empty app pool identity.
            if (monitoringConfig != null)
            {
                if (!string.IsNullOrEmpty(label))
                {
                    label += "/ ";
                }
                label += "Monitoring Service";
            }

            if (analyticConfig != null)
            {
                if (!string.IsNullOrEmpty(label))
                {
                    label += "/ ";
                }
                label += "Analytics Service";
            }
            label += " Identity";
            singleAccountLabel.Text = label;
        }

        /// <summary>
        /// Resets every IIS, SQL, account group and hotfix status image to the unknown image. Focus
        /// then moves to the app pool password box, ready for another attempt.
        /// </summary>
        private void UpdateUI()
        {
            pic_IIS_ASPNET.Image = GetUnknownImage();
            pic_IIS_AdminService_Accessible.Image = GetUnknownImage();
            pic_IIS_AppPool_NET.Image = GetUnknownImage();
            pic_IIS_MIME_Maps.Image = GetUnknownImage();
            pic_IIS_Windows_Auth.Image = GetUnknownImage();
            pic_IIS_WCFHTTPActivation.Image = GetUnknownImage();
            pic_IIS_StaticContentInstalled.Image = GetUnknownImage();
            pic_IIS_32BitApp.Image = GetUnknownImage();

            pic_SQL_BizTalkDbVersion.Image = GetUnknownImage();
            pic_SQL_adm_BackupHistory.Image = GetUnknownImage();
            pic_SQL_adm_OtherDatabases.Image = GetUnknownImage();
            pic_SQL_adm_Server2HostMapping.Image = GetUnknownImage();
            pic_SQL_adm_ServiceClass.Image = GetUnknownImage();
            pic_SQL_bts_dynamic_sendport_handlers.Image = GetUnknownImage();
            pic_SQL_bts_dynamicport_subids.Image = GetUnknownImage();

            pic_AD_IIS_BizTalk_Application_Users.Image = GetUnknownImage();
            pic_AD_IIS_BizTalk_Isolated_Host_Users.Image = GetUnknownImage();
            pic_AD_IIS_BizTalk_Server_Administrators.Image = GetUnknownImage();
            pic_AD_IIS_BizTalk_Server_Operators.Image = GetUnknownImage();
            pic_AD_IIS_Builtin_Administrators.Image = GetUnknownImage();
            pic_AD_IIS_SSO_Administrators.Image = GetUnknownImage();
            pic_AD_IIS_SQL_Sys_Admin.Image = GetUnknownImage();


            pic_AD_MON_BizTalk_Application_Users.Image = GetUnknownImage();
            pic_AD_MON_BizTalk_Isolated_Host_Users.Image = GetUnknownImage();
            pic_AD_MON_BizTalk_Server_Administrators.Image = GetUnknownImage();
            pic_AD_MON_BizTalk_Server_Operators.Image = GetUnknownImage();
            pic_AD_MON_Builtin_Administrators.Image = GetUnknownImage();
            pic_AD_MON_SSO_Administrators.Image = GetUnknownImage();
            pic_AD_MON_SQL_Sys_Admin.Image = GetUnknownImage();

            pic_AD_ANA_BizTalk_Application_Users.Image = GetUnknownImage();
            pic_AD_ANA_BizTalk_Isolated_Host_Users.Image = GetUnknownImage();
            pic_AD_ANA_BizTalk_Server_Administrators.Image = GetUnknownImage();
            pic_AD_ANA_BizTalk_Server_Operators.Image = GetUnknownImage();
            pic_AD_ANA_Builtin_Administrators.Image = GetUnknownImage();
            pic_AD_ANA_SSO_Administrators.Image = GetUnknownImage();
            pic_AD_ANA_SQL_Sys_Admin.Image = GetUnknownImage();
            txtIISAppPoolPassword.Focus();
            pic_Hotfix_KB980368.Image = GetUnknownImage();
        }

        /// <summary>
        /// Paints all check results, but only if the three identity checks pass. The first UpdateUI
        /// call returns exception details for failed identities and null when all passed. On
        /// failure every status image is reset to unknown and a single error dialog is shown.
        /// </summary>
        private void UpdateUI(EnvironmentInfo info, Dependencies depInfo)
        {
            // The identity check must run first because its result decides whether any other
            // results are shown.
            var exceptionDetailCollection = UpdateUI(info.iisAppPoolIdentityCheck, info.monitoringServiceIdentityCheck, info.analyticsServiceIdentityCheck);
            if (exceptionDetailCollection == null)
            {
                UpdateUI(info.sqlInstanceCheck);
                UpdateUI(info.iisCheck);

                // The web overload is called with real site and pool details only when all three
                // parts exist.
                if (depInfo.bt360WebConfiguration != null && depInfo.bt360WebConfiguration.site != null && depInfo.bt360WebConfiguration.applicationPoolConfig != null)
                {
                    UpdateUI(depInfo.bt360WebConfiguration, depInfo.bt360WebConfiguration.site, depInfo.bt360WebConfiguration.applicationPoolConfig);
                }
                else
                {
                    // Otherwise the same overload still runs, with a null configuration and empty
                    // site and pool objects instead of null ones.
                    WebConfiguration bt360WebConfiguration = null;
                    UpdateUI(bt360WebConfiguration, new SiteDetails(), new ApplicationPoolConfiguration());
                }
                // These calls follow the web overload. Each one receives its own part of the
                // results, and some may be null.
                UpdateUI(depInfo);
                UpdateUI(depInfo.bizTalkServer);
                UpdateUI(info.hotFixCheck);
                UpdateUI(depInfo.bt360WebConfiguration);
                UpdateUI(depInfo.bt360DatabaseConfiguration);
                UpdateUI(depInfo.bt360MonitoringConfiguration);
                UpdateUI(depInfo.bt360AnalyticsConfiguration);
            }
            else
            {
                UpdateUI();
                // isShown allows only one exception dialog at a time. Repeated failed attempts
                // while it is open only reset the images.
                if (!isShown)
                {
                    isShown = true;
                    frmMsgBoxExceptionDetail wizardForm = new frmMsgBoxExceptionDetail("The password is invalid. Please Try Again.", exceptionDetailCollection);
                    wizardForm.Show();
                    // Closing the dialog clears isShown through Error_FormClosed, so the next
                    // failure can show a new dialog.
                    wizardForm.FormClosed += Error_FormClosed;
                }
            }
        }

        /// <summary>
        /// Clears the open-dialog flag set in UpdateUI, so a later identity failure can show the
        /// exception dialog again.
        /// </summary>
        private void Error_FormClosed(object sender, FormClosedEventArgs e)
        {
            isShown = false;
        }
    }
}
