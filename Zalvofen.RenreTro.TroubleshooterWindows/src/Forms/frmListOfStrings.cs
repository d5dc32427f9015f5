/*
 * Shows the given strings in a ListBox under a heading that is also the window title, with a Close
 * button that returns DialogResult.OK and answers Enter.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Forms
{
    /// <summary>
    /// Shows a list of strings (such as an account's NT groups) under a heading.
    /// </summary>
    public class frmListOfStrings : Form
    {
        public frmListOfStrings(string heading, List<string> items)
        {
            Text = heading;
            ClientSize = new Size(420, 300);
            var lblHeading = new Label { Text = heading, Dock = DockStyle.Top, Height = 24 };
            var list = new ListBox { Dock = DockStyle.Fill, DataSource = items };
            var btnClose = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // The Fill list goes in first so the heading and button added after it keep their
            // edges.
            Controls.Add(list);
            Controls.Add(lblHeading);
            Controls.Add(btnClose);
            AcceptButton = btnClose;
        }
    }
}
