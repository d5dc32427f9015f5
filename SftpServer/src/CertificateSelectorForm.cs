/*
 * A Windows Forms dialog lets the user pick a certificate or key from the current-user or
 * local-machine stores, a PFX, PEM or PPK file, a public key or certificate file or pasted data,
 * or an SSH public key. The form is the listener for its CertificateManager: the manager's List*
 * calls fire FireStoreList and FireCertList back into the form, which fill the storeNames and
 * certificates buffers that ListStores and ListCertificates copy into combos and list views and
 * then empty. The chosen entry lives in currentCertificate, set by list clicks, SelectCertificate
 * or the Show* methods and read through GetCurrentCertificate. SetCurrentCertificate works the
 * other way, switching to the matching tab and rebuilding its contents from a saved entry. OK
 * starts disabled and is enabled only when one of these paths produces a selection.
 */
namespace SftpServer
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;

	/// <summary>
	/// Only the store-list and certificate-list callbacks of ICertificateListener do any work; the
	/// chain, key-list and error callbacks are empty.
	/// </summary>
	class CertificateSelectorForm: Form, ICertificateListener
	{
		/// <summary>
		/// Null means nothing is selected. Switching tabs does not reset it, so it can still hold
		/// an entry from a tab the user has left.
		/// </summary>
		private CertificateEntry2 currentCertificate = null;
		/// <summary>
		/// Created in the constructor with this form as its listener. OpenStore sets its store
		/// type, name and key container, and those settings drive ListStoreContents and the entries
		/// FireCertList builds.
		/// </summary>
		private CertificateManager certManager = null;
		/// <summary>
		/// Used only by the change-user button, and reset there when a change fails.
		/// </summary>
		private UserAccountManager userManager = null;
		/// <summary>
		/// Scratch buffer that FireCertList fills while ListCertificates is enumerating; it is
		/// empty before and after each listing.
		/// </summary>
		private ArrayList certificates = new ArrayList();
		/// <summary>
		/// Scratch buffer that FireStoreList fills while ListStores is enumerating; it is empty
		/// before and after each enumeration.
		/// </summary>
		private ArrayList storeNames = new ArrayList();
		protected System.Windows.Forms.CheckBox ShowPasswordCheck;
		/// <summary>
		/// The invariant culture makes the MMM month abbreviation in expiration dates parse the
		/// same way on every machine, for example "Mar" in "05-Mar-2024 13:00:00".
		/// </summary>
		private static System.IFormatProvider formatProvider = System.Globalization.CultureInfo.InvariantCulture;
		/// <summary>
		/// Fixed at construction. It decides which tabs remain, whether FireCertList skips entries
		/// without a private key, and which filter the PEM browse dialog uses.
		/// </summary>
		private bool privateKeyMode = false;
		protected System.Windows.Forms.Button CancelDialogButton;
		protected System.Windows.Forms.Button OkButton;
		protected System.Windows.Forms.Button ClearButton;
		protected System.Windows.Forms.TabControl CertTabs;
		protected System.Windows.Forms.TabPage SystemStoreTab;
		protected System.Windows.Forms.TabPage UserStoreTab;
		protected System.Windows.Forms.TabPage PfxTab;
		protected System.Windows.Forms.TabPage PemTab;
		protected System.Windows.Forms.TabPage PpkTab;
		protected System.Windows.Forms.TabPage PublicKeyTab;
		protected System.Windows.Forms.TabPage SshTab;
		protected System.Windows.Forms.GroupBox SystemStoreGroup;
		protected System.Windows.Forms.GroupBox SystemCertificatesGroup;
		protected System.Windows.Forms.ComboBox SystemStoreCombo;
		protected System.Windows.Forms.ListView SystemCertList;
		protected System.Windows.Forms.ColumnHeader SystemIssuedToHeader;
		protected System.Windows.Forms.ColumnHeader SystemIssuedByHeader;
		protected System.Windows.Forms.ColumnHeader SystemExpirationHeader;
		protected System.Windows.Forms.GroupBox UserCertificatesGroup;
		protected System.Windows.Forms.ListView UserCertList;
		protected System.Windows.Forms.ColumnHeader UserIssuedToHeader;
		protected System.Windows.Forms.ColumnHeader UserIssuedByHeader;
		protected System.Windows.Forms.ColumnHeader UserExpirationHeader;
		protected System.Windows.Forms.GroupBox UserStoreGroup;
		protected System.Windows.Forms.ComboBox UserStoreCombo;
		protected System.Windows.Forms.GroupBox UserAccountGroup;
		protected System.Windows.Forms.GroupBox PfxCertificatesGroup;
		protected System.Windows.Forms.ListView PfxCertList;
		protected System.Windows.Forms.ColumnHeader PfxIssuedToHeader;
		protected System.Windows.Forms.ColumnHeader PfxIssuedByHeader;
		protected System.Windows.Forms.ColumnHeader PfxExpirationHeader;
		protected System.Windows.Forms.GroupBox PfxFileGroup;
		protected System.Windows.Forms.Button PfxOpenButton;
		protected System.Windows.Forms.GroupBox PemKeyGroup;
		protected System.Windows.Forms.TextBox PemKeyText;
		protected System.Windows.Forms.GroupBox PpkKeyGroup;
		protected System.Windows.Forms.TextBox PpkKeyText;
		protected System.Windows.Forms.TextBox PfxPathBox;
		protected System.Windows.Forms.GroupBox PublicKeyDataGroup;
		protected System.Windows.Forms.TextBox PublicKeyText;
		protected System.Windows.Forms.GroupBox PublicKeyGroup;
		protected System.Windows.Forms.Button PublicKeyOpenButton;
		protected System.Windows.Forms.Button PublicKeyBrowseButton;
		protected System.Windows.Forms.TextBox PublicKeyPathBox;
		protected System.Windows.Forms.OpenFileDialog FileDialog;
		protected System.Windows.Forms.Label CurrentUserLabel;
		protected System.Windows.Forms.Button ChangeUserButton;
		protected System.Windows.Forms.Label PfxPasswordLabel;
		protected System.Windows.Forms.TextBox PfxPasswordBox;
		protected System.Windows.Forms.Label PfxLocationLabel;
		protected System.Windows.Forms.GroupBox PemFileGroup;
		protected System.Windows.Forms.Label PemPasswordLabel;
		protected System.Windows.Forms.TextBox PemPasswordBox;
		protected System.Windows.Forms.Label PemLocationLabel;
		protected System.Windows.Forms.Button PemOpenButton;
		protected System.Windows.Forms.TextBox PemPathBox;
		protected System.Windows.Forms.Button PemBrowseButton;
		protected System.Windows.Forms.GroupBox PpkFileGroup;
		protected System.Windows.Forms.Label PpkPasswordLabel;
		protected System.Windows.Forms.TextBox PpkPasswordBox;
		protected System.Windows.Forms.Label PpkLocationLabel;
		protected System.Windows.Forms.Button PpkOpenButton;
		protected System.Windows.Forms.TextBox PpkPathBox;
		protected System.Windows.Forms.Button PpkBrowseButton;
		protected System.Windows.Forms.GroupBox SshKeyDataGroup;
		protected System.Windows.Forms.TextBox SshKeyText;
		protected System.Windows.Forms.GroupBox SshKeyGroup;
		protected System.Windows.Forms.Button SshOpenButton;
		protected System.Windows.Forms.Button SshBrowseButton;
		protected System.Windows.Forms.TextBox SshPathBox;
		/// <summary>
		/// Returned by Resources and handed to the user change dialog.
		/// </summary>
		private System.Resources.ResourceManager resourceManager;

		// Returns the date part as a short date string
		private static string FormatDate(string date)
		{
			// Expects a date in the format "dd-MMM-yyyy HH:mm:ss"
			return DateTime.ParseExact(date, "dd-MMM-yyyy HH:mm:ss", formatProvider).ToShortDateString();
		}

		/// <summary>
		/// Opens the dialog in public key or certificate mode, with privateKeyMode false.
		/// </summary>
		public CertificateSelectorForm(): this(false) {}

		public CertificateSelectorForm(bool privateKeyMode)
		{
			this.privateKeyMode = privateKeyMode;
			this.InitializeComponent();
			// The manager has to exist before any tab is selected below, because selecting a store
			// tab enumerates stores through it.
			this.certManager = new CertificateManager(this, this);
			this.userManager = new UserAccountManager();
			if (this.privateKeyMode)
			{
				// Overrides the name and title that InitializeComponent set for the public key
				// variant.
				this.Name = "PrivateKeySelectorForm";
				this.Text = "Select a Private Key";
				// In private key mode the public-only tabs are removed so only sources that can
				// carry a private key remain.
				this.CertTabs.TabPages.Remove(this.PublicKeyTab);
				this.CertTabs.TabPages.Remove(this.SshTab);
			}
			// OnTabChanged is called directly because setting SelectedTab may not raise
			// SelectedIndexChanged during construction, and the user store list must still be
			// filled.
			this.CertTabs.SelectedTab = this.UserStoreTab;
			// If setting SelectedTab did raise the event, the user stores are simply enumerated
			// again. ListStores clears the combo before refilling it, so no names are duplicated.
			this.OnTabChanged(null, null);
		}

		/// <summary>
		/// Builds every tab and control with layout suspended, then wires the events. List clicks
		/// go to OnCertificateClick, store combos to the store-changed handlers, Browse buttons and
		/// the PFX Open button to OnBrowseClick, the other Open buttons to OnOpenClick, and the
		/// public and SSH key text boxes to ModifiedChanged handlers. OK and Clear start disabled,
		/// and OK closes the dialog with DialogResult.OK.
		/// </summary>
		private void InitializeComponent()
		{
			this.CancelDialogButton = new System.Windows.Forms.Button();
			this.OkButton = new System.Windows.Forms.Button();
			this.ClearButton = new System.Windows.Forms.Button();
			this.FileDialog = new System.Windows.Forms.OpenFileDialog();
			this.CertTabs = new System.Windows.Forms.TabControl();
			this.UserStoreTab = new System.Windows.Forms.TabPage();
			this.UserAccountGroup = new System.Windows.Forms.GroupBox();
			this.CurrentUserLabel = new System.Windows.Forms.Label();
			this.ChangeUserButton = new System.Windows.Forms.Button();
			this.UserCertificatesGroup = new System.Windows.Forms.GroupBox();
			this.UserCertList = new System.Windows.Forms.ListView();
			this.UserIssuedToHeader = new System.Windows.Forms.ColumnHeader();
			this.UserIssuedByHeader = new System.Windows.Forms.ColumnHeader();
			this.UserExpirationHeader = new System.Windows.Forms.ColumnHeader();
			this.UserStoreGroup = new System.Windows.Forms.GroupBox();
			this.UserStoreCombo = new System.Windows.Forms.ComboBox();
			this.SystemStoreTab = new System.Windows.Forms.TabPage();
			this.SystemCertificatesGroup = new System.Windows.Forms.GroupBox();
			this.SystemCertList = new System.Windows.Forms.ListView();
			this.SystemIssuedToHeader = new System.Windows.Forms.ColumnHeader();
			this.SystemIssuedByHeader = new System.Windows.Forms.ColumnHeader();
			this.SystemExpirationHeader = new System.Windows.Forms.ColumnHeader();
			this.SystemStoreGroup = new System.Windows.Forms.GroupBox();
			this.SystemStoreCombo = new System.Windows.Forms.ComboBox();
			this.PfxTab = new System.Windows.Forms.TabPage();
			this.PfxCertificatesGroup = new System.Windows.Forms.GroupBox();
			this.PfxCertList = new System.Windows.Forms.ListView();
			this.PfxIssuedToHeader = new System.Windows.Forms.ColumnHeader();
			this.PfxIssuedByHeader = new System.Windows.Forms.ColumnHeader();
			this.PfxExpirationHeader = new System.Windows.Forms.ColumnHeader();
			this.PfxFileGroup = new System.Windows.Forms.GroupBox();
			this.ShowPasswordCheck = new System.Windows.Forms.CheckBox();
			this.PfxPasswordLabel = new System.Windows.Forms.Label();
			this.PfxPathBox = new System.Windows.Forms.TextBox();
			this.PfxPasswordBox = new System.Windows.Forms.TextBox();
			this.PfxOpenButton = new System.Windows.Forms.Button();
			this.PfxLocationLabel = new System.Windows.Forms.Label();
			this.PemTab = new System.Windows.Forms.TabPage();
			this.PemFileGroup = new System.Windows.Forms.GroupBox();
			this.PemPasswordLabel = new System.Windows.Forms.Label();
			this.PemPasswordBox = new System.Windows.Forms.TextBox();
			this.PemLocationLabel = new System.Windows.Forms.Label();
			this.PemOpenButton = new System.Windows.Forms.Button();
			this.PemPathBox = new System.Windows.Forms.TextBox();
			this.PemBrowseButton = new System.Windows.Forms.Button();
			this.PemKeyGroup = new System.Windows.Forms.GroupBox();
			this.PemKeyText = new System.Windows.Forms.TextBox();
			this.PpkTab = new System.Windows.Forms.TabPage();
			this.PpkFileGroup = new System.Windows.Forms.GroupBox();
			this.PpkPasswordLabel = new System.Windows.Forms.Label();
			this.PpkPasswordBox = new System.Windows.Forms.TextBox();
			this.PpkLocationLabel = new System.Windows.Forms.Label();
			this.PpkOpenButton = new System.Windows.Forms.Button();
			this.PpkPathBox = new System.Windows.Forms.TextBox();
			this.PpkBrowseButton = new System.Windows.Forms.Button();
			this.PpkKeyGroup = new System.Windows.Forms.GroupBox();
			this.PpkKeyText = new System.Windows.Forms.TextBox();
			this.PublicKeyTab = new System.Windows.Forms.TabPage();
			this.PublicKeyDataGroup = new System.Windows.Forms.GroupBox();
			this.PublicKeyText = new System.Windows.Forms.TextBox();
			this.PublicKeyGroup = new System.Windows.Forms.GroupBox();
			this.PublicKeyOpenButton = new System.Windows.Forms.Button();
			this.PublicKeyPathBox = new System.Windows.Forms.TextBox();
			this.PublicKeyBrowseButton = new System.Windows.Forms.Button();
			this.SshTab = new System.Windows.Forms.TabPage();
			this.SshKeyDataGroup = new System.Windows.Forms.GroupBox();
			this.SshKeyText = new System.Windows.Forms.TextBox();
			this.SshKeyGroup = new System.Windows.Forms.GroupBox();
			this.SshOpenButton = new System.Windows.Forms.Button();
			this.SshPathBox = new System.Windows.Forms.TextBox();
			this.SshBrowseButton = new System.Windows.Forms.Button();
			this.CertTabs.SuspendLayout();
			this.UserStoreTab.SuspendLayout();
			this.UserAccountGroup.SuspendLayout();
			this.UserCertificatesGroup.SuspendLayout();
			this.UserStoreGroup.SuspendLayout();
			this.SystemStoreTab.SuspendLayout();
			this.SystemCertificatesGroup.SuspendLayout();
			this.SystemStoreGroup.SuspendLayout();
			this.PfxTab.SuspendLayout();
			this.PfxCertificatesGroup.SuspendLayout();
			this.PfxFileGroup.SuspendLayout();
			this.PemTab.SuspendLayout();
			this.PemFileGroup.SuspendLayout();
			this.PemKeyGroup.SuspendLayout();
			this.PpkTab.SuspendLayout();
			this.PpkFileGroup.SuspendLayout();
			this.PpkKeyGroup.SuspendLayout();
			this.PublicKeyTab.SuspendLayout();
			this.PublicKeyDataGroup.SuspendLayout();
			this.PublicKeyGroup.SuspendLayout();
			this.SshTab.SuspendLayout();
			this.SshKeyDataGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// bCancel
			// 
			this.CancelDialogButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.CancelDialogButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelDialogButton.Location = new System.Drawing.Point(525, 334);
			this.CancelDialogButton.Name = "x";
			this.CancelDialogButton.Size = new System.Drawing.Size(75, 23);
			this.CancelDialogButton.TabIndex = 6;
			this.CancelDialogButton.Text = "Cancel";
			// 
			// bOK
			// 
			this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(444, 334);
			this.OkButton.Name = "A";
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.TabIndex = 5;
			this.OkButton.Text = "OK";
			this.OkButton.Enabled = false;
			// 
			// bClear
			// 
			this.ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.ClearButton.Location = new System.Drawing.Point(12, 334);
			this.ClearButton.Name = "e";
			this.ClearButton.Size = new System.Drawing.Size(75, 23);
			this.ClearButton.TabIndex = 6;
			this.ClearButton.Text = "Clear";
			this.ClearButton.Enabled = false;
			this.ClearButton.Click += new System.EventHandler(this.OnClearClick);
			// 
			// tabControl
			// 
			this.CertTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.CertTabs.Controls.Add(this.SystemStoreTab);
			this.CertTabs.Controls.Add(this.UserStoreTab);
			this.CertTabs.Controls.Add(this.PfxTab);
			this.CertTabs.Controls.Add(this.PemTab);
			this.CertTabs.Controls.Add(this.PpkTab);
			this.CertTabs.Controls.Add(this.PublicKeyTab);
			this.CertTabs.Controls.Add(this.SshTab);
			this.CertTabs.Location = new System.Drawing.Point(12, 12);
			this.CertTabs.Name = "h";
			this.CertTabs.SelectedIndex = 0;
			this.CertTabs.Size = new System.Drawing.Size(588, 316);
			this.CertTabs.TabIndex = 7;
			this.CertTabs.SelectedIndexChanged += new System.EventHandler(this.OnTabChanged);
			// 
			// tpSystemStore
			// 
			this.SystemStoreTab.Controls.Add(this.SystemCertificatesGroup);
			this.SystemStoreTab.Controls.Add(this.SystemStoreGroup);
			this.SystemStoreTab.Location = new System.Drawing.Point(4, 22);
			this.SystemStoreTab.Name = "P";
			this.SystemStoreTab.Size = new System.Drawing.Size(580, 290);
			this.SystemStoreTab.TabIndex = 0;
			this.SystemStoreTab.Text = "System Store";
			// 
			// gpSystemCerts
			// 
			this.SystemCertificatesGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.SystemCertificatesGroup.Controls.Add(this.SystemCertList);
			this.SystemCertificatesGroup.Location = new System.Drawing.Point(3, 55);
			this.SystemCertificatesGroup.Name = "Q";
			this.SystemCertificatesGroup.Size = new System.Drawing.Size(574, 232);
			this.SystemCertificatesGroup.TabIndex = 1;
			this.SystemCertificatesGroup.TabStop = false;
			this.SystemCertificatesGroup.Text = "Certificates";
			// 
			// lvSystemCerts
			// 
			this.SystemCertList.AllowColumnReorder = true;
			this.SystemCertList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SystemCertList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				this.SystemIssuedToHeader,
																				this.SystemIssuedByHeader,
																				this.SystemExpirationHeader});
			this.SystemCertList.Location = new System.Drawing.Point(6, 19);
			this.SystemCertList.Name = "N";
			this.SystemCertList.MultiSelect = false;
			this.SystemCertList.HideSelection = false;
			this.SystemCertList.FullRowSelect = true;
			this.SystemCertList.Size = new System.Drawing.Size(562, 207);
			this.SystemCertList.TabIndex = 0;
			this.SystemCertList.View = System.Windows.Forms.View.Details;
			this.SystemCertList.Click += new System.EventHandler(this.OnCertificateClick);
			// 
			// chSystemCertsIssuedTo
			// 
			this.SystemIssuedToHeader.Text = "Issued To";
			this.SystemIssuedToHeader.Width = 204;
			// 
			// chSystemCertsIssuedBy
			// 
			this.SystemIssuedByHeader.Text = "Issued By";
			this.SystemIssuedByHeader.Width = 204;
			// 
			// chSystemCertsExpirationDate
			// 
			this.SystemExpirationHeader.Text = "Expiration Date";
			this.SystemExpirationHeader.Width = 150;
			// 
			// gpSelectASystemStore
			// 
			this.SystemStoreGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SystemStoreGroup.Controls.Add(this.SystemStoreCombo);
			this.SystemStoreGroup.Location = new System.Drawing.Point(3, 3);
			this.SystemStoreGroup.Name = "R";
			this.SystemStoreGroup.Size = new System.Drawing.Size(574, 46);
			this.SystemStoreGroup.TabIndex = 0;
			this.SystemStoreGroup.TabStop = false;
			this.SystemStoreGroup.Text = "Store";
			// 
			// cbSelectASystemStore
			// 
			this.SystemStoreCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SystemStoreCombo.Location = new System.Drawing.Point(6, 19);
			this.SystemStoreCombo.Name = "U";
			this.SystemStoreCombo.Size = new System.Drawing.Size(562, 21);
			this.SystemStoreCombo.TabIndex = 0;
			this.SystemStoreCombo.SelectedIndexChanged += new System.EventHandler(this.OnSystemStoreChanged);
			// 
			// tpUserStore
			// 
			this.UserStoreTab.Controls.Add(this.UserAccountGroup);
			this.UserStoreTab.Controls.Add(this.UserCertificatesGroup);
			this.UserStoreTab.Controls.Add(this.UserStoreGroup);
			this.UserStoreTab.Location = new System.Drawing.Point(4, 22);
			this.UserStoreTab.Name = "T";
			this.UserStoreTab.Size = new System.Drawing.Size(580, 290);
			this.UserStoreTab.TabIndex = 1;
			this.UserStoreTab.Text = "User Store";
			// 
			// gpUserAccount
			// 
			this.UserAccountGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.UserAccountGroup.Controls.Add(this.CurrentUserLabel);
			this.UserAccountGroup.Controls.Add(this.ChangeUserButton);
			this.UserAccountGroup.Location = new System.Drawing.Point(329, 3);
			this.UserAccountGroup.Name = "wG";
			this.UserAccountGroup.Size = new System.Drawing.Size(248, 46);
			this.UserAccountGroup.TabIndex = 1;
			this.UserAccountGroup.TabStop = false;
			this.UserAccountGroup.Text = "User Account";
			// 
			// lUser
			// 
			this.CurrentUserLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.CurrentUserLabel.Location = new System.Drawing.Point(6, 22);
			this.CurrentUserLabel.Name = "fw";
			this.CurrentUserLabel.Size = new System.Drawing.Size(155, 18);
			this.CurrentUserLabel.TabIndex = 0;
			this.CurrentUserLabel.Text = "Current User";	

			// 
			// bChangeUser
			// 
			this.ChangeUserButton.Location = new System.Drawing.Point(167, 17);
			this.ChangeUserButton.Name = "ff";
			this.ChangeUserButton.Size = new System.Drawing.Size(75, 23);
			this.ChangeUserButton.TabIndex = 1;
			this.ChangeUserButton.Text = "Change...";
			this.ChangeUserButton.Click += new System.EventHandler(this.OnChangeUserClick);
			// 
			// gpUserCerts
			// 
			this.UserCertificatesGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.UserCertificatesGroup.Controls.Add(this.UserCertList);
			this.UserCertificatesGroup.Location = new System.Drawing.Point(3, 55);
			this.UserCertificatesGroup.Name = "wK";
			this.UserCertificatesGroup.Size = new System.Drawing.Size(574, 232);
			this.UserCertificatesGroup.TabIndex = 2;
			this.UserCertificatesGroup.TabStop = false;
			this.UserCertificatesGroup.Text = "Certificates";
			// 
			// lvUserCerts
			// 
			this.UserCertList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.UserCertList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				this.UserIssuedToHeader,
																				this.UserIssuedByHeader,
																				this.UserExpirationHeader});
			this.UserCertList.Location = new System.Drawing.Point(6, 19);
			this.UserCertList.Name = "ww";
			this.UserCertList.MultiSelect = false;
			this.UserCertList.HideSelection = false;
			this.UserCertList.FullRowSelect = true;
			this.UserCertList.Size = new System.Drawing.Size(562, 207);
			this.UserCertList.TabIndex = 0;
			this.UserCertList.View = System.Windows.Forms.View.Details;
			this.UserCertList.Click += new System.EventHandler(this.OnCertificateClick);
			// 
			// chUserCertsIssuedTo
			// 
			this.UserIssuedToHeader.Text = "Issued To";
			this.UserIssuedToHeader.Width = 204;
			// 
			// chUserCertsIssuedBy
			// 
			this.UserIssuedByHeader.Text = "Issued By";
			this.UserIssuedByHeader.Width = 204;
			// 
			// chUserCertsExpirationDate
			// 
			this.UserExpirationHeader.Text = "Expiration Date";
			this.UserExpirationHeader.Width = 150;
			// 
			// gpSelectAUserStore
			// 
			this.UserStoreGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.UserStoreGroup.Controls.Add(this.UserStoreCombo);
			this.UserStoreGroup.Location = new System.Drawing.Point(3, 3);
			this.UserStoreGroup.Name = "wo";
			this.UserStoreGroup.Size = new System.Drawing.Size(320, 46);
			this.UserStoreGroup.TabIndex = 0;
			this.UserStoreGroup.TabStop = false;
			this.UserStoreGroup.Text = "Store";
			// 
			// cbSelectAUserStore
			// 
			this.UserStoreCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.UserStoreCombo.Location = new System.Drawing.Point(6, 19);
			this.UserStoreCombo.Name = "wj";
			this.UserStoreCombo.Size = new System.Drawing.Size(308, 21);
			this.UserStoreCombo.TabIndex = 0;
			this.UserStoreCombo.SelectedIndexChanged += new System.EventHandler(this.OnUserStoreChanged);
			// 
			// tpPfxFile
			// 
			this.PfxTab.Controls.Add(this.PfxCertificatesGroup);
			this.PfxTab.Controls.Add(this.PfxFileGroup);
			this.PfxTab.Location = new System.Drawing.Point(4, 22);
			this.PfxTab.Name = "V";
			this.PfxTab.Size = new System.Drawing.Size(580, 290);
			this.PfxTab.TabIndex = 2;
			this.PfxTab.Text = "PFX File";
			// 
			// gpPfxCerts
			// 
			this.PfxCertificatesGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.PfxCertificatesGroup.Controls.Add(this.PfxCertList);
			this.PfxCertificatesGroup.Location = new System.Drawing.Point(3, 83);
			this.PfxCertificatesGroup.Name = "wx";
			this.PfxCertificatesGroup.Size = new System.Drawing.Size(574, 204);
			this.PfxCertificatesGroup.TabIndex = 1;
			this.PfxCertificatesGroup.TabStop = false;
			this.PfxCertificatesGroup.Text = "Certificates";
			// 
			// lvPfxCerts
			// 
			this.PfxCertList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PfxCertList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				this.PfxIssuedToHeader,
																				this.PfxIssuedByHeader,
																				this.PfxExpirationHeader});
			this.PfxCertList.Location = new System.Drawing.Point(6, 19);
			this.PfxCertList.Name = "wA";
			this.PfxCertList.MultiSelect = false;
			this.PfxCertList.HideSelection = false;
			this.PfxCertList.FullRowSelect = true;
			this.PfxCertList.Size = new System.Drawing.Size(562, 179);
			this.PfxCertList.TabIndex = 0;
			this.PfxCertList.View = System.Windows.Forms.View.Details;
			this.PfxCertList.Click += new System.EventHandler(this.OnCertificateClick);
			// 
			// chPfxCertsIssuedTo
			// 
			this.PfxIssuedToHeader.Text = "Issued To";
			this.PfxIssuedToHeader.Width = 204;
			// 
			// chPfxCertsIssuedBy
			// 
			this.PfxIssuedByHeader.Text = "Issued By";
			this.PfxIssuedByHeader.Width = 204;
			// 
			// chPfxCertsExpirationDate
			// 
			this.PfxExpirationHeader.Text = "Expiration Date";
			this.PfxExpirationHeader.Width = 150;
			// 
			// gpPfxFile
			// 
			this.PfxFileGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PfxFileGroup.Controls.Add(this.ShowPasswordCheck);
			this.PfxFileGroup.Controls.Add(this.PfxPasswordLabel);
			this.PfxFileGroup.Controls.Add(this.PfxPathBox);
			this.PfxFileGroup.Controls.Add(this.PfxPasswordBox);
			this.PfxFileGroup.Controls.Add(this.PfxOpenButton);
			this.PfxFileGroup.Controls.Add(this.PfxLocationLabel);
			this.PfxFileGroup.Location = new System.Drawing.Point(3, 3);
			this.PfxFileGroup.Name = "wT";
			this.PfxFileGroup.Size = new System.Drawing.Size(574, 74);
			this.PfxFileGroup.TabIndex = 0;
			this.PfxFileGroup.TabStop = false;
			this.PfxFileGroup.Text = "PFX File";
			// 
			// CheckBox1
			// 
			this.ShowPasswordCheck.AutoSize = true;
			this.ShowPasswordCheck.Location = new System.Drawing.Point(466, 49);
			this.ShowPasswordCheck.Name = "w";
			this.ShowPasswordCheck.Size = new System.Drawing.Size(102, 17);
			this.ShowPasswordCheck.TabIndex = 5;
			this.ShowPasswordCheck.Text = "Show Password";
			this.ShowPasswordCheck.UseVisualStyleBackColor = true;
			this.ShowPasswordCheck.CheckedChanged += new System.EventHandler(this.OnShowPasswordChanged);
			// 
			// lPfxPassword
			// 
			this.PfxPasswordLabel.Location = new System.Drawing.Point(6, 50);
			this.PfxPasswordLabel.Name = "fd";
			this.PfxPasswordLabel.Size = new System.Drawing.Size(120, 13);
			this.PfxPasswordLabel.TabIndex = 3;
			this.PfxPasswordLabel.Text = "Password (Optional):";
			// 
			// tbPfxPath
			// 
			this.PfxPathBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PfxPathBox.Location = new System.Drawing.Point(132, 18);
			this.PfxPathBox.Name = "wR";
			this.PfxPathBox.Size = new System.Drawing.Size(328, 20);
			this.PfxPathBox.TabIndex = 1;
			// 
			// tbPfxPassword
			// 
			this.PfxPasswordBox.Location = new System.Drawing.Point(132, 47);
			this.PfxPasswordBox.Name = "fm";
			this.PfxPasswordBox.Size = new System.Drawing.Size(328, 20);
			this.PfxPasswordBox.TabIndex = 4;
			this.PfxPasswordBox.UseSystemPasswordChar = true;
			// 
			// bPfxOpen
			// 
			this.PfxOpenButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.PfxOpenButton.Location = new System.Drawing.Point(466, 16);
			this.PfxOpenButton.Name = "wV";
			this.PfxOpenButton.Size = new System.Drawing.Size(75, 23);
			this.PfxOpenButton.TabIndex = 2;
			this.PfxOpenButton.Text = "Open";
			this.PfxOpenButton.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// lPfxPath
			// 
			this.PfxLocationLabel.Location = new System.Drawing.Point(6, 21);
			this.PfxLocationLabel.Name = "fo";
			this.PfxLocationLabel.Size = new System.Drawing.Size(120, 13);
			this.PfxLocationLabel.TabIndex = 0;
			this.PfxLocationLabel.Text = "PFX File Location:";
			// 
			// tpPemFile
			// 
			this.PemTab.Controls.Add(this.PemFileGroup);
			this.PemTab.Controls.Add(this.PemKeyGroup);
			this.PemTab.Location = new System.Drawing.Point(4, 22);
			this.PemTab.Name = "l";
			this.PemTab.Size = new System.Drawing.Size(580, 290);
			this.PemTab.TabIndex = 3;
			this.PemTab.Text = "PEM";
			// 
			// gpPemFile
			// 
			this.PemFileGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PemFileGroup.Controls.Add(this.PemPasswordLabel);
			this.PemFileGroup.Controls.Add(this.PemPasswordBox);
			this.PemFileGroup.Controls.Add(this.PemLocationLabel);
			this.PemFileGroup.Controls.Add(this.PemOpenButton);
			this.PemFileGroup.Controls.Add(this.PemPathBox);
			this.PemFileGroup.Controls.Add(this.PemBrowseButton);
			this.PemFileGroup.Location = new System.Drawing.Point(3, 3);
			this.PemFileGroup.Name = "fj";
			this.PemFileGroup.Size = new System.Drawing.Size(574, 74);
			this.PemFileGroup.TabIndex = 0;
			this.PemFileGroup.TabStop = false;
			this.PemFileGroup.Text = "PEM File";
			// 
			// lPemPassword
			// 
			this.PemPasswordLabel.Location = new System.Drawing.Point(6, 50);
			this.PemPasswordLabel.Name = "fG";
			this.PemPasswordLabel.Size = new System.Drawing.Size(120, 13);
			this.PemPasswordLabel.TabIndex = 3;
			this.PemPasswordLabel.Text = "Password (Optional):";
			// 
			// tbPemPassword
			// 
			this.PemPasswordBox.Location = new System.Drawing.Point(132, 47);
			this.PemPasswordBox.Name = "fx";
			this.PemPasswordBox.Size = new System.Drawing.Size(200, 20);
			this.PemPasswordBox.TabIndex = 4;
			this.PemPasswordBox.UseSystemPasswordChar = true;
			// 
			// lPemPath
			// 
			this.PemLocationLabel.Location = new System.Drawing.Point(6, 21);
			this.PemLocationLabel.Name = "fA";
			this.PemLocationLabel.Size = new System.Drawing.Size(120, 13);
			this.PemLocationLabel.TabIndex = 0;
			this.PemLocationLabel.Text = "PEM File Location:";
			// 
			// bPemOpen
			// 
			this.PemOpenButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.PemOpenButton.Location = new System.Drawing.Point(493, 45);
			this.PemOpenButton.Name = "bPEMOpen";
			this.PemOpenButton.Size = new System.Drawing.Size(75, 23);
			this.PemOpenButton.TabIndex = 5;
			this.PemOpenButton.Text = "Open";
			this.PemOpenButton.Click += new System.EventHandler(this.OnOpenClick);
			// 
			// tbPemPath
			// 
			this.PemPathBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PemPathBox.Location = new System.Drawing.Point(132, 18);
			this.PemPathBox.Name = "fh";
			this.PemPathBox.Size = new System.Drawing.Size(355, 20);
			this.PemPathBox.TabIndex = 1;
			// 
			// bPemBrowse
			// 
			this.PemBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.PemBrowseButton.Location = new System.Drawing.Point(493, 16);
			this.PemBrowseButton.Name = "bPEMBrowse";
			this.PemBrowseButton.Size = new System.Drawing.Size(75, 23);
			this.PemBrowseButton.TabIndex = 2;
			this.PemBrowseButton.Text = "Browse...";
			this.PemBrowseButton.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// gpPemKey
			// 
			this.PemKeyGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PemKeyGroup.Controls.Add(this.PemKeyText);
			this.PemKeyGroup.Location = new System.Drawing.Point(3, 83);
			this.PemKeyGroup.Name = "wl";
			this.PemKeyGroup.Size = new System.Drawing.Size(574, 204);
			this.PemKeyGroup.TabIndex = 1;
			this.PemKeyGroup.TabStop = false;
			this.PemKeyGroup.Text = "PEM-Encoded Key";
			// 
			// tbPemData
			// 
			this.PemKeyText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PemKeyText.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.PemKeyText.Location = new System.Drawing.Point(6, 19);
			this.PemKeyText.Multiline = true;
			this.PemKeyText.Name = "ws";
			this.PemKeyText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.PemKeyText.Size = new System.Drawing.Size(562, 179);
			this.PemKeyText.TabIndex = 0;
			// 
			// tpPpkFile
			// 
			this.PpkTab.Controls.Add(this.PpkFileGroup);
			this.PpkTab.Controls.Add(this.PpkKeyGroup);
			this.PpkTab.Location = new System.Drawing.Point(4, 22);
			this.PpkTab.Name = "s";
			this.PpkTab.Size = new System.Drawing.Size(580, 290);
			this.PpkTab.TabIndex = 3;
			this.PpkTab.Text = "PPK";
			// 
			// gpPpkFile
			// 
			this.PpkFileGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PpkFileGroup.Controls.Add(this.PpkPasswordLabel);
			this.PpkFileGroup.Controls.Add(this.PpkPasswordBox);
			this.PpkFileGroup.Controls.Add(this.PpkLocationLabel);
			this.PpkFileGroup.Controls.Add(this.PpkOpenButton);
			this.PpkFileGroup.Controls.Add(this.PpkPathBox);
			this.PpkFileGroup.Controls.Add(this.PpkBrowseButton);
			this.PpkFileGroup.Location = new System.Drawing.Point(3, 3);
			this.PpkFileGroup.Name = "fT";
			this.PpkFileGroup.Size = new System.Drawing.Size(574, 74);
			this.PpkFileGroup.TabIndex = 0;
			this.PpkFileGroup.TabStop = false;
			this.PpkFileGroup.Text = "PPK File";
			// 
			// lPpkPassword
			// 
			this.PpkPasswordLabel.Location = new System.Drawing.Point(6, 50);
			this.PpkPasswordLabel.Name = "fV";
			this.PpkPasswordLabel.Size = new System.Drawing.Size(120, 13);
			this.PpkPasswordLabel.TabIndex = 3;
			this.PpkPasswordLabel.Text = "Password (Optional):";
			// 
			// tbPpkPassword
			// 
			this.PpkPasswordBox.Location = new System.Drawing.Point(132, 47);
			this.PpkPasswordBox.Name = "fl";
			this.PpkPasswordBox.Size = new System.Drawing.Size(200, 20);
			this.PpkPasswordBox.TabIndex = 4;
			this.PpkPasswordBox.UseSystemPasswordChar = true;
			// 
			// lPpkPath
			// 
			this.PpkLocationLabel.Location = new System.Drawing.Point(6, 21);
			this.PpkLocationLabel.Name = "fs";
			this.PpkLocationLabel.Size = new System.Drawing.Size(120, 13);
			this.PpkLocationLabel.TabIndex = 0;
			this.PpkLocationLabel.Text = "PPK File Location:";
			// 
			// bPPKOpen
			// 
			this.PpkOpenButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.PpkOpenButton.Location = new System.Drawing.Point(493, 45);
			this.PpkOpenButton.Name = "bPPKOpen";
			this.PpkOpenButton.Size = new System.Drawing.Size(75, 23);
			this.PpkOpenButton.TabIndex = 5;
			this.PpkOpenButton.Text = "Open";
			this.PpkOpenButton.Click += new System.EventHandler(this.OnOpenClick);
			// 
			// tbPpkPath
			// 
			this.PpkPathBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PpkPathBox.Location = new System.Drawing.Point(132, 18);
			this.PpkPathBox.Name = "fB";
			this.PpkPathBox.Size = new System.Drawing.Size(355, 20);
			this.PpkPathBox.TabIndex = 1;
			// 
			// bPpkBrowse
			// 
			this.PpkBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.PpkBrowseButton.Location = new System.Drawing.Point(493, 16);
			this.PpkBrowseButton.Name = "bPPKBrowse";
			this.PpkBrowseButton.Size = new System.Drawing.Size(75, 23);
			this.PpkBrowseButton.TabIndex = 2;
			this.PpkBrowseButton.Text = "Browse...";
			this.PpkBrowseButton.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// gpPpkKey
			// 
			this.PpkKeyGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PpkKeyGroup.Controls.Add(this.PpkKeyText);
			this.PpkKeyGroup.Location = new System.Drawing.Point(3, 83);
			this.PpkKeyGroup.Name = "wc";
			this.PpkKeyGroup.Size = new System.Drawing.Size(574, 204);
			this.PpkKeyGroup.TabIndex = 1;
			this.PpkKeyGroup.TabStop = false;
			this.PpkKeyGroup.Text = "PEM-Encoded Key";
			// 
			// tbPpkData
			// 
			this.PpkKeyText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PpkKeyText.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.PpkKeyText.Location = new System.Drawing.Point(6, 19);
			this.PpkKeyText.Multiline = true;
			this.PpkKeyText.Name = "wB";
			this.PpkKeyText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.PpkKeyText.Size = new System.Drawing.Size(562, 179);
			this.PpkKeyText.TabIndex = 0;
			// 
			// tpPubKeyData
			// 
			this.PublicKeyTab.Controls.Add(this.PublicKeyDataGroup);
			this.PublicKeyTab.Controls.Add(this.PublicKeyGroup);
			this.PublicKeyTab.Location = new System.Drawing.Point(4, 22);
			this.PublicKeyTab.Name = "c";
			this.PublicKeyTab.Size = new System.Drawing.Size(580, 290);
			this.PublicKeyTab.TabIndex = 4;
			this.PublicKeyTab.Text = "Public Key / Certificate";
			// 
			// gpPubData
			// 
			this.PublicKeyDataGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PublicKeyDataGroup.Controls.Add(this.PublicKeyText);
			this.PublicKeyDataGroup.Location = new System.Drawing.Point(3, 55);
			this.PublicKeyDataGroup.Name = "wQ";
			this.PublicKeyDataGroup.Size = new System.Drawing.Size(574, 232);
			this.PublicKeyDataGroup.TabIndex = 1;
			this.PublicKeyDataGroup.TabStop = false;
			this.PublicKeyDataGroup.Text = "Public Key Data";
			// 
			// tbPubData
			// 
			this.PublicKeyText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PublicKeyText.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PublicKeyText.Location = new System.Drawing.Point(6, 19);
			this.PublicKeyText.Multiline = true;
			this.PublicKeyText.Name = "wU";
			this.PublicKeyText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.PublicKeyText.Size = new System.Drawing.Size(562, 207);
			this.PublicKeyText.TabIndex = 0;
			this.PublicKeyText.ModifiedChanged += new System.EventHandler(this.OnPublicKeyModified);
			// 
			// gpPubPath
			// 
			this.PublicKeyGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PublicKeyGroup.Controls.Add(this.PublicKeyOpenButton);
			this.PublicKeyGroup.Controls.Add(this.PublicKeyPathBox);
			this.PublicKeyGroup.Controls.Add(this.PublicKeyBrowseButton);
			this.PublicKeyGroup.Location = new System.Drawing.Point(3, 3);
			this.PublicKeyGroup.Name = "wN";
			this.PublicKeyGroup.Size = new System.Drawing.Size(574, 46);
			this.PublicKeyGroup.TabIndex = 0;
			this.PublicKeyGroup.TabStop = false;
			this.PublicKeyGroup.Text = "Public Key";
			// 
			// bPubOpen
			// 
			this.PublicKeyOpenButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.PublicKeyOpenButton.Location = new System.Drawing.Point(493, 17);
			this.PublicKeyOpenButton.Name = "wi";
			this.PublicKeyOpenButton.Size = new System.Drawing.Size(75, 23);
			this.PublicKeyOpenButton.TabIndex = 2;
			this.PublicKeyOpenButton.Text = "Open";
			this.PublicKeyOpenButton.Click += new System.EventHandler(this.OnOpenClick);
			// 
			// tbPubPath
			// 
			this.PublicKeyPathBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.PublicKeyPathBox.Location = new System.Drawing.Point(6, 19);
			this.PublicKeyPathBox.Name = "wZ";
			this.PublicKeyPathBox.Size = new System.Drawing.Size(400, 20);
			this.PublicKeyPathBox.TabIndex = 0;
			// 
			// bPubBrowse
			// 
			this.PublicKeyBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.PublicKeyBrowseButton.Location = new System.Drawing.Point(412, 17);
			this.PublicKeyBrowseButton.Name = "wY";
			this.PublicKeyBrowseButton.Size = new System.Drawing.Size(75, 23);
			this.PublicKeyBrowseButton.TabIndex = 1;
			this.PublicKeyBrowseButton.Text = "Browse...";
			this.PublicKeyBrowseButton.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// tpSSHPubKey
			// 
			this.SshTab.Controls.Add(this.SshKeyGroup);
			this.SshTab.Controls.Add(this.SshKeyDataGroup);
			this.SshTab.Location = new System.Drawing.Point(4, 22);
			this.SshTab.Name = "B";
			this.SshTab.Size = new System.Drawing.Size(580, 290);
			this.SshTab.TabIndex = 5;
			this.SshTab.Text = "SSH Public Key";
			// 
			// gpSSHPubKeyData
			// 
			this.SshKeyDataGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SshKeyDataGroup.Controls.Add(this.SshKeyText);
			this.SshKeyDataGroup.Location = new System.Drawing.Point(3, 55);
			this.SshKeyDataGroup.Name = "fQ";
			this.SshKeyDataGroup.Size = new System.Drawing.Size(574, 232);
			this.SshKeyDataGroup.TabIndex = 1;
			this.SshKeyDataGroup.TabStop = false;
			this.SshKeyDataGroup.Text = "SSH Public Key Data";
			// 
			// tbSSHPubKeyData
			// 
			this.SshKeyText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SshKeyText.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.SshKeyText.Location = new System.Drawing.Point(6, 19);
			this.SshKeyText.Multiline = true;
			this.SshKeyText.Name = "fU";
			this.SshKeyText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.SshKeyText.Size = new System.Drawing.Size(562, 207);
			this.SshKeyText.TabIndex = 0;
			this.SshKeyText.ModifiedChanged += new System.EventHandler(this.OnSshKeyModified);
			// 
			// gpSSHPubKeyPath
			// 
			this.SshKeyGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SshKeyGroup.Controls.Add(this.SshOpenButton);
			this.SshKeyGroup.Controls.Add(this.SshPathBox);
			this.SshKeyGroup.Controls.Add(this.SshBrowseButton);
			this.SshKeyGroup.Location = new System.Drawing.Point(3, 3);
			this.SshKeyGroup.Name = "fN";
			this.SshKeyGroup.Size = new System.Drawing.Size(574, 46);
			this.SshKeyGroup.TabIndex = 0;
			this.SshKeyGroup.TabStop = false;
			this.SshKeyGroup.Text = "SSH Public Key";
			// 
			// bSSHPubKeyOpen
			// 
			this.SshOpenButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.SshOpenButton.Location = new System.Drawing.Point(493, 17);
			this.SshOpenButton.Name = "fi";
			this.SshOpenButton.Size = new System.Drawing.Size(75, 23);
			this.SshOpenButton.TabIndex = 2;
			this.SshOpenButton.Text = "Open";
			this.SshOpenButton.Click += new System.EventHandler(this.OnOpenClick);
			// 
			// tbSSHPubKeyPath
			// 
			this.SshPathBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.SshPathBox.Location = new System.Drawing.Point(6, 19);
			this.SshPathBox.Name = "fZ";
			this.SshPathBox.Size = new System.Drawing.Size(400, 20);
			this.SshPathBox.TabIndex = 0;
			// 
			// bSSHPubKeyBrowse
			// 
			this.SshBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.SshBrowseButton.Location = new System.Drawing.Point(412, 17);
			this.SshBrowseButton.Name = "fY";
			this.SshBrowseButton.Size = new System.Drawing.Size(75, 23);
			this.SshBrowseButton.TabIndex = 1;
			this.SshBrowseButton.Text = "Browse...";
			this.SshBrowseButton.Click += new System.EventHandler(this.OnBrowseClick);
			// 
			// CertForm
			// 
			this.AcceptButton = this.OkButton;
			this.CancelButton = this.CancelDialogButton;
			this.ClientSize = new System.Drawing.Size(612, 369);
			this.Controls.Add(this.CertTabs);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.ClearButton);
			this.Controls.Add(this.CancelDialogButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "CertificateSelectorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select a Public Key or Certificate";
			this.CertTabs.ResumeLayout(false);
			this.UserStoreTab.ResumeLayout(false);
			this.UserAccountGroup.ResumeLayout(false);
			this.UserCertificatesGroup.ResumeLayout(false);
			this.UserStoreGroup.ResumeLayout(false);
			this.SystemStoreTab.ResumeLayout(false);
			this.SystemCertificatesGroup.ResumeLayout(false);
			this.SystemStoreGroup.ResumeLayout(false);
			this.PfxTab.ResumeLayout(false);
			this.PfxCertificatesGroup.ResumeLayout(false);
			this.PfxFileGroup.ResumeLayout(false);
			this.PfxFileGroup.PerformLayout();
			this.PemTab.ResumeLayout(false);
			this.PemFileGroup.ResumeLayout(false);
			this.PemFileGroup.PerformLayout();
			this.PemKeyGroup.ResumeLayout(false);
			this.PemKeyGroup.PerformLayout();
			this.PpkTab.ResumeLayout(false);
			this.PpkFileGroup.ResumeLayout(false);
			this.PpkFileGroup.PerformLayout();
			this.PpkKeyGroup.ResumeLayout(false);
			this.PpkKeyGroup.PerformLayout();
			this.PublicKeyTab.ResumeLayout(false);
			this.PublicKeyDataGroup.ResumeLayout(false);
			this.PublicKeyDataGroup.PerformLayout();
			this.PublicKeyGroup.ResumeLayout(false);
			this.PublicKeyGroup.PerformLayout();
			this.SshTab.ResumeLayout(false);
			this.SshKeyDataGroup.ResumeLayout(false);
			this.SshKeyDataGroup.PerformLayout();
			this.SshKeyGroup.ResumeLayout(false);
			this.SshKeyGroup.PerformLayout();
			this.ResumeLayout(false);
		}

		// Clear the current selection
		private void OnClearClick(object sender, EventArgs e)
		{
			// The form state is cleared here but the certificate manager keeps whatever was last
			// passed to SetCertificate, and OK stays as it was.
			this.SystemCertList.SelectedItems.Clear();
			this.UserCertList.SelectedItems.Clear();
			this.PfxCertList.SelectedItems.Clear();
			// Dropping the reference means GetCurrentCertificate returns null until a new
			// selection is made.
			this.currentCertificate = null;
			// Clear stays disabled until list selection or one of the Show* methods enables it
			// again.
			this.ClearButton.Enabled = false;
		}

		// A tab has been selected
		private void OnTabChanged(object sender, EventArgs e)
		{
			// In a designer host no store enumeration runs.
			if (this.DesignMode)
				return;
			// OK is disabled on every tab switch; it is re-enabled only when a selection is made
			// on the new tab. currentCertificate itself is not cleared here.
			this.OkButton.Enabled = false;
			// Tabs are compared by reference. In private key mode the removed public key and SSH
			// tabs can never match here.
			if (this.CertTabs.SelectedTab == this.SystemStoreTab)
			{
				 // Only the two store tabs enumerate on activation; file tabs load only when their
				 // Open or Browse buttons are used.
				 this.ListStores(1, this.SystemStoreCombo);
			}
			else if (this.CertTabs.SelectedTab == this.UserStoreTab)
			{
				// The user label and store list are rebuilt every time this tab is shown, so they
				// are read again after a user change.
				this.InitUserStoreTab();
			}
		}

		/// <summary>
		/// Chain information is not used by this dialog.
		/// </summary>
		void ICertificateListener.FireCertChain(byte[] certEncoded, string certSubject, string certIssuer, string certSerialNumber, int trustStatus, int trustInfo) {}

		// Process each certificate in the list
		void ICertificateListener.FireCertList(byte[] certEncoded, string certSubject, string certIssuer, string certSerialNumber, bool hasPrivateKey)
		{
			// In private key mode only entries that report a private key are collected; otherwise
			// every listed certificate is kept.
			if (!(this.privateKeyMode && !hasPrivateKey))
				this.certificates.Add(new CertificateEntry2(certManager.GetStoreType(), certManager.GetStoreName(), certManager.GetKeyContainer(), certSubject));
		}

		/// <summary>
		/// Key-list callbacks are ignored; certificates reach the form only through FireCertList.
		/// </summary>
		void ICertificateListener.FireKeyList(string keyContainer, int keyType, string algorithm, int keyLength) {}

		/// <summary>
		/// Error callbacks are discarded. The message boxes in this form show only exceptions
		/// caught in the handlers.
		/// </summary>
		void ICertificateListener.FireError(int errorCode, string description)
		{}

		// List of stores fired
		void ICertificateListener.FireStoreList(string certStore)
		{
			// Names are appended in the order the callbacks arrive, and that becomes the combo
			// order. The first name becomes the default store in ListStores.
			this.storeNames.Add(certStore);
		}

		/// <summary>
		/// Returns null after Clear, after the public or SSH key text is emptied, or when no
		/// selection has been made.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		protected CertificateEntry2 GetCurrentCertificate()
		{
			return this.currentCertificate;
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected void SetCurrentCertificate(CertificateEntry2 certificate)
		{
			// Works in two passes. The first switch chooses the tab, OnTabChanged then disables OK
			// and re-enumerates store tabs, and the second switch fills in the tab from the entry.
			// Restoring the selection after the refresh keeps the refresh from undoing it. For
			// example, a type 1 entry switches to System Store, the machine stores are listed, the
			// combo is set to the entry's store name, and the entry is matched by subject.
			try
			{
				// Set the current selection
				if (certificate != null)
				{
					// Store type codes: 0 user store, 1 machine store, 2 PFX, 6 PEM, 14 PPK, 8 and
					// 9 public key, 10 and 13 SSH public key. Unknown codes leave the current tab
					// unchanged.
					switch(certificate.GetStoreType())
					{
						// Selected an User certificate
						case 0:
							this.CertTabs.SelectedTab = this.UserStoreTab;
							break;
						// Selected a System certificate
						case 1:
							this.CertTabs.SelectedTab = this.SystemStoreTab;
							break;
						// Selected a PFX File
						case 2:
							this.CertTabs.SelectedTab = this.PfxTab;
							break;
						// Selected a PEM File
						case 6:
							this.CertTabs.SelectedTab = this.PemTab;
							break;
						// Selected a PPK File
						case 14:
							this.CertTabs.SelectedTab = this.PpkTab;
							break;
						// Selected a Public key
						case 8:
						case 9:
							this.CertTabs.SelectedTab = this.PublicKeyTab;
							break;
						// Selected an SSH Public key
						case 10:
						case 13:
							this.CertTabs.SelectedTab = this.SshTab;
							break;
					}
				}
				else
					this.CertTabs.SelectedTab = this.SystemStoreTab;

				// Refresh the tab display
				this.OnTabChanged(null, null);
				// Initialize the appropriate tab
				if (certificate != null)
				{
					switch(certificate.GetStoreType())
					{
						// User certificate store
						case 0:
							// When the assigned name changes the combo's selection,
							// OnUserStoreChanged reopens and relists that store before
							// SelectCertificate looks for the subject. If the name was already
							// selected, the listing made by ListStores is reused.
							this.UserStoreCombo.SelectedItem = BufferHelper.BytesToString(certificate.GetStore());
							this.SelectCertificate(this.UserCertList, certificate);
							break;
						// System certificate store
						case 1:
							this.SystemStoreCombo.SelectedItem = BufferHelper.BytesToString(certificate.GetStore());
							this.SelectCertificate(this.SystemCertList, certificate);
							break;
						// PFX File
						case 2:
							this.PfxPathBox.Text = BufferHelper.BytesToString(certificate.GetStore());
							// The saved password goes back into the box, so the later reopen and
							// any manual reopen use the same value.
							this.PfxPasswordBox.Text = certificate.GetStorePassword();
							// The PFX file is reopened with the stored password and relisted so
							// the saved entry can be matched by subject.
							this.OpenStore(2, this.PfxPathBox.Text, this.PfxPasswordBox.Text);
							this.ListCertificates(this.PfxCertList);
							this.SelectCertificate(this.PfxCertList, certificate);
							break;
						// PEM file
						case 6:
							// The Show* methods set currentCertificate and enable OK themselves,
							// so these cases need no list matching.
							this.ShowPemKey(certificate);
							break;
						// PPK file
						case 14:
							this.ShowPpkKey(certificate);
							break;
						// Public key
						case 8:
						case 9:
							this.ShowPublicKey(certificate);
							break;
						// SSH Public key
						case 10:
						case 13:
							this.ShowSshKey(certificate);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while restoring a selection is reported but does not close the
				// dialog.
				MessageBox.Show(this, ex.Message, "Error Reloading Certificate", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// Show the current user and list the user stores
		private void InitUserStoreTab()
		{
			string domain;
			string user;
			domain = System.Environment.UserDomainName;
			user = System.Environment.UserName;
			if (domain.Length > 0)
				this.CurrentUserLabel.Text = domain + "\\" + user;
			else
				this.CurrentUserLabel.Text = user;
			this.ListStores(0, this.UserStoreCombo);
		}

		// Enumerate the store names
		private void ListStores(int storeType, ComboBox combo)
		{
			// storeNames is filled by FireStoreList during the List*Stores call below, so it must
			// be empty beforehand and is cleared again afterwards so stale names never leak into
			// the next enumeration.
			this.storeNames.Clear();
			combo.Items.Clear();
			// The store type is set before listing, so the manager's state matches the kind of
			// store being enumerated.
			this.certManager.SetStoreType(storeType);
			// Enumerate stores
			switch (storeType)
			{
				// Only types 0 and 1 enumerate. Any other type leaves storeNames empty and the
				// combo blank.
				case 0:
					this.certManager.ListCurrentUserStores();
					break;
				case 1:
					this.certManager.ListLocalMachineStores();
					break;
			}
			foreach (string storeName in this.storeNames)
				combo.Items.Add(storeName);
			if (combo.Items.Count > 0)
			{
				// Setting SelectedIndex raises SelectedIndexChanged, which opens the first store
				// and lists its certificates. When no stores are reported, nothing is selected and
				// no listing runs.
				combo.SelectedIndex = 0;
			}
			this.storeNames.Clear();
		}

		// Open the given store
		private void OpenStore(int storeType, string storeName, string password)
		{
			// Type, then key container, then name must all be set before ListStoreContents,
			// because that call and FireCertList read them back.
			this.certManager.SetStoreType(storeType);
			// The password is stored in the manager's key container setting. FireCertList copies
			// it into every CertificateEntry2 it builds.
			this.certManager.SetKeyContainer(password);
			this.certManager.SetStoreName(BufferHelper.StringToBytes(storeName));
		}

		// Select User Store
		private void OnUserStoreChanged(object sender, EventArgs e)
		{
			// Selecting an item reopens the store and relists it, so this runs once when
			// ListStores sets SelectedIndex to 0 and again for each user pick.
			this.OpenStore(0, (string)((System.Windows.Forms.ComboBox)sender).SelectedItem, "");
			this.ListCertificates(this.UserCertList);
		}

		// Select System Store
		private void OnSystemStoreChanged(object sender, EventArgs e)
		{
			// The selected item is cast to string because ListStores adds only strings.
			this.OpenStore(1, (string)((System.Windows.Forms.ComboBox)sender).SelectedItem, "");
			this.ListCertificates(this.SystemCertList);
		}

		// List certificates for a given store
		private void ListCertificates(ListView list)
		{
			list.Items.Clear();
			// Focusing the list lets the automatic selection below show as highlighted.
			list.Focus();
			// certificates is filled synchronously by FireCertList while ListStoreContents runs;
			// clearing before and after keeps one store's entries out of another's list.
			this.certificates.Clear();
			// Lists whatever OpenStore last configured, so callers always open a store first.
			this.certManager.ListStoreContents();
			foreach (CertificateEntry2 certificate in this.certificates)
			{
				System.Windows.Forms.ListViewItem item;
				item = new System.Windows.Forms.ListViewItem();
				item.Text = certificate.GetSubject();
				item.SubItems.Add(certificate.GetIssuer());
				// FormatDate throws if the expiration date is not exactly "dd-MMM-yyyy HH:mm:ss",
				// for example "05-Mar-2024 13:00:00" becomes the culture's short date.
				item.SubItems.Add(CertificateSelectorForm.FormatDate(certificate.GetExpirationDate()));
				// The entry is kept in Tag so clicks and SelectCertificate can recover it from the
				// row.
				item.Tag = certificate;
				list.Items.Add(item);
			}
			this.certificates.Clear();
			if (list.Items.Count > 0)
			{
				// The first certificate is selected automatically, which also sets
				// currentCertificate and enables OK and Clear.
				this.SelectCertificate(list, (CertificateEntry2)list.Items[0].Tag);
			}
		}

		// Select certificate in list
		private void OnCertificateClick(object sender, EventArgs e)
		{
			ListView list;
			list = sender as ListView;
			// A click on empty space, with no row selected, changes nothing.
			if (list == null || list.SelectedItems.Count <= 0)
				return;

			this.currentCertificate = (CertificateEntry2)list.SelectedItems[0].Tag;
			// The clicked entry is passed straight to the manager as well as being stored here.
			this.certManager.SetCertificate(this.currentCertificate);
			// Only a mouse click on a list item passes the choice to the certificate manager;
			// SelectCertificate updates currentCertificate without calling SetCertificate.
			this.ClearButton.Enabled = this.OkButton.Enabled = true;
		}

		// Init the selected certificate in the list
		private void SelectCertificate(ListView list, CertificateEntry2 certificate)
		{
			// Any earlier highlight is cleared first. If no row matches, the list shows no
			// selection but currentCertificate and the buttons keep their previous state.
			list.SelectedItems.Clear();
			list.Focus();
			foreach (ListViewItem item in list.Items)
			{
				CertificateEntry2 itemCertificate = (CertificateEntry2)item.Tag;
				// Matching is by subject only, so when several entries share a subject every one
				// is selected in turn and the last match becomes currentCertificate.
				if (BufferHelper.AreEqual(certificate.GetSubject(), itemCertificate.GetSubject()))
				{
					// Setting Focused as well as Selected moves the keyboard cursor to the matched
					// row.
					item.Selected = true;
					item.Focused = true;
					this.currentCertificate = itemCertificate;
					this.ClearButton.Enabled = this.OkButton.Enabled = true;
				}
			}
		}

		// Select a certificate file
		private void OnBrowseClick(object sender, EventArgs e)
		{
			// PEM is the fallback branch, so any other sender wired to this handler is treated as
			// the PEM browse button.
			if (sender == this.PfxOpenButton)
			{
				// Pfx
				if (this.BrowseForFile(this.PfxPathBox, "PFX Files (*.pfx;*.p12)|*.pfx;*.p12"))
				{
					try
					{
						// The first attempt uses whatever is in the password box, which may be
						// empty.
						this.OpenStore(2, this.PfxPathBox.Text, this.PfxPasswordBox.Text);
						this.ListCertificates(this.PfxCertList);
					}
					catch (Exception)
					{
						// Any failure opening the PFX, not only a wrong password, leads to the
						// password prompt.
						this.PromptForPfxPassword();
					}
				}
			}
			else if (sender == this.PublicKeyBrowseButton)
			{
				// Pub key
				this.BrowseForFile(this.PublicKeyPathBox, "Certificate Files (*.cer;*.der)|*.cer;*.der");
			}
			else if (sender == this.SshBrowseButton)
			{
				// SSH Pub key
				this.BrowseForFile(this.SshPathBox, "SSH Public Key Files (*)|*");
			}
			else if (sender == this.PpkBrowseButton)
			{
				// PPK
				this.BrowseForFile(this.PpkPathBox, "PuTTY Private Key Files (*.ppk)|*.ppk");
			}
			else
			{
				// PEM
				if (this.privateKeyMode)
					this.BrowseForFile(this.PemPathBox, "Private Key Files (*.pem;*.priv)|*.pem;*.priv");
				else
					this.BrowseForFile(this.PemPathBox, "Public Key Files (*.pem;*.pub)|*.pem;*.pub|Private Key Files (*.priv)|*.priv");
			}
		}

		// Prompt for a certificate password
		private void PromptForPfxPassword()
		{
			PasswordDialog dialog;
			bool opened;
			// A single dialog instance is reused across retries, so its last password is what gets
			// copied back after the loop.
			dialog = new PasswordDialog();
			opened = false;
			// The prompt repeats until the store opens or the user cancels; a failed attempt
			// simply shows the dialog again.
			while (!opened)
			{
				try
				{
					// The prompt is modal and owned by this form; any result other than OK ends
					// the loop.
					if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog(this))
					{
						this.OpenStore(2, this.PfxPathBox.Text, dialog.GetPassword());
						this.ListCertificates(this.PfxCertList);
						opened = true;
					}
					else
						break;
				}
				catch
				{
					// Any exception from opening or listing counts as a failed attempt and shows
					// the prompt again.
					opened = false;
				}
			}
			// The password box is updated only after a successful open, so a cancelled prompt
			// leaves the earlier text untouched.
			if (opened)
				this.PfxPasswordBox.Text = dialog.GetPassword();
			// The dialog is disposed only once, after the loop, because every retry shows the same
			// instance.
			dialog.Dispose();
		}

		// Select a certificate file
		private bool BrowseForFile(TextBox pathBox, string filter)
		{
			// An "All Files" option is always appended to the caller's filter.
			this.FileDialog.Filter = filter + "|All Files (*.*)|*.*";
			// Shown without an owner. The filter becomes, for example, "PuTTY Private Key Files
			// (*.ppk)|*.ppk|All Files (*.*)|*.*".
			if (this.FileDialog.ShowDialog() == DialogResult.OK)
			{
				// The path box changes only on OK. Only the PFX branch acts on the result; the
				// other tabs read the path later, when Open is clicked.
				pathBox.Text = this.FileDialog.FileName;
				return true;
			}
			return false;
		}

		// Init the PEM Tab
		private void ShowPemKey(CertificateEntry2 certificate)
		{
			this.PemPathBox.Text = BufferHelper.BytesToString(certificate.GetStore());
			this.PemPasswordBox.Text = certificate.GetStorePassword();
			// The key text box is rebuilt from the entry, replacing anything the user had typed.
			this.PemKeyText.Text = certificate.GetPrivateKey();
			string encoded = BufferHelper.BytesToString(certificate.GetEncoded());
			// The encoded part is appended after a line break only when present, so a key without
			// it shows just the private key text.
			if (encoded.Length > 0)
				this.PemKeyText.Text += "\r\n" + encoded;
			this.currentCertificate = certificate;
			this.ClearButton.Enabled = this.OkButton.Enabled = true;
		}

		// Init the PPK tab
		private void ShowPpkKey(CertificateEntry2 certificate)
		{
			this.PpkPathBox.Text = BufferHelper.BytesToString(certificate.GetStore());
			this.PpkPasswordBox.Text = certificate.GetStorePassword();
			this.PpkKeyText.Text = certificate.GetPrivateKey();
			string encoded = BufferHelper.BytesToString(certificate.GetEncoded());
			// Uses the same layout as the PEM tab: the private key text, then the encoded data on
			// a new line when present.
			if (encoded.Length > 0)
				this.PpkKeyText.Text += "\r\n" + encoded;
			this.currentCertificate = certificate;
			this.ClearButton.Enabled = this.OkButton.Enabled = true;
		}

		// Process a change to the public key data
		private void OnPublicKeyModified(object sender, EventArgs e)
		{
			// Modified is true only for user edits; ShowPublicKey resets it, so setting Text from
			// code does not re-enter this handler.
			if (this.PublicKeyText.Modified)
			{
				try
				{
					string data;
					// The pasted text is turned into bytes and parsed as a fresh entry on each
					// user edit that sets Modified. If parsing throws, the error box appears and
					// the previous selection remains.
					data = this.PublicKeyText.Text;
					// Emptying the text clears the selection and disables OK and Clear.
					if (data.Length == 0)
						this.ShowPublicKey(null);
					else
						this.ShowPublicKey(new CertificateEntry2(BufferHelper.StringToBytes(data)));
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, "Error Parsing Public Key Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		// Init the public key tab
		private void ShowPublicKey(CertificateEntry2 certificate)
		{
			if (certificate != null)
			{
				// Type 8 was loaded from a path, so the path and encoded data are shown; other
				// types hold the pasted data in the store field and have no path.
				if (certificate.GetStoreType() == 8)
				{
					// The path box and the data box are both overwritten, so a loaded file
					// replaces any pasted text.
					this.PublicKeyPathBox.Text = BufferHelper.BytesToString(certificate.GetStore());
					this.PublicKeyText.Text = BufferHelper.BytesToString(certificate.GetEncoded());
				}
				else
				{
					// The path is blanked, so a pasted key shows no stale file location.
					this.PublicKeyPathBox.Text = "";
					this.PublicKeyText.Text = BufferHelper.BytesToString(certificate.GetStore());
				}
				this.ClearButton.Enabled = this.OkButton.Enabled = true;
			}
			else
			{
				// A null entry disables OK and Clear, and the line below makes currentCertificate
				// null as well.
				this.ClearButton.Enabled = this.OkButton.Enabled = false;
			}
			// Resetting Modified after assigning Text keeps the programmatic update from looking
			// like a user edit.
			this.PublicKeyText.Modified = false;
			// The field is assigned last, so OK's state and currentCertificate always agree for
			// this tab.
			this.currentCertificate = certificate;
		}

		// Process a change to the SSH public key data
		private void OnSshKeyModified(object sender, EventArgs e)
		{
			if (this.SshKeyText.Modified)
			{
				try
				{
					string data;
					data = this.SshKeyText.Text;
					// Pasted SSH data is built as type 10 with an empty password, while a file
					// opened from the path box is type 13. Both are shown from their encoded
					// bytes.
					if (data.Length == 0)
						this.ShowSshKey(null);
					else
						this.ShowSshKey(new CertificateEntry2(10, BufferHelper.StringToBytes(data), "", "*"));
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, "Error Parsing SSH Public Key Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		// Init the SSH public key tab
		private void ShowSshKey(CertificateEntry2 certificate)
		{
			if (certificate != null)
			{
				// Only the key data box is refreshed; the path box keeps whatever the user
				// entered.
				this.SshKeyText.Text = BufferHelper.BytesToString(certificate.GetEncoded());
				this.ClearButton.Enabled = this.OkButton.Enabled = true;
			}
			else
			{
				this.ClearButton.Enabled = this.OkButton.Enabled = false;
			}
			// Same as the public key tab: clearing Modified stops the code's own Text update from
			// being parsed again.
			this.SshKeyText.Modified = false;
			this.currentCertificate = certificate;
		}

		// Open the selected file
		private void OnOpenClick(object sender, EventArgs e)
		{
			try
			{
				// Each branch builds a new entry from the path and password boxes, then hands it
				// to the matching Show* method, which replaces currentCertificate.
				if (sender == this.PemOpenButton)
				{
					// Opening a file builds a new entry and replaces the current selection; a
					// failure is reported and leaves the previous selection in place.
					this.ShowPemKey(new CertificateEntry2(6, this.PemPathBox.Text, this.PemPasswordBox.Text, "*"));
				}
				else if (sender == this.PpkOpenButton)
				{
					this.ShowPpkKey(new CertificateEntry2(14, this.PpkPathBox.Text, this.PpkPasswordBox.Text, "*"));
				}
				else if (sender == this.PublicKeyOpenButton)
				{
					// Public keys are opened from the path alone; no password or type code is
					// passed.
					this.ShowPublicKey(new CertificateEntry2(this.PublicKeyPathBox.Text));
				}
				else if (sender == this.SshOpenButton)
				{
					// SSH public key files are opened as type 13 with an empty password.
					this.ShowSshKey(new CertificateEntry2(13, this.SshPathBox.Text, "", "*"));
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error Opening File", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// Change the current user
		private void OnChangeUserClick(object sender, EventArgs e)
		{
			try
			{
				UserChangeDialog dialog;
				dialog = new UserChangeDialog();
				// The dialog receives the value from Resources before it is shown.
				dialog.SetResources(this.Resources());
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					// Once the change succeeds, the user tab is rebuilt so the label and store
					// list are read again.
					this.userManager.ChangeUser(dialog.GetUserName(), dialog.GetPassword());
					this.InitUserStoreTab();
				}
			}
			catch (Exception ex)
			{
				// On any failure the user manager is reset before the error is shown.
				this.userManager.Reset();
				// A failure while showing the dialog, changing the user or rebuilding the tab
				// resets the user manager before the error is shown.
				MessageBox.Show(this, ex.Message, "Failed User Change", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// Toggle display of Pfx password
		private void OnShowPasswordChanged(object sender, EventArgs e)
		{
			// Only the PFX password box can be unmasked; the PEM and PPK boxes always stay masked.
			if (sender == this.ShowPasswordCheck)
				this.PfxPasswordBox.UseSystemPasswordChar = !this.ShowPasswordCheck.Checked;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public System.Resources.ResourceManager Resources()
		{
			// Returns the resourceManager field as it stands.
			return this.resourceManager;
		}
	}
}
