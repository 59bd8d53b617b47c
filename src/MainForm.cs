/*
 * Runs the main window of a tool that finds ZigBee networks through a host port, joins one, lists
 * its devices, and sends firmware image files over the air to a chosen device or to the connected
 * dongle. Click handlers start work on the managers under MyZApp.Controller. Results come back as
 * MyZApp events, and each event handler re-posts itself to the UI thread with BeginInvoke before
 * touching controls. Buttons are enabled and disabled to keep the order: network scan, join,
 * device scan, then send image or restart. fJoined, inProgress and fUpgradeProgressForm are the
 * state shared by the click handlers, the events and timerScan.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace ZOAD
{
	/// <summary>
	/// Borderless form whose client area is filled by a NicePanel. The context menu attached to the
	/// form and the panel is the only menu, and it carries Options, Help, About and Exit.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
        private PureComponents.NicePanel.NicePanel nicePanel1;
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private ContextMenu contextMenu1;
        private MenuItem menuItem1;

        /// <summary>
        /// Both scan dialogs are created once and reused for every scan. Each scan opens its dialog
        /// with ShowDialog, and the matching scan-complete handler closes it.
        /// </summary>
        private NetworkScanForm fNetworkScanForm = new NetworkScanForm ( );
        private DeviceScanForm fDeviceScanForm = new DeviceScanForm ( );
        /// <summary>
        /// A new instance is created in SendImg and in UpDongleBTN_Click and disposed when that
        /// method returns. The store-image progress, complete, abort and error handlers act on
        /// whichever instance was assigned last.
        /// </summary>
        private UpgradeProgressForm fUpgradeProgressForm;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor ScanDurationNE;
        public enum UPGRADE_TYPE
        {
            ZPORT = 0,
            DEVICE = 1,
        }

        /// <summary>
        /// True from OnJoinComplete until OnLeaveComplete. It makes JoinNetworkBTN act as Leave and
        /// makes NetworksLV_DoubleClick refuse a second join. It also decides which buttons the
        /// upgrade-end and error handlers re-enable.
        /// </summary>
        private bool fJoined = false;
        private Infragistics.Win.Misc.UltraButton RestartDevBTN;
        private MenuItem MI_HELP;
        private MenuItem MI_ZOAD;
        private MenuItem MI_EXIT;
        private Infragistics.Win.Misc.UltraButton UpDongleBTN;
        /// <summary>
        /// Handed to OptionsForm, and read by ScanForNetworksBTN_Click at every network scan for
        /// the channels to scan.
        /// </summary>
        private Options fOptions = new Options ( );
        private MenuItem MI_OPTIONS;
        private MenuItem menuItem3;
        /// <summary>
        /// Set when a network or device scan starts and cleared by the matching scan-complete
        /// handler. timerScan_Tick reads it to decide whether to keep ticking.
        /// </summary>
        private bool inProgress = false;
        private System.Windows.Forms.Timer timerScan;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private MenuItem MI_PRIREVEX;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private System.Windows.Forms.ListView NetworksLV;
        private System.Windows.Forms.ColumnHeader Channel;
        private System.Windows.Forms.ColumnHeader ID;
        private Infragistics.Win.Misc.UltraButton JoinNetworkBTN;
        private Infragistics.Win.Misc.UltraButton ScanForNetworksBTN;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private System.Windows.Forms.Label NetworkIDLBL;
        private System.Windows.Forms.ListView DevicesLV;
        private System.Windows.Forms.ColumnHeader IEEEAddress;
        private System.Windows.Forms.ColumnHeader NetworkAddress;
        private Infragistics.Win.Misc.UltraButton ScanForDevicesBTN;
        private Infragistics.Win.Misc.UltraButton SendImgBTN;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        /// <summary>
        /// Created with the components container in InitializeComponent, where all its events are
        /// wired to the handlers below. Every network, device and upgrade call goes through its
        /// Controller.
        /// </summary>
        private TI.ZAppLib.ZApp MyZApp;

        public MainForm()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, because MyZApp is created there. If no host port is
            // present, the process exits before the form is ever shown.
            InitializeZArchitect(MyZApp);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns the tooltip manager, the scan timer and MyZApp, because each was
                // constructed with it, so this releases them too.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Perform firmware upgrade to connected dongle", Infragistics.Win.ToolTipImage.Default, "Upgrade Dongle", Infragistics.Win.DefaultableBoolean.True);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo3 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("A list of the available ZigBee networks", Infragistics.Win.ToolTipImage.Default, "ZigBee Networks", Infragistics.Win.DefaultableBoolean.True);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo4 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Join with an available ZigBee network", Infragistics.Win.ToolTipImage.Default, "Join Network", Infragistics.Win.DefaultableBoolean.True);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo5 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Scan for available ZigBee networks", Infragistics.Win.ToolTipImage.Default, "Scan for Networks", Infragistics.Win.DefaultableBoolean.True);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo6 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Perform a firmware upgrade on a ZigBee network device", Infragistics.Win.ToolTipImage.Default, "Restart Device", Infragistics.Win.DefaultableBoolean.True);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo7 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Available devices in the chosen network", Infragistics.Win.ToolTipImage.Default, "Network Devices", Infragistics.Win.DefaultableBoolean.True);
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo8 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Send an Image to a ZigBee network device", Infragistics.Win.ToolTipImage.Default, "Send Image", Infragistics.Win.DefaultableBoolean.True);
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo9 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Scan the network for ZigBee devices", Infragistics.Win.ToolTipImage.Default, "Scan for Devices", Infragistics.Win.DefaultableBoolean.True);
            PureComponents.NicePanel.ContainerImage containerImage1 = new PureComponents.NicePanel.ContainerImage();
            PureComponents.NicePanel.HeaderImage headerImage1 = new PureComponents.NicePanel.HeaderImage();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            PureComponents.NicePanel.HeaderImage headerImage2 = new PureComponents.NicePanel.HeaderImage();
            PureComponents.NicePanel.PanelStyle panelStyle2 = new PureComponents.NicePanel.PanelStyle();
            PureComponents.NicePanel.ContainerStyle containerStyle2 = new PureComponents.NicePanel.ContainerStyle();
            PureComponents.NicePanel.PanelHeaderStyle panelHeaderStyle3 = new PureComponents.NicePanel.PanelHeaderStyle();
            PureComponents.NicePanel.PanelHeaderStyle panelHeaderStyle4 = new PureComponents.NicePanel.PanelHeaderStyle();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.nicePanel1 = new PureComponents.NicePanel.NicePanel();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.UpDongleBTN = new Infragistics.Win.Misc.UltraButton();
            this.NetworksLV = new System.Windows.Forms.ListView();
            this.Channel = new System.Windows.Forms.ColumnHeader();
            this.ID = new System.Windows.Forms.ColumnHeader();
            this.JoinNetworkBTN = new Infragistics.Win.Misc.UltraButton();
            this.ScanForNetworksBTN = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.RestartDevBTN = new Infragistics.Win.Misc.UltraButton();
            this.NetworkIDLBL = new System.Windows.Forms.Label();
            this.DevicesLV = new System.Windows.Forms.ListView();
            this.IEEEAddress = new System.Windows.Forms.ColumnHeader();
            this.NetworkAddress = new System.Windows.Forms.ColumnHeader();
            this.SendImgBTN = new Infragistics.Win.Misc.UltraButton();
            this.ScanForDevicesBTN = new Infragistics.Win.Misc.UltraButton();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.MI_OPTIONS = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.MI_HELP = new System.Windows.Forms.MenuItem();
            this.MI_ZOAD = new System.Windows.Forms.MenuItem();
            this.MI_PRIREVEX = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.MI_EXIT = new System.Windows.Forms.MenuItem();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.MyZApp = new TI.ZAppLib.ZApp(this.components);
            this.ScanDurationNE = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.timerScan = new System.Windows.Forms.Timer(this.components);
            this.nicePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ScanDurationNE)).BeginInit();
            this.SuspendLayout();
            // 
            // nicePanel1
            // 
            this.nicePanel1.BackColor = System.Drawing.Color.Transparent;
            this.nicePanel1.CloseButton = true;
            this.nicePanel1.CollapseButton = false;
            containerImage1.Alignment = System.Drawing.ContentAlignment.BottomRight;
            containerImage1.ClipArt = PureComponents.NicePanel.ImageClipArt.None;
            containerImage1.Image = null;
            containerImage1.Size = PureComponents.NicePanel.ContainerImageSize.Small;
            containerImage1.Transparency = 50;
            this.nicePanel1.ContainerImage = containerImage1;
            this.nicePanel1.ContextMenu = this.contextMenu1;
            this.nicePanel1.Controls.Add(this.ultraTabControl1);
            this.nicePanel1.Controls.Add(this.ultraGroupBox1);
            this.nicePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            headerImage1.ClipArt = PureComponents.NicePanel.ImageClipArt.DragHandle;
            headerImage1.Image = ((System.Drawing.Image)(resources.GetObject("headerImage1.Image")));
            this.nicePanel1.FooterImage = headerImage1;
            this.nicePanel1.FooterText = "Created with Z-Architect ® --- OAD Patent Pending";
            this.nicePanel1.ForeColor = System.Drawing.Color.Black;
            headerImage2.ClipArt = PureComponents.NicePanel.ImageClipArt.DragHandle;
            headerImage2.Image = ((System.Drawing.Image)(resources.GetObject("headerImage2.Image")));
            this.nicePanel1.HeaderImage = headerImage2;
            this.nicePanel1.HeaderText = "Z.O.A.D.";
            this.nicePanel1.IsExpanded = true;
            this.nicePanel1.Location = new System.Drawing.Point(0, 0);
            this.nicePanel1.MinimizeButton = true;
            this.nicePanel1.MouseMoveTarget = PureComponents.NicePanel.MouseMoveTarget.Form;
            this.nicePanel1.Name = "nicePanel1";
            this.nicePanel1.OriginalFooterVisible = true;
            this.nicePanel1.OriginalHeight = 0;
            this.nicePanel1.Size = new System.Drawing.Size(488, 392);
            containerStyle2.BackColor = System.Drawing.Color.CornflowerBlue;
            containerStyle2.BaseColor = System.Drawing.Color.Transparent;
            containerStyle2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(1)), ((System.Byte)(45)), ((System.Byte)(150)));
            containerStyle2.BorderStyle = PureComponents.NicePanel.BorderStyle.Solid;
            containerStyle2.CaptionAlign = PureComponents.NicePanel.CaptionAlign.Left;
            containerStyle2.FadeColor = System.Drawing.Color.FromArgb(((System.Byte)(217)), ((System.Byte)(232)), ((System.Byte)(252)));
            containerStyle2.FillStyle = PureComponents.NicePanel.FillStyle.DiagonalForward;
            containerStyle2.FlashItemBackColor = System.Drawing.Color.Red;
            containerStyle2.FocusItemBackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
            containerStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            containerStyle2.ForeColor = System.Drawing.Color.Black;
            containerStyle2.Shape = PureComponents.NicePanel.Shape.Rounded;
            panelStyle2.ContainerStyle = containerStyle2;
            panelHeaderStyle3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(9)), ((System.Byte)(42)), ((System.Byte)(127)));
            panelHeaderStyle3.ButtonColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(191)), ((System.Byte)(227)));
            panelHeaderStyle3.FadeColor = System.Drawing.Color.FromArgb(((System.Byte)(102)), ((System.Byte)(145)), ((System.Byte)(215)));
            panelHeaderStyle3.FillStyle = PureComponents.NicePanel.FillStyle.Horizontal;
            panelHeaderStyle3.FlashBackColor = System.Drawing.Color.FromArgb(((System.Byte)(243)), ((System.Byte)(122)), ((System.Byte)(1)));
            panelHeaderStyle3.FlashFadeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(159)));
            panelHeaderStyle3.FlashForeColor = System.Drawing.Color.White;
            panelHeaderStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            panelHeaderStyle3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(169)), ((System.Byte)(198)), ((System.Byte)(237)));
            panelHeaderStyle3.Size = PureComponents.NicePanel.PanelHeaderSize.Medium;
            panelStyle2.FooterStyle = panelHeaderStyle3;
            panelHeaderStyle4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(102)), ((System.Byte)(145)), ((System.Byte)(215)));
            panelHeaderStyle4.ButtonColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(191)), ((System.Byte)(227)));
            panelHeaderStyle4.FadeColor = System.Drawing.Color.FromArgb(((System.Byte)(9)), ((System.Byte)(42)), ((System.Byte)(127)));
            panelHeaderStyle4.FillStyle = PureComponents.NicePanel.FillStyle.Vertical;
            panelHeaderStyle4.FlashBackColor = System.Drawing.Color.FromArgb(((System.Byte)(243)), ((System.Byte)(122)), ((System.Byte)(1)));
            panelHeaderStyle4.FlashFadeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(215)), ((System.Byte)(159)));
            panelHeaderStyle4.FlashForeColor = System.Drawing.Color.White;
            panelHeaderStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            panelHeaderStyle4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(215)), ((System.Byte)(230)), ((System.Byte)(251)));
            panelHeaderStyle4.Size = PureComponents.NicePanel.PanelHeaderSize.Medium;
            panelStyle2.HeaderStyle = panelHeaderStyle4;
            this.nicePanel1.Style = panelStyle2;
            this.nicePanel1.TabIndex = 0;
            // 
            // ultraTabControl1
            // 
            appearance5.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ultraTabControl1.Appearance = appearance5;
            this.ultraTabControl1.BackColor = System.Drawing.Color.Transparent;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Location = new System.Drawing.Point(16, 88);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(456, 264);
            this.ultraTabControl1.SupportThemes = false;
            this.ultraTabControl1.TabIndex = 9;
            appearance3.FontData.BoldAsString = "True";
            ultraTab1.ActiveAppearance = appearance3;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Networks";
            appearance4.FontData.BoldAsString = "True";
            ultraTab3.ActiveAppearance = appearance4;
            ultraTab3.TabPage = this.ultraTabPageControl2;
            ultraTab3.Text = "Devices";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab3});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(452, 238);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.UpDongleBTN);
            this.ultraTabPageControl1.Controls.Add(this.NetworksLV);
            this.ultraTabPageControl1.Controls.Add(this.JoinNetworkBTN);
            this.ultraTabPageControl1.Controls.Add(this.ScanForNetworksBTN);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(2, 24);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(452, 238);
            // 
            // UpDongleBTN
            // 
            this.UpDongleBTN.BackColor = System.Drawing.Color.Transparent;
            this.UpDongleBTN.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPButton;
            this.UpDongleBTN.ForeColor = System.Drawing.Color.Black;
            this.UpDongleBTN.Location = new System.Drawing.Point(320, 200);
            this.UpDongleBTN.Name = "UpDongleBTN";
            this.UpDongleBTN.Size = new System.Drawing.Size(112, 23);
            this.UpDongleBTN.SupportThemes = false;
            this.UpDongleBTN.TabIndex = 7;
            this.UpDongleBTN.Text = "Upgrade Dongle";
            ultraToolTipInfo1.Enabled = Infragistics.Win.DefaultableBoolean.True;
            ultraToolTipInfo1.ToolTipText = "Perform firmware upgrade to connected dongle";
            ultraToolTipInfo1.ToolTipTitle = "Upgrade Dongle";
            this.ultraToolTipManager1.SetUltraToolTip(this.UpDongleBTN, ultraToolTipInfo1);
            this.UpDongleBTN.Click += new System.EventHandler(this.UpDongleBTN_Click);
            // 
            // NetworksLV
            // 
            this.NetworksLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Channel,
            this.ID});
            this.NetworksLV.FullRowSelect = true;
            this.NetworksLV.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.NetworksLV.Location = new System.Drawing.Point(110, 36);
            this.NetworksLV.MultiSelect = false;
            this.NetworksLV.Name = "NetworksLV";
            this.NetworksLV.Size = new System.Drawing.Size(230, 150);
            this.NetworksLV.TabIndex = 6;
            ultraToolTipInfo3.Enabled = Infragistics.Win.DefaultableBoolean.True;
            ultraToolTipInfo3.ToolTipText = "A list of the available ZigBee networks";
            ultraToolTipInfo3.ToolTipTitle = "ZigBee Networks";
            this.ultraToolTipManager1.SetUltraToolTip(this.NetworksLV, ultraToolTipInfo3);
            this.NetworksLV.View = System.Windows.Forms.View.Details;
            this.NetworksLV.DoubleClick += new System.EventHandler(this.NetworksLV_DoubleClick);
            // 
            // Channel
            // 
            this.Channel.Text = "Channel";
            this.Channel.Width = 75;
            // 
            // ID
            // 
            this.ID.Text = "Pan ID";
            this.ID.Width = 142;
            // 
            // JoinNetworkBTN
            // 
            this.JoinNetworkBTN.BackColor = System.Drawing.Color.Transparent;
            this.JoinNetworkBTN.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPButton;
            this.JoinNetworkBTN.Enabled = false;
            this.JoinNetworkBTN.ForeColor = System.Drawing.Color.Black;
            this.JoinNetworkBTN.Location = new System.Drawing.Point(168, 200);
            this.JoinNetworkBTN.Name = "JoinNetworkBTN";
            this.JoinNetworkBTN.Size = new System.Drawing.Size(112, 23);
            this.JoinNetworkBTN.SupportThemes = false;
            this.JoinNetworkBTN.TabIndex = 5;
            this.JoinNetworkBTN.Text = "Join Network";
            ultraToolTipInfo4.Enabled = Infragistics.Win.DefaultableBoolean.True;
            ultraToolTipInfo4.ToolTipText = "Join with an available ZigBee network";
            ultraToolTipInfo4.ToolTipTitle = "Join Network";
            this.ultraToolTipManager1.SetUltraToolTip(this.JoinNetworkBTN, ultraToolTipInfo4);
            this.JoinNetworkBTN.Click += new System.EventHandler(this.JoinNetworkBTN_Click);
            // 
            // ScanForNetworksBTN
            // 
            this.ScanForNetworksBTN.BackColor = System.Drawing.Color.Transparent;
            this.ScanForNetworksBTN.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPButton;
            this.ScanForNetworksBTN.ForeColor = System.Drawing.Color.Black;
            this.ScanForNetworksBTN.Location = new System.Drawing.Point(16, 200);
            this.ScanForNetworksBTN.Name = "ScanForNetworksBTN";
            this.ScanForNetworksBTN.Size = new System.Drawing.Size(112, 23);
            this.ScanForNetworksBTN.SupportThemes = false;
            this.ScanForNetworksBTN.TabIndex = 4;
            this.ScanForNetworksBTN.Text = "Scan for Networks";
            ultraToolTipInfo5.Enabled = Infragistics.Win.DefaultableBoolean.True;
            ultraToolTipInfo5.ToolTipText = "Scan for available ZigBee networks";
            ultraToolTipInfo5.ToolTipTitle = "Scan for Networks";
            this.ultraToolTipManager1.SetUltraToolTip(this.ScanForNetworksBTN, ultraToolTipInfo5);
            this.ScanForNetworksBTN.Click += new System.EventHandler(this.ScanForNetworksBTN_Click);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.RestartDevBTN);
            this.ultraTabPageControl2.Controls.Add(this.NetworkIDLBL);
            this.ultraTabPageControl2.Controls.Add(this.DevicesLV);
            this.ultraTabPageControl2.Controls.Add(this.SendImgBTN);
            this.ultraTabPageControl2.Controls.Add(this.ScanForDevicesBTN);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(452, 238);
            // 
            // RestartDevBTN
            // 
            this.RestartDevBTN.BackColor = System.Drawing.Color.Transparent;
            this.RestartDevBTN.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPButton;
            this.RestartDevBTN.Enabled = false;
            this.RestartDevBTN.ForeColor = System.Drawing.Color.Black;
            this.RestartDevBTN.Location = new System.Drawing.Point(320, 200);
            this.RestartDevBTN.Name = "RestartDevBTN";
            this.RestartDevBTN.Size = new System.Drawing.Size(112, 23);
            this.RestartDevBTN.SupportThemes = false;
            this.RestartDevBTN.TabIndex = 11;
            this.RestartDevBTN.Text = "Restart Device";
            ultraToolTipInfo6.Enabled = Infragistics.Win.DefaultableBoolean.True;
            ultraToolTipInfo6.ToolTipText = "Perform a firmware upgrade on a ZigBee network device";
            ultraToolTipInfo6.ToolTipTitle = "Restart Device";
            this.ultraToolTipManager1.SetUltraToolTip(this.RestartDevBTN, ultraToolTipInfo6);
            this.RestartDevBTN.Click += new System.EventHandler(this.RestartDevBTN_Click);
            // 
            // NetworkIDLBL
            // 
            this.NetworkIDLBL.AutoSize = true;
            this.NetworkIDLBL.BackColor = System.Drawing.Color.Transparent;
            this.NetworkIDLBL.ForeColor = System.Drawing.Color.Black;
            this.NetworkIDLBL.Location = new System.Drawing.Point(111, 16);
            this.NetworkIDLBL.Name = "NetworkIDLBL";
            this.NetworkIDLBL.Size = new System.Drawing.Size(113, 16);
            this.NetworkIDLBL.TabIndex = 10;
            this.NetworkIDLBL.Text = "Using Network ID: ----";
            // 
            // DevicesLV
            // 
            this.DevicesLV.AllowDrop = true;
            this.DevicesLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.IEEEAddress,
            this.NetworkAddress});
            this.DevicesLV.FullRowSelect = true;
            this.DevicesLV.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.DevicesLV.HideSelection = false;
            this.DevicesLV.Location = new System.Drawing.Point(110, 36);
            this.DevicesLV.MultiSelect = false;
            this.DevicesLV.Name = "DevicesLV";
            this.DevicesLV.Size = new System.Drawing.Size(230, 150);
            this.DevicesLV.TabIndex = 9;
            ultraToolTipInfo7.Enabled = Infragistics.Win.DefaultableBoolean.True;
            ultraToolTipInfo7.ToolTipText = "Available devices in the chosen network";
            ultraToolTipInfo7.ToolTipTitle = "Network Devices";
            appearance1.BackColor = System.Drawing.Color.AliceBlue;
            ultraToolTipInfo7.ToolTipTitleAppearance = appearance1;
            this.ultraToolTipManager1.SetUltraToolTip(this.DevicesLV, ultraToolTipInfo7);
            this.DevicesLV.View = System.Windows.Forms.View.Details;
            this.DevicesLV.DoubleClick += new System.EventHandler(this.DevicesLV_DoubleClick);
            this.DevicesLV.DragOver += new System.Windows.Forms.DragEventHandler(this.DevicesLV_DragOver);
            this.DevicesLV.DragDrop += new System.Windows.Forms.DragEventHandler(this.DevicesLV_DragDrop);
            this.DevicesLV.DragEnter += new System.Windows.Forms.DragEventHandler(this.DevicesLV_DragEnter);
            // 
            // IEEEAddress
            // 
            this.IEEEAddress.Text = "IEEE Address";
            this.IEEEAddress.Width = 129;
            // 
            // NetworkAddress
            // 
            this.NetworkAddress.Text = "Network Address";
            this.NetworkAddress.Width = 96;
            // 
            // SendImgBTN
            // 
            this.SendImgBTN.BackColor = System.Drawing.Color.Transparent;
            this.SendImgBTN.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPButton;
            this.SendImgBTN.Enabled = false;
            this.SendImgBTN.ForeColor = System.Drawing.Color.Black;
            this.SendImgBTN.Location = new System.Drawing.Point(168, 200);
            this.SendImgBTN.Name = "SendImgBTN";
            this.SendImgBTN.Size = new System.Drawing.Size(112, 23);
            this.SendImgBTN.SupportThemes = false;
            this.SendImgBTN.TabIndex = 8;
            this.SendImgBTN.Text = "Send Image";
            ultraToolTipInfo8.Enabled = Infragistics.Win.DefaultableBoolean.True;
            ultraToolTipInfo8.ToolTipText = "Send an Image to a ZigBee network device";
            ultraToolTipInfo8.ToolTipTitle = "Send Image";
            this.ultraToolTipManager1.SetUltraToolTip(this.SendImgBTN, ultraToolTipInfo8);
            this.SendImgBTN.Click += new System.EventHandler(this.SendImgBTN_Click);
            // 
            // ScanForDevicesBTN
            // 
            this.ScanForDevicesBTN.BackColor = System.Drawing.Color.Transparent;
            this.ScanForDevicesBTN.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPButton;
            this.ScanForDevicesBTN.Enabled = false;
            this.ScanForDevicesBTN.ForeColor = System.Drawing.Color.Black;
            this.ScanForDevicesBTN.Location = new System.Drawing.Point(16, 200);
            this.ScanForDevicesBTN.Name = "ScanForDevicesBTN";
            this.ScanForDevicesBTN.Size = new System.Drawing.Size(112, 23);
            this.ScanForDevicesBTN.SupportThemes = false;
            this.ScanForDevicesBTN.TabIndex = 7;
            this.ScanForDevicesBTN.Text = "Scan for Devices";
            ultraToolTipInfo9.Enabled = Infragistics.Win.DefaultableBoolean.True;
            ultraToolTipInfo9.ToolTipText = "Scan the network for ZigBee devices";
            ultraToolTipInfo9.ToolTipTitle = "Scan for Devices";
            this.ultraToolTipManager1.SetUltraToolTip(this.ScanForDevicesBTN, ultraToolTipInfo9);
            this.ScanForDevicesBTN.Click += new System.EventHandler(this.ScanForDevicesBTN_Click);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MI_OPTIONS,
            this.menuItem1,
            this.MI_HELP,
            this.MI_ZOAD,
            this.MI_PRIREVEX,
            this.menuItem3,
            this.MI_EXIT});
            // 
            // MI_OPTIONS
            // 
            this.MI_OPTIONS.Index = 0;
            this.MI_OPTIONS.Text = "Options...";
            this.MI_OPTIONS.Click += new System.EventHandler(this.MI_OPTIONS_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // MI_HELP
            // 
            this.MI_HELP.Index = 2;
            this.MI_HELP.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.MI_HELP.Text = "Help";
            this.MI_HELP.Click += new System.EventHandler(this.MI_HELP_Click);
            // 
            // MI_ZOAD
            // 
            this.MI_ZOAD.Index = 3;
            this.MI_ZOAD.Text = "About Z.O.A.D....";
            this.MI_ZOAD.Click += new System.EventHandler(this.MI_ZOAD_Click);
            // 
            // MI_PRIREVEX
            // 
            this.MI_PRIREVEX.Index = 4;
            this.MI_PRIREVEX.Text = "Prirevex Web Site";
            this.MI_PRIREVEX.Click += new System.EventHandler(this.MI_PRIREVEX_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 5;
            this.menuItem3.Text = "-";
            // 
            // MI_EXIT
            // 
            this.MI_EXIT.Index = 6;
            this.MI_EXIT.Text = "E&xit";
            this.MI_EXIT.Click += new System.EventHandler(this.MI_EXIT_Click);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.ultraGroupBox1.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Center;
            appearance6.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ultraGroupBox1.ContentAreaAppearance = appearance6;
            this.ultraGroupBox1.Controls.Add(this.pictureBox2);
            this.ultraGroupBox1.Controls.Add(this.pictureBox1);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.ForeColor = System.Drawing.Color.Black;
            this.ultraGroupBox1.Location = new System.Drawing.Point(16, 32);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(456, 48);
            this.ultraGroupBox1.SupportThemes = false;
            this.ultraGroupBox1.TabIndex = 7;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(8, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(48, 32);
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(408, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 32);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // ultraLabel1
            // 
            appearance7.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance7.ForeColor = System.Drawing.Color.MidnightBlue;
            this.ultraLabel1.Appearance = appearance7;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(68, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(320, 27);
            this.ultraLabel1.TabIndex = 5;
            this.ultraLabel1.Text = "Z-Stack Over-the-Air Download";
            this.ultraLabel1.SupportThemes = false;
            // 
            // ultraToolTipManager1
            // 
            appearance8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(217)), ((System.Byte)(232)), ((System.Byte)(252)));
            this.ultraToolTipManager1.Appearance = appearance8;
            this.ultraToolTipManager1.AutoPopDelay = 2500;
            // 
            // ScanDurationNE
            // 
            appearance2.ForeColor = System.Drawing.Color.Black;
            this.ScanDurationNE.Appearance = appearance2;
            this.ScanDurationNE.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.ScanDurationNE.ForeColor = System.Drawing.Color.Black;
            this.ScanDurationNE.Location = new System.Drawing.Point(88, 200);
            this.ScanDurationNE.MaxValue = ((object)(999));
            this.ScanDurationNE.MinValue = ((object)(1));
            this.ScanDurationNE.Name = "ScanDurationNE";
            this.ScanDurationNE.Size = new System.Drawing.Size(56, 21);
            this.ScanDurationNE.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.ScanDurationNE.SupportThemes = false;
            this.ScanDurationNE.TabIndex = 6;
            // 
            // timerScan
            // 
            this.timerScan.Tick += new System.EventHandler(this.timerScan_Tick);
            // 
            // MyZApp
            // 
            this.MyZApp.PanScanChannels = 134215680;
            this.MyZApp.OnStoreImageAbort += new TI.ZAppLib.ZApp.StoreImageAbortHandler(this.MyZApp_OnStoreImageAbort);
            this.MyZApp.OnNodeFound += new TI.ZAppLib.ZApp.NodeFoundHandler(this.MyZApp_OnNodeFound);
            this.MyZApp.OnNodeScanComplete += new TI.ZAppLib.ZApp.NodeScanCompleteHandler(this.MyZApp_OnNodeScanComplete);
            this.MyZApp.OnLeaveComplete += new TI.ZAppLib.ZApp.PanLeaveCompleteHandler(this.MyZApp_OnLeaveComplete);
            this.MyZApp.OnStoreImageProgress += new TI.ZAppLib.ZApp.StoreImageProgressHandler(this.MyZApp_OnStoreImageProgress);
            this.MyZApp.OnPanFound += new TI.ZAppLib.ZApp.PanFoundHandler(this.MyZApp_OnPanFound);
            this.MyZApp.OnPanScanComplete += new TI.ZAppLib.ZApp.PanScanCompleteHandler(this.MyZApp_OnPanScanComplete);
            this.MyZApp.OnError += new TI.ZAppLib.ZApp.ErrorHandler(this.MyZApp_OnError);
            this.MyZApp.OnStoreImageComplete += new TI.ZAppLib.ZApp.StoreImageCompleteHandler(this.MyZApp_OnStoreImageComplete);
            this.MyZApp.OnJoinComplete += new TI.ZAppLib.ZApp.PanJoinCompleteHandler(this.MyZApp_OnJoinComplete);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(488, 392);
            this.ContextMenu = this.contextMenu1;
            this.Controls.Add(this.nicePanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Z.O.A.D";
            this.nicePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.ultraTabPageControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ScanDurationNE)).EndInit();
            this.ResumeLayout(false);
        }			
        #endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
            // The lookup by this executable's name includes the current process, so a count above
            // one means another copy is already running.
            Process[] processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            if (processes.Length > 1)
            {
                MessageBox.Show("Z.O.A.D. is already running", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Environment.Exit(-1);
                return;
            }

            // Runs the message loop until MainForm closes, for example through MI_EXIT_Click.
            Application.Run(new MainForm());
		}

        /// <summary>
        /// Called from the constructor. Without a current port, it shows an error and exits with
        /// code -1 instead of opening the form. Otherwise it turns tracing on for that port,
        /// passing the name and flag as they stand.
        /// </summary>
        private void InitializeZArchitect(TI.ZAppLib.ZApp zapp)
        {
            if (zapp.Controller.CurrentZPort == null)
            {
                MessageBox.Show("No host devices available", "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);

                System.Environment.Exit( -1 );
            }

            zapp.Controller.CurrentZPort.TraceOn("SPI_Log", true);
        }

        /// <summary>
        /// Clears the old results and disables Scan and Join until OnPanScanComplete re-enables
        /// them. It then copies the channels from fOptions into MyZApp and starts the one-second
        /// timer before issuing PanScan. ShowDialog comes last and blocks here until
        /// OnPanScanComplete closes the dialog. Meanwhile, the BeginInvoke calls from OnPanFound
        /// run inside the modal dialog's message loop and fill NetworksLV.
        /// </summary>
        private void ScanForNetworksBTN_Click(object sender, System.EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            
            NetworksLV.Items.Clear();
            ScanForNetworksBTN.Enabled = false;
            JoinNetworkBTN.Enabled = false;

            MyZApp.PanScanChannels = fOptions.NetworkScanChannels;

            timerScan.Interval = 1000;
            inProgress = true;
            timerScan.Start( );

            MyZApp.Controller.PanManager.PanScan ( );
            fNetworkScanForm.ShowDialog();
        }

        private delegate void MyZApp_OnPanFoundDelegate (TI.ZPortLib.ZPort zport, TI.ZAppLib.Network.Pan pan);

        /// <summary>
        /// Library events may arrive on another thread. In that case the handler queues itself with
        /// the same arguments on the form's thread and returns, so the code below always runs on
        /// the UI thread. The other event handlers follow the same pattern.
        /// </summary>
        private void MyZApp_OnPanFound(TI.ZPortLib.ZPort zport, TI.ZAppLib.Network.Pan pan)
        {
            if (InvokeRequired)
            {
                MyZApp_OnPanFoundDelegate del = new MyZApp_OnPanFoundDelegate(MyZApp_OnPanFound);
                this.BeginInvoke(del, new object [] { zport, pan });
                return;
            }

            // The channel is shown as two hex digits and the PAN ID as four. For example, channel
            // 11 shows as 0x0B and ID 4660 as 0x1234. The Pan object goes in Tag for Join and
            // OnJoinComplete.
            System.Windows.Forms.ListViewItem item = NetworksLV.Items.Add("0x" + pan.Channel.ToString("X2"));
            item.SubItems.Add("0x" + pan.ID.ToString("X4"));
            item.Tag = pan;
        }


        private delegate void MyZApp_OnPanScanCompleteDelegate (TI.ZPortLib.ZPort zport, TI.ZAppLib.Network.PanColl pan_collection);

        /// <summary>
        /// Ends a network scan by clearing inProgress, so timerScan stops, and by closing the
        /// dialog, which lets ScanForNetworksBTN_Click return.
        /// </summary>
        private void MyZApp_OnPanScanComplete(TI.ZPortLib.ZPort zport, TI.ZAppLib.Network.PanColl pan_collection)
        {
            if (InvokeRequired)
            {
                MyZApp_OnPanScanCompleteDelegate del = new MyZApp_OnPanScanCompleteDelegate (MyZApp_OnPanScanComplete);
                BeginInvoke(del, new object [] { zport, pan_collection });
                return;
            }

            inProgress = false;

            Cursor = Cursors.Default;
            fNetworkScanForm.Close ( );
            // When no networks were found, JoinNetworkBTN stays disabled, as
            // ScanForNetworksBTN_Click left it.
            if (pan_collection.Count != 0)
            {
                JoinNetworkBTN.Enabled = true;
            }

            ScanForNetworksBTN.Enabled = true;
        }

        /// <summary>
        /// One button does both jobs, chosen by fJoined. When not joined, it joins the selected
        /// network by association, and with no selection nothing happens. When joined, it leaves.
        /// The UI changes only when OnJoinComplete or OnLeaveComplete fires.
        /// </summary>
        private void JoinNetworkBTN_Click(object sender, System.EventArgs e)
        {
            if (!fJoined) {

                if (NetworksLV.SelectedItems.Count != 0)
                {
                    MyZApp.Controller.PanManager.Join((TI.ZAppLib.Network.Pan)NetworksLV.SelectedItems[0].Tag, TI.ZAppLib.PanMgr.JOIN_TYPE.ASSOCIATION);
                    
                }

            }
            else
            {
                // Leave targets the network the controller holds as current, so no list selection
                // is needed.
                MyZApp.Controller.PanManager.Leave(MyZApp.Controller.Network.CurrentPan);
            }
        }

        private delegate void MyZApp_OnJoinCompleteDelegate (TI.ZPortLib.ZPort zport, TI.ZAppLib.Network.Pan pan);

        /// <summary>
        /// Shows the joined ID and highlights its row. It then switches to the joined state and
        /// announces completion in a message box.
        /// </summary>
        private void MyZApp_OnJoinComplete(TI.ZPortLib.ZPort zport, TI.ZAppLib.Network.Pan pan)
        {
            if (InvokeRequired)
            {
                MyZApp_OnJoinCompleteDelegate del = new MyZApp_OnJoinCompleteDelegate(MyZApp_OnJoinComplete);
                BeginInvoke(del, new object[] { zport, pan });
                return;
            }

            NetworkIDLBL.Text = "Using Network ID: 0x" + pan.ID.ToString("X4");

            // The joined row is the one whose Tag is the Pan joined, whatever is selected now.
            // SubItem 0 is Channel and SubItem 1 is Pan ID.
            foreach (System.Windows.Forms.ListViewItem row in NetworksLV.Items)
            {
                if (row.Tag == pan)
                {
                    row.SubItems[0].ForeColor = System.Drawing.Color.White;
                    row.SubItems[1].ForeColor = System.Drawing.Color.White;
                    row.SubItems[0].BackColor = System.Drawing.Color.Green;
                    row.SubItems[1].BackColor = System.Drawing.Color.Green;
                }
            }

            // Only device scan is enabled here. SendImgBTN and RestartDevBTN stay off until a
            // device scan finishes, and the dongle upgrade is off while joined.
            ScanForNetworksBTN.Enabled = false;
            ScanForDevicesBTN.Enabled = true;
            UpDongleBTN.Enabled  = false;
            NetworksLV.SelectedItems.Clear();
            fJoined = true;
            JoinNetworkBTN.Text = "Leave Network";

            MessageBox.Show("Join to ID: 0x" + pan.ID.ToString("X4") + " complete", "Message");
        }

        /// <summary>
        /// Follows the same pattern as the network scan, but also disables JoinNetworkBTN, so Leave
        /// cannot be pressed while a device scan runs. OnNodeScanComplete re-enables the buttons
        /// and closes the modal dialog that blocks here.
        /// </summary>
        private void ScanForDevicesBTN_Click(object sender, System.EventArgs e)
        {
            DevicesLV.Items.Clear();

            Cursor = Cursors.WaitCursor;

            ScanForDevicesBTN.Enabled = false;
            SendImgBTN.Enabled = false;
            RestartDevBTN.Enabled = false;
            JoinNetworkBTN.Enabled = false;

            timerScan.Interval = 1000;
            inProgress = true;
            timerScan.Start( );

            MyZApp.Controller.NodeManager.NodeScan ( );
            fDeviceScanForm.ShowDialog ( );
        }

        private delegate void MyZApp_OnNodeFoundDelegate (TI.ZPortLib.ZPort zport, TI.ZAppLib.Network.Node node);

        /// <summary>
        /// Adds one row per device, showing the long address as eight hex digits and the short
        /// address as four, with the Node in Tag.
        /// </summary>
        private void MyZApp_OnNodeFound(TI.ZPortLib.ZPort zport, TI.ZAppLib.Network.Node node)
        {
            if (InvokeRequired)
            {
                MyZApp_OnNodeFoundDelegate del = new MyZApp_OnNodeFoundDelegate(MyZApp_OnNodeFound);
                this.BeginInvoke(del, new object [] { zport, node });
                return;
            }

            System.Windows.Forms.ListViewItem item = DevicesLV.Items.Add("0x" + node.Attributes.LongAddress.ToString("X8"));
            // Queries the on-chip firmware info once per device, on the UI thread, and stores it
            // on the node. SendImgBTN_Click and DevicesLV_DragDrop refuse a node whose info is
            // null.
            node.Attributes.FirmwareInfo = MyZApp.Controller.UpgradeManager.GetFirmwareInfo ( node, TI.ZAppLib.UpgradeMgr.VERSION_TYPE.ON_CHIP);
            item.Tag = node;

            item.SubItems.Add("0x" + node.Attributes.ShortAddress.ToString("X4"));
            // A null result marks the row red, telling the user that the device cannot take an
            // image.
            if (node.Attributes.FirmwareInfo == null)
            {
                item.SubItems[0].ForeColor = System.Drawing.Color.Red;
                item.SubItems[1].ForeColor = System.Drawing.Color.Red;
            }
        }

        private delegate void MyZApp_OnNodeScanCompleteDelegate (TI.ZPortLib.ZPort zport);

        /// <summary>
        /// Clears inProgress, closes the scan dialog so ScanForDevicesBTN_Click returns, and
        /// re-enables all four device-tab buttons, even when no device was found.
        /// </summary>
        private void MyZApp_OnNodeScanComplete(TI.ZPortLib.ZPort zport)
        {
            if (InvokeRequired)
            {
                MyZApp_OnNodeScanCompleteDelegate del = new MyZApp_OnNodeScanCompleteDelegate(MyZApp_OnNodeScanComplete);
                BeginInvoke(del, new object [] { zport });
                return;
            }

            inProgress = false;

            Cursor = Cursors.Default;
            fDeviceScanForm.Close ( );
            ScanForDevicesBTN.Enabled = true;
            SendImgBTN.Enabled = true;
            RestartDevBTN.Enabled = true;
            JoinNetworkBTN.Enabled = true;
        }

        /// <summary>
        /// Joins the selected network as JoinNetworkBTN does. When already joined, it only shows a
        /// message instead of leaving.
        /// </summary>
        private void NetworksLV_DoubleClick(object sender, System.EventArgs e)
        {
            if (NetworksLV.SelectedItems.Count != 0 && !fJoined)
            {
                MyZApp.Controller.PanManager.Join((TI.ZAppLib.Network.Pan)NetworksLV.SelectedItems[0].Tag, TI.ZAppLib.PanMgr.JOIN_TYPE.ASSOCIATION);
            }
            else if (fJoined)
            {
                System.Windows.Forms.MessageBox.Show(" Already joined to network", "Message");
            }
        }

        private delegate void MyZApp_OnLeaveCompleteDelegate (TI.ZPortLib.ZPort zport, TI.ZAppLib.Network.Pan pan);

        /// <summary>
        /// Returns to the unjoined state: network scan and dongle upgrade are on and the device
        /// buttons are off. NetworksLV is emptied, so a new network scan is needed before the next
        /// join.
        /// </summary>
        private void MyZApp_OnLeaveComplete(TI.ZPortLib.ZPort zport, TI.ZAppLib.Network.Pan pan)
        {
            if (InvokeRequired)
            {
                MyZApp_OnLeaveCompleteDelegate del = new MyZApp_OnLeaveCompleteDelegate(MyZApp_OnLeaveComplete);
                this.BeginInvoke(del, new object[] { zport, pan });
                return;
            }

            JoinNetworkBTN.Text = "Join Network";

            ScanForNetworksBTN.Enabled = true;
            ScanForDevicesBTN.Enabled = false;
            UpDongleBTN.Enabled = true;
            SendImgBTN.Enabled = false;
            RestartDevBTN.Enabled = false;
            fJoined = false;
            NetworksLV.Items.Clear();
        }

        private delegate void MyZApp_OnStoreImageProgressDelegate (TI.ZPortLib.ZPort zport, TI.ZAppLib.UpgradeMgr.CStatus status);

        private void MyZApp_OnStoreImageProgress(TI.ZPortLib.ZPort zport, TI.ZAppLib.UpgradeMgr.CStatus status)
        {
            if (InvokeRequired)
            {
                MyZApp_OnStoreImageProgressDelegate del = new MyZApp_OnStoreImageProgressDelegate(MyZApp_OnStoreImageProgress);
                BeginInvoke(del, new object[] { zport, status });
                return;
            }

            // The reported percentage is cast to int, which the progress bar's Value needs.
            fUpgradeProgressForm.UpgradeStatusPB.Value = (int)status.Percentage;
        }

        private delegate void MyZApp_OnStoreImageCompleteDelegate (TI.ZPortLib.ZPort zport, TI.ZAppLib.UpgradeMgr.CStatus status);

        /// <summary>
        /// Restores buttons according to the join state, then closes the progress dialog. That ends
        /// the ShowDialog in SendImg or UpDongleBTN_Click, and those callers send an abort only
        /// when ShowDialog returns Abort.
        /// </summary>
        private void  MyZApp_OnStoreImageComplete(TI.ZPortLib.ZPort zport, TI.ZAppLib.UpgradeMgr.CStatus status)
        {

            if (InvokeRequired)
            {
                MyZApp_OnStoreImageCompleteDelegate del = new MyZApp_OnStoreImageCompleteDelegate (MyZApp_OnStoreImageComplete);
                BeginInvoke(del, new object[] { zport, status });
                return;
            }


            if (fJoined)
            {
                ScanForDevicesBTN.Enabled = true;
                SendImgBTN.Enabled = true;
                RestartDevBTN.Enabled  = true;
                JoinNetworkBTN.Enabled = true;
            }
            else
            {
                // When not joined, only JoinNetworkBTN is re-enabled. The device buttons stay off,
                // as OnLeaveComplete left them.
                JoinNetworkBTN.Enabled = true;
            }





            fUpgradeProgressForm.Close();
            MessageBox.Show("Store Image complete", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
         
   
        }

        /// <summary>
        /// Requires a selected device that has firmware info from OnNodeFound, then asks for a file
        /// and hands it to SendImg. FilterIndex 2 makes "All files" the starting filter. Cancelling
        /// the file dialog does nothing.
        /// </summary>
        private void SendImgBTN_Click(object sender, System.EventArgs e)
        {
            if (DevicesLV.SelectedItems.Count != 0)
            {
                TI.ZAppLib.Network.Node node = (TI.ZAppLib.Network.Node)DevicesLV.SelectedItems[0].Tag;
                if (node.Attributes.FirmwareInfo != null)
                {
                    OpenFileDialog dlg = new OpenFileDialog();
                    dlg.DefaultExt = "bin";
                    dlg.Filter = "ZigBee binary files (*.bin)|*.bin|All files (*.*)|*.*";
                    dlg.FilterIndex = 2 ;
                    dlg.RestoreDirectory = true ;

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        SendImg ( dlg.FileName, node );
                    }
                }
                else
                {
                    MessageBox.Show("This device is not OAD enabled", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show("Please select a device to send image", "Message");
            }
        }

        private delegate void MyZApp_OnErrorDelegate(TI.ZPortLib.ZPort zport, TI.ZAppLib.ZApp.ZAPPLIB_ERROR error, object obj);

        /// <summary>
        /// Turns a library error into a message box. Any open progress dialog is closed first, so
        /// its ShowDialog returns. Codes not listed in the switch show "Unknown error". Buttons are
        /// restored only when joined; otherwise they are left as they are.
        /// </summary>
        private void MyZApp_OnError(TI.ZPortLib.ZPort zport, TI.ZAppLib.ZApp.ZAPPLIB_ERROR error, object obj)
        {
            if (InvokeRequired)
            {
                MyZApp_OnErrorDelegate del = new MyZApp_OnErrorDelegate(MyZApp_OnError);
                this.BeginInvoke(del, new object[] { zport, error, obj });
                return;
            }

            string message = "Unknown error";
 
            
            if (fUpgradeProgressForm != null)
            {
                fUpgradeProgressForm.Close();
            }

            switch (error)
            {
                case TI.ZAppLib.ZApp.ZAPPLIB_ERROR.STORE_IMAGE_FAILED:
                    message = "Store Image failed";
                    break;
                case TI.ZAppLib.ZApp.ZAPPLIB_ERROR.STORE_IMAGE_TIMEOUT:
                    message = "Store Image timed out" ;  
                    break;
                case TI.ZAppLib.ZApp.ZAPPLIB_ERROR.NO_KNOWN_IMAGE:
                    message = "No image on host device";
                    break;
                case TI.ZAppLib.ZApp.ZAPPLIB_ERROR.CMD_FAILED:
                    message = "Command failed";
                    break;
                case TI.ZAppLib.ZApp.ZAPPLIB_ERROR.CMD_TIMEOUT:
                    message = "Command timed out";
                    break;
            }

            MessageBox.Show(message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);

            if (fJoined)
            {
                ScanForDevicesBTN.Enabled = true;
                SendImgBTN.Enabled = true;
                RestartDevBTN.Enabled  = true;
                JoinNetworkBTN.Enabled = true;
            }
        }

        private void MI_ZOAD_Click(object sender, System.EventArgs e)
        {
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
        }

        private void MI_EXIT_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void MI_HELP_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, "ZOAD_Help.chm");
        }

        /// <summary>
        /// Acts like the Send Image button, so it uses the current selection rather than the row
        /// under the pointer.
        /// </summary>
        private void DevicesLV_DoubleClick(object sender, System.EventArgs e)
        {
            SendImgBTN_Click(sender, e);         
        }

        private delegate void MyZApp_OnStoreImageAbortDelegate(TI.ZPortLib.ZPort zport, TI.ZAppLib.UpgradeMgr.CStatus status);

        /// <summary>
        /// Works like OnStoreImageComplete, except that when not joined it leaves every button,
        /// JoinNetworkBTN included, as it is. It then closes the dialog and warns.
        /// </summary>
        private void MyZApp_OnStoreImageAbort(TI.ZPortLib.ZPort zport, TI.ZAppLib.UpgradeMgr.CStatus status)
        {
            if (InvokeRequired)
            {
                MyZApp_OnStoreImageAbortDelegate del = new MyZApp_OnStoreImageAbortDelegate(MyZApp_OnStoreImageAbort);
                BeginInvoke(del, new object[] { zport, status });
                return;
            }

            if (fJoined)
            {
                ScanForDevicesBTN.Enabled = true;
                SendImgBTN.Enabled = true;
                RestartDevBTN.Enabled = true;
                JoinNetworkBTN.Enabled = true;
            }



            fUpgradeProgressForm.Close();
            MessageBox.Show("Store Image aborted", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);

        }

        /// <summary>
        /// OptionsForm receives the component and fOptions. ScanForNetworksBTN_Click rereads
        /// fOptions.NetworkScanChannels at each scan.
        /// </summary>
        private void MI_OPTIONS_Click(object sender, System.EventArgs e)
        {
            OptionsForm optionsForm = new OptionsForm(MyZApp, fOptions);
            optionsForm.ShowDialog();
        }

        /// <summary>
        /// Ticks once a second while a scan is under way. While inProgress is true, it clears the
        /// visible dialog's TimerLBL. When inProgress is false and the dialog is still visible, it
        /// writes Done and stops.
        /// </summary>
        private void timerScan_Tick(object sender, System.EventArgs e)
        {
            // The timer checks the network form first. Once neither scan form is visible, the
            // scan has ended and the timer stops.
            if (fNetworkScanForm.Visible)
            {
                if (inProgress == false)
                {
                    timerScan.Stop();    
                    fNetworkScanForm.TimerLBL.Text = "Done";
                    return;
                }
                else
                {
                    fNetworkScanForm.TimerLBL.Text = "";
                }                
            }
            else if (fDeviceScanForm.Visible)
            {
                if (inProgress == false)
                {
                    timerScan.Stop();    
                    fDeviceScanForm.TimerLBL.Text = "Done";
                    return;
                }
                else
                {
                    fDeviceScanForm.TimerLBL.Text = "";
                }                
            }
            else
            {
                // With neither dialog visible, there is nothing to update, so the timer stops.
                timerScan.Stop();
            }
            
        }

        /// <summary>
        /// Opens the link with the system's default handler for web addresses.
        /// </summary>
        private void MI_PRIREVEX_Click(object sender, System.EventArgs e)
        {
            Process.Start("http://www.vendor.example");
        }

        private void DevicesLV_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // The drop point arrives in screen coordinates, so it is converted to list coordinates
            // before hit-testing the rows.
            Point client_pt = this.DevicesLV.PointToClient(new Point(e.X, e.Y));
            
            // Get the file from the drag & drop
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Exactly one file is accepted, because an image can only be sent to one device at
                // a time. A multi-file drop shows a warning.
                if (files.Length == 1)
                {
                    ListViewItem target = DevicesLV.GetItemAt(client_pt.X, client_pt.Y);
                    if (target != null)
                    {
                        // The target is the row under the drop point, not the current selection.
                        // A device that is not OAD enabled is refused as in SendImgBTN_Click.
                        TI.ZAppLib.Network.Node node = (TI.ZAppLib.Network.Node)target.Tag;
                        if (node.Attributes.FirmwareInfo != null)
                        {
                            SendImg( files[0], node );
                        }
                        else
                        {
                            MessageBox.Show("This device is not OAD enabled", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        // A drop outside every row, for example on empty list space, lands here.
                        MessageBox.Show("Please select a device to send image", "Message");
                    }
                }
                else
                {
                    MessageBox.Show("Can only select one file at a time", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }            
        }

        /// <summary>
        /// Shows the copy cursor over the list for any data. DragDrop then ignores anything that is
        /// not a file drop.
        /// </summary>
        private void DevicesLV_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy ;
        }

        /// <summary>
        /// Gives the copy effect on entry only to file drops, since a file is the only thing
        /// DragDrop can send.
        /// </summary>
        private void DevicesLV_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Get the file from the drag & drop
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Shared by the Send Image button and drag and drop. It disables the device buttons,
        /// prepares a new progress dialog labelled with the node's addresses, and asks the upgrade
        /// manager to start storing the image. If that fails, the buttons come back at once.
        /// Otherwise the events drive the dialog until one of them closes it.
        /// </summary>
        private void SendImg(string filename, TI.ZAppLib.Network.Node node)
        {
            ScanForDevicesBTN.Enabled = false;
            SendImgBTN.Enabled = false;
            RestartDevBTN.Enabled = false;
            JoinNetworkBTN.Enabled = false;

            // Create the dialog here
            fUpgradeProgressForm = new UpgradeProgressForm();

            fUpgradeProgressForm.IEEEAddressLBL.Text = "IEEE Address: 0x" + node.Attributes.LongAddress.ToString("X8");
            fUpgradeProgressForm.NetworkAddressLBL.Text = "Network Address: 0x" + node.Attributes.ShortAddress.ToString("X4");            

            // fUpgradeProgressForm is assigned before StoreImage starts the session, so progress
            // or end events that arrive before ShowDialog still find the form.
            if (MyZApp.Controller.UpgradeManager.StoreImage(filename, node))
            {
                // An Abort result from the dialog sends AbortStoreImage for this same node.
                if (fUpgradeProgressForm.ShowDialog() == DialogResult.Abort)
                {
                    MyZApp.Controller.UpgradeManager.AbortStoreImage(node);   
                }
            }
            else
            {
                MessageBox.Show("Unable to start OAD session");

                ScanForDevicesBTN.Enabled = true;
                SendImgBTN.Enabled = true;
                RestartDevBTN.Enabled  = true;
                JoinNetworkBTN.Enabled = true;
            }

            // A form shown with ShowDialog is not released when it closes.
            fUpgradeProgressForm.Dispose();
        }               

        /// <summary>
        /// Asks for confirmation before checking the selection. It then calls RestartDevice
        /// synchronously with false and reports its bool result.
        /// </summary>
        private void RestartDevBTN_Click(object sender, System.EventArgs e)
        {
            DialogResult result=MessageBox.Show("Are you sure you want to upgrade this device?", "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                if (DevicesLV.SelectedItems.Count != 0)
                {
                    TI.ZAppLib.Network.Node node = (TI.ZAppLib.Network.Node)DevicesLV.SelectedItems[0].Tag;
                    if (!MyZApp.Controller.UpgradeManager.RestartDevice ( node, false))
                    {
                        MessageBox.Show("Restart failed", "Message");
                    }
                    else
                    {
                        MessageBox.Show("Restart device completed", "Message");
                    }
                }
                else
                {
                    MessageBox.Show("Please select a device to restart", "Message");
                }
            }
        }

        /// <summary>
        /// Upgrades the connected port itself. The dialog shows the port's ID in hex and "Dongle"
        /// in place of a network address. StoreImage takes the file name and true, and the abort
        /// call takes no node. The progress form is created and disposed even when the file dialog
        /// is cancelled.
        /// </summary>
        private void UpDongleBTN_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            dlg.DefaultExt = "bin";
            dlg.Filter = "ZigBee binary files (*.bin)|*.bin|All files (*.*)|*.*";
            dlg.FilterIndex = 2 ;
            dlg.RestoreDirectory = true ;

            // Create the dialog here
            fUpgradeProgressForm = new UpgradeProgressForm();

            fUpgradeProgressForm.IEEEAddressLBL.Text = "IEEE Address: 0x" + MyZApp.Controller.CurrentZPort.ID.ToString ("X8");
            fUpgradeProgressForm.NetworkAddressLBL.Text = "Dongle" ;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (MyZApp.Controller.UpgradeManager.StoreImage(dlg.FileName, true))
                {
                    if (fUpgradeProgressForm.ShowDialog() == DialogResult.Abort)
                    {
                        MyZApp.Controller.UpgradeManager.AbortStoreImage ( );   
                    }
                }
            }

            fUpgradeProgressForm.Dispose();
        }
	}
}
