/*
 * Event handlers for part of the main window: OpenGL, hybrid and ambient-occlusion controls, the
 * main and tray menus, and the background application scan. Most control handlers follow one
 * pattern. They return while bRebuildingUI is set or no settings are loaded. If
 * checkPredefinedState refuses the change, they put the control back under bRebuildingUI.
 * Otherwise they write the setting and call SendActiveSettingChangedEvent. Scan progress and
 * completion are marshalled to the UI thread through updateScanningProgress, which refreshes the
 * profile list as the scan advances and prunes vanished applications at the end.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.IO.Compression;
using System.Management;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Security.Permissions;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using nHancer;
using nHancer.AppData;
using nHancer.Options;
using nHancer.Scanner;

namespace nHancer.UI {
	public partial class MainWnd : Form {

		private static string updaterModulePath = "";

		private static Int32 skipCheck = 0;

		private delegate void ActiveSettingChanged_HandlerDelegate(object source, ActiveSettingChangedEventArgs args);

		private delegate void ApplicationChanged_HandlerDelegate(object source, ApplicationChangedEventArgs args);

		private delegate bool GlobalSettingsActive_Delegate();

		private delegate AppDefinition SelectedApp_Delegate();

		private delegate void checkProfileSelection_Delegate(object stateInfo);

		private delegate void checkWakeup_Delegate(object stateInfo);

		private delegate void profileListUpdate_Delegate();

		private delegate void reselectProfile_Delegate(object stateInfo);
		
		public ApplicationScanner AppScanner {
			get {
				return this.appScanner;
			}
		}

		/// <summary>
		/// Toggles the multithreading-off flag on the shared OGLThreadingMode setting; the On and
		/// error-reporting handlers below repeat the same steps for their own flags.
		/// </summary>
		private void ChkBtnOGLCtrlThreadingOff_CheckedChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null) {
				return;
			}
			OGLThreadingMode threadingMode = this.nHancerMainInst.CurrentSettings[SettingType.OGLThreading] as OGLThreadingMode;
			CheckBox checkBox = sender as CheckBox;
			// When the change is refused, the checkbox is set back to the stored flag with
			// bRebuildingUI raised, so the CheckedChanged event that assignment fires returns at
			// once instead of re-entering this logic.
			if (!this.checkPredefinedState(threadingMode))
			{
				this.bRebuildingUI = true;
				checkBox.Checked = threadingMode.MultiThreadOff;
				this.bRebuildingUI = false;
				return;
			}
			threadingMode.MultiThreadOff = checkBox.Checked;
			this.nHancerMainInst.SendActiveSettingChangedEvent();
		}

		private void ChkBtnOGLCtrlThreadingOn_CheckedChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			OGLThreadingMode threadingMode = this.nHancerMainInst.CurrentSettings[SettingType.OGLThreading] as OGLThreadingMode;
			CheckBox checkBox = sender as CheckBox;
			if (!this.checkPredefinedState(threadingMode))
			{
				this.bRebuildingUI = true;
				checkBox.Checked = threadingMode.MultiThreadOn;
				this.bRebuildingUI = false;
				return;
			}
			threadingMode.MultiThreadOn = checkBox.Checked;
			this.nHancerMainInst.SendActiveSettingChangedEvent();
		}

		private void ChkBtnOGLCtrlErrorRepOn_CheckedChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			OGLThreadingMode threadingMode = this.nHancerMainInst.CurrentSettings[SettingType.OGLThreading] as OGLThreadingMode;
			CheckBox checkBox = sender as CheckBox;
			if (!this.checkPredefinedState(threadingMode))
			{
				this.bRebuildingUI = true;
				checkBox.Checked = threadingMode.ErrorOn;
				this.bRebuildingUI = false;
				return;
			}
			threadingMode.ErrorOn = checkBox.Checked;
			this.nHancerMainInst.SendActiveSettingChangedEvent();
		}

		/// <summary>
		/// Hands this group's button array and setting type to updateRadioButton; the three radio
		/// handlers further down do the same for their own groups.
		/// </summary>
		private void RdBtnOGLMultiDispMode_CheckedChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			this.updateRadioButton(sender, this.rdButtonsOGLMultiDispMode, SettingType.OGLMultiDispMode);
		}

		/// <summary>
		/// Fires on every keystroke, so the whole text is parsed as hex each time and the setting
		/// changes only when it parses.
		/// </summary>
		private void TxtHybridMode_TextChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			Setting setting = this.nHancerMainInst.CurrentSettings[SettingType.HybridSLI];
			if (!this.checkPredefinedState(setting))
			{
				this.bRebuildingUI = true;
				// The stored value is shown as lowercase hex without a prefix, e.g. 4660 appears
				// as 1234.
				this.TxtHybridMode.Text = setting.D3DHexValue.ToString("x");
				this.bRebuildingUI = false;
				return;
			}
			try
			{
				// NumberStyles.HexNumber accepts only hex digits with optional surrounding white
				// space, so an empty box, a 0x prefix or a value above FFFFFFFF throws and ends in
				// the warning, leaving the setting as it was.
				setting.D3DHexValue = uint.Parse(this.TxtHybridMode.Text, System.Globalization.NumberStyles.HexNumber);
				setting.IsPredefined = false;
				this.nHancerMainInst.SendActiveSettingChangedEvent();
			}
			catch (System.Exception)
			{
				System.Windows.Forms.MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Same steps as TxtHybridMode_TextChanged, for the DX10 hybrid setting and its own text
		/// box.
		/// </summary>
		private void TxtHybridModeDX10_TextChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			Setting setting = this.nHancerMainInst.CurrentSettings[SettingType.HybridSLIDX10];
			if (!this.checkPredefinedState(setting))
			{
				this.bRebuildingUI = true;
				this.TxtHybridModeDX10.Text = setting.D3DHexValue.ToString("x");
				this.bRebuildingUI = false;
				return;
			}
			try
			{
				setting.D3DHexValue = uint.Parse(this.TxtHybridModeDX10.Text, System.Globalization.NumberStyles.HexNumber);
				setting.IsPredefined = false;
				this.nHancerMainInst.SendActiveSettingChangedEvent();
			}
			catch (System.Exception)
			{
				System.Windows.Forms.MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Same steps as TxtHybridMode_TextChanged, for the OpenGL hybrid setting and its own text
		/// box.
		/// </summary>
		private void TxtHybridModeOGL_TextChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			Setting setting = this.nHancerMainInst.CurrentSettings[SettingType.HybridSLIOGL];
			if (!this.checkPredefinedState(setting))
			{
				this.bRebuildingUI = true;
				this.TxtHybridModeOGL.Text = setting.D3DHexValue.ToString("x");
				this.bRebuildingUI = false;
				return;
			}
			try
			{
				setting.D3DHexValue = uint.Parse(this.TxtHybridModeOGL.Text, System.Globalization.NumberStyles.HexNumber);
				setting.IsPredefined = false;
				this.nHancerMainInst.SendActiveSettingChangedEvent();
			}
			catch (System.Exception)
			{
				System.Windows.Forms.MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Selects the list entry whose BitMask equals the current AO flags. With no match, the
		/// flags are shown as typed text, e.g. 31 becomes 0x1f, a form ComboAOFlags_Leave can parse
		/// back.
		/// </summary>
		private void UpdateComboAOFlags(AmbientOcclusionMode aoMode)
		{
			bool bComboBoxEntryFound = false;
			foreach (CompatBitEntry compatBitEntry in this.ComboAOFlags.Items)
			{
				if (compatBitEntry.BitMask == aoMode.AoFlags)
				{
					this.ComboAOFlags.SelectedItem = compatBitEntry;
					bComboBoxEntryFound = true;
					break;
				}
			}
			if (!bComboBoxEntryFound)
			{
				this.ComboAOFlags.Text = "0x" + aoMode.AoFlags.ToString("x");
			}
		}

		private void ChkBtnAOEnabled_CheckedChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			AmbientOcclusionMode ambientOcclusionMode = this.nHancerMainInst.CurrentSettings[SettingType.AmbientOcclusionMode] as AmbientOcclusionMode;
			if (ambientOcclusionMode == null)
			{
				return;
			}
			// Acts only when the checkbox disagrees with the stored value, where any non-zero
			// value counts as enabled, so an event that changes nothing does no check and sends no
			// event.
			if (this.ChkBtnAOEnabled.Checked != (ambientOcclusionMode.D3DHexValue != 0u))
			{
				if (!this.checkPredefinedState(ambientOcclusionMode))
				{
					this.bRebuildingUI = true;
					this.ChkBtnAOEnabled.Checked = (ambientOcclusionMode.D3DHexValue != 0u);
					this.bRebuildingUI = false;
					return;
				}
				// Enabling always stores 1, so an earlier non-zero value other than 1 is replaced.
				ambientOcclusionMode.D3DHexValue = (this.ChkBtnAOEnabled.Checked ? 1u : 0u);
				this.nHancerMainInst.SendActiveSettingChangedEvent();
			}
		}

		/// <summary>
		/// Applies free text typed into the AO flags box once focus leaves it. The text is first
		/// read as hex after dropping a leading 0x, e.g. 0x1F gives 31. If that fails, it is
		/// matched against the entries' display texts. If neither works, a warning is shown and the
		/// box is reset to the stored flags.
		/// </summary>
		private void ComboAOFlags_Leave(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			ComboBox comboBox = sender as ComboBox;
			if (comboBox == null)
			{
				return;
			}
			AmbientOcclusionMode ambientOcclusionMode = this.nHancerMainInst.CurrentSettings[SettingType.AmbientOcclusionMode] as AmbientOcclusionMode;
			if (ambientOcclusionMode == null)
			{
				return;
			}
			string text = this.ComboAOFlags.Text;
			// The prefix has to go because the hex parse below rejects it.
			if (text.StartsWith("0x"))
			{
				text = text.Substring(2);
			}
			uint val = 0u;
			try
			{
				val = uint.Parse(text, System.Globalization.NumberStyles.HexNumber);
			}
			catch (System.Exception)
			{
				bool bComboBoxEntryFound = false;
				foreach (CompatBitEntry compatBitEntry in this.ComboAOFlags.Items)
				{
					// Compares the unstripped text, so an entry whose text begins with an
					// eight-digit mask and a colon, which fails the hex parse, is still resolved
					// through its BitMask.
					if (compatBitEntry.Text == this.ComboAOFlags.Text)
					{
						bComboBoxEntryFound = true;
						val = compatBitEntry.BitMask;
						break;
					}
				}
				if (!bComboBoxEntryFound)
				{
					System.Windows.Forms.MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
					this.UpdateComboAOFlags(ambientOcclusionMode);
					return;
				}
			}
			// Equal flags trigger neither the permission check nor a change event.
			if (val != ambientOcclusionMode.AoFlags)
			{
				if (!this.checkPredefinedState(ambientOcclusionMode))
				{
					this.bRebuildingUI = true;
					this.UpdateComboAOFlags(ambientOcclusionMode);
					this.bRebuildingUI = false;
					return;
				}
				ambientOcclusionMode.AoFlags = val;
				this.nHancerMainInst.SendActiveSettingChangedEvent();
			}
		}

		/// <summary>
		/// A selection that is not a CompatBitEntry resets the box to the stored flags instead of
		/// changing them.
		/// </summary>
		private void ComboAOFlags_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			ComboBox comboBox = sender as ComboBox;
			if (comboBox == null)
			{
				return;
			}
			AmbientOcclusionMode ambientOcclusionMode = this.nHancerMainInst.CurrentSettings[SettingType.AmbientOcclusionMode] as AmbientOcclusionMode;
			if (ambientOcclusionMode == null)
			{
				return;
			}
			CompatBitEntry compatBitEntry = comboBox.SelectedItem as CompatBitEntry;
			if (compatBitEntry == null)
			{
				this.bRebuildingUI = true;
				this.UpdateComboAOFlags(ambientOcclusionMode);
				this.bRebuildingUI = false;
				return;
			}
			if (!this.checkPredefinedState(ambientOcclusionMode))
			{
				this.bRebuildingUI = true;
				this.UpdateComboAOFlags(ambientOcclusionMode);
				this.bRebuildingUI = false;
				return;
			}
			ambientOcclusionMode.AoFlags = compatBitEntry.BitMask;
			this.nHancerMainInst.SendActiveSettingChangedEvent();
		}

		private void RdBtnOGLSnglBckDpthBuf_CheckedChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			this.updateRadioButton(sender, this.rdButtonsOGLSnglBckDpthBuf, SettingType.OGLSingleBackDepthBuffer);
		}

		private void RdBtnOGLMultMonBuf_CheckedChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			this.updateRadioButton(sender, this.rdButtonsOGLMultMonBuf, SettingType.OGLMultiMonitorBuffer);
		}

		private void RdBtnPowerMode_CheckedChanged(object sender, EventArgs e)
		{
			if (this.bRebuildingUI || this.nHancerMainInst.CurrentSettings == null)
			{
				return;
			}
			this.updateRadioButton(sender, this.rdButtonsPowerMode, SettingType.PowerMode);
		}

		private void menuItemQuit_Click(object sender, System.EventArgs e)
		{
			Shutdown();
		}

		private void menuTrayShowWin_Click(object sender, System.EventArgs e)
		{
			this.WakeUp();
		}

		private void menuTrayQuit_Click(object sender, System.EventArgs e)
		{
			Shutdown();
		}

		private void menuHelpHelp_Click(object sender, System.EventArgs e)
		{
			nHancerMain.OpenWebLink("http://www.tool-home.example/?dat=d_start");
		}

		private void menuHelp3DCenter_Click(object sender, System.EventArgs e)
		{
			nHancerMain.OpenWebLink("http://www.3dcenter.org/3dtools/nhancer");
		}

		private void menuHelpAbout_Click(object sender, System.EventArgs e)
		{
			new About().ShowDialog(this);
		}

		private void menuProfileExport_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.ExportProfiles(this.ExportFileDlg);
		}

		/// <summary>
		/// Imports each chosen file in turn with AllowOverridePreDef as the second argument; the
		/// restore handler below always passes true and opens in the options' file storage folder.
		/// </summary>
		private void menuProfileImport_Click(object sender, System.EventArgs e)
		{
			if (this.ImportFileDlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				string[] fileNames = this.ImportFileDlg.FileNames;
				for (int i = 0; i < fileNames.Length; i++)
				{
					string fileName = fileNames[i];
					this.nHancerMainInst.ImportProfiles(fileName, this.AllowOverridePreDef);
				}
			}
		}

		private void menuProfileRestore_Click(object sender, System.EventArgs e)
		{
			this.RestoreFileDlg.InitialDirectory = this.nHancerMainInst.Options.FileStoragePath;
			this.RestoreFileDlg.RestoreDirectory = true;
			if (this.RestoreFileDlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				string[] fileNames = this.RestoreFileDlg.FileNames;
				for (int i = 0; i < fileNames.Length; i++)
				{
					string fileName = fileNames[i];
					this.nHancerMainInst.ImportProfiles(fileName, true);
				}
			}
		}

		/// <summary>
		/// Deletes all registry profiles first and then saves every application in ApplicationList
		/// again, with a wait cursor shown while this runs.
		/// </summary>
		private void menuToolsUpdateRegistry_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			this.nHancerMainInst.RegStorage.DeleteAllProfiles();
			foreach (AppDefinition app in this.nHancerMainInst.ApplicationList)
			{
				this.nHancerMainInst.RegStorage.SaveApplicationSettings(app, true);
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			System.Windows.Forms.MessageBox.Show(Texts.RegistryUpdated, "nHancer", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
		}

		private void menuToolsGPUInfo_Click(object sender, System.EventArgs e)
		{
			new GPUInfoDlg().ShowDialog();
		}

		/// <summary>
		/// Only flips the in-memory flag and the menu tick; unlike the options further down,
		/// nothing is written with StoreReg.
		/// </summary>
		private void menuToolsAllowOverridePreDef_Click(object sender, System.EventArgs e)
		{
			this.AllowOverridePreDef = !this.AllowOverridePreDef;
			this.menuToolsAllowOverridePreDef.Checked = this.AllowOverridePreDef;
		}

		private void menuOptAdvancedMode_Click(object sender, System.EventArgs e)
		{
			OptionStorage options = this.nHancerMainInst.Options;
			options.AdvancedMode = (!options.AdvancedMode);
			this.menuOptAdvancedMode.Checked = options.AdvancedMode;
			this.nHancerMainInst.SendActiveSettingChangedEvent(true);
		}

		/// <summary>
		/// Makes the global settings active and announces that with a null application before
		/// resetting BaseSettings, so the settings being reset are the ones the window then shows;
		/// the best-quality handler below uses the same order.
		/// </summary>
		private void menuToolsRestoreDefault_Click(object sender, System.EventArgs e)
		{
			this.GlobalSettingsActive = true;
			this.nHancerMainInst.SendApplicationChangedEvent(true, null);
			this.nHancerMainInst.BaseSettings.SetToDefault();
			this.nHancerMainInst.SendActiveSettingChangedEvent(true);
		}

		private void menuToolsRestoreBestQuality_Click(object sender, System.EventArgs e)
		{
			this.GlobalSettingsActive = true;
			this.nHancerMainInst.SendApplicationChangedEvent(true, null);
			this.nHancerMainInst.BaseSettings.SetToBestQuality();
			this.nHancerMainInst.SendActiveSettingChangedEvent(true);
		}

		/// <summary>
		/// Keeps AutoStart implying TrayMode: turning tray mode off clears AutoStart, and turning
		/// AutoStart on below sets tray mode. Both handlers then store the options and sync both
		/// menus' ticks and the tray icon's visibility.
		/// </summary>
		private void menuToolsTrayMode_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.Options.TrayMode = !this.nHancerMainInst.Options.TrayMode;
			if (!this.nHancerMainInst.Options.TrayMode)
			{
				this.nHancerMainInst.Options.AutoStart = false;
			}
			this.nHancerMainInst.Options.StoreReg();
			this.menuToolsAutoStart.Checked = this.nHancerMainInst.Options.AutoStart;
			this.menuTrayAutoStart.Checked = this.nHancerMainInst.Options.AutoStart;
			this.menuToolsTrayMode.Checked = this.nHancerMainInst.Options.TrayMode;
			this.SysTrayIconMain.Visible = this.nHancerMainInst.Options.TrayMode;
		}

		private void menuToolsAutoStart_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.Options.AutoStart = !this.nHancerMainInst.Options.AutoStart;
			if (this.nHancerMainInst.Options.AutoStart)
			{
				this.nHancerMainInst.Options.TrayMode = true;
			}
			this.nHancerMainInst.Options.StoreReg();
			this.menuToolsAutoStart.Checked = this.nHancerMainInst.Options.AutoStart;
			this.menuTrayAutoStart.Checked = this.nHancerMainInst.Options.AutoStart;
			this.menuToolsTrayMode.Checked = this.nHancerMainInst.Options.TrayMode;
			this.SysTrayIconMain.Visible = this.nHancerMainInst.Options.TrayMode;
		}

		private void menuToolsSplashScreen_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.Options.SplashScreen = !this.nHancerMainInst.Options.SplashScreen;
			this.nHancerMainInst.Options.StoreReg();
			this.menuToolsSplashScreen.Checked = this.nHancerMainInst.Options.SplashScreen;
		}

		/// <summary>
		/// The sender's Tag holds a help resource key; a null or empty tag leaves the description
		/// as it is.
		/// </summary>
		private void OptionHelp_Click(object sender, System.EventArgs e)
		{
			if (this.bRebuildingUI)
			{
				return;
			}
			Control control = sender as Control;
			string helpCode = control.Tag as string;
			if (helpCode != null && helpCode.Length > 0)
			{
				this.RTxtDescription.Rtf = nHancerMain.HelpRM.GetString(helpCode);
			}
		}

		private void AAModeHelp_Click(object sender, System.EventArgs e)
		{
			if (this.bRebuildingUI)
			{
				return;
			}
			RadioButton radioButton = sender as RadioButton;
			if (radioButton == null)
			{
				return;
			}
			AAMode aaMode = this.nHancerMainInst.CurrentSettings[SettingType.AntiAliasing] as AAMode;
			if (aaMode == null)
			{
				return;
			}
			// The button's position in rdButtonsAAModes selects the help code; a negative index
			// means the sender is not in that group, and nothing is shown.
			int rdButtonIndex = this.getRdButtonIndex(this.rdButtonsAAModes, radioButton);
			if (rdButtonIndex >= 0)
			{
				string helpCode = aaMode.GetAAModeHelpCode(rdButtonIndex);
				if (helpCode != null && helpCode.Length > 0)
				{
					this.RTxtDescription.Rtf = nHancerMain.HelpRM.GetString(helpCode);
				}
			}
		}

		/// <summary>
		/// Ticks the menu item whose code equals Options.Language, with Japanese using the code ja;
		/// any other value leaves every item unticked.
		/// </summary>
		private void ShowLanguage()
		{
			this.menuToolsLangAuto.Checked = (this.nHancerMainInst.Options.Language == "auto");
			this.menuToolsLangEN.Checked = (this.nHancerMainInst.Options.Language == "en");
			this.menuToolsLangDE.Checked = (this.nHancerMainInst.Options.Language == "de");
			this.menuToolsLangPL.Checked = (this.nHancerMainInst.Options.Language == "pl");
			this.menuToolsLangES.Checked = (this.nHancerMainInst.Options.Language == "es");
			this.menuToolsLangIT.Checked = (this.nHancerMainInst.Options.Language == "it");
			this.menuToolsLangFR.Checked = (this.nHancerMainInst.Options.Language == "fr");
			this.menuToolsLangJP.Checked = (this.nHancerMainInst.Options.Language == "ja");
		}

		private void menuToolsLangAuto_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.ChangeLanguage("auto");
		}

		private void menuToolsLangDE_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.ChangeLanguage("de");
		}

		private void menuToolsLangEN_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.ChangeLanguage("en");
		}

		private void menuToolsLangES_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.ChangeLanguage("es");
		}

		private void menuToolsLangPL_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.ChangeLanguage("pl");
		}

		private void menuToolsLangIT_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.ChangeLanguage("it");
		}

		private void menuToolsLangFR_Click(object sender, System.EventArgs e)
		{
			this.nHancerMainInst.ChangeLanguage("fr");
		}

		private void menuToolsLangJP_Click(object sender, EventArgs e)
		{
			this.nHancerMainInst.ChangeLanguage("ja");
		}

		private void menuToolsRemoveCustomProfiles_Click(object sender, System.EventArgs e)
		{
			if (System.Windows.Forms.MessageBox.Show(Texts.ConfirmDeleteCustomProfiles, "nHancer", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Yes)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				this.nHancerMainInst.RemoveAllCustomProfiles();
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		private void menuHelpConfigAutoUpdate_Click(object sender, EventArgs e)
		{
			string args = String.Format("/configure {0:D}", this.Handle);
			startUpdater(args);
		}

		private void menuHelpCheckUpdate_Click(object sender, System.EventArgs e)
		{
			string args = "/checknow";
			startUpdater(args);
		}

		/// <summary>
		/// Marks profiles that have an executable present on the system. Profiles already flagged
		/// are skipped, and for the rest the first executable found sets both flags and ends the
		/// inner loop. Flags are only set here, never cleared.
		/// </summary>
		private void refreshFoundOnSystemNewFlags()
		{
			foreach (AppDefinition profile in this.nHancerMainInst.ApplicationList)
			{
				if (!profile.FoundOnSystemNew)
				{
					foreach (AppDefinition.ExecDefinition exe in profile.Executables)
					{
						if (this.nHancerMainInst.AppScanner.exeInSystem(exe.Executable, exe.Launcher))
						{
							profile.FoundOnSystemNew = true;
							profile.FoundOnSystem = true;
							break;
						}
					}
				}
			}
		}

		private delegate void updateScanningProgress_Delegate(object eventArgs);
		/// <summary>
		/// Runs on the UI thread. A ProgressChangedEventArgs updates the bar and its tooltip. Any
		/// other argument, such as the RunWorkerCompletedEventArgs passed on completion, takes the
		/// final branch that hides the bar and prunes the list.
		/// </summary>
		public void updateScanningProgress(object eventArgs)
		{
			ProgressChangedEventArgs progressEvent = eventArgs as ProgressChangedEventArgs;
			if (progressEvent != null)
			{
				this.ProgressScan.Show();
				this.ProgressScan.Value = progressEvent.ProgressPercentage;
				this.ToolTips.SetToolTip(this.ProgressScan, progressEvent.UserState.ToString());
				if (this.lastProgress > progressEvent.ProgressPercentage)
				{
					// new scan started...
					this.lastProgress = progressEvent.ProgressPercentage;
				}
				else if (this.lastProgress / 10 < progressEvent.ProgressPercentage / 10)
				{
					// The list is refreshed once per ten-percent step. With lastProgress at 27, a
					// report of 31 refreshes because 2 < 3 and stores 31, while a later 35 does
					// not, since 3 < 3 is false.
					this.lastProgress = progressEvent.ProgressPercentage;
					// refresh gui to display new applications
					this.refreshFoundOnSystemNewFlags();
					this.profileListUpdate(false);
				}
			}
			else
			{
				this.ProgressScan.Hide();
				this.lastProgress = 0;
				// final call...
				this.refreshFoundOnSystemNewFlags();
				// remove not existing applications from list
				foreach (AppDefinition profile in this.nHancerMainInst.ApplicationList)
				{
					// Profiles found before but not in this scan lose FoundOnSystem; profiles
					// never found are left as they are.
					if (!profile.FoundOnSystemNew && profile.FoundOnSystem)
					{
						profile.FoundOnSystem = false;
					}
				}
				this.nHancerMainInst.SaveXMLRepository(false);	// don't create backup....
				this.profileListUpdate(false);
			}
		}

		/// <summary>
		/// Runs on the worker thread. The UI-thread delegate is created once before scanning, so
		/// the progress handlers below have something to invoke. The worker takes the main thread's
		/// UI culture, so resources it looks up use the window's language.
		/// </summary>
		private void BackWorkerScan_DoWork(object sender, DoWorkEventArgs e)
		{
			if (this.updateScanningProgress_del == null)
			{
				this.updateScanningProgress_del = new updateScanningProgress_Delegate(updateScanningProgress);
			}
			Thread.CurrentThread.CurrentUICulture = this.mainThread.CurrentUICulture;
			this.AppScanner.scannerWorker();
		}

		/// <summary>
		/// Invoke runs updateScanningProgress on the UI thread and waits for it to finish; once
		/// finalClose is set, reports are dropped. The completion handler below does the same.
		/// </summary>
		private void BackWorkerScan_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (!this.finalClose)
			{
				this.Invoke(this.updateScanningProgress_del, new object[] { e });
			}
		}

		private void BackWorkerScan_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (!this.finalClose)
			{
				this.Invoke(this.updateScanningProgress_del, new object[] { e });
			}
		}
	}

	/// <summary>
	/// A list item for a flag combo box that pairs a bit mask with display text looked up in
	/// TextRM; ToString returns that text, so the ComboBox shows it. With includeMaskText the mask
	/// is prefixed as eight uppercase hex digits, e.g. 0x1F gives 0000001F, a colon and the text.
	/// </summary>
	class CompatBitEntry
	{
		private uint bitMask;
		public uint BitMask {
			get {
				return this.bitMask;
			}
		}

		private string text;
		public string Text {
			get {
				return this.text;
			}
		}

		public CompatBitEntry(uint bitMask, string txt, bool includeMaskText)
		{
			this.bitMask = bitMask;
			if (includeMaskText)
				this.text = bitMask.ToString("X8") + ": " + nHancerMain.TextRM.GetString(txt);
			else
				this.text = nHancerMain.TextRM.GetString(txt);
		}
		/// <summary>
		/// The two-argument form shows the text without the mask prefix.
		/// </summary>
		public CompatBitEntry(uint bitMask, String txt)
			: this(bitMask, txt, false)
		{ }

		public override string ToString()
		{
			return this.text;
		}
	}
}
