using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Management;
using nHancer.AppData;

namespace nHancer.Scanner {
    /// <summary>
    /// Finds installed programs. It collects install folders from the Game Explorer and from
    /// shortcut targets, then indexes every .exe under them by upper-case file name. rescanSystem
    /// only starts the worker; the scan work itself is scannerWorker, running on the
    /// BackgroundWorker given to the constructor.
    /// </summary>
    public class ApplicationScanner {
        // Windows Shell function
        [DllImport("shell32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool SHGetSpecialFolderPath(
            int hwndOwner,
            StringBuilder lpszPath,
            int nFolder,
            bool fCreate);

        // Deprecated from Windows Vista onwards, because of Junction Points (see http://msdn.microsoft.com/en-us/library/bb762494.aspx)
        private string userStartMenu = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);
        // Windows Shell constants
        private const int CSIDL_COMMON_STARTMENU = 0x16;
        /// <summary>
        /// GetSpecialPath has to be static because field initialisers cannot call instance methods.
        /// </summary>
        private string globalStartMenu = GetSpecialPath(CSIDL_COMMON_STARTMENU);
        // Deprecated from Windows Vista onwards, because of Junction Points (see http://msdn.microsoft.com/en-us/library/bb762494.aspx)
        private string userDesktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        // Windows Shell constants
        private const int CSIDL_COMMON_DESKTOPDIRECTORY = 0x19;
        private string globalDesktop = GetSpecialPath(CSIDL_COMMON_DESKTOPDIRECTORY);
        // Internet Explorer's QuickLaunch Directory
        private string quickLaunch = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Microsoft\Internet Explorer\Quick Launch";
        // Windows system directory
        private string systemDir = Environment.GetFolderPath(Environment.SpecialFolder.System);

        // nHancer instance
        private nHancerMain mainInst;
        // All path are put on this list and only added if wanted
        private SortedList<string, string> scanDirectories;
        // found .exes
        private Dictionary<string, LinkedList<string>> exeSet;
        // Background worker for thread saftey
        private BackgroundWorker backWorker;
        // status flag
        private bool scanned;
        // accesor
        public bool Scanned {
            get {
                return scanned;
            }
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="backWorker">background worker running the scan</param>
        public ApplicationScanner(BackgroundWorker backWorker) {
            this.backWorker = backWorker;
            mainInst = nHancerMain.GetInstance();
            scanned = false;
       }

        /// <summary>
        /// A request made while the worker is busy is dropped, not queued. FoundOnSystemNew is
        /// cleared for every known application before the worker starts.
        /// </summary>
        public void rescanSystem() {
            if (backWorker.IsBusy) return;
            foreach (AppDefinition app in mainInst.ApplicationList)
                app.FoundOnSystemNew = false;
            backWorker.RunWorkerAsync();
        }

        /// <summary>
        /// start scanning
        /// </summary>
        internal void scannerWorker() {
            // Scanned stays false until the whole pass has finished. Both collections are
            // replaced, so a rescan never keeps results from the previous one.
            scanned = false;
            scanDirectories = new SortedList<string, string>();
            exeSet = new Dictionary<string, LinkedList<string>>();
            backWorker.ReportProgress(0, Texts.ScanStatusGameExplorer);
            // Order matters. The Game Explorer and the shortcut folders only collect directories,
            // and scanDirectoriesForExes must run after all of them. Progress goes 0, then 2, then
            // 5 to 100 across the directories.
            scanGameExplorer();
            backWorker.ReportProgress(2, Texts.ScanStatusStartMenu);
            scanShortcutDir(quickLaunch);
            scanShortcutDir(userStartMenu);
            scanShortcutDir(globalStartMenu);
            scanShortcutDir(userDesktop);
            scanShortcutDir(globalDesktop);
            scanDirectoriesForExes(true);
            // that's it
            scanned = true;
        }

        /// <summary>
        /// Needs a finished scan first, since exeSet is only created by scannerWorker. The exe
        /// argument may be a relative path with either slash, and it matches any found path ending
        /// in it: "bin/Game.exe" matches "C:\GAMES\X\BIN\GAME.EXE". The launcher is only tested
        /// against paths that share the exe's file name.
        /// </summary>
        public bool exeInSystem(string exe, string launcher) {
            exe = exe.ToUpperInvariant();
            exe = exe.Replace('/', '\\');
            string fileName = Path.GetFileName(exe);
            LinkedList<string> exePaths;
            if (exeSet.TryGetValue(fileName, out exePaths)) {
                foreach (string foundExe in exePaths) {
                    if (foundExe.EndsWith(exe) ||
                       (launcher != null && launcher.Length > 0 && foundExe.EndsWith(launcher.ToUpperInvariant())))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// scanns the Windows Game Explorer for game installtions
        /// </summary>
        private void scanGameExplorer() {
            // The Games WMI namespace may be missing or unreadable. Any failure is swallowed, so
            // the shortcut folders are still scanned. Each ManagementObject is disposed as it is
            // visited.
            try {
                using (ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher(@"ROOT\CIMV2\Applications\Games",
                    "SELECT * FROM GAME"))
                using (ManagementObjectCollection games = searcher.Get())
                foreach (ManagementObject game in games) using (game) {
                    if (backWorker.CancellationPending) return;
                    object gameInstallPath = game.GetPropertyValue("GameInstallPath");
                    // Games without an install path are skipped; the rest are scanned recursively.
                    if (gameInstallPath != null)
                        addToScanDirectory(gameInstallPath.ToString(), true);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// scans the given directory for *.lnk files, looks where the *.lnk file points to,
        /// and adds this path to the scanner
        /// </summary>
        /// <param name="path">the path to scan for lnk files</param>
        private void scanShortcutDir(string path) {
            // A folder that can't be read and a shortcut that can't be resolved are caught
            // separately, so one bad .lnk doesn't end the whole folder.
            try {
                string[] links = getFiles(path, "*.lnk", true);
                foreach (string link in links) {
                    if (backWorker.CancellationPending) return;
                    try {
                        ShellShortcut shortcut = new ShellShortcut(link);
                        // Only a shortcut whose target has an .exe extension, in any case, adds
                        // its target's folder.
                        if (shortcut.Path.Length > 0 &&
                            Path.GetExtension(shortcut.Path).Equals(".EXE", StringComparison.InvariantCultureIgnoreCase)) {
                            // -- found: add the path to the list of directories to scan via scanDir
                            // go recursive, since install folders can get large, but with
                            // a lot of sub folders that won't get shortcuts
                            addToScanDirectory(Path.GetDirectoryName(shortcut.Path), true);
                        }
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }


        /// <summary>
        /// scan the directories in our list for exes
        /// </summary>
        /// <remarks>
        /// This method builds a list of exe's, found in the path.
        /// </remarks>
        /// <param name="recurse">true, when sub directories should be scanned too</param>
        private void scanDirectoriesForExes(bool recurse) {
            int curDirIx = 0;
            // Matches a trailing "<name>.exe_<word chars>.exe" in any case. Replacing it yields
            // the plain exe: "C:\G\GAME.EXE_AB12.EXE" becomes "C:\G\GAME.exe", which addExe then
            // upper-cases.
            Regex driverExeEnd = new Regex(@"\.exe_\w+\.exe$", RegexOptions.IgnoreCase);
            foreach (string path in scanDirectories.Keys) {
                if (backWorker.CancellationPending) return;
                curDirIx++;
                string dirProgress = String.Format(Texts.ScanStatusDirectory, path);
                // Integer arithmetic maps the directories onto 5..100. The index is bumped first,
                // so the last directory reports 100. For 3 of 8 directories: 95*1000*3/8/1000 =
                // 35, giving 40.
                backWorker.ReportProgress(5 + 95 * 1000 * curDirIx / scanDirectories.Count / 1000, dirProgress);
                try {
                    // A failing top directory throws here and skips only that one entry.
                    String[] exePaths = getFiles(path, "*.exe", recurse);
                    foreach (string exePath in exePaths) {
                        addExe(exePath);
                        // for each <name.exe>_<hash>.exe driver file we also add the target game exe name
                        if (driverExeEnd.Match(exePath).Success) {
                            string nonDrvFile = driverExeEnd.Replace(exePath, ".exe");
                            addExe(nonDrvFile);
                        }
                    }
                }
                catch (Exception) {
                    // ignore non-existent path
                }
            }
        }

        /// <summary>
        /// lists the files of a directory (and of its sub directories) that match the pattern; a sub directory
        /// that can't be read is left out, not the whole list
        /// </summary>
        private static string[] getFiles(string path, string pattern, bool recurse) {
            // Recursion is done by hand so an unreadable sub directory drops only its own subtree.
            // Directory.GetFiles with AllDirectories would throw for the whole tree. Errors on
            // path itself still reach the caller.
            List<string> files = new List<string>(Directory.GetFiles(path, pattern));
            if (recurse) {
                foreach (string dir in Directory.GetDirectories(path)) {
                    try {
                        files.AddRange(getFiles(dir, pattern, true));
                    }
                    catch (Exception) { }
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// exeSet maps an upper-case file name to the distinct upper-case full paths that have it.
        /// A path that is already listed is ignored.
        /// </summary>
        private void addExe(string path) {
            path = path.ToUpperInvariant();
            string fileName = Path.GetFileName(path);
            LinkedList<string> exePaths;
            if (!exeSet.TryGetValue(fileName, out exePaths)) {
                exePaths = new LinkedList<string>();
            } else {
                foreach (string foundPath in exePaths) {
                    if (path.Equals(foundPath)) return;
                }
                // The entry is removed before re-adding because Dictionary.Add throws for an
                // existing key.
                exeSet.Remove(fileName);
            }
            exePaths.AddLast(path);
            exeSet.Add(fileName, exePaths);
        }

        /// <summary>
        /// adds a path to the list of directories to scan were new directories are added if they
        /// are not already existing, sub directories are removed again if possible and there are
        /// some textual limitations scanning most games could do better using DirectoryInfo.Exists etc.
        /// </summary>
        /// <param name="path">the path to the directory</param>
        /// <param name="recurse">true, when the path should be recursively scanned</param>
        private void addToScanDirectory(string path, bool recurse) {
            // ignore invalid short path
            if (path.Length < 4) return;
            // ignore windows paths
            if (path.EndsWith(@"\Windows\system32", StringComparison.InvariantCultureIgnoreCase)) return;
            if (path.EndsWith(@"\Windows\SysWOW64", StringComparison.InvariantCultureIgnoreCase)) return;
            // Matching is by suffix, so any folder ending in "\Windows" is skipped, e.g.
            // "D:\Games\Windows".
            if (path.EndsWith(@"\Windows", StringComparison.InvariantCultureIgnoreCase)) return;

            // With recurse, the list keeps only top-most folders: a path inside an existing entry
            // is dropped, and entries inside the new path are removed. Appending the separator
            // keeps "C:\Game" from counting as a parent of "C:\Games". After a removal the
            // enumeration restarts, since changing a SortedList during foreach throws. Without
            // recurse, only an exact case-insensitive duplicate is skipped.
            bool removedOne;
            do {
                removedOne = false;
                // loop through all directories to scan
                foreach (string priorPath in scanDirectories.Keys) {
                    if (recurse) {
                        // if current path is in the scan path, we are done
                        if ((path + Path.DirectorySeparatorChar).StartsWith(priorPath + Path.DirectorySeparatorChar, StringComparison.InvariantCultureIgnoreCase))
                            return;
                        // if current path is a superior of a scan path, that scan path needs to be removed
                        if ((priorPath + Path.DirectorySeparatorChar).StartsWith(path + Path.DirectorySeparatorChar, StringComparison.InvariantCultureIgnoreCase)) {
                            scanDirectories.Remove(priorPath);
                            // schedule restart of loop, because we modified the list
                            removedOne = true;
                            break;
                        }
                    } else if (path.Equals(priorPath, StringComparison.InvariantCultureIgnoreCase)) {
                        return;
                    }
                }
            } while (removedOne);
            // add path to list now that all overlaps are removed
            scanDirectories.Add(path, path);
        }

        /// <summary>
        /// dll function SHGetSpecialFolderPath 
        /// source:http://www.pinvoke.net/default.aspx/shell32.SHGetSpecialFolderPath 
        /// </summary>
        /// <param name="id">CSIDL_COMMON_STARTMENU etc</param>
        /// <returns>the path to the special folder specified by the given id</returns>
        private static string GetSpecialPath(int id) {
            // fCreate is false, so a missing folder is not created.
            StringBuilder path = new StringBuilder(256);
            SHGetSpecialFolderPath(0, path, id, false);
            return path.ToString();
        }
    }
}
