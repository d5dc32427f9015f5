/*
 * Builds a fixed-size dialog with the heading in bold, the help text in a read-only scrolling box,
 * and a Close button that returns DialogResult.OK and also answers Enter.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Forms
{
    /// <summary>
    /// Shows one help text under its heading.
    /// </summary>
    public class frmHelp : Form
    {
        public frmHelp(string heading, string helpText)
        {
            Text = "Help";
            ClientSize = new Size(520, 300);
            var lblHeading = new Label { Text = heading, Dock = DockStyle.Top, Height = 24, Font = new Font(Font, FontStyle.Bold) };
            var txtHelp = new TextBox { Text = helpText, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // The Fill box is added first so that the heading and button, added after it, take the
            // top and bottom edges and the box fills what remains.
            Controls.Add(txtHelp);
            Controls.Add(lblHeading);
            Controls.Add(btnClose);
            AcceptButton = btnClose;
        }
    }
}
