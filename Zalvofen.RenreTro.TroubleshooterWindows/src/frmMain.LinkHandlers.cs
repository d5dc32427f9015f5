/*
 * Event handlers for the main form's links, buttons and check boxes, all reading and writing the
 * form's shared fields (webInfo, monitorConfig, analyticsConfig, config, jsonOutput) and
 * delegating real work to the troubleshoot helper. Group links list a service account's Windows
 * groups in a dialog, help links show resource text, and other links open URLs or show recorded
 * IIS exceptions. Report export has a required order: btnGenerateReport_Click serializes config
 * into jsonOutput and reveals the zip link, then zipDownloadLink_LinkClicked packs jsonOutput with
 * log files and hides the link again. The password and gMSA check boxes switch between one shared
 * password and per-service passwords, enabling each password box only when its service was found.
 */
using Ionic.Zip;
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;
using Zalvofen.RenreTro.TroubleshooterWindows.Forms;
using Zalvofen.RenreTro.TroubleshooterWindows.Helpers;
using Microsoft.Web.Administration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Zalvofen.RenreTro.TroubleshooterWindows
{
    /// <summary>
    /// RenreTro Troubleshooting Diagnoser Tool owing to identify issue(s) related to RenreTro installation
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// Shows the IIS application pool identity's groups; with no groups collected the click
        /// does nothing rather than open an empty list.
        /// </summary>
        private void lnkbtnAppPoolGroups_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ApplicationPoolConfiguration appPoolConfig = webInfo.applicationPoolConfig;
            if (appPoolConfig.appPoolIdentityNTGroups == null || !appPoolConfig.appPoolIdentityNTGroups.Any())
            {
                return;
            }

            frmListOfStrings frm = new frmListOfStrings(string.Format("Service Account ({0}) Member of:", appPoolConfig.appPoolIdentity), appPoolConfig.appPoolIdentityNTGroups);
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();
        }

        /// <summary>
        /// Same as the app pool link, for the monitoring service account and its groups.
        /// </summary>
        private void lnkbtnMonSvcGroups_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (monitorConfig.monitoringServiceIdentityNTGroups == null || !monitorConfig.monitoringServiceIdentityNTGroups.Any())
            {
                return;
            }

            frmListOfStrings frm = new frmListOfStrings(string.Format("Service Account ({0}) Member of:", monitorConfig.serviceAccount), monitorConfig.monitoringServiceIdentityNTGroups);
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();
        }

        /// <summary>
        /// Same pattern for the analytics service account.
        /// </summary>
        private void lnkbtnAnaSvcGroups_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (analyticsConfig.analyticsServiceIdentityNTGroups == null || !analyticsConfig.analyticsServiceIdentityNTGroups.Any())
            {
                return;
            }
            frmListOfStrings frm = new frmListOfStrings(string.Format("Service Account ({0}) Member of:", analyticsConfig.serviceAccount), analyticsConfig.analyticsServiceIdentityNTGroups);
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();
        }

        /// <summary>
        /// One handler serves all five help links, choosing heading and resource file by the
        /// clicked control's Name; a name matching no case leaves both strings empty and still
        /// opens an empty help dialog.
        /// </summary>
        private void lnkbtnHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string heading = string.Empty, helpText = string.Empty;
            switch (((LinkLabel)sender).Name)
            {
                case "lnkbtnHelpSQL":
                    heading = "Required SELECT rights in SQL Server:";
                    helpText = GetHelpTextFromResourceFile("SQL.txt");
                    break;
                case "lnkbtnHelpConfig":
                    heading = "Required SQL Connection String settings:";
                    helpText = GetHelpTextFromResourceFile("Config.txt");
                    break;
                case "lnkbtnHelpIIS":
                    heading = "Required IIS/Virtual Directory Configuration:";
                    helpText = GetHelpTextFromResourceFile("IIS.txt");
                    break;
                case "lnkbtnHelpAD":
                    heading = "Required Active Directory Configuration:";
                    helpText = GetHelpTextFromResourceFile("AD.txt");
                    break;
                case "lnkbtnHelpHotfix":
                    heading = "Required Hotfix Installed";
                    helpText = GetHelpTextFromResourceFile("HOTFIX.txt");
                    break;
            }// switch
            frmHelp frmhlp = new frmHelp(heading, helpText);
            frmhlp.StartPosition = FormStartPosition.CenterParent;
            frmhlp.ShowDialog();
        }

        /// <summary>
        /// Only the first configured environment is inspected.
        /// </summary>
        private void lnkbtnAdminSvcLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (config.bt360ConfigEnviroments == null)
            {
                return;
            }

            ConfiguredEnviroments env = config.bt360ConfigEnviroments[0];
            // Recorded IIS check exceptions take priority: each one is shown in its own message
            // box, and the admin service URL is opened only when there are none.
            if (env != null && env.enviromentCheck != null && env.enviromentCheck.iisCheck.exceptionDetails.Count > 0)
            {
                foreach (ExceptionDetail item in config.bt360ConfigEnviroments[0].enviromentCheck.iisCheck.exceptionDetails)
                {
                    MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", item.exceptionMessage, item.exceptionStack));
                }
            }
            else if (webInfo.site != null && !string.IsNullOrEmpty(webInfo.site.adminServiceURL))
            {
                // The URL is handed to the shell, which opens it with the default handler for its
                // scheme.
                ProcessStartInfo sInfo = new ProcessStartInfo(webInfo.site.adminServiceURL);
                Process.Start(sInfo);
            }
        }

        private void lnkbtnChangeMgmtDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ChangeBizTalkMgmtDetail();
        }

        /// <summary>
        /// Only a site URL beginning with "http:" is opened; any other value makes the click do
        /// nothing.
        /// </summary>
        private void lblRenreTroUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (webInfo != null && webInfo.site != null && webInfo.site.siteURL.StartsWith("http:"))
            {
                ProcessStartInfo sInfo = new ProcessStartInfo(webInfo.site.siteURL);
                Process.Start(sInfo);
            }
        }

        /// <summary>
        /// Open URL in default Browser
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The target comes from the LinkData set on the clicked link, not from a field.
            Process.Start(e.Link.LinkData.ToString());
        }

        /// <summary>
        /// Once file name is specified in the Save File Dialog, JSON Configuration Results is saved
        /// + all the installation log files are zipped.
        /// </summary>
        private void zipDownloadLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The path from this dialog is passed straight to CreateZipFile as the zip name.
            SaveFileDialog saveDlg = new SaveFileDialog();
            string[] logonSvcPath = null;
            string monSvcPath = null;
            saveDlg.Filter = "zip files(*.zip)|*.zip";
            saveDlg.FilterIndex = 2;
            saveDlg.RestoreDirectory = true;
            saveDlg.FileName = "RenreTroLogs";
            // Cancelling skips the zip but still hides the download link below.
            if (saveDlg.ShowDialog() == DialogResult.OK)
            {
                if (webInfo != null && !string.IsNullOrEmpty(webInfo.installationFolder))
                {
                    // This stays null when no web installation folder is known: the zip then has no service files.
                    logonSvcPath = troubleshoot.GetSvcFilesFromPath(webInfo.installationFolder);
                }

                if (monitorConfig != null && !string.IsNullOrEmpty(monitorConfig.installationFolder))
                {
                    // "Log" is appended without a separator, so the folder must end with one:
                    // "C:\RenreTro\Monitor\" gives "C:\RenreTro\Monitor\Log".
                    monSvcPath = monitorConfig.installationFolder + @"Log";
                }
                // Either path argument may be null here, depending on which installation folders
                // were found; jsonOutput is whatever the last report generation produced.
                troubleshoot.CreateZipFile(saveDlg.FileName, monSvcPath, logonSvcPath, jsonOutput);
            }
            // Hiding the link and image after every attempt means Generate Report must run again
            // before another download.
            zipImage.Visible = false;
            zipDownloadLink.Visible = false;
        }

        /// <summary>
        /// Converts the Results into JSON and Stores it as a File.
        /// </summary>
        private void btnGenerateReport_Click(object sender, EventArgs e)
        {
            try
            {
                // Refuses only when environments exist but the first has not been checked yet;
                // with no environments at all it still serializes config.
                if (config.bt360ConfigEnviroments != null && config.bt360ConfigEnviroments[0].enviromentCheck == null)
                {
                    MessageBox.Show("Please run the Troubleshooter first", "Error");
                    return;
                }
                jsonOutput = troubleshoot.SerializerToJson(config);
                // Revealing the zip link here is what makes the download possible, since
                // jsonOutput is now set.
                zipImage.Visible = true;
                zipDownloadLink.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Message: {0} \n Stack Trace: {1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Loads Configuration information from a given file.
        /// </summary>
        private void btnLoadReport_Click(object sender, EventArgs e)
        {

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Text Documents(*.txt)|*.txt";
            dlg.RestoreDirectory = true;
            dlg.Multiselect = false;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                using (StreamReader reader = new StreamReader(dlg.OpenFile()))
                {
                    // Only the first line is read, so the saved JSON must sit on a single line.
                    string jsonText = reader.ReadLine();
                    // Replaces the whole config; the steps below rebuild the tree, vocabulary,
                    // error list and UI from it in that order, using the first environment's check
                    // results.
                    config = troubleshoot.DeserializerFromJson(jsonText);
                    CreateNodesInTreeView(config);
                    UpdateConfigVocab(config);

                    CheckForErrors(config.bt360ConfigEnviroments);
                    UpdateUI(config.bt360ConfigEnviroments[0].enviromentCheck,
                        config.bt360Components.bt360Dependencies);
                }// StreamReader
            }
        }
        /// <summary>
        /// Handled on Click, so CheckState already holds the state after the click; checked means
        /// one shared account, unchecked means per-service accounts.
        /// </summary>
        private void chckPassword_Click(object sender, EventArgs e)
        {

            if (chckPassword.CheckState == CheckState.Checked)
            {
                multipleAccountView.Visible = false;
                singleAccountView.Visible = true;
                // Clearing these raises their CheckedChanged handlers, but with chckPassword
                // checked those handlers leave the per-service password boxes as they are.
                chckAppPoolGMSA.CheckState = CheckState.Unchecked;
                chckMonitoringGMSA.CheckState = CheckState.Unchecked;
                chckAnalyticsGMSA.CheckState = CheckState.Unchecked;
            }
            else if (chckPassword.CheckState == CheckState.Unchecked)
            {
                multipleAccountView.Visible = true;
                singleAccountView.Visible = false;
                // Each service's password and gMSA controls are enabled only if that service's
                // configuration was detected, so missing services stay disabled.
                if (webInfo != null && webInfo.site != null && webInfo.applicationPoolConfig != null)
                {
                    txtIISAppPoolPassword.Enabled = true;
                    chckAppPoolGMSA.Enabled = true;
                }
                if (monitorConfig != null)
                {
                    txtMonitorSvcPassword.Enabled = true;
                    chckMonitoringGMSA.Enabled = true;
                }
                if (analyticsConfig != null)
                {
                    txtAnalyticsSvcPassword.Enabled = true;
                    chckAnalyticsGMSA.Enabled = true;
                }
                // Clearing the shared gMSA box fires chckGMSA_CheckedChanged, which now leaves
                // txtUniPassword alone because chckPassword is unchecked.
                chckGMSA.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// A gMSA account needs no password, so checking the box disables the shared password box;
        /// it is re-enabled only while the single-account mode is active.
        /// </summary>
        private void chckGMSA_CheckedChanged(object sender, EventArgs e)
        {
            if (chckGMSA.CheckState == CheckState.Checked)
            {
                txtUniPassword.Enabled = false;
            }
            else if (chckGMSA.CheckState == CheckState.Unchecked && chckPassword.CheckState == CheckState.Checked)
            {
                txtUniPassword.Enabled = true;
            }
        }

        /// <summary>
        /// Mirrors chckGMSA_CheckedChanged for the app pool, re-enabling its box only in
        /// per-service mode (chckPassword unchecked).
        /// </summary>
        private void chckAppPoolGMSA_CheckedChanged(object sender, EventArgs e)
        {
            if (chckAppPoolGMSA.CheckState == CheckState.Checked)
            {
                txtIISAppPoolPassword.Enabled = false;
            }
            else if (chckAppPoolGMSA.CheckState == CheckState.Unchecked && chckPassword.CheckState == CheckState.Unchecked)
            {
                txtIISAppPoolPassword.Enabled = true;
            }
        }
        /// <summary>
        /// Same rule for the monitoring service password box.
        /// </summary>
        private void chckMonitoringGMSA_CheckedChanged(object sender, EventArgs e)
        {
            if (chckMonitoringGMSA.CheckState == CheckState.Checked)
            {
                txtMonitorSvcPassword.Enabled = false;
            }
            else if (chckMonitoringGMSA.CheckState == CheckState.Unchecked && chckPassword.CheckState == CheckState.Unchecked)
            {
                txtMonitorSvcPassword.Enabled = true;
            }
        }
        /// <summary>
        /// Same rule for the analytics service password box.
        /// </summary>
        private void chckAnalyticsGMSA_CheckedChanged(object sender, EventArgs e)
        {
            if (chckAnalyticsGMSA.CheckState == CheckState.Checked)
            {
                txtAnalyticsSvcPassword.Enabled = false;
            }
            else if (chckAnalyticsGMSA.CheckState == CheckState.Unchecked && chckPassword.CheckState == CheckState.Unchecked)
            {
                txtAnalyticsSvcPassword.Enabled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization, before the base form cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
