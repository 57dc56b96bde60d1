/*
 * Tests that start the program in-process, drive its windows on its UI thread through the App
 * helpers and check what they leave behind: the extended profile XML, the browser and updater
 * logs, a saved text file, and help and message texts. Each test calls App.Reset and App.Start and
 * ends with App.Stop. Tests that expect a browser or the updater call UseStandIns before starting,
 * so PATH and the two log paths are set up for them. Modal dialogs are opened with BeginInvoke so
 * the test thread can reach their controls while ShowDialog blocks the UI thread.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using nHancer;
using nHancer.UI;
using Xunit;

namespace nHancerTests
{
    // Scanner, help texts, splash, About, web links, GPU information, updater; and the texts they rest on.
    public class ShellJobTests
    {
        /// <summary>
        /// The assertions compare this log's lines with the URLs that were opened, one URL per
        /// line.
        /// </summary>
        private static readonly string BrowserLog = App.Home + "/xdg-open.log";
        private static readonly string UpdaterLog = App.Home + "/updater.log";

        // the browser stand-in first on PATH (read when Process.Start runs), and empty records
        private static void UseStandIns()
        {
            string bin = App.Repo + "/stubs/bin";
            string path = Environment.GetEnvironmentVariable("PATH");
            // The prefix check keeps repeated calls from putting the folder on PATH again.
            if (!path.StartsWith(bin + ":"))
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            // Deleting both logs means WaitForLines counts only lines written during the current
            // test; File.Delete does nothing when the file is missing.
            File.Delete(BrowserLog);
            File.Delete(UpdaterLog);
        }

        private static string[] WaitForLines(string log, int count)
        {
            // Waits until the log has at least count lines, using the path as the wait's
            // description; the returned array holds every line, so callers that need exactly count
            // lines assert on its length.
            App.WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length >= count, log, 15);
            return File.ReadAllLines(log);
        }

        private static MenuItem Menu(string name)
        {
            return App.Control<MenuItem>(name);
        }

        // the text a RichTextBox shows for this RTF (made on nHancer's UI thread: the test thread pumps no messages)
        private static string RtfText(string rtf)
        {
            return App.Invoke(() =>
            {
                using (RichTextBox box = new RichTextBox())
                {
                    // Reading Handle creates the native control before Rtf is set, so the control
                    // itself parses the RTF into Text.
                    IntPtr handle = box.Handle;
                    box.Rtf = rtf;
                    return box.Text;
                }
            });
        }

        // desktop shortcuts lead the scanner to foo.exe and to foo2.exe in a sibling folder that begins with the
        // first one's name: both profiles are found, the others are not
        [Fact]
        public void ScanFindsGameBehindShortcut()
        {
            App.Reset();
            Directory.CreateDirectory(App.Home + "/Desktop");
            foreach (string game in new[] { "Foo", "Foo 2" })
            {
                // For "Foo 2" this gives Games/Foo 2/foo2.exe: Replace drops the space and ToLower
                // makes the name lower case, so the folder shares the prefix Games/Foo with the
                // first game.
                string exe = App.Home + "/Games/" + game + "/" + game.Replace(" ", "").ToLower() + ".exe";
                Directory.CreateDirectory(Path.GetDirectoryName(exe));
                File.WriteAllText(exe, "MZ");
                File.WriteAllBytes(App.Home + "/Desktop/" + game + ".lnk", ShellLink(exe));
                // Each pass replaces the opening of the Crysis profile with a new profile plus
                // that same opening, so every game's profile is inserted just before Crysis, which
                // stays in the file.
                App.EditDriverNVApps("<PROFILE Label=\"Crysis\">", "<PROFILE Label=\"" + game
                    + "\">\n\t\t\t<APPLICATION Label=\"" + Path.GetFileName(exe) + "\"/>\n\t\t</PROFILE>\n\t\t<PROFILE Label=\"Crysis\">");
            }
            try
            {
                App.Start("/nosplash");
                // The file is read as soon as Start returns, so this relies on the startup scan
                // having written it by then.
                string xml = File.ReadAllText(App.Storage + "\\ExtendedProfile.xml");
                // The tempered pattern cannot cross a closing PROFILE tag, so FoundOnSystem must
                // lie inside that same profile and not in a later one.
                Assert.Matches("<PROFILE Label=\"Foo\">(?:(?!</PROFILE>)[\\s\\S])*<FoundOnSystem>True</FoundOnSystem>", xml);
                Assert.Matches("<PROFILE Label=\"Foo 2\">(?:(?!</PROFILE>)[\\s\\S])*<FoundOnSystem>True</FoundOnSystem>", xml);
                Assert.Matches("<PROFILE Label=\"Crysis\">(?:(?!</PROFILE>)[\\s\\S])*<FoundOnSystem>False</FoundOnSystem>", xml);

                // a rescan shows the progress bar while it runs and hides it at the end
                ProgressBar progress = App.Control<ProgressBar>("ProgressScan");
                bool shown = false;
                App.Invoke(() =>
                {
                    // The handler is added on the UI thread before the rescan starts, and |=
                    // latches true, so a bar that is shown and then hidden again is still seen.
                    progress.VisibleChanged += (s, e) => shown |= progress.Visible;
                    App.Window.AppScanner.rescanSystem();
                });
                // Both conditions are needed: the bar must have appeared once and be hidden now;
                // checking only that it is hidden would pass before the scan begins.
                App.WaitFor(() => shown && !App.Invoke(() => progress.Visible), "the scan to end");
            }
            finally
            {
                App.Stop();
                // Removing the shortcuts keeps later tests' scans from finding these games.
                foreach (string link in Directory.GetFiles(App.Home + "/Desktop", "*.lnk"))
                    File.Delete(link);
            }
        }

        // a minimal MS-SHLLINK file: header with HasLinkInfo, LinkInfo with a VolumeID and the LocalBasePath
        internal static byte[] ShellLink(string target)
        {
            // Every int goes through BinaryWriter.Write(int) as four little-endian bytes, as the
            // format needs.
            MemoryStream lnk = new MemoryStream();
            BinaryWriter w = new BinaryWriter(lnk);
            // HeaderSize, then the class identifier the format requires in the header.
            w.Write(0x4C);
            w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
            w.Write(0x2);       // LinkFlags: HasLinkInfo
            // Zero-fills the rest of the 0x4C-byte header: the size, identifier and flags take 4 +
            // 16 + 4 = 0x18 bytes.
            w.Write(new byte[0x4C - 0x18]);
            byte[] path = Encoding.Default.GetBytes(target + "\0");
            // LinkInfo offsets count from the LinkInfo start. VolumeID follows the 0x1C-byte
            // LinkInfo header and is 0x11 bytes long, so LocalBasePath begins at 0x2D. With a
            // 20-byte path (terminator included), suffix is 0x2D + 20 = 65.
            int volumeID = 0x1C, localBasePath = volumeID + 0x11, suffix = localBasePath + path.Length;
            // The one zero byte written last is an empty common path suffix, so LinkInfo ends one
            // byte after the suffix offset, giving 66 in that example.
            w.Write(suffix + 1);    // LinkInfoSize
            w.Write(0x1C);          // LinkInfoHeaderSize
            w.Write(0x1);           // VolumeIDAndLocalBasePath
            w.Write(volumeID);
            w.Write(localBasePath);
            w.Write(0);             // CommonNetworkRelativeLinkOffset
            w.Write(suffix);        // CommonPathSuffixOffset
            // VolumeIDSize 0x11, drive type 3, serial 0, label offset 0x10, then the zero byte at
            // that offset, which is the empty label.
            w.Write(0x11); w.Write(3); w.Write(0); w.Write(0x10); w.Write((byte)0);     // VolumeID: fixed drive, no label
            w.Write(path);
            w.Write((byte)0);
            w.Flush();
            return lnk.ToArray();
        }

        // a click on an option shows its help; an AA mode radio its mode's help; a link goes to the browser
        [Fact]
        public void OptionClickShowsHelpAndLinksOpenBrowser()
        {
            App.Reset();
            UseStandIns();
            App.Start("/nosplash");
            RichTextBox description = App.Control<RichTextBox>("RTxtDescription");
            // Index 2 is the VSync radio whose help key is VSync_On, as the next assertion
            // expects.
            RadioButton vsyncOn = App.Control<RadioButton[]>("rdButtonsVSync")[2];
            App.Invoke(() => vsyncOn.PerformClick());
            // The box shows rendered text, so the expected help is rendered from its RTF the same
            // way before comparing.
            Assert.Equal(RtfText(nHancerMain.HelpRM.GetString("VSync_On")), App.Invoke(() => description.Text));

            RadioButton[] aaModes = App.Control<RadioButton[]>("rdButtonsAAModes");
            string aaHelp = App.Invoke(() =>
            {
                // Checking the second AA radio comes before clicking a mode; the help code is then
                // read from the current AntiAliasing setting for mode index 0.
                App.Control<RadioButton[]>("rdButtonsAA")[1].PerformClick();
                aaModes[0].PerformClick();
                return ((nHancer.AppData.AAMode)App.Main.CurrentSettings[nHancer.AppData.SettingType.AntiAliasing]).GetAAModeHelpCode(0);
            });
            Assert.StartsWith("AA_", aaHelp);
            Assert.Equal(RtfText(nHancerMain.HelpRM.GetString(aaHelp)), App.Invoke(() => description.Text));

            // App.Call runs the protected OnLinkClicked with a link's arguments, as a click on the
            // link would.
            App.Invoke(() => App.Call(description, "OnLinkClicked", new LinkClickedEventArgs("http://www.3dcenter.org/")));
            // Equal on the whole array also checks that exactly one URL was opened.
            Assert.Equal(new[] { "http://www.3dcenter.org/" }, WaitForLines(BrowserLog, 1));
            App.Stop();
        }

        // without /nosplash a borderless topmost splash with the version shows and closes itself; with it none
        [Fact]
        public void SplashShowsVersionAndClosesItself()
        {
            App.Reset();
            App.Start();
            SplashWindow splash = (SplashWindow)App.WaitForForm(f => f is SplashWindow);
            // Time is counted from when the test first sees the splash, so the 2–8 second range
            // allows for polling delay.
            DateTime seen = DateTime.Now;
            Assert.Equal(FormBorderStyle.None, splash.FormBorderStyle);
            Assert.True(splash.TopMost);
            Assert.Equal("2.5.9", App.GetField<Label>(splash, "labVersion").Text);
            App.WaitFor(() => !splash.Visible, "the splash to close", 10);
            Assert.InRange((DateTime.Now - seen).TotalSeconds, 2, 8);

            App.Start("/nosplash");
            // Gives a splash time to appear if one would, before checking that none is visible.
            System.Threading.Thread.Sleep(1000);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>().ToArray(), f => f is SplashWindow && f.Visible);
            App.Stop();
        }

        // About shows its texts over the logo; its links go to the browser; a key closes both windows
        [Fact]
        public void AboutShowsCreditsLinksAndClosesOnKey()
        {
            App.Reset();
            UseStandIns();
            App.Start("/nosplash");
            bool ended = false;
            // ShowDialog blocks the UI thread until About closes, so the click is queued with
            // BeginInvoke and ended is set only once it returns.
            App.Window.BeginInvoke((Action)(() => { Menu("menuHelpAbout").PerformClick(); ended = true; }));
            // work it once its Load has faded it in and its modal loop idles (an Invoke may run nested in Load's Refresh)
            Form shown = App.WaitForForm(f => f is About);
            bool idle = false;
            EventHandler onIdle = null;
            // The handler removes itself on the first Idle, which marks that the dialog's modal
            // loop is running.
            onIdle = (s, e) => { Application.Idle -= onIdle; idle = true; };
            shown.BeginInvoke((Action)(() => Application.Idle += onIdle));
            App.WaitFor(() => idle && shown.Opacity >= 1.0, "the About box to load");
            SplashWindow logo = null;
            App.Dialog<About>(about =>
            {
                var resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
                Assert.Equal(resources.GetString("labSubTitle.Text"), App.GetField<Label>(about, "labSubTitle").Text);
                Assert.Equal(resources.GetString("labCredName.Text"), App.GetField<Label>(about, "labCredName").Text);
                Assert.NotNull(about.BackgroundImage);
                logo = App.GetField<SplashWindow>(about, "LogoForm");
                Assert.True(logo.Visible);
                Assert.Equal("2.5.9", App.GetField<Label>(logo, "labVersion").Text);
                foreach (string name in new[] { "labWebsiteLink", "lab3DCenterLink" })
                {
                    LinkLabel label = App.GetField<LinkLabel>(about, name);
                    // Each label's first link is clicked through its protected OnLinkClicked.
                    App.Call(label, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(label.Links[0]));
                }
                App.Call(about, "OnKeyPress", new KeyPressEventArgs(' '));
            });
            App.WaitFor(() => ended, "About's ShowDialog to return");
            // Closing About must also hide the logo window it showed.
            Assert.False(logo.Visible);
            // Both labels open their links, but the log order is not fixed, so the lines are
            // sorted before comparing.
            Assert.Equal(new[] { "http://www.3dcenter.org/", "http://www.driverprofiles.example/" }, WaitForLines(BrowserLog, 2).OrderBy(l => l));
            App.Stop();
        }

        // the Help menu's links go to the browser; https is not accepted
        [Fact]
        public void HelpMenuOpensWebLinks()
        {
            App.Reset();
            UseStandIns();
            App.Start("/nosplash");
            App.Invoke(() =>
            {
                // Expected to open nothing: the assertion below expects only the two menu URLs.
                nHancerMain.OpenWebLink("https://x");
                Menu("menuHelpHelp").PerformClick();
                Menu("menuHelp3DCenter").PerformClick();
            });
            Assert.Equal(new[] { "http://www.3dcenter.org/3dtools/nhancer", "http://www.tool-home.example/?dat=d_start" }, WaitForLines(BrowserLog, 2).OrderBy(l => l));
            App.Stop();
        }

        // Tools > GPU information shows the stand-in GPU and saves the text to a file
        [Fact]
        public void GPUInfoShowsStandInGPUAndSaves()
        {
            App.Reset();
            App.Start("/nosplash");
            // A fresh GUID in the name keeps this run from finding a file left by an earlier run.
            string file = App.Home + "/gpuinfo-" + Guid.NewGuid().ToString("N") + ".txt";
            string shown = null;
            bool ended = false;
            App.Window.BeginInvoke((Action)(() => { Menu("menuToolsGPUInfo").PerformClick(); ended = true; }));
            GPUInfoDlg dlg = (GPUInfoDlg)App.WaitForForm(f => f is GPUInfoDlg);
            dlg.Invoke((Action)(() =>
            {
                shown = App.GetField<TextBox>(dlg, "txtInfo").Text;
                // The Save click is queued so this Invoke returns before the save dialog's modal
                // loop blocks the dialog's thread.
                dlg.BeginInvoke((Action)(() => App.GetField<Button>(dlg, "BtnSave").PerformClick()));
            }));
            SaveFileDialog save = App.GetField<SaveFileDialog>(dlg, "saveFileDlg");
            Form saveForm = null;
            // The save dialog's form and controls are private fields; the wait polls until that
            // form exists and is visible.
            App.WaitFor(() => (saveForm = App.GetField<Form>(save, "form")) != null && saveForm.Visible, "the Save dialog");
            saveForm.Invoke((Action)(() =>
            {
                App.GetField<ComboBox>(save, "fileNameComboBox").Text = file;
                App.GetField<Button>(save, "openSaveButton").PerformClick();
            }));
            App.WaitFor(() => File.Exists(file), "the saved GPU information");
            dlg.Invoke((Action)(() => App.GetField<Button>(dlg, "BtnClose").PerformClick()));
            App.WaitFor(() => ended, "the dialog to close");

            Assert.Contains("GeForce 8800 GTX", shown);
            Assert.Contains("Driver version: 186.18", shown);
            Assert.Contains("VBIOS version: ", shown);
            Assert.Contains("Ext. device ID: 0x0191", shown);
            // Line endings and trailing newlines are normalised, so only the text itself has to
            // match.
            Assert.Equal(shown.Replace("\r\n", "\n").TrimEnd('\n'), File.ReadAllText(file).Replace("\r\n", "\n").TrimEnd('\n'));
            App.Stop();
        }

        // Help > check for updates / configure start the updater with /checknow and /configure <window handle>
        [Fact]
        public void UpdateMenusStartUpdater()
        {
            App.Reset();
            UseStandIns();
            App.Start("/nosplash");
            // the updater is looked for beside the program (the test host's folder is not nHancer's)
            App.SetField(App.Window, "updaterModulePath", Path.GetDirectoryName(typeof(nHancerMain).Assembly.Location) + "/updater.exe");
            // The handle is read on the UI thread and kept as a number to build the expected
            // /configure argument.
            long handle = App.Invoke(() => App.Window.Handle.ToInt64());
            App.Invoke(() => Menu("menuHelpCheckUpdate").PerformClick());
            // Waiting for the first line before the second menu click fixes the order of the two
            // lines in the log.
            WaitForLines(UpdaterLog, 1);
            App.Invoke(() => Menu("menuHelpConfigAutoUpdate").PerformClick());
            Assert.Equal(new[] { "/checknow", "/configure " + handle }, WaitForLines(UpdaterLog, 2));
            App.Stop();
        }
        // Help/Texts rules: every Help text is RTF a RichTextBox renders, every help key the window's controls and the
        // AA modes name exists; the Texts the code passes to string.Format take its arguments; the XML error dialog has texts
        [Fact]
        public void HelpAndFormatTextsFitTheirCallers()
        {
            App.Reset();
            App.Start("/nosplash");
            Type help = typeof(nHancerMain).Assembly.GetType("nHancer.Help");
            // Each static string property of the Help class names a key in HelpRM.
            string[] helpKeys = help.GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .Where(p => p.PropertyType == typeof(string)).Select(p => p.Name).ToArray();
            Assert.NotEmpty(helpKeys);
            foreach (string key in helpKeys)
            {
                string rtf = nHancerMain.HelpRM.GetString(key);
                Assert.True(rtf != null && rtf.StartsWith("{\\rtf"), key);
                string text = RtfText(rtf);
                // Rendered text without backslashes or braces shows the RTF parsed fully and did
                // not leak markup.
                Assert.True(text.Trim().Length > 0 && !text.Contains("\\") && !text.Contains("{"), key + ": " + text);
            }

            var used = new System.Collections.Generic.List<string>();
            Action<Control> collect = null;
            // The lambda is declared as null first so it can call itself for child controls;
            // string tags are the help keys the controls show.
            collect = c => { if (c.Tag is string) used.Add((string)c.Tag); foreach (Control child in c.Controls) collect(child); };
            App.Invoke(() => collect(App.Window));
            // Both the mode's help key and its category's key are added for each of the 16 AA
            // types.
            for (int type = 0; type < 16; type++)
                foreach (nHancer.AppData.AntiAliasing mode in nHancer.AppData.AntiAliasing.getModesForType(type))
                    used.AddRange(new[] { "AA_" + mode.ResourceID, "AA_" + mode.CategoryResourceID });
            Assert.Contains("VSync_On", used);
            // Distinct checks each key once; a missing resource gives null.
            Assert.Empty(used.Distinct().Where(key => nHancerMain.HelpRM.GetString(key) == null));

            // key (of Texts, '+' joins keys the caller concatenates) -> the number of arguments its caller passes
            var calls = new System.Collections.Generic.Dictionary<string, int> {
                { "RegPathNotFound", 2 }, { "WritingAppRegistryError+GenericExceptionAdvice", 1 }, { "ReadingGlobalRegistryError+GenericExceptionAdvice", 1 },
                { "WritingGlobalRegistryError+GenericExceptionAdvice", 1 }, { "ReadingRegistryKey+GenericExceptionAdvice", 3 },
                { "WritingRegistryKey+GenericExceptionAdvice", 3 }, { "SettingNotInProfiles", 2 }, { "DescriptionHeaderShadowed", 1 },
                { "DescriptionHeaderCustom", 1 }, { "DescriptionHeaderPreDef", 1 }, { "DuplicateApplication", 1 }, { "ConflictingProfileNameWarning", 1 },
                { "DelAppNotPossiblePreDef163", 1 }, { "DelAppConfirmation", 1 }, { "DelMultipleAppConfirmation", 1 }, { "ResetPreDefProfile163", 1 },
                { "MultipleResetPreDefProfile163", 1 }, { "ConflictingProfileWarning", 1 }, { "DelExeConfirmation", 1 }, { "MultipleProfilesSameExe", 1 },
                { "ProfilesDiffName", 1 }, { "XMLReadError", 2 }, { "NVAPIInitFailed", 1 }, { "RegStorageInitFailed", 1 }, { "WrongDriverVersion", 2 },
                { "BackupNVAppsFailed", 2 }, { "ExecutionError+GenericExceptionAdvice", 3 }, { "ErrorWritingBaseReg", 1 }, { "ErrorWritingAppReg", 1 },
                { "ErrorWritingAppXML", 1 }, { "ErrorWritingExtProfileXML", 1 }, { "ErrorWritingGPUInfo", 1 }, { "ErrorResettingProfiles", 1 },
                { "NoDifferingImportProfiles", 0 }, { "ErrorImporting", 1 }, { "OriginalDisabledProfile", 1 }, { "ServiceWrongVersion", 2 },
                { "ScanStatusDirectory", 1 } };
            Type texts = typeof(nHancerMain).Assembly.GetType("nHancer.Texts");
            foreach (var call in calls)
            {
                // For a key with '+', the texts are joined in the caller's order before
                // formatting, e.g. ReadingRegistryKey followed by GenericExceptionAdvice,
                // formatted with 3 arguments.
                string format = string.Concat(call.Key.Split('+').Select(key =>
                    (string)texts.GetProperty(key, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null)));
                object[] args = Enumerable.Range(0, call.Value).Select(i => (object)("<arg" + i + ">")).ToArray();
                // string.Format throws FormatException when a placeholder's index is not below the
                // argument count, so a text that needs more arguments than its caller passes fails
                // here.
                string result = string.Format(format, args);
                // A text that takes arguments must use at least the first one; zero-argument texts
                // only need to format without error.
                Assert.True(call.Value == 0 || result.Contains("<arg0>"), call.Key + ": " + result);
            }

            var warning = new System.ComponentModel.ComponentResourceManager(typeof(XMLErrorWarning));
            // Each designer text of the XML error dialog must be present and not empty in its
            // resources.
            foreach (string name in new[] { "$this.Text", "lblInfo.Text", "ChkIgnore.Text", "BtnContinue.Text", "BtnCancel.Text" })
                Assert.False(string.IsNullOrEmpty(warning.GetString(name)), name);
            App.Stop();
        }
    }
}
