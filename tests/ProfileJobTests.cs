/*
 * Drives a running nHancer main window through its menus, buttons and modal dialogs. It checks the
 * results in three places: the driver values under App.VideoKey, the nvapps.xml copies in System32
 * and ProgramData, and ExtendedProfile.xml in App.Storage. Each test calls App.Reset before
 * starting nHancer and stops it at the end. Actions that open a modal dialog or message box are
 * queued to the UI thread with BeginInvoke or ClickLater, and the test thread then answers them
 * through App.Dialog, App.AnswerFileDialog and App.AnswerMessageBox. An empty App.Invoke round
 * trip follows queued work before results are read.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using nHancer;
using nHancer.AppData;
using nHancer.UI;
using Xunit;

namespace nHancerTests
{
    // The jobs on profiles and files, worked through the main window's menus and dialogs.
    public class ProfileJobTests
    {
        /// <summary>
        /// nHancer's own profile file; its PROFILE entries carry elements such as Manual that the
        /// tests read.
        /// </summary>
        static readonly string ExtendedProfile = App.Storage + "\\ExtendedProfile.xml";
        /// <summary>
        /// Expected as the uint read from a D3D_60461791 value and written as the vsync_default
        /// property in nvapps.xml, once VSync is forced on.
        /// </summary>
        const uint VSyncOn = 0x47814940;

        /// <summary>
        /// Files the tests create go in the directory that contains App.Home.
        /// </summary>
        internal static string Temp(string name) => Path.Combine(Path.GetDirectoryName(App.Home), name);

        static ListView Profiles { get { return App.Control<ListView>("LstProfiles"); } }

        internal static void SelectProfile(string name)
        {
            App.Invoke(() =>
            {
                // Setting Selected on every item also clears the others, so only items with the
                // given name end up selected.
                foreach (ListViewItem item in Profiles.Items)
                    item.Selected = item.Text == name;
            });
            // The test does not assume the main window follows the selection at once, so it polls
            // until CurrentApplication carries the name.
            App.WaitFor(() => App.Invoke(() => App.Main.CurrentApplication != null && App.Main.CurrentApplication.AppName == name), "profile " + name);
        }

        // ticks the VSync override box of the selected profile and chooses "On"
        static void SetVSyncOn()
        {
            // The VSync override box is found by its SettingType index, and radio button 2 of the
            // VSync group is the one used as On; the box is ticked before the radio choice is
            // made.
            CheckBox overrideBox = App.Control<CheckBox[]>("overrideCheckBoxes")[(int)SettingType.VSync];
            RadioButton on = App.Control<RadioButton[]>("rdButtonsVSync")[2];
            App.Invoke(() => overrideBox.Checked = true);
            App.Invoke(() => on.Checked = true);
        }

        /// <summary>
        /// Posted rather than invoked, because many of these items open a modal dialog or message
        /// box that a synchronous call would block on until the test answered it.
        /// </summary>
        static void ClickMenu(string menuItem) => App.Window.BeginInvoke((Action)App.Control<MenuItem>(menuItem).PerformClick);

        static void PressOk(ProfileSelect dialog) => App.GetField<Button>(dialog, "BtnOk").PerformClick();

        /// <summary>
        /// With onlyChecked only ticked items are kept; otherwise every item's text is returned in
        /// list order.
        /// </summary>
        static string[] Listed(ProfileSelect dialog, bool onlyChecked) => App.GetField<ListView>(dialog, "lstProfiles").Items
            .Cast<ListViewItem>().Where(i => i.Checked || !onlyChecked).Select(i => i.Text).ToArray();

        /// <summary>
        /// Every matching PROFILE element anywhere in the file, so a profile stored twice, as a
        /// shadowed one is, yields two elements.
        /// </summary>
        internal static XElement[] ProfilesIn(string file, string label) =>
            XDocument.Parse(File.ReadAllText(file)).Descendants("PROFILE").Where(p => (string)p.Attribute("Label") == label).ToArray();

        /// <summary>
        /// Used to check that values prefixed with an exe name were written or removed.
        /// </summary>
        internal static string[] ValueNames()
        {
            using (RegistryKey video = Registry.LocalMachine.OpenSubKey(App.VideoKey, true))
                return video.GetValueNames();
        }

        static string WriteImportFile(string name, string profiles)
        {
            string file = Temp(name);
            // The same FILE, INFO and PROFILESET frame that the export test expects of an exported
            // file.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<FILE>\n<INFO Number=\"00000000\" Version=\"3\"/>\n<PROFILESET>\n"
                + profiles + "\n</PROFILESET>\n</FILE>\n");
            return file;
        }

        /// <summary>
        /// A single profile for foo.exe whose only property is vsync_default, so an import shows up
        /// as _foo.exe:D3D_60461791 in the registry.
        /// </summary>
        const string FooProfile = "<PROFILE Label=\"Foo\"><APPLICATION Label=\"foo.exe\"/><PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"/></PROFILE>";

        // Profile → Import with this file, OK in the import dialog; returns the profiles the dialog listed
        static string[] ImportByMenu(string file)
        {
            ClickMenu("menuProfileImport");
            App.AnswerFileDialog("ImportFileDlg", file);
            string[] listed = null;
            // The ticked profiles are captured before OK is pressed, since the dialog closes
            // afterwards.
            App.Dialog<ProfileSelect>(d => { listed = Listed(d, true); PressOk(d); });
            // A round trip through the UI thread, so work queued there by OK is reached before the
            // caller checks its effects.
            App.Invoke(() => { });
            return listed;
        }

        // types this name into the profile list's open label editor and ends the edit as Enter does, or with null as Esc
        // does (not waiting)
        static void EndLabelEdit(string name)
        {
            // item_control holds the list's in-place editor, and edit_item becomes non-null once
            // an edit is open, so the wait makes sure the editor exists before text is typed.
            object itemControl = App.GetField<object>(Profiles, "item_control");
            App.WaitFor(() => App.GetField<ListViewItem>(itemControl, "edit_item") != null, "the label editor");
            // Posted without waiting, because ending the edit can raise a message box, as the
            // blank and duplicate names below do.
            App.Window.BeginInvoke((Action)(() =>
            {
                App.GetField<Control>(itemControl, "edit_text_box").Text = name;
                // With null, CancelEdit drops the typed text; otherwise EndEdit commits it as the
                // label.
                App.Call(itemControl, name == null ? "CancelEdit" : "EndEdit", App.GetField<ListViewItem>(itemControl, "edit_item"));
            }));
        }

        // this command of the profile list's context menu, opened by a right-click on the empty area below the profiles
        // as Mono handles it: the list's mouse down, the context menu (its command), then the list's mouse up
        static void RightClickEmptyArea(string menuItem)
        {
            object itemControl = App.GetField<object>(Profiles, "item_control");
            // All three steps run in one UI-thread call so nothing else is handled between them;
            // the point at x 10, 5 pixels above the list's bottom edge, is meant to fall below the
            // rows.
            App.Invoke(() =>
            {
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Right, 1, 10, Profiles.ClientSize.Height - 5, 0);
                App.Call(itemControl, "ItemsMouseDown", itemControl, click);
                App.Control<MenuItem>(menuItem).PerformClick();
                App.Call(itemControl, "ItemsMouseUp", itemControl, click);
            });
        }

        static void AddExe(string exe)
        {
            // An empty file is written so the exe chosen in the file dialog exists on disk.
            File.WriteAllText(Temp(exe), "");
            // The handler opens the exe file dialog, which the next line answers.
            App.ClickLater("BtnAddExe_Click");
            App.AnswerFileDialog("ExeFileDlg", Temp(exe));
            App.Invoke(() => { });
        }

        // a new driver version backs up the System32 nvapps.xml into FileStoragePath, once per driver
        [Fact]
        public void DriverChangeBacksUpSystem32NVApps()
        {
            App.Reset();
            App.Start("/nosplash");
            App.Stop();
            // The backup name carries the driver version 18618 that the wrapper reports.
            string backup = App.Storage + "\\nvapps_backup_18618";
            Assert.Equal(File.ReadAllBytes(App.System32NVApps), File.ReadAllBytes(backup + ".xml"));
            // A second start under the same driver must not write a _1 copy.
            App.Start("/nosplash");
            App.Stop();
            Assert.False(File.Exists(backup + "_1.xml"));
            using (RegistryKey options = Registry.CurrentUser.OpenSubKey(@"Software\nHancer", true))
                options.SetValue("LastDriverRel", 18275);
            App.Start("/nosplash");
            App.Stop();
            Assert.Equal(File.ReadAllBytes(App.System32NVApps), File.ReadAllBytes(backup + "_1.xml"));
        }

        // an unknown attribute in System32's nvapps.xml brings the warning; Cancel ends the load, "ignore" stops it
        [Fact]
        public void XmlErrorWarningCancelsOrIsIgnoredForThisDriver()
        {
            App.Reset();
            // An extra attribute Foo="1" on one stock profile, which the load is to report as
            // unknown.
            File.WriteAllText(App.System32NVApps, File.ReadAllText(App.System32NVApps).Replace("<PROFILE Label=\"Crysis\">", "<PROFILE Label=\"Crysis\" Foo=\"1\">"));
            // The start runs on a pool thread because the warning dialog is modal and must be
            // answered from this thread.
            Task<nHancerMain> start = Task.Run(() => App.Start("/nosplash"));
            string[] errors = null;
            App.Dialog<XMLErrorWarning>(d => { errors = App.GetField<TextBox>(d, "txtErrors").Lines; App.GetField<Button>(d, "BtnCancel").PerformClick(); });
            start.Wait();
            Assert.False(App.Running);
            // Exactly one error line, giving the attribute with its line number and position.
            Assert.Matches(@"^Unknown Attribute: Foo='1' - LineNumber: \d+ - LinePosition: \d+$", Assert.Single(errors));

            start = Task.Run(() => App.Start("/nosplash"));
            // ChkIgnore is ticked before Continue; the third start has no dialog handler at all
            // and is expected to leave nHancer running.
            App.Dialog<XMLErrorWarning>(d => { App.GetField<CheckBox>(d, "ChkIgnore").Checked = true; App.GetField<Button>(d, "BtnContinue").PerformClick(); });
            start.Wait();
            Assert.True(App.Running);
            App.Stop();
            App.Start("/nosplash");
            Assert.True(App.Running);
            App.Stop();
        }

        // the profiles come from ProgramData's nvapps.xml when it is newer, from System32's when ProgramData's holds
        // fewer than two profiles or is missing; with neither file nHancer ends
        [Fact]
        public void LoadsProfilesFromNewerOrFullerNVApps()
        {
            string stock = File.ReadAllText(Path.Combine(App.Repo, "stubs/driver/nvapps.xml"));
            string zed = stock.Replace("</PROFILESET>", "<PROFILE Label=\"Zed\"><APPLICATION Label=\"zed.exe\"/></PROFILE></PROFILESET>");
            // Cuts the stock file before one profile and closes PROFILESET and FILE, so only the
            // profiles before the cut remain.
            string baseOnly = stock.Substring(0, stock.IndexOf("<PROFILE Label=\"Crysis\">")) + "</PROFILESET></FILE>";
            // Cases are (ProgramData, System32): newer ProgramData with Zed over stock; truncated
            // ProgramData over System32 with Zed, so System32 must be used; ProgramData alone;
            // neither file.
            foreach (var (programData, system32) in new[] { (zed, stock), (baseOnly, zed), (zed, null), (null, null) })
            {
                App.Reset();
                File.Delete(App.ProgramDataNVApps);
                File.Delete(App.System32NVApps);
                if (system32 != null)
                {
                    File.WriteAllText(App.System32NVApps, system32);
                    // Backdated an hour so that ProgramData's copy, written after it, counts as
                    // newer.
                    File.SetLastWriteTime(App.System32NVApps, DateTime.Now.AddHours(-1));
                }
                if (programData != null)
                    File.WriteAllText(App.ProgramDataNVApps, programData);
                App.Start("/nosplash");
                // Running is expected exactly when a ProgramData file exists, and in every running
                // case both Zed and the fixed stock profile are listed, a count of 2.
                Assert.Equal(programData != null, App.Running);
                if (App.Running)
                    Assert.Equal(2, App.Main.ApplicationList.Cast<AppDefinition>().Count(a => a.AppName == "Zed" || a.AppName == "Crysis"));
                App.Stop();
            }
        }

        // a customised and a shadowed profile lost from nvapps.xml (a stock driver copy) are offered again by the
        // Adapt dialog
        [Fact]
        public void CustomisedProfileIsReappliedAfterDriverUpdate()
        {
            App.Reset();
            App.Start("/nosplash");
            SelectProfile("Half-Life 2");
            SetVSyncOn();
            // Allowing overrides of predefined profiles lets the second profile be customised,
            // which makes it Shadowed.
            ClickMenu("menuToolsAllowOverridePreDef");
            SelectProfile("World of Warcraft");
            SetVSyncOn();
            Assert.True(App.Main.CurrentApplication.Shadowed);
            App.Stop();
            // Both nvapps.xml copies are reset to the stock driver file and one value is deleted,
            // so the customisations are gone from the driver side.
            foreach (string file in new[] { App.System32NVApps, App.ProgramDataNVApps })
                File.Copy(Path.Combine(App.Repo, "stubs/driver/nvapps.xml"), file, true);
            using (RegistryKey video = Registry.LocalMachine.OpenSubKey(App.VideoKey, true))
                video.DeleteValue("_hl2.exe:D3D_60461791");

            // Started on a pool thread because the Adapt dialog appears during start-up and is
            // modal.
            Task<nHancerMain> start = Task.Run(() => App.Start("/nosplash"));
            App.Dialog<ProfileSelect>(d =>
            {
                Assert.Equal(nHancer.Texts.TitleAdaptExtendedProfiles, d.Text);
                Assert.Equal(new[] { "Half-Life 2", "World of Warcraft" }, Listed(d, false));
                Assert.Equal(new[] { "Half-Life 2", "World of Warcraft" }, Listed(d, true));
                Assert.True(d.OverwritePredef);
                PressOk(d);
            });
            start.Wait();
            Assert.Equal(VSyncOn, App.DriverUInt("_hl2.exe:D3D_60461791"));
            Assert.Equal(VSyncOn, App.DriverUInt("_wow.exe:D3D_60461791"));
            // the shadowed profile's two nvapps.xml entries: the driver's value without exes, the new one with them
            XElement[] wow = ProfilesIn(App.ProgramDataNVApps, "World of Warcraft");
            Assert.Equal(new[] { "", "wow.exe" }, wow.Select(p => (string)p.Element("APPLICATION")?.Attribute("Label") ?? ""));
            // In file order: the driver's own vsync_default first, VSyncOn's value second.
            Assert.Equal(new[] { "0x60925292", "0x47814940" }, wow.Select(p => (string)p.Elements("PROPERTY").Single(q => (string)q.Attribute("Label") == "vsync_default").Attribute("Value")));
            XElement hl2 = Assert.Single(ProfilesIn(App.ProgramDataNVApps, "Half-Life 2"));
            Assert.Contains(hl2.Elements("PROPERTY"), p => (string)p.Attribute("Label") == "vsync_default" && (string)p.Attribute("Value") == "0x47814940");
            App.Stop();
        }
    

        // new profile, renamed "Bar", exes bar.exe and bar2, VSync on; bad names refused; another profile's exe
        // warned about and both shown red; exes removed; deleted; a new profile from the empty area keeps the selection
        [Fact]
        public void ProfileCommandsNewRenameExesDelete()
        {
            App.Reset();
            App.Start("/nosplash");
            ClickMenu("menuProfileNew");
            EndLabelEdit("Bar");
            // Polls as SelectProfile does, since the rename reaches CurrentApplication only once
            // the posted edit has been handled.
            App.WaitFor(() => App.Invoke(() => App.Main.CurrentApplication != null && App.Main.CurrentApplication.AppName == "Bar"), "profile Bar");
            AddExe("bar.exe");
            AddExe("bar2");
            SetVSyncOn();
            // bar2 has no extension, yet values appear under both _bar2: and _bar2.exe:.
            foreach (string prefix in new[] { "_bar.exe:", "_bar2:", "_bar2.exe:" })
                Assert.Equal(VSyncOn, App.DriverUInt(prefix + "D3D_60461791"));
            XElement bar = Assert.Single(ProfilesIn(App.ProgramDataNVApps, "Bar"));
            Assert.Equal(new[] { "bar.exe", "bar2" }, bar.Elements("APPLICATION").Select(a => (string)a.Attribute("Label")));
            Assert.Contains(bar.Elements("PROPERTY"), p => (string)p.Attribute("Label") == "vsync_default" && (string)p.Attribute("Value") == "0x47814940");
            // A profile made by hand is stored in nHancer's own file with Manual set to True.
            Assert.Equal("True", (string)Assert.Single(ProfilesIn(ExtendedProfile, "Bar")).Element("Manual"));

            ClickMenu("menuProfileRename");
            // A blank name is refused with InvalidAppName and a name held by another profile with
            // a message naming it; the profile keeps the name Bar both times.
            EndLabelEdit(" ");
            Assert.Equal(nHancer.Texts.InvalidAppName, App.AnswerMessageBox(DialogResult.OK));
            ClickMenu("menuProfileRename");
            EndLabelEdit("Crysis");
            Assert.Contains("Crysis", App.AnswerMessageBox(DialogResult.OK));
            Assert.Equal("Bar", App.Invoke(() => App.Main.CurrentApplication.AppName));

            AddExe("crysis.exe");
            // Adding an exe that another profile owns brings a warning naming that exe, and the
            // owning profile is then drawn in red.
            Assert.Contains("crysis.exe", App.AnswerMessageBox(DialogResult.OK));
            Assert.Equal(System.Drawing.Color.Red, App.Invoke(() => Profiles.Items.Cast<ListViewItem>().Single(i => i.Text == "Crysis").ForeColor));
            ListBox exes = App.Control<ListBox>("LstExecutables");
            App.Invoke(() => exes.SelectedItem = "bar2");
            App.ClickLater("BtnRemoveExe_Click");
            // Each removal is confirmed with Yes, and an empty Invoke lets the handler finish
            // before the next exe is selected.
            Assert.Contains("bar2", App.AnswerMessageBox(DialogResult.Yes));
            App.Invoke(() => { });
            App.Invoke(() => exes.SelectedItem = "crysis.exe");
            App.ClickLater("BtnRemoveExe_Click");
            App.AnswerMessageBox(DialogResult.Yes);
            App.Invoke(() => { });
            // Removing bar2 cleared every value beginning _bar2, covering both the extensionless
            // and the .exe names.
            Assert.DoesNotContain(ValueNames(), n => n.StartsWith("_bar2"));
            Assert.Equal(VSyncOn, App.DriverUInt("_bar.exe:D3D_60461791"));
            Assert.Equal(new[] { "bar.exe" }, Assert.Single(ProfilesIn(App.ProgramDataNVApps, "Bar")).Elements("APPLICATION").Select(a => (string)a.Attribute("Label")));

            ClickMenu("menuProfileDelete");
            // The confirmation names the profile, and Delete then clears it from the registry,
            // both files and the list.
            Assert.Contains("Bar", App.AnswerMessageBox(DialogResult.Yes));
            App.Invoke(() => { });
            Assert.DoesNotContain(ValueNames(), n => n.StartsWith("_bar"));
            Assert.Empty(ProfilesIn(App.ProgramDataNVApps, "Bar"));
            Assert.Empty(ProfilesIn(ExtendedProfile, "Bar"));
            Assert.DoesNotContain(App.Main.ApplicationList.Cast<AppDefinition>(), a => a.AppName == "Bar");

            // New from the context menu on the empty area, the name edit ended with Esc: the new profile gets the exe
            RightClickEmptyArea("menuProfileNew");
            EndLabelEdit(null);
            AddExe("baz.exe");
            // After Esc the default name stays, and the exe goes to the new profile rather than to
            // the previously selected one.
            Assert.Equal("New profile", App.Invoke(() => App.Main.CurrentApplication.AppName));
            Assert.Equal(new[] { "baz.exe" }, Assert.Single(ProfilesIn(App.ProgramDataNVApps, "New profile")).Elements("APPLICATION").Select(a => (string)a.Attribute("Label")));
            App.Stop();
        }
    

        // from the menu: a new profile is imported, one identical to an existing profile is not offered; a second import
        // finds nothing that differs
        [Fact]
        public void ImportByMenuAddsNewProfileOnce()
        {
            App.Reset();
            // Besides Foo, the file carries a second profile whose properties match an existing
            // profile, so only Foo is offered.
            string file = WriteImportFile("foo.nhai", FooProfile
                + "<PROFILE Label=\"Doom 3\"><APPLICATION Label=\"doom3.exe\"/><PROPERTY Label=\"multichip_rendering_mode\" Value=\"0x02400005\"/>"
                + "<PROPERTY Label=\"multichip_ogl_options\" Value=\"0x0000FFFF\"/><PROPERTY Label=\"conformant_texture_clamp\" Value=\"0x00000001\"/></PROFILE>");
            App.Start("/nosplash");
            Assert.Equal(new[] { "Foo" }, ImportByMenu(file));
            Assert.Contains(App.Main.ApplicationList.Cast<AppDefinition>(), a => a.AppName == "Foo");
            Assert.Equal(VSyncOn, App.DriverUInt("_foo.exe:D3D_60461791"));
            Assert.Single(ProfilesIn(App.ProgramDataNVApps, "Foo"));
            Assert.Single(ProfilesIn(ExtendedProfile, "Foo"));

            ClickMenu("menuProfileImport");
            App.AnswerFileDialog("ImportFileDlg", file);
            // The same file a second time brings the NoDifferingImportProfiles message instead of
            // the dialog.
            Assert.Equal(nHancer.Texts.NoDifferingImportProfiles, App.AnswerMessageBox(DialogResult.OK));
            App.Stop();
        }

        // from the command line: /import with /overridepredef shows the import dialog with "overwrite predefined" ticked,
        // without a splash; /quit ends nHancer after the import
        [Fact]
        public void ImportByCommandLineThenQuits()
        {
            App.Reset();
            string file = WriteImportFile("foo.nhai", FooProfile);
            // The arguments as given on a command line; the start runs on a pool thread because
            // the import dialog it opens is modal.
            Task<nHancerMain> start = Task.Run(() => App.Start("/import", file, "/overridepredef", "/quit"));
            App.Dialog<ProfileSelect>(d =>
            {
                Assert.True(d.OverwritePredef);
                Assert.Equal(new[] { "Foo" }, Listed(d, true));
                // No SplashWindow is open while the dialog shows, even though /nosplash is not
                // passed.
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is SplashWindow);
                PressOk(d);
            });
            start.Wait();
            // /quit makes the start return with nHancer stopped, after the registry and
            // ProgramData's file were written.
            Assert.False(App.Running);
            Assert.Equal(VSyncOn, App.DriverUInt("_foo.exe:D3D_60461791"));
            Assert.Single(ProfilesIn(App.ProgramDataNVApps, "Foo"));
        }

        // export of the selected customised profile: UTF-8 with BOM, extended scheme; importing it finds no difference
        [Fact]
        public void ExportWritesExtendedSchemeWithBom()
        {
            App.Reset();
            App.Start("/nosplash");
            SelectProfile("Half-Life 2");
            SetVSyncOn();
            TextBox description = App.Control<TextBox>("TxtProfileDescr");
            App.Invoke(() => description.Text = "d");
            // The Leave handler is called explicitly, because setting Text from code does not move
            // focus to raise Leave.
            App.Click("TxtProfileDescr_Leave");
            ClickMenu("menuProfileExport");
            string[] listed = null;
            // Every profile is listed, but only the customised one is ticked.
            App.Dialog<ProfileSelect>(d => { listed = Listed(d, false); Assert.Equal(new[] { "Half-Life 2" }, Listed(d, true)); PressOk(d); });
            Assert.DoesNotContain("Base Profile", listed);
            Assert.Contains("Crysis", listed);
            string file = Temp("x.nhai");
            // Deleted first so the file checked here is the one this export writes.
            File.Delete(file);
            App.AnswerFileDialog("ExportFileDlg", file);
            App.Invoke(() => { });

            byte[] bytes = File.ReadAllBytes(file);
            // The first three bytes are the UTF-8 byte order mark.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, bytes.Take(3));
            XDocument doc = XDocument.Parse(File.ReadAllText(file));
            XElement info = doc.Root.Element("INFO");
            Assert.Equal("00000000", (string)info.Attribute("Number"));
            Assert.Equal("3", (string)info.Attribute("Version"));
            XElement hl2 = Assert.Single(doc.Descendants("PROFILE"));
            Assert.Equal("Half-Life 2", (string)hl2.Attribute("Label"));
            Assert.Equal("hl2.exe", (string)hl2.Element("APPLICATION").Attribute("Label"));
            Assert.Contains(hl2.Elements("PROPERTY"), p => (string)p.Attribute("Label") == "vsync_default" && (string)p.Attribute("Value") == "0x47814940");
            // The typed description, then the flags of a customised profile that is neither
            // hand-made nor shadowed.
            Assert.Equal(new[] { "d", "False", "True", "False" }, new[] { "Description", "Manual", "Customized", "Shadowed" }.Select(n => (string)hl2.Element(n)));
            Assert.NotNull(hl2.Element("FoundOnSystem"));

            // A round trip: importing the export must find nothing that differs.
            ClickMenu("menuProfileImport");
            App.AnswerFileDialog("ImportFileDlg", file);
            Assert.Equal(nHancer.Texts.NoDifferingImportProfiles, App.AnswerMessageBox(DialogResult.OK));
            App.Stop();
        }

        // restoring the driver-change backup, chosen from the list of the dialog as it opens (FileStoragePath, backups),
        // offers the profile that differs from it, with "overwrite predefined"
        [Fact]
        public void RestoreFromBackupRevertsChangedProfile()
        {
            App.Reset();
            App.Start("/nosplash");
            SelectProfile("Half-Life 2");
            SetVSyncOn();
            ClickMenu("menuProfileRestore");
            // The backup name is given with a leading backslash, relative to the folder the dialog
            // opens in.
            App.AnswerFileDialog("RestoreFileDlg", "\\nvapps_backup_18618.xml", true);
            App.Dialog<ProfileSelect>(d =>
            {
                Assert.Equal(new[] { "Half-Life 2" }, Listed(d, false));
                Assert.True(d.OverwritePredef);
                PressOk(d);
            });
            App.Invoke(() => { });
            // The restore removed the profile's VSync value while another _hl2.exe: value remains,
            // and its nvapps.xml entry lost vsync_default.
            Assert.DoesNotContain("_hl2.exe:D3D_60461791", ValueNames());
            Assert.Contains("_hl2.exe:D3DOGL_67207556", ValueNames());
            Assert.DoesNotContain(Assert.Single(ProfilesIn(App.ProgramDataNVApps, "Half-Life 2")).Elements("PROPERTY"), p => (string)p.Attribute("Label") == "vsync_default");
            App.Stop();
        }

        // removing all custom profiles restores the driver's nvapps.xml and clears the custom registry values
        [Fact]
        public void RemoveAllCustomProfilesRestoresDriverProfiles()
        {
            App.Reset();
            App.Start("/nosplash");
            // Both kinds of custom state are set up first: an imported profile and a customised
            // stock one.
            ImportByMenu(WriteImportFile("foo.nhai", FooProfile));
            SelectProfile("Half-Life 2");
            SetVSyncOn();
            ClickMenu("menuToolsRemoveCustomProfiles");
            Assert.Equal(nHancer.Texts.ConfirmDeleteCustomProfiles, App.AnswerMessageBox(DialogResult.Yes));
            App.Invoke(() => { });
            // the rescan that ends the job rewrites ExtendedProfile.xml when it is through
            App.WaitFor(() => App.Invoke(() => !App.Control<System.ComponentModel.BackgroundWorker>("BackWorkerScan").IsBusy), "the scan");
            // ProgramData's nvapps.xml ends byte-identical to System32's.
            Assert.Equal(File.ReadAllBytes(App.System32NVApps), File.ReadAllBytes(App.ProgramDataNVApps));
            Assert.DoesNotContain(ValueNames(), n => n.StartsWith("_foo.exe:"));
            Assert.DoesNotContain("_hl2.exe:D3D_60461791", ValueNames());
            Assert.Empty(ProfilesIn(ExtendedProfile, "Foo"));
            Assert.DoesNotContain(App.Main.ApplicationList.Cast<AppDefinition>(), a => a.AppName == "Foo");
            App.Stop();
        }

        // Update registry writes a deleted profile value again and removes values of profiles that do not exist
        [Fact]
        public void UpdateRegistryRewritesProfileValues()
        {
            App.Reset();
            App.Start("/nosplash");
            SelectProfile("Half-Life 2");
            SetVSyncOn();
            using (RegistryKey video = Registry.LocalMachine.OpenSubKey(App.VideoKey, true))
            {
                video.DeleteValue("_hl2.exe:D3D_60461791");
                // One value nHancer wrote is deleted, and one is added for an exe that no profile
                // has, stored as the bytes BitConverter gives for VSyncOn.
                video.SetValue("_ghost.exe:D3D_60461791", BitConverter.GetBytes(VSyncOn), RegistryValueKind.Binary);
            }
            ClickMenu("menuToolsUpdateRegistry");
            Assert.Equal(nHancer.Texts.RegistryUpdated, App.AnswerMessageBox(DialogResult.OK));
            // Update registry rewrote the deleted value and removed the stray one.
            Assert.Equal(VSyncOn, App.DriverUInt("_hl2.exe:D3D_60461791"));
            Assert.DoesNotContain(ValueNames(), n => n.StartsWith("_ghost.exe:"));
            App.Stop();
        }
    }
}
