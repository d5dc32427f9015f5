/*
 * Renders troubleshooter results into the main form. Overloads of UpdateUI each take one result
 * object and write its values to labels, grids and status pictures, with the overload chosen by
 * argument type. The component overloads share a three-way pattern. A null result marks fields
 * 'Not Installed'. A result with exception details marks them 'Error', wires the shared exception
 * link to linkClicked and sets the component's tree node image to index 1. A clean result fills
 * the fields and sets index 2. Check overloads turn each PermissionStatus into a picture through
 * GetStatusImage and GetStatusVisibility, which draw from imgList by fixed index, and besides
 * their arguments several overloads read form fields such as monitorConfig, analyticsConfig,
 * config and depend.
 */
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Zalvofen.RenreTro.TroubleshooterWindows
{
    public partial class frmMain : Form
    {
		/// <summary>
		/// Fills the web section. info decides which of three outcomes applies. Site and appPool
		/// are read only when info is non-null and has no exception details, so on the other two
		/// paths they are never dereferenced.
		/// </summary>
		private void UpdateUI(WebConfiguration info, SiteDetails Site, ApplicationPoolConfiguration appPool)
        {
			// No web configuration: the password box and GMSA checkbox are disabled, the groups
			// link is hidden and every label reads 'Not Installed'. The tree node image is left as
			// it was.
			if (info == null)
			{
				txtIISAppPoolPassword.Enabled = false;
				lnkbtnAdminSvcLink.Enabled = false;
                lnkbtnAppPoolGroups.Visible = false;
				chckAppPoolGMSA.Enabled = false;

				lblRenreTroWebVersion.Text = "Not Installed";
				lblRenreTroUrl.Text = "Not Installed";
				lblRenreTroAdminSvcUrl.Text = "Not Installed";
				lblRenreTroAppPoolIdentity.Text = "Not Installed";
				lblRenreTroWebInstallationFolder.Text = "Not Installed";
                lblRenreTroVirtualDirName.Text = "Not Installed";
                lblRenreTroSiteName.Text = "Not Installed";
				lblRenreTroAppPoolName.Text = "Not Installed";
				lblRenreTroAppPoolNETVersion.Text = "Not Installed";
				lblRenreTroEnabled32BitApps.Text = "Not Installed";
				lblRenreTroWebConfigConnString.Text = "Not Installed";

				return;
			}

            // Exception path. Label and handler changes apply only while panWeb is showing, but
            // the nodWeb tree node is marked whether or not the panel is visible.
            if (info.exceptionDetails.Count > 0)            
            {
                if (panWeb.Visible)
                {
                    // += adds a handler rather than replacing one, so RemoveHandlers runs before
                    // the new lambda is attached. Without a removal step, each pass through here
                    // would stack another lambda on the same link.
                    RemoveHandlers();
                    lnkExceptionDetail.Visible = true;
                    picException.Visible = true;
                    // The lambda captures info, so a click shows this result's exception list as
                    // it stands at click time.
                    lnkExceptionDetail.Click += (s, e) => this.linkClicked(s, e, info.exceptionDetails);
                    lnkbtnAppPoolGroups.Visible = false;
                    txtIISAppPoolPassword.Enabled = false;
                    chckAppPoolGMSA.Enabled = false;
                    lblRenreTroWebVersion.Text = "Error";
                    lblRenreTroUrl.Text = "Error";
                    lblRenreTroAdminSvcUrl.Text = "Error";
                    lblRenreTroAppPoolIdentity.Text = "Error";
                    lblRenreTroWebInstallationFolder.Text = "Error";
                    lblRenreTroVirtualDirName.Text = "Error";
                    lblRenreTroSiteName.Text = "Error";
                    lblRenreTroAppPoolName.Text = "Error";
                    lblRenreTroAppPoolNETVersion.Text = "Error";
                    lblRenreTroEnabled32BitApps.Text = "Error";
                    lblRenreTroWebConfigConnString.Text = "Error";
                }
                // Find with true searches every tree level for the key. The code expects at least
                // one node keyed nodWeb, because an empty array would throw at index 0. Image
                // index 1 is used on every failure path in this file and index 2 on every success
                // path.
                TreeNode[] tempNode = treeView1.Nodes.Find("nodWeb", true);
                tempNode[0].ImageIndex = 1;
                tempNode[0].SelectedImageIndex = 1;
                return;
            }

			// Clean result: info supplies version, folder and database text, Site supplies URLs
			// and names, and appPool supplies identity and pool settings.
			lblRenreTroWebVersion.Text = info.webVersion;
            lblRenreTroUrl.Text = Site.siteURL;
            lblRenreTroAdminSvcUrl.Text = Site.adminServiceURL;
            lblRenreTroAppPoolIdentity.Text = appPool.appPoolIdentity;
            lblRenreTroWebInstallationFolder.Text = info.installationFolder;
			lblRenreTroVirtualDirName.Text = Site.virtualDirectory;
            lblRenreTroSiteName.Text = Site.siteName;
            lblRenreTroAppPoolName.Text = appPool.appPoolName;
            // A null or empty .NET version displays 'No Managed Code'. For example, "" shows 'No
            // Managed Code' while "v4.0" is shown as is.
            lblRenreTroAppPoolNETVersion.Text = string.IsNullOrEmpty(appPool.appPoolNETVersion) ? "No Managed Code" : appPool.appPoolNETVersion;
            lblRenreTroEnabled32BitApps.Text = appPool.enabled32BitApplications.ToString();
			lblRenreTroWebConfigConnString.Text = info.databaseConfiguration;

			// The success image is set only after all labels are written, so an exception while
			// reading Site or appPool leaves the node's earlier image in place.
			TreeNode[] tempNode1 = treeView1.Nodes.Find("nodWeb", true);
			tempNode1[0].ImageIndex = 2;
			tempNode1[0].SelectedImageIndex = 2;

            // Group link visibility reads info.applicationPoolConfig, not the appPool argument.
            // The link appears only for a non-null list with at least one entry.
            if (info.applicationPoolConfig.appPoolIdentityNTGroups != null && info.applicationPoolConfig.appPoolIdentityNTGroups.Any())
            {
                lnkbtnAppPoolGroups.Visible = true;
            }
            else
            {
                lnkbtnAppPoolGroups.Visible = false;
            }

		}

        /// <summary>
        /// Null input returns at once and leaves the BizTalk labels showing whatever they showed
        /// before.
        /// </summary>
        private void UpdateUI(BizTalkInfo info)
		{
			if (info == null)
				return;

			lblBtsEdition.Text = info.bizTalkEdition;
			lblBtsVersion.Text = info.bizTalkVersion;
			lblBtsVersionNumber.Text = info.bizTalkVersionNumber;
		}

        /// <summary>
        /// Writes the four IIS feature values as text through ToString. A null result leaves these
        /// labels untouched, unlike the three-argument overload, which writes 'Not Installed'.
        /// </summary>
        private void UpdateUI(WebConfiguration info)
		{
			if (info == null)
				return;

			lblIISASPNETInstalled.Text = info.aspNETInstalled.ToString();
			lblIISWindowsAuthInstalled.Text = info.windowsAuthEnabled.ToString();
			lblIISWCFHTTPActivation.Text = info.wcfHTTPActivation.ToString();
			lblIISStaticContentInstalled.Text = info.staticContentEnabled.ToString();
		}

        /// <summary>
        /// Fills general server information. The .NET version list comes from the form's depend
        /// field rather than from info.
        /// </summary>
        private void UpdateUI(Dependencies info)
		{
			if (info == null)
				return;

			lblGeneralWindowsVersion.Text = info.localServerInfo.windowsProductName;
			// The IIS version is shown as major.minor; for example, major 10 and minor 0 give
			// '10.0'.
			lblGeneralIISVersion.Text = string.Format("{0}.{1}", info.localServerInfo.iisMajorVersion,
					info.localServerInfo.iisMinorVersion);
			lblGeneralToolVersion.Text = info.troubleshooterVersion;

			List<string> clrInstallations = depend.localServerInfo.dotNetVersions;
			// Only a non-null list is bound. With null, listNetVersions keeps its previous data
			// source.
			if (clrInstallations != null)
				listNetVersions.DataSource = clrInstallations;
		}

        /// <summary>
        /// Same three-outcome pattern as the web overload, keyed to panDatabase and the nodDatabase
        /// tree node.
        /// </summary>
        private void UpdateUI(DatabaseConfiguration info)
		{
			if (info == null)
			{
				lbDatabaseName.Text = "Not Installed";
				lblInstanceName.Text = "Not Installed";
				lblDatabaseVersion.Text = "Not Installed";
				lblDatabaseSecurityMode.Text = "Not Installed";
				return;
			}

			//Check for any exception
			if (info.exceptionDetails.Count > 0)
            {
                // Labels and the exception link change only while the database panel is shown. The
                // nodDatabase node is marked in either case.
                if (panDatabase.Visible)
                {
                    RemoveHandlers();
                    lnkExceptionDetail.Visible = true;
                    picException.Visible = true;
                    lnkExceptionDetail.Click += (s, e) => this.linkClicked(s, e, info.exceptionDetails);
                    lbDatabaseName.Text = "Error";
                    lblInstanceName.Text = "Error";
                    lblDatabaseVersion.Text = "Error";
                    lblDatabaseSecurityMode.Text = "Error";
                }
                TreeNode[] tempNode = treeView1.Nodes.Find("nodDatabase", true);
                tempNode[0].ImageIndex = 1;
                tempNode[0].SelectedImageIndex = 1;
                return;
			}

			// The top tables list becomes a DataTable with one column per public property before
			// it is bound. This runs before the labels are set, so a throw here leaves the labels
			// and tree node unchanged.
			DataTable dt = ConvertToDataTable(info.dbTopTables);

			dataGridTopTables.DataSource = dt;

			lbDatabaseName.Text = info.databaseName;
			lblInstanceName.Text = info.instanceName;
			// The database version is shown as major.minor; for example, 15 and 0 give '15.0'.
			lblDatabaseVersion.Text = string.Format("{0}.{1}", info.databaseMajor, info.databaseMinor);
			lblDatabaseSecurityMode.Text = info.dbSecurityMode.ToString();

			TreeNode[] tempNode1 = treeView1.Nodes.Find("nodDatabase", true);
			tempNode1[0].ImageIndex = 2;
			tempNode1[0].SelectedImageIndex = 2;
		}

		/// <summary>
		/// Convert List to DataTable
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="items"></param>
		/// <returns></returns>
		private DataTable ConvertToDataTable<T>(IList<T> items)
		{
			// The table is named after the element type's simple name. Columns follow the order
			// GetProperties returns.
			DataTable dataTable = new DataTable(typeof(T).Name);
			// Only public instance properties become columns; static and non-public properties are
			// never read.
			PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

			foreach (PropertyInfo prop in Props)
			{
				// ExtensionData is skipped in both loops by the same name test. This keeps each
				// row's value count and order matching the column list, since Rows.Add throws when
				// the array is longer than the column count.
				if (prop.Name == "ExtensionData")
					continue;
				// A column added by name alone has type string, so each property value is stored
				// in its string form.
				dataTable.Columns.Add(prop.Name);
			}

			// Example: a type with properties Name, Rows and ExtensionData and a list of two items
			// yields columns Name and Rows with two rows. An empty list yields the columns and no
			// rows.
			foreach (T item in items)
			{
				var values = new List<object>();

				foreach (PropertyInfo prop in Props)
				{
					if (prop.Name == "ExtensionData")
						continue;
					values.Add(prop.GetValue(item, null));
				}
				dataTable.Rows.Add(values.ToArray());
			}
			return dataTable;
		}

		/// <summary>
		/// Shows one modal message box per exception, in list order, each with its message and
		/// stack trace. The sender and event args are ignored, and an empty list shows nothing.
		/// </summary>
		private void linkClicked(object o, EventArgs arg, List<ExceptionDetail> list)
		{
			foreach (var item in list)
			{
				MessageBox.Show($"Message: {item.exceptionMessage} \n Stack Trace: {item.exceptionStack}");
			}
		}

        /// <summary>
        /// Same three-outcome pattern for the monitoring service, keyed to panMonitoring and
        /// nodMonitoring. On success the service account fills both the account label and the
        /// identity label.
        /// </summary>
        private void UpdateUI(MonitoringConfiguration info)
		{
			if (info == null)
			{
				txtMonitorSvcPassword.Enabled = false;
				lnkbtnMonSvcGroups.Visible = false;
				chckMonitoringGMSA.Enabled = false;

				lblRenreTroMonitoringSvcIdentity.Text = "Not Installed";
				lblMonitorInstallationFolder.Text = "Not Installed";
				lblMonitoringVersion.Text = "Not Installed";
				lblMonitorServiceAccount.Text = "Not Installed";
				lblRenreTroMonitoringSvcIdentity.Text = "Not Installed";
				lblMonitorDatabaseConfiguration.Text = "Not Installed";

				return;
			}

			//Check for any exception
			if (info.exceptionDetails.Count > 0)
            {
                // Labels, controls and the exception link change only while the monitoring panel
                // is shown. The tree node is marked regardless.
                if (panMonitoring.Visible)
                {
                    RemoveHandlers();
                    lnkExceptionDetail.Visible = true;
                    picException.Visible = true;
                    lnkExceptionDetail.Click += (s, e) => this.linkClicked(s, e, info.exceptionDetails);
                    txtMonitorSvcPassword.Enabled = false;
                    lnkbtnMonSvcGroups.Visible = false;
                    chckMonitoringGMSA.Enabled = false;
                    lblRenreTroMonitoringSvcIdentity.Text = "Error";
                    lblMonitorInstallationFolder.Text = "Error";
                    lblMonitoringVersion.Text = "Error";
                    lblMonitorServiceAccount.Text = "Error";
                    lblRenreTroMonitoringSvcIdentity.Text = "Error";
                    lblMonitorDatabaseConfiguration.Text = "Error";
                }
                TreeNode[] tempNode = treeView1.Nodes.Find("nodMonitoring", true);
                tempNode[0].ImageIndex = 1;
                tempNode[0].SelectedImageIndex = 1;
                return;
			}

			// A clean result fills the labels before the node gets image 2.
			lblMonitorInstallationFolder.Text = info.installationFolder;
			lblMonitoringVersion.Text = info.monitoringVersion;
			lblMonitorServiceAccount.Text = info.serviceAccount;
			lblRenreTroMonitoringSvcIdentity.Text = info.serviceAccount;

			lblMonitorDatabaseConfiguration.Text = info.databaseConfiguration;

			TreeNode[] tempNode1 = treeView1.Nodes.Find("nodMonitoring", true);
			tempNode1[0].ImageIndex = 2;
			tempNode1[0].SelectedImageIndex = 2;

			// An account containing 'localsystem' in any letter case disables the password box;
			// for example, 'LocalSystem' matches and 'svcMonitor' does not. This overload never
			// enables the box, so other accounts keep whatever Enabled state it had.
			if (info.serviceAccount.IndexOf("localsystem", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				txtMonitorSvcPassword.Enabled = false;
            }

            // Same group rule as the web section: the link is shown only for a non-null, non-empty
            // group list.
            if (info.monitoringServiceIdentityNTGroups != null && info.monitoringServiceIdentityNTGroups.Any())
            {
                lnkbtnMonSvcGroups.Visible = true;
            }
            else
            {
                lnkbtnMonSvcGroups.Visible = false;
            }

		}

        /// <summary>
        /// Analytics counterpart of the monitoring overload, keyed to panAnalytics and
        /// nodAnalytics. Unlike that overload, a clean result does not test for LocalSystem and
        /// leaves the password box's Enabled state alone.
        /// </summary>
        private void UpdateUI(AnalyticsConfiguration info)
        {
            if (info == null)
            {
                txtAnalyticsSvcPassword.Enabled = false;
                lnkbtnAnaSvcGroups.Visible = false;
                chckAnalyticsGMSA.Enabled = false;

                lblRenreTroAnalyticsSvcIdentity.Text = "Not Installed";
                lblAnalyticsInstallationFolder.Text = "Not Installed";
                lblAnalyticsVersion.Text = "Not Installed";
                lblAnalyticsServiceAccount.Text = "Not Installed";
                lblRenreTroAnalyticsSvcIdentity.Text = "Not Installed";
                lblAnalyticsDatabaseConfiguration.Text = "Not Installed";

                return;
            }

            //Check for any exception
            if (info.exceptionDetails.Count > 0)
            {
                // Changes apply only while the analytics panel is shown. The nodAnalytics node is
                // marked either way.
                if (panAnalytics.Visible)
                {
                    RemoveHandlers();
                    lnkExceptionDetail.Visible = true;
                    picException.Visible = true;
                    lnkExceptionDetail.Click += (s, e) => this.linkClicked(s, e, info.exceptionDetails);
                    txtAnalyticsSvcPassword.Enabled = false;
                    lnkbtnAnaSvcGroups.Visible = false;
                    chckAnalyticsGMSA.Enabled = false;
                    lblRenreTroAnalyticsSvcIdentity.Text = "Error";
                    lblAnalyticsInstallationFolder.Text = "Error";
                    lblAnalyticsVersion.Text = "Error";
                    lblAnalyticsServiceAccount.Text = "Error";
                    lblRenreTroAnalyticsSvcIdentity.Text = "Error";
                    lblAnalyticsDatabaseConfiguration.Text = "Error";
                }
                TreeNode[] tempNode = treeView1.Nodes.Find("nodAnalytics", true);
                tempNode[0].ImageIndex = 1;
                tempNode[0].SelectedImageIndex = 1;
                return;
            }

            lblAnalyticsInstallationFolder.Text = info.installationFolder;
            lblAnalyticsVersion.Text = info.analyticsVersion;
            lblAnalyticsServiceAccount.Text = info.serviceAccount;
            lblRenreTroAnalyticsSvcIdentity.Text = info.serviceAccount;

            lblAnalyticsDatabaseConfiguration.Text = info.databaseConfiguration;

            TreeNode[] tempNode1 = treeView1.Nodes.Find("nodAnalytics", true);
            tempNode1[0].ImageIndex = 2;
            tempNode1[0].SelectedImageIndex = 2;
            if (info.analyticsServiceIdentityNTGroups != null && info.analyticsServiceIdentityNTGroups.Any())
            {
                lnkbtnAnaSvcGroups.Visible = true;
            }
            else
            {
                lnkbtnAnaSvcGroups.Visible = false;
            }
        }

		/// <summary>
		/// Paints the group membership and SQL role pictures for up to three identities. Returns
		/// the first exception collection it meets, or null when every section that ran had none,
		/// and the caller decides what to do with a returned collection.
		/// </summary>
		private ExceptionDetailCollection UpdateUI(ActiveDirectoryCheck iisAppPoolIdentityCheck, ActiveDirectoryCheck monitoringServiceIdentityCheck, ActiveDirectoryCheck analyticsServiceIdentityCheck)
		{
			if (iisAppPoolIdentityCheck != null)
			{
				// A null or empty exception collection counts as success. On failure the method
				// returns at once, so later identities are not painted and pictures already set by
				// earlier sections stay.
				if (iisAppPoolIdentityCheck.exceptionDetails == null || iisAppPoolIdentityCheck.exceptionDetails.Count == 0)
				{
                    pic_AD_IIS_BizTalk_Server_Administrators.Visible = GetStatusVisibility(iisAppPoolIdentityCheck.bizTalkServerAdministratorsGroup);
					pic_AD_IIS_BizTalk_Server_Administrators.Image = GetStatusImage(iisAppPoolIdentityCheck.bizTalkServerAdministratorsGroup);

                    pic_AD_IIS_BizTalk_Server_Operators.Visible = GetStatusVisibility(iisAppPoolIdentityCheck.bizTalkServerOperatorsGroup);
					pic_AD_IIS_BizTalk_Server_Operators.Image = GetStatusImage(iisAppPoolIdentityCheck.bizTalkServerOperatorsGroup);

                    pic_AD_IIS_BizTalk_Application_Users.Visible = GetStatusVisibility(iisAppPoolIdentityCheck.bizTalkApplicationUsersGroup);
					pic_AD_IIS_BizTalk_Application_Users.Image = GetStatusImage(iisAppPoolIdentityCheck.bizTalkApplicationUsersGroup);

                    pic_AD_IIS_BizTalk_Isolated_Host_Users.Visible = GetStatusVisibility(iisAppPoolIdentityCheck.bizTalkIsolatedHostUsersGroup);
					pic_AD_IIS_BizTalk_Isolated_Host_Users.Image = GetStatusImage(iisAppPoolIdentityCheck.bizTalkIsolatedHostUsersGroup);

                    pic_AD_IIS_Builtin_Administrators.Visible = GetStatusVisibility(iisAppPoolIdentityCheck.builtInAdministratorsGroup);
					pic_AD_IIS_Builtin_Administrators.Image = GetStatusImage(iisAppPoolIdentityCheck.builtInAdministratorsGroup);

                    pic_AD_IIS_SSO_Administrators.Visible = GetStatusVisibility(iisAppPoolIdentityCheck.ssoAdministratorsGroup);
					pic_AD_IIS_SSO_Administrators.Image = GetStatusImage(iisAppPoolIdentityCheck.ssoAdministratorsGroup);

                    pic_AD_IIS_SQL_Sys_Admin.Visible = GetStatusVisibility(iisAppPoolIdentityCheck.sqlSysAdminRole);
					pic_AD_IIS_SQL_Sys_Admin.Image = GetStatusImage(iisAppPoolIdentityCheck.sqlSysAdminRole);
				}
				else
				{
					return iisAppPoolIdentityCheck.exceptionDetails;
				}
			}

			// The monitoring section runs only when the form's monitorConfig is set and its
			// account text lacks 'LocalSystem' in any case. For example, account 'LocalSystem'
			// skips the section, and those pictures keep their previous state.
			if (monitorConfig != null && monitorConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
			{
				if (monitoringServiceIdentityCheck.exceptionDetails == null || monitoringServiceIdentityCheck.exceptionDetails.Count == 0)
				{
                    pic_AD_MON_BizTalk_Server_Administrators.Visible = GetStatusVisibility(monitoringServiceIdentityCheck.bizTalkServerAdministratorsGroup);
					pic_AD_MON_BizTalk_Server_Administrators.Image = GetStatusImage(monitoringServiceIdentityCheck.bizTalkServerAdministratorsGroup);

                    pic_AD_MON_BizTalk_Server_Operators.Visible = GetStatusVisibility(monitoringServiceIdentityCheck.bizTalkServerOperatorsGroup);
					pic_AD_MON_BizTalk_Server_Operators.Image = GetStatusImage(monitoringServiceIdentityCheck.bizTalkServerOperatorsGroup);

                    pic_AD_MON_BizTalk_Application_Users.Visible = GetStatusVisibility(monitoringServiceIdentityCheck.bizTalkApplicationUsersGroup);
					pic_AD_MON_BizTalk_Application_Users.Image = GetStatusImage(monitoringServiceIdentityCheck.bizTalkApplicationUsersGroup);

                    pic_AD_MON_BizTalk_Isolated_Host_Users.Visible = GetStatusVisibility(monitoringServiceIdentityCheck.bizTalkIsolatedHostUsersGroup);
					pic_AD_MON_BizTalk_Isolated_Host_Users.Image = GetStatusImage(monitoringServiceIdentityCheck.bizTalkIsolatedHostUsersGroup);

                    pic_AD_MON_Builtin_Administrators.Visible = GetStatusVisibility(monitoringServiceIdentityCheck.builtInAdministratorsGroup);
					pic_AD_MON_Builtin_Administrators.Image = GetStatusImage(monitoringServiceIdentityCheck.builtInAdministratorsGroup);

                    pic_AD_MON_SSO_Administrators.Visible = GetStatusVisibility(monitoringServiceIdentityCheck.ssoAdministratorsGroup);
					pic_AD_MON_SSO_Administrators.Image = GetStatusImage(monitoringServiceIdentityCheck.ssoAdministratorsGroup);

                    pic_AD_MON_SQL_Sys_Admin.Visible = GetStatusVisibility(monitoringServiceIdentityCheck.sqlSysAdminRole);
					pic_AD_MON_SQL_Sys_Admin.Image = GetStatusImage(monitoringServiceIdentityCheck.sqlSysAdminRole);
				}
				else
				{
					return monitoringServiceIdentityCheck.exceptionDetails;
				}
			}
            // Analytics uses the same gate against the form's analyticsConfig. Its pictures cover
            // the same seven memberships, set in a different order.
            if (analyticsConfig != null && analyticsConfig.serviceAccount.IndexOf("LocalSystem", StringComparison.OrdinalIgnoreCase) == -1)
			{
				if (analyticsServiceIdentityCheck.exceptionDetails == null || analyticsServiceIdentityCheck.exceptionDetails.Count == 0)
				{
                    pic_AD_ANA_BizTalk_Application_Users.Visible = GetStatusVisibility(analyticsServiceIdentityCheck.bizTalkApplicationUsersGroup);
					pic_AD_ANA_BizTalk_Application_Users.Image = GetStatusImage(analyticsServiceIdentityCheck.bizTalkApplicationUsersGroup);

                    pic_AD_ANA_BizTalk_Isolated_Host_Users.Visible = GetStatusVisibility(analyticsServiceIdentityCheck.bizTalkIsolatedHostUsersGroup);
					pic_AD_ANA_BizTalk_Isolated_Host_Users.Image = GetStatusImage(analyticsServiceIdentityCheck.bizTalkIsolatedHostUsersGroup);

                    pic_AD_ANA_BizTalk_Server_Administrators.Visible = GetStatusVisibility(analyticsServiceIdentityCheck.bizTalkServerAdministratorsGroup);
					pic_AD_ANA_BizTalk_Server_Administrators.Image = GetStatusImage(analyticsServiceIdentityCheck.bizTalkServerAdministratorsGroup);

                    pic_AD_ANA_BizTalk_Server_Operators.Visible = GetStatusVisibility(analyticsServiceIdentityCheck.bizTalkServerOperatorsGroup);
					pic_AD_ANA_BizTalk_Server_Operators.Image = GetStatusImage(analyticsServiceIdentityCheck.bizTalkServerOperatorsGroup);

                    pic_AD_ANA_Builtin_Administrators.Visible = GetStatusVisibility(analyticsServiceIdentityCheck.builtInAdministratorsGroup);
					pic_AD_ANA_Builtin_Administrators.Image = GetStatusImage(analyticsServiceIdentityCheck.builtInAdministratorsGroup);

                    pic_AD_ANA_SSO_Administrators.Visible = GetStatusVisibility(analyticsServiceIdentityCheck.ssoAdministratorsGroup);
					pic_AD_ANA_SSO_Administrators.Image = GetStatusImage(analyticsServiceIdentityCheck.ssoAdministratorsGroup);

                    pic_AD_ANA_SQL_Sys_Admin.Visible = GetStatusVisibility(analyticsServiceIdentityCheck.sqlSysAdminRole);
					pic_AD_ANA_SQL_Sys_Admin.Image = GetStatusImage(analyticsServiceIdentityCheck.sqlSysAdminRole);
				}
				else
				{
					return analyticsServiceIdentityCheck.exceptionDetails;
				}
			}
			// Reached only when no section that ran returned exceptions; skipped sections also
			// count as no exceptions.
			return null;
		}

		/// <summary>
		/// Shows management database permission results. The two dynamic port checks are displayed
		/// only when the BizTalk version text contains '2013'.
		/// </summary>
		private void UpdateUI(SQLInstanceCheck sqlInstanceCheck)
		{
			if (sqlInstanceCheck == null)
				return;

			BizTalkMgmtDbPermissionCheck checkPermission = sqlInstanceCheck.bizTalkMgmtDbPermissionCheck;
            pic_SQL_adm_OtherDatabases.Visible = GetStatusVisibility(checkPermission.adm_OtherDatabases);
			pic_SQL_adm_OtherDatabases.Image = GetStatusImage(checkPermission.adm_OtherDatabases);

            pic_SQL_adm_BackupHistory.Visible = GetStatusVisibility(checkPermission.adm_BackupHistory);
			pic_SQL_adm_BackupHistory.Image = GetStatusImage(checkPermission.adm_BackupHistory);

            pic_SQL_adm_Server2HostMapping.Visible = GetStatusVisibility(checkPermission.adm_Server2HostMapping);
			pic_SQL_adm_Server2HostMapping.Image = GetStatusImage(checkPermission.adm_Server2HostMapping);

            pic_SQL_adm_ServiceClass.Visible = GetStatusVisibility(checkPermission.adm_ServiceClass);
			pic_SQL_adm_ServiceClass.Image = GetStatusImage(checkPermission.adm_ServiceClass);

            pic_SQL_BizTalkDbVersion.Visible = GetStatusVisibility(checkPermission.BizTalkDbVersion);
			pic_SQL_BizTalkDbVersion.Image = GetStatusImage(checkPermission.BizTalkDbVersion);

			// The version is reached through null-conditional access. A missing server or version
			// makes the comparison of a null int? with 0 false, which takes the else branch. For
			// example, '2013 R2' matches and '2016' does not.
			if (config.bt360Components.bt360Dependencies.bizTalkServer?.bizTalkVersion?.IndexOf("2013", StringComparison.OrdinalIgnoreCase) >= 0)
			{
                pic_SQL_bts_dynamic_sendport_handlers.Visible = GetStatusVisibility(checkPermission.bts_dynamic_sendport_handlers);
				pic_SQL_bts_dynamic_sendport_handlers.Image = GetStatusImage(checkPermission.bts_dynamic_sendport_handlers);

                pic_SQL_bts_dynamicport_subids.Visible = GetStatusVisibility(checkPermission.bts_dynamicport_subids);
				pic_SQL_bts_dynamicport_subids.Image = GetStatusImage(checkPermission.bts_dynamicport_subids);
			}
			else
			{
				// For other versions, the two results are overwritten with Unknown on the check
				// object itself, so any later reader of that object sees Unknown. Their pictures
				// are not changed here.
				checkPermission.bts_dynamic_sendport_handlers = PermissionStatus.Unknown;
				checkPermission.bts_dynamicport_subids = PermissionStatus.Unknown;
			}
		}

		/// <summary>
		/// Shows IIS check results as pictures. Null input changes nothing, including the admin
		/// service link.
		/// </summary>
		private void UpdateUI(IISCheck iisCheck)
		{
			if (iisCheck == null)
				return;

            pic_IIS_ASPNET.Visible = GetStatusVisibility(iisCheck.aspNETInstalled);
			pic_IIS_ASPNET.Image = GetStatusImage(iisCheck.aspNETInstalled);

            pic_IIS_Windows_Auth.Visible = GetStatusVisibility(iisCheck.windowsAuthenticationEnabled);
			pic_IIS_Windows_Auth.Image = GetStatusImage(iisCheck.windowsAuthenticationEnabled);

            pic_IIS_AppPool_NET.Visible = GetStatusVisibility(iisCheck.renreTroAppPoolConfigured);
			pic_IIS_AppPool_NET.Image = GetStatusImage(iisCheck.renreTroAppPoolConfigured);

            pic_IIS_MIME_Maps.Visible = GetStatusVisibility(iisCheck.handlerMappingsConfigured);
			pic_IIS_MIME_Maps.Image = GetStatusImage(iisCheck.handlerMappingsConfigured);

            pic_IIS_AdminService_Accessible.Visible = GetStatusVisibility(iisCheck.renreTroAdminServiceAccessible);
			pic_IIS_AdminService_Accessible.Image = GetStatusImage(iisCheck.renreTroAdminServiceAccessible);

			// Only Error labels the admin link 'Exception'. Good, Warning and Unknown all label it
			// 'Access', and the link is made visible either way.
			if (iisCheck.renreTroAdminServiceAccessible == PermissionStatus.Error)
			{
				lnkbtnAdminSvcLink.Text = "Exception";
			}
			else
			{
				lnkbtnAdminSvcLink.Text = "Access";
			}
			lnkbtnAdminSvcLink.Visible = true;

            pic_IIS_WCFHTTPActivation.Visible = GetStatusVisibility(iisCheck.wcfHTTPActivation);
			pic_IIS_WCFHTTPActivation.Image = GetStatusImage(iisCheck.wcfHTTPActivation);

            pic_IIS_32BitApp.Visible = GetStatusVisibility(iisCheck.app32BitEnabled);
			pic_IIS_32BitApp.Image = GetStatusImage(iisCheck.app32BitEnabled);

            pic_IIS_StaticContentInstalled.Visible = GetStatusVisibility(iisCheck.staticConetentInstalled);
			pic_IIS_StaticContentInstalled.Image = GetStatusImage(iisCheck.staticConetentInstalled);
		}

		private void UpdateUI(HotFixCheck hotFixCheck)
		{
			if (hotFixCheck == null)
				return;

            // Single hotfix picture; null input leaves it as it was.
            pic_Hotfix_KB980368.Visible = GetStatusVisibility(hotFixCheck.hotFixKB980368Installed);
			pic_Hotfix_KB980368.Image = GetStatusImage(hotFixCheck.hotFixKB980368Installed);
		}

		/// <summary>
		/// Shows the selected environment's SQL instance and management database. The argument is
		/// dereferenced without a null test, so callers must pass a value.
		/// </summary>
		private void UpdateUI(ConfiguredEnviroments enviroment)
		{
			BizTalkNTGroups ntGroups = enviroment.ntGroups;
			lblEnviromentSQLInstance.Text = enviroment.sqlInstanceName; ;
            lblEnviromentMgmtDb.Text = enviroment.databaseName;

			if (ntGroups != null)
			{
				// Builds one flat list: the three single group names first, then every application
				// user group and every isolated host user group. For example, 2 and 1 entries in
				// those lists give 6 items.
				List<string> groupList = new List<string>()
				{
					ntGroups.bizTalkServerAdministrators,
					ntGroups.bizTalkServerOperators,
					ntGroups.ssoAdministrators
				};
				groupList.AddRange(ntGroups.bizTalkApplicationUsers);
				groupList.AddRange(ntGroups.bizTalkIsolatedHostUsers);
				ntGroupsList.DataSource = groupList;
			}
			else
			{
                //Check for any exception to permission
                if (enviroment.enviromentCheck.sqlInstanceCheck.bizTalkMgmtDbPermissionCheck.ExceptionDetails.Count > 0)
                {
                    RemoveHandlers();
                    lnkExceptionDetail.Visible = true;
                    picException.Visible = true;
                    lnkExceptionDetail.Click += (s, e) => this.linkClicked(s, e, enviroment.enviromentCheck.sqlInstanceCheck.bizTalkMgmtDbPermissionCheck.ExceptionDetails);
                }
			}
		}

		/// <summary>
		/// Set the Status Icons
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		private Image GetStatusImage(PermissionStatus status)
		{
			// Maps each status to an imgList icon by fixed index: Good 0, Error 1, Warning 2,
			// Unknown 3. The image list must keep that order, and any other enum value throws.
			switch (status)
			{
				case PermissionStatus.Good:
					return GetGoodImage();
				case PermissionStatus.Error:
					return GetErrorImage();
				case PermissionStatus.Warning:
					return GetWarningImage();
				case PermissionStatus.Unknown:
					return GetUnknownImage();
				default:
					throw new ArgumentOutOfRangeException(nameof(status));
			}
		}

		/// <summary>
		/// Index 3 requires imgList to hold at least four images.
		/// </summary>
		private Image GetUnknownImage()
		{
			return imgList.Images[3];
		}

		private Image GetGoodImage()
		{
			return imgList.Images[0];
		}

		private Image GetErrorImage()
		{
			return imgList.Images[1];
		}

		private Image GetWarningImage()
		{
			return imgList.Images[2];
		}

        /// <summary>
        /// Set the Visibility based on Status
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private static bool GetStatusVisibility(PermissionStatus status)
        {
            // Every named status returns true, so pictures set through this method become visible
            // for all four values. Only an undefined enum value reaches the default and throws,
            // matching GetStatusImage.
            switch (status)
            {
                case PermissionStatus.Good:
                    return true;
                case PermissionStatus.Error:
                    return true;
                case PermissionStatus.Warning:
                    return true;
                case PermissionStatus.Unknown:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException(nameof(status));
            }
        }
    }
}
