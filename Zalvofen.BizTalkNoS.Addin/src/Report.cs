using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using EnvDTE80;
using Zalvofen.BizTalkNoS.EntityObjects;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// The result of an artifact extraction: one row per artifact with what happened and the file
    /// written. A double click on a row opens its file in Visual Studio.
    /// </summary>
    public class Report : Form
    {
        private readonly DataGridView grid = new DataGridView();

        public Report()
        {
            Width = 900;
            Height = 400;
            StartPosition = FormStartPosition.CenterScreen;
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex < 0 || appObject == null) return;
                var details = grid.Rows[e.RowIndex].DataBoundItem as ReportDetails;
                if (details != null && File.Exists(details.filePath))
                    appObject.ItemOperations.OpenFile(details.filePath, EnvDTE.Constants.vsViewKindPrimary);
            };
            Controls.Add(grid);
        }

        public DTE2 appObject { get; set; }

        public string ReportTitle
        {
            get { return Text; }
            set { Text = value; }
        }

        public List<ReportDetails> ReportDataSource
        {
            get { return grid.DataSource as List<ReportDetails>; }
            set { grid.DataSource = value; }
        }
    }
}
