using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using nHancer;
using nHancer.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace nHancerTests
{
    // Runs nHancer in the test process as nHancerMain.Main does, on the stand-ins of stubs/: setup-driver.sh installs
    // the driver into the temporary HOME, registry and common application data of test.runsettings. The test answers
    // message boxes and dialogs, and works the controls of the main window on its UI thread.
    public static class App
    {
        public static readonly string Home = Environment.GetEnvironmentVariable("HOME");
        public static readonly string System32NVApps = Home + "/.windows/system32/\\nvapps.xml";
        public static readonly string ProgramDataNVApps = Environment.GetEnvironmentVariable("COMMON_APPDATA") + "\\NVIDIA\\nvapps.xml";
        public static readonly string Storage = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/nHancer/";
        public const string VideoKey = @"System\CurrentControlSet\Control\Video\{D0A2F3C1-7E45-4B8A-9F21-3C6E8B1D0A57}\0000";
        /// <summary>
        /// Four folders up from the test assembly, where stubs/setup-driver.sh lies.
        /// </summary>
        public static readonly string Repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(App).Assembly.Location), "../../../.."));

        private static Dictionary<string, object> seededValues;
        private static Thread uiThread;

        public static nHancerMain Main { get; private set; }
        public static MainWnd Window { get { return Main.MainWindow; } }

        // A fresh installation: the seeded driver key and files, no options and no files of nHancer's own.
        public static void Reset()
        {
            Stop();
            // Only the first Reset in a process wipes the whole temporary tree above HOME; later
            // ones keep it and clear just the files below.
            if (seededValues == null)
            {
                if (Directory.Exists(Path.GetDirectoryName(Home)))
                    Directory.Delete(Path.GetDirectoryName(Home), true);
                Directory.CreateDirectory(Storage);
            }
            foreach (string file in new[] { System32NVApps, ProgramDataNVApps })
                File.Delete(file);
            foreach (string file in Directory.GetFiles(Storage))
                File.Delete(file);
            Process setup = Process.Start(new ProcessStartInfo("sh", Repo + "/stubs/setup-driver.sh") { UseShellExecute = false });
            setup.WaitForExit();
            Assert.Equal(0, setup.ExitCode);
            using (RegistryKey video = Registry.LocalMachine.OpenSubKey(VideoKey, true))
            {
                // The values as the script first wrote them, kept for every later Reset of this
                // process.
                if (seededValues == null)
                    seededValues = video.GetValueNames().ToDictionary(name => name, name => video.GetValue(name));
                // The script rewrites the key's file, but while this process has the key open Mono
                // keeps serving its in-memory copy; deleting and setting the values through the
                // API brings that copy, and nHancer's handles, back to the seed.
                foreach (string name in video.GetValueNames())
                    video.DeleteValue(name);
                // Every seeded value is written back as Binary, so the seed may hold byte arrays
                // only.
                foreach (KeyValuePair<string, object> value in seededValues)
                    video.SetValue(value.Key, value.Value, RegistryValueKind.Binary);
            }
            // false: a key that is not there is no error.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\nHancer", false);
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\Microsoft\Windows\CurrentVersion\Run", false);
        }

        // Edits the driver's two nvapps.xml copies (after Reset), as a driver with other profiles has them.
        public static void EditDriverNVApps(string find, string replacement)
        {
            foreach (string file in new[] { System32NVApps, ProgramDataNVApps })
                File.WriteAllText(file, File.ReadAllText(file).Replace(find, replacement));
        }

        // Starts nHancer with these switches and waits until its window has loaded the profiles (or nHancer ended).
        public static nHancerMain Start(params string[] args)
        {
            Stop();
            Environment.CurrentDirectory = Path.GetDirectoryName(System32NVApps);
            nHancerMain main = Main = new nHancerMain();
            // The static still holds the previous Start's object otherwise; it must name this
            // run's instance before Run.
            typeof(nHancerMain).GetField("singleInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, main);
            SetField(main, "nvAppsFilename_ProgramData", ProgramDataNVApps);
            // the service classes, in-process, serve the same ProgramData nvapps.xml
            ((string[])typeof(nHancerServiceRemoting.FileSvc).GetField("nvAppsFiles", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))[1] = ProgramDataNVApps;
            // The invoke control is made first, on this thread, so BackgroundWorker completions
            // land on this run's UI thread.
            uiThread = new Thread(() => { NewInvokeControl(); main.Run(args); });
            // WinForms wants an STA thread for its dialogs.
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
            // the window has loaded when the scan that ends its Load handler is through
            WaitFor(() => !uiThread.IsAlive || (main.MainWindow != null && main.MainWindow.AppScanner.Scanned
                && !GetField<System.ComponentModel.BackgroundWorker>(main.MainWindow, "BackWorkerScan").IsBusy), "the main window");
            // A start refused before its window also ends the wait above, so this runs only while
            // nHancer runs: an empty Invoke returns once the UI thread has worked off what loading
            // queued.
            if (Running)
                Invoke(() => { });
            return main;
        }

        public static bool Running { get { return uiThread != null && uiThread.IsAlive; } }

        // Quits nHancer as the Quit menu does and waits for Run to return.
        public static void Stop()
        {
            if (!Running)
                return;
            // Modal dialogs are cancelled first: their nested loops must end before Run can
            // return.
            foreach (Form form in OpenForms().Where(f => f.Modal))
                form.BeginInvoke((Action)(() => form.DialogResult = DialogResult.Cancel));
            // No window or no handle yet: only the cancelled dialogs can end the run.
            if (Window != null && Window.IsHandleCreated)
                Window.BeginInvoke((Action)(() => Window.Shutdown()));
            // Throws after 30 s if the UI thread is still alive.
            WaitFor(() => !uiThread.IsAlive, "nHancer to end");
        }

        public static T Invoke<T>(Func<T> func)
        {
            return (T)Window.Invoke(func);
        }

        public static void Invoke(Action action)
        {
            Window.Invoke(action);
        }

        // Runs a handler of the main window on its UI thread, by name, as its control's event does.
        public static void Click(string handler, object sender = null)
        {
            // The handler must take (object, EventArgs); an exception it throws comes back through
            // Invoke to the test.
            Invoke(() => Call(Window, handler, sender, EventArgs.Empty));
        }

        // As Click, without waiting: for handlers that open a modal dialog.
        public static void ClickLater(string handler, object sender = null)
        {
            Window.BeginInvoke((Action)(() => Call(Window, handler, sender, EventArgs.Empty)));
        }

        // Waits for a message box, answers it and returns its text.
        public static string AnswerMessageBox(DialogResult answer)
        {
            // Mono's message box is a form of its own type; its text comes from a private field.
            Form box = WaitForForm(f => f.GetType().Name == "MessageBoxForm");
            string text = GetField<string>(box, "msgbox_text");
            box.Invoke((Action)(() => box.DialogResult = answer));
            // Waiting for the close keeps the next wait from finding this same box.
            WaitFor(() => !box.Visible, "the message box to close");
            return text;
        }

        // Waits for a dialog of type T, works it on the UI thread and waits until it is closed.
        public static T Dialog<T>(Action<T> work) where T : Form
        {
            T dialog = (T)WaitForForm(f => f is T);
            dialog.Invoke(work, dialog);
            WaitFor(() => !dialog.Visible, "the dialog to close");
            return dialog;
        }

        public static Form WaitForForm(Func<Form, bool> match)
        {
            Form found = null;
            WaitFor(() => (found = OpenForms().FirstOrDefault(f => f.Visible && match(f))) != null, "a dialog");
            return found;
        }

        private static Form[] OpenForms()
        {
            // Application.OpenForms throws when a form opens or closes on another thread during
            // the enumeration; the empty list lets the caller poll again.
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        public static void WaitFor(Func<bool> condition, string what, int seconds = 30)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                // The timeout message lists the open forms and any message box texts, to show what
                // nHancer is waiting on.
                if (watch.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("waited in vain for " + what + "; open: " + string.Join(" | ", OpenForms().Select(f =>
                        f.GetType().Name + " " + f.Text + " " + (f.GetType().Name == "MessageBoxForm" ? GetField<string>(f, "msgbox_text") : ""))));
                Thread.Sleep(50);
            }
        }

        public static object Call(object target, string method, params object[] args)
        {
            // An overloaded name throws AmbiguousMatchException; a private method of a base class
            // is not found.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static T GetField<T>(object target, string name)
        {
            return (T)Field(target.GetType(), name).GetValue(target);
        }

        public static void SetField(object target, string name, object value)
        {
            Field(target.GetType(), name).SetValue(target, value);
        }

        private static FieldInfo Field(Type type, string name)
        {
            // Walks up the base types: GetField does not return private fields declared by a base
            // class, such as those of FileDialog.
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return field;
            }
            throw new MissingFieldException(name);
        }

        // Mono posts every WindowsFormsSynchronizationContext callback (e.g. BackgroundWorker completion) through one
        // static control, made on the first UI thread: a later Start's UI thread needs a control of its own.
        private static void NewInvokeControl()
        {
            // Absent on a Mono without this field: nothing to replace.
            FieldInfo field = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.Static | BindingFlags.NonPublic);
            if (field == null)
                return;
            Control control = new Control();
            // The handle is created now, on this thread, so posted callbacks run here.
            control.CreateControl();
            field.SetValue(null, control);
        }

        // Waits for this file dialog of the main window (a field of MainWnd), types the file name (listed: clicks the file
        // of that name in the dialog's list, as it opened) and presses Open/Save.
        public static void AnswerFileDialog(string dialogField, string fileName, bool listed = false)
        {
            // form, mwfFileView, fileNameComboBox and openSaveButton are private fields of Mono's
            // FileDialog.
            FileDialog dialog = GetField<FileDialog>(Window, dialogField);
            Form form = null;
            WaitFor(() => (form = GetField<Form>(dialog, "form")) != null && form.Visible, "the file dialog " + dialogField);
            form.Invoke((Action)(() =>
            {
                // Single throws unless exactly one listed item has that text.
                if (listed)
                    GetField<ListView>(dialog, "mwfFileView").Items.Cast<ListViewItem>().Single(item => item.Text == fileName).Selected = true;
                else
                    GetField<ComboBox>(dialog, "fileNameComboBox").Text = fileName;
                GetField<Button>(dialog, "openSaveButton").PerformClick();
            }));
            WaitFor(() => !form.Visible, "the file dialog to close");
        }

        // A control (or control array) of the main window, by its field name.
        public static T Control<T>(string name)
        {
            return GetField<T>(Window, name);
        }

        // Clicks a menu item of the main window as a user does.
        public static void PerformClick(string menuItem)
        {
            Invoke(() => Control<MenuItem>(menuItem).PerformClick());
        }

        // A registry value of the driver key, as nHancer reads it. Opened writable: Mono drops its in-memory copy of a
        // key for all open handles when a read-only handle is closed, which would break nHancer's own handle.
        public static byte[] DriverValue(string name)
        {
            using (RegistryKey video = Registry.LocalMachine.OpenSubKey(VideoKey, true))
                return video.GetValue(name) as byte[];
        }

        public static uint DriverUInt(string name)
        {
            // The first four bytes in the machine's byte order; a missing value (null) or one
            // shorter than four bytes throws.
            return BitConverter.ToUInt32(DriverValue(name), 0);
        }
    }
}
