using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using nHancer;
using nHancer.AppData;
using nHancer.Options;
using Xunit;

namespace nHancerTests
{
    // Start-up, options, outside changes, language, the support service.
    public class AppJobTests
    {
        private static readonly string Exe = typeof(nHancerMain).Assembly.Location;
        private static readonly string LogFile = App.Storage + "\\nHancer.log.txt";
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        // nHancer.exe.config's expert overrides (nHancer.Properties.Settings.Default, internal)
        private static ApplicationSettingsBase Overrides
        {
            // Settings changed here stay in memory for the whole test process and are not saved,
            // so each test that sets one resets them in finally.
            get { return (ApplicationSettingsBase)typeof(nHancerMain).Assembly.GetType("nHancer.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        private static void ResetOverrides()
        {
            Overrides["ForceSLI"] = false;
            Overrides["DisableNVDetection"] = false;
            Overrides["ForceHardwareID"] = "";
            // 0u, not 0: the setting holds a uint, and a value of another type is refused.
            Overrides["ForceDriverVersion"] = 0u;
        }

        private static object UserValue(string key, string name)
        {
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
                return k == null ? null : k.GetValue(name);
        }

        // a driver below 182.00 stops the start with the WrongDriverVersion message: no window
        [Fact]
        public void OldDriverStopsTheStart()
        {
            App.Reset();
            // 18122 reads as version 181.22, below 182.00.
            Overrides["ForceDriverVersion"] = 18122u;
            try
            {
                // Start blocks until the window loads or nHancer ends, and here it ends only after
                // the message box is answered, so it runs on another thread.
                Task<nHancerMain> start = Task.Run(() => App.Start("/nosplash"));
                string text = App.AnswerMessageBox(DialogResult.OK);
                Assert.Contains("Installed: 181.22", text);
                // Result waits for Start to return, after the refused run ended.
                Assert.Null(start.Result.MainWindow);
                Assert.False(App.Running);
            }
            finally
            {
                ResetOverrides();
            }
        }

        // a second nHancer.exe finds the running one, wakes it and exits; the hidden (tray) window comes back
        [Fact]
        public void SecondStartWakesTheRunningInstance()
        {
            App.Reset();
            // second stays null until started, so the finally can tell.
            Process first = StartExe(null, "/nosplash", "/tray"), second = null;
            try
            {
                App.WaitFor(() => X11.NHancerWindow() != null, "the first nHancer's window");
                // Gives the tray start time to settle before the window is checked hidden.
                Thread.Sleep(2000);
                // Assert.False fails on null as well: the window must exist and not be viewable.
                Assert.False(X11.NHancerWindow(), "tray start: the window is hidden");
                second = StartExe(null, "/nosplash");
                // WaitForExit(20000) gives false if the process still runs after 20 s.
                Assert.True(second.WaitForExit(20000), "the second nHancer ends by itself");
                Assert.Equal(0, second.ExitCode);
                App.WaitFor(() => X11.NHancerWindow() == true, "the first window to show", 10);
                Assert.False(first.HasExited);
            }
            finally
            {
                // Kills whatever still runs, so no nHancer outlives the test.
                foreach (Process p in new[] { first, second }.Where(p => p != null && !p.HasExited))
                    p.Kill();
            }
        }

        // nHancer.exe in a process of its own; with ipc, as the user nobody (no administrator rights) with the support
        // service's TMPDIR, a HOME of its own there, a copy of the X display's cookie and of the program folder (ipc/bin)
        private static Process StartExe(string ipc, params string[] args)
        {
            // The exe path is quoted for spaces.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + (ipc == null ? Exe : ipc + "/bin/nHancer.exe") + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(App.System32NVApps),
            };
            if (ipc != null)
            {
                // 65534 for user and group (nobody here), with its supplementary groups dropped,
                // so it has no administrator rights.
                start.Arguments = "--reuid=65534 --regid=65534 --clear-groups mono " + start.Arguments;
                start.FileName = "setpriv";
                // The same TMPDIR as the service's, where its pipe lies.
                start.EnvironmentVariables["TMPDIR"] = ipc;
                start.EnvironmentVariables["HOME"] = ipc + "/home";
                // The copied cookie, readable by nobody, admits it to the X display.
                start.EnvironmentVariables["XAUTHORITY"] = ipc + "/Xauthority";
            }
            return Process.Start(start);
        }

        // autostart writes the Run value and turns tray mode on; a /tray start (log-on) stays in the tray;
        // tray mode off also ends autostart; the splash option is stored
        [Fact]
        public void AutoStartTrayModeAndSplashOptions()
        {
            App.Reset();
            App.Start("/nosplash");
            App.PerformClick("menuToolsAutoStart");
            // The Run value quotes the exe path and adds /tray, so a log-on start goes to the
            // tray.
            Assert.Equal("\"" + Exe + "\" /tray", UserValue(RunKey, "nHancer"));
            Assert.True(App.Invoke(() => App.Control<MenuItem>("menuToolsTrayMode").Checked && App.Control<MenuItem>("menuTrayAutoStart").Checked
                && App.Control<NotifyIcon>("SysTrayIconMain").Visible));
            App.PerformClick("menuToolsSplashScreen");
            // One click turns the splash off from the fresh default, stored as 0.
            Assert.Equal(0, UserValue(@"Software\nHancer", "SplashScreen"));
            App.Stop();

            // /tray, as the Run value starts it.
            App.Start("/tray");
            App.WaitFor(() => !App.Invoke(() => App.Window.Visible), "the window to hide in the tray");
            Assert.True(App.Invoke(() => App.Control<NotifyIcon>("SysTrayIconMain").Visible && App.Control<MenuItem>("menuToolsAutoStart").Checked
                && !App.Control<MenuItem>("menuToolsSplashScreen").Checked));
            App.PerformClick("menuToolsTrayMode");
            // Turning tray mode off deletes the Run value.
            Assert.Null(UserValue(RunKey, "nHancer"));
            Assert.False(App.Invoke(() => App.Control<MenuItem>("menuToolsAutoStart").Checked || App.Control<MenuItem>("menuToolsTrayMode").Checked
                || App.Control<NotifyIcon>("SysTrayIconMain").Visible));
            Assert.Equal(0, UserValue(@"Software\nHancer", "AutoStart"));
            App.Stop();
        }

        // Quit stores the window bounds and the options; the next start uses them
        [Fact]
        public void QuitSavesWindowBoundsAndOptions()
        {
            App.Reset();
            App.Start("/nosplash");
            // 780x670: the size on a fresh install with no saved position.
            Assert.Equal(new Size(780, 670), App.Invoke(() => App.Window.Size));
            Rectangle bounds = new Rectangle(40, 30, 820, 700);
            App.Invoke(() => App.Window.Bounds = bounds);
            App.PerformClick("menuOptAdvancedMode");
            App.PerformClick("menuToolsTrayMode");
            App.PerformClick("menuItemQuit");
            App.WaitFor(() => !App.Running, "nHancer to quit");

            nHancerMain main = App.Start("/nosplash");
            Assert.Equal(bounds, App.Invoke(() => App.Window.Bounds));
            Assert.True(main.Options.AdvancedMode && main.Options.TrayMode);
            Assert.True(App.Invoke(() => App.Control<MenuItem>("menuOptAdvancedMode").Checked && App.Control<MenuItem>("menuToolsTrayMode").Checked));
            App.Stop();
        }

        // ForceSLI, ForceHardwareID, and DisableNVDetection with ForceDriverVersion: a start without NVAPI
        [Fact]
        public void ConfigOverridesReplaceTheDetection()
        {
            App.Reset();
            // a fresh process: no driver key left open by an earlier run in this test process
            typeof(nHancer.Registry.RegistryStorage).GetField("baseKey", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            Overrides["ForceSLI"] = true;
            Overrides["DisableNVDetection"] = true;
            // The hex string 0400 gives HardwareID 0x400 (1024).
            Overrides["ForceHardwareID"] = "0400";
            // 18618 is 186.18, not below 182.00, so the start goes on, without NVAPI.
            Overrides["ForceDriverVersion"] = 18618u;
            try
            {
                nHancerMain main = App.Start("/nosplash", "/log");
                Assert.True(App.Running);
                Assert.Null(main.NvAPI);
                Assert.Equal(18618u, main.GeForceDriverVersion);
                Assert.Equal(0x400u, main.HardwareID);
                Assert.True(main.SLIEnabled && main.SLICapable);
                Assert.Equal(nHancerMain.TextRM.GetString("SLIEnabled"), App.Invoke(() => App.Control<Label>("labSLIDetect2").Text));
                Assert.True(App.Invoke(() => App.Control<MenuItem>("menuTraySLIGraph").Enabled));
                App.Stop();
                // The spacing, two blanks between fields, is matched exactly.
                Assert.Contains("nHancer.exe.settings: forceSLI: True  forceDX10SLI: False  ForceSingle: False  DisableNVDetection: True"
                    + "  ForceHardwareID: 0400  ForceDriverVersion: 18618", File.ReadAllText(LogFile, Encoding.Unicode));
            }
            finally
            {
                ResetOverrides();
            }
        }

        // a global value written from outside (another process's write reaches the key's values.xml) shows in
        // the window, also after a profile's last exe was removed (its values deleted); a rewritten ProgramData nvapps.xml
        // with a new profile shows in the list, ExtendedProfile.xml is rewritten
        [Fact]
        public void FollowsOutsideChanges()
        {
            App.Reset();
            App.Start("/nosplash");
            ProfileJobTests.SelectProfile("Doom 3");
            App.Invoke(() => App.Control<ListBox>("LstExecutables").SelectedItem = "doom3.exe");
            App.ClickLater("BtnRemoveExe_Click");
            App.AnswerMessageBox(DialogResult.Yes);
            Thread.Sleep(1000);
            RadioButton[] vsync = App.Control<RadioButton[]>("rdButtonsVSync");
            Assert.True(App.Invoke(() => vsync[1].Checked));
            // Mono keeps each key as MONO_REGISTRY_PATH/LocalMachine/<key path in lower case, /
            // for \>/values.xml, e.g.
            // .../system/currentcontrolset/control/video/{d0a2...}/0000/values.xml.
            string values = Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"), "LocalMachine", App.VideoKey.Replace('\\', '/').ToLowerInvariant(), "values.xml");
            // Four bytes in the machine's byte order, in base64, as the bytearray values in that
            // file are written.
            string on = Convert.ToBase64String(BitConverter.GetBytes(0x47814940u));
            // Only the text of the D3D_60461791 element is replaced; ${1}, not $1, keeps the group
            // number apart from the base64 text that follows it.
            File.WriteAllText(values, Regex.Replace(File.ReadAllText(values), "(name=\"D3D_60461791\"\\s+type=\"bytearray\">)[^<]*", "${1}" + on));
            // 3 s is ample: the watcher re-reads the key every 250 ms.
            App.WaitFor(() => App.Invoke(() => vsync[2].Checked), "the VSync radio to follow the registry", 3);

            string extended = App.Storage + "\\ExtendedProfile.xml";
            DateTime written = File.GetLastWriteTimeUtc(extended);
            // More than a second, so the rewrite gets a later time stamp even where file times
            // have one-second resolution.
            Thread.Sleep(1100);
            // Zed is added to the ProgramData copy only.
            File.WriteAllText(App.ProgramDataNVApps, File.ReadAllText(App.System32NVApps).Replace("</PROFILESET>",
                "<PROFILE Label=\"Zed\"><APPLICATION Label=\"zed.exe\"/></PROFILE></PROFILESET>"));
            App.WaitFor(() => App.Invoke(() => App.Control<ListView>("LstProfiles").Items.Cast<ListViewItem>().Any(i => i.Text == "Zed")), "Zed in the list", 5);
            Assert.Contains(App.Main.ApplicationList.Cast<AppDefinition>(), app => app.AppName == "Zed");
            Assert.True(File.GetLastWriteTimeUtc(extended) > written, "ExtendedProfile.xml rewritten");
            App.Stop();
        }

        // /log writes the start-up lines in order (UTF-16), then a global change and the watcher's echo; no /log, no file
        [Fact]
        public void LogWritesStartUpLinesOnlyWithSwitch()
        {
            App.Reset();
            App.Start("/nosplash", "/log");
            App.Invoke(() => App.Control<RadioButton[]>("rdButtonsVSync")[2].PerformClick());
            // Waits for the watcher to handle nHancer's own write before stopping, so its lines
            // are in the log.
            App.WaitFor(() => File.ReadAllText(LogFile, Encoding.Unicode).Contains("Timer reenabled!!!"), "the watcher's re-enable line", 5);
            App.Stop();
            byte[] bytes = File.ReadAllBytes(LogFile);
            // FF FE: the UTF-16 little-endian byte order mark.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, bytes.Take(2));
            string log = Encoding.Unicode.GetString(bytes);
            Assert.DoesNotContain("Registry Change handled!!!", log); // nHancer's own write is not taken for an outside change
            // Each line is searched from where the previous one was found, so they must appear in
            // this order, each right after a ": ".
            int at = 0;
            foreach (string line in new[] { "Starting nHancer. SuppressSplash: True  Tray: False", "nHancer.exe.settings: forceSLI: False",
                "Initializing remoting...", "Checking for already running nHancer process.", "Querying nvapi.dll", "Initializing Registry",
                "Detected Driver Version: 18618", "Creating Main Window", "Activating registry Watcher", "Starting application",
                "ActiveSettingChangedEvent Sent!", "Registry Change!!!", "Timer reenabled!!!", "Shutting down nHancer" })
            {
                int found = log.IndexOf(": " + line, at, StringComparison.Ordinal);
                Assert.True(found >= 0, "in order after " + at + ": " + line + "\n" + log);
                at = found;
            }

            // Reset deletes the log with nHancer's other files, so a file now could only come from
            // this start.
            App.Reset();
            App.Start("/nosplash");
            App.Stop();
            Assert.False(File.Exists(LogFile));
        }

        // Tools -> Language -> Deutsch stores the language and restarts nHancer in-process (Main's loop, the same
        // arguments): the new run takes the restart branch (no splash, /tray dropped) in the German UI culture, at the same place
        [Fact]
        public void LanguageSwitchRestartsInProcess()
        {
            App.Reset();
            App.Start("/tray");
            App.WaitFor(() => !Application.OpenForms.Cast<Form>().Any(f => f is nHancer.UI.SplashWindow && f.Visible), "the splash to close", 15);
            Rectangle bounds = App.Invoke(() => App.Window.Bounds);
            nHancerMain first = App.Main;
            // The switch ends this run by itself; App.Stop is not used.
            App.PerformClick("menuToolsLangDE");
            App.WaitFor(() => !App.Running, "the first run to end");
            Assert.Equal("de", UserValue(@"Software\nHancer", "Language"));
            // restart is still set after the run ended: Main's loop starts again.
            Assert.True((bool)typeof(nHancerMain).GetField("restart", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null));

            App.Start("/tray"); // Main's do/while: the same arguments again
            Assert.True(App.Invoke(() => App.Window.Visible), "shown, not in the tray");
            Assert.NotSame(first, App.Main);
            // The new run clears the flag, so the loop ends after it.
            Assert.False((bool)typeof(nHancerMain).GetField("restart", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null));
            Assert.False(Application.OpenForms.Cast<Form>().Any(f => f is nHancer.UI.SplashWindow), "no splash on a restart");
            using (ExecutionContext.SuppressFlow()) // Mono's Invoke would run it in the caller's culture
                Assert.Equal("de", App.Invoke(() => Thread.CurrentThread.CurrentUICulture.Name));
            Assert.True(App.Invoke(() => App.Control<MenuItem>("menuToolsLangDE").Checked && !App.Control<MenuItem>("menuToolsLangAuto").Checked));
            Assert.Equal(bounds, App.Invoke(() => App.Window.Bounds));
            App.Stop();
        }

        // CreateMainWnd: a saved position off the screen's top/left keeps only the size (centred); a size of at most
        // 100x50 is ignored (780x670, centred)
        [Fact]
        public void SavedWindowPositionRules()
        {
            // First: left -20 is off the screen, so only 900x700 is kept. Second: width 100 is
            // within the 100x50 limit, so the default 780x670 is used.
            foreach (var saved in new[] { new { Pos = "-20, 40, 900, 700", Size = new Size(900, 700) }, new { Pos = "30, 40, 100, 600", Size = new Size(780, 670) } })
            {
                App.Reset();
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\nHancer"))
                    key.SetValue("MainWindowPos", saved.Pos);
                App.Start("/nosplash");
                Rectangle bounds = App.Invoke(() => App.Window.Bounds), screen = Screen.PrimaryScreen.WorkingArea;
                Assert.Equal(saved.Size, bounds.Size);
                // Centred to within 2 px either way, which allows for halving odd sizes.
                Assert.InRange(bounds.Left + bounds.Width / 2 - (screen.Left + screen.Width / 2), -2, 2);
                Assert.InRange(bounds.Top + bounds.Height / 2 - (screen.Top + screen.Height / 2), -2, 2);
                App.Stop();
            }
        }

        // Tray mode: closing the window only hides it (nHancer keeps running); the tray's "Show window" brings it back,
        // also from minimised
        [Fact]
        public void TrayModeCloseHidesAndShowWindowRestores()
        {
            App.Reset();
            App.Start("/nosplash");
            App.PerformClick("menuToolsTrayMode");
            App.Invoke(() => App.Window.Close());
            Assert.False(App.Invoke(() => App.Window.Visible));
            Assert.True(App.Running);
            App.PerformClick("menuTrayShowWin");
            Assert.True(App.Invoke(() => App.Window.Visible));
            App.Invoke(() => App.Window.WindowState = FormWindowState.Minimized);
            App.PerformClick("menuTrayShowWin");
            Assert.Equal(FormWindowState.Normal, App.Invoke(() => App.Window.WindowState));
            App.PerformClick("menuTrayQuit");
            App.WaitFor(() => !App.Running, "Quit to end nHancer");
        }

        // nHancer run without administrator rights (as nobody) uses the support service over IPC: its log
        // says so, and a second start wakes the first, hidden one through the service's Wakeup
        [Fact]
        public void SupportServiceAnswersOverIpc()
        {
            App.Reset();
            // Inside the temporary tree above HOME, beside it.
            string tmp = Path.GetDirectoryName(App.Home) + "/ipc";
            Directory.CreateDirectory(tmp);
            File.Copy(Environment.GetEnvironmentVariable("XAUTHORITY"), tmp + "/Xauthority", true);
            Process.Start("cp", "-rT \"" + Path.GetDirectoryName(Exe) + "\" " + tmp + "/bin").WaitForExit(); // the checkout may lie where nobody cannot enter
            // a desktop shortcut to crysis.exe, in a game folder with a sub folder nobody cannot read
            string game = tmp + "/home/Games/Crysis";
            Directory.CreateDirectory(game + "/locked");
            File.WriteAllText(game + "/crysis.exe", "MZ");
            Directory.CreateDirectory(tmp + "/home/Desktop");
            File.WriteAllBytes(tmp + "/home/Desktop/Crysis.lnk", ShellJobTests.ShellLink(game + "/crysis.exe"));
            // a+rwX gives nobody read and write everywhere and search on folders, without making
            // plain files executable.
            Process.Start("chmod", "-R a+rwX " + tmp).WaitForExit();
            // After the recursive chmod, which would otherwise undo it: locked stays closed to
            // nobody, so the scan must get past a folder it cannot read.
            Process.Start("chmod", "700 \"" + game + "/locked\"").WaitForExit();
            ProcessStartInfo service = new ProcessStartInfo("mono", "\"" + Path.GetDirectoryName(Exe) + "/nHancerService.exe\"") { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(App.System32NVApps) };
            service.EnvironmentVariables["TMPDIR"] = tmp;
            Process svc = Process.Start(service), first = null, second = null;
            try
            {
                // The service's pipe file in TMPDIR shows it is listening.
                App.WaitFor(() => File.Exists(tmp + "/nHancerPipe"), "the service's pipe", 15);
                first = StartExe(tmp, "/nosplash", "/tray", "/log");
                // nobody's HOME is ipc/home, so nHancer's files lie under its .config, with the
                // same backslash in their names as Storage gives.
                string log = tmp + "/home/.config/nHancer/\\nHancer.log.txt";
                App.WaitFor(() => File.Exists(log) && File.ReadAllText(log, Encoding.Unicode).Contains("Service initialized and using!"), "nHancer to use the service");
                string extended = tmp + "/home/.config/nHancer/\\ExtendedProfile.xml";
                // Within one Crysis PROFILE element, never reaching past its </PROFILE>.
                App.WaitFor(() => File.Exists(extended) && Regex.IsMatch(File.ReadAllText(extended),
                    "<PROFILE Label=\"Crysis\">(?:(?!</PROFILE>)[\\s\\S])*<FoundOnSystem>True</FoundOnSystem>"), "the scan to find crysis.exe");
                App.WaitFor(() => X11.NHancerWindow() != null, "the first nHancer's window");
                Thread.Sleep(2000);
                second = StartExe(tmp, "/nosplash");
                Assert.True(second.WaitForExit(20000), "the second nHancer ends by itself");
                App.WaitFor(() => X11.NHancerWindow() == true, "the first window to show", 10);
            }
            finally
            {
                foreach (Process p in new[] { svc, first, second }.Where(p => p != null && !p.HasExited))
                    p.Kill();
            }
        }
    }

    // The X server's view of nHancer's top-level window (for a nHancer run in another process)
    internal static class X11
    {
        [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11.so.6")] private static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out uint count);
        [DllImport("libX11.so.6")] private static extern int XFetchName(IntPtr display, IntPtr w, out IntPtr name);
        [DllImport("libX11.so.6")] private static extern int XGetWindowAttributes(IntPtr display, IntPtr w, byte[] attributes);
        [DllImport("libX11.so.6")] private static extern int XFree(IntPtr data);

        // null: no window named "nHancer"; else whether one is viewable (XWindowAttributes.map_state == IsViewable)
        public static bool? NHancerWindow()
        {
            // IntPtr.Zero: the display named by DISPLAY.
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            try
            {
                IntPtr root, parent, children;
                uint count;
                // Only the root's direct children, the top-level windows, are looked at.
                XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
                bool? found = null;
                for (int i = 0; i < count; i++)
                {
                    IntPtr w = Marshal.ReadIntPtr(children, i * IntPtr.Size), name;
                    // Zero or a null name: the window has no name.
                    if (XFetchName(display, w, out name) == 0 || name == IntPtr.Zero)
                        continue;
                    string title = Marshal.PtrToStringAnsi(name);
                    XFree(name);
                    // 256 bytes cover XWindowAttributes; offset 92 is map_state in its 64-bit
                    // layout, and 2 is IsViewable.
                    byte[] attributes = new byte[256];
                    XGetWindowAttributes(display, w, attributes);
                    // Several windows of that name give true when any one is viewable.
                    if (title == "nHancer")
                        found = (found ?? false) || BitConverter.ToInt32(attributes, 92) == 2;
                }
                if (children != IntPtr.Zero)
                    XFree(children);
                return found;
            }
            finally
            {
                XCloseDisplay(display);
            }
        }
    }
}
