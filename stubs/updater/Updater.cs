// STAND-IN for the external updater program (updater.exe beside nHancer.exe, started by MainWnd.startUpdater).
// It only records its arguments: one line per start, appended to $HOME/updater.log.
using System;
using System.IO;

class Updater
{
    static void Main(string[] args)
    {
        File.AppendAllText(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "updater.log"), string.Join(" ", args) + "\n");
    }
}
