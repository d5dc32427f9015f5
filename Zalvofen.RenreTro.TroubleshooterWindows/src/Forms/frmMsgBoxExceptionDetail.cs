/*
 * Builds an error dialog with the message on top and, below it, one read-only, unwrapped text
 * block listing every exception detail, closed with OK or Enter.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zalvofen.RenreTro.TroubleshooterWindows.Entities;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Forms
{
    /// <summary>
    /// Shows a message and, below it, the message and stack trace of each exception detail.
    /// </summary>
    public class frmMsgBoxExceptionDetail : Form
    {
        public frmMsgBoxExceptionDetail(string message, ExceptionDetailCollection exceptionDetails)
        {
            Text = "Error";
            ClientSize = new Size(520, 300);
            var lblMessage = new Label { Text = message, Dock = DockStyle.Top, Height = 24 };
            var txtDetails = new TextBox
            {
                Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill,
                Lines = exceptionDetails.SelectMany(d => new[] { "Message: " + d.exceptionMessage, "Stack Trace: " + d.exceptionStack, "" }).ToArray()
            };
            var btnOk = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // Beyond setting DialogResult, the button closes the form explicitly, which also ends
            // a non-modal display.
            btnOk.Click += (s, e) => Close();
            Controls.Add(txtDetails);
            Controls.Add(lblMessage);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
        }
    }
}
