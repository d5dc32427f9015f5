/*
 * Edits and saves the add-in's environment list and activates or deactivates its licence, in a
 * two-tab Windows Forms dialog. On load, the stored environments are read through GlobalHelper and
 * bound to the grid. DataBindingComplete then copies each one into the cells and fills its
 * application list from the server and database it names. Save, Add and Delete each rebuild a
 * fresh list from the grid cells with GetEnvironmentData, and Save or Delete may then write that
 * list back through GlobalHelper. The License tab sends requests through GatewayApiHelper and
 * stores or deletes the local licence file. It also updates the static GlobalHelper flags that
 * InitLicenseControls reads to decide which licence controls are shown and enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Linq;
using Forms = System.Windows.Forms;
using System.Reflection;
using Microsoft.BizTalk.ExplorerOM;
using System.Text.RegularExpressions;
using Microsoft.VisualStudio.Shell;

using System.Runtime.CompilerServices;
using System.Web;

using Zalvofen.BizTalkNoS.EntityObjects;
using Zalvofen.RenreTro.Gateway.Interfaces;
using Zalvofen.BizTalkNoS.Addin.License;
using Zalvofen.BizTalkNoS.Addin.Gateway;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Settings dialog with two tabs: the environment grid, where exactly one environment is the
    /// default, and licence activation or deactivation through the licensing gateway.
    /// </summary>
    public class addinsettings : System.Windows.Forms.Form
    {
        public addinsettings()
        {
            // InitializeComponent creates the controls and wires up the form, grid and button
            // events, so it must run before logoImage is touched on the next line.
            InitializeComponent();
            // The logo is loaded from an images folder beside the executing assembly. If the file
            // is missing, the picture stays empty.
            logoImage.ImageLocation = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\images\\MenuImages\\Nos-screen-top.jpg";
        }

        public string lastenvselected { get; set; }

        public string _application = "";
        public string _server = "";
        public string _database = "";
        public bool showLicense = false;
        public bool isWarpDevelopment = true;

        /// <summary>
        /// Load fires once, after the constructor and before the form is first shown, so the
        /// settings file is read when the dialog opens rather than when it is created.
        /// </summary>
        private void addinsettings_Load(object sender, EventArgs e)
        {
            LoadAddinSettings();
        }

        /// <summary>
        /// This event is used to close the window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so addinsettings_FormClosing reloads the stored settings
            // before the form goes away.
            Close();
        }

        private void addinsettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing re-reads the stored settings into the grid and reruns InitLicenseControls,
            // so unsaved grid edits are replaced by what is on disk.
            assignEnvironmentSettings();
        }

        /// <summary> 
        /// LoadAddinSettings();
        /// This will get the settings(BizTalk Server name, DB name and application name) 
        /// from the settings xml into the environment grid.
        /// </summary>
        private void LoadAddinSettings()
        {
            // The whole load path sits inside one try, so an exception from the file check or the
            // read skips everything after it, including InitLicenseControls at the end of
            // assignEnvironmentSettings.
            try
            {
                // showLicense must be set before the form loads for the License tab to open first.
                if (showLicense)
                {
                    tabSettings.SelectedTab = tabSettings.TabPages["tpLicense"];
                }

                // The same AddinName also serves as the caption of the licence message boxes
                // further down.
                this.Text = GlobalHelper.AddinName;

                // Ensures the settings file exists before assignEnvironmentSettings reads it.
                GlobalHelper.checkExistSettingFile();
                assignEnvironmentSettings();
            }
            catch (Exception ex)
            {
                // Failures are only logged at Info level, and the dialog still opens with whatever
                // was loaded.
                LoggerHelper.Info(LoggingArea.General, "addinsettings.LoadAddinSettings : " + ex.Message);
            }
        }

        /// <summary>
        /// Used on load and again on closing. It rebinds the grid from storage and then refreshes
        /// the License tab, so both tabs reflect what is stored and the current GlobalHelper
        /// licence flags.
        /// </summary>
        private void assignEnvironmentSettings()
        {
            // The result is used without a null check, and an empty list simply binds an empty
            // grid.
            List<EnvironmentDetails> lstEnvironmentDetails = GlobalHelper.ReadEnvironmentSettings();
            // Binding raises DataBindingComplete, which fills the cells and application lists row
            // by row.
            grdEnvironments.DataSource = lstEnvironmentDetails;

            // With no stored environments, both check boxes keep their current state.
            if (lstEnvironmentDetails.Count() > 0)
            {
                chbVerboseDevelopment.Checked = lstEnvironmentDetails[0].beVerbose;
                chbDynamicNavigation.Checked = lstEnvironmentDetails[0].IsDynamicNavigationFeature;
            }

            // Runs after the grid is bound, so the licence controls are refreshed every time the
            // environments are reloaded.
            InitLicenseControls();
        }

        /// <summary>
        /// Returns the result of the write, and the caller closes the dialog only when it is true.
        /// </summary>
        private bool SaveEnvironmentSettings(List<EnvironmentDetails> lstEnvironmentDetails)
        {
            bool isEnvironmentSaved = false;
            isEnvironmentSaved = GlobalHelper.WriteEnvironmentSettings(lstEnvironmentDetails);
            return isEnvironmentSaved;
        }

        /// <summary>
        /// Builds a fresh list from the grid cells. On an exception it returns the rows gathered so
        /// far.
        /// </summary>
        private List<EnvironmentDetails> GetEnvironmentData()
        {
            // With no grid rows, this empty list is returned. ValidateEnvironmentSettings then
            // reports it as having no blank fields but no default.
            List<EnvironmentDetails> lstEnvironmentDetails = new List<EnvironmentDetails>();

            try
            {
                // The stored settings are read again only to carry IsDynamicNavigationSelection
                // over. Every other field comes from the grid.
                List<EnvironmentDetails> existingEnvironmentDetails = GlobalHelper.ReadEnvironmentSettings();
                EnvironmentDetails objExistingEnvDetails = null;

                if (existingEnvironmentDetails.Count > 0)
                {
                    objExistingEnvDetails = existingEnvironmentDetails[0];
                }

                // Each grid row yields one entry, in row order. btnDeleteEnvironment_Click relies
                // on this when it indexes the returned list by a grid row index.
                foreach (DataGridViewRow dRow in grdEnvironments.Rows)
                {
                    // These cell keys must match the column Name values set in
                    // InitializeComponent.
                    DataGridViewCheckBoxCell rbIsCurrent = (DataGridViewCheckBoxCell)grdEnvironments.Rows[dRow.Index].Cells["IsCurrentEnvironment"];
                    DataGridViewTextBoxCell cEnviromentName = (DataGridViewTextBoxCell)grdEnvironments.Rows[dRow.Index].Cells["EnvironmentName"];
                    DataGridViewTextBoxCell cBizTalkServer = (DataGridViewTextBoxCell)grdEnvironments.Rows[dRow.Index].Cells["BizTalkServer"];
                    DataGridViewTextBoxCell cConfigurationDatabase = (DataGridViewTextBoxCell)grdEnvironments.Rows[dRow.Index].Cells["ConfigurationDatabase"];
                    DataGridViewComboBoxCell cApplication = (DataGridViewComboBoxCell)grdEnvironments.Rows[dRow.Index].Cells["Application"];

                    // Built from the cell values instead of the row's DataBoundItem, so the
                    // Application cell, which has no DataPropertyName, is picked up like the other
                    // fields.
                    EnvironmentDetails objEnvDetails = new EnvironmentDetails();
                    objEnvDetails.EnvironmentName = cEnviromentName.Value != null ? cEnviromentName.Value.ToString() : string.Empty;
                    // Value must hold a bool or its text. A null Value throws here, and the outer
                    // catch then returns only the rows collected before this one.
                    objEnvDetails.IsCurrentEnvironment = bool.Parse(rbIsCurrent.Value.ToString());
                    objEnvDetails.BizTalkServer = cBizTalkServer.Value != null ? cBizTalkServer.Value.ToString() : string.Empty;
                    objEnvDetails.ConfigurationDatabase = cConfigurationDatabase.Value != null ? cConfigurationDatabase.Value.ToString() : string.Empty;
                    // The combo cell's Value holds the application name set in DataBindingComplete
                    // or CellLeave, or an empty string after a server or database change with no
                    // applications.
                    objEnvDetails.ApplicationName = cApplication.Value != null ? cApplication.Value.ToString() : string.Empty;
                    // Verbose and dynamic navigation are single check boxes for the whole form,
                    // yet they are copied onto every row. assignEnvironmentSettings reads them
                    // back from the first row only.
                    objEnvDetails.beVerbose = chbVerboseDevelopment.Checked;
                    objEnvDetails.IsDynamicNavigationFeature = chbDynamicNavigation.Checked;

                    // IsDynamicNavigationSelection is not edited in this dialog. It is carried
                    // over from the first stored environment. Only when nothing is stored yet is
                    // it seeded from the check box.
                    if (objExistingEnvDetails != null)
                    {
                        objEnvDetails.IsDynamicNavigationSelection = objExistingEnvDetails.IsDynamicNavigationSelection;
                    }
                    else
                    {
                        objEnvDetails.IsDynamicNavigationSelection = (chbDynamicNavigation.Checked);
                    }

                    lstEnvironmentDetails.Add(objEnvDetails);
                }

            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.GetEnvironmentData() : " + ex.Message);
            }
            return lstEnvironmentDetails;
        }

        /// <summary>
        /// Returns false when any row has a blank required field. isDefaultEnvironmentIsSet reports
        /// whether exactly one row is the default.
        /// </summary>
        private bool ValidateEnvironmentSettings(List<EnvironmentDetails> lstEnvironmentDetails, out bool isDefaultEnvironmentIsSet)
        {
            // Starts as true, so an empty list, or an exception thrown by the checks below, leaves
            // the data reported as valid.
            bool isValidEnviromentData = true;
            isDefaultEnvironmentIsSet = false;

            try
            {
                // The default flag is set only when exactly one row is marked current. Zero or
                // several rows leave it false.
                if (lstEnvironmentDetails.Where(objEnvironment => objEnvironment.IsCurrentEnvironment == true).Count() == 1)
                {
                    isDefaultEnvironmentIsSet = true;
                }

                // The row is invalid if any of the four fields is blank or only whitespace. The
                // fields are never null here because GetEnvironmentData replaces null cells with
                // string.Empty.
                EnvironmentDetails objEnvironmentDetails = lstEnvironmentDetails.FirstOrDefault(objEnvironment => (objEnvironment.EnvironmentName.Trim().Equals(string.Empty) || objEnvironment.BizTalkServer.Trim().Equals(string.Empty) || objEnvironment.ConfigurationDatabase.Trim().Equals(string.Empty) || objEnvironment.ApplicationName.Trim().Equals(string.Empty)));

                // FirstOrDefault returns null only when no row has a blank field. Only then does
                // the data stay valid.
                if (objEnvironmentDetails != null)
                {
                    isValidEnviromentData = false;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.ValidateEnvironmentSettings() : " + ex.Message);
            }
            return isValidEnviromentData;
        }

        /// <summary>
        /// Behaves the same as the Cancel button on the License tab. Both only call Close.
        /// </summary>
        private void btnCloseSettings_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Checks, in order: more than one default, blank fields, no default, duplicate names. The
        /// settings are saved only when all of these pass.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            bool isDefaultEnvironmentIsSet = false;

            List<EnvironmentDetails> lstEnvironmentDetails = new List<EnvironmentDetails>();
            // The list comes from the grid cells, so it holds the edits as shown in the grid, not
            // what is stored.
            lstEnvironmentDetails = GetEnvironmentData();

            List<string> dataCheck = new List<string>();

            // dataCheck holds one normalised name per environment, in the same order as the list.
            foreach (EnvironmentDetails envSettings in lstEnvironmentDetails)
            {
                // Names are compared lowercased, trimmed and with all spaces removed. For example,
                // "Dev Env" and " devenv" both become "devenv" and count as duplicates.
                dataCheck.Add(envSettings.EnvironmentName.ToLower().Trim().Replace(" ", ""));
            }

            // Checked before validation so that more than one default gets its own message. After
            // this point, a false isDefaultEnvironmentIsSet can only mean that no row is the
            // default.
            if (lstEnvironmentDetails.Where(objEnvironment => objEnvironment.IsCurrentEnvironment == true).Count() > 1)
            {
                // The warning is shown and nothing is saved. None of the later checks run.
                GlobalHelper.message("Only single environment has been set as default.", MessageBoxIcon.Warning);
                return;
            }

            bool isValidEnviromentData = ValidateEnvironmentSettings(lstEnvironmentDetails, out isDefaultEnvironmentIsSet);

            // When both checks fail, the blank-field message wins. For example, a row with an
            // empty server and no default anywhere shows the fill-in message, not the default one.
            if (isValidEnviromentData & isDefaultEnvironmentIsSet)
            {
                // A group with a second element means at least two rows share the same normalised
                // name.
                bool containsDuplicates = dataCheck.GroupBy(x => x)
                          .Any(x => x.Skip(1).Any());
                // Example: the names "Dev", "Test" and " dev" normalise to "dev", "test" and
                // "dev". The "dev" group has two members, so the save is refused.
                if (!containsDuplicates)
                {
                    // If the write fails, no message is shown and the dialog stays open with the
                    // edits intact.
                    if (SaveEnvironmentSettings(lstEnvironmentDetails))
                    {
                        // Close triggers FormClosing, which re-reads the file just written, so the
                        // grid ends up showing the saved state.
                        GlobalHelper.message("Environment Settings are saved successfully!", MessageBoxIcon.Information);
                        Close();
                    }
                }
                else
                {
                    GlobalHelper.message("Please enter the unique Environment Name.", MessageBoxIcon.Information);
                }
            }
            else if (!isValidEnviromentData)
            {
                GlobalHelper.message("Please enter Environment Name, SQL Server Instance, Management DB and Application for all environments and proceed to save.", MessageBoxIcon.Information);
            }
            else
            {
                GlobalHelper.message("Please set any one of environment to default.", MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Filling the Application list based on SQL Server Instance and Management DB
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdEnvironments_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Fires after each DataSource assignment in this form: on load and closing in
            // assignEnvironmentSettings, after Add and after Delete.
            try
            {
                foreach (DataGridViewRow dRow in grdEnvironments.Rows)
                {
                    // Each row is bound to one EnvironmentDetails from the list just assigned,
                    // which is why this cast holds.
                    EnvironmentDetails objEnvironment = (EnvironmentDetails)dRow.DataBoundItem;

                    List<string> dsApplications = new List<string>();
                    // Both fields are trimmed first, so whitespace-only values count as blank. No
                    // query is made, and the row gets an empty application list.
                    if (!string.IsNullOrEmpty(objEnvironment.BizTalkServer.Trim()) && !string.IsNullOrEmpty(objEnvironment.ConfigurationDatabase.Trim()))
                    {
                        // Each row can point to a different server and database, so every combo
                        // cell gets its own application list, queried once per row on each rebind.
                        dsApplications = GlobalHelper.GetApplicationListFromBTS(objEnvironment.BizTalkServer, objEnvironment.ConfigurationDatabase);
                    }

                    DataGridViewCheckBoxCell rbIsCurrent = (DataGridViewCheckBoxCell)grdEnvironments.Rows[dRow.Index].Cells["IsCurrentEnvironment"];
                    // The values are written back into the cells explicitly, so each column shows
                    // the stored values once this loop ends.
                    rbIsCurrent.Value = objEnvironment.IsCurrentEnvironment;

                    DataGridViewTextBoxCell cEnviromentName = (DataGridViewTextBoxCell)grdEnvironments.Rows[dRow.Index].Cells["EnvironmentName"];
                    cEnviromentName.Value = objEnvironment.EnvironmentName;

                    DataGridViewTextBoxCell cBizTalkServer = (DataGridViewTextBoxCell)grdEnvironments.Rows[dRow.Index].Cells["BizTalkServer"];
                    cBizTalkServer.Value = objEnvironment.BizTalkServer;

                    DataGridViewTextBoxCell cConfigurationDatabase = (DataGridViewTextBoxCell)grdEnvironments.Rows[dRow.Index].Cells["ConfigurationDatabase"];
                    cConfigurationDatabase.Value = objEnvironment.ConfigurationDatabase;

                    // The Application column has no DataPropertyName, so this assignment is the
                    // only way the stored ApplicationName reaches the grid.
                    DataGridViewComboBoxCell cApplication = (DataGridViewComboBoxCell)grdEnvironments.Rows[dRow.Index].Cells["Application"];
                    // The DataSource is set before Value so that the stored application name can
                    // match an item in the new list.
                    cApplication.DataSource = dsApplications;
                    cApplication.Value = objEnvironment.ApplicationName;
                }

            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.grdEnvironments_DataBindingComplete : " + ex.Message);
            }
        }

        /// <summary>
        /// Leaving the SQL Server Instance and Management DB will fill the corresponding Application List values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdEnvironments_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Null cell values become empty strings below, so a never-filled cell and a
                // cleared cell compare as equal.
                string newBizTalkServer = string.Empty;
                string newManagementDatabaseName = string.Empty;

                string currentBizTalkServer = string.Empty;
                string currentManagementDatabaseName = string.Empty;

                // Indexes 2 and 3 are the SQL Server Instance and Management DB columns, given the
                // column order set in InitializeComponent (IsCurrentEnvironment, EnvironmentName,
                // BizTalkServer, ConfigurationDatabase, Application). Reordering or inserting
                // columns shifts these indexes and this refresh stops firing for the right cells.
                if (e.ColumnIndex == 2 || e.ColumnIndex == 3)
                {
                    // Read the committed values before CommitEdit. While the cell is still in edit
                    // mode, typed text is not yet in Value, so this pair holds what the row had
                    // before the edit.
                    currentBizTalkServer = grdEnvironments.Rows[e.RowIndex].Cells["BizTalkServer"].Value != null ? grdEnvironments.Rows[e.RowIndex].Cells["BizTalkServer"].Value.ToString() : string.Empty;
                    currentManagementDatabaseName = grdEnvironments.Rows[e.RowIndex].Cells["ConfigurationDatabase"].Value != null ? grdEnvironments.Rows[e.RowIndex].Cells["ConfigurationDatabase"].Value.ToString() : string.Empty;

                    // Pushes the pending edit into the cell so the next two reads see the text
                    // just typed.
                    grdEnvironments.CommitEdit(DataGridViewDataErrorContexts.Commit);

                    newBizTalkServer = grdEnvironments.Rows[e.RowIndex].Cells["BizTalkServer"].Value != null ? grdEnvironments.Rows[e.RowIndex].Cells["BizTalkServer"].Value.ToString() : string.Empty;
                    newManagementDatabaseName = grdEnvironments.Rows[e.RowIndex].Cells["ConfigurationDatabase"].Value != null ? grdEnvironments.Rows[e.RowIndex].Cells["ConfigurationDatabase"].Value.ToString() : string.Empty;

                    // The comparison is trimmed and case-insensitive, so changing only case or
                    // padding keeps the chosen application and avoids another query to the server.
                    if (currentBizTalkServer.Trim().ToLower().Equals(newBizTalkServer.Trim().ToLower()) && currentManagementDatabaseName.Trim().ToLower().Equals(newManagementDatabaseName.Trim().ToLower()))
                    {
                        return;
                    }

                    // Reached only when the server or database really changed. For example,
                    // SQL1/MgmtDb edited to SQL2/MgmtDb clears the application and queries SQL2.
                    DataGridViewComboBoxCell cApplication = (DataGridViewComboBoxCell)grdEnvironments.Rows[e.RowIndex].Cells["Application"];
                    // The old application belongs to the previous server and database. It is
                    // cleared before the list is replaced, and the first application of the new
                    // list is picked when there is one.
                    cApplication.Value = string.Empty;
                    List<string> dsApplications = new List<string>();

                    // If either value is blank, no query runs and the combo gets an empty list,
                    // leaving Value as the empty string set above.
                    if (!string.IsNullOrEmpty(newBizTalkServer) && !string.IsNullOrEmpty(newManagementDatabaseName))
                    {
                        dsApplications = GlobalHelper.GetApplicationListFromBTS(newBizTalkServer, newManagementDatabaseName);
                    }

                    cApplication.DataSource = dsApplications;

                    if (dsApplications.Count > 0)
                    {
                        // Picks the first application. With an empty list, Value stays empty, and
                        // a later Save is refused because of the blank application.
                        cApplication.Value = dsApplications[0];
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.grdEnvironments_CellLeave : " + ex.Message);
            }
        }

        /// <summary>
        /// Selection of default environment selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grdEnvironments_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Column 0 is the Is Default check box. Checking one row does not uncheck the
                // others, so several defaults can exist in the grid until btnSave_Click refuses
                // them.
                if (e.ColumnIndex == 0)
                {
                    // A check box in EditOnEnter mode keeps its new state as a pending edit until
                    // the cell is left. Committing on click puts the state into Value now, which
                    // is what GetEnvironmentData reads.
                    grdEnvironments.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.grdEnvironments_CellContentClick : " + ex.Message);
            }
        }

        private void btnAddEnvironment_Click(object sender, EventArgs e)
        {
            try
            {
                List<EnvironmentDetails> lstEnvironmentDetails = new List<EnvironmentDetails>();
                // Reading the grid first keeps the edits already typed in the other rows when the
                // list is rebound below.
                lstEnvironmentDetails = GetEnvironmentData();

                // A new blank row is appended only when no fully blank row exists yet. Repeated
                // clicks therefore never stack several empty rows.
                EnvironmentDetails objDefaultEnvironmentDetail = lstEnvironmentDetails.FirstOrDefault(objEnvironment => (objEnvironment.EnvironmentName.Trim().Equals(string.Empty) && objEnvironment.BizTalkServer.Trim().Equals(string.Empty) && objEnvironment.ConfigurationDatabase.Trim().Equals(string.Empty) && objEnvironment.ApplicationName.Trim().Equals(string.Empty)));

                // Example: three filled rows give no blank match, so a fourth, empty row is added.
                // Clicking Add again finds that blank row and adds nothing.
                if (objDefaultEnvironmentDetail == null)
                    lstEnvironmentDetails.Add(new EnvironmentDetails());

                // Rebinding raises DataBindingComplete, which rebuilds every row's application
                // list.
                grdEnvironments.DataSource = lstEnvironmentDetails;
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.btnAddEnvironment_Click : " + ex.Message);
            }
        }

        private void btnDeleteEnvironment_Click(object sender, EventArgs e)
        {
            try
            {
                List<EnvironmentDetails> lstEnvironmentDetails = new List<EnvironmentDetails>();
                // Rebuilt from the grid so that its indexes line up with the grid rows used in the
                // selection loop below.
                lstEnvironmentDetails = GetEnvironmentData();

                EnvironmentDetails objEnviromentDetail = null;

                // At least two environments must exist, so a delete always leaves one or more.
                if (lstEnvironmentDetails.Count > 1)
                {
                    // MultiSelect is off, so at most one row is selected and this loop picks that
                    // row's entry by its index.
                    foreach (DataGridViewRow dRow in grdEnvironments.SelectedRows)
                    {
                        objEnviromentDetail = lstEnvironmentDetails[dRow.Index];
                    }

                    // A row that is checked as default in the grid cannot be deleted. Another row
                    // must be checked first.
                    if (!objEnviromentDetail.IsCurrentEnvironment)
                    {
                        // This compares against the saved current environment, not the grid. The
                        // row being deleted may have been unchecked in the grid without saving,
                        // yet still be the stored default.
                        EnvironmentDetails objCurrentEnvDetails = GlobalHelper.GetCurrentEnvironmentDetails();
                        // The stored name and the grid name are compared trimmed and
                        // case-insensitively, so "Dev " and "dev" count as the same environment.
                        if (objCurrentEnvDetails.EnvironmentName.Trim().ToLower().Equals(objEnviromentDetail.EnvironmentName.Trim().ToLower()))
                        {
                            // In that case the row now checked in the grid becomes the default and
                            // must be filled in before the stored default can be removed.
                            EnvironmentDetails objNewDefaultEnvirnment = lstEnvironmentDetails.FirstOrDefault(objEnvironment => (objEnvironment.IsCurrentEnvironment == true));

                            if (objNewDefaultEnvirnment != null)
                            {
                                // The delete is refused when the name or server is blank, or when
                                // both the database and the application are blank.
                                if (objNewDefaultEnvirnment.EnvironmentName.Trim().Equals(string.Empty) || objNewDefaultEnvirnment.BizTalkServer.Trim().Equals(string.Empty) || (objNewDefaultEnvirnment.ConfigurationDatabase.Trim().Equals(string.Empty) && objNewDefaultEnvirnment.ApplicationName.Trim().Equals(string.Empty)))
                                {
                                    GlobalHelper.messageDialog("Please enter all the values for new default environment and proceed delete the operation.", MessageBoxIcon.Exclamation);
                                    return;
                                }
                            }
                            else
                            {
                                // No row is checked in the grid, so removing the stored default
                                // would leave no default at all.
                                GlobalHelper.messageDialog("Cannot delete the default environment , Please set an another environment as default and proceed the delete operation.",
                                                     MessageBoxIcon.Exclamation);
                                return;
                            }
                        }


                        // The confirmation is asked only after all the default checks above have
                        // passed.
                        DialogResult dialogResult = GlobalHelper.messageDialogYN("Are you sure to delete the selected environment", MessageBoxIcon.Question);

                        if (dialogResult == DialogResult.Yes)
                        {
                            if (objEnviromentDetail != null)
                            {
                                lstEnvironmentDetails.Remove(objEnviromentDetail);
                            }

                            // Rebinding raises DataBindingComplete, which refills each remaining
                            // row and queries its applications again.
                            grdEnvironments.DataSource = lstEnvironmentDetails;
                            // The delete is written to the settings at once. It does not wait for
                            // Save and does not go through ValidateEnvironmentSettings.
                            GlobalHelper.WriteEnvironmentSettings(lstEnvironmentDetails);
                        }
                    }
                    else
                    {
                        // The selected row is checked as default in the grid, whatever is stored.
                        GlobalHelper.messageDialog("Default environment is cannot be deleted, Please set an another environment as default and proceed the delete operation.", MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    // With one row or none, nothing is deleted.
                    GlobalHelper.messageDialog("Atleast one environment is required, you cannot delete all the environments.", MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.btnDeleteEnvironment_Click : " + ex.Message);
            }
        }

        private void lbProxySettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opened modeless with Show, so this dialog stays usable. The gateway calls below read
            // GlobalHelper.gatewayProxy each time they build their settings.
            ProxySettings objProxySettings = new ProxySettings();
            objProxySettings.StartPosition = FormStartPosition.CenterScreen;
            objProxySettings.Show();
        }

        private void lbOfflineActivation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OfflineActivation objOfflineActivation = new OfflineActivation();
            objOfflineActivation.StartPosition = FormStartPosition.CenterScreen;
            objOfflineActivation.Show();
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            try
            {
                // Connectivity is checked before any field, so an offline machine gets only the
                // connectivity message.
                if (GlobalHelper.CheckForInternetConnection())
                {
                    string activationKey = string.Empty;

                    // All four fields are required. In trial mode the user name and email are
                    // hidden but hold placeholder text, set in rbTrial_CheckedChanged, so this
                    // check still passes.
                    if (!txtOrderNo.Text.Trim().Equals("") && !txtLicenseKey.Text.Trim().Equals("") && !txtUserName.Text.Trim().Equals("") && !txtEmail.Text.Trim().Equals(""))
                    {
                        // The email is checked before the licence code, so a bad email is reported
                        // first even when the code is also malformed.
                        if (GlobalHelper.IsValidEmail(txtEmail.Text.Trim()))
                        {
                            if (ValidateLicenseCode(txtLicenseKey.Text.Trim()))
                            {
                                // The wait cursor is reset after the gateway call on both
                                // outcomes. On success, the dialog is closed before the reset
                                // runs.
                                Cursor.Current = Cursors.WaitCursor;

                                string errorDescription = string.Empty;

                                // The raw text is sent, while the code check above used the
                                // trimmed text.
                                if (ActivateLicense(txtOrderNo.Text, txtLicenseKey.Text, txtUserName.Text, txtEmail.Text, out errorDescription))
                                {
                                    if (MessageBox.Show("License is activated successfully !", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                                    {
                                        try
                                        {
                                            // Validate runs the package's licence provider against
                                            // the file just stored. If it throws, the error is
                                            // logged as fatal and the dialog still closes.
                                            BizTalkNoSLicense objBiz360License = (BizTalkNoSLicense)System.ComponentModel.LicenseManager.Validate(typeof(BizTalkNoSPackage), null);

                                            // Set only after Validate returns. If Validate throws,
                                            // neither flag nor the menu security changes, and the
                                            // catch leads straight on to Close.
                                            GlobalHelper.hasValidLicense = true;

                                            // Only a commercial activation clears the trial flag.
                                            // A trial activation leaves it as it was.
                                            if (rbCommerical.Checked)
                                            {
                                                GlobalHelper.isTrialLicense = false;
                                            }

                                            // Runs after both flags are updated.
                                            // InitLicenseControls then moves the tab into its
                                            // read-only licence state just before the form closes.
                                            BizTalkNoSPackage.ApplyMenuSecurity();
                                            InitLicenseControls();
                                        }
                                        catch (Exception ex)
                                        {
                                            LoggerHelper.Fatal(LoggingArea.General, ex.Message);
                                        }

                                        Close();
                                    }
                                }
                                else
                                {
                                    // An empty description, as after an exception inside
                                    // ActivateLicense, which has already shown the stack trace,
                                    // adds no further message.
                                    if (errorDescription != string.Empty)
                                        MessageBox.Show(errorDescription, GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                Cursor.Current = Cursors.Default;
                            }
                            else
                            {
                                MessageBox.Show("Please enter the valid License Code", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Please enter the valid email", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please enter Order Number, License Code, User Name and email", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    MessageBox.Show("Please make sure the internet connectivity is available to proceed the license activation!", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.btnActivate_Click : " + ex.Message);
            }
        }

        private void lnkTrial_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Process.Start with this ProcessStartInfo hands the address to the shell's
                // default handler. Any failure is only logged.
                ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("http://www.trialportal.example/nos");
                System.Diagnostics.Process.Start(sInfo);
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.lnkTrial_LinkClicked : " + ex.Message);
            }
        }

        private void rbTrial_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The handler is attached only to rbTrial. Both radio buttons sit in
                // grpActivation, so choosing Commercial unchecks rbTrial and raises this handler
                // too, which then takes the else branch.
                RadioButton objSmoothRadioButton = (RadioButton)sender;

                if (objSmoothRadioButton.Checked)
                {
                    lblEmail.Visible = false;
                    lblUserName.Visible = false;
                    txtUserName.Visible = false;
                    txtEmail.Visible = false;

                    // Placeholder values for the hidden fields, so the activation checks and the
                    // gateway request always get a user name and an email.
                    txtUserName.Text = "userName";
                    txtEmail.Text = "someone@example.com";

                    // While a trial is active, choosing Trial shows the stored licence details
                    // read-only.
                    if (GlobalHelper.isTrialLicense)
                    {
                        // AssignLicenseInfo then overwrites the preset user name and email with
                        // the stored ones and locks the inputs.
                        AssignLicenseInfo();
                    }
                }
                else
                {
                    // Clearing these means that switching back to Commercial requires the name and
                    // email to be typed again.
                    txtUserName.Text = string.Empty;
                    txtEmail.Text = string.Empty;

                    lblEmail.Visible = true;
                    lblUserName.Visible = true;
                    txtUserName.Visible = true;
                    txtEmail.Visible = true;

                    // An active trial can be upgraded. Leaving Trial clears the order number and
                    // code, unlocks the inputs and shows Activate again.
                    if (GlobalHelper.isTrialLicense)
                    {
                        // Activate reappears here, after AssignLicenseInfo had hidden it.
                        btnActivate.Visible = true;
                        txtOrderNo.Text = string.Empty;
                        txtLicenseKey.Text = string.Empty;
                        txtOrderNo.Enabled = true;
                        txtLicenseKey.Enabled = true;
                        txtEmail.Enabled = true;
                        txtUserName.Enabled = true;
                        lblExpiryDate.Visible = false;
                        txtExpiryDate.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.ActivateLicense : " + ex.Message);
                // The stack trace is shown as well as logged, as in ActivateLicense and
                // DeActivateLicense.
                MessageBox.Show(ex.StackTrace);
            }
        }

        private void btnDeActivate_Click(object sender, EventArgs e)
        {
            try
            {
                string errorDescription = string.Empty;

                // Checks run in this order: connectivity, confirmation, required fields, then code
                // format. Unlike activation, the email format is not checked here.
                if (GlobalHelper.CheckForInternetConnection())
                {
                    // The user is asked to confirm before any field is checked or the gateway is
                    // called.
                    if (GlobalHelper.messageDialogYN("Do you want to deactivate the license?\r\n", MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Deactivate is shown only in the commercial-licence state, where
                        // AssignLicenseInfo has filled these fields from the stored licence, so
                        // the checks act on those stored values.
                        if (!txtOrderNo.Text.Trim().Equals("") && !txtLicenseKey.Text.Trim().Equals("") && !txtUserName.Text.Trim().Equals("") && !txtEmail.Text.Trim().Equals(""))
                        {
                            if (ValidateLicenseCode(txtLicenseKey.Text.Trim()))
                            {
                                Cursor.Current = Cursors.WaitCursor;

                                // The raw, untrimmed text is sent, as in activation.
                                if (DeActivateLicense(txtOrderNo.Text, txtLicenseKey.Text, txtUserName.Text, txtEmail.Text, out errorDescription))
                                {
                                    // Only hasValidLicense is reset here. isTrialLicense keeps its
                                    // value.
                                    GlobalHelper.hasValidLicense = false;
                                    // The menu security is reapplied only after the flag is
                                    // cleared.
                                    BizTalkNoSPackage.ApplyMenuSecurity();
                                    MessageBox.Show("License is deactivated successfully.", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    Close();
                                }
                                else
                                {
                                    if (errorDescription != string.Empty)
                                        MessageBox.Show(errorDescription, GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }

                                Cursor.Current = Cursors.Default;
                            }
                            else
                            {
                                MessageBox.Show("Please enter the valid License Code", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Please enter Order Number,License Code,User Name and email", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Please make sure the internet connectivity is available to proceed the license deactivation!", GlobalHelper.AddinName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.btnDeActivate_Click : " + ex.Message);
            }
        }

        private void InitLicenseControls()
        {
            // There are three states. An active commercial licence is shown read-only with
            // Deactivate and no type switch. A trial can switch type. Without a licence, the
            // expiry fields are hidden.
            if (GlobalHelper.hasValidLicense && !GlobalHelper.isTrialLicense)
            {
                AssignLicenseInfo();
                rbCommerical.Enabled = false;
                rbTrial.Enabled = false;
                // btnDeactive starts hidden in InitializeComponent, and this is the only place it
                // is shown, so a trial licence never offers Deactivate.
                btnDeactive.Visible = true;
            }
            else if (GlobalHelper.isTrialLicense)
            {
                // Setting Checked raises rbTrial_CheckedChanged, which hides the user name and
                // email.
                rbTrial.Checked = true;
                // If rbTrial is already checked, setting Checked raises no event. This call makes
                // sure the stored details are shown in either case.
                AssignLicenseInfo();
                // Both radio buttons stay enabled, so a trial user can switch to Commercial and
                // activate a paid licence.
                rbCommerical.Enabled = true;
                rbTrial.Enabled = true;
            }
            else
            {
                // Without a licence, the designer defaults are left as they are, such as
                // Commercial being checked.
                lblExpiryDate.Visible = false;
                txtExpiryDate.Visible = false;
            }
        }

        /// <summary>
        /// Fills the inputs from GlobalHelper.LicenseInfo, makes them read-only and hides Activate.
        /// btnDeactive is placed at nearly the same position as Activate.
        /// </summary>
        private void AssignLicenseInfo()
        {
            txtEmail.Text = GlobalHelper.LicenseInfo.Email;
            txtUserName.Text = GlobalHelper.LicenseInfo.UserName;
            txtOrderNo.Text = GlobalHelper.LicenseInfo.OrderNumber;
            txtLicenseKey.Text = GlobalHelper.LicenseInfo.LicenseCode;
            txtExpiryDate.Text = GlobalHelper.LicenseInfo.ExpiryDateTime;

            lblExpiryDate.Visible = true;
            txtExpiryDate.Visible = true;

            txtExpiryDate.Enabled = false;
            txtEmail.Enabled = false;
            txtUserName.Enabled = false;
            txtOrderNo.Enabled = false;
            txtLicenseKey.Enabled = false;

            btnActivate.Visible = false;
        }

        /// <summary>
        /// This will validate the license code for valid license format
        /// </summary>
        /// <param name="licenseCode"></param>
        /// <returns></returns>
        private bool ValidateLicenseCode(string licenseCode)
        {
            bool isValidLicenseCode = false;

            // The match is not anchored, so the 8-4-4-4-12 alphanumeric pattern may appear
            // anywhere in the text. For example, "abcd1234-ab12-cd34-ef56-0123456789ab" passes,
            // and so does the same text with extra characters before or after it.
            Regex regexPwd = new Regex("[0-9a-zA-Z]{8}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{12}");
            Match m = regexPwd.Match(licenseCode);

            if (m.Success)
            {
                isValidLicenseCode = true;
            }
            return isValidLicenseCode;
        }

        /// <summary>
        /// This will deactivate the license.
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="licenseCode"></param>
        /// <param name="userName"></param>
        /// <param name="userEmail"></param>
        /// <returns></returns>
        private bool DeActivateLicense(string orderNumber, string licenseCode, string userName, string userEmail, out string errorDescription)
        {
            bool isLicenseDeActivated = false;
            string activationKey = string.Empty;

            // Starts empty, and callers show a message only when it is not empty.
            errorDescription = string.Empty;
            try
            {
                // useProxy is true only when gatewayProxy.server is neither null nor empty.
                GatewaySetting objGatewaySetting = new GatewaySetting()
                {
                    userKey = "<gateway-user-key>",
                    secretKey = "<gateway-secret-key>",
                    url = "https://gateway.licensing.example",
                    proxy = (GlobalHelper.gatewayProxy.server == string.Empty) ? null : GlobalHelper.gatewayProxy,
                    useProxy = (GlobalHelper.gatewayProxy.server == null || GlobalHelper.gatewayProxy.server == string.Empty) ? false : true,
                };

                // The request identifies this machine, the installed server version and this
                // add-in's assembly version.
                NoSLicenseRequest objActivateLicenseRequest = new NoSLicenseRequest()
                {
                    OrderNumber = orderNumber,
                    LicenseCode = licenseCode,
                    MachineName = Environment.MachineName,
                    BizTalkServerVersion = GlobalHelper.GetBizTalkServerVersion(),
                    NoSVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    UserEmail = userEmail,
                    UserName = userName,
                    ProductLicenseType = ProductLicenseType.NoS
                };

                // On success the local licence file is deleted, so a later licence check finds no
                // licence.
                DeactivateNoSLicenseResponse objActivateLicenseResponse = GatewayApiHelper.DeactivateNoSLicense(objGatewaySetting, objActivateLicenseRequest);

                // success alone decides the result. The warnings and errors are read only when it
                // is false.
                if (objActivateLicenseResponse.success)
                {
                    isLicenseDeActivated = true;
                    BizTalkNoSLicenseProvider objBizTalkNoSLicenseProvider = new BizTalkNoSLicenseProvider();
                    objBizTalkNoSLicenseProvider.DeleteLicenseFile();
                }
                else
                {
                    // Only the first entry is shown. Errors are read after warnings, so an error
                    // description replaces a warning one.
                    if (objActivateLicenseResponse.warnings != null)
                    {
                        if (objActivateLicenseResponse.warnings.Count > 0)
                        {
                            errorDescription = objActivateLicenseResponse.warnings[0].description;
                        }
                    }

                    if (objActivateLicenseResponse.errors != null)
                    {
                        if (objActivateLicenseResponse.errors.Count > 0)
                        {
                            errorDescription = objActivateLicenseResponse.errors[0].description;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.DeActivateLicense : " + ex.Message);
                // After an exception, the method returns false with an empty description once the
                // stack trace is shown, so the caller shows no further message.
                MessageBox.Show(ex.StackTrace);
            }

            return isLicenseDeActivated;
        }

        private bool ActivateLicense(string orderNumber, string licenseCode, string userName, string userEmail, out string errorDescription)
        {
            bool isLicenseActivated = false;
            string activationKey = string.Empty;
            errorDescription = string.Empty;
            try
            {
                // Built anew for each call, so the current GlobalHelper.gatewayProxy is read every
                // time an activation is attempted.
                GatewaySetting objGatewaySetting = new GatewaySetting()
                {
                    userKey = "<gateway-user-key>",
                    secretKey = "<gateway-secret-key>",
                    url = "https://gateway.licensing.example",
                    proxy = (GlobalHelper.gatewayProxy.server == null || GlobalHelper.gatewayProxy.server == string.Empty) ? null : GlobalHelper.gatewayProxy,
                    useProxy = (GlobalHelper.gatewayProxy.server == null || GlobalHelper.gatewayProxy.server == string.Empty) ? false : true,
                };

                // The licence type follows the radio button: Commercial requests
                // ProductLicenseType.NoS and Trial requests TrialNoS.
                NoSLicenseRequest objActivateLicenseRequest = new NoSLicenseRequest()
                {
                    OrderNumber = orderNumber,
                    LicenseCode = licenseCode,
                    MachineName = Environment.MachineName,
                    BizTalkServerVersion = GlobalHelper.GetBizTalkServerVersion(),
                    NoSVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    UserEmail = userEmail,
                    UserName = userName,
                    ProductLicenseType = (rbCommerical.Checked) ? ProductLicenseType.NoS : ProductLicenseType.TrialNoS
                };

                ActivateNoSLicenseResponse objActivateLicenseResponse = GatewayApiHelper.ActivateNoSLicense(objGatewaySetting, objActivateLicenseRequest);

                if (objActivateLicenseResponse.success)
                {
                    isLicenseActivated = true;
                    // The key returned by the gateway is stored with the order number and code,
                    // and the licence check reads it from there.
                    activationKey = objActivateLicenseResponse.licenseResponse.LicenseKey;
                    BizTalkNoSLicenseProvider objBizTalkNoSLicenseProvider = new BizTalkNoSLicenseProvider();
                    objBizTalkNoSLicenseProvider.StoreLicenseFile(activationKey, orderNumber, licenseCode);
                }
                else
                {
                    // As in DeActivateLicense, the first error description takes precedence over
                    // the first warning.
                    if (objActivateLicenseResponse.warnings != null)
                    {
                        if (objActivateLicenseResponse.warnings.Count > 0)
                        {
                            errorDescription = objActivateLicenseResponse.warnings[0].description;
                        }
                    }

                    if (objActivateLicenseResponse.errors != null)
                    {
                        if (objActivateLicenseResponse.errors.Count > 0)
                        {
                            errorDescription = objActivateLicenseResponse.errors[0].description;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "addinsettings.ActivateLicense : " + ex.Message);
                // As in DeActivateLicense, an exception shows the stack trace and returns false
                // with an empty description.
                MessageBox.Show(ex.StackTrace);
            }


            return isLicenseActivated;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned by InitializeComponent, so it stays null and only
            // base.Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private TabControl tabSettings;
        private TabPage tpSettings;
        private System.Windows.Forms.Button btnCloseSettings;
        private System.Windows.Forms.Button btnSave;

        private Grouper grouper1;
        private TabPage tpLicense;
        private Grouper grpActivation;
        private TextBox txtUserName;
        private TextBox txtOrderNo;
        private TextBox txtEmail;
        private TextBox txtLicenseKey;
        private Label lblEmail;
        private Label label8;
        private Label label9;
        private Button btnActivate;
        private Label lblUserName;
        /// <summary>
        /// rbTrial and rbCommerical share grpActivation, so checking one unchecks the other.
        /// </summary>
        private RadioButton rbTrial;
        private RadioButton rbCommerical;
        private PictureBox logoImage;
        /// <summary>
        /// Shown only by AssignLicenseInfo. It is hidden when there is no licence and again when a
        /// trial user leaves Trial.
        /// </summary>
        private TextBox txtExpiryDate;
        private Label lblExpiryDate;
        private LinkLabel lbActivateProxySettings;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnDeactive;
        private LinkLabel lnkTrial;
        private Label lblRequestTrial;
        /// <summary>
        /// EditOnEnter mode with single full-row selection. It is bound to a List of
        /// EnvironmentDetails each time environments are loaded, added or deleted.
        /// </summary>
        private DataGridView grdEnvironments;
        private Button btnDeleteEnvironment;
        private Button btnAddEnvironment;
        private System.ComponentModel.IContainer components = null;
        private CheckBox chbDynamicNavigation;
        private CheckBox chbVerboseDevelopment;
        /// <summary>
        /// Each column field has the same text as its Name, which is the key used for cell lookups.
        /// The first four columns also bind through DataPropertyName.
        /// </summary>
        private DataGridViewCheckBoxColumn IsCurrentEnvironment;
        private DataGridViewTextBoxColumn EnvironmentName;
        private DataGridViewTextBoxColumn BizTalkServer;
        private DataGridViewTextBoxColumn ConfigurationDatabase;
        private DataGridViewComboBoxColumn Application;
        private Label lblLicenseType;


        #region Windows Form Designer generated code

        /// <summary>
        /// The Columns.AddRange order below fixes the column indexes that grdEnvironments_CellLeave
        /// tests, and the column Names are the keys used by every Cells lookup in this file.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabSettings = new System.Windows.Forms.TabControl();
            this.tpSettings = new System.Windows.Forms.TabPage();
            this.grouper1 = new Zalvofen.BizTalkNoS.Addin.Grouper();
            this.chbDynamicNavigation = new System.Windows.Forms.CheckBox();
            this.chbVerboseDevelopment = new System.Windows.Forms.CheckBox();
            this.btnDeleteEnvironment = new System.Windows.Forms.Button();
            this.btnAddEnvironment = new System.Windows.Forms.Button();
            this.grdEnvironments = new System.Windows.Forms.DataGridView();
            this.IsCurrentEnvironment = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.EnvironmentName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BizTalkServer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ConfigurationDatabase = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Application = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnCloseSettings = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.tpLicense = new System.Windows.Forms.TabPage();
            this.grpActivation = new Zalvofen.BizTalkNoS.Addin.Grouper();
            this.lnkTrial = new System.Windows.Forms.LinkLabel();
            this.lblRequestTrial = new System.Windows.Forms.Label();
            this.btnDeactive = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lbActivateProxySettings = new System.Windows.Forms.LinkLabel();
            this.txtExpiryDate = new System.Windows.Forms.TextBox();
            this.lblExpiryDate = new System.Windows.Forms.Label();
            this.rbTrial = new System.Windows.Forms.RadioButton();
            this.rbCommerical = new System.Windows.Forms.RadioButton();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtOrderNo = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnActivate = new System.Windows.Forms.Button();
            this.logoImage = new System.Windows.Forms.PictureBox();
            this.lblLicenseType = new System.Windows.Forms.Label();
            this.tabSettings.SuspendLayout();
            this.tpSettings.SuspendLayout();
            this.grouper1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdEnvironments)).BeginInit();
            this.tpLicense.SuspendLayout();
            this.grpActivation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoImage)).BeginInit();
            this.SuspendLayout();
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.tpSettings);
            this.tabSettings.Controls.Add(this.tpLicense);
            this.tabSettings.Location = new System.Drawing.Point(1, 84);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.SelectedIndex = 0;
            this.tabSettings.Size = new System.Drawing.Size(831, 269);
            this.tabSettings.TabIndex = 0;
            // 
            // tpSettings
            // 
            this.tpSettings.BackColor = System.Drawing.SystemColors.Control;
            this.tpSettings.Controls.Add(this.grouper1);
            this.tpSettings.Location = new System.Drawing.Point(4, 22);
            this.tpSettings.Name = "tpSettings";
            this.tpSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tpSettings.Size = new System.Drawing.Size(823, 243);
            this.tpSettings.TabIndex = 0;
            this.tpSettings.Text = "Settings";
            // 
            // grouper1
            // 
            this.grouper1.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grouper1.BackgroundGradientColor = System.Drawing.Color.White;
            this.grouper1.BackgroundGradientMode = Zalvofen.BizTalkNoS.Addin.Grouper.GroupBoxGradientMode.None;
            this.grouper1.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.grouper1.BorderThickness = 1F;
            this.grouper1.Controls.Add(this.chbDynamicNavigation);
            this.grouper1.Controls.Add(this.chbVerboseDevelopment);
            this.grouper1.Controls.Add(this.btnDeleteEnvironment);
            this.grouper1.Controls.Add(this.btnAddEnvironment);
            this.grouper1.Controls.Add(this.grdEnvironments);
            this.grouper1.Controls.Add(this.btnCloseSettings);
            this.grouper1.Controls.Add(this.btnSave);
            this.grouper1.CustomGroupBoxColor = System.Drawing.SystemColors.ControlDark;
            this.grouper1.GroupImage = null;
            this.grouper1.GroupTitle = "Environment";
            this.grouper1.Location = new System.Drawing.Point(6, 5);
            this.grouper1.Name = "grouper1";
            this.grouper1.Padding = new System.Windows.Forms.Padding(20);
            this.grouper1.PaintGroupBox = true;
            this.grouper1.RoundCorners = 10;
            this.grouper1.ShadowColor = System.Drawing.Color.DarkGray;
            this.grouper1.ShadowControl = false;
            this.grouper1.ShadowThickness = 3;
            this.grouper1.Size = new System.Drawing.Size(814, 237);
            this.grouper1.TabIndex = 19;
            // 
            // chbDynamicNavigation
            // 
            this.chbDynamicNavigation.AutoSize = true;
            this.chbDynamicNavigation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbDynamicNavigation.Location = new System.Drawing.Point(161, 209);
            this.chbDynamicNavigation.Name = "chbDynamicNavigation";
            this.chbDynamicNavigation.Size = new System.Drawing.Size(139, 17);
            this.chbDynamicNavigation.TabIndex = 8;
            this.chbDynamicNavigation.Text = "Dynamic Navigation";
            this.chbDynamicNavigation.UseVisualStyleBackColor = true;
            // 
            // chbVerboseDevelopment
            // 
            this.chbVerboseDevelopment.AutoSize = true;
            this.chbVerboseDevelopment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbVerboseDevelopment.Location = new System.Drawing.Point(5, 209);
            this.chbVerboseDevelopment.Name = "chbVerboseDevelopment";
            this.chbVerboseDevelopment.Size = new System.Drawing.Size(150, 17);
            this.chbVerboseDevelopment.TabIndex = 7;
            this.chbVerboseDevelopment.Text = "Verbose Development";
            this.chbVerboseDevelopment.UseVisualStyleBackColor = true;
            // 
            // btnDeleteEnvironment
            // 
            this.btnDeleteEnvironment.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnDeleteEnvironment.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnDeleteEnvironment.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnDeleteEnvironment.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnDeleteEnvironment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteEnvironment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeleteEnvironment.Location = new System.Drawing.Point(612, 209);
            this.btnDeleteEnvironment.Name = "btnDeleteEnvironment";
            this.btnDeleteEnvironment.Size = new System.Drawing.Size(60, 23);
            this.btnDeleteEnvironment.TabIndex = 3;
            this.btnDeleteEnvironment.Text = "&Delete";
            this.btnDeleteEnvironment.UseVisualStyleBackColor = true;
            this.btnDeleteEnvironment.Click += new System.EventHandler(this.btnDeleteEnvironment_Click);
            // 
            // btnAddEnvironment
            // 
            this.btnAddEnvironment.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnAddEnvironment.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnAddEnvironment.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnAddEnvironment.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnAddEnvironment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddEnvironment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddEnvironment.Location = new System.Drawing.Point(544, 209);
            this.btnAddEnvironment.Name = "btnAddEnvironment";
            this.btnAddEnvironment.Size = new System.Drawing.Size(60, 23);
            this.btnAddEnvironment.TabIndex = 2;
            this.btnAddEnvironment.Text = "&Add";
            this.btnAddEnvironment.UseVisualStyleBackColor = true;
            this.btnAddEnvironment.Click += new System.EventHandler(this.btnAddEnvironment_Click);
            // 
            // grdEnvironments
            // 
            this.grdEnvironments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdEnvironments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IsCurrentEnvironment,
            this.EnvironmentName,
            this.BizTalkServer,
            this.ConfigurationDatabase,
            this.Application});
            this.grdEnvironments.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.grdEnvironments.Location = new System.Drawing.Point(5, 32);
            this.grdEnvironments.MultiSelect = false;
            this.grdEnvironments.Name = "grdEnvironments";
            this.grdEnvironments.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdEnvironments.Size = new System.Drawing.Size(803, 171);
            this.grdEnvironments.TabIndex = 1;
            this.grdEnvironments.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdEnvironments_CellContentClick);
            this.grdEnvironments.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdEnvironments_CellLeave);
            this.grdEnvironments.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.grdEnvironments_DataBindingComplete);
            // 
            // IsCurrentEnvironment
            // 
            this.IsCurrentEnvironment.DataPropertyName = "IsCurrentEnvironment";
            this.IsCurrentEnvironment.HeaderText = "Is Default";
            this.IsCurrentEnvironment.Name = "IsCurrentEnvironment";
            this.IsCurrentEnvironment.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IsCurrentEnvironment.ToolTipText = "Is Default Environment";
            this.IsCurrentEnvironment.Width = 60;
            // 
            // EnvironmentName
            // 
            this.EnvironmentName.DataPropertyName = "EnvironmentName";
            this.EnvironmentName.HeaderText = "Environment Name";
            this.EnvironmentName.MaxInputLength = 100;
            this.EnvironmentName.Name = "EnvironmentName";
            this.EnvironmentName.ToolTipText = "Environment Name";
            this.EnvironmentName.Width = 160;
            // 
            // BizTalkServer
            // 
            this.BizTalkServer.DataPropertyName = "BizTalkServer";
            this.BizTalkServer.HeaderText = "SQL Server Instance";
            this.BizTalkServer.Name = "BizTalkServer";
            this.BizTalkServer.Width = 160;
            // 
            // ConfigurationDatabase
            // 
            this.ConfigurationDatabase.DataPropertyName = "ConfigurationDatabase";
            this.ConfigurationDatabase.HeaderText = "Management DB";
            this.ConfigurationDatabase.MaxInputLength = 60;
            this.ConfigurationDatabase.Name = "ConfigurationDatabase";
            this.ConfigurationDatabase.ToolTipText = "Configuration Database";
            this.ConfigurationDatabase.Width = 160;
            // 
            // Application
            // 
            this.Application.HeaderText = "Default Application";
            this.Application.Name = "Application";
            this.Application.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Application.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Application.Width = 220;
            // 
            // btnCloseSettings
            // 
            this.btnCloseSettings.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnCloseSettings.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnCloseSettings.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnCloseSettings.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnCloseSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloseSettings.Location = new System.Drawing.Point(748, 209);
            this.btnCloseSettings.Name = "btnCloseSettings";
            this.btnCloseSettings.Size = new System.Drawing.Size(60, 23);
            this.btnCloseSettings.TabIndex = 6;
            this.btnCloseSettings.Text = "&Close";
            this.btnCloseSettings.UseVisualStyleBackColor = true;
            this.btnCloseSettings.Click += new System.EventHandler(this.btnCloseSettings_Click);
            // 
            // btnSave
            // 
            this.btnSave.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnSave.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new System.Drawing.Point(680, 209);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tpLicense
            // 
            this.tpLicense.BackColor = System.Drawing.SystemColors.Control;
            this.tpLicense.Controls.Add(this.grpActivation);
            this.tpLicense.Location = new System.Drawing.Point(4, 22);
            this.tpLicense.Name = "tpLicense";
            this.tpLicense.Padding = new System.Windows.Forms.Padding(3);
            this.tpLicense.Size = new System.Drawing.Size(823, 243);
            this.tpLicense.TabIndex = 1;
            this.tpLicense.Text = "License";
            // 
            // grpActivation
            // 
            this.grpActivation.BackgroundColor = System.Drawing.SystemColors.Control;
            this.grpActivation.BackgroundGradientColor = System.Drawing.Color.White;
            this.grpActivation.BackgroundGradientMode = Zalvofen.BizTalkNoS.Addin.Grouper.GroupBoxGradientMode.None;
            this.grpActivation.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.grpActivation.BorderThickness = 1F;
            this.grpActivation.Controls.Add(this.lblLicenseType);
            this.grpActivation.Controls.Add(this.lnkTrial);
            this.grpActivation.Controls.Add(this.lblRequestTrial);
            this.grpActivation.Controls.Add(this.btnDeactive);
            this.grpActivation.Controls.Add(this.btnClose);
            this.grpActivation.Controls.Add(this.lbActivateProxySettings);
            this.grpActivation.Controls.Add(this.txtExpiryDate);
            this.grpActivation.Controls.Add(this.lblExpiryDate);
            this.grpActivation.Controls.Add(this.rbTrial);
            this.grpActivation.Controls.Add(this.rbCommerical);
            this.grpActivation.Controls.Add(this.lblUserName);
            this.grpActivation.Controls.Add(this.txtUserName);
            this.grpActivation.Controls.Add(this.txtOrderNo);
            this.grpActivation.Controls.Add(this.txtEmail);
            this.grpActivation.Controls.Add(this.txtLicenseKey);
            this.grpActivation.Controls.Add(this.lblEmail);
            this.grpActivation.Controls.Add(this.label8);
            this.grpActivation.Controls.Add(this.label9);
            this.grpActivation.Controls.Add(this.btnActivate);
            this.grpActivation.CustomGroupBoxColor = System.Drawing.SystemColors.ControlDark;
            this.grpActivation.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.grpActivation.GroupImage = null;
            this.grpActivation.GroupTitle = "Activation";
            this.grpActivation.Location = new System.Drawing.Point(6, 6);
            this.grpActivation.Name = "grpActivation";
            this.grpActivation.Padding = new System.Windows.Forms.Padding(20);
            this.grpActivation.PaintGroupBox = true;
            this.grpActivation.RoundCorners = 10;
            this.grpActivation.ShadowColor = System.Drawing.Color.DarkGray;
            this.grpActivation.ShadowControl = false;
            this.grpActivation.ShadowThickness = 3;
            this.grpActivation.Size = new System.Drawing.Size(808, 230);
            this.grpActivation.TabIndex = 0;
            // 
            // lnkTrial
            // 
            this.lnkTrial.AutoSize = true;
            this.lnkTrial.Location = new System.Drawing.Point(520, 32);
            this.lnkTrial.Name = "lnkTrial";
            this.lnkTrial.Size = new System.Drawing.Size(158, 13);
            this.lnkTrial.TabIndex = 61;
            this.lnkTrial.TabStop = true;
            this.lnkTrial.Text = "http://www.trialportal.example/nos";
            this.lnkTrial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkTrial_LinkClicked);
            // 
            // lblRequestTrial
            // 
            this.lblRequestTrial.AutoSize = true;
            this.lblRequestTrial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRequestTrial.Location = new System.Drawing.Point(416, 32);
            this.lblRequestTrial.Name = "lblRequestTrial";
            this.lblRequestTrial.Size = new System.Drawing.Size(98, 13);
            this.lblRequestTrial.TabIndex = 60;
            this.lblRequestTrial.Text = "Request Trial at";
            // 
            // btnDeactive
            // 
            this.btnDeactive.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnDeactive.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnDeactive.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnDeactive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeactive.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDeactive.Location = new System.Drawing.Point(606, 183);
            this.btnDeactive.Name = "btnDeactive";
            this.btnDeactive.Size = new System.Drawing.Size(90, 23);
            this.btnDeactive.TabIndex = 28;
            this.btnDeactive.Text = "&DeActivate";
            this.btnDeactive.UseVisualStyleBackColor = true;
            this.btnDeactive.Visible = false;
            this.btnDeactive.Click += new System.EventHandler(this.btnDeActivate_Click);
            // 
            // btnClose
            // 
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnClose.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(703, 183);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.TabIndex = 29;
            this.btnClose.Text = "&Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lbActivateProxySettings
            // 
            this.lbActivateProxySettings.AutoSize = true;
            this.lbActivateProxySettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbActivateProxySettings.Location = new System.Drawing.Point(480, 189);
            this.lbActivateProxySettings.Name = "lbActivateProxySettings";
            this.lbActivateProxySettings.Size = new System.Drawing.Size(112, 13);
            this.lbActivateProxySettings.TabIndex = 27;
            this.lbActivateProxySettings.TabStop = true;
            this.lbActivateProxySettings.Text = "Specify Proxy Settings";
            this.lbActivateProxySettings.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lbProxySettings_LinkClicked);
            // 
            // txtExpiryDate
            // 
            this.txtExpiryDate.Location = new System.Drawing.Point(7, 180);
            this.txtExpiryDate.MaxLength = 50;
            this.txtExpiryDate.Name = "txtExpiryDate";
            this.txtExpiryDate.Size = new System.Drawing.Size(377, 20);
            this.txtExpiryDate.TabIndex = 26;
            // 
            // lblExpiryDate
            // 
            this.lblExpiryDate.AutoSize = true;
            this.lblExpiryDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExpiryDate.Location = new System.Drawing.Point(7, 163);
            this.lblExpiryDate.Name = "lblExpiryDate";
            this.lblExpiryDate.Size = new System.Drawing.Size(64, 13);
            this.lblExpiryDate.TabIndex = 59;
            this.lblExpiryDate.Text = "Expiry Date:";
            // 
            // rbTrial
            // 
            this.rbTrial.AutoSize = true;
            this.rbTrial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbTrial.Location = new System.Drawing.Point(303, 32);
            this.rbTrial.Name = "rbTrial";
            this.rbTrial.Size = new System.Drawing.Size(50, 17);
            this.rbTrial.TabIndex = 21;
            this.rbTrial.Text = "Trial";
            this.rbTrial.UseVisualStyleBackColor = true;
            this.rbTrial.CheckedChanged += new System.EventHandler(this.rbTrial_CheckedChanged);
            // 
            // rbCommerical
            // 
            this.rbCommerical.AutoSize = true;
            this.rbCommerical.Checked = true;
            this.rbCommerical.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCommerical.Location = new System.Drawing.Point(186, 32);
            this.rbCommerical.Name = "rbCommerical";
            this.rbCommerical.Size = new System.Drawing.Size(93, 17);
            this.rbCommerical.TabIndex = 20;
            this.rbCommerical.TabStop = true;
            this.rbCommerical.Text = "Commerical ";
            this.rbCommerical.UseVisualStyleBackColor = true;
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserName.Location = new System.Drawing.Point(416, 65);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(63, 13);
            this.lblUserName.TabIndex = 55;
            this.lblUserName.Text = "User Name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(416, 85);
            this.txtUserName.MaxLength = 50;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(377, 20);
            this.txtUserName.TabIndex = 24;
            // 
            // txtOrderNo
            // 
            this.txtOrderNo.Location = new System.Drawing.Point(7, 85);
            this.txtOrderNo.MaxLength = 50;
            this.txtOrderNo.Name = "txtOrderNo";
            this.txtOrderNo.Size = new System.Drawing.Size(377, 20);
            this.txtOrderNo.TabIndex = 22;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(416, 131);
            this.txtEmail.MaxLength = 100;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(377, 20);
            this.txtEmail.TabIndex = 25;
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Location = new System.Drawing.Point(7, 131);
            this.txtLicenseKey.MaxLength = 60;
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(377, 20);
            this.txtLicenseKey.TabIndex = 23;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.Location = new System.Drawing.Point(416, 115);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(35, 13);
            this.lblEmail.TabIndex = 47;
            this.lblEmail.Text = "Email:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(7, 65);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(76, 13);
            this.label8.TabIndex = 53;
            this.label8.Text = "Order Number:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(7, 115);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(75, 13);
            this.label9.TabIndex = 51;
            this.label9.Text = "License Code:";
            // 
            // btnActivate
            // 
            this.btnActivate.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnActivate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnActivate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(180)))), ((int)(((byte)(209)))));
            this.btnActivate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnActivate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnActivate.Location = new System.Drawing.Point(607, 183);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(90, 23);
            this.btnActivate.TabIndex = 28;
            this.btnActivate.Text = "&Activate";
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // logoImage
            // 
            this.logoImage.Location = new System.Drawing.Point(2, 0);
            this.logoImage.Name = "logoImage";
            this.logoImage.Size = new System.Drawing.Size(830, 80);
            this.logoImage.TabIndex = 22;
            this.logoImage.TabStop = false;
            // 
            // lblLicenseType
            // 
            this.lblLicenseType.AutoSize = true;
            this.lblLicenseType.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLicenseType.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.lblLicenseType.Location = new System.Drawing.Point(10, 32);
            this.lblLicenseType.Name = "lblLicenseType";
            this.lblLicenseType.Size = new System.Drawing.Size(117, 18);
            this.lblLicenseType.TabIndex = 62;
            this.lblLicenseType.Text = "License Type :";
            // 
            // addinsettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(832, 351);
            this.Controls.Add(this.logoImage);
            this.Controls.Add(this.tabSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "addinsettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.addinsettings_FormClosing);
            this.Load += new System.EventHandler(this.addinsettings_Load);
            this.tabSettings.ResumeLayout(false);
            this.tpSettings.ResumeLayout(false);
            this.grouper1.ResumeLayout(false);
            this.grouper1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdEnvironments)).EndInit();
            this.tpLicense.ResumeLayout(false);
            this.grpActivation.ResumeLayout(false);
            this.grpActivation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoImage)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }

}
