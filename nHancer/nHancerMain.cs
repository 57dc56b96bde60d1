namespace nHancer
{
	using nHancer.AppData;
	using nHancer.NVAPI;
	using nHancer.Options;
	using nHancer.Registry;
	using nHancer.Scanner;
	using nHancer.UI;
	using nHancer.XML;
	using nHancerNVAPIWrapper;
	using System;
	using System.Collections;
	using System.Collections.Generic;	
	using System.Diagnostics;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Resources;
	using System.Threading;
	using System.Runtime.CompilerServices;
	using System.Runtime.Remoting;
	using System.Runtime.Remoting.Channels;
	using System.Runtime.Remoting.Channels.Ipc;
	using System.Runtime.InteropServices;
	using System.Security.Principal;
	using System.Windows.Forms;
	using System.ComponentModel;

	using nHancerServiceRemoting;


	/// <summary>
	/// This is the program entry and the one shared object for the session. It runs startup, owns
	/// the profile list built from the driver files and the extended store, and relays change
	/// events between the window and the storages.
	/// </summary>
	public class nHancerMain
	{
		public delegate void ApplicationChangedEventHandler(object source, ApplicationChangedEventArgs args);
		public delegate void ActiveSettingChangedEventHandler(object source, ActiveSettingChangedEventArgs args);
		public delegate void GlobalSettingRegChangedEventHandler(object source, GlobalSettingRegChangedEventArgs args);
		public delegate void XMLRepositoryChangedEventHandler (object source, XMLRepositoryChangedEventArgs args);

		private const int SW_SHOWNORMAL = 1;
		[DllImport("User32.dll")]
		private static extern bool ShowWindowAsync (IntPtr hWnd, int cmdShow);
		[DllImport("User32.dll")]
		private static extern bool SetForegroundWindow (IntPtr hWnd);


		/// <summary>
		/// Main keeps building new instances while this is set. ChangeLanguage sets it, and the
		/// next Run clears it.
		/// </summary>
		private static bool restart = false;


		private readonly string nvAppsFilename_system32 = Environment.SystemDirectory + "\\nvapps.xml";
		private readonly string nvAppsFilename_ProgramData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\NVIDIA\\nvapps.xml";
		/// <summary>
		/// A file at this per-user VirtualStore path is deleted at every startup.
		/// </summary>
		private readonly string nvAppsFilename_LocalVirtualProgramData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\VirtualStore\\ProgramData\\NVIDIA\\nvapps.xml";
		
		/// <summary>
		/// {0} is the driver version; for example, 19107 gives "\nvapps_backup_19107", and
		/// BackupStorage appends ".xml".
		/// </summary>
		private readonly string nvAppsBackupFilename = "\\nvapps_backup_{0}";
		private readonly string extendedProfileFilename = "\\ExtendedProfile";
		private readonly string logFile = "\\nHancer.log";

		private ApplicationChangedEventHandler applicationChanged = null;
		private ActiveSettingChangedEventHandler activeSettingChanged = null;
		private GlobalSettingRegChangedEventHandler globalSettingRegChanged = null;
		private XMLRepositoryChangedEventHandler xmlRepositoryChanged = null;

		private static nHancerMain singleInstance;
		private static System.Resources.ResourceManager textRM;
		private static System.Resources.ResourceManager helpRM;

		private OptionStorage			options;
		private AppData.Settings		baseSettings;
		private AppDefinition			baseProfile;
		private ArrayList				applicationList = new ArrayList();
		private UI.MainWnd				mainWnd;
		private uint					hardwareID;
		private nvAPI					nvAPI;
		private uint					geForceDriverVersion;
		private RegistryStorage			regStorage;
		private bool					newDriverVersion;
		private string					autoImportFile;
		private bool					autoQuit;
		private bool					forceSLI;
		private bool					forceDX10SLI;
		private bool					forceSingle;
		private bool					trayStart;
		private bool					writeLog;
		private XMLStorage				nvAppsStorage_ProgData;
		private XMLStorage				nvAppsStorage_Sys32;
		private XMLStorage				extendedStorage;
		private bool					overridePredef;
		private bool					freshInstall;
		private bool					serviceStarted;
		private System.ServiceProcess.ServiceController svcController;


		public static string Version { get { return "2.5.9"; } }
		

		/// <summary>
		/// The synchronized accessors lock this instance while handlers are added or removed.
		/// </summary>
		public event ApplicationChangedEventHandler OnApplicationChangedEventHandler {
			[MethodImpl (MethodImplOptions.Synchronized)]
			add { applicationChanged += value; }
			[MethodImpl (MethodImplOptions.Synchronized)]
			remove{ applicationChanged -= value; }
		}
		public event ActiveSettingChangedEventHandler OnActiveSettingChangedEventHandler {
			[MethodImpl (MethodImplOptions.Synchronized)]
			add { activeSettingChanged += value; }
			[MethodImpl (MethodImplOptions.Synchronized)]
			remove{ activeSettingChanged -= value; }
		}
		public event GlobalSettingRegChangedEventHandler OnGlobalSettingRegChangedEventHandler {
			[MethodImpl (MethodImplOptions.Synchronized)]
			add { globalSettingRegChanged += value; }
			[MethodImpl (MethodImplOptions.Synchronized)]
			remove{ globalSettingRegChanged -= value; }
		}
		public event XMLRepositoryChangedEventHandler OnXMLRepositoryChangedEventHandler {
			[MethodImpl (MethodImplOptions.Synchronized)]
			add { xmlRepositoryChanged += value; }
			[MethodImpl (MethodImplOptions.Synchronized)]
			remove{ xmlRepositoryChanged -= value; }
		}
		
		/// <summary>
		/// This is null until Main constructs the first instance, and a restart replaces it with a
		/// new one.
		/// </summary>
		public static nHancerMain GetInstance()
		{
			return singleInstance;
		}

		[STAThread]
		static void Main(string[] args)
		{
			do {	
				singleInstance = new nHancerMain();
				singleInstance.Run(args);
			} while (restart == true);
		}

		public nHancerMain ()
		{
			textRM = new System.Resources.ResourceManager("nHancer.Texts", typeof(nHancerMain).Assembly);
			helpRM = new System.Resources.ResourceManager("nHancer.Help", typeof(nHancerMain).Assembly);
		}

		public void Run (string[] args)
		{
			try {
				
							// The options are needed first for the UI culture and by trace, which
							// reads FileStoragePath. They are loaded again once the registry
							// storage exists.
							options = new OptionStorage();
							options.initOptions();
				
				if (this.Options.Language == "auto")
				{
					// "auto" takes the installed UI culture, and an unknown culture name leaves
					// the current one in place.
					Thread.CurrentThread.CurrentUICulture = CultureInfo.InstalledUICulture;
				}
				else
				{
					try {
						Thread.CurrentThread.CurrentUICulture = new CultureInfo(this.Options.Language);
					}
					catch (Exception ) { /* invalid Language name selected */ }
				}
				
				bool suppressSplash = false;
				// Switches are case-insensitive and may start with '/' or '-'. /import takes the
				// next argument as its file, and a trailing /import without a path is ignored.
				for (int i=0; i<args.Length; i++)
				{
					string arg = args [i].ToLower ();
					if (arg == "/import"  ||  arg == "-import")
					{
						if (++i < args.Length)
						{
							autoImportFile = args [i];
							suppressSplash = true;
						}
					}
					if (arg == "/tray"  ||  arg == "-tray")
					{
						this.trayStart = true;
					}
					if (arg == "/log"  ||  arg == "-log")
					{
						this.writeLog = true;
					}
					if (arg == "/nosplash"  ||  arg == "-nosplash")
					{
						suppressSplash = true;
					}
					if (arg == "/quit"  ||  arg == "-quit")
					{
						this.autoQuit = true;
					}
					if (arg == "/overridepredef"  ||  arg == "-overridepredef")
					{
						this.overridePredef = true;
					}
				}
				
				trace ("");
				trace ("------------");
				trace ("Starting nHancer. SuppressSplash: " + suppressSplash + "  Tray: " + this.TrayStart);

				forceSLI			= nHancer.Properties.Settings.Default.ForceSLI;
				forceDX10SLI	 	= nHancer.Properties.Settings.Default.ForceDX10SLI;
				forceSingle		 	= nHancer.Properties.Settings.Default.ForceSingle;
				trace ("nHancer.exe.settings: forceSLI: " + forceSLI +
						"  forceDX10SLI: " + forceDX10SLI +
						"  ForceSingle: " + forceSingle +
						"  DisableNVDetection: " + nHancer.Properties.Settings.Default.DisableNVDetection +
						"  ForceHardwareID: " + nHancer.Properties.Settings.Default.ForceHardwareID +
						"  ForceDriverVersion: " + nHancer.Properties.Settings.Default.ForceDriverVersion);
				
				// A restart run repeats none of the command-line actions. It skips InitRemoting
				// because the channel and client types were registered in the first pass of this
				// process.
				if (restart)
				{
					this.autoQuit = false;
					this.autoImportFile = "";
					this.overridePredef = false;
					this.trayStart = false;
					suppressSplash = true;
					
					nHancer.AppData.AntiAliasing.Reinitialize();
					restart = false;
				}
				else
				{
					if (!InitRemoting ()) {
						return;
					}
				}

				// With /quit, no check is made for another running instance.
				if (!this.autoQuit)
				{
					trace ("Checking for already running nHancer process.");
					Process currentProcess = Process.GetCurrentProcess();
					// This list always contains the current process, which the Id comparison below
					// skips.
					List<Process> processes = new List<Process>(Process.GetProcessesByName(currentProcess.ProcessName));
					// Mono lists other Mono programs as "mono-sgen": add those whose command line runs this exe
					foreach (Process process in Process.GetProcessesByName("mono-sgen"))
					{
						string cmdLine = "";
						try { cmdLine = System.IO.File.ReadAllText("/proc/" + process.Id + "/cmdline"); }
						catch (Exception ) { /* the process has ended meanwhile */ }
						// /proc/<id>/cmdline separates arguments with NUL characters. A mono-sgen
						// process counts when one argument has the same file name as this
						// executable. Where no mono-sgen process exists, this loop adds nothing.
						if (Array.Exists(cmdLine.Split('\0'),
								arg => System.IO.Path.GetFileName(arg) == System.IO.Path.GetFileName(Assembly.GetExecutingAssembly().Location)))
							processes.Add(process);
					}
					foreach (Process process in processes)
					{
						if (!process.Id.Equals(currentProcess.Id))
						{
							trace ("Another nHancer process found: Triggering process.");
							// The running instance is signalled to come forward, and this one
							// exits.
							nHancerServiceRemoting.Wakeup.GetInstance ().SetWakeup ();
							return;
						}
					}
				}
				
				List<string> deviceKeys = new List<string>();
				
				{
					// When detection is disabled, nvAPI stays null and deviceKeys stays empty, so
					// the hardware ID and driver version come only from the Force settings or are
					// 0. A driver version of 0 fails the release check below.
					if (!nHancer.Properties.Settings.Default.DisableNVDetection)
					{
						trace ("Querying nvapi.dll");
						try {
							this.nvAPI = new nvAPI();
							this.NvAPI.EnumDisplays();
							
							if (NvAPI.DisplayList.Count == 0)
							{
								MessageBox.Show(Texts.NVAPINoDisplaysFound, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}
							
							DisplayDriverInfo displayDriverInfo = new DisplayDriverInfo();
							foreach(NVAPIDisplay nvDisplay in this.NvAPI.DisplayList)
							{
								// A display with no device entry, or with an empty key, adds
								// nothing, and each key is kept only once.
								DisplayDevice d = displayDriverInfo[nvDisplay.DisplayName];
								if (d != null)
								{
									string s = d.DeviceKey;
									if (s != null  &&  s.Length > 0  &&  !deviceKeys.Contains(s))
									{
										deviceKeys.Add(s);
									}
								}
							}
						}
						
						catch (NVAPIException e)
						{
							string errMsg = string.Format(Texts.NVAPIInitFailed, e.Message);
							MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
				}
				

				try {
					trace ("Initializing Registry");
					this.regStorage = new nHancer.Registry.RegistryStorage (deviceKeys.ToArray ());
				}
				catch (nHancer.Registry.RegistryException e) {
					string errMsg = string.Format(Texts.RegStorageInitFailed, e.Message);
					MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				trace ("Initializing Options");
				this.options = new OptionStorage();
				this.options.initOptions();
				
				if (!suppressSplash  &&  this.Options.SplashScreen)
				{
					trace ("Showing splash window");
					// libgdiplus (Mono) crashes when two threads use fonts at once: there the splash shares the main window's thread
					if (Type.GetType ("Mono.Runtime") != null)
					{
						SplashWindow splashWnd = new SplashWindow (5000);
						// The splash closes itself once it becomes hidden.
						splashWnd.VisibleChanged += delegate { if (!splashWnd.Visible) splashWnd.Close (); };
						splashWnd.Show ();
					}
					else
					{
						Thread thread = new System.Threading.Thread(new ThreadStart(SplashThread));
						thread.Start ();
					}
				}

				if (nHancer.Properties.Settings.Default.ForceHardwareID.Length == 0)
				{
					// ForceHardwareID is read as hexadecimal, so "0402" gives 1026. A "0x" prefix
					// or another invalid value throws, and the outer catch reports it.
					this.hardwareID = (FirstPhysicalGPU != null ? FirstPhysicalGPU.ExtDevID : 0);
				}
				else
				{
					this.hardwareID = uint.Parse (nHancer.Properties.Settings.Default.ForceHardwareID, NumberStyles.HexNumber);
				}
				
				trace ("Detected Hardware ID: " + hardwareID);
				
				if (nHancer.Properties.Settings.Default.ForceDriverVersion == 0)
				{
					// The driver version is counted in hundredths, so 19107 is shown as 191 and 7
					// in the error below.
					this.geForceDriverVersion = (FirstDisplay != null ? FirstDisplay.DriverVersion : 0);
				}
				else
				{
					this.geForceDriverVersion = nHancer.Properties.Settings.Default.ForceDriverVersion;
				}
				
				trace ("Detected Driver Version: " + geForceDriverVersion);
				
				// Releases below 18200 stop the program here.
				if (!Rel182DriverFound)
				{
					string errMsg = string.Format(Texts.WrongDriverVersion, geForceDriverVersion/100, geForceDriverVersion%100);
					MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				{
					trace ("Initialiting Anti-Aliasing modes");
					AntiAliasing.InitAAModes();
					
					trace ("Checking ProgramData/nVidia");
					string progPath =  System.IO.Path.GetDirectoryName(nvAppsFilename_ProgramData );
					// This does nothing when the directory already exists.
					System.IO.Directory.CreateDirectory( progPath );
					// Failing to set the rights is only traced; startup continues.
					try
					{
						trace ("Setting access rights to ProgramData/nVidia");
						nHancerServiceRemoting.FileSvc fileSvc = new nHancerServiceRemoting.FileSvc ();
						fileSvc.setFullAccessToDir (progPath);
					} 
					catch (Exception e)
					{
						trace ("Exception setting ProgramData/NVIDIA Access rights: " + e.ToString ());
					}
					
					// This file is accessed through the service and written in driver format.
					nvAppsStorage_ProgData = new XMLStorage (nvAppsFilename_ProgramData, true, false);
					
					
					if (System.IO.File.Exists (nvAppsFilename_LocalVirtualProgramData))
					{
						
						trace ("Deleting User/<user>/AppData/Local/VirtualStore/ProgramData/Nvidia/nvapps.xml");
						try
						{
							System.IO.File.Delete (nvAppsFilename_LocalVirtualProgramData);
						} 
						catch (Exception )
						{
						}
					}
					
					nvAppsStorage_Sys32 = new XMLStorage (nvAppsFilename_system32, true, false);
					string extProfilePath = this.Options.FileStoragePath + extendedProfileFilename + ".xml";
					// The extended store is a local file in the options' storage path and uses the
					// extended scheme.
					extendedStorage = new XMLStorage(extProfilePath, false, true);
					
					newDriverVersion = false;
					freshInstall = false;
					// The backup happens before LastDriverRel is stored. If the backup fails, the
					// program exits without recording the new version, so the backup is tried
					// again at the next start. A stored version of 0 means no driver was seen
					// before.
					if (this.Options.LastDriverRel != this.geForceDriverVersion)
					{
						trace ("New driver version detected!");
						newDriverVersion = true;
						if (this.Options.LastDriverRel == 0)
						{
							freshInstall = true;
						}
						
						// backup nvapps.xml
						string backupFilename = this.Options.FileStoragePath + string.Format(nvAppsBackupFilename, geForceDriverVersion);
						try
						{
							if( nvAppsStorage_Sys32.Exists)
							{
								nvAppsStorage_Sys32.BackupStorage(backupFilename);
							}
						} 
						catch (Exception e)
						{
							string msg = string.Format(Texts.BackupNVAppsFailed, backupFilename, e.Message);
							MessageBox.Show(msg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						
						trace ("Saving nHancer Options");
						this.Options.LastDriverRel = this.geForceDriverVersion;
						this.Options.StoreReg();
					}
					
					trace ("Loading global options from Registry");
					this.baseSettings = new nHancer.AppData.Settings (null);
					this.regStorage.LoadBaseSettings(this.baseSettings);
					// The loaded values are marked unchanged so they are not saved back as edits.
					this.baseSettings.ResetChanged();
				}
				
				Application.EnableVisualStyles ();
				Application.DoEvents ();
				
				// Handlers are attached before the window exists, so events raised while it
				// initializes are already handled.
				this.OnActiveSettingChangedEventHandler += new ActiveSettingChangedEventHandler (this.ActiveSettingChangedEvent_Handler);
				this.OnGlobalSettingRegChangedEventHandler += new GlobalSettingRegChangedEventHandler(this.GlobalSettingRegChangedEvent_Handler);
				this.OnXMLRepositoryChangedEventHandler += new nHancerMain.XMLRepositoryChangedEventHandler(this.XMLRepositoryChangedEvent_Handler);
				
				trace ("Creating Main Window");
				// The window must exist before the file watchers start, because it is their
				// SynchronizingObject.
				CreateMainWnd();
				
				trace ("Activating registry Watcher");
				this.regStorage.ActivateRegistryWatcher();
				nvAppsStorage_ProgData.ActivateFileWatcher ();
				// The System32 file is watched only before Vista, matching SaveXMLRepository,
				// which writes it only there.
				if (!VistaFound) {
					nvAppsStorage_Sys32.ActivateFileWatcher ();
				 }

				trace ("Starting application");
				// This blocks until the main window closes, and then Main checks restart.
				Application.Run(this.mainWnd);
			}
			catch (Exception e)
			{
				// Any other startup or runtime exception ends this run. The format receives the
				// message, source and stack trace as {0}, {1} and {2}.
				string errMsg = string.Format (Texts.ExecutionError + "\n\n" + Texts.GenericExceptionAdvice,
														e.Message, e.Source, e.StackTrace);
				MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public void trace (string message)
		{
			// Each call opens, appends one UTF-16 line and closes the file
			// "<FileStoragePath>\nHancer.log.txt". Logging failures are ignored.
			if (writeLog)
			{
				try
				{
					string logFilename = this.Options.FileStoragePath + logFile + ".txt";
					StreamWriter file = new StreamWriter(logFilename, true, System.Text.Encoding.Unicode);
					file.WriteLine(DateTime.Now.ToString () + ": " + message);
					file.Close();
				}
				catch (Exception )
				{ 
				}
			}
		}
		
		/// <summary>
		/// This needs an instance, so it cannot be used before Main has built one.
		/// </summary>
		public static void Trace (string message)
		{
			 GetInstance ().trace (message);
		}
		
		private void SplashThread()
		{
			SplashWindow splashWnd = new SplashWindow(5000);
			// ShowDialog gives the splash its own message loop on this thread.
			splashWnd.ShowDialog();
		}

		private void CreateMainWnd()
		{
			this.mainWnd = new MainWnd();
			this.mainWnd.Closing += new System.ComponentModel.CancelEventHandler(this.mainWnd_Closing);
			// Saved bounds are used only when they are wider than 100 and taller than 50. A
			// negative top or left keeps only the size and centres the window, so (-8, -8, 1200,
			// 900) opens at 1200 by 900, centred. Anything else opens at 780 by 670, centred.
			if (!this.Options.MainWindowPos.IsEmpty)
			{
				if (this.Options.MainWindowPos.Width > 100  &&
					this.Options.MainWindowPos.Height > 50)
				{
					this.mainWnd.LastWindowBounds = this.Options.MainWindowPos;
					if (this.Options.MainWindowPos.Top < 0  ||
						this.Options.MainWindowPos.Left < 0)
					{
						this.mainWnd.Size = this.Options.MainWindowPos.Size;
						this.mainWnd.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
					}
					else
					{	
						this.mainWnd.Bounds = this.Options.MainWindowPos;
						this.mainWnd.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
					}
					return;
				}
			}
			this.mainWnd.Size = new Size (780, 670);
			this.mainWnd.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		}
		
		public void SendApplicationChangedEvent (bool global, AppDefinition newApp)
		{
			if (this.applicationChanged != null) {
				Trace ("ApplicationChangedEvent Sent!");
				ApplicationChangedEventArgs args = new ApplicationChangedEventArgs(global, newApp);
				this.applicationChanged(this, args);
			}
		}

		/// <summary>
		/// The event is raised only when forced or when the selected profile, its settings or the
		/// global settings are marked changed.
		/// </summary>
		public void SendActiveSettingChangedEvent (bool forceUpdate)
		{
			if (this.activeSettingChanged != null) {
				AppData.Settings settings = this.CurrentSettings;
				AppDefinition appDef = this.CurrentApplication;
				AppData.Settings baseSettings = this.BaseSettings;
				if (forceUpdate || (appDef != null && appDef.Changed) || (settings != null && settings.Changed) || (baseSettings != null && baseSettings.Changed)) {
					Trace ("ActiveSettingChangedEvent Sent!");
					ActiveSettingChangedEventArgs args = new ActiveSettingChangedEventArgs(object.ReferenceEquals(settings, BaseSettings), settings, appDef);
					this.activeSettingChanged(this, args);
				}
			}
		}
		public void SendActiveSettingChangedEvent ()
		{
			this.SendActiveSettingChangedEvent (false);
		}
		public void SendGlobalSettingRegChangedEvent ()
		{
			if (this.globalSettingRegChanged != null) {
				Trace ("GlobalSettingRegEvent Sent!");
				GlobalSettingRegChangedEventArgs args = new GlobalSettingRegChangedEventArgs();
				this.globalSettingRegChanged(this, args);
			}
		}
		public void SendXMLRepositoryChangedEvent (XMLStorage storage)
		{
			if (this.xmlRepositoryChanged != null) {
				Trace ("XMLRepositoryChangedEvent Sent!");
				XMLRepositoryChangedEventArgs args = new XMLRepositoryChangedEventArgs(storage);
				this.xmlRepositoryChanged(this, args);
			}
		}
		
		private void ActiveSettingChangedEvent_Handler (object source, ActiveSettingChangedEventArgs args)
		{
			if (args.Settings == null)
				return;

			// Global edits go to the registry and are copied into the base profile, and the
			// profile files are written before the changed flags are cleared.
			if (this.baseSettings.Changed)
			{
				try
				{
					this.regStorage.SaveBaseSettings (this.baseSettings, false);
				}
				catch (Exception e)
				{
					string errMsg = string.Format(Texts.ErrorWritingBaseReg, e.Message);
					MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				if (this.BaseProfile != null)
				{
					this.BaseProfile.Settings.CopyFrom (this.baseSettings, false, true, true, true);
					SaveXMLRepository (true);
					this.BaseProfile.ResetChanged ();
				}
				this.baseSettings.ResetChanged();
			}
			// ResetChanged comes after both writes, so a failed write leaves the profile marked
			// changed.
			if (args.AppDefinition != null  &&  args.AppDefinition.Changed)
			{
				try {
					this.regStorage.SaveApplicationSettings (args.AppDefinition, false);
					SaveXMLRepository (true);
					args.AppDefinition.ResetChanged ();
				}
				catch (Exception e) {
					string errMsg = string.Format(Texts.ErrorWritingAppReg, e.Message);
					MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// All three in-memory files are rebuilt from applicationList. The ProgramData file keeps
		/// its own number if it was read, otherwise it takes the System32 one. With writeNVApps
		/// false only the extended store reaches disk. A failure writing the ProgramData file also
		/// skips the System32 write, while the extended store is always written in its own try.
		/// </summary>
		public void SaveXMLRepository (bool writeNVApps)
		{
			this.nvAppsStorage_ProgData.SetAppSettings(this.applicationList, this.nvAppsStorage_Sys32);
			this.nvAppsStorage_Sys32.SetAppSettings(this.applicationList);
			this.extendedStorage.SetAppSettings(this.applicationList);
			
			if (writeNVApps)
			{
				try
				{
					nvAppsStorage_ProgData.WriteStorage (true);
					if (!this.VistaFound)
					{
						this.nvAppsStorage_Sys32.WriteStorage (true);
					}
				}
				catch (Exception e)
				{
					string errMsg = string.Format(Texts.ErrorWritingAppXML, e.Message);
					MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			try
			{
				this.extendedStorage.WriteStorage (false);
			}
			catch (Exception e)
			{
				string errMsg = string.Format(Texts.ErrorWritingExtProfileXML, e.Message);
				MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		public void ExportProfiles (string fname, SaveFileDialog saveFileDlg)
		{
			// setup selection dialog
			ProfileSelect selDlg= new ProfileSelect (ProfileSelect.SelectMode.Export);
			selDlg.ListedProfiles = this.ApplicationList;
			selDlg.Header = Texts.HeaderExportProfiles;
			selDlg.Title = Texts.TitleExportProfiles;
			selDlg.SelectedProfiles = this.MainWindow.SelectedApplications;

			// process selected profiles
			if (selDlg.ShowDialog (this.MainWindow) != DialogResult.OK)
				return;
			ArrayList exportList = selDlg.SelectedProfiles;
			if (exportList.Count < 1)
				return;

			// An empty name with a dialog asks the user, and cancelling the dialog leaves the name
			// empty, which ends the export.
			if (fname.Length == 0  &&  saveFileDlg != null)
			{
				if (saveFileDlg.ShowDialog (this.MainWindow) == System.Windows.Forms.DialogResult.OK)
				{
					fname = saveFileDlg.FileName;
				}
			}
			if (fname.Length == 0)
				return;

			try
			{
				// Exports use the extended scheme, so the file keeps nHancer's own format instead
				// of the driver format.
				XMLStorage exportStorage = new XMLStorage (fname, false, true);
				exportStorage.SetAppSettings(exportList);
				exportStorage.WriteStorage (false);
			}
			catch (Exception e) 
			{
				string errMsg = string.Format(Texts.ErrorWritingGPUInfo, e.Message);
				MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		public void ExportProfiles (string fname)
		{
			ExportProfiles (fname, null);
		}
		public void ExportProfiles (SaveFileDialog saveFileDlg)
		{
			ExportProfiles ("", saveFileDlg);
		}
		/// <summary>
		/// This copies System32/nvapps.xml over the ProgramData copy through the service and
		/// reloads it. It then replaces every registry profile with the reloaded list. Only the
		/// extended store is written afterwards.
		/// </summary>
		public void RemoveAllCustomProfiles ()
		{
			MemoryStream stream = null;
			FileStream fs = null;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				stream = new MemoryStream ();
				fs = new FileStream (this.nvAppsFilename_system32, FileMode.Open, FileAccess.Read);
				byte[] buf =  new byte [fs.Length];
				fs.Read (buf, 0, (int)fs.Length);
				stream.Write (buf, 0, (int)fs.Length);
				fs.Close ();

				FileSvc fileSvc = new FileSvc ();
				fileSvc.writeMemStream (nvAppsFilename_ProgramData, stream.GetBuffer (), 0, (int)stream.Length);	
				fileSvc.setFullAccessToFile (nvAppsFilename_ProgramData);

				nvAppsStorage_ProgData.ReadStorage(false);
				this.applicationList = nvAppsStorage_ProgData.GetAppSettings();
				this.regStorage.DeleteAllProfiles();
				foreach(AppDefinition appDef in this.ApplicationList)
				{
					this.regStorage.SaveApplicationSettings(appDef, true);
				}

				this.CheckForProfileProblems();
				this.SaveXMLRepository (false);
				this.MainWindow.InitializeUI();
				this.AppScanner.rescanSystem();
			} catch(Exception e) {
				Cursor.Current = Cursors.Default;
				string errMsg = string.Format (Texts.ErrorResettingProfiles, e.Message);
				MessageBox.Show (errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			Cursor.Current = Cursors.Default;
		}
		
		public bool SLIProfilesPresent
		{
			get
			{
				foreach(AppDefinition appDef in this.applicationList)
				{
					if (appDef.Settings.IncludesSLISettings)
						return true;
				}
				return false;
			}
		}
		
		/// <summary>
		/// Base profiles are never imported. A profile without a single best match, including one
		/// whose top two matches tie, is added as new. New profiles are added only after the loop,
		/// so they cannot become match candidates for later imports in the same batch.
		/// </summary>
		private void DoImportProfileList (ArrayList importProfiles, bool overridePredef)
		{
			ArrayList unmatchedProfiles = new ArrayList();
			
			foreach(AppDefinition importedDef in importProfiles)
			{
				if (importedDef.IsBaseProfile)
					continue;

				importedDef.Settings.ClearPredef ();
				
				List<MatchLevel> matchList = FindBestMatchInAppList(importedDef, this.ApplicationList, MatchLevelEnum.nameOnly);
				MatchLevelEnum bestMatchLevel;
				AppDefinition bestMatch = GetSingleBestMatchFromMatchList(matchList, out bestMatchLevel);
					
				if (bestMatch != null)
				{
					if (bestMatch.Settings.IncludesPredefinedSettings)
					{
						Settings appSettings = bestMatch.Settings;
						bestMatch.Settings = null;
						this.regStorage.SaveApplicationSettings (bestMatch, true);
						bestMatch.Settings = appSettings;
						bestMatch.Settings.RemoveAllNonPredefSettings ();
						
						for (int i=0; i<importedDef.Settings.Length; i++)
						{
							Setting impSetting = importedDef.Settings[i];
							if (impSetting.Overridden)
							{
								Setting matchSetting = bestMatch.Settings[impSetting.Type];
								// Predefined or prevented values are replaced only with
								// overridePredef, and only when they differ; the profile is then
								// marked Shadowed. Other overridden values are always taken.
								if (matchSetting.IsPredefined  ||  matchSetting.IsPrevented)
								{
									if (overridePredef)
									{
										impSetting.IsPredefined = true;
										if (!matchSetting.Equals(impSetting))
										{
											bestMatch.Shadowed = true;
											matchSetting.CopyFrom(impSetting);
											matchSetting.IsPredefined = false;
										}
									}
								}
								else
								{	
									matchSetting.CopyFrom(impSetting);
									matchSetting.IsPredefined = false;
								}
							}
						}
						
						bestMatch.CopyNonNVOpts (importedDef);
						bestMatch.CopyMeta (importedDef);
						bestMatch.CopyExecs(importedDef, false);
						this.regStorage.SaveApplicationSettings (bestMatch, true);
						bestMatch.ResetChanged ();
					}
					else
					{
						// A match without predefined settings is replaced completely by the
						// imported profile.
						bestMatch.Settings = null;
						this.regStorage.SaveApplicationSettings (bestMatch, true);
						applicationList.Remove (bestMatch);
						
						applicationList.Add (importedDef);
						this.regStorage.SaveApplicationSettings (importedDef, true);
						importedDef.ResetChanged ();
					}
				}
				else
				{
					unmatchedProfiles.Add(importedDef);
				}
			}
			
			foreach (AppDefinition newApp in unmatchedProfiles)
			{
				applicationList.Add(newApp);
				this.regStorage.SaveApplicationSettings (newApp, true);
				newApp.ResetChanged ();
			}
			this.CheckForProfileProblems();
			this.SaveXMLRepository (true);
			this.MainWindow.InitializeUI();
		}

		public void ImportProfiles (string fname, string title, string header, bool overridePredef)
		{
			try {
				XMLStorage importStorage = new XMLStorage (fname, false, true);
				// ReadStorage has already shown the error, so a failed read just ends the import.
				if (!importStorage.ReadStorage (false))
				{
					return;
				}
				ArrayList importProfiles = importStorage.GetAppSettings();
	
				if (importProfiles.Count > 0)
				{
					
					// copy profiles in a new list, unless there already exists an identical profile
					ArrayList importList = new ArrayList();
					foreach(AppDefinition importAppDef in importProfiles)
					{
						// A profile is left out when a profile with identical executables also has
						// equal settings and metadata.
						List<MatchLevel> matchList = FindBestMatchInAppList(importAppDef, this.applicationList, MatchLevelEnum.identicalExes);
						
						bool hasIdentical = false;
						foreach(MatchLevel matchLevel in matchList)
						{
							AppDefinition myAppDef = matchLevel.AppDef;
							if (importAppDef.EqualsSettings(myAppDef, true)  &&
								importAppDef.EqualsMetaData (myAppDef, true))
							{
								hasIdentical = true;
								break;
							}
						}
						
						if (!hasIdentical)
						{
							importList.Add (importAppDef);
						}
					}

					if (importList.Count > 0)
					{
						ProfileSelect selDlg= new ProfileSelect (ProfileSelect.SelectMode.Import);
						selDlg.ListedProfiles = importList;
						selDlg.Header = header;
						selDlg.Title = title;
						selDlg.SelectAllProfiles (true);
						selDlg.OverwritePredef = overridePredef;
						// Any result other than Cancel imports the selection.
						if (selDlg.ShowDialog (this.MainWindow) == DialogResult.Cancel)
							return;
	
						// process selected profiles
						ArrayList selectedList = selDlg.SelectedProfiles;
						DoImportProfileList (selectedList, selDlg.OverwritePredef);
					}
					else {
						string errMsg = string.Format(Texts.NoDifferingImportProfiles);
						MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
			}
			catch (Exception e) 
			{
				string errMsg = string.Format(Texts.ErrorImporting, e.Message);
				MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		public void ImportProfiles (string fname, bool overridePredef)
		{
			ImportProfiles (fname, Texts.TitleImportProfiles, Texts.HeaderImportProfiles, overridePredef);
		}

		/// <summary>
		/// Every profile is first reset to none. Any other non-base profile that matches by name
		/// (trimmed, case-insensitive) or by executables makes both profiles major. Minor is set
		/// only when there is no such match and GetSettingWarning returns text.
		/// </summary>
		public void CheckForProfileProblems ()
		{
			trace ("Checking for profile problems...");
			
			foreach (AppDefinition app in this.applicationList)
			{			
				app.WarnLevel = WarnLevels.none;
				List<MatchLevel> matches = FindBestMatchInAppList(app, this.ApplicationList, MatchLevelEnum.nameOnly);
				if (matches.Count >= 1)
				{
					app.WarnLevel = WarnLevels.major;
					foreach (MatchLevel matchLevel in matches)
					{
						AppDefinition match = matchLevel.AppDef;
						match.WarnLevel = WarnLevels.major;
					}
				}
				else
				{
					string info = app.GetSettingWarning ();
					if (info != null  &&  info.Length > 0)
					{
						app.WarnLevel = WarnLevels.minor;
					}
				}
			}
		}

		/// <summary>
		/// This reconciles the extended store with the current applicationList. Profiles that are
		/// merged automatically or dropped are removed from suppressed. The rest are offered in the
		/// adapt dialog, with autoSelect preselected. Base profiles are never offered.
		/// </summary>
		private void ReimportExtendedProfiles (bool showAutoImport)
		{
			ArrayList extendedProfileList = new ArrayList();
			// A missing or unreadable store is skipped without a message.
			if (!extendedStorage.ReadStorage (true))
			{
				return;
			}
			extendedProfileList = extendedStorage.GetAppSettings ();
			
			// A missing or unparsable version counts as 0, so such files are also treated as below
			// 3.
			bool vstoreOn = extendedStorage.ActualExtendedSchemeVersion < 3;

			System.Collections.ArrayList suppressed = (System.Collections.ArrayList)extendedProfileList.Clone ();
			System.Collections.ArrayList autoSelect = new System.Collections.ArrayList ();
			
			if (extendedProfileList != null  &&  extendedProfileList.Count > 0)
			{
				foreach (AppDefinition app in extendedProfileList)
				{
					if (app.IsBaseProfile) {
						suppressed.Remove (app);
						continue;
					}

					// This lists complete matches only (allExes or better), and base profiles are
					// excluded.
					ArrayList matchedBySameExec = FindProfilesWithSameExecs (app, true);

					// if the app is shadowed, try to find proper matches first
					if (app.Shadowed  &&  app.Executables.Count > 0)
					{
						ArrayList matchedByName = FindProfilesWithSameName (app, true, vstoreOn);
						
						if (matchedBySameExec.Count == 1)
						{
							AppDefinition match = matchedBySameExec [0] as AppDefinition;
							int prio = match.EqualsExecutables (app);
							if (matchedByName.Count >= 1)
							{
								if (match.IncludesPredefinedSettings ||
									!match.EqualsNVSettings (app, true))
								{
									match.CopyPredefOpts(matchedByName, false, true);
									if (app.XMLCustomizedFlag  ||  (prio == 3))
									{
										autoSelect.Add (app);
									}
								}
								else
								{
									// The stored profile replaces the matching one and takes its
									// predefined options from the same-named profiles.
									applicationList.Remove (match);
									
									app.CopyPredefOpts (matchedByName, true, false);
									
									// add this profile to our list
									applicationList.Add (app);
									
									// remove from suppressed list, it is already included in the applist now
									suppressed.Remove (app);
								}
								
								// Same-named profiles other than the kept match are removed after
								// their options have been copied.
								foreach (AppDefinition appShadowing in matchedByName)
								{
									if (!ReferenceEquals (appShadowing, match))
									{
										applicationList.Remove (appShadowing);
									}
								}
								continue;
							}
							else // (matchedByName.Count == 0)
							{
								autoSelect.Add (app);
							}
						}
						else if (matchedBySameExec.Count == 0)
						{
							if (matchedByName.Count == 0)
							{
								autoSelect.Add (app);
							}
							else
							{
								AppDefinition appShadowing = matchedByName [0] as AppDefinition;
								
								// for profiles that have been modified: update possible new execs
								appShadowing.CopyExecs (app, false);
							}
						}
					}
					
					// not shadowed, but no executables
					else if (app.Executables.Count == 0)
					{
						app.Shadowed = false;
						
						// Under vstoreOn, a profile without executables that was not created
						// manually is dropped without being offered.
						if (vstoreOn  &&  !app.Manual)
						{
							suppressed.Remove(app);
						}
						else
						{
							ArrayList matchedByName = FindProfilesWithSameName (app, true, false);
							bool remove = false;
							foreach (AppDefinition match in matchedByName)
							{
								int prio = match.EqualsExecutables (app);
								if (match.EqualsNVSettings (app))
								{
									if (prio == 0  ||  prio == 1)
									{
										applicationList.Remove (match);
										app.CopyPredefOpts (match, true, true);
										app.CopyExecs (match, false);
										applicationList.Add (app);
										suppressed.Remove (app);
										remove = true;	
										break;
									}
								}
							}
							if (!remove)
							{
								autoSelect.Add (app);
							}
						}
						continue;
					}
					
					// not shadowed, but with executables
					else		
					{
						app.Shadowed = false;
							
						if (matchedBySameExec.Count == 1)
						{
							AppDefinition match = matchedBySameExec [0] as AppDefinition;
							int prio = match.EqualsExecutables (app);
							if (match != null  &&  match.EqualsNVSettings (app, true))
							{
								if (prio == 0  ||  prio == 1)
								{
									applicationList.Remove(match);
									app.CopyPredefOpts (match, true, true);
									app.CopyExecs (match, false);
									applicationList.Add (app);
									suppressed.Remove (app);
									
									// Same-named profiles without executables are folded into the
									// restored one, which then becomes Shadowed.
									ArrayList shadowing = FindProfilesWithSameName (app, true, true);
									if (shadowing.Count > 0)
									{
										app.Shadowed = true;
										foreach (AppDefinition appShadowing in shadowing)
										{
											app.CopyPredefOpts (appShadowing, false, false);
											applicationList.Remove(appShadowing);
										}
									}
									continue;
								}
							}

							if (app.XMLCustomizedFlag  ||  (prio == 2))
							{
								autoSelect.Add (app);
							}
							else
							{
								suppressed.Remove (app);
							}
						
							// update possible new names and priority
							match.CopyMeta (app);
						}
						else if (matchedBySameExec.Count == 0)
						{
							autoSelect.Add (app);
							continue;
						}
						else		// matchedBySameExec.Count > 1
						{
							// Several complete matches are ambiguous, so the profile is not
							// offered.
							suppressed.Remove (app);
						}
					}
				}
			}

			// present update profiles to the user
			if (showAutoImport  &&  suppressed.Count > 0)
			{
				ProfileSelect selDlg= new ProfileSelect (ProfileSelect.SelectMode.Adapt);
				selDlg.ListedProfiles = suppressed;
				selDlg.Header = Texts.HeaderAdaptExtendedProfiles;
				selDlg.Title = Texts.TitleAdaptExtendedProfiles;
				selDlg.SelectedProfiles = autoSelect;
				selDlg.OverwritePredef = true;
				selDlg.ShowInTaskbar = true;
				DialogResult res = selDlg.ShowDialog (this.MainWindow); 
				if (res == System.Windows.Forms.DialogResult.OK)
				{
					// process selected profiles
					ArrayList list = selDlg.SelectedProfiles;
					DoImportProfileList (list, selDlg.OverwritePredef);
				}
			}
		}
			
		public bool LoadProfiles ()
		{
			trace ("Loading Profiles...");
			XMLStorage storage = nvAppsStorage_Sys32;
			// If the System32 file is missing, it is never read and its ReadOk stays false.
			if (storage.Exists)
			{
				trace ("System32/nvapps.xml found, loading...");
				storage.ReadStorage (false);
				trace ("XML Errors found in System32/nvapps.xml: " + storage.ErrorList.Count);
				
				if (storage.ErrorList.Count > 0  &&  this.Options.IgnoreXmlErrorsWithDriver != this.GeForceDriverVersion)
				{
					XMLErrorWarning errorDlg = new XMLErrorWarning();
					errorDlg.ErrorList = storage.ErrorList;
					// Cancel aborts loading and makes LoadProfiles return false.
					DialogResult result = errorDlg.ShowDialog();
					if (result == DialogResult.Cancel)
					{
						return false;
					}
					if(errorDlg.IgnoreError)
					{
						this.Options.IgnoreXmlErrorsWithDriver = this.GeForceDriverVersion;
					}
				}
			}

			if (nvAppsStorage_ProgData.Exists)
			{
				// ProgramData is used only when System32 could not be read or ProgramData is
				// strictly newer.
				if (!storage.ReadOk  ||  this.nvAppsStorage_ProgData.LastWriteTime.CompareTo (storage.LastWriteTime) > 0)
				{
					trace ("ProgramData/nvapps.xml existing and more recent than system32/nvapps.xml, loading...");
					nvAppsStorage_ProgData.ReadStorage(false);
					trace ("XML Errors found in ProgramData/nvapps.xml: " + nvAppsStorage_ProgData.ErrorList.Count);
					applicationList = this.nvAppsStorage_ProgData.GetAppSettings();
				}
			}

			if (storage.ReadOk)
				if (!this.nvAppsStorage_ProgData.ReadOk  ||  this.applicationList.Count < 2)	// maybe only base profile?
				{
					trace ("ProgramData/nvapps.xml looks empty, using system32/nvapps.xml");
					applicationList = storage.GetAppSettings ();
					this.nvAppsStorage_ProgData.SetAppSettings(this.applicationList, storage);
				}
			
			if (!storage.ReadOk  &&  !this.nvAppsStorage_ProgData.ReadOk)
			{
				trace ("No valid profiles found!");
				return false;
			}
			
			// Stored profiles are reconciled before the auto-import, so the imported file is
			// matched against the reconciled list.
			this.ReimportExtendedProfiles (true);

			// auto-import .nhai
			if (this.autoImportFile != null  &&  this.autoImportFile.Length > 0)
			{
				trace ("Importing " + autoImportFile + "...");
				this.ImportProfiles(this.autoImportFile, this.overridePredef);
			}
			
			// Change flags are cleared after all merging and importing, so the loaded state does
			// not count as user edits.
			foreach(AppDefinition app in this.ApplicationList)
			{
				app.ResetChanged ();
				if (app.IsBaseProfile)
				{
					this.baseProfile = app;
				}
			}
			this.CheckForProfileProblems();
			return true;
		}
		
		private void GlobalSettingRegChangedEvent_Handler (object source, GlobalSettingRegChangedEventArgs args)
		{
			this.regStorage.LoadBaseSettings(this.baseSettings);
			this.baseSettings.ResetChanged();

			SendActiveSettingChangedEvent (true);
		}

		/// <summary>
		/// The rebuilt lists go only to the extended store (SaveXMLRepository(false)), so the
		/// reload never writes the driver file that raised the event. Global settings are then
		/// reloaded from the registry and overlaid with the base profile.
		/// </summary>
		private void XMLRepositoryChangedEvent_Handler (object source, XMLRepositoryChangedEventArgs args)
		{
			XMLStorage storage = args.Storage;
			if (!storage.ReadStorage(false))
				return;

			this.applicationList = storage.GetAppSettings();
			this.ReimportExtendedProfiles(false);
			this.CheckForProfileProblems();

			this.baseProfile = null;
			foreach (AppDefinition app in this.ApplicationList)
			{
				app.ResetChanged();
				if (app.IsBaseProfile)
				{
					this.baseProfile = app;
				}
			}

			SaveXMLRepository(false);
			
			this.regStorage.LoadBaseSettings(this.baseSettings);
			if (this.BaseProfile != null)
			{
				this.baseSettings.CopyFrom(this.BaseProfile.Settings, false, true, true, false);
			}
			this.baseSettings.ResetChanged();

			this.MainWindow.InitializeUI();
		}

		private void mainWnd_Closing (object sender, CancelEventArgs e)
		{
			// Another Closing handler may already have cancelled the close; then nothing is
			// released.
			if (e.Cancel)
			{
				return;
			}

			this.nvAppsStorage_ProgData.Dispose();
			this.nvAppsStorage_ProgData = null;
			this.nvAppsStorage_Sys32.Dispose();
			this.nvAppsStorage_Sys32 = null;
			this.extendedStorage.Dispose();
			this.extendedStorage = null;
			this.regStorage.Dispose();
			this.regStorage = null;
			this.MainWindow.SaveState();
			this.Options.StoreReg();

			if (this.svcController != null  &&  serviceStarted)
				svcController.Stop ();
		}

		public Settings CurrentSettings
		{
			get
			{
				// The global settings are returned while no window exists. The result is null when
				// no profile is selected.
				if (this.MainWindow == null  ||  this.MainWindow.GetGlobalSettingsActive ())
				{
					return this.BaseSettings;
				}
				AppDefinition appDef = this.MainWindow.GetSelectedApp ();
				if (appDef != null)
				{
					return appDef.Settings;
				}
				return null;
			}
		}
		
		public AppDefinition CurrentApplication
		{
			get
			{
				if (this.MainWindow.GetGlobalSettingsActive())
				{
					return null;
				}
				AppDefinition appDef = this.MainWindow.GetSelectedApp ();
				if (appDef != null)
				{
					return appDef;
				}
				return null;
			}
		}
		
		public bool GlobalSettingsActive
		{
			get
			{
				// This compares references, so an equal copy of the global settings does not
				// count.
				return this.CurrentSettings == this.baseSettings;
			}
		}

		/// <summary>
		/// The declared order is the ranking: &gt;= comparisons and MatchLevel sorting depend on
		/// it, and each WithName value sits directly above its plain level.
		/// </summary>
		public enum MatchLevelEnum
		{
			none,						/* no match found */
			nameOnly,					/* name is equal */
			oneExe,						/* at least one executable is equal */
			oneExeWithName,				/* the same as oneExe but with an equal name too! */
			allExes,					/* all files of the source profile are matched, but the counts differ */
			allExesWithName,			/* the same as allExes but with an equal name too! */
			identicalExes,				/* THE good match! */
			identicalExesWithName,		/* THE good match, also with an equal name */
		};
		
		public class MatchLevel : IComparable<MatchLevel>
		{
			private MatchLevelEnum value;
			private AppDefinition appDef;
			
			public MatchLevelEnum Value { get { return this.value; } }
			public AppDefinition AppDef { get { return this.appDef; } }
			
			public MatchLevel (MatchLevelEnum val, AppDefinition app)
			{
				value = val;
				appDef = app;
			}
			
			public int CompareTo (MatchLevel x)
			{
				// This sorts descending. For identicalExes (6) against oneExe (2) it returns 2 - 6
				// = -4, so identicalExes comes first. List.Sort is unstable, so equal levels end
				// up in no fixed order.
				return x.Value - Value;
			}
		};
		
		/// <summary>
		/// The comparison is one-sided: only appDef1's executables are looked up in appDef2. {a}
		/// against {a, b} gives allExes, while the reverse gives oneExe. Two empty lists count as
		/// identicalExes, and an empty first list against a non-empty second gives none.
		/// </summary>
		public MatchLevelEnum compareExecutables (AppDefinition appDef1, AppDefinition appDef2)
		{
			if (appDef1.Executables.Count == 0)	// no executables -> no exe matching!
			{
				if (appDef2.Executables.Count == 0)
				{
					return MatchLevelEnum.identicalExes;
				}
				else
				{
					return MatchLevelEnum.none;
				}
			}

			bool one = false;
			bool all = true;
			foreach (AppDefinition.ExecDefinition exec1 in appDef1.Executables)
			{
				if (appDef2.Executables.Contains(exec1))
				{
					one = true;
				}
				else
				{
					all = false;
				}
			}

			if (all)
			{
				if (appDef1.Executables.Count == appDef2.Executables.Count)
				{
					return MatchLevelEnum.identicalExes;
				}
				else
				{
					return MatchLevelEnum.allExes;
				}
			}
			else if (one)
			{
				return MatchLevelEnum.oneExe;
			}
			else
			{
				return MatchLevelEnum.none;
			}
			
		}

		/// <summary>
		/// Profiles without executables and base profiles always get an empty list. completeMatch
		/// requires allExes or better; otherwise oneExe is enough.
		/// </summary>
		public ArrayList FindProfilesWithSameExecs (AppDefinition appDef, bool completeMatch)
		{
			ArrayList List = new ArrayList();

			if (appDef.Executables.Count == 0  ||  appDef.IsBaseProfile)
			{
				return List;
			}
			foreach(AppDefinition elem in this.ApplicationList)
			{
				if (elem.IsBaseProfile)
					continue;
				
				MatchLevelEnum matchLevel = compareExecutables (appDef, elem);
				if (matchLevel >= MatchLevelEnum.allExes  || 
					!completeMatch &&  matchLevel >= MatchLevelEnum.oneExe)
				{
					List.Add (elem);
				}
			}
			return List;
		}
		
		/// <summary>
		/// Names are compared trimmed and case-sensitively. disabledName is built from the
		/// untrimmed AppName, and OnlyWithNoExecs skips profiles that have executables.
		/// </summary>
		public ArrayList FindProfilesWithSameName (AppDefinition appDef, bool OnlyWithNoExecs, bool checkDisabledName)
		{
			ArrayList List = new ArrayList();

			if (appDef.IsBaseProfile)
			{
				return List;
			}
			
			string name = appDef.AppName.Trim ();

			string disabledName = String.Format (Texts.OriginalDisabledProfile, appDef.AppName);

			foreach(AppDefinition elem in this.ApplicationList)
			{
				if (elem.IsBaseProfile)
					continue;
				
				if (OnlyWithNoExecs)
				{
					if (elem.Executables.Count > 0)
					{
						continue;
					}
				}
				if (elem.AppName.Trim().Equals (name))
				{
					List.Add (elem);
				}
				else if (checkDisabledName  &&  elem.AppName.Trim().Equals (disabledName))
				{
					List.Add (elem);
				}
			}
			return List;
		}

		/// <summary>
		/// Names are compared trimmed and case-insensitively, and appDef itself and base profiles
		/// are skipped. A same-named match for a profile without executables ranks as
		/// identicalExesWithName. The result is sorted best first.
		/// </summary>
		public List<MatchLevel> FindBestMatchInAppList (AppDefinition appDef, ArrayList matchList, MatchLevelEnum minMatchLevel)
		{
			List<MatchLevel> suggestions = new List<MatchLevel>();
			
			if (appDef.IsBaseProfile)
			{
				return suggestions;
			}
			
			string name = appDef.AppName.Trim().ToUpperInvariant();
			
			foreach(AppDefinition refAppDef in matchList)
			{
				if (refAppDef.IsBaseProfile  ||  refAppDef == appDef)
					continue;
				
				string refName = refAppDef.AppName.Trim().ToUpperInvariant();
				MatchLevelEnum matchLevel = MatchLevelEnum.none;
				bool refAppDefNameEquals = name.Equals(refName);
				
				if (appDef.Executables.Count == 0)
				{	
					// no executables -> no exe matching!
					if (refAppDefNameEquals)
					{
						matchLevel = MatchLevelEnum.identicalExesWithName;
					}
					else
					{
						matchLevel = MatchLevelEnum.none;
					}
				}
				else
				{
					matchLevel = compareExecutables (appDef, refAppDef);	// same executables?
					if (refAppDefNameEquals)
					{
						switch(matchLevel)
						{
							case MatchLevelEnum.oneExe:
								matchLevel = MatchLevelEnum.oneExeWithName;
								break;
							case MatchLevelEnum.allExes:
								matchLevel = MatchLevelEnum.allExesWithName;
								break;
							case MatchLevelEnum.identicalExes:
								matchLevel = MatchLevelEnum.identicalExesWithName;
								break;
							case MatchLevelEnum.none:
								matchLevel = MatchLevelEnum.nameOnly;
								break;
							default:
								break;
						}
					}
				}
				if (matchLevel >= minMatchLevel)
				{
					suggestions.Add (new MatchLevel (matchLevel, refAppDef));
				}
			}
			suggestions.Sort ();
			return suggestions;
		}
		
		/// <summary>
		/// This returns null and none when the list is empty or its top two levels tie, as with
		/// [allExes, allExes, oneExe].
		/// </summary>
		public AppDefinition GetSingleBestMatchFromMatchList (List<MatchLevel> matchList, out MatchLevelEnum bestMatchLevel)
		{
			bestMatchLevel = MatchLevelEnum.none;
			
			if (matchList.Count == 0)
				return null;

			if (matchList.Count > 1)
			{
				if (matchList [0].Value == matchList [1].Value)
					return null;
			}

			bestMatchLevel = matchList[0].Value;
			return matchList[0].AppDef;
		}

		/// <summary>
		/// Unlike FindBestMatchInAppList, this overload compares case-sensitively.
		/// </summary>
		public ArrayList FindProfilesWithSameName (string name)
		{
			ArrayList List = new ArrayList();
			string trimmedName = name.Trim();

			foreach(AppDefinition elem in this.ApplicationList)
			{
				if (elem.IsBaseProfile)
					continue;
				
				if (elem.AppName.Trim().Equals (trimmedName))
				{
					List.Add (elem);
				}
			}
			return List;
		}


		public static void OpenWebLink(string link)
		{
			try {
				System.Uri uri = null;
				try {
					uri = new System.Uri(link);
				}
				catch (Exception ) {
					uri = new System.Uri("http://" + link);
				}
				if (uri != null)
				{
					// Only the http, mailto and ftp schemes are started; any other scheme is
					// ignored.
					if (uri.Scheme == System.Uri.UriSchemeHttp  ||
						uri.Scheme == System.Uri.UriSchemeMailto  ||
						uri.Scheme == System.Uri.UriSchemeFtp)
					{
						System.Diagnostics.Process prs = new System.Diagnostics.Process();
						prs.StartInfo.FileName = uri.ToString();
						prs.StartInfo.UseShellExecute = true;
						if (Environment.OSVersion.Platform == PlatformID.Unix)
						{
							// Mono's shell execute finds xdg-open but never starts it: start the browser through it directly
							prs.StartInfo.FileName = "xdg-open";
							// The URI is passed quoted so that spaces stay in one argument.
							prs.StartInfo.Arguments = "\"" + uri.AbsoluteUri + "\"";
							prs.StartInfo.UseShellExecute = false;
						}
						prs.Start();
					}
				}
			}
			catch (Exception e) {
				Trace (e.ToString ());
			}
		}
		

		public void Shutdown()
		{
			trace ("Shutting down nHancer");
			trace ("================");
			trace ("");
		}

		private bool InitRemoting ()
		{
			this.trace ("Initializing remoting...");
			// if as admin, support isn't needed!
			WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
			// Without the registrations below, new FileSvc() and new ServiceInfo() create local
			// objects instead of service proxies.
			if (principal.IsInRole(WindowsBuiltInRole.Administrator)) {
				this.trace ("Remoting not required due to Admin rights.");
				return true;
			}

			this.trace ("Contacting nHancer Support service...");
			// Mono's IpcChannel cannot be registered as secure (ensureSecurity): there it is registered without
			ChannelServices.RegisterChannel(new IpcChannel(), Type.GetType ("Mono.Runtime") == null);

			WellKnownClientTypeEntry remoteServiceEntry = new WellKnownClientTypeEntry (	typeof (nHancerServiceRemoting.ServiceInfo),
																							"ipc://nHancerPipe/ServiceInfo.rem");
			RemotingConfiguration.RegisterWellKnownClientType(remoteServiceEntry);
			WellKnownClientTypeEntry remoteRegistrySvcEntry = new WellKnownClientTypeEntry (typeof (nHancerServiceRemoting.RegistrySvc),
																							"ipc://nHancerPipe/Registry.rem");
			RemotingConfiguration.RegisterWellKnownClientType(remoteRegistrySvcEntry);
			WellKnownClientTypeEntry remoteFileSvcEntry = new WellKnownClientTypeEntry(typeof(nHancerServiceRemoting.FileSvc),
																							 "ipc://nHancerPipe/File.rem");
			RemotingConfiguration.RegisterWellKnownClientType(remoteFileSvcEntry);
			WellKnownClientTypeEntry wakeupEntry = new WellKnownClientTypeEntry (typeof(nHancerServiceRemoting.Wakeup),
																				 "ipc://nHancerPipe/Wakeup.rem");
			RemotingConfiguration.RegisterWellKnownClientType(wakeupEntry);

			// The service version must match exactly, and a mismatch fails at once without
			// retrying. An unreachable service is tried 20 times with 1 s pauses, about 19 s in
			// all, before giving up.
			const int ServiceVersion = 2503;
			const int MaxCounter = 20;
			int counter = 0;
			do 
			{
				try 
				{
					ServiceInfo svc = new ServiceInfo ();
					int ver = svc.getServiceVersion ();

					// version control
					if (ver != ServiceVersion)
					{
						this.trace ("Wrong service version: " + ver);
						string errMsg = string.Format(Texts.ServiceWrongVersion, ServiceVersion, ver);
						MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

					this.trace ("Service initialized and using!");
					break;
				}
				catch (System.Runtime.Remoting.RemotingException) 
				{
					if (++counter < MaxCounter)
					{
						this.trace ("Service not found, continue waiting...");
						System.Threading.Thread.Sleep (1000);
					}
				}
			} while (counter < MaxCounter);
			
			if (counter >= MaxCounter)
			{
				MessageBox.Show(Texts.ServiceNotAvailable, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			return true;
		}

		public void ChangeLanguage (string Language)
		{
			this.Options.Language = Language;
 			// When the window closes, Application.Run returns and Main builds a new instance that
 			// loads the options again.
 			restart = true;
			this.trayStart = false;
			this.mainWnd.Shutdown();
		}

		public void HandleRunningInstance (Process instance)
		{
			ShowWindowAsync(instance.MainWindowHandle, SW_SHOWNORMAL);
			SetForegroundWindow(instance.MainWindowHandle);
		}


		public static ResourceManager TextRM	{ get {	return textRM; } }
		public static ResourceManager HelpRM	{ get {	return helpRM; } }

		public OptionStorage Options
		{
			get { return this.options; }
		}
		public ApplicationScanner AppScanner
		{
			get { return this.MainWindow.AppScanner; }
		}
		public bool AdvancedMode
		{
			get { return options.AdvancedMode; }
			set { options.AdvancedMode = value; }
		}
		/// <summary>
		/// ForceSingle overrides everything. Otherwise the system counts as capable when SLI is on,
		/// when ForceSLI is set, or when more than one card shares a PCI id.
		/// </summary>
		public bool SLICapable
		{
			get
			{
				if (this.ForceSingle)
				{
					return false;
				}
				if (this.SLIEnabled  || 
					this.ForceSLI)
				{
					return true;
				}
				return (this.NvAPI != null)  &&  (this.NvAPI.MaxNumOfCardsWithSamePCIId > 1);
			}
		}
		public bool SLIEnabled
		{
			get
			{
				if (this.ForceSingle)
				{
					return false;
				}
				if (this.ForceSLI)
				{
					return true;
				}
				// SLI counts as on when the first logical GPU has at least two physical GPUs.
				return (this.FirstLogicalGPU != null) && 
						(this.FirstLogicalGPU.PhysGPUList.Count >= 2);
			}
		}

		public AppData.Settings BaseSettings
		{
			get { return this.baseSettings; }
		}
		
		public AppDefinition BaseProfile
		{
			get { return this.baseProfile; }
		}

		public ArrayList ApplicationList
		{
			get { return this.applicationList; }
		}
		public MainWnd MainWindow
		{
			get { return this.mainWnd; }
		}

		public uint HardwareID
		{
			get { return this.hardwareID; }
		}
		public bool Rel190DriverFound
		{
			// Versions are counted in hundredths, so 19000 is release 190.00.
			get { return this.GeForceDriverVersion >= 19000; }
		}
		public bool Rel191DriverFound
		{
			get { return this.GeForceDriverVersion >= 19100; }
		}
		public bool Rel185DriverFound
		{
			get { return this.GeForceDriverVersion >= 18500; }
		}
		public bool Rel182DriverFound
		{
			get { return this.GeForceDriverVersion >= 18200; }
		}
		public bool VistaFound
		{
			get { return Environment.OSVersion.Version.Major >= 6; }
		}
		public bool Win7Found
		{
			get { return (Environment.OSVersion.Version.Major > 6 ||
							Environment.OSVersion.Version.Major == 6 &&
							Environment.OSVersion.Version.Minor >= 1);
			}
		}
		
		public nHancer.NVAPI.nvAPI NvAPI
		{
			get { return this.nvAPI; }
		}
		
		public NVAPIDisplay FirstDisplay
		{
			get { return (this.NvAPI != null  &&  this.NvAPI.DisplayList.Count > 0 ? this.NvAPI.DisplayList[0] : null); }
		}
		
		public NVAPILogicalGPU FirstLogicalGPU
		{
			get { return (this.FirstDisplay != null ? this.FirstDisplay.LogicalGPU : null); }
		}
		
		public NVAPIPhysicalGPU FirstPhysicalGPU
		{
			// This assumes a logical GPU always lists at least one physical GPU.
			get { return (this.FirstLogicalGPU != null ? this.FirstLogicalGPU.PhysGPUList[0] : null); }
		}
		
		public uint GeForceDriverVersion
		{
			get { return this.geForceDriverVersion; }
		}
	
		public RegistryStorage RegStorage
		{
			get { return this.regStorage; }
		}
		public bool NewDriverVersion
		{
			get { return this.newDriverVersion; }
		}
		public bool AutoQuit
		{
			get { return this.autoQuit; }
		}
		public bool ForceSLI
		{
			get { return this.forceSLI; }
		}
		public bool ForceDX10SLI
		{
			get { return this.forceDX10SLI; }
		}
		public bool ForceSingle
		{
			get { return this.forceSingle; }
		}
		public bool TrayStart
		{
			get { return this.trayStart; }
		}
		public bool WriteLog
		{
			get	{ return this.writeLog; }
		}
	}
}
