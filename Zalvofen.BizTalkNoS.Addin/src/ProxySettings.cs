/*
 * Lets the user choose no proxy, system auto-detection or a manual proxy, and copies that choice
 * into the static GlobalHelper flags and the gatewayProxy object. On load, the stored flags check
 * a radio button, and that button's CheckedChanged handler enables the matching boxes before the
 * stored strings and port are put into them. The radio and authentication handlers only change
 * which boxes are enabled and, in two cases, their text. Only btnOk_Click writes back to
 * GlobalHelper, and it then closes the form. Auto-detect asks the framework's default request
 * proxy which proxy it would use and shows that proxy's host and port.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zalvofen.BizTalkNoS.Addin
{
    /// <summary>
    /// Dialog that edits the shared proxy settings in GlobalHelper. Nothing is written until OK is
    /// pressed, so Cancel or closing the window keeps the earlier values.
    /// </summary>
    public class ProxySettings : Form
    {
        /// <summary>
        /// All three radio buttons sit directly on the form, so checking one clears the others and
        /// each raises CheckedChanged; only the handler of the newly checked button changes the
        /// layout.
        /// </summary>
        private RadioButton rbDonotuseProxy;
        private RadioButton rbAutodetect;
        private RadioButton rbManualProxy;
        private Label label1;
        private Label lblSetupProxySettings;
        private TextBox txtAddress;
        private TextBox txtPort;
        private Label label2;
        /// <summary>
        /// Checked means the user supplies credentials; btnOk_Click stores the inverse of this as
        /// useDefaultCredential.
        /// </summary>
        private CheckBox chAuthentication;
        private Label lblUser;
        private TextBox txtUser;
        private TextBox txtDomain;
        private Label label4;
        private TextBox txtPassword;
        private Label lblPassword;
        private Button btnOk;
        private Button btnCancel;
        private ImageList imageList;
        private PictureBox pBProxySettings;
        private Label lblPAC;
        private TextBox txtPACURI;
        /// <summary>
        /// Owns imageList, so Dispose releases it together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public ProxySettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dereferences GlobalHelper.gatewayProxy directly, so that object must already exist when
        /// OK is pressed.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Both flags false means no proxy; there is no separate flag for that choice.
            GlobalHelper.isAutomaticProxyConfiguration = rbAutodetect.Checked;
            GlobalHelper.isManualProxyConfiguration    = rbManualProxy.Checked;
            // With no proxy, only the strings are cleared; the port and useDefaultCredential keep
            // their stored values.
            if (rbDonotuseProxy.Checked)
            {
                GlobalHelper.gatewayProxy.server    = string.Empty;
                GlobalHelper.gatewayProxy.domain    = string.Empty;
                GlobalHelper.gatewayProxy.userName  = string.Empty;
                GlobalHelper.gatewayProxy.password  = string.Empty;
                GlobalHelper.gatewayProxy.pacURI    = string.Empty;

            }
            else
            {
                // The address is stored exactly as typed; in auto-detect mode it is the host that
                // AutoDetectProxySettings put in the box.
                GlobalHelper.gatewayProxy.server                = txtAddress.Text;
                // The credential boxes are copied below even when authentication is off; this flag
                // alone records whether they apply.
                GlobalHelper.gatewayProxy.useDefaultCredential  = chAuthentication.Checked ? false : true;
               
                // A blank port, or one that is not a number from 0 to 65535, keeps the stored port.
                int port;
                // For example, "8080" stores 8080. "70000" parses but fails the range test, so the
                // old port stays. Ten nines fit MaxLength 10 but overflow int, so TryParse fails
                // and the old port also stays.
                if (int.TryParse(txtPort.Text.Trim(), out port) && port >= 0 && port <= 65535)
                {
                    GlobalHelper.gatewayProxy.port              = port;
                }
                GlobalHelper.gatewayProxy.pacURI                =  txtPACURI.Text;
                
                GlobalHelper.gatewayProxy.domain    = txtDomain.Text;
                GlobalHelper.gatewayProxy.userName  = txtUser.Text;
                GlobalHelper.gatewayProxy.password  = txtPassword.Text;
            }
            Close();
        }

        /// <summary>
        /// Keeps the three credential boxes enabled only while the checkbox is checked; it runs for
        /// user clicks and also when the radio handlers or ProxySettings_Load set Checked.
        /// </summary>
        private void chAuthentication_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box always empties the three fields, so credentials shown by
            // ProxySettings_Load are lost once authentication is turned on.
            if (chAuthentication.Checked)
            {
                txtDomain.Enabled    = true;              
                txtUser.Enabled      = true;
                txtPassword.Enabled  = true;
                txtDomain.Text       = string.Empty;
                txtUser.Text         = string.Empty;
                txtPassword.Text     = string.Empty;
            }
            else
            {
                txtDomain.Enabled    = false;              
                txtUser.Enabled      = false;
                txtPassword.Enabled  = false;
            }
        }

        /// <summary>
        /// No-proxy layout: every input is disabled, including the authentication checkbox, but its
        /// Checked state and the box texts stay as they were, and btnOk_Click ignores them in this
        /// mode.
        /// </summary>
        private void rbDonotuseProxy_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton) sender;
            // CheckedChanged fires for the button being cleared as well as the one being set; this
            // test lets only the newly selected button apply its layout.
            if (rb.Checked)
            {
                chAuthentication.Enabled = false;
                txtAddress.Enabled = false;
                txtPort.Enabled = false;
                txtDomain.Enabled = false;
                txtUser.Enabled = false;
                txtPassword.Enabled = false;
                txtPACURI.Enabled = false;

            }
        }

        /// <summary>
        /// Auto-detect layout: the address and port are read-only results of detection, while the
        /// PAC URI box stays editable and authentication can still be turned on.
        /// </summary>
        private void rbAutodetect_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton) sender;
            if (rb.Checked)
            {
                // If the box was checked, clearing it runs chAuthentication_CheckedChanged, which
                // disables the credential boxes without erasing them.
                chAuthentication.Checked = false;
                chAuthentication.Enabled = true;
                txtAddress.Enabled = false;
                txtPort.Enabled = false;
                txtDomain.Enabled = false;
                txtUser.Enabled = false;
                txtPACURI.Enabled = true;
                txtPassword.Enabled = false;
                // Overwrites the address and port boxes with the proxy the system would use.
                AutoDetectProxySettings();

            }
        }

        /// <summary>
        /// Manual layout matches auto-detect, except that the address and port become editable and
        /// nothing is detected, so these boxes keep whatever text they already held.
        /// </summary>
        private void rbManualProxy_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton) sender;
            if (rb.Checked)
            {
                chAuthentication.Checked = false;
                chAuthentication.Enabled = true;
                txtAddress.Enabled = true;
                txtPACURI.Enabled = true;
                txtPort.Enabled = true;
                txtDomain.Enabled = false;
                txtUser.Enabled = false;
                txtPassword.Enabled = false;
            }
        }

        /// <summary>
        /// Closes without touching GlobalHelper, so every edit made in the form is discarded.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();    
        }

        /// <summary>
        /// Order matters when the auto flag is stored. Checking rbAutodetect first fills the
        /// address and port from detection, and the stored address then overwrites that text. A
        /// stored port of 0 leaves the detected port in the box.
        /// </summary>
        private void ProxySettings_Load(object sender, EventArgs e)
        {
            pBProxySettings.Image = imageList.Images[0];
            // Setting these raises the radio handlers, so auto-detect fills the boxes first and
            // the stored values below then replace them. With both flags false, no button is
            // checked and every field stays disabled as set in InitializeComponent.
            rbAutodetect.Checked = GlobalHelper.isAutomaticProxyConfiguration;
            rbManualProxy.Checked = GlobalHelper.isManualProxyConfiguration;

            if (rbAutodetect.Checked || rbManualProxy.Checked)
            {
                if (GlobalHelper.gatewayProxy != null)
                {
                    if (GlobalHelper.gatewayProxy.server != null)
                    {
                        txtAddress.Text = GlobalHelper.gatewayProxy.server;
                    }
                    // A port of 0 or below is not shown, so the box keeps the detected value or
                    // stays empty.
                    if (GlobalHelper.gatewayProxy.port > 0)
                    {
                        txtPort.Text = GlobalHelper.gatewayProxy.port.ToString();
                    }

                    if (GlobalHelper.gatewayProxy.pacURI!= null)
                    {
                        txtPACURI.Text = GlobalHelper.gatewayProxy.pacURI;
                    }
                    
                    if (!GlobalHelper.gatewayProxy.useDefaultCredential)
                    {
                        // This has to come before the three boxes are filled, because
                        // chAuthentication_CheckedChanged empties them as it turns on.
                        chAuthentication.Checked = true;
                        if (GlobalHelper.gatewayProxy.domain != null)
                        {
                            txtDomain.Text = GlobalHelper.gatewayProxy.domain;
                        }
                        if (GlobalHelper.gatewayProxy.userName != null)
                        {
                            txtUser.Text = GlobalHelper.gatewayProxy.userName;
                        }
                        if (GlobalHelper.gatewayProxy.password != null)
                        {
                            txtPassword.Text = GlobalHelper.gatewayProxy.password;
                        }
                    }          
                }
            }
        }

        /// <summary>
        /// Builds a request for a fixed web address only to read its Proxy property;
        /// WebRequest.Create sends nothing. GetProxy then returns the URI to use for that address,
        /// and its host and port go into the boxes.
        /// </summary>
        private void AutoDetectProxySettings()
        {
            try
            {
                Uri uri = new Uri("http://www.bing.com");
                System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uri);
                System.Net.IWebProxy proxy = req.Proxy;
                Uri proxyURL = proxy.GetProxy(uri);
                txtAddress.Text = proxyURL.DnsSafeHost;
                // Port 0 becomes an empty box, so OK keeps the stored port.
                txtPort.Text = proxyURL.Port == 0 ? "" : proxyURL.Port.ToString();

            }
            catch (Exception ex)
            {
                // Any exception is only logged at Info level; boxes not yet reached keep their
                // previous text.
                LoggerHelper.Info(LoggingArea.General, "ProxySettings.AutoDetectProxySettings: " + ex.Message);
               
            }
        }

        /// <summary>
        /// Blocks every key that is neither a digit nor a control character. Pasted text does not
        /// pass through KeyPress, so the parse and range check in btnOk_Click still applies.
        /// </summary>
        private void txtPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters pass so Backspace still works.
            if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// The standard designer dispose pattern; components is released only on an explicit
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

        /// <summary>
        /// Creates the controls and wires the event handlers. All text boxes and their labels start
        /// disabled, while the authentication checkbox starts enabled and unchecked. No radio
        /// button is checked until ProxySettings_Load sets one. The image list is filled from the
        /// form's resources, and Load shows its first image.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxySettings));
            this.rbDonotuseProxy = new RadioButton();
            this.rbAutodetect = new RadioButton();
            this.rbManualProxy = new RadioButton();
            this.label1 = new Label();
            this.lblSetupProxySettings = new Label();
            this.txtAddress = new TextBox();
            this.txtPort = new TextBox();
            this.label2 = new Label();
            this.chAuthentication = new CheckBox();
            this.lblUser = new Label();
            this.txtUser = new TextBox();
            this.txtDomain = new TextBox();
            this.label4 = new Label();
            this.txtPassword = new TextBox();
            this.lblPassword = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.imageList = new ImageList(this.components);
            this.pBProxySettings = new PictureBox();
            this.lblPAC = new Label();
            this.txtPACURI = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pBProxySettings)).BeginInit();
            this.SuspendLayout();
            // 
            // rbDonotuseProxy
            // 
            this.rbDonotuseProxy.AutoSize = true;
            this.rbDonotuseProxy.Location = new Point(21, 63);
            this.rbDonotuseProxy.Name = "rbDonotuseProxy";
            this.rbDonotuseProxy.Size = new Size(105, 17);
            this.rbDonotuseProxy.TabIndex = 0;
            this.rbDonotuseProxy.TabStop = true;
            this.rbDonotuseProxy.Text = "Do not use proxy";
            this.rbDonotuseProxy.UseVisualStyleBackColor = true;
            this.rbDonotuseProxy.CheckedChanged += new EventHandler(this.rbDonotuseProxy_CheckedChanged);
            // 
            // rbAutodetect
            // 
            this.rbAutodetect.AutoSize = true;
            this.rbAutodetect.Location = new Point(21, 86);
            this.rbAutodetect.Name = "rbAutodetect";
            this.rbAutodetect.Size = new Size(147, 17);
            this.rbAutodetect.TabIndex = 1;
            this.rbAutodetect.TabStop = true;
            this.rbAutodetect.Text = "Auto-detect proxy settings";
            this.rbAutodetect.UseVisualStyleBackColor = true;
            this.rbAutodetect.CheckedChanged += new EventHandler(this.rbAutodetect_CheckedChanged);
            // 
            // rbManualProxy
            // 
            this.rbManualProxy.AutoSize = true;
            this.rbManualProxy.Location = new Point(21, 109);
            this.rbManualProxy.Name = "rbManualProxy";
            this.rbManualProxy.Size = new Size(154, 17);
            this.rbManualProxy.TabIndex = 2;
            this.rbManualProxy.TabStop = true;
            this.rbManualProxy.Text = "Manual Proxy Configuration";
            this.rbManualProxy.UseVisualStyleBackColor = true;
            this.rbManualProxy.CheckedChanged += new EventHandler(this.rbManualProxy_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Enabled = false;
            this.label1.Location = new Point(21, 142);
            this.label1.Name = "label1";
            this.label1.Size = new Size(48, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Address:";
            // 
            // lblSetupProxySettings
            // 
            this.lblSetupProxySettings.AutoSize = true;
            this.lblSetupProxySettings.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSetupProxySettings.Location = new Point(73, 21);
            this.lblSetupProxySettings.Name = "lblSetupProxySettings";
            this.lblSetupProxySettings.Size = new Size(161, 18);
            this.lblSetupProxySettings.TabIndex = 11;
            this.lblSetupProxySettings.Text = "Setup proxy settings";
            // 
            // txtAddress
            // 
            this.txtAddress.Enabled = false;
            this.txtAddress.Location = new Point(80, 139);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new Size(301, 20);
            this.txtAddress.TabIndex = 12;
            // 
            // txtPort
            // 
            this.txtPort.Enabled = false;
            this.txtPort.Location = new Point(80, 166);
            this.txtPort.MaxLength = 10;
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new Size(301, 20);
            this.txtPort.TabIndex = 13;
            this.txtPort.KeyPress += new KeyPressEventHandler(this.txtPort_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Enabled = false;
            this.label2.Location = new Point(21, 167);
            this.label2.Name = "label2";
            this.label2.Size = new Size(29, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Port:";
            // 
            // chAuthentication
            // 
            this.chAuthentication.AutoSize = true;
            this.chAuthentication.Location = new Point(21, 230);
            this.chAuthentication.Name = "chAuthentication";
            this.chAuthentication.Size = new Size(115, 17);
            this.chAuthentication.TabIndex = 15;
            this.chAuthentication.Text = "Use authentication";
            this.chAuthentication.UseVisualStyleBackColor = true;
            this.chAuthentication.CheckedChanged += new EventHandler(this.chAuthentication_CheckedChanged);
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Enabled = false;
            this.lblUser.Location = new Point(21, 289);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new Size(32, 13);
            this.lblUser.TabIndex = 19;
            this.lblUser.Text = "User:";
            // 
            // txtUser
            // 
            this.txtUser.Enabled = false;
            this.txtUser.Location = new Point(80, 282);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new Size(301, 20);
            this.txtUser.TabIndex = 18;
            // 
            // txtDomain
            // 
            this.txtDomain.Enabled = false;
            this.txtDomain.Location = new Point(80, 255);
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new Size(301, 20);
            this.txtDomain.TabIndex = 17;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Enabled = false;
            this.label4.Location = new Point(21, 259);
            this.label4.Name = "label4";
            this.label4.Size = new Size(46, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Domain:";
            // 
            // txtPassword
            // 
            this.txtPassword.Enabled = false;
            this.txtPassword.Location = new Point(80, 308);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(301, 20);
            this.txtPassword.TabIndex = 20;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Enabled = false;
            this.lblPassword.Location = new Point(21, 315);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(56, 13);
            this.lblPassword.TabIndex = 21;
            this.lblPassword.Text = "Password:";
            // 
            // btnOk
            // 
            this.btnOk.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Location = new Point(227, 335);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 22;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new Point(308, 335);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "ProxySettings.png");
            // 
            // pBProxySettings
            // 
            this.pBProxySettings.Location = new Point(12, 9);
            this.pBProxySettings.Name = "pBProxySettings";
            this.pBProxySettings.Size = new Size(48, 48);
            this.pBProxySettings.TabIndex = 24;
            this.pBProxySettings.TabStop = false;
            // 
            // lblPAC
            // 
            this.lblPAC.AutoSize = true;
            this.lblPAC.Enabled = false;
            this.lblPAC.Location = new Point(22, 193);
            this.lblPAC.Name = "lblPAC";
            this.lblPAC.Size = new Size(53, 13);
            this.lblPAC.TabIndex = 25;
            this.lblPAC.Text = "PAC URI:";
            // 
            // txtPACURI
            // 
            this.txtPACURI.Enabled = false;
            this.txtPACURI.Location = new Point(80, 193);
            this.txtPACURI.Name = "txtPACURI";
            this.txtPACURI.Size = new Size(301, 20);
            this.txtPACURI.TabIndex = 26;
            // 
            // ProxySettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(386, 365);
            this.Controls.Add(this.txtPACURI);
            this.Controls.Add(this.lblPAC);
            this.Controls.Add(this.pBProxySettings);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chAuthentication);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.lblSetupProxySettings);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbManualProxy);
            this.Controls.Add(this.rbAutodetect);
            this.Controls.Add(this.rbDonotuseProxy);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProxySettings";
            this.Text = "Proxy Settings";
            this.TopMost = true;
            this.Load += new EventHandler(this.ProxySettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pBProxySettings)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
