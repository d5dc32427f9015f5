using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Offline activation: shows the details a licence is issued for (this machine, the add-in's
    /// version and the BizTalk version), to send in when this machine cannot reach the licensing
    /// gateway. The licence key received is entered on the License page of the settings.
    /// </summary>
    public class OfflineActivation : Form
    {
        public OfflineActivation()
        {
            Text = GlobalHelper.AddinName + " - Offline Activation";
            ClientSize = new Size(460, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;

            TextBox details = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                Location = new Point(12, 12),
                Size = new Size(436, 140),
                Text = "Machine name: " + Environment.MachineName + Environment.NewLine +
                       "NoS version: " + Assembly.GetExecutingAssembly().GetName().Version + Environment.NewLine +
                       "BizTalk version: " + GetBizTalkVersion() + Environment.NewLine + Environment.NewLine +
                       "Send these details with your order number and licence code to receive your licence key, " +
                       "then enter it on the License page of the settings."
            };
            Button close = new Button { Text = "Close", Location = new Point(373, 162), DialogResult = DialogResult.Cancel };
            close.Click += (s, e) => Close();
            Controls.Add(details);
            Controls.Add(close);
            CancelButton = close;
        }

        private static string GetBizTalkVersion()
        {
            try
            {
                return GlobalHelper.GetBizTalkServerVersion();
            }
            catch (Exception ex)
            {
                LoggerHelper.Info(LoggingArea.General, "OfflineActivation.GetBizTalkVersion : " + ex.Message);
                return string.Empty;
            }
        }
    }
}
