using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using nHancer.AppData;
using nHancer.Options;
using nHancer.Scanner;
using nHancerServiceRemoting;

namespace nHancer.UI {
    public partial class MainWnd {
        private RadioButton RdBtnSettGlobal;
        private RadioButton RdBtnSettProfile;
        private ColumnHeader ColProfileName;
        private ListView LstProfiles;
        private ListBox LstExecutables;
        private Button BtnAddExe;
        private Button BtnRemoveExe;
        private TextBox TxtProfileDescr;
        private OpenFileDialog ExeFileDlg;
        private TabControl TabCtrlSettings;
        private TabPage tabQuality;
        private TabPage tabFiltering;
        private TabPage tabCompatibility;
        private TabPage tabOpenGL;
        private TabPage tabSLI;
        private GroupBox GrpAA;
        private CheckBox ChkOvrdAntiAliasing;
        private RadioButton[] rdButtonsAA;
        private Panel PanelAAModes;
        private RadioButton[] rdButtonsAAModes;
        private CheckBox ChkBtnAAGamma;
        private Label labTranspAA;
        private ComboBox ComboTranspAA;
        private CheckBox ChkBtnAAEnhance;
        private TextBox TxtAADescr;
        private GroupBox GrpColScheme;
        private CheckBox ChkOvrdColorScheme;
        private ComboBox ComboColScheme;
        private GroupBox GrpAF;
        private CheckBox ChkOvrdAnisoFiltering;
        private RadioButton[] rdButtonsAF;
        private GroupBox GrpVSync;
        private CheckBox ChkOvrdVSync;
        private RadioButton[] rdButtonsVSync;
        private CheckBox ChkBtnVSyncTripleBuffer;
        private GroupBox GrpPerf;
        private CheckBox ChkOvrdSysPerformance;
        private RadioButton[] rdButtonsPerf;
        private GroupBox GrpTriOpt;
        private CheckBox ChkOvrdTrilinearOpt;
        private RadioButton[] rdButtonsTriOpt;
        private GroupBox GrpAnisoFilterOpt;
        private CheckBox ChkOvrdAnisoFilterOpt;
        private RadioButton[] rdButtonsAnisoFilter;
        private GroupBox GrpAnisoSampleOpt;
        private CheckBox ChkOvrdAnisoSampleOpt;
        private RadioButton[] rdButtonsAnisoSample;
        private GroupBox GrpNegLODBIAS;
        private CheckBox ChkOvrdNegLODBIAS;
        private RadioButton[] rdButtonsNegLODBIAS;
        private GroupBox GrpLODBIAS;
        private CheckBox ChkOvrdLODBIAS;
        private NumericUpDown NumLODBIAS;
        private GroupBox GrpDXT3;
        private CheckBox ChkOvrdForceDXT3;
        private RadioButton[] rdButtonsForceDXT3;
        private GroupBox GrpPrerender;
        private CheckBox ChkOvrdPrerenderLimit;
        private NumericUpDown NumPrerender;
        private GroupBox GrpPowerMode;
        private CheckBox ChkOvrdPowerMode;
        private RadioButton[] rdButtonsPowerMode;
        private GroupBox GrpMipMap;
        private CheckBox ChkOvrdForceMipMap;
        private RadioButton[] rdButtonsMipMap;
        private GroupBox GrpHDR;
        private CheckBox ChkOvrdHDR;
        private RadioButton[] rdButtonsHDR;
        private GroupBox GrpAO;
        private CheckBox ChkOvrdAmbientOcclusionMode;
        private CheckBox ChkBtnAOEnabled;
        private ComboBox ComboAOFlags;
        private GroupBox GrpAAFeatureBits;
        private CheckBox ChkOvrdAAFeatureBits;
        private ComboBox ComboAAFeatureBits;
        private GroupBox GrpAAFeatureBitsDX10;
        private CheckBox ChkOvrdAAFeatureBitsDX10;
        private ComboBox ComboAAFeatureBitsDX10;
        private GroupBox GrpD3D9ControlBits;
        private CheckBox ChkOvrdD3D9ControlBits;
        private ComboBox ComboD3D9ControlBits;
        private GroupBox GrpDynTiling;
        private CheckBox ChkOvrdDynTiling;
        private TextBox TxtDynTiling;
        private GroupBox GrpOGLSupportBits;
        private CheckBox ChkOvrdOGLSupportBits;
        private ComboBox ComboCompatBits;
        private GroupBox GrpOGLSupportBits2;
        private CheckBox ChkOvrdOGLSupportBits2;
        private ComboBox ComboCompatBits2;
        private GroupBox GrpDrvLimit;
        private CheckBox ChkOvrdDriverExtLimit;
        private TextBox TxtDrvLimit;
        private GroupBox GrpOGLVersion;
        private CheckBox ChkOvrdOGLVersion;
        private ComboBox ComboOGLVersion;
        private GroupBox GrpConfClamp;
        private CheckBox ChkOvrdConfTextureClamp;
        private RadioButton[] rdButtonsConfClamp;
        private GroupBox GrpOGLThreading;
        private CheckBox ChkOvrdOGLThreading;
        private CheckBox ChkBtnOGLCtrlErrorRepOn;
        private CheckBox ChkBtnOGLCtrlThreadingOff;
        private CheckBox ChkBtnOGLCtrlThreadingOn;
        private GroupBox GrpOGLMultiDispMode;
        private CheckBox ChkOvrdOGLMultiDispMode;
        private RadioButton[] rdButtonsOGLMultiDispMode;
        private GroupBox GrpOGLSnglBckDpthBuf;
        private CheckBox ChkOvrdOGLSingleBackDepthBuffer;
        private RadioButton[] rdButtonsOGLSnglBckDpthBuf;
        private GroupBox GrpOGLMultMonBuf;
        private CheckBox ChkOvrdOGLMultiMonitorBuffer;
        private RadioButton[] rdButtonsOGLMultMonBuf;
        private PictureBox PicSLILogo;
        private Label labSLIDetect1;
        private Label labSLIDetect2;
        private GroupBox GrpSLIGraph;
        private CheckBox ChkOvrdSLIGraph;
        private RadioButton[] rdButtonsSLIGraph;
        private GroupBox GrpSLI;
        private CheckBox ChkOvrdSLI;
        private ComboBox ComboSLIMode;
        private Button btnAFR2;
        private ListView LstSLICompat;
        private TextBox EditSLIGeneralHex;
        private ListView LstSLIOGLOpt;
        private TextBox EditSLIOGLHex;
        private GroupBox GrpMultiCPU;
        private CheckBox ChkOvrdMultiCPU;
        private RadioButton[] rdButtonsMultiCPU;
        private GroupBox GrpSLIDX10;
        private CheckBox ChkOvrdSLIDX10;
        private ComboBox ComboSLIDX10Mode;
        private ListView LstSLIDX10Compat;
        private TextBox EditSLIDX10GeneralHex;
        private GroupBox GrpSLIStereo;
        private CheckBox ChkOvrdSLIStereo;
        private TextBox TxtSLIStereo;
        private GroupBox GrpHybridSLI;
        private CheckBox ChkOvrdHybridSLI;
        private TextBox TxtHybridMode;
        private GroupBox GrpHybridSLIDX10;
        private CheckBox ChkOvrdHybridSLIDX10;
        private TextBox TxtHybridModeDX10;
        private GroupBox GrpHybridSLIOGL;
        private CheckBox ChkOvrdHybridSLIOGL;
        private TextBox TxtHybridModeOGL;
        private RichTextBox RTxtDescription;
        private ProgressBar ProgressScan;
        private MenuItem menuToolsLangAuto;
        private MenuItem menuToolsLangEN;
        private MenuItem menuToolsLangDE;
        private MenuItem menuToolsLangPL;
        private MenuItem menuToolsLangES;
        private MenuItem menuToolsLangIT;
        private MenuItem menuToolsLangFR;
        private MenuItem menuToolsLangJP;
        private MenuItem menuProfileImport;
        private MenuItem menuProfileExport;
        private MenuItem menuProfileRestore;
        private MenuItem menuItemQuit;
        private MenuItem menuToolsGPUInfo;
        private MenuItem menuToolsUpdateRegistry;
        private MenuItem menuToolsRestoreDefault;
        private MenuItem menuToolsRestoreBestQuality;
        private MenuItem menuToolsRemoveCustomProfiles;
        private MenuItem menuToolsAllowOverridePreDef;
        private MenuItem menuOptAdvancedMode;
        private MenuItem menuToolsTrayMode;
        private MenuItem menuToolsAutoStart;
        private MenuItem menuToolsSplashScreen;
        private MenuItem menuHelpHelp;
        private MenuItem menuHelp3DCenter;
        private MenuItem menuHelpCheckUpdate;
        private MenuItem menuHelpConfigAutoUpdate;
        private MenuItem menuHelpAbout;
        private MainMenu MenuMain;
        private MenuItem menuProfileNew;
        private MenuItem menuProfileRename;
        private MenuItem menuProfileDelete;
        private MenuItem menuProfileRevert;
        private ContextMenu MenuProfiles;
        private MenuItem[] trayMenuAAFlagsOrig;
        private MenuItem[] trayMenuAAFlags;
        private MenuItem[,] trayMenuAAModes;
        private MenuItem menuTrayAAEnhance;
        private MenuItem menuTrayAA;
        private MenuItem[] trayMenuAF;
        private MenuItem[] trayMenuVSync;
        private MenuItem[] trayMenuPerf;
        private MenuItem[] trayMenuSLI;
        private MenuItem[] trayMenuLOD;
        private MenuItem menuTrayVSyncTB;
        private MenuItem menuTrayVSync;
        private ContextMenu MenuTrayIcon;
        private MenuItem menuTraySLIGraph;
        private MenuItem menuTrayOptTrilinear;
        private MenuItem menuTrayOptAnisoFilter;
        private MenuItem menuTrayOptAnisoSample;
        private MenuItem menuTrayOptLODClamp;
        private MenuItem menuTrayOptForceDXT3;
        private MenuItem menuTrayMultiCPU;
        private MenuItem menuTrayAutoStart;
        private MenuItem menuTrayShowWin;
        private MenuItem menuTrayQuit;
        private ToolTip ToolTips;
        private NotifyIcon SysTrayIconMain;
        private BackgroundWorker BackWorkerScan;
        private OpenFileDialog ImportFileDlg;
        private SaveFileDialog ExportFileDlg;
        private OpenFileDialog RestoreFileDlg;
        private CheckBox[] overrideCheckBoxes;
        private IContainer components;

        private nHancerMain nHancerMainInst;
        private Thread mainThread;
        private ApplicationScanner appScanner;
        private System.Threading.Timer wakeupTimer;
        private updateScanningProgress_Delegate updateScanningProgress_del;
        private bool bRebuildingUI;
        private bool finalClose;
        private bool globalSettingsActive = true;
        private bool allowOverridePreDef;
        private int AAMenuIndex;
        private int activeAAType;
        private ArrayList activeAACategoryModes;
        private int lastDelta;
        private int lastProgress;

        public MainWnd() {
            this.nHancerMainInst = nHancerMain.GetInstance();
            this.mainThread = Thread.CurrentThread;
            InitializeComponent();
            this.GlobalSettingsActive = true;
            this.appScanner = new ApplicationScanner(this.BackWorkerScan);
            this.overrideCheckBoxes = new CheckBox[Settings.SettingCount];
            this.overrideCheckBoxes[(int)SettingType.SLIGraph] = this.ChkOvrdSLIGraph;
            this.overrideCheckBoxes[(int)SettingType.SLI] = this.ChkOvrdSLI;
            this.overrideCheckBoxes[(int)SettingType.SLIDX10] = this.ChkOvrdSLIDX10;
            this.overrideCheckBoxes[(int)SettingType.AntiAliasing] = this.ChkOvrdAntiAliasing;
            this.overrideCheckBoxes[(int)SettingType.AAFeatureBits] = this.ChkOvrdAAFeatureBits;
            this.overrideCheckBoxes[(int)SettingType.AAFeatureBitsDX10] = this.ChkOvrdAAFeatureBitsDX10;
            this.overrideCheckBoxes[(int)SettingType.AnisoFiltering] = this.ChkOvrdAnisoFiltering;
            this.overrideCheckBoxes[(int)SettingType.VSync] = this.ChkOvrdVSync;
            this.overrideCheckBoxes[(int)SettingType.D3D9ControlBits] = this.ChkOvrdD3D9ControlBits;
            this.overrideCheckBoxes[(int)SettingType.ColorScheme] = this.ChkOvrdColorScheme;
            this.overrideCheckBoxes[(int)SettingType.SysPerformance] = this.ChkOvrdSysPerformance;
            this.overrideCheckBoxes[(int)SettingType.TrilinearOpt] = this.ChkOvrdTrilinearOpt;
            this.overrideCheckBoxes[(int)SettingType.AnisoFilterOpt] = this.ChkOvrdAnisoFilterOpt;
            this.overrideCheckBoxes[(int)SettingType.AnisoSampleOpt] = this.ChkOvrdAnisoSampleOpt;
            this.overrideCheckBoxes[(int)SettingType.NegLODBIAS] = this.ChkOvrdNegLODBIAS;
            this.overrideCheckBoxes[(int)SettingType.ForceDXT3] = this.ChkOvrdForceDXT3;
            this.overrideCheckBoxes[(int)SettingType.PrerenderLimit] = this.ChkOvrdPrerenderLimit;
            this.overrideCheckBoxes[(int)SettingType.ForceMipMap] = this.ChkOvrdForceMipMap;
            this.overrideCheckBoxes[(int)SettingType.ConfTextureClamp] = this.ChkOvrdConfTextureClamp;
            this.overrideCheckBoxes[(int)SettingType.OGLSupportBits] = this.ChkOvrdOGLSupportBits;
            this.overrideCheckBoxes[(int)SettingType.OGLSupportBits2] = this.ChkOvrdOGLSupportBits2;
            this.overrideCheckBoxes[(int)SettingType.DriverExtLimit] = this.ChkOvrdDriverExtLimit;
            this.overrideCheckBoxes[(int)SettingType.OGLVersion] = this.ChkOvrdOGLVersion;
            this.overrideCheckBoxes[(int)SettingType.DynTiling] = this.ChkOvrdDynTiling;
            this.overrideCheckBoxes[(int)SettingType.SLIStereo] = this.ChkOvrdSLIStereo;
            this.overrideCheckBoxes[(int)SettingType.LODBIAS] = this.ChkOvrdLODBIAS;
            this.overrideCheckBoxes[(int)SettingType.MultiCPU] = this.ChkOvrdMultiCPU;
            this.overrideCheckBoxes[(int)SettingType.OGLThreading] = this.ChkOvrdOGLThreading;
            this.overrideCheckBoxes[(int)SettingType.HDR] = this.ChkOvrdHDR;
            this.overrideCheckBoxes[(int)SettingType.OGLMultiDispMode] = this.ChkOvrdOGLMultiDispMode;
            this.overrideCheckBoxes[(int)SettingType.HybridSLI] = this.ChkOvrdHybridSLI;
            this.overrideCheckBoxes[(int)SettingType.HybridSLIDX10] = this.ChkOvrdHybridSLIDX10;
            this.overrideCheckBoxes[(int)SettingType.HybridSLIOGL] = this.ChkOvrdHybridSLIOGL;
            this.overrideCheckBoxes[(int)SettingType.AmbientOcclusionMode] = this.ChkOvrdAmbientOcclusionMode;
            this.overrideCheckBoxes[(int)SettingType.OGLSingleBackDepthBuffer] = this.ChkOvrdOGLSingleBackDepthBuffer;
            this.overrideCheckBoxes[(int)SettingType.OGLMultiMonitorBuffer] = this.ChkOvrdOGLMultiMonitorBuffer;
            this.overrideCheckBoxes[(int)SettingType.PowerMode] = this.ChkOvrdPowerMode;
            ShowLanguage();
            OptionStorage options = this.nHancerMainInst.Options;
            this.menuOptAdvancedMode.Checked = options.AdvancedMode;
            this.menuToolsTrayMode.Checked = options.TrayMode;
            this.menuToolsAutoStart.Checked = options.AutoStart;
            this.menuTrayAutoStart.Checked = options.AutoStart;
            this.menuToolsSplashScreen.Checked = options.SplashScreen;
            this.SysTrayIconMain.Visible = options.TrayMode;
            this.nHancerMainInst.OnActiveSettingChangedEventHandler += new nHancerMain.ActiveSettingChangedEventHandler(this.ActiveSettingChanged_Handler);
            this.nHancerMainInst.OnApplicationChangedEventHandler += new nHancerMain.ApplicationChangedEventHandler(this.ApplicationChanged_Handler);
            this.wakeupTimer = new System.Threading.Timer(new TimerCallback(this.checkWakeup), null, 1000, 1000);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                this.wakeupTimer.Dispose();
                if (this.components != null) {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public bool GlobalSettingsActive {
            get {
                return this.globalSettingsActive;
            }
            set {
                this.globalSettingsActive = value;
                bool oldState = this.bRebuildingUI;
                this.bRebuildingUI = true;
                this.RdBtnSettGlobal.Checked = value;
                this.RdBtnSettProfile.Checked = !value;
                this.bRebuildingUI = oldState;
            }
        }

        public bool GetGlobalSettingsActive() {
            if (this.InvokeRequired) {
                return (bool)this.Invoke(new GlobalSettingsActive_Delegate(this.GetGlobalSettingsActive));
            }
            return this.GlobalSettingsActive;
        }

        public bool AllowOverridePreDef {
            get {
                return this.allowOverridePreDef;
            }
            set {
                this.allowOverridePreDef = value;
            }
        }

        public Rectangle LastWindowBounds {
            set {
                this.Bounds = value;
            }
        }

        public void SaveState() {
            this.nHancerMainInst.Options.MainWindowPos = (this.WindowState == FormWindowState.Normal) ? this.Bounds : this.RestoreBounds;
        }

        public void Shutdown() {
            this.nHancerMainInst.Shutdown();
            this.finalClose = true;
            this.BackWorkerScan.CancelAsync();
            this.Close();
        }

        public void WakeUp() {
            this.Show();
            if (this.WindowState == FormWindowState.Minimized) {
                this.WindowState = FormWindowState.Normal;
            }
            this.Activate();
        }

        private void checkWakeup(object stateInfo) {
            if (this.InvokeRequired) {
                try {
                    this.Invoke(new checkWakeup_Delegate(this.checkWakeup), new object[] { stateInfo });
                }
                catch (InvalidOperationException) {
                    // the window was closed and disposed meanwhile
                }
                return;
            }
            if (Wakeup.GetInstance().GetWakeup()) {
                WakeUp();
            }
        }

        public void startUpdater(string args) {
            if (updaterModulePath.Length == 0) {
                updaterModulePath = Path.Combine(Application.StartupPath, "updater.exe");
            }
            try {
                Process.Start(updaterModulePath, args);
            }
            catch (Exception e) {
                MessageBox.Show(e.Message, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ActiveSettingChanged_Handler(object source, ActiveSettingChangedEventArgs args) {
            if (this.InvokeRequired) {
                this.Invoke(new ActiveSettingChanged_HandlerDelegate(this.ActiveSettingChanged_Handler), new object[] { source, args });
                return;
            }
            this.bRebuildingUI = true;
            updateSettingControls();
            this.bRebuildingUI = false;
            profileListUpdate(false);
        }

        private void MainWnd_Closing(object sender, CancelEventArgs e) {
            if (this.nHancerMainInst.Options.TrayMode && !this.finalClose) {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainWnd));
            EventHandler help = new EventHandler(this.OptionHelp_Click);
            this.RdBtnSettGlobal = new RadioButton();
            this.RdBtnSettProfile = new RadioButton();
            this.ColProfileName = new ColumnHeader();
            this.LstProfiles = new ListView();
            this.LstExecutables = new ListBox();
            this.BtnAddExe = new Button();
            this.BtnRemoveExe = new Button();
            this.TxtProfileDescr = new TextBox();
            this.ExeFileDlg = new OpenFileDialog();
            this.TabCtrlSettings = new TabControl();
            this.tabQuality = new TabPage();
            this.tabFiltering = new TabPage();
            this.tabCompatibility = new TabPage();
            this.tabOpenGL = new TabPage();
            this.tabSLI = new TabPage();
            this.GrpAA = new GroupBox();
            this.PanelAAModes = new Panel();
            this.ChkBtnAAGamma = new CheckBox();
            this.labTranspAA = new Label();
            this.ComboTranspAA = new ComboBox();
            this.ChkBtnAAEnhance = new CheckBox();
            this.TxtAADescr = new TextBox();
            this.GrpColScheme = new GroupBox();
            this.ComboColScheme = new ComboBox();
            this.GrpAF = new GroupBox();
            this.GrpVSync = new GroupBox();
            this.ChkBtnVSyncTripleBuffer = new CheckBox();
            this.GrpPerf = new GroupBox();
            this.GrpTriOpt = new GroupBox();
            this.GrpAnisoFilterOpt = new GroupBox();
            this.GrpAnisoSampleOpt = new GroupBox();
            this.GrpNegLODBIAS = new GroupBox();
            this.GrpLODBIAS = new GroupBox();
            this.NumLODBIAS = new NumericUpDown();
            this.GrpDXT3 = new GroupBox();
            this.GrpPrerender = new GroupBox();
            this.NumPrerender = new NumericUpDown();
            this.GrpPowerMode = new GroupBox();
            this.GrpMipMap = new GroupBox();
            this.GrpHDR = new GroupBox();
            this.GrpAO = new GroupBox();
            this.ChkBtnAOEnabled = new CheckBox();
            this.ComboAOFlags = new ComboBox();
            this.GrpAAFeatureBits = new GroupBox();
            this.ComboAAFeatureBits = new ComboBox();
            this.GrpAAFeatureBitsDX10 = new GroupBox();
            this.ComboAAFeatureBitsDX10 = new ComboBox();
            this.GrpD3D9ControlBits = new GroupBox();
            this.ComboD3D9ControlBits = new ComboBox();
            this.GrpDynTiling = new GroupBox();
            this.TxtDynTiling = new TextBox();
            this.GrpOGLSupportBits = new GroupBox();
            this.ComboCompatBits = new ComboBox();
            this.GrpOGLSupportBits2 = new GroupBox();
            this.ComboCompatBits2 = new ComboBox();
            this.GrpDrvLimit = new GroupBox();
            this.TxtDrvLimit = new TextBox();
            this.GrpOGLVersion = new GroupBox();
            this.ComboOGLVersion = new ComboBox();
            this.GrpConfClamp = new GroupBox();
            this.GrpOGLThreading = new GroupBox();
            this.ChkBtnOGLCtrlErrorRepOn = new CheckBox();
            this.ChkBtnOGLCtrlThreadingOff = new CheckBox();
            this.ChkBtnOGLCtrlThreadingOn = new CheckBox();
            this.GrpOGLMultiDispMode = new GroupBox();
            this.GrpOGLSnglBckDpthBuf = new GroupBox();
            this.GrpOGLMultMonBuf = new GroupBox();
            this.PicSLILogo = new PictureBox();
            this.labSLIDetect1 = new Label();
            this.labSLIDetect2 = new Label();
            this.GrpSLIGraph = new GroupBox();
            this.GrpSLI = new GroupBox();
            this.ComboSLIMode = new ComboBox();
            this.btnAFR2 = new Button();
            this.LstSLICompat = new ListView();
            this.EditSLIGeneralHex = new TextBox();
            this.LstSLIOGLOpt = new ListView();
            this.EditSLIOGLHex = new TextBox();
            this.GrpMultiCPU = new GroupBox();
            this.GrpSLIDX10 = new GroupBox();
            this.ComboSLIDX10Mode = new ComboBox();
            this.LstSLIDX10Compat = new ListView();
            this.EditSLIDX10GeneralHex = new TextBox();
            this.GrpSLIStereo = new GroupBox();
            this.TxtSLIStereo = new TextBox();
            this.GrpHybridSLI = new GroupBox();
            this.TxtHybridMode = new TextBox();
            this.GrpHybridSLIDX10 = new GroupBox();
            this.TxtHybridModeDX10 = new TextBox();
            this.GrpHybridSLIOGL = new GroupBox();
            this.TxtHybridModeOGL = new TextBox();
            this.RTxtDescription = new RichTextBox();
            this.ProgressScan = new ProgressBar();
            this.MenuMain = new MainMenu();
            this.MenuProfiles = new ContextMenu();
            this.MenuTrayIcon = new ContextMenu();
            this.ToolTips = new ToolTip(this.components);
            this.SysTrayIconMain = new NotifyIcon(this.components);
            this.BackWorkerScan = new BackgroundWorker();
            this.ImportFileDlg = new OpenFileDialog();
            this.ExportFileDlg = new SaveFileDialog();
            this.RestoreFileDlg = new OpenFileDialog();
            this.SuspendLayout();
            CheckBox CreateOverrideCheckBox(GroupBox group, string name) {
                CheckBox box = new CheckBox();
                resources.ApplyResources(box, "ChkOvrd");
                box.Name = name;
                box.CheckedChanged += new EventHandler(this.ChkBtnOvrd_CheckedChanged);
                this.ToolTips.SetToolTip(box, resources.GetString("ChkOvrd.ToolTip"));
                group.Controls.Add(box);
                return box;
            }
            // the radio buttons of one option, in rows of 'columns' from 'top' on; texts from the resources
            RadioButton[] CreateRadioButtons(Control parent, string name, int count, int columns, int top,
                    EventHandler checkedChanged, EventHandler click, params string[] tags) {
                RadioButton[] buttons = new RadioButton[count];
                int width = (parent.Width - 28) / columns;
                for (int i = 0; i < count; i++) {
                    RadioButton button = new RadioButton();
                    resources.ApplyResources(button, name + i);
                    button.Location = new Point(24 + i % columns * width, top + i / columns * 20);
                    button.Name = name + i;
                    button.Size = new Size(width, 20);
                    if (i < tags.Length) {
                        button.Tag = tags[i];
                    }
                    button.CheckedChanged += checkedChanged;
                    button.Click += click;
                    parent.Controls.Add(button);
                    buttons[i] = button;
                }
                return buttons;
            }
            MenuItem CreateMenuItem(string name, EventHandler click, params MenuItem[] items) {
                MenuItem item = new MenuItem();
                resources.ApplyResources(item, name);
                if (click != null) {
                    item.Click += click;
                }
                item.MenuItems.AddRange(items);
                return item;
            }
            MenuItem[] CreateRadioMenuItems(EventHandler click, params string[] texts) {
                MenuItem[] items = new MenuItem[texts.Length];
                for (int i = 0; i < texts.Length; i++) {
                    items[i] = new MenuItem(texts[i], click);
                    items[i].RadioCheck = true;
                }
                return items;
            }
            //
            // RdBtnSettGlobal
            //
            resources.ApplyResources(this.RdBtnSettGlobal, "RdBtnSettGlobal");
            this.RdBtnSettGlobal.Name = "RdBtnSettGlobal";
            this.RdBtnSettGlobal.CheckedChanged += new EventHandler(this.RdBtnSettProfile_CheckedChanged);
            //
            // RdBtnSettProfile
            //
            resources.ApplyResources(this.RdBtnSettProfile, "RdBtnSettProfile");
            this.RdBtnSettProfile.Name = "RdBtnSettProfile";
            this.RdBtnSettProfile.CheckedChanged += new EventHandler(this.RdBtnSettProfile_CheckedChanged);
            //
            // ColProfileName
            //
            resources.ApplyResources(this.ColProfileName, "ColProfileName");
            //
            // LstProfiles
            //
            resources.ApplyResources(this.LstProfiles, "LstProfiles");
            this.LstProfiles.Name = "LstProfiles";
            this.LstProfiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.LstProfiles.Columns.Add(this.ColProfileName);
            this.LstProfiles.ContextMenu = this.MenuProfiles;
            this.LstProfiles.FullRowSelect = true;
            this.LstProfiles.HideSelection = false;
            this.LstProfiles.LabelEdit = true;
            this.LstProfiles.View = View.Details;
            this.LstProfiles.SelectedIndexChanged += new EventHandler(this.LstProfiles_SelectedIndexChanged);
            this.LstProfiles.AfterLabelEdit += new LabelEditEventHandler(this.LstProfiles_AfterLabelEdit);
            //
            // LstExecutables
            //
            resources.ApplyResources(this.LstExecutables, "LstExecutables");
            this.LstExecutables.Name = "LstExecutables";
            this.LstExecutables.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            //
            // BtnAddExe
            //
            resources.ApplyResources(this.BtnAddExe, "BtnAddExe");
            this.BtnAddExe.Name = "BtnAddExe";
            this.BtnAddExe.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.BtnAddExe.Click += new EventHandler(this.BtnAddExe_Click);
            //
            // BtnRemoveExe
            //
            resources.ApplyResources(this.BtnRemoveExe, "BtnRemoveExe");
            this.BtnRemoveExe.Name = "BtnRemoveExe";
            this.BtnRemoveExe.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.BtnRemoveExe.Click += new EventHandler(this.BtnRemoveExe_Click);
            //
            // TxtProfileDescr
            //
            resources.ApplyResources(this.TxtProfileDescr, "TxtProfileDescr");
            this.TxtProfileDescr.Name = "TxtProfileDescr";
            this.TxtProfileDescr.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.TxtProfileDescr.Multiline = true;
            this.TxtProfileDescr.Leave += new EventHandler(this.TxtProfileDescr_Leave);
            //
            // TabCtrlSettings
            //
            resources.ApplyResources(this.TabCtrlSettings, "TabCtrlSettings");
            this.TabCtrlSettings.Name = "TabCtrlSettings";
            this.TabCtrlSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.TabCtrlSettings.TabIndexChanged += new EventHandler(this.TabCtrlSettings_TabIndexChanged);
            //
            // tabQuality
            //
            resources.ApplyResources(this.tabQuality, "tabQuality");
            this.tabQuality.Name = "tabQuality";
            this.tabQuality.Enter += new EventHandler(this.tabQuality_Enter);
            this.TabCtrlSettings.Controls.Add(this.tabQuality);
            //
            // tabFiltering
            //
            resources.ApplyResources(this.tabFiltering, "tabFiltering");
            this.tabFiltering.Name = "tabFiltering";
            this.TabCtrlSettings.Controls.Add(this.tabFiltering);
            //
            // tabCompatibility
            //
            resources.ApplyResources(this.tabCompatibility, "tabCompatibility");
            this.tabCompatibility.Name = "tabCompatibility";
            this.tabCompatibility.Enter += new EventHandler(this.tabCompatibility_Enter);
            this.TabCtrlSettings.Controls.Add(this.tabCompatibility);
            //
            // tabOpenGL
            //
            resources.ApplyResources(this.tabOpenGL, "tabOpenGL");
            this.tabOpenGL.Name = "tabOpenGL";
            this.TabCtrlSettings.Controls.Add(this.tabOpenGL);
            //
            // tabSLI
            //
            resources.ApplyResources(this.tabSLI, "tabSLI");
            this.tabSLI.Name = "tabSLI";
            this.TabCtrlSettings.Controls.Add(this.tabSLI);
            //
            // GrpAA
            //
            resources.ApplyResources(this.GrpAA, "GrpAA");
            this.GrpAA.Name = "GrpAA";
            this.ChkOvrdAntiAliasing = CreateOverrideCheckBox(this.GrpAA, "ChkOvrdAntiAliasing");
            this.tabQuality.Controls.Add(this.GrpAA);
            this.rdButtonsAA = CreateRadioButtons(this.GrpAA, "RdBtnAA", 6, 1, 15, new EventHandler(this.RdBtnAACategory_CheckedChanged), help);
            //
            // PanelAAModes
            //
            resources.ApplyResources(this.PanelAAModes, "PanelAAModes");
            this.PanelAAModes.Name = "PanelAAModes";
            this.GrpAA.Controls.Add(this.PanelAAModes);
            this.rdButtonsAAModes = CreateRadioButtons(this.PanelAAModes, "RdBtnAAMode", 12, 2, 0, new EventHandler(this.RdBtnAAMode_CheckedChanged), new EventHandler(this.AAModeHelp_Click));
            //
            // ChkBtnAAGamma
            //
            resources.ApplyResources(this.ChkBtnAAGamma, "ChkBtnAAGamma");
            this.ChkBtnAAGamma.Name = "ChkBtnAAGamma";
            this.ChkBtnAAGamma.Tag = "AAFlagGamma";
            this.ChkBtnAAGamma.Click += help;
            this.ChkBtnAAGamma.CheckedChanged += new EventHandler(this.ChkBtnAAGamma_CheckedChanged);
            this.GrpAA.Controls.Add(this.ChkBtnAAGamma);
            //
            // labTranspAA
            //
            resources.ApplyResources(this.labTranspAA, "labTranspAA");
            this.labTranspAA.Name = "labTranspAA";
            this.GrpAA.Controls.Add(this.labTranspAA);
            //
            // ComboTranspAA
            //
            resources.ApplyResources(this.ComboTranspAA, "ComboTranspAA");
            this.ComboTranspAA.Name = "ComboTranspAA";
            this.ComboTranspAA.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboTranspAA.Items.AddRange(new object[] {
                resources.GetString("ComboTranspAA.Items"),
                resources.GetString("ComboTranspAA.Items1"),
                resources.GetString("ComboTranspAA.Items2"),
                resources.GetString("ComboTranspAA.Items3"),
                resources.GetString("ComboTranspAA.Items4")});
            this.ComboTranspAA.Tag = "AAFlagTransSS";
            this.ComboTranspAA.Click += help;
            this.ComboTranspAA.SelectedIndexChanged += new EventHandler(this.ComboTranspAA_SelectedIndexChanged);
            this.GrpAA.Controls.Add(this.ComboTranspAA);
            //
            // ChkBtnAAEnhance
            //
            resources.ApplyResources(this.ChkBtnAAEnhance, "ChkBtnAAEnhance");
            this.ChkBtnAAEnhance.Name = "ChkBtnAAEnhance";
            this.ChkBtnAAEnhance.Tag = "AAFlagEnhance";
            this.ChkBtnAAEnhance.Click += help;
            this.ChkBtnAAEnhance.CheckedChanged += new EventHandler(this.ChkBtnAAEnhanced_CheckedChanged);
            this.GrpAA.Controls.Add(this.ChkBtnAAEnhance);
            //
            // TxtAADescr
            //
            resources.ApplyResources(this.TxtAADescr, "TxtAADescr");
            this.TxtAADescr.Name = "TxtAADescr";
            this.TxtAADescr.Multiline = true;
            this.TxtAADescr.ReadOnly = true;
            this.GrpAA.Controls.Add(this.TxtAADescr);
            //
            // GrpColScheme
            //
            resources.ApplyResources(this.GrpColScheme, "GrpColScheme");
            this.GrpColScheme.Name = "GrpColScheme";
            this.ChkOvrdColorScheme = CreateOverrideCheckBox(this.GrpColScheme, "ChkOvrdColorScheme");
            this.tabQuality.Controls.Add(this.GrpColScheme);
            //
            // ComboColScheme
            //
            resources.ApplyResources(this.ComboColScheme, "ComboColScheme");
            this.ComboColScheme.Name = "ComboColScheme";
            this.ComboColScheme.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboColScheme.Tag = "ColScheme";
            this.ComboColScheme.Click += help;
            this.ComboColScheme.SelectionChangeCommitted += new EventHandler(this.ComboColScheme_SelectionChangeCommitted);
            this.GrpColScheme.Controls.Add(this.ComboColScheme);
            //
            // GrpAF
            //
            resources.ApplyResources(this.GrpAF, "GrpAF");
            this.GrpAF.Name = "GrpAF";
            this.ChkOvrdAnisoFiltering = CreateOverrideCheckBox(this.GrpAF, "ChkOvrdAnisoFiltering");
            this.tabQuality.Controls.Add(this.GrpAF);
            this.rdButtonsAF = CreateRadioButtons(this.GrpAF, "RdBtnAF", 8, 2, 15, new EventHandler(this.RdBtnAF_CheckedChanged), help, "AF_App", "AF_Off", "AF_2", "AF_4", "AF_6", "AF_8", "AF_12", "AF_16");
            //
            // GrpVSync
            //
            resources.ApplyResources(this.GrpVSync, "GrpVSync");
            this.GrpVSync.Name = "GrpVSync";
            this.ChkOvrdVSync = CreateOverrideCheckBox(this.GrpVSync, "ChkOvrdVSync");
            this.tabQuality.Controls.Add(this.GrpVSync);
            this.rdButtonsVSync = CreateRadioButtons(this.GrpVSync, "RdBtnVSync", 3, 2, 15, new EventHandler(this.RdBtnVSync_CheckedChanged), help, "VSync_App", "VSync_Off", "VSync_On");
            //
            // ChkBtnVSyncTripleBuffer
            //
            resources.ApplyResources(this.ChkBtnVSyncTripleBuffer, "ChkBtnVSyncTripleBuffer");
            this.ChkBtnVSyncTripleBuffer.Name = "ChkBtnVSyncTripleBuffer";
            this.ChkBtnVSyncTripleBuffer.Tag = "VSync_TripleBuf";
            this.ChkBtnVSyncTripleBuffer.Click += help;
            this.ChkBtnVSyncTripleBuffer.CheckedChanged += new EventHandler(this.ChkBtnVSyncTripleBuffer_CheckedChanged);
            this.GrpVSync.Controls.Add(this.ChkBtnVSyncTripleBuffer);
            //
            // GrpPerf
            //
            resources.ApplyResources(this.GrpPerf, "GrpPerf");
            this.GrpPerf.Name = "GrpPerf";
            this.ChkOvrdSysPerformance = CreateOverrideCheckBox(this.GrpPerf, "ChkOvrdSysPerformance");
            this.tabQuality.Controls.Add(this.GrpPerf);
            this.rdButtonsPerf = CreateRadioButtons(this.GrpPerf, "RdBtnPerf", 4, 1, 15, new EventHandler(this.RdBtnPerf_CheckedChanged), help, "Perf_HP", "Perf_P", "Perf_Q", "Perf_HQ");
            //
            // GrpTriOpt
            //
            resources.ApplyResources(this.GrpTriOpt, "GrpTriOpt");
            this.GrpTriOpt.Name = "GrpTriOpt";
            this.ChkOvrdTrilinearOpt = CreateOverrideCheckBox(this.GrpTriOpt, "ChkOvrdTrilinearOpt");
            this.tabFiltering.Controls.Add(this.GrpTriOpt);
            this.rdButtonsTriOpt = CreateRadioButtons(this.GrpTriOpt, "RdBtnTriOpt", 2, 2, 15, new EventHandler(this.RdBtnTriOpt_CheckedChanged), help, "TriOpt_Off", "TriOpt_On");
            //
            // GrpAnisoFilterOpt
            //
            resources.ApplyResources(this.GrpAnisoFilterOpt, "GrpAnisoFilterOpt");
            this.GrpAnisoFilterOpt.Name = "GrpAnisoFilterOpt";
            this.ChkOvrdAnisoFilterOpt = CreateOverrideCheckBox(this.GrpAnisoFilterOpt, "ChkOvrdAnisoFilterOpt");
            this.tabFiltering.Controls.Add(this.GrpAnisoFilterOpt);
            this.rdButtonsAnisoFilter = CreateRadioButtons(this.GrpAnisoFilterOpt, "RdBtnAnisoFilter", 2, 2, 15, new EventHandler(this.RdBtnAnisoFilterOpt_CheckedChanged), help, "AniFilOpt_Off", "AniFilOpt_On");
            //
            // GrpAnisoSampleOpt
            //
            resources.ApplyResources(this.GrpAnisoSampleOpt, "GrpAnisoSampleOpt");
            this.GrpAnisoSampleOpt.Name = "GrpAnisoSampleOpt";
            this.ChkOvrdAnisoSampleOpt = CreateOverrideCheckBox(this.GrpAnisoSampleOpt, "ChkOvrdAnisoSampleOpt");
            this.tabFiltering.Controls.Add(this.GrpAnisoSampleOpt);
            this.rdButtonsAnisoSample = CreateRadioButtons(this.GrpAnisoSampleOpt, "RdBtnAnisoSample", 2, 2, 15, new EventHandler(this.RdBtnAnisoSampleOpt_CheckedChanged), help, "AniSamOpt_Off", "AniSamOpt_On");
            //
            // GrpNegLODBIAS
            //
            resources.ApplyResources(this.GrpNegLODBIAS, "GrpNegLODBIAS");
            this.GrpNegLODBIAS.Name = "GrpNegLODBIAS";
            this.ChkOvrdNegLODBIAS = CreateOverrideCheckBox(this.GrpNegLODBIAS, "ChkOvrdNegLODBIAS");
            this.tabFiltering.Controls.Add(this.GrpNegLODBIAS);
            this.rdButtonsNegLODBIAS = CreateRadioButtons(this.GrpNegLODBIAS, "RdBtnNegLODBIAS", 2, 2, 15, new EventHandler(this.RdBtnNegLODBIAS_CheckedChanged), help, "NegLOD_Allow", "NegLOD_Clamp");
            //
            // GrpLODBIAS
            //
            resources.ApplyResources(this.GrpLODBIAS, "GrpLODBIAS");
            this.GrpLODBIAS.Name = "GrpLODBIAS";
            this.ChkOvrdLODBIAS = CreateOverrideCheckBox(this.GrpLODBIAS, "ChkOvrdLODBIAS");
            this.tabFiltering.Controls.Add(this.GrpLODBIAS);
            //
            // NumLODBIAS
            //
            resources.ApplyResources(this.NumLODBIAS, "NumLODBIAS");
            this.NumLODBIAS.Name = "NumLODBIAS";
            this.NumLODBIAS.DecimalPlaces = 3;
            this.NumLODBIAS.Increment = 0.125M;
            this.NumLODBIAS.Maximum = 3M;
            this.NumLODBIAS.Minimum = -3M;
            this.NumLODBIAS.Tag = "LODBIAS";
            this.NumLODBIAS.Click += help;
            this.NumLODBIAS.ValueChanged += new EventHandler(this.NumLODBIAS_ValueChanged);
            this.NumLODBIAS.Leave += new EventHandler(this.NumLODBIAS_Leave);
            this.GrpLODBIAS.Controls.Add(this.NumLODBIAS);
            //
            // GrpDXT3
            //
            resources.ApplyResources(this.GrpDXT3, "GrpDXT3");
            this.GrpDXT3.Name = "GrpDXT3";
            this.ChkOvrdForceDXT3 = CreateOverrideCheckBox(this.GrpDXT3, "ChkOvrdForceDXT3");
            this.tabFiltering.Controls.Add(this.GrpDXT3);
            this.rdButtonsForceDXT3 = CreateRadioButtons(this.GrpDXT3, "RdBtnForceDXT3", 2, 2, 15, new EventHandler(this.RdBtnForceDXT3_CheckedChanged), help, "ForceDXT3_Off", "ForceDXT3_On");
            //
            // GrpPrerender
            //
            resources.ApplyResources(this.GrpPrerender, "GrpPrerender");
            this.GrpPrerender.Name = "GrpPrerender";
            this.ChkOvrdPrerenderLimit = CreateOverrideCheckBox(this.GrpPrerender, "ChkOvrdPrerenderLimit");
            this.tabFiltering.Controls.Add(this.GrpPrerender);
            //
            // NumPrerender
            //
            resources.ApplyResources(this.NumPrerender, "NumPrerender");
            this.NumPrerender.Name = "NumPrerender";
            this.NumPrerender.Maximum = 8M;
            this.NumPrerender.Tag = "Prerender";
            this.NumPrerender.Click += help;
            this.NumPrerender.ValueChanged += new EventHandler(this.NumPrerender_ValueChanged);
            this.NumPrerender.Leave += new EventHandler(this.NumPrerender_Leave);
            this.GrpPrerender.Controls.Add(this.NumPrerender);
            //
            // GrpPowerMode
            //
            resources.ApplyResources(this.GrpPowerMode, "GrpPowerMode");
            this.GrpPowerMode.Name = "GrpPowerMode";
            this.ChkOvrdPowerMode = CreateOverrideCheckBox(this.GrpPowerMode, "ChkOvrdPowerMode");
            this.tabFiltering.Controls.Add(this.GrpPowerMode);
            this.rdButtonsPowerMode = CreateRadioButtons(this.GrpPowerMode, "RdBtnPowerMode", 2, 1, 15, new EventHandler(this.RdBtnPowerMode_CheckedChanged), help, "PowerMode_Adapt", "PowerMode_Max");
            //
            // GrpMipMap
            //
            resources.ApplyResources(this.GrpMipMap, "GrpMipMap");
            this.GrpMipMap.Name = "GrpMipMap";
            this.ChkOvrdForceMipMap = CreateOverrideCheckBox(this.GrpMipMap, "ChkOvrdForceMipMap");
            this.tabFiltering.Controls.Add(this.GrpMipMap);
            this.rdButtonsMipMap = CreateRadioButtons(this.GrpMipMap, "RdBtnMipMap", 3, 3, 15, new EventHandler(this.RdBtnForceMipMap_CheckedChanged), help, "MipMap_None", "MipMap_Bi", "MipMap_Tri");
            //
            // GrpHDR
            //
            resources.ApplyResources(this.GrpHDR, "GrpHDR");
            this.GrpHDR.Name = "GrpHDR";
            this.ChkOvrdHDR = CreateOverrideCheckBox(this.GrpHDR, "ChkOvrdHDR");
            this.tabFiltering.Controls.Add(this.GrpHDR);
            this.rdButtonsHDR = CreateRadioButtons(this.GrpHDR, "RdBtnHDR", 2, 2, 15, new EventHandler(this.RdBtnHDR_CheckedChanged), help, "HDR_Off", "HDR_On");
            //
            // GrpAO
            //
            resources.ApplyResources(this.GrpAO, "GrpAO");
            this.GrpAO.Name = "GrpAO";
            this.ChkOvrdAmbientOcclusionMode = CreateOverrideCheckBox(this.GrpAO, "ChkOvrdAmbientOcclusionMode");
            this.tabFiltering.Controls.Add(this.GrpAO);
            //
            // ChkBtnAOEnabled
            //
            resources.ApplyResources(this.ChkBtnAOEnabled, "ChkBtnAOEnabled");
            this.ChkBtnAOEnabled.Name = "ChkBtnAOEnabled";
            this.ChkBtnAOEnabled.Tag = "AOEnable";
            this.ChkBtnAOEnabled.Click += help;
            this.ChkBtnAOEnabled.CheckedChanged += new EventHandler(this.ChkBtnAOEnabled_CheckedChanged);
            this.GrpAO.Controls.Add(this.ChkBtnAOEnabled);
            //
            // ComboAOFlags
            //
            resources.ApplyResources(this.ComboAOFlags, "ComboAOFlags");
            this.ComboAOFlags.Name = "ComboAOFlags";
            this.ComboAOFlags.Items.AddRange(new object[] {
                new CompatBitEntry(0x00000000, "AOFlagsNone", true),
                new CompatBitEntry(0x00000001, "AOFlags01", true),
                new CompatBitEntry(0x00000002, "AOFlags02", true),
                new CompatBitEntry(0x00000003, "AOFlags03", true),
                new CompatBitEntry(0x00000004, "AOFlags04", true),
                new CompatBitEntry(0x00000005, "AOFlags05", true),
                new CompatBitEntry(0x00000006, "AOFlags06", true),
                new CompatBitEntry(0x00000007, "AOFlags07", true),
                new CompatBitEntry(0x00000008, "AOFlags08", true),
                new CompatBitEntry(0x00000009, "AOFlags09", true),
                new CompatBitEntry(0x0000000A, "AOFlags0A", true),
                new CompatBitEntry(0x0000000D, "AOFlags0D", true),
                new CompatBitEntry(0x0000000E, "AOFlags0E", true),
                new CompatBitEntry(0x0000000F, "AOFlags0F", true),
                new CompatBitEntry(0x00000010, "AOFlags10", true),
                new CompatBitEntry(0x00010000, "AOFlags10000", true),
                new CompatBitEntry(0x00020000, "AOFlags20000", true),
                new CompatBitEntry(0x00040000, "AOFlags40000", true),
                new CompatBitEntry(0x00050000, "AOFlags50000", true),
                new CompatBitEntry(0x00060000, "AOFlags60000", true),
                new CompatBitEntry(0x00070000, "AOFlags70000", true),
                new CompatBitEntry(0x00080000, "AOFlags80000", true),
                new CompatBitEntry(0x00090000, "AOFlags90000", true),
                new CompatBitEntry(0x000A0000, "AOFlagsA0000", true),
                new CompatBitEntry(0x000B0000, "AOFlagsB0000", true)});
            this.ComboAOFlags.Tag = "AOFlags";
            this.ComboAOFlags.Click += help;
            this.ComboAOFlags.SelectedIndexChanged += new EventHandler(this.ComboAOFlags_SelectedIndexChanged);
            this.ComboAOFlags.Leave += new EventHandler(this.ComboAOFlags_Leave);
            this.GrpAO.Controls.Add(this.ComboAOFlags);
            //
            // GrpAAFeatureBits
            //
            resources.ApplyResources(this.GrpAAFeatureBits, "GrpAAFeatureBits");
            this.GrpAAFeatureBits.Name = "GrpAAFeatureBits";
            this.ChkOvrdAAFeatureBits = CreateOverrideCheckBox(this.GrpAAFeatureBits, "ChkOvrdAAFeatureBits");
            this.tabCompatibility.Controls.Add(this.GrpAAFeatureBits);
            //
            // ComboAAFeatureBits
            //
            resources.ApplyResources(this.ComboAAFeatureBits, "ComboAAFeatureBits");
            this.ComboAAFeatureBits.Name = "ComboAAFeatureBits";
            this.ComboAAFeatureBits.Items.AddRange(new object[] {
                new CompatBitEntry(0x00000000, "AAFeatureBitNone", true),
                new CompatBitEntry(0x00000001, "AAFeatureBitDunia", true),
                new CompatBitEntry(0x00000002, "AAFeatureBitEA", true),
                new CompatBitEntry(0x00000003, "AAFeatureBitEmpire", true),
                new CompatBitEntry(0x00000004, "AAFeatureBitGamebryo", true),
                new CompatBitEntry(0x00000005, "AAFeatureBitHDR", true),
                new CompatBitEntry(0x00000006, "AAFeatureBitHL2", true),
                new CompatBitEntry(0x00000007, "AAFeatureBitIllusion", true),
                new CompatBitEntry(0x00000008, "AAFeatureBitJericho", true),
                new CompatBitEntry(0x00000009, "AAFeatureBitLeague", true),
                new CompatBitEntry(0x0000000A, "AAFeatureBitNWN", true),
                new CompatBitEntry(0x0000000B, "AAFeatureBitOdin", true),
                new CompatBitEntry(0x0000000C, "AAFeatureBitOverlordII", true),
                new CompatBitEntry(0x0000000D, "AAFeatureBitScimitar", true),
                new CompatBitEntry(0x0000000E, "AAFeatureBitSTALKER", true),
                new CompatBitEntry(0x0000000F, "AAFeatureBitStarcraftII", true),
                new CompatBitEntry(0x00000010, "AAFeatureBitUE3", true),
                new CompatBitEntry(0x00000011, "AAFeatureBitVanguard", true)});
            this.ComboAAFeatureBits.Tag = "AAFeatureBits";
            this.ComboAAFeatureBits.Click += help;
            this.ComboAAFeatureBits.SelectedIndexChanged += new EventHandler(this.ComboAAFeatureBits_SelectedIndexChanged);
            this.ComboAAFeatureBits.Leave += new EventHandler(this.ComboAAFeatureBits_Leave);
            this.GrpAAFeatureBits.Controls.Add(this.ComboAAFeatureBits);
            //
            // GrpAAFeatureBitsDX10
            //
            resources.ApplyResources(this.GrpAAFeatureBitsDX10, "GrpAAFeatureBitsDX10");
            this.GrpAAFeatureBitsDX10.Name = "GrpAAFeatureBitsDX10";
            this.ChkOvrdAAFeatureBitsDX10 = CreateOverrideCheckBox(this.GrpAAFeatureBitsDX10, "ChkOvrdAAFeatureBitsDX10");
            this.tabCompatibility.Controls.Add(this.GrpAAFeatureBitsDX10);
            //
            // ComboAAFeatureBitsDX10
            //
            resources.ApplyResources(this.ComboAAFeatureBitsDX10, "ComboAAFeatureBitsDX10");
            this.ComboAAFeatureBitsDX10.Name = "ComboAAFeatureBitsDX10";
            this.ComboAAFeatureBitsDX10.Items.AddRange(new object[] {
                new CompatBitEntry(0x00000000, "AAFeatureBitNone", true),
                new CompatBitEntry(0x01000000, "AAFeatureBitDX10_01000000", true),
                new CompatBitEntry(0x02000000, "AAFeatureBitDX10_02000000", true),
                new CompatBitEntry(0x05000000, "AAFeatureBitDX10_05000000", true),
                new CompatBitEntry(0x00000001, "AAFeatureBitDX10Bioshock", true),
                new CompatBitEntry(0x00000002, "AAFeatureBitDX10_Dunia", true),
                new CompatBitEntry(0x00000003, "AAFeatureBitDX10_HAWX", true),
                new CompatBitEntry(0x00000004, "AAFeatureBitDX10_MassTech", true)});
            this.ComboAAFeatureBitsDX10.Tag = "AAFeatureBits";
            this.ComboAAFeatureBitsDX10.Click += help;
            this.ComboAAFeatureBitsDX10.SelectedIndexChanged += new EventHandler(this.ComboAAFeatureBitsDX10_SelectedIndexChanged);
            this.ComboAAFeatureBitsDX10.Leave += new EventHandler(this.ComboAAFeatureBitsDX10_Leave);
            this.GrpAAFeatureBitsDX10.Controls.Add(this.ComboAAFeatureBitsDX10);
            //
            // GrpD3D9ControlBits
            //
            resources.ApplyResources(this.GrpD3D9ControlBits, "GrpD3D9ControlBits");
            this.GrpD3D9ControlBits.Name = "GrpD3D9ControlBits";
            this.ChkOvrdD3D9ControlBits = CreateOverrideCheckBox(this.GrpD3D9ControlBits, "ChkOvrdD3D9ControlBits");
            this.tabCompatibility.Controls.Add(this.GrpD3D9ControlBits);
            //
            // ComboD3D9ControlBits
            //
            resources.ApplyResources(this.ComboD3D9ControlBits, "ComboD3D9ControlBits");
            this.ComboD3D9ControlBits.Name = "ComboD3D9ControlBits";
            this.ComboD3D9ControlBits.Items.AddRange(new object[] {
                new CompatBitEntry(0x00000000, "D3D9ControlBitNone", true),
                new CompatBitEntry(0x00000280, "D3D9ControlBit280", true),
                new CompatBitEntry(0x00000400, "D3D9ControlBit400", true),
                new CompatBitEntry(0x00001000, "D3D9ControlBit1000", true)});
            this.ComboD3D9ControlBits.Tag = "D3D9Compat";
            this.ComboD3D9ControlBits.Click += help;
            this.ComboD3D9ControlBits.SelectedIndexChanged += new EventHandler(this.ComboD3D9ControlBits_SelectedIndexChanged);
            this.ComboD3D9ControlBits.Leave += new EventHandler(this.ComboD3D9ControlBits_Leave);
            this.GrpD3D9ControlBits.Controls.Add(this.ComboD3D9ControlBits);
            //
            // GrpDynTiling
            //
            resources.ApplyResources(this.GrpDynTiling, "GrpDynTiling");
            this.GrpDynTiling.Name = "GrpDynTiling";
            this.ChkOvrdDynTiling = CreateOverrideCheckBox(this.GrpDynTiling, "ChkOvrdDynTiling");
            this.tabCompatibility.Controls.Add(this.GrpDynTiling);
            //
            // TxtDynTiling
            //
            resources.ApplyResources(this.TxtDynTiling, "TxtDynTiling");
            this.TxtDynTiling.Name = "TxtDynTiling";
            this.TxtDynTiling.Tag = "DynTiling";
            this.TxtDynTiling.Click += help;
            this.TxtDynTiling.TextChanged += new EventHandler(this.TxtDynTiling_TextChanged);
            this.GrpDynTiling.Controls.Add(this.TxtDynTiling);
            //
            // GrpOGLSupportBits
            //
            resources.ApplyResources(this.GrpOGLSupportBits, "GrpOGLSupportBits");
            this.GrpOGLSupportBits.Name = "GrpOGLSupportBits";
            this.ChkOvrdOGLSupportBits = CreateOverrideCheckBox(this.GrpOGLSupportBits, "ChkOvrdOGLSupportBits");
            this.tabCompatibility.Controls.Add(this.GrpOGLSupportBits);
            //
            // ComboCompatBits
            //
            resources.ApplyResources(this.ComboCompatBits, "ComboCompatBits");
            this.ComboCompatBits.Name = "ComboCompatBits";
            this.ComboCompatBits.Items.AddRange(new object[] {
                new CompatBitEntry(0x00000000, "OGLSupportBitNone", true),
                new CompatBitEntry(0x00000001, "OGLSupportBitCS4", true),
                new CompatBitEntry(0x00000002, "OGLSupportBitDoom3", true),
                new CompatBitEntry(0x00000003, "OGLSupportBitInventor", true),
                new CompatBitEntry(0x00000004, "OGLSupportBitKotor2", true),
                new CompatBitEntry(0x00000005, "OGLSupportBitNVDemo", true),
                new CompatBitEntry(0x00000006, "OGLSupportBitQuake3", true),
                new CompatBitEntry(0x00000007, "OGLSupportBitRiddick", true)});
            this.ComboCompatBits.Tag = "OGLSupportBits";
            this.ComboCompatBits.Click += help;
            this.ComboCompatBits.SelectedIndexChanged += new EventHandler(this.ComboCompatBits_SelectedIndexChanged);
            this.ComboCompatBits.Leave += new EventHandler(this.ComboCompatBits_Leave);
            this.GrpOGLSupportBits.Controls.Add(this.ComboCompatBits);
            //
            // GrpOGLSupportBits2
            //
            resources.ApplyResources(this.GrpOGLSupportBits2, "GrpOGLSupportBits2");
            this.GrpOGLSupportBits2.Name = "GrpOGLSupportBits2";
            this.ChkOvrdOGLSupportBits2 = CreateOverrideCheckBox(this.GrpOGLSupportBits2, "ChkOvrdOGLSupportBits2");
            this.tabCompatibility.Controls.Add(this.GrpOGLSupportBits2);
            //
            // ComboCompatBits2
            //
            resources.ApplyResources(this.ComboCompatBits2, "ComboCompatBits2");
            this.ComboCompatBits2.Name = "ComboCompatBits2";
            this.ComboCompatBits2.Items.AddRange(new object[] {
                new CompatBitEntry(0x00000000, "OGLSupportBitNone", true),
                new CompatBitEntry(0x00000001, "OGLSupportBitCS4", true),
                new CompatBitEntry(0x00000002, "OGLSupportBitDoom3", true),
                new CompatBitEntry(0x00000003, "OGLSupportBitInventor", true),
                new CompatBitEntry(0x00000004, "OGLSupportBitKotor2", true),
                new CompatBitEntry(0x00000005, "OGLSupportBitNVDemo", true),
                new CompatBitEntry(0x00000006, "OGLSupportBitQuake3", true),
                new CompatBitEntry(0x00000007, "OGLSupportBitRiddick", true)});
            this.ComboCompatBits2.Tag = "OGLSupportBits";
            this.ComboCompatBits2.Click += help;
            this.ComboCompatBits2.SelectedIndexChanged += new EventHandler(this.ComboCompatBits2_SelectedIndexChanged);
            this.ComboCompatBits2.Leave += new EventHandler(this.ComboCompatBits2_Leave);
            this.GrpOGLSupportBits2.Controls.Add(this.ComboCompatBits2);
            //
            // GrpDrvLimit
            //
            resources.ApplyResources(this.GrpDrvLimit, "GrpDrvLimit");
            this.GrpDrvLimit.Name = "GrpDrvLimit";
            this.ChkOvrdDriverExtLimit = CreateOverrideCheckBox(this.GrpDrvLimit, "ChkOvrdDriverExtLimit");
            this.tabCompatibility.Controls.Add(this.GrpDrvLimit);
            //
            // TxtDrvLimit
            //
            resources.ApplyResources(this.TxtDrvLimit, "TxtDrvLimit");
            this.TxtDrvLimit.Name = "TxtDrvLimit";
            this.TxtDrvLimit.Tag = "DrvExtLimit";
            this.TxtDrvLimit.Click += help;
            this.TxtDrvLimit.TextChanged += new EventHandler(this.TxtDrvLimit_TextChanged);
            this.GrpDrvLimit.Controls.Add(this.TxtDrvLimit);
            //
            // GrpOGLVersion
            //
            resources.ApplyResources(this.GrpOGLVersion, "GrpOGLVersion");
            this.GrpOGLVersion.Name = "GrpOGLVersion";
            this.ChkOvrdOGLVersion = CreateOverrideCheckBox(this.GrpOGLVersion, "ChkOvrdOGLVersion");
            this.tabCompatibility.Controls.Add(this.GrpOGLVersion);
            //
            // ComboOGLVersion
            //
            resources.ApplyResources(this.ComboOGLVersion, "ComboOGLVersion");
            this.ComboOGLVersion.Name = "ComboOGLVersion";
            this.ComboOGLVersion.Items.AddRange(new object[] { Texts.OGLVersionDefault, "1.1", "1.2", "1.3", "1.4", "1.5", "2.0", "2.1", "3.0" });
            this.ComboOGLVersion.Tag = "OGLVersion";
            this.ComboOGLVersion.Click += help;
            this.GrpOGLVersion.Controls.Add(this.ComboOGLVersion);
            this.ComboOGLVersion.TextChanged += new EventHandler(this.ComboOGLVersion_TextChanged);
            //
            // GrpConfClamp
            //
            resources.ApplyResources(this.GrpConfClamp, "GrpConfClamp");
            this.GrpConfClamp.Name = "GrpConfClamp";
            this.ChkOvrdConfTextureClamp = CreateOverrideCheckBox(this.GrpConfClamp, "ChkOvrdConfTextureClamp");
            this.tabOpenGL.Controls.Add(this.GrpConfClamp);
            this.rdButtonsConfClamp = CreateRadioButtons(this.GrpConfClamp, "RdBtnConfClamp", 3, 1, 15, new EventHandler(this.RdBtnConfClamp_CheckedChanged), help, "ConfClamp_HW", "ConfClamp_Off", "ConfClamp_Spec");
            //
            // GrpOGLThreading
            //
            resources.ApplyResources(this.GrpOGLThreading, "GrpOGLThreading");
            this.GrpOGLThreading.Name = "GrpOGLThreading";
            this.ChkOvrdOGLThreading = CreateOverrideCheckBox(this.GrpOGLThreading, "ChkOvrdOGLThreading");
            this.tabOpenGL.Controls.Add(this.GrpOGLThreading);
            //
            // ChkBtnOGLCtrlErrorRepOn
            //
            resources.ApplyResources(this.ChkBtnOGLCtrlErrorRepOn, "ChkBtnOGLCtrlErrorRepOn");
            this.ChkBtnOGLCtrlErrorRepOn.Name = "ChkBtnOGLCtrlErrorRepOn";
            this.ChkBtnOGLCtrlErrorRepOn.Tag = "OGLCtrlErrorRep_On";
            this.ChkBtnOGLCtrlErrorRepOn.Click += help;
            this.ChkBtnOGLCtrlErrorRepOn.CheckedChanged += new EventHandler(this.ChkBtnOGLCtrlErrorRepOn_CheckedChanged);
            this.GrpOGLThreading.Controls.Add(this.ChkBtnOGLCtrlErrorRepOn);
            //
            // ChkBtnOGLCtrlThreadingOff
            //
            resources.ApplyResources(this.ChkBtnOGLCtrlThreadingOff, "ChkBtnOGLCtrlThreadingOff");
            this.ChkBtnOGLCtrlThreadingOff.Name = "ChkBtnOGLCtrlThreadingOff";
            this.ChkBtnOGLCtrlThreadingOff.Tag = "OGLCtrlThreading_Off";
            this.ChkBtnOGLCtrlThreadingOff.Click += help;
            this.ChkBtnOGLCtrlThreadingOff.CheckedChanged += new EventHandler(this.ChkBtnOGLCtrlThreadingOff_CheckedChanged);
            this.GrpOGLThreading.Controls.Add(this.ChkBtnOGLCtrlThreadingOff);
            //
            // ChkBtnOGLCtrlThreadingOn
            //
            resources.ApplyResources(this.ChkBtnOGLCtrlThreadingOn, "ChkBtnOGLCtrlThreadingOn");
            this.ChkBtnOGLCtrlThreadingOn.Name = "ChkBtnOGLCtrlThreadingOn";
            this.ChkBtnOGLCtrlThreadingOn.Tag = "OGLCtrlThreading_On";
            this.ChkBtnOGLCtrlThreadingOn.Click += help;
            this.ChkBtnOGLCtrlThreadingOn.CheckedChanged += new EventHandler(this.ChkBtnOGLCtrlThreadingOn_CheckedChanged);
            this.GrpOGLThreading.Controls.Add(this.ChkBtnOGLCtrlThreadingOn);
            //
            // GrpOGLMultiDispMode
            //
            resources.ApplyResources(this.GrpOGLMultiDispMode, "GrpOGLMultiDispMode");
            this.GrpOGLMultiDispMode.Name = "GrpOGLMultiDispMode";
            this.ChkOvrdOGLMultiDispMode = CreateOverrideCheckBox(this.GrpOGLMultiDispMode, "ChkOvrdOGLMultiDispMode");
            this.tabOpenGL.Controls.Add(this.GrpOGLMultiDispMode);
            this.rdButtonsOGLMultiDispMode = CreateRadioButtons(this.GrpOGLMultiDispMode, "RdBtnOGLMultiDispMode", 3, 1, 15, new EventHandler(this.RdBtnOGLMultiDispMode_CheckedChanged), help, "OGLMultiDisp_Compat", "OGLMultiDisp_Multi", "OGLMultiDisp_Single");
            //
            // GrpOGLSnglBckDpthBuf
            //
            resources.ApplyResources(this.GrpOGLSnglBckDpthBuf, "GrpOGLSnglBckDpthBuf");
            this.GrpOGLSnglBckDpthBuf.Name = "GrpOGLSnglBckDpthBuf";
            this.ChkOvrdOGLSingleBackDepthBuffer = CreateOverrideCheckBox(this.GrpOGLSnglBckDpthBuf, "ChkOvrdOGLSingleBackDepthBuffer");
            this.tabOpenGL.Controls.Add(this.GrpOGLSnglBckDpthBuf);
            this.rdButtonsOGLSnglBckDpthBuf = CreateRadioButtons(this.GrpOGLSnglBckDpthBuf, "RdBtnOGLSnglBckDpthBuf", 2, 2, 15, new EventHandler(this.RdBtnOGLSnglBckDpthBuf_CheckedChanged), help);
            //
            // GrpOGLMultMonBuf
            //
            resources.ApplyResources(this.GrpOGLMultMonBuf, "GrpOGLMultMonBuf");
            this.GrpOGLMultMonBuf.Name = "GrpOGLMultMonBuf";
            this.ChkOvrdOGLMultiMonitorBuffer = CreateOverrideCheckBox(this.GrpOGLMultMonBuf, "ChkOvrdOGLMultiMonitorBuffer");
            this.tabOpenGL.Controls.Add(this.GrpOGLMultMonBuf);
            this.rdButtonsOGLMultMonBuf = CreateRadioButtons(this.GrpOGLMultMonBuf, "RdBtnOGLMultMonBuf", 2, 2, 15, new EventHandler(this.RdBtnOGLMultMonBuf_CheckedChanged), help);
            //
            // PicSLILogo
            //
            resources.ApplyResources(this.PicSLILogo, "PicSLILogo");
            this.PicSLILogo.Name = "PicSLILogo";
            this.PicSLILogo.Image = Images.SLILogo;
            this.PicSLILogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.tabSLI.Controls.Add(this.PicSLILogo);
            //
            // labSLIDetect1
            //
            resources.ApplyResources(this.labSLIDetect1, "labSLIDetect1");
            this.labSLIDetect1.Name = "labSLIDetect1";
            this.tabSLI.Controls.Add(this.labSLIDetect1);
            //
            // labSLIDetect2
            //
            resources.ApplyResources(this.labSLIDetect2, "labSLIDetect2");
            this.labSLIDetect2.Name = "labSLIDetect2";
            this.tabSLI.Controls.Add(this.labSLIDetect2);
            //
            // GrpSLIGraph
            //
            resources.ApplyResources(this.GrpSLIGraph, "GrpSLIGraph");
            this.GrpSLIGraph.Name = "GrpSLIGraph";
            this.ChkOvrdSLIGraph = CreateOverrideCheckBox(this.GrpSLIGraph, "ChkOvrdSLIGraph");
            this.tabSLI.Controls.Add(this.GrpSLIGraph);
            this.rdButtonsSLIGraph = CreateRadioButtons(this.GrpSLIGraph, "RdBtnSLIGraph", 2, 2, 15, new EventHandler(this.RdBtnSLIGraph_CheckedChanged), help, "SLIGraph_Off", "SLIGraph_On");
            //
            // GrpSLI
            //
            resources.ApplyResources(this.GrpSLI, "GrpSLI");
            this.GrpSLI.Name = "GrpSLI";
            this.ChkOvrdSLI = CreateOverrideCheckBox(this.GrpSLI, "ChkOvrdSLI");
            this.tabSLI.Controls.Add(this.GrpSLI);
            //
            // ComboSLIMode
            //
            resources.ApplyResources(this.ComboSLIMode, "ComboSLIMode");
            this.ComboSLIMode.Name = "ComboSLIMode";
            this.ComboSLIMode.Items.AddRange(new object[] {
                new CompatBitEntry(0, "SLIModeAuto"),
                new CompatBitEntry(1, "SLIModeAFR"),
                new CompatBitEntry(2, "SLIModeSFR"),
                new CompatBitEntry(3, "SLIModeAFRSFR"),
                new CompatBitEntry(4, "SLIModeSingle"),
                new CompatBitEntry(5, "SLIModeAFR4Way"),
                new CompatBitEntry(6, "SLIModeAFR3Way")});
            this.ComboSLIMode.Tag = "SLIMode";
            this.ComboSLIMode.Click += help;
            this.ComboSLIMode.SelectedIndexChanged += new EventHandler(this.ComboSLIMode_SelectedIndexChanged);
            this.ComboSLIMode.Leave += new EventHandler(this.ComboSLIMode_Leave);
            this.GrpSLI.Controls.Add(this.ComboSLIMode);
            //
            // btnAFR2
            //
            resources.ApplyResources(this.btnAFR2, "btnAFR2");
            this.btnAFR2.Name = "btnAFR2";
            this.btnAFR2.Tag = "SLIMode";
            this.btnAFR2.Click += help;
            this.btnAFR2.Click += new EventHandler(this.btnAFR2_Click);
            this.GrpSLI.Controls.Add(this.btnAFR2);
            //
            // LstSLICompat
            //
            resources.ApplyResources(this.LstSLICompat, "LstSLICompat");
            this.LstSLICompat.Name = "LstSLICompat";
            this.LstSLICompat.CheckBoxes = true;
            this.LstSLICompat.View = View.List;
            for (int bit = 3; bit < 32; bit++)
                this.LstSLICompat.Items.Add((1u << bit).ToString("X8"));
            this.LstSLICompat.Tag = "SLI_Flags";
            this.LstSLICompat.Click += help;
            this.LstSLICompat.ItemCheck += new ItemCheckEventHandler(this.LstSLICompat_ItemCheck);
            this.LstSLICompat.VisibleChanged += new EventHandler(this.LstSLICompat_VisibleChanged);
            this.GrpSLI.Controls.Add(this.LstSLICompat);
            //
            // EditSLIGeneralHex
            //
            resources.ApplyResources(this.EditSLIGeneralHex, "EditSLIGeneralHex");
            this.EditSLIGeneralHex.Name = "EditSLIGeneralHex";
            this.EditSLIGeneralHex.Tag = "SLI_Flags";
            this.EditSLIGeneralHex.Click += help;
            this.EditSLIGeneralHex.TextChanged += new EventHandler(this.EditSLIGeneralHex_TextChanged);
            this.GrpSLI.Controls.Add(this.EditSLIGeneralHex);
            //
            // LstSLIOGLOpt
            //
            resources.ApplyResources(this.LstSLIOGLOpt, "LstSLIOGLOpt");
            this.LstSLIOGLOpt.Name = "LstSLIOGLOpt";
            this.LstSLIOGLOpt.CheckBoxes = true;
            this.LstSLIOGLOpt.View = View.List;
            for (int bit = 0; bit < 32; bit++)
                this.LstSLIOGLOpt.Items.Add((1u << bit).ToString("X8"));
            this.LstSLIOGLOpt.Tag = "SLI_Flags";
            this.LstSLIOGLOpt.Click += help;
            this.LstSLIOGLOpt.ItemCheck += new ItemCheckEventHandler(this.LstSLIOGLOpt_ItemCheck);
            this.LstSLIOGLOpt.VisibleChanged += new EventHandler(this.LstSLIOGLOpt_VisibleChanged);
            this.GrpSLI.Controls.Add(this.LstSLIOGLOpt);
            //
            // EditSLIOGLHex
            //
            resources.ApplyResources(this.EditSLIOGLHex, "EditSLIOGLHex");
            this.EditSLIOGLHex.Name = "EditSLIOGLHex";
            this.EditSLIOGLHex.Tag = "SLI_Flags";
            this.EditSLIOGLHex.Click += help;
            this.EditSLIOGLHex.TextChanged += new EventHandler(this.EditSLIOGLHex_TextChanged);
            this.GrpSLI.Controls.Add(this.EditSLIOGLHex);
            //
            // GrpMultiCPU
            //
            resources.ApplyResources(this.GrpMultiCPU, "GrpMultiCPU");
            this.GrpMultiCPU.Name = "GrpMultiCPU";
            this.ChkOvrdMultiCPU = CreateOverrideCheckBox(this.GrpMultiCPU, "ChkOvrdMultiCPU");
            this.tabSLI.Controls.Add(this.GrpMultiCPU);
            this.rdButtonsMultiCPU = CreateRadioButtons(this.GrpMultiCPU, "RdBtnMultiCPU", 2, 2, 15, new EventHandler(this.RdBtnMultiCPU_CheckedChanged), help, "MultiCore_Off", "MultiCore_On");
            //
            // GrpSLIDX10
            //
            resources.ApplyResources(this.GrpSLIDX10, "GrpSLIDX10");
            this.GrpSLIDX10.Name = "GrpSLIDX10";
            this.ChkOvrdSLIDX10 = CreateOverrideCheckBox(this.GrpSLIDX10, "ChkOvrdSLIDX10");
            this.tabSLI.Controls.Add(this.GrpSLIDX10);
            //
            // ComboSLIDX10Mode
            //
            resources.ApplyResources(this.ComboSLIDX10Mode, "ComboSLIDX10Mode");
            this.ComboSLIDX10Mode.Name = "ComboSLIDX10Mode";
            this.ComboSLIDX10Mode.Items.AddRange(new object[] {
                new CompatBitEntry(0, "SLIModeAuto"),
                new CompatBitEntry(1, "SLIModeAFR"),
                new CompatBitEntry(2, "SLIModeSFR"),
                new CompatBitEntry(3, "SLIModeAFRSFR"),
                new CompatBitEntry(4, "SLIModeSingle"),
                new CompatBitEntry(5, "SLIModeAFR4Way"),
                new CompatBitEntry(6, "SLIModeAFR3Way")});
            this.ComboSLIDX10Mode.Tag = "SLIMode";
            this.ComboSLIDX10Mode.Click += help;
            this.ComboSLIDX10Mode.SelectedIndexChanged += new EventHandler(this.ComboSLIDX10Mode_SelectedIndexChanged);
            this.ComboSLIDX10Mode.Leave += new EventHandler(this.ComboSLIDX10Mode_Leave);
            this.GrpSLIDX10.Controls.Add(this.ComboSLIDX10Mode);
            //
            // LstSLIDX10Compat
            //
            resources.ApplyResources(this.LstSLIDX10Compat, "LstSLIDX10Compat");
            this.LstSLIDX10Compat.Name = "LstSLIDX10Compat";
            this.LstSLIDX10Compat.CheckBoxes = true;
            this.LstSLIDX10Compat.View = View.List;
            for (int bit = 4; bit < 32; bit++)
                this.LstSLIDX10Compat.Items.Add((1u << bit).ToString("X8"));
            this.LstSLIDX10Compat.Tag = "SLI_Flags";
            this.LstSLIDX10Compat.Click += help;
            this.LstSLIDX10Compat.ItemCheck += new ItemCheckEventHandler(this.LstSLIDX10Compat_ItemCheck);
            this.LstSLIDX10Compat.VisibleChanged += new EventHandler(this.LstSLIDX10Compat_VisibleChanged);
            this.GrpSLIDX10.Controls.Add(this.LstSLIDX10Compat);
            //
            // EditSLIDX10GeneralHex
            //
            resources.ApplyResources(this.EditSLIDX10GeneralHex, "EditSLIDX10GeneralHex");
            this.EditSLIDX10GeneralHex.Name = "EditSLIDX10GeneralHex";
            this.EditSLIDX10GeneralHex.Tag = "SLI_Flags";
            this.EditSLIDX10GeneralHex.Click += help;
            this.EditSLIDX10GeneralHex.TextChanged += new EventHandler(this.EditSLIDX10GeneralHex_TextChanged);
            this.GrpSLIDX10.Controls.Add(this.EditSLIDX10GeneralHex);
            //
            // GrpSLIStereo
            //
            resources.ApplyResources(this.GrpSLIStereo, "GrpSLIStereo");
            this.GrpSLIStereo.Name = "GrpSLIStereo";
            this.ChkOvrdSLIStereo = CreateOverrideCheckBox(this.GrpSLIStereo, "ChkOvrdSLIStereo");
            this.tabSLI.Controls.Add(this.GrpSLIStereo);
            //
            // TxtSLIStereo
            //
            resources.ApplyResources(this.TxtSLIStereo, "TxtSLIStereo");
            this.TxtSLIStereo.Name = "TxtSLIStereo";
            this.TxtSLIStereo.Tag = "SLIStereoMode";
            this.TxtSLIStereo.Click += help;
            this.TxtSLIStereo.TextChanged += new EventHandler(this.TxtSLIStereo_TextChanged);
            this.GrpSLIStereo.Controls.Add(this.TxtSLIStereo);
            //
            // GrpHybridSLI
            //
            resources.ApplyResources(this.GrpHybridSLI, "GrpHybridSLI");
            this.GrpHybridSLI.Name = "GrpHybridSLI";
            this.ChkOvrdHybridSLI = CreateOverrideCheckBox(this.GrpHybridSLI, "ChkOvrdHybridSLI");
            this.tabSLI.Controls.Add(this.GrpHybridSLI);
            //
            // TxtHybridMode
            //
            resources.ApplyResources(this.TxtHybridMode, "TxtHybridMode");
            this.TxtHybridMode.Name = "TxtHybridMode";
            this.TxtHybridMode.Tag = "HybridMode";
            this.TxtHybridMode.Click += help;
            this.TxtHybridMode.TextChanged += new EventHandler(this.TxtHybridMode_TextChanged);
            this.GrpHybridSLI.Controls.Add(this.TxtHybridMode);
            //
            // GrpHybridSLIDX10
            //
            resources.ApplyResources(this.GrpHybridSLIDX10, "GrpHybridSLIDX10");
            this.GrpHybridSLIDX10.Name = "GrpHybridSLIDX10";
            this.ChkOvrdHybridSLIDX10 = CreateOverrideCheckBox(this.GrpHybridSLIDX10, "ChkOvrdHybridSLIDX10");
            this.tabSLI.Controls.Add(this.GrpHybridSLIDX10);
            //
            // TxtHybridModeDX10
            //
            resources.ApplyResources(this.TxtHybridModeDX10, "TxtHybridModeDX10");
            this.TxtHybridModeDX10.Name = "TxtHybridModeDX10";
            this.TxtHybridModeDX10.Tag = "HybridMode";
            this.TxtHybridModeDX10.Click += help;
            this.TxtHybridModeDX10.TextChanged += new EventHandler(this.TxtHybridModeDX10_TextChanged);
            this.GrpHybridSLIDX10.Controls.Add(this.TxtHybridModeDX10);
            //
            // GrpHybridSLIOGL
            //
            resources.ApplyResources(this.GrpHybridSLIOGL, "GrpHybridSLIOGL");
            this.GrpHybridSLIOGL.Name = "GrpHybridSLIOGL";
            this.ChkOvrdHybridSLIOGL = CreateOverrideCheckBox(this.GrpHybridSLIOGL, "ChkOvrdHybridSLIOGL");
            this.tabSLI.Controls.Add(this.GrpHybridSLIOGL);
            //
            // TxtHybridModeOGL
            //
            resources.ApplyResources(this.TxtHybridModeOGL, "TxtHybridModeOGL");
            this.TxtHybridModeOGL.Name = "TxtHybridModeOGL";
            this.TxtHybridModeOGL.Tag = "HybridMode";
            this.TxtHybridModeOGL.Click += help;
            this.TxtHybridModeOGL.TextChanged += new EventHandler(this.TxtHybridModeOGL_TextChanged);
            this.GrpHybridSLIOGL.Controls.Add(this.TxtHybridModeOGL);
            //
            // RTxtDescription
            //
            resources.ApplyResources(this.RTxtDescription, "RTxtDescription");
            this.RTxtDescription.Name = "RTxtDescription";
            this.RTxtDescription.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.RTxtDescription.ReadOnly = true;
            this.RTxtDescription.LinkClicked += new LinkClickedEventHandler(this.RTxtDescription_LinkClicked);
            //
            // ProgressScan
            //
            resources.ApplyResources(this.ProgressScan, "ProgressScan");
            this.ProgressScan.Name = "ProgressScan";
            this.ProgressScan.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ProgressScan.Visible = false;
            //
            // menus
            //
            this.menuToolsLangAuto = CreateMenuItem("menuToolsLangAuto", new EventHandler(this.menuToolsLangAuto_Click));
            this.menuToolsLangEN = CreateMenuItem("menuToolsLangEN", new EventHandler(this.menuToolsLangEN_Click));
            this.menuToolsLangDE = CreateMenuItem("menuToolsLangDE", new EventHandler(this.menuToolsLangDE_Click));
            this.menuToolsLangPL = CreateMenuItem("menuToolsLangPL", new EventHandler(this.menuToolsLangPL_Click));
            this.menuToolsLangES = CreateMenuItem("menuToolsLangES", new EventHandler(this.menuToolsLangES_Click));
            this.menuToolsLangIT = CreateMenuItem("menuToolsLangIT", new EventHandler(this.menuToolsLangIT_Click));
            this.menuToolsLangFR = CreateMenuItem("menuToolsLangFR", new EventHandler(this.menuToolsLangFR_Click));
            this.menuToolsLangJP = CreateMenuItem("menuToolsLangJP", new EventHandler(this.menuToolsLangJP_Click));
            this.menuProfileImport = CreateMenuItem("menuProfileImport", new EventHandler(this.menuProfileImport_Click));
            this.menuProfileExport = CreateMenuItem("menuProfileExport", new EventHandler(this.menuProfileExport_Click));
            this.menuProfileRestore = CreateMenuItem("menuProfileRestore", new EventHandler(this.menuProfileRestore_Click));
            this.menuItemQuit = CreateMenuItem("menuItemQuit", new EventHandler(this.menuItemQuit_Click));
            this.menuToolsGPUInfo = CreateMenuItem("menuToolsGPUInfo", new EventHandler(this.menuToolsGPUInfo_Click));
            this.menuToolsUpdateRegistry = CreateMenuItem("menuToolsUpdateRegistry", new EventHandler(this.menuToolsUpdateRegistry_Click));
            this.menuToolsRestoreDefault = CreateMenuItem("menuToolsRestoreDefault", new EventHandler(this.menuToolsRestoreDefault_Click));
            this.menuToolsRestoreBestQuality = CreateMenuItem("menuToolsRestoreBestQuality", new EventHandler(this.menuToolsRestoreBestQuality_Click));
            this.menuToolsRemoveCustomProfiles = CreateMenuItem("menuToolsRemoveCustomProfiles", new EventHandler(this.menuToolsRemoveCustomProfiles_Click));
            this.menuToolsAllowOverridePreDef = CreateMenuItem("menuToolsAllowOverridePreDef", new EventHandler(this.menuToolsAllowOverridePreDef_Click));
            this.menuOptAdvancedMode = CreateMenuItem("menuOptAdvancedMode", new EventHandler(this.menuOptAdvancedMode_Click));
            this.menuToolsTrayMode = CreateMenuItem("menuToolsTrayMode", new EventHandler(this.menuToolsTrayMode_Click));
            this.menuToolsAutoStart = CreateMenuItem("menuToolsAutoStart", new EventHandler(this.menuToolsAutoStart_Click));
            this.menuToolsSplashScreen = CreateMenuItem("menuToolsSplashScreen", new EventHandler(this.menuToolsSplashScreen_Click));
            this.menuHelpHelp = CreateMenuItem("menuHelpHelp", new EventHandler(this.menuHelpHelp_Click));
            this.menuHelp3DCenter = CreateMenuItem("menuHelp3DCenter", new EventHandler(this.menuHelp3DCenter_Click));
            this.menuHelpCheckUpdate = CreateMenuItem("menuHelpCheckUpdate", new EventHandler(this.menuHelpCheckUpdate_Click));
            this.menuHelpConfigAutoUpdate = CreateMenuItem("menuHelpConfigAutoUpdate", new EventHandler(this.menuHelpConfigAutoUpdate_Click));
            this.menuHelpAbout = CreateMenuItem("menuHelpAbout", new EventHandler(this.menuHelpAbout_Click));
            this.MenuMain.MenuItems.AddRange(new MenuItem[] {
                CreateMenuItem("menuProfile", null,
                    this.menuProfileImport,
                    this.menuProfileExport,
                    this.menuProfileRestore,
                    new MenuItem("-"),
                    this.menuItemQuit),
                CreateMenuItem("menuTools", null,
                    this.menuToolsGPUInfo,
                    this.menuToolsUpdateRegistry,
                    this.menuToolsRestoreDefault,
                    this.menuToolsRestoreBestQuality,
                    this.menuToolsRemoveCustomProfiles,
                    new MenuItem("-"),
                    this.menuToolsAllowOverridePreDef,
                    this.menuOptAdvancedMode,
                    this.menuToolsTrayMode,
                    this.menuToolsAutoStart,
                    this.menuToolsSplashScreen,
                    CreateMenuItem("menuToolsLanguage", null,
                        this.menuToolsLangAuto,
                        this.menuToolsLangEN,
                        this.menuToolsLangDE,
                        this.menuToolsLangPL,
                        this.menuToolsLangES,
                        this.menuToolsLangIT,
                        this.menuToolsLangFR,
                        this.menuToolsLangJP)),
                CreateMenuItem("menuHelp", null,
                    this.menuHelpHelp,
                    this.menuHelp3DCenter,
                    new MenuItem("-"),
                    this.menuHelpCheckUpdate,
                    this.menuHelpConfigAutoUpdate,
                    new MenuItem("-"),
                    this.menuHelpAbout)});
            this.menuProfileNew = CreateMenuItem("menuProfileNew", new EventHandler(this.menuProfileNew_Click));
            this.menuProfileRename = CreateMenuItem("menuProfileRename", new EventHandler(this.menuProfileRename_Click));
            this.menuProfileDelete = CreateMenuItem("menuProfileDelete", new EventHandler(this.menuProfileDelete_Click));
            this.menuProfileRevert = CreateMenuItem("menuProfileRevert", new EventHandler(this.menuProfileRevert_Click));
            this.MenuProfiles.MenuItems.AddRange(new MenuItem[] { this.menuProfileNew, this.menuProfileRename, this.menuProfileDelete, this.menuProfileRevert });
            this.menuTrayAAEnhance = CreateMenuItem("menuTrayAAEnhance", new EventHandler(this.menuTrayAAMode_Click));
            this.trayMenuAAFlagsOrig = new MenuItem[] {
                this.menuTrayAAEnhance,
                CreateMenuItem("menuTrayAAGamma", new EventHandler(this.menuTrayAAMode_Click)),
                CreateMenuItem("menuTrayAATransMS", new EventHandler(this.menuTrayAAMode_Click)),
                CreateMenuItem("menuTrayAATransSS2", new EventHandler(this.menuTrayAAMode_Click)),
                CreateMenuItem("menuTrayAATransSS4", new EventHandler(this.menuTrayAAMode_Click)),
                CreateMenuItem("menuTrayAATransSS8", new EventHandler(this.menuTrayAAMode_Click))};
            this.trayMenuAAFlags = new MenuItem[this.trayMenuAAFlagsOrig.Length];
            this.menuTrayAA = CreateMenuItem("menuTrayAA", null, this.trayMenuAAFlagsOrig);
            this.menuTrayAA.MenuItems.Add("-");
            this.trayMenuAF = CreateRadioMenuItems(new EventHandler(this.menuTrayAFMode_Click), Array.ConvertAll(this.rdButtonsAF, button => button.Text));
            this.trayMenuVSync = CreateRadioMenuItems(new EventHandler(this.menuTrayVSyncMode_Click), Array.ConvertAll(this.rdButtonsVSync, button => button.Text));
            this.trayMenuPerf = CreateRadioMenuItems(new EventHandler(this.menuTrayPerfMode_Click), Array.ConvertAll(this.rdButtonsPerf, button => button.Text));
            this.trayMenuSLI = CreateRadioMenuItems(new EventHandler(this.menuTraySLIMode_Click), Texts.SLIModeSingle, Texts.SLIModeAuto,
                Texts.SLIModeSFR, Texts.SLIModeAFR, Texts.SLIModeNewAFR, Texts.SLIModeAFRSFR, Texts.SLIModeAFR3Way, Texts.SLIModeAFR4Way);
            string[] lodBias = new string[9];
            for (int i = 0; i < lodBias.Length; i++)
                lodBias[i] = ((i - 4) / 8.0).ToString("+0.000;-0.000;0");
            this.trayMenuLOD = CreateRadioMenuItems(new EventHandler(this.menuTrayLODBIAS_Click), lodBias);
            this.menuTrayVSyncTB = CreateMenuItem("menuTrayVSyncTB", new EventHandler(this.menuTrayVSyncTB_Click));
            this.menuTrayVSync = CreateMenuItem("menuTrayVSync", null, this.trayMenuVSync);
            this.menuTrayVSync.MenuItems.Add("-");
            this.menuTrayVSync.MenuItems.Add(this.menuTrayVSyncTB);
            this.menuTraySLIGraph = CreateMenuItem("menuTraySLIGraph", new EventHandler(this.menuTraySLIGraph_Click));
            this.menuTrayOptTrilinear = CreateMenuItem("menuTrayOptTrilinear", new EventHandler(this.menuTrayOptTrilinear_Click));
            this.menuTrayOptAnisoFilter = CreateMenuItem("menuTrayOptAnisoFilter", new EventHandler(this.menuTrayOptAnisoFilter_Click));
            this.menuTrayOptAnisoSample = CreateMenuItem("menuTrayOptAnisoSample", new EventHandler(this.menuTrayOptAnisoSample_Click));
            this.menuTrayOptLODClamp = CreateMenuItem("menuTrayOptLODClamp", new EventHandler(this.menuTrayOptLODClamp_Click));
            this.menuTrayOptForceDXT3 = CreateMenuItem("menuTrayOptForceDXT3", new EventHandler(this.menuTrayOptForceDXT3_Click));
            this.menuTrayMultiCPU = CreateMenuItem("menuTrayMultiCPU", new EventHandler(this.menuTrayMultiCPU_Click));
            this.menuTrayAutoStart = CreateMenuItem("menuTrayAutoStart", new EventHandler(this.menuToolsAutoStart_Click));
            this.menuTrayShowWin = CreateMenuItem("menuTrayShowWin", new EventHandler(this.menuTrayShowWin_Click));
            this.menuTrayQuit = CreateMenuItem("menuTrayQuit", new EventHandler(this.menuTrayQuit_Click));
            this.MenuTrayIcon.MenuItems.AddRange(new MenuItem[] {
                this.menuTrayAA,
                CreateMenuItem("menuTrayAF", null,
                    this.trayMenuAF),
                this.menuTrayVSync,
                CreateMenuItem("menuTraySLI", null,
                    this.trayMenuSLI),
                this.menuTraySLIGraph,
                CreateMenuItem("menuTrayPerf", null,
                    this.trayMenuPerf),
                new MenuItem("-"),
                this.menuTrayOptTrilinear,
                this.menuTrayOptAnisoFilter,
                this.menuTrayOptAnisoSample,
                this.menuTrayOptLODClamp,
                this.menuTrayOptForceDXT3,
                CreateMenuItem("menuTrayLOD", null,
                    this.trayMenuLOD),
                this.menuTrayMultiCPU,
                new MenuItem("-"),
                this.menuTrayAutoStart,
                this.menuTrayShowWin,
                this.menuTrayQuit});
            this.menuTrayShowWin.DefaultItem = true;
            //
            // SysTrayIconMain
            //
            this.SysTrayIconMain.ContextMenu = this.MenuTrayIcon;
            this.SysTrayIconMain.Icon = Images.nHancerIcon;
            this.SysTrayIconMain.Text = "nHancer";
            this.SysTrayIconMain.DoubleClick += new EventHandler(this.menuTrayShowWin_Click);
            //
            // BackWorkerScan
            //
            this.BackWorkerScan.WorkerReportsProgress = true;
            this.BackWorkerScan.WorkerSupportsCancellation = true;
            this.BackWorkerScan.DoWork += new DoWorkEventHandler(this.BackWorkerScan_DoWork);
            this.BackWorkerScan.ProgressChanged += new ProgressChangedEventHandler(this.BackWorkerScan_ProgressChanged);
            this.BackWorkerScan.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackWorkerScan_RunWorkerCompleted);
            //
            // file dialogs
            //
            this.ImportFileDlg.Filter = Texts.ImportFileDlgFilter;
            this.ImportFileDlg.Multiselect = true;
            this.ImportFileDlg.Title = Texts.ImportFileDlgTitle;
            this.ExportFileDlg.Filter = Texts.ExportFileDlgFilter;
            this.ExportFileDlg.Title = Texts.ExportFileDlgTitle;
            this.RestoreFileDlg.Filter = Texts.RestoreFileDlgFilter;
            this.RestoreFileDlg.Multiselect = true;
            this.RestoreFileDlg.Title = Texts.RestoreFileDlgTitle;
            //
            // MainWnd
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.RdBtnSettGlobal);
            this.Controls.Add(this.RdBtnSettProfile);
            this.Controls.Add(this.LstProfiles);
            this.Controls.Add(this.LstExecutables);
            this.Controls.Add(this.BtnAddExe);
            this.Controls.Add(this.BtnRemoveExe);
            this.Controls.Add(this.TxtProfileDescr);
            this.Controls.Add(this.TabCtrlSettings);
            this.Controls.Add(this.RTxtDescription);
            this.Controls.Add(this.ProgressScan);
            this.Icon = Images.nHancerIcon;
            this.Menu = this.MenuMain;
            this.Name = "MainWnd";
            this.Closing += new CancelEventHandler(this.MainWnd_Closing);
            this.Load += new EventHandler(this.MainWnd_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
