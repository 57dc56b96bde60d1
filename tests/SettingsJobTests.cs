/*
 * Drives the running main window as a user would, then checks driver registry values through
 * App.DriverValue and the nvapps.xml and ExtendedProfile.xml texts on disk. Controls and menus are
 * looked up by name with App.Control and worked on the UI thread through the Do, Is, Check and
 * Select helpers. When a click raises a message box, the click runs through BeginInvoke and the
 * box is answered with App.AnswerMessageBox. Registry checks go through Reg and Expect, which poll
 * until a value shows up. Each test begins with App.Reset and App.Start and ends with App.Stop;
 * the shadowing test starts a second time to check what is read back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nHancer;
using nHancer.AppData;
using Xunit;

namespace nHancerTests
{
    // The settings jobs, worked through the main window's controls and menus.
    public class SettingsJobTests
    {
        // waits a little for a value: the stand-in RegistryMonitor re-loads the key after a save, and while it loads,
        // every handle of the process sees the key without values
        private static uint Reg(string name)
        {
            // Polls up to 20 times, 50 ms apart, so for about a second, and stops at the first
            // non-null value. The first four bytes are then read in the machine's byte order; for
            // example, bytes 40 49 81 47 give 0x47814940.
            byte[] value = null;
            for (int i = 0; i < 20 && (value = App.DriverValue(name)) == null; i++)
                System.Threading.Thread.Sleep(50);
            // A value that stays missing fails here with its name, instead of as a null error
            // inside BitConverter.
            Assert.True(value != null, name + " is missing");
            return BitConverter.ToUInt32(value, 0);
        }

        private static void Expect(params (string name, uint value)[] values)
        {
            // Each pair is checked in turn. The message is formatted before Assert.True runs, so
            // Reg is read a second time for every pair.
            foreach (var v in values)
                Assert.True(Reg(v.name) == v.value, string.Format("{0} = 0x{1:X8}, expected 0x{2:X8}", v.name, Reg(v.name), v.value));
        }

        // works a control of the main window on its UI thread, as a user's input does
        private static void Do<T>(string name, Action<T> work) => App.Invoke(() => work(App.Control<T>(name)));

        /// <summary>
        /// Like Do, but returns what the predicate saw, so the state is read on the thread the
        /// controls belong to.
        /// </summary>
        private static bool Is<T>(string name, Func<T, bool> state) => App.Invoke(() => state(App.Control<T>(name)));

        /// <summary>
        /// Setting Checked on a radio of the named array raises CheckedChanged, as a user's choice
        /// would.
        /// </summary>
        private static void Check(string radios, int index) => Do<RadioButton[]>(radios, r => r[index].Checked = true);

        // this radio button is checked and can be used
        private static bool Selected(string radios, int index) => Is<RadioButton[]>(radios, r => r[index].Checked && r[index].Enabled);

        /// <summary>
        /// Chooses the first combo item whose BitMask property, read by reflection, equals mask.
        /// First throws when no item has that mask.
        /// </summary>
        private static void SelectMask(string combo, uint mask)
        {
            Do<ComboBox>(combo, box => box.SelectedItem = box.Items.Cast<object>().First(item =>
                (uint)item.GetType().GetProperty("BitMask").GetValue(item, null) == mask));
        }

        /// <summary>
        /// Both files are read whole on each call, so every check sees what is on disk at that
        /// moment.
        /// </summary>
        private static string NVApps() => File.ReadAllText(App.ProgramDataNVApps);

        private static string Extended() => File.ReadAllText(App.Storage + "\\ExtendedProfile.xml");

        // the PROFILE element of this label in an XML text (the first one after `from`)
        private static string Profile(string xml, string label, int from = 0)
        {
            // The label is matched together with its closing quote, so Foo does not find FooBar.
            // The result ends just before </PROFILE>, and `from` lets a caller skip an earlier
            // PROFILE with the same label.
            int start = xml.IndexOf("<PROFILE Label=\"" + label + "\"", from);
            Assert.True(start >= 0, label + " not found");
            return xml.Substring(start, xml.IndexOf("</PROFILE>", start) - start);
        }

        // selects these profiles in the list as a user's click does, and waits for the selection to be handled
        private static void Select(params string[] names)
        {
            Do<ListView>("LstProfiles", list =>
            {
                // Every item is set, so profiles not named are deselected at the same time.
                foreach (ListViewItem item in list.Items)
                    item.Selected = names.Contains(item.Text);
            });
            App.Invoke(() => { });
        }


        // global settings of every tab, among them one of each of the fifteen newer setting classes
        [Fact]
        public void GlobalSettingsReachRegistryAndBaseProfile()
        {
            App.Reset();
            App.Start("/nosplash");
            // Sets VSync to radio index 2 without triple buffering, performance to index 2, OpenGL
            // to 2.1 and the LOD bias to 0.5.
            Check("rdButtonsVSync", 2);
            Do<CheckBox>("ChkBtnVSyncTripleBuffer", c => c.Checked = false);
            Check("rdButtonsPerf", 2);
            Do<ComboBox>("ComboOGLVersion", c => c.SelectedItem = "2.1");
            Do<NumericUpDown>("NumLODBIAS", n => n.Value = 0.5M);
            // The LOD bias is scaled per API: 0.5 gives 4 for Direct3D and 8 for OpenGL, so eight
            // and sixteen steps per unit.
            Expect(("D3D_60461791", 0x47814940), ("Ogl_DefaultSwapInterval", 0x10000001), ("Ogl_TripleBuffer", 0),
                ("D3D_QualityEnhancements", 0), ("Ogl_QualityEnhancements", 0), ("D3D_88481200", 4), ("Ogl_TexLODBias", 8));
            // A negative bias is stored in two's complement: -0.5 gives -4 and -8, that is
            // 0xFFFFFFFC and 0xFFFFFFF8.
            Do<NumericUpDown>("NumLODBIAS", n => n.Value = -0.5M);
            Expect(("D3D_88481200", unchecked((uint)-4)), ("Ogl_TexLODBias", unchecked((uint)-8)));
            // The bias goes back to 0.5, and the OpenGL version chosen above is checked in a
            // registry value of its own.
            Do<NumericUpDown>("NumLODBIAS", n => n.Value = 0.5M);
            Assert.Equal(0x00312E32u, Reg("OGL_308826"));

            // the fifteen newer setting classes
            Check("rdButtonsAF", 7);
            SelectMask("ComboD3D9ControlBits", 0x400);
            Check("rdButtonsTriOpt", 1);
            Check("rdButtonsForceDXT3", 1);
            Check("rdButtonsMipMap", 2);
            SelectMask("ComboCompatBits2", 2);
            // Hex text boxes: "1f" becomes 0x1F, "3" becomes 3, "a" becomes 0xA and "b" becomes
            // 0xB in the values expected below.
            Do<TextBox>("TxtDynTiling", t => t.Text = "1f");
            Do<TextBox>("TxtSLIStereo", t => t.Text = "3");
            Check("rdButtonsMultiCPU", 1);
            // Two check boxes feed the single Ogl_ThreadControl value, expected as 5 below.
            Do<CheckBox>("ChkBtnOGLCtrlThreadingOn", c => c.Checked = true);
            Do<CheckBox>("ChkBtnOGLCtrlErrorRepOn", c => c.Checked = true);
            Check("rdButtonsOGLMultiDispMode", 2);
            Do<TextBox>("TxtHybridMode", t => t.Text = "a");
            Do<TextBox>("TxtHybridModeOGL", t => t.Text = "b");
            Do<CheckBox>("ChkBtnAOEnabled", c => c.Checked = true);
            SelectMask("ComboAOFlags", 0x50000);
            Check("rdButtonsOGLSnglBckDpthBuf", 1);
            Expect(("D3DOGL_AnisoLevel", 16), ("D3D_ControlBits", 0x400), ("D3DOGL_TrilinearOpt", 1), ("D3D_ForceDXT3", 1),
                ("D3D_ForceMipMaps", 2), ("OGL_App_SupportBits2", 2), ("D3DOGL_DynamicTiling", 0x1F), ("D3DOGL_SLIStereoBlit", 3),
                ("D3DOGL_MultiCore", 1), ("Ogl_ThreadControl", 5), ("OGL_MultiDisplayMode", 2), ("D3D_HybridRenderingMode", 0xA),
                ("OGL_HybridRenderingMode", 0xB), ("D3D_AmbientOcclusion", 1), ("D3D_AmbientOcclusionFlags", 0x50000),
                ("OGL_SingleBackDepthBuffer", 1));

            // the Base Profile of nvapps.xml follows
            string baseProfile = Profile(NVApps(), "Base Profile");
            // nvapps.xml's Base Profile carries the vsync and aniso values but neither
            // triple_buffering nor lod_bias. ExtendedProfile.xml does carry lod_bias, as 0x4, the
            // Direct3D value of a 0.5 bias.
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", baseProfile);
            Assert.Contains("<PROPERTY Label=\"aniso_level\" Value=\"0x00000010\"", baseProfile);
            Assert.DoesNotContain("triple_buffering", baseProfile);
            Assert.DoesNotContain("lod_bias", baseProfile);
            string extendedBase = Profile(Extended(), "Base Profile");
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", extendedBase);
            Assert.Contains("<PROPERTY Label=\"lod_bias\" Value=\"0x00000004\"", extendedBase);

            // nHancer reads the values back from the driver key (RegistryStorage keeps its key open meanwhile)
            Settings readBack = new Settings(null);
            // A fresh Settings, loaded from the driver key on the UI thread, must equal the
            // window's BaseSettings, and two of its values are checked directly as well.
            App.Invoke(() => App.Main.RegStorage.LoadBaseSettings(readBack));
            Assert.True(readBack.Equals(App.Main.BaseSettings, false));
            Assert.Equal(2, readBack[SettingType.VSync].RadioButtonIndex);
            Assert.Equal(0x50000u, ((AmbientOcclusionMode)readBack[SettingType.AmbientOcclusionMode]).AoFlags);
            App.Stop();
        }

        // Global or a profile; a profile shows its own values where overridden, the global ones greyed out elsewhere
        [Fact]
        public void ChoosingGlobalOrProfilesSetsTheControls()
        {
            App.Reset();
            App.Start("/nosplash");
            // In the global view every setting applies, so the override box is ticked and greyed,
            // and VSync starts at radio index 1.
            Assert.True(Is<CheckBox>("ChkOvrdVSync", c => c.Checked && !c.Enabled));
            Assert.True(Selected("rdButtonsVSync", 1));

            // With one profile selected, its override boxes become usable and VSync shows the
            // profile's index 0. The unoverridden SysPerformance shows the global index 3, greyed
            // out.
            Select("World of Warcraft");
            Assert.False(App.Window.GlobalSettingsActive);
            Assert.True(Is<CheckBox>("ChkOvrdVSync", c => c.Checked && c.Enabled));
            Assert.True(Selected("rdButtonsVSync", 0));
            Assert.True(Is<CheckBox>("ChkOvrdSysPerformance", c => !c.Checked && c.Enabled));
            Assert.True(Is<RadioButton[]>("rdButtonsPerf", r => r[3].Checked && !r[3].Enabled));

            // With two profiles selected at once, override boxes and setting controls are all
            // disabled.
            Select("World of Warcraft", "Crysis");
            Assert.True(Is<CheckBox>("ChkOvrdVSync", c => !c.Enabled) && Is<ComboBox>("ComboSLIMode", c => !c.Enabled));
            Assert.True(Is<RadioButton[]>("rdButtonsVSync", r => r.All(b => !b.Enabled)));

            // Checking the Global radio returns the window to the global values.
            Do<RadioButton>("RdBtnSettGlobal", r => r.Checked = true);
            Assert.True(App.Main.GlobalSettingsActive);
            Assert.True(Selected("rdButtonsVSync", 1));
            App.Stop();
        }

        // a profile's setting: override box + control -> _exe: values (also _exe.exe: for an exe without ".exe"; old
        // values of the exe deleted whatever their case), nvapps.xml and ExtendedProfile.xml; untick -> all gone
        [Fact]
        public void ProfileSettingIsWrittenAndRemoved()
        {
            App.Reset();
            App.Start("/nosplash");
            AppDefinition foo = new AppDefinition("Foo", false);
            // This exe has no ".exe", so its values are expected under both _foo: and _foo.exe:.
            foo.AddExecutable(new AppDefinition.ExecDefinition(foo, "foo", null));
            // InitializeUI follows the Add on the UI thread, so that Select below can find Foo in
            // the list.
            App.Invoke(() => { App.Main.ApplicationList.Add(foo); App.Window.InitializeUI(); });
            Select("Foo");
            // Foo starts with no overrides, so its VSync shows the global choice greyed out rather
            // than selected.
            Assert.True(Is<CheckBox>("ChkOvrdVSync", c => !c.Checked) && !Selected("rdButtonsVSync", 1));
            // An old value under an upper-case prefix is put in place before the first write.
            using (var video = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(App.VideoKey, true))
                video.SetValue("_FOO.EXE:Old", new byte[4], Microsoft.Win32.RegistryValueKind.Binary);
            Do<CheckBox>("ChkOvrdVSync", c => c.Checked = true);
            Check("rdButtonsVSync", 2);
            // The profile's first write deleted that old value, even though its prefix differs in
            // case.
            Assert.Null(App.DriverValue("_FOO.EXE:Old"));
            foreach (string prefix in new[] { "_foo:", "_foo.exe:" })
                Expect((prefix + "D3D_60461791", 0x47814940), (prefix + "Ogl_DefaultSwapInterval", 0x10000001), (prefix + "Ogl_TripleBuffer", 0));
            // The global value keeps its earlier content; only the profile-prefixed values
            // changed.
            Expect(("D3D_60461791", 0x08416747));
            string inNVApps = Profile(NVApps(), "Foo");
            Assert.Contains("<APPLICATION Label=\"foo\" />", inNVApps);
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", inNVApps);
            string extended = Profile(Extended(), "Foo");
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", extended);
            Assert.Contains("<Customized>True</Customized>", extended);

            // the profile-only colour scheme: a string value
            Do<CheckBox>("ChkOvrdColorScheme", c => c.Checked = true);
            ComboBox schemes = App.Control<ComboBox>("ComboColScheme");
            // Setting SelectedItem from code does not raise SelectionChangeCommitted in WinForms,
            // so App.Click calls the handler by name.
            App.Invoke(() => schemes.SelectedItem = "Gaming");
            App.Click("ComboColScheme_SelectionChangeCommitted", schemes);
            // Reg waits until the value exists; its bytes are then compared as UTF-16 text ending
            // in a NUL character.
            Reg("_foo.exe:Color_Profile");
            Assert.Equal(System.Text.Encoding.Unicode.GetBytes("Gaming\0"), App.DriverValue("_foo.exe:Color_Profile"));
            Assert.Contains("<PROPERTY Label=\"color_profile\" Value=\"Gaming\"", Profile(NVApps(), "Foo"));

            // Unticking the override removes the values under both prefixes and the property from
            // both files.
            Do<CheckBox>("ChkOvrdVSync", c => c.Checked = false);
            Assert.Null(App.DriverValue("_foo:D3D_60461791"));
            Assert.Null(App.DriverValue("_foo.exe:Ogl_TripleBuffer"));
            Assert.DoesNotContain("vsync_default", Profile(NVApps(), "Foo"));
            Assert.DoesNotContain("vsync_default", Profile(Extended(), "Foo"));
            App.Stop();
        }

        // clicks a radio button of a profile that a message box answers
        private static string CheckAnswered(string radios, int index, DialogResult answer)
        {
            // BeginInvoke hands the click to the UI thread without waiting, since the message box
            // it raises would block. AnswerMessageBox then closes the box with answer and returns
            // its text, which the callers compare with Texts.
            RadioButton button = App.Control<RadioButton[]>(radios)[index];
            App.Window.BeginInvoke((Action)(() => button.Checked = true));
            return App.AnswerMessageBox(answer);
        }

        // predefined and prevented NVIDIA values are refused until "allow override" (a prevented one then after a
        // question); the profile is then shadowed: written twice in nvapps.xml, and so read back at the next start
        [Fact]
        public void PredefinedValuesAreProtectedUntilOverrideIsAllowed()
        {
            App.Reset();
            App.EditDriverNVApps("<APPLICATION Label=\"wow.exe\"/>", // WoW: a property no setting knows
                "<APPLICATION Label=\"wow.exe\"/><PROPERTY Label=\"unknown_option\" Value=\"0x00000001\"/>");
            App.Start("/nosplash");
            // Half-Life 2 is taken from the profile list loaded at start.
            AppDefinition hl2 = App.Main.ApplicationList.Cast<AppDefinition>().Single(a => a.AppName == "Half-Life 2");
            // Gives Half-Life 2 an HDR value marked as prevented, set on the UI thread through the
            // same interpreter the XML reader feeds.
            App.Invoke(() => hl2.Settings.InterpreteXMLProperty(new nHancer.XML.NVAppsSchema.FILEPROFILESETPROFILEPROPERTY
                { Label = "hdr_lighting", Value = "0x0000001F", Itemtype = Setting.ItemTypePrevented }, true, true));
            Select("Half-Life 2");
            // Prevented and predefined values each refuse the change with their own message. The
            // radio stays on the profile's value, and nothing is written.
            Assert.Equal(Texts.OptionPrevented, CheckAnswered("rdButtonsHDR", 0, DialogResult.OK));
            Select("World of Warcraft");
            Assert.Equal(Texts.OptionPredefined, CheckAnswered("rdButtonsVSync", 2, DialogResult.OK));
            Assert.True(Selected("rdButtonsVSync", 0));
            Assert.Null(App.DriverValue("_wow.exe:D3D_60461791"));

            // Once override is allowed, the same change goes through and writes a second value as
            // well, and the profile becomes shadowed.
            App.PerformClick("menuToolsAllowOverridePreDef");
            Assert.True(Is<MenuItem>("menuToolsAllowOverridePreDef", m => m.Checked));
            Check("rdButtonsVSync", 2);
            Expect(("_wow.exe:D3D_60461791", 0x47814940), ("_wow.exe:D3DOGL_67207556", 0x02400005));
            Assert.True(App.Main.ApplicationList.Cast<AppDefinition>().Single(a => a.AppName == "World of Warcraft").Shadowed);
            string xml = NVApps();
            string original = Profile(xml, "World of Warcraft");
            // The shadow is the second PROFILE with the same label, searched from the end of the
            // first. The original has no APPLICATION and keeps the old vsync value. The shadow
            // holds the exe, the new values and the unknown property read from the driver's file.
            string shadow = Profile(xml, "World of Warcraft", xml.IndexOf(original) + original.Length);
            Assert.DoesNotContain("<APPLICATION", original);
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x60925292\"", original);
            Assert.Contains("<APPLICATION Label=\"wow.exe\" />", shadow);
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", shadow);
            Assert.Contains("<PROPERTY Label=\"multichip_rendering_mode\" Value=\"0x02400005\"", shadow);
            Assert.Contains("<PROPERTY Label=\"unknown_option\" Value=\"0x00000001\"", shadow);

            Select("Half-Life 2");
            // A prevented value now asks for confirmation instead of refusing outright. Yes writes
            // 0 and shadows Half-Life 2 as well.
            Assert.Equal(Texts.ConfirmOptionPreventedReset, CheckAnswered("rdButtonsHDR", 0, DialogResult.Yes));
            Expect(("_hl2.exe:D3D_95739038", 0));
            Assert.True(hl2.Shadowed);
            App.Stop();

            // the same driver: the next start takes the shadowed profiles back as they are, with no Adapt dialog
            App.Start("/nosplash");
            // Both shadowed values survive the restart, in the registry and in the second WoW
            // profile of nvapps.xml, and ExtendedProfile.xml records Shadowed. The search offset
            // still comes from the first run's original text, so the original must be written the
            // same way again.
            Assert.True(App.Main.ApplicationList.Cast<AppDefinition>().Single(a => a.AppName == "World of Warcraft").Shadowed);
            Expect(("_wow.exe:D3D_60461791", 0x47814940), ("_hl2.exe:D3D_95739038", 0));
            xml = NVApps();
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", Profile(xml, "World of Warcraft", xml.IndexOf(original) + original.Length));
            Assert.Contains("<Shadowed>True</Shadowed>", Profile(Extended(), "World of Warcraft"));
            App.Stop();
        }

        // Tools -> restore driver defaults, then "best quality": the global view and the registry follow
        [Fact]
        public void RestoreDefaultsAndBestQuality()
        {
            App.Reset();
            App.Start("/nosplash");
            // HDR index 0 and 4x AA are set first so the restore has something to undo, and Doom 3
            // is selected so the restore starts from a profile view.
            Check("rdButtonsHDR", 0);
            SetAA();
            Expect(("D3D_95739038", 0));
            Select("Doom 3");
            Assert.False(App.Main.GlobalSettingsActive);
            // Restoring the defaults switches back to the global view and puts back the listed
            // values, AA included.
            App.PerformClick("menuToolsRestoreDefault");
            Assert.True(App.Main.GlobalSettingsActive);
            Assert.True(Selected("rdButtonsVSync", 0));
            Expect(("D3D_60461791", 0x60925292), ("Ogl_DefaultSwapInterval", 1), ("Ogl_TripleBuffer", 0),
                ("D3D_QualityEnhancements", 0), ("D3D_98764205", 3), ("D3D_95739038", 0x1F));
            ExpectAADefault();

            // Trilinear and aniso-sample changes and AA are set again, then undone by best
            // quality. Best quality leaves performance at index 3, the quality enhancement values
            // in both APIs and the Base Profile's image_settings, and AA back at
            // application-controlled.
            Check("rdButtonsTriOpt", 1);
            Check("rdButtonsAnisoSample", 1);
            SetAA();
            App.PerformClick("menuToolsRestoreBestQuality");
            Assert.True(Selected("rdButtonsPerf", 3));
            Expect(("D3D_QualityEnhancements", 0xFFFFFFF6), ("Ogl_QualityEnhancements", 0xFFFFFFF6),
                ("D3D_30913648", 0), ("D3DOGL_TrilinearOpt", 0));
            Assert.Contains("<PROPERTY Label=\"image_settings\" Value=\"0xFFFFFFF6\"", Profile(NVApps(), "Base Profile"));
            ExpectAADefault();
            App.Stop();
        }

        // global AA in the window: multisampling 4x with gamma correction
        private static void SetAA()
        {
            Check("rdButtonsAA", 2);
            Check("rdButtonsAAModes", 2);
            Do<CheckBox>("ChkBtnAAGamma", c => c.Checked = true);
            // Radio 2 chooses the category, the second radio set chooses its mode, and the check
            // box adds gamma; 0x10020010 is the single value they combine into.
            Expect(("D3DOGL_70835937", 0x10020010));
        }

        // AA as the window shows it after a reset (application-controlled), in the registry and both Base Profiles
        private static void ExpectAADefault()
        {
            Assert.True(Selected("rdButtonsAA", 0));
            // The reset AA is checked in three places: the registry, and the Base Profiles of
            // nvapps.xml and ExtendedProfile.xml.
            Expect(("D3DOGL_70835937", 0x00020000));
            foreach (string xml in new[] { NVApps(), Extended() })
                Assert.Contains("<PROPERTY Label=\"aa_default\" Value=\"0x00000000\"", Profile(xml, "Base Profile"));
        }

        // the tray menu's quick settings are global, whatever the window shows, and the window follows
        [Fact]
        public void TrayQuickSettingsChangeGlobalValues()
        {
            App.Reset();
            App.Start("/nosplash");
            // Menu entries are picked by index: VSync 2, LOD 6 and AF 3, which match the window's
            // radio indexes for VSync and AF.
            Do<MenuItem[]>("trayMenuVSync", m => m[2].PerformClick());
            Do<MenuItem[]>("trayMenuLOD", m => m[6].PerformClick());
            Do<MenuItem[]>("trayMenuAF", m => m[3].PerformClick());
            // LOD entry 6 gives a bias of 0.25, so 2 for Direct3D and 4 for OpenGL, the same eight
            // and sixteen steps per unit as in the window.
            Expect(("D3D_60461791", 0x47814940), ("D3D_88481200", 2), ("Ogl_TexLODBias", 4), ("D3DOGL_AnisoLevel", 4));
            Assert.True(Selected("rdButtonsVSync", 2) && Selected("rdButtonsAF", 3));
            Assert.True(Is<MenuItem[]>("trayMenuVSync", m => m[2].Checked) && Is<MenuItem[]>("trayMenuLOD", m => m[6].Checked));
            Assert.Equal(0.25M, App.Control<NumericUpDown>("NumLODBIAS").Value);
            // The aniso-sample entry writes one Direct3D and one OpenGL value and ticks both its
            // own menu entry and the window's radio.
            App.PerformClick("menuTrayOptAnisoSample");
            Expect(("D3D_30913648", 1), ("Ogl_1190801a", 0xA95300C4));
            Assert.True(Is<MenuItem>("menuTrayOptAnisoSample", m => m.Visible && m.Checked) && Selected("rdButtonsAnisoSample", 1));

            // the AA submenu as it is shown: off, then multisampling 4x from its category
            Select("Doom 3");
            // Finds exactly one direct child by text; Single fails on none or on several.
            Func<MenuItem, string, MenuItem> item = (menu, text) => menu.MenuItems.Cast<MenuItem>().Single(m => m.Text == text);
            // The AA submenu is looked up afresh through AAMenuIndex on every call.
            Func<MenuItem> aaMenu = () => App.Control<ContextMenu>("MenuTrayIcon").MenuItems[App.Control<int>("AAMenuIndex")];
            // First comes the entry for category 1, mode 0, chosen directly in the submenu.
            App.Invoke(() => item(aaMenu(), AntiAliasing.getAABySubIndex(1, 0).Label).PerformClick());
            Expect(("D3DOGL_70835937", 0x10000000));
            AntiAliasing ms4x = AntiAliasing.getAABySubIndex(2, 2);
            App.Invoke(() => item(item(aaMenu(), ms4x.CategoryName), ms4x.Label).PerformClick());
            // Only bits 0-7 and 30-31 are compared, so other bits of the value do not matter here.
            Assert.Equal(0x10u, Reg("D3DOGL_70835937") & 0xC00000FF);
            Assert.True(App.Invoke(() => item(item(aaMenu(), ms4x.CategoryName), ms4x.Label).Checked));
            string gamma = App.Control<MenuItem[]>("trayMenuAAFlagsOrig")[1].Text;
            App.Invoke(() => item(aaMenu(), gamma).PerformClick());
            // Bit 17 joins the mask and must now be set, next to the 0x10 from the 4x entry:
            // 0x00020010.
            Assert.Equal(0x00020010u, Reg("D3DOGL_70835937") & 0xC00200FF);
            Assert.True(App.Invoke(() => item(aaMenu(), gamma).Checked));
            // The window still shows Doom 3 and no profile value was written, so the tray changed
            // the global value only.
            Assert.False(App.Main.GlobalSettingsActive);
            Assert.Null(App.DriverValue("_doom3.exe:D3DOGL_70835937"));
            App.Stop();
        }

        // advanced mode shows the aniso-filter optimisation group and moves the groups below it; off moves them back
        [Fact]
        public void AdvancedModeShowsAnisoFilterGroup()
        {
            App.Reset();
            App.Start("/nosplash");
            GroupBox filter = App.Control<GroupBox>("GrpAnisoFilterOpt");
            GroupBox sample = App.Control<GroupBox>("GrpAnisoSampleOpt");
            GroupBox power = App.Control<GroupBox>("GrpPowerMode");
            // The tab that holds the filter group is brought to the front before any positions are
            // read.
            Do<TabControl>("TabCtrlSettings", t => t.SelectedTab = (TabPage)filter.Parent);
            Assert.False(App.Invoke(() => filter.Visible));
            // While hidden, the filter group shares its Top with the sample group, which sits in
            // its place.
            Assert.Equal(filter.Top, sample.Top);
            int powerTop = power.Top;
            Func<string, bool> trayItem = name => Is<MenuItem>(name, m => m.Visible);
            Assert.True(trayItem("menuTrayOptAnisoSample") && !trayItem("menuTrayOptAnisoFilter"));

            App.PerformClick("menuOptAdvancedMode");
            Assert.True(Is<MenuItem>("menuOptAdvancedMode", m => m.Checked) && App.Main.Options.AdvancedMode);
            Assert.True(App.Invoke(() => filter.Visible));
            // When shown, the filter group pushes the sample group down by delta, and the power
            // group below moves by the same amount.
            int delta = sample.Top - filter.Top;
            Assert.True(delta > 0);
            Assert.Equal(powerTop + delta, power.Top);
            Assert.True(trayItem("menuTrayOptAnisoSample") && trayItem("menuTrayOptAnisoFilter"));
            Check("rdButtonsAnisoFilter", 1);
            // The filter radio writes its own values for both APIs.
            Expect(("D3D_40792312", 1), ("Ogl_01887890", 1));

            // Turning the mode off undoes both moves exactly.
            App.PerformClick("menuOptAdvancedMode");
            Assert.False(App.Invoke(() => filter.Visible));
            Assert.Equal(filter.Top, sample.Top);
            Assert.Equal(powerTop, power.Top);
            App.Stop();
        }

        // a hex text box refuses what is not hex: a warning (dynamic tiling) or a trace only (extension limit)
        [Fact]
        public void InvalidHexInputWritesNothing()
        {
            App.Reset();
            App.Start("/nosplash");
            TextBox dynTiling = App.Control<TextBox>("TxtDynTiling");
            // "1g" is set through BeginInvoke because the warning box it raises would block a
            // waiting call.
            App.Window.BeginInvoke((Action)(() => dynTiling.Text = "1g"));
            Assert.Equal(Texts.OnlyHexValueAllowed, App.AnswerMessageBox(DialogResult.OK));
            // "zz" raises no box, so it can go through Do. Neither value reaches the registry, and
            // the global DynTiling stays 0.
            Do<TextBox>("TxtDrvLimit", t => t.Text = "zz");
            Assert.Null(App.DriverValue("D3DOGL_DynamicTiling"));
            Assert.Null(App.DriverValue("Ogl_ExtensionStringVersion"));
            Assert.Equal(0u, App.Main.BaseSettings[SettingType.DynTiling].D3DHexValue);
            App.Stop();
        }
    }
}
