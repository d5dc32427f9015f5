/*
 * Provides a dialog that searches the solution's item list for the typed text, matching each
 * item's type name, its first file path or that file's contents, with optional case folding. On
 * Search, the list in the SolutionHelper passed to the constructor is read at click time. Each
 * match with a hierarchy item gets a selection toggle when it is not already selected, and is
 * opened in its primary view if the checkbox is set. Errors are logged and shown in a message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvofen.BizTalkNoS.EntityObjects;

namespace Zalvofen.BizTalkNoS.Addin
{

    public class SearchArtifact : Form
    {
        readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.
            GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Supplies the item list searched on each click; set once by the constructor.
        /// </summary>
        SolutionHelper solh;

        private Button btnSearch;
        private Button btnClose;
        private TextBox textBox1;
        private Label label2;
        private CheckBox openittoo;
        private CheckBox ignorecase;
        private Grouper grouper2;
        private IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_solh">Solution Wrapper</param>
        public SearchArtifact(SolutionHelper _solh)
        {
            InitializeComponent();
            this.solh = _solh;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Only gives result its query type; both branches below replace it.
                var result = solh.listSolutionItems.Where(d => d.itemTypeName == "1234567890qwertyuiopasdfghjkl");
                // The filter is lazy and short-circuits, so a file is read from disk only when
                // neither the type name nor the path matches. An empty search text matches every
                // item, since Contains of an empty string is true.
                if(ignorecase.Checked)
                    result = solh.listSolutionItems.Where(d => d.itemTypeName.ToLower().Contains(textBox1.Text.ToLower()) 
                    || d.projectItem.FileNames[0].ToLower().Contains(textBox1.Text.ToLower()) 
                    || System.IO.File.ReadAllText(d.projectItem.FileNames[0]).ToLower().Contains(textBox1.Text.ToLower()));
                else
                    result = solh.listSolutionItems.Where(d => d.itemTypeName.Contains(textBox1.Text)
                    || d.projectItem.FileNames[0].Contains(textBox1.Text)
                    || System.IO.File.ReadAllText(d.projectItem.FileNames[0]).Contains(textBox1.Text));
                // Enumerating runs the filter, so a file that cannot be read throws here and goes
                // to the catch block, skipping the remaining items.
                foreach (var item in result)
                {
                    var temp = item;
                    var uIHierarchyItem = temp.uIHierarchyItem;
                    if (uIHierarchyItem != null)
                    {
                        // The toggle goes to the Parent of the item's child collection, and only
                        // when the item is not already selected.
                        if (!uIHierarchyItem.IsSelected)
                        {
                            var uIHIParent = (EnvDTE.UIHierarchyItem)uIHierarchyItem.UIHierarchyItems.Parent;
                            uIHIParent.Select(EnvDTE.vsUISelectionType.vsUISelectionTypeToggle);
                        }

                        // Opening uses the hierarchy item's ProjectItem, whether or not a
                        // selection toggle happened above.
                        if (openittoo.Checked)
                        {
                            var projItem = uIHierarchyItem.Object as EnvDTE.ProjectItem;
                            projItem.DTE.ItemOperations.OpenFile(projItem.FileNames[1],
                                        EnvDTE.Constants.vsViewKindPrimary);
                        }

                    }
                }



                Cursor.Current = Cursors.Default;
            }
            catch (Exception bEx)
            {
                // The wait cursor set before the try is reset on both paths.
                LoggerHelper.Info(LoggingArea.Artifact, "SearchArtifact.btnSearch_Click : " + bEx.Message);

                Cursor.Current = Cursors.Default;
                GlobalHelper.message("Ops! , " + bEx.Message, MessageBoxIcon.Error);
            }
        }

        protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

        private void InitializeComponent()
        {
            this.btnSearch = new Button();
            this.btnClose = new Button();
            this.textBox1 = new TextBox();
            this.label2 = new Label();
            this.openittoo = new CheckBox();
            this.ignorecase = new CheckBox();
            this.grouper2 = new Grouper();
            this.grouper2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSearch
            // 
            this.btnSearch.FlatAppearance.BorderColor = Color.FromArgb(153, 180, 209);
            this.btnSearch.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.btnSearch.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnSearch.FlatAppearance.MouseOverBackColor = Color.FromArgb(153, 180, 209);
            this.btnSearch.FlatStyle = FlatStyle.Flat;
            this.btnSearch.Location = new Point(23, 97);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(75, 23);
            this.btnSearch.TabIndex = 3;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // btnClose
            // 
            this.btnClose.FlatAppearance.BorderColor = Color.FromArgb(153, 180, 209);
            this.btnClose.FlatAppearance.CheckedBackColor = Color.FromArgb(153, 180, 209);
            this.btnClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(153, 180, 209);
            this.btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(153, 180, 209);
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Location = new Point(102, 97);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(23, 48);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(449, 20);
            this.textBox1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(23, 32);
            this.label2.Name = "label2";
            this.label2.Size = new Size(34, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Value";
            // 
            // openittoo
            // 
            this.openittoo.AutoSize = true;
            this.openittoo.FlatAppearance.BorderColor = Color.Orange;
            this.openittoo.FlatAppearance.CheckedBackColor = Color.Orange;
            this.openittoo.FlatAppearance.MouseDownBackColor = Color.Orange;
            this.openittoo.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.openittoo.FlatStyle = FlatStyle.Flat;
            this.openittoo.Location = new Point(111, 74);
            this.openittoo.Name = "openittoo";
            this.openittoo.Size = new Size(78, 17);
            this.openittoo.TabIndex = 2;
            this.openittoo.Text = "Open it too!";
            this.openittoo.UseVisualStyleBackColor = true;
            // 
            // ignorecase
            // 
            this.ignorecase.AutoSize = true;
            this.ignorecase.FlatAppearance.BorderColor = Color.Orange;
            this.ignorecase.FlatAppearance.CheckedBackColor = Color.Orange;
            this.ignorecase.FlatAppearance.MouseDownBackColor = Color.Orange;
            this.ignorecase.FlatAppearance.MouseOverBackColor = Color.Orange;
            this.ignorecase.FlatStyle = FlatStyle.Flat;
            this.ignorecase.ForeColor = SystemColors.ControlText;
            this.ignorecase.Location = new Point(23, 74);
            this.ignorecase.Name = "ignorecase";
            this.ignorecase.Size = new Size(79, 17);
            this.ignorecase.TabIndex = 1;
            this.ignorecase.Text = "Ignore case";
            this.ignorecase.UseVisualStyleBackColor = true;
            // 
            // grouper2
            // 
            this.grouper2.BackgroundColor = Color.FromArgb(215, 228, 242);
            this.grouper2.BackgroundGradientColor = Color.White;
            this.grouper2.BackgroundGradientMode = Grouper.GroupBoxGradientMode.None;
            this.grouper2.BorderColor = Color.FromArgb(153, 180, 209);
            this.grouper2.BorderThickness = 1F;
            this.grouper2.Controls.Add(this.label2);
            this.grouper2.Controls.Add(this.btnClose);
            this.grouper2.Controls.Add(this.btnSearch);
            this.grouper2.Controls.Add(this.ignorecase);
            this.grouper2.Controls.Add(this.textBox1);
            this.grouper2.Controls.Add(this.openittoo);
            this.grouper2.CustomGroupBoxColor = Color.FromArgb(153, 180, 209);
            this.grouper2.GroupImage = null;
            this.grouper2.GroupTitle = "Development";
            this.grouper2.Location = new Point(3, 3);
            this.grouper2.Name = "grouper2";
            this.grouper2.Padding = new Padding(20);
            this.grouper2.PaintGroupBox = true;
            this.grouper2.RoundCorners = 10;
            this.grouper2.ShadowColor = Color.DarkGray;
            this.grouper2.ShadowControl = false;
            this.grouper2.ShadowThickness = 3;
            this.grouper2.Size = new Size(482, 125);
            this.grouper2.TabIndex = 20;
            // 
            // SearchArtifact
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(215, 228, 242);
            this.ClientSize = new Size(489, 134);
            this.Controls.Add(this.grouper2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchArtifact";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Search";
            this.TopMost = true;
            this.grouper2.ResumeLayout(false);
            this.grouper2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
