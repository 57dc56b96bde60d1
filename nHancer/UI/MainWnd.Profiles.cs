/*
 * Mirrors the main instance's application list into LstProfiles, with each item's Tag holding its
 * AppDefinition, and turns menu, button and label-edit actions into changes on those definitions.
 * Edits go through saveProfile, which writes the registry settings, rechecks for profile problems
 * and saves the XML repository. After that, reselectProfile rebuilds the list and selects the
 * edited profile again. Selection changes are handed to checkProfileSelection through BeginInvoke,
 * and bRebuildingUI suppresses that hand-off while the code itself is rebuilding or reselecting
 * items.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using nHancer.AppData;

namespace nHancer.UI {
	public partial class MainWnd : Form {

		/// <summary>
		/// Italic form of the list font, used for profiles whose application was not found on the
		/// system; it is created on the first list update and then reused.
		/// </summary>
		private Font notFoundFont;

		public bool MultiSelect {
			get {
				// True only when a profile rather than the global settings is shown and at least
				// two profiles are selected.
				return !this.GlobalSettingsActive && this.LstProfiles.SelectedItems.Count > 1;
			}
		}

		/// <summary>
		/// Builds a fresh list of the selected items' Tags, so callers can keep iterating it while
		/// the ListView is cleared and rebuilt.
		/// </summary>
		public ArrayList SelectedApplications {
			get {
				ArrayList list = new ArrayList();
				foreach (ListViewItem item in this.LstProfiles.SelectedItems)
				{
					list.Add(item.Tag);
				}
				return list;
			}
		}

		public AppDefinition GetSelectedApp()
		{
			// The ListView may only be read on the UI thread, so a call from another thread is
			// marshalled there and this same method runs again on that thread.
			if (this.InvokeRequired)
			{
				return (AppDefinition)this.Invoke(new SelectedApp_Delegate(this.GetSelectedApp));
			}
			if (this.LstProfiles.SelectedItems.Count == 0)
			{
				return null;
			}
			// With several profiles selected, the first selected item wins.
			return this.LstProfiles.SelectedItems[0].Tag as AppDefinition;
		}

		private void MainWnd_Load(object sender, EventArgs e)
		{
			// A failed profile load or auto-quit mode closes the window before any UI is built.
			if (!this.nHancerMainInst.LoadProfiles() || this.nHancerMainInst.AutoQuit)
			{
				this.Shutdown();
				return;
			}
			this.ExeFileDlg.Title = Texts.ExeFileDlgTitle;
			this.ExeFileDlg.Filter = Texts.ExeFileDlgFilter;
			this.InitializeUI();
			if (this.nHancerMainInst.TrayStart)
			{
				this.SysTrayIconMain.Visible = true;
				// Hide is queued rather than called, so it runs after the form has finished being
				// shown.
				this.BeginInvoke(new MethodInvoker(this.Hide));
			}
			this.AppScanner.rescanSystem();
		}

		public void InitializeUI()
		{
			this.profileListUpdate(true);
			this.nHancerMainInst.SendActiveSettingChangedEvent(true);
		}

		/// <summary>
		/// When rebuild is true, items are recreated from ApplicationList; when false, only the
		/// text, colour, font and description of the existing items are refreshed.
		/// </summary>
		private void profileListUpdate(bool rebuild)
		{
			if (rebuild)
			{
				// Selection is kept by name across the rebuild. For example, with "A" and "B"
				// selected, both are selected again afterwards; if no remembered name matches, the
				// first item is selected.
				ArrayList names = new ArrayList();
				foreach (AppDefinition app in this.SelectedApplications)
				{
					names.Add(app.AppName);
				}
				// Stops LstProfiles_SelectedIndexChanged from queuing a check for every Selected
				// change made below.
				this.bRebuildingUI = true;
				this.LstProfiles.BeginUpdate();
				this.LstProfiles.Items.Clear();
				foreach (AppDefinition app in this.nHancerMainInst.ApplicationList)
				{
					// The base profile is never listed.
					if (!app.IsBaseProfile)
					{
						ListViewItem item = this.LstProfiles.Items.Add(app.AppName);
						item.Tag = app;
						item.Selected = names.Contains(app.AppName);
					}
				}
				if (this.LstProfiles.SelectedItems.Count == 0 && this.LstProfiles.Items.Count > 0)
				{
					this.LstProfiles.Items[0].Selected = true;
				}
				this.LstProfiles.EndUpdate();
				this.bRebuildingUI = false;
				this.showProfileDetails();
			}
			if (this.notFoundFont == null)
			{
				this.notFoundFont = new Font(this.LstProfiles.Font, FontStyle.Italic);
			}
			foreach (ListViewItem item in this.LstProfiles.Items)
			{
				AppDefinition app = (AppDefinition)item.Tag;
				item.Text = app.AppName;
				item.ForeColor = app.ListTextColor;
				item.Font = app.FoundOnSystem ? this.LstProfiles.Font : this.notFoundFont;
			}
			AppDefinition selApp = this.GetSelectedApp();
			if (selApp != null && !this.GlobalSettingsActive)
			{
				// The description box shows the profile summary only while a profile, not the
				// global settings, is active.
				this.RTxtDescription.Rtf = selApp.GetRTFSummary(false);
			}
		}

		/// <summary>
		/// Fills the executable list and the description box from the first selected profile. The
		/// Tag records which profile the text belongs to, so TxtProfileDescr_Leave saves to that
		/// profile even if the selection has moved since.
		/// </summary>
		private void showProfileDetails()
		{
			AppDefinition app = this.GetSelectedApp();
			this.LstExecutables.Items.Clear();
			if (app != null)
			{
				foreach (AppDefinition.ExecDefinition exe in app.Executables)
				{
					this.LstExecutables.Items.Add(exe.Executable);
				}
			}
			this.TxtProfileDescr.Tag = app;
			this.TxtProfileDescr.Text = app != null ? app.Description : null;
		}

		/// <summary>
		/// On an empty selection this selects the focused or the first item and returns. That
		/// selection change queues another call, which then goes on to show the details.
		/// </summary>
		private void checkProfileSelection(object stateInfo)
		{
			if (this.LstProfiles.SelectedItems.Count == 0)
			{
				if (this.LstProfiles.Items.Count > 0)
				{
					(this.LstProfiles.FocusedItem ?? this.LstProfiles.Items[0]).Selected = true;
				}
				return;
			}
			this.GlobalSettingsActive = false;
			this.showProfileDetails();
			this.nHancerMainInst.SendActiveSettingChangedEvent(true);
		}

		/// <summary>
		/// stateInfo is the AppDefinition to select, matched by reference against each item's Tag.
		/// If nothing matches, the selection stays as the rebuild left it.
		/// </summary>
		private void reselectProfile(object stateInfo)
		{
			this.profileListUpdate(true);
			this.bRebuildingUI = true;
			foreach (ListViewItem item in this.LstProfiles.Items)
			{
				item.Selected = item.Tag == stateInfo;
				if (item.Selected)
				{
					// checkProfileSelection falls back on the focused item when a click clears the selection (Mono: the
					// mouse-up of a right-click on the empty area comes after the context menu's command)
					item.Focused = true;
					item.EnsureVisible();
				}
			}
			this.bRebuildingUI = false;
			// Called directly, because bRebuildingUI suppressed the selection events raised above.
			this.checkProfileSelection(null);
		}

		private void ApplicationChanged_Handler(object source, ApplicationChangedEventArgs args)
		{
			// Switching to the global settings only sets the flag; the profile list is left as it
			// is.
			if (args.Global)
			{
				this.GlobalSettingsActive = true;
			}
			else
			{
				this.reselectProfile(args.NewApp);
			}
		}

		private void LstProfiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.bRebuildingUI)
			{
				// Deferred so the check sees the selection after the ListView has settled, not an
				// in-between state such as an empty selection while one item is deselected and
				// another selected.
				this.BeginInvoke(new checkProfileSelection_Delegate(this.checkProfileSelection), new object[] { null });
			}
		}

		/// <summary>
		/// With a null app, only the problem check and the XML save run, as after deletions.
		/// </summary>
		private void saveProfile(AppDefinition app)
		{
			if (app != null)
			{
				this.nHancerMainInst.RegStorage.SaveApplicationSettings(app, true);
				app.ResetChanged();
			}
			this.nHancerMainInst.CheckForProfileProblems();
			this.nHancerMainInst.SaveXMLRepository(true);
		}

		/// <summary>
		/// Saves the profile once with Settings set to null, then puts the Settings object back so
		/// the in-memory profile keeps its values. Callers run this while the profile still lists
		/// its old executables.
		/// </summary>
		private void deleteRegistryValues(AppDefinition app)
		{
			Settings settings = app.Settings;
			app.Settings = null;
			this.nHancerMainInst.RegStorage.SaveApplicationSettings(app, true);
			app.Settings = settings;
		}

		/// <summary>
		/// Predefined profiles cannot be deleted, only reverted to their predefined settings.
		/// </summary>
		private static bool isPredefProfile(AppDefinition app)
		{
			return !app.Manual && app.IncludesPredefinedSettings;
		}

		private void menuProfileNew_Click(object sender, EventArgs e)
		{
			// A second new profile is refused while one still carries the default name.
			if (this.nHancerMainInst.FindProfilesWithSameName(Texts.NewApplication).Count > 0)
			{
				MessageBox.Show(string.Format(Texts.DuplicateApplication, Texts.NewApplication), "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			AppDefinition app = new AppDefinition(Texts.NewApplication, false);
			app.Manual = true;
			this.nHancerMainInst.ApplicationList.Add(app);
			this.saveProfile(app);
			this.reselectProfile(app);
			// reselectProfile leaves exactly the new item selected, so SelectedItems[0] is that
			// item and the user can type its name at once.
			this.LstProfiles.SelectedItems[0].BeginEdit();
		}

		private void menuProfileRename_Click(object sender, EventArgs e)
		{
			if (this.LstProfiles.SelectedItems.Count == 1)
			{
				this.LstProfiles.SelectedItems[0].BeginEdit();
			}
		}

		private void LstProfiles_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// A null Label means the edit was cancelled or left the text unchanged.
			if (e.Label == null)
			{
				return;
			}
			AppDefinition app = (AppDefinition)this.LstProfiles.Items[e.Item].Tag;
			string name = e.Label.Trim();
			ArrayList sameName = this.nHancerMainInst.FindProfilesWithSameName(name);
			// The profile itself is removed from the matches, so keeping its own name, for example
			// after only trimming spaces, does not count as a duplicate.
			sameName.Remove(app);
			// The ListView always keeps its old text; the new name appears only when
			// reselectProfile rebuilds the items from AppName.
			e.CancelEdit = true;
			if (name.Length == 0 || name == AppDefinition.BaseProfileName)
			{
				MessageBox.Show(Texts.InvalidAppName, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (sameName.Count > 0)
			{
				MessageBox.Show(string.Format(Texts.DuplicateApplication, name), "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			app.AppName = name;
			this.saveProfile(app);
			if (app.WarnLevel == WarnLevels.major)
			{
				MessageBox.Show(string.Format(Texts.ConflictingProfileNameWarning, name), "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			// Queued so that the list is rebuilt after this label-edit event has returned.
			this.BeginInvoke(new reselectProfile_Delegate(this.reselectProfile), new object[] { app });
		}

		private void menuProfileDelete_Click(object sender, EventArgs e)
		{
			// Predefined profiles are skipped. If every selected profile is predefined, the
			// message names only the first one.
			ArrayList apps = this.SelectedApplications;
			ArrayList deletable = new ArrayList();
			foreach (AppDefinition app in apps)
			{
				if (!isPredefProfile(app))
				{
					deletable.Add(app);
				}
			}
			if (deletable.Count == 0)
			{
				MessageBox.Show(string.Format(Texts.DelAppNotPossiblePreDef163, ((AppDefinition)apps[0]).AppName), "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string question;
			// Example: with three profiles selected and one of them predefined, the mixed text is
			// asked; with one deletable profile, its name is asked; with three deletable profiles,
			// the count is asked.
			if (deletable.Count < apps.Count)
			{
				question = Texts.MultipleDelMixedProfile163;
			}
			else if (apps.Count == 1)
			{
				question = string.Format(Texts.DelAppConfirmation, ((AppDefinition)apps[0]).AppName);
			}
			else
			{
				question = string.Format(Texts.DelMultipleAppConfirmation, apps.Count);
			}
			if (MessageBox.Show(question, "nHancer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			foreach (AppDefinition app in deletable)
			{
				// Registry values are cleared while the profile still exists and lists its
				// executables, and only then is it removed from the list.
				this.deleteRegistryValues(app);
				this.nHancerMainInst.ApplicationList.Remove(app);
			}
			this.saveProfile(null);
			this.profileListUpdate(true);
			// The rebuild has already selected the first item; this call shows its details and
			// raises the settings event.
			this.checkProfileSelection(null);
		}

		private void menuProfileRevert_Click(object sender, EventArgs e)
		{
			ArrayList apps = new ArrayList();
			foreach (AppDefinition app in this.SelectedApplications)
			{
				if (isPredefProfile(app))
				{
					apps.Add(app);
				}
			}
			if (apps.Count == 0)
			{
				return;
			}
			// Only predefined profiles are reverted; any others in the selection are skipped
			// without a message.
			string question = apps.Count == 1 ? string.Format(Texts.ResetPreDefProfile163, ((AppDefinition)apps[0]).AppName) : string.Format(Texts.MultipleResetPreDefProfile163, apps.Count);
			if (MessageBox.Show(question, "nHancer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			foreach (AppDefinition app in apps)
			{
				app.RevertToPredefSettings();
				this.saveProfile(app);
			}
			// Raised once after all saves, so the editors show the reverted values.
			this.nHancerMainInst.SendActiveSettingChangedEvent(true);
		}

		private void BtnAddExe_Click(object sender, EventArgs e)
		{
			AppDefinition app = this.GetSelectedApp();
			if (app == null || this.ExeFileDlg.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			// Only the file name is stored. For example, C:\Games\x\game.exe becomes game.exe.
			string exe = Path.GetFileName(this.ExeFileDlg.FileName);
			app.AddExecutable(new AppDefinition.ExecDefinition(app, exe, null));
			this.saveProfile(app);
			// The executable stays added and saved even when the profile's warn level is major;
			// the user is only warned.
			if (app.WarnLevel == WarnLevels.major)
			{
				MessageBox.Show(string.Format(Texts.ConflictingProfileWarning, exe), "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			this.reselectProfile(app);
		}

		private void BtnRemoveExe_Click(object sender, EventArgs e)
		{
			AppDefinition app = this.GetSelectedApp();
			string exe = this.LstExecutables.SelectedItem as string;
			if (app == null || exe == null)
			{
				return;
			}
			if (MessageBox.Show(string.Format(Texts.DelExeConfirmation, exe), "nHancer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			// Registry values are cleared while the executable is still listed, then it is removed
			// and the profile is saved again. The new ExecDefinition only identifies the
			// executable by name.
			this.deleteRegistryValues(app);
			app.RemoveExecutable(new AppDefinition.ExecDefinition(app, exe, null));
			this.saveProfile(app);
			this.reselectProfile(app);
		}

		private void TxtProfileDescr_Leave(object sender, EventArgs e)
		{
			AppDefinition app = this.TxtProfileDescr.Tag as AppDefinition;
			// A null Description counts as empty, so leaving an empty box on a profile without a
			// description saves nothing.
			if (app == null || this.TxtProfileDescr.Text == (app.Description ?? ""))
			{
				return;
			}
			app.Description = this.TxtProfileDescr.Text;
			this.saveProfile(app);
			// Only refreshes the items; the selection is unchanged.
			this.profileListUpdate(false);
		}
	}
}
