using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using nHancer;
using nHancer.AppData;
using Xunit;

namespace nHancerTests
{
    // The settings jobs of JOBS.md (J5-J7, J9, J15, J16, J18), worked through the main window's controls and menus.
    public class SettingsJobTests
    {
        // A value of the driver key. Opened writable: under Mono, closing a read-only handle of a key (as App.DriverValue
        // does) drops the key for every other handle, also for RegistryStorage's open baseKey, which then reads nothing.
        private static byte[] RegBytes(string name)
        {
            using (RegistryKey video = Registry.LocalMachine.OpenSubKey(App.VideoKey, true))
                return video.GetValue(name) as byte[];
        }

        private static uint Reg(string name)
        {
            byte[] value = RegBytes(name);
            Assert.True(value != null, name + " is missing");
            return BitConverter.ToUInt32(value, 0);
        }

        private static T Ctl<T>(string name)
        {
            return App.GetField<T>(App.Window, name);
        }

        private static void Check(string radios, int index)
        {
            RadioButton button = Ctl<RadioButton[]>(radios)[index];
            App.Invoke(() => button.Checked = true);
        }

        private static void SelectMask(string combo, uint mask)
        {
            ComboBox box = Ctl<ComboBox>(combo);
            App.Invoke(() => box.SelectedItem = box.Items.Cast<object>().First(item =>
                (uint)item.GetType().GetProperty("BitMask").GetValue(item, null) == mask));
        }

        private static string NVApps()
        {
            return File.ReadAllText(App.ProgramDataNVApps);
        }

        private static string Extended()
        {
            return File.ReadAllText(App.Storage + "\\ExtendedProfile.xml");
        }

        // the PROFILE element of this label in an XML text (the first one after `from`)
        private static string Profile(string xml, string label, int from = 0)
        {
            int start = xml.IndexOf("<PROFILE Label=\"" + label + "\"", from);
            Assert.True(start >= 0, label + " not found");
            return xml.Substring(start, xml.IndexOf("</PROFILE>", start) - start);
        }

        // selects these profiles in the list as a user's click does, and waits for the selection to be handled
        private static void Select(params string[] names)
        {
            ListView list = Ctl<ListView>("LstProfiles");
            App.Invoke(() =>
            {
                foreach (ListViewItem item in list.Items)
                    item.Selected = names.Contains(item.Text);
            });
            App.Invoke(() => { });
        }

        private static AppDefinition AddProfile(string name, string exe)
        {
            AppDefinition app = new AppDefinition(name, false);
            app.AddExecutable(new AppDefinition.ExecDefinition(app, exe, null));
            App.Invoke(() =>
            {
                App.Main.ApplicationList.Add(app);
                App.Window.InitializeUI();
            });
            return app;
        }

        private static bool Enabled(string name)
        {
            Control control = Ctl<Control>(name);
            return App.Invoke(() => control.Enabled);
        }

        private static bool Ticked(string name)
        {
            CheckBox box = Ctl<CheckBox>(name);
            return App.Invoke(() => box.Checked);
        }

        private static bool Selected(string radios, int index)
        {
            RadioButton button = Ctl<RadioButton[]>(radios)[index];
            return App.Invoke(() => button.Checked && button.Enabled);
        }

        // J6: global settings of every tab, among them one of each of the fifteen newer setting classes
        [Fact]
        public void GlobalSettingsReachRegistryAndBaseProfile()
        {
            App.Reset();
            App.Start("/nosplash");
            Check("rdButtonsVSync", 2);
            Assert.Equal(0x47814940u, Reg("D3D_60461791"));
            Assert.Equal(0x10000001u, Reg("Ogl_DefaultSwapInterval"));
            Assert.Equal(4, RegBytes("D3D_60461791").Length);
            CheckBox tripleBuffer = Ctl<CheckBox>("ChkBtnVSyncTripleBuffer");
            App.Invoke(() => tripleBuffer.Checked = false);
            Assert.Equal(0u, Reg("Ogl_TripleBuffer"));
            Check("rdButtonsPerf", 2);
            Assert.Equal(0u, Reg("D3D_QualityEnhancements"));
            Assert.Equal(0u, Reg("Ogl_QualityEnhancements"));
            ComboBox oglVersion = Ctl<ComboBox>("ComboOGLVersion");
            App.Invoke(() => oglVersion.SelectedItem = "2.1");
            Assert.Equal(new byte[] { 0x32, 0x2E, 0x31, 0 }, RegBytes("OGL_308826"));
            NumericUpDown lodBias = Ctl<NumericUpDown>("NumLODBIAS");
            App.Invoke(() => lodBias.Value = 0.5M);
            Assert.Equal(4u, Reg("D3D_88481200"));
            Assert.Equal(8u, Reg("Ogl_TexLODBias"));

            // the fifteen newer classes
            Check("rdButtonsAF", 7);
            Assert.Equal(16u, Reg("D3DOGL_AnisoLevel"));
            SelectMask("ComboD3D9ControlBits", 0x400);
            Assert.Equal(0x400u, Reg("D3D_ControlBits"));
            Check("rdButtonsTriOpt", 1);
            Assert.Equal(1u, Reg("D3DOGL_TrilinearOpt"));
            Check("rdButtonsForceDXT3", 1);
            Assert.Equal(1u, Reg("D3D_ForceDXT3"));
            Check("rdButtonsMipMap", 2);
            Assert.Equal(2u, Reg("D3D_ForceMipMaps"));
            SelectMask("ComboCompatBits2", 2);
            Assert.Equal(2u, Reg("OGL_App_SupportBits2"));
            TextBox dynTiling = Ctl<TextBox>("TxtDynTiling");
            App.Invoke(() => dynTiling.Text = "1f");
            Assert.Equal(0x1Fu, Reg("D3DOGL_DynamicTiling"));
            TextBox sliStereo = Ctl<TextBox>("TxtSLIStereo");
            App.Invoke(() => sliStereo.Text = "3");
            Assert.Equal(3u, Reg("D3DOGL_SLIStereoBlit"));
            Check("rdButtonsMultiCPU", 1);
            Assert.Equal(1u, Reg("D3DOGL_MultiCore"));
            CheckBox threadingOn = Ctl<CheckBox>("ChkBtnOGLCtrlThreadingOn");
            CheckBox errorOn = Ctl<CheckBox>("ChkBtnOGLCtrlErrorRepOn");
            App.Invoke(() => { threadingOn.Checked = true; errorOn.Checked = true; });
            Assert.Equal(5u, Reg("Ogl_ThreadControl"));
            Check("rdButtonsOGLMultiDispMode", 2);
            Assert.Equal(2u, Reg("OGL_MultiDisplayMode"));
            TextBox hybrid = Ctl<TextBox>("TxtHybridMode");
            TextBox hybridOGL = Ctl<TextBox>("TxtHybridModeOGL");
            App.Invoke(() => { hybrid.Text = "a"; hybridOGL.Text = "b"; });
            Assert.Equal(0xAu, Reg("D3D_HybridRenderingMode"));
            Assert.Equal(0xBu, Reg("OGL_HybridRenderingMode"));
            CheckBox aoOn = Ctl<CheckBox>("ChkBtnAOEnabled");
            App.Invoke(() => aoOn.Checked = true);
            SelectMask("ComboAOFlags", 0x50000);
            Assert.Equal(1u, Reg("D3D_AmbientOcclusion"));
            Assert.Equal(0x50000u, Reg("D3D_AmbientOcclusionFlags"));
            Check("rdButtonsOGLSnglBckDpthBuf", 1);
            Assert.Equal(1u, Reg("OGL_SingleBackDepthBuffer"));

            // the Base Profile of nvapps.xml follows
            string baseProfile = Profile(NVApps(), "Base Profile");
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", baseProfile);
            Assert.Contains("<PROPERTY Label=\"aniso_level\" Value=\"0x00000010\"", baseProfile);
            Assert.DoesNotContain("triple_buffering", baseProfile);
            Assert.DoesNotContain("lod_bias", baseProfile);
            string extendedBase = Profile(Extended(), "Base Profile");
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", extendedBase);
            Assert.Contains("<PROPERTY Label=\"lod_bias\" Value=\"0x00000004\"", extendedBase);

            // nHancer reads the values back from the driver key (RegistryStorage keeps its key open meanwhile)
            Settings readBack = new Settings(null);
            App.Invoke(() => App.Main.RegStorage.LoadBaseSettings(readBack));
            Assert.True(readBack.Equals(App.Main.BaseSettings, false));
            Assert.Equal(2, readBack[SettingType.VSync].RadioButtonIndex);
            Assert.Equal(0x50000u, ((AmbientOcclusionMode)readBack[SettingType.AmbientOcclusionMode]).AoFlags);
            App.Stop();
        }

        // J5: Global or a profile; a profile shows its own values where overridden, the global ones greyed out elsewhere
        [Fact]
        public void ChoosingGlobalOrProfilesSetsTheControls()
        {
            App.Reset();
            App.Start("/nosplash");
            Assert.True(Ticked("ChkOvrdVSync"));
            Assert.False(Enabled("ChkOvrdVSync"));
            Assert.True(Selected("rdButtonsVSync", 1));

            Select("World of Warcraft");
            Assert.False(App.Window.GlobalSettingsActive);
            Assert.True(Ticked("ChkOvrdVSync") && Enabled("ChkOvrdVSync"));
            Assert.True(Selected("rdButtonsVSync", 0));
            Assert.False(Ticked("ChkOvrdSysPerformance"));
            Assert.True(Ctl<RadioButton[]>("rdButtonsPerf")[3].Checked);
            Assert.False(Enabled("ChkBtnVSyncTripleBuffer") && Ctl<RadioButton[]>("rdButtonsPerf")[3].Enabled);

            Select("World of Warcraft", "Crysis");
            Assert.False(Enabled("ChkOvrdVSync") || Enabled("ChkOvrdSLI") || Enabled("ComboSLIMode"));
            Assert.False(App.Invoke(() => Ctl<RadioButton[]>("rdButtonsVSync").Any(b => b.Enabled)));

            RadioButton global = Ctl<RadioButton>("RdBtnSettGlobal");
            App.Invoke(() => global.Checked = true);
            Assert.True(App.Main.GlobalSettingsActive);
            Assert.True(Selected("rdButtonsVSync", 1));
            Assert.False(Enabled("ChkOvrdVSync"));
            App.Stop();
        }

        // J7: a profile's setting: override box + control -> _exe: values (also _exe.exe: for an exe without ".exe"),
        // nvapps.xml and ExtendedProfile.xml; untick -> all gone
        [Fact]
        public void ProfileSettingIsWrittenAndRemoved()
        {
            App.Reset();
            App.Start("/nosplash");
            AddProfile("Foo", "foo");
            Select("Foo");
            Assert.False(Ticked("ChkOvrdVSync"));
            Assert.False(Ctl<RadioButton[]>("rdButtonsVSync")[1].Enabled);
            CheckBox overrideVSync = Ctl<CheckBox>("ChkOvrdVSync");
            App.Invoke(() => overrideVSync.Checked = true);
            Check("rdButtonsVSync", 2);
            foreach (string prefix in new[] { "_foo:", "_foo.exe:" })
            {
                Assert.Equal(0x47814940u, Reg(prefix + "D3D_60461791"));
                Assert.Equal(0x10000001u, Reg(prefix + "Ogl_DefaultSwapInterval"));
                Assert.Equal(0u, Reg(prefix + "Ogl_TripleBuffer"));
            }
            Assert.Equal(0x08416747u, Reg("D3D_60461791"));
            string foo = Profile(NVApps(), "Foo");
            Assert.Contains("<APPLICATION Label=\"foo\" />", foo);
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", foo);
            string extended = Profile(Extended(), "Foo");
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", extended);
            Assert.Contains("<Customized>True</Customized>", extended);

            App.Invoke(() => overrideVSync.Checked = false);
            Assert.Null(RegBytes("_foo:D3D_60461791"));
            Assert.Null(RegBytes("_foo.exe:Ogl_TripleBuffer"));
            Assert.DoesNotContain("vsync_default", Profile(NVApps(), "Foo"));
            Assert.DoesNotContain("vsync_default", Profile(Extended(), "Foo"));
            App.Stop();
        }

        // J9: a predefined NVIDIA value is refused until "allow override"; then the profile is shadowed and written twice
        [Fact]
        public void PredefinedValuesAreProtectedUntilOverrideIsAllowed()
        {
            App.Reset();
            App.Start("/nosplash");
            Select("World of Warcraft");
            RadioButton on = Ctl<RadioButton[]>("rdButtonsVSync")[2];
            App.Window.BeginInvoke((Action)(() => on.Checked = true));
            Assert.Equal(Texts.OptionPredefined, App.AnswerMessageBox(DialogResult.OK));
            App.Invoke(() => { });
            Assert.True(Selected("rdButtonsVSync", 0));
            Assert.Null(RegBytes("_wow.exe:D3D_60461791"));

            MenuItem allow = Ctl<MenuItem>("menuToolsAllowOverridePreDef");
            App.Invoke(() => allow.PerformClick());
            Assert.True(allow.Checked);
            Check("rdButtonsVSync", 2);
            AppDefinition wow = App.Main.ApplicationList.Cast<AppDefinition>().Single(a => a.AppName == "World of Warcraft");
            Assert.Equal(2, wow.Settings[SettingType.VSync].RadioButtonIndex);
            Assert.True(wow.Shadowed);
            Assert.Equal(0x47814940u, Reg("_wow.exe:D3D_60461791"));
            string xml = NVApps();
            string original = Profile(xml, "World of Warcraft");
            string shadow = Profile(xml, "World of Warcraft", xml.IndexOf(original) + original.Length);
            Assert.DoesNotContain("<APPLICATION", original);
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x60925292\"", original);
            Assert.Contains("<APPLICATION Label=\"wow.exe\" />", shadow);
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"", shadow);
            Assert.Contains("<PROPERTY Label=\"multichip_rendering_mode\" Value=\"0x02400005\"", shadow);
            App.Stop();
        }

        // J15: Tools -> restore driver defaults, then "best quality": the global view, and the registry follow
        [Fact]
        public void RestoreDefaultsAndBestQuality()
        {
            App.Reset();
            App.Start("/nosplash");
            Check("rdButtonsHDR", 0);
            Assert.Equal(0u, Reg("D3D_95739038"));
            Select("Doom 3");
            Assert.False(App.Main.GlobalSettingsActive);
            MenuItem defaults = Ctl<MenuItem>("menuToolsRestoreDefault");
            App.Invoke(() => defaults.PerformClick());
            Assert.True(App.Main.GlobalSettingsActive);
            Assert.True(Selected("rdButtonsVSync", 0));
            Assert.Equal(0x60925292u, Reg("D3D_60461791"));
            Assert.Equal(1u, Reg("Ogl_DefaultSwapInterval"));
            Assert.Equal(0u, Reg("Ogl_TripleBuffer"));
            Assert.Equal(0u, Reg("D3D_QualityEnhancements"));
            Assert.Equal(3u, Reg("D3D_98764205"));
            Assert.Equal(0x1Fu, Reg("D3D_95739038"));

            Check("rdButtonsTriOpt", 1);
            Check("rdButtonsAnisoSample", 1);
            MenuItem best = Ctl<MenuItem>("menuToolsRestoreBestQuality");
            App.Invoke(() => best.PerformClick());
            Assert.True(Selected("rdButtonsPerf", 3));
            Assert.Equal(0xFFFFFFF6u, Reg("D3D_QualityEnhancements"));
            Assert.Equal(0xFFFFFFF6u, Reg("Ogl_QualityEnhancements"));
            Assert.Equal(0u, Reg("D3D_30913648"));
            Assert.Equal(0u, Reg("D3DOGL_TrilinearOpt"));
            Assert.Contains("<PROPERTY Label=\"image_settings\" Value=\"0xFFFFFFF6\"", Profile(NVApps(), "Base Profile"));
            App.Stop();
        }

        // J16: the tray menu's quick settings are global, whatever the window shows, and the window follows
        [Fact]
        public void TrayQuickSettingsChangeGlobalValues()
        {
            App.Reset();
            App.Start("/nosplash");
            App.Invoke(() => Ctl<MenuItem[]>("trayMenuVSync")[2].PerformClick());
            Assert.Equal(0x47814940u, Reg("D3D_60461791"));
            Assert.True(Selected("rdButtonsVSync", 2));
            Assert.True(Ctl<MenuItem[]>("trayMenuVSync")[2].Checked);
            App.Invoke(() => Ctl<MenuItem[]>("trayMenuLOD")[6].PerformClick());
            Assert.Equal(2u, Reg("D3D_88481200"));
            Assert.Equal(4u, Reg("Ogl_TexLODBias"));
            Assert.Equal(0.25M, Ctl<NumericUpDown>("NumLODBIAS").Value);
            App.Invoke(() => Ctl<MenuItem[]>("trayMenuAF")[3].PerformClick());
            Assert.Equal(4u, Reg("D3DOGL_AnisoLevel"));
            Assert.True(Selected("rdButtonsAF", 3));

            // the AA submenu as it is shown: off, then multisampling 4x from its category
            Select("Doom 3");
            ContextMenu tray = Ctl<ContextMenu>("MenuTrayIcon");
            Func<MenuItem> aaMenu = () => tray.MenuItems[App.GetField<int>(App.Window, "AAMenuIndex")];
            string off = AntiAliasing.getAABySubIndex(1, 0).Label;
            App.Invoke(() => aaMenu().MenuItems.Cast<MenuItem>().Single(m => m.Text == off).PerformClick());
            Assert.Equal(0x10000000u, Reg("D3DOGL_70835937"));
            AntiAliasing ms4x = AntiAliasing.getAABySubIndex(2, 2);
            App.Invoke(() => aaMenu().MenuItems.Cast<MenuItem>().Single(m => m.Text == ms4x.CategoryName)
                .MenuItems.Cast<MenuItem>().Single(m => m.Text == ms4x.Label).PerformClick());
            Assert.Equal(0x10u, Reg("D3DOGL_70835937") & 0xC00000FF);
            Assert.Same(ms4x, ((AAMode)App.Main.BaseSettings[SettingType.AntiAliasing]).SelAAMode);
            Assert.False(App.Main.GlobalSettingsActive);
            Assert.Null(RegBytes("_doom3.exe:D3DOGL_70835937"));
            App.Stop();
        }

        // J18: advanced mode shows the aniso-filter optimisation group and moves the groups below it; off moves them back
        [Fact]
        public void AdvancedModeShowsAnisoFilterGroup()
        {
            App.Reset();
            App.Start("/nosplash");
            GroupBox filter = Ctl<GroupBox>("GrpAnisoFilterOpt");
            GroupBox sample = Ctl<GroupBox>("GrpAnisoSampleOpt");
            GroupBox power = Ctl<GroupBox>("GrpPowerMode");
            MenuItem advanced = Ctl<MenuItem>("menuOptAdvancedMode");
            TabControl tabs = Ctl<TabControl>("TabCtrlSettings");
            App.Invoke(() => tabs.SelectedTab = (TabPage)filter.Parent);
            Assert.False(App.Invoke(() => filter.Visible));
            Assert.Equal(filter.Top, sample.Top);
            int powerTop = power.Top;

            App.Invoke(() => advanced.PerformClick());
            Assert.True(advanced.Checked && App.Main.Options.AdvancedMode);
            Assert.True(App.Invoke(() => filter.Visible));
            int delta = sample.Top - filter.Top;
            Assert.True(delta > 0);
            Assert.Equal(powerTop + delta, power.Top);
            Check("rdButtonsAnisoFilter", 1);
            Assert.Equal(1u, Reg("D3D_40792312"));
            Assert.Equal(1u, Reg("Ogl_01887890"));

            App.Invoke(() => advanced.PerformClick());
            Assert.False(App.Invoke(() => filter.Visible));
            Assert.Equal(filter.Top, sample.Top);
            Assert.Equal(powerTop, power.Top);
            App.Stop();
        }
    }
}
