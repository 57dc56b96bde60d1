/*
 * Holds the program's options in memory; initOptions loads them from the registry and StoreReg
 * writes them back. AutoStart differs: its setter edits the current user's Run key at once.
 * Booleans are stored as 1/0 DWORDs and the window rectangle as an invariant-culture string.
 */
using System;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace nHancer.Options
{
	// nHancer's own options, kept in HKCU\Software\nHancer.
	public class OptionStorage
	{
		private const string KeyName = "Software\\nHancer";
		private const string RunKeyName = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

		private bool autoStart;

		public string Language { get; set; } = "auto";
		public bool SplashScreen { get; set; } = true;
		public uint LastDriverRel { get; set; }
		public Rectangle MainWindowPos { get; set; }
		public uint IgnoreXmlErrorsWithDriver { get; set; }
		public bool AdvancedMode { get; set; }
		public bool TrayMode { get; set; }

		public bool AutoStart
		{
			get { return this.autoStart; }
			set
			{
				// Writing the Run value here makes a change take effect without StoreReg. The
				// quotes keep a path that has spaces as one argument, and DeleteValue with false
				// does not throw when there is no value.
				this.autoStart = value;
				using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey (RunKeyName))
				{
					if (value)
						key.SetValue ("nHancer", "\"" + typeof (OptionStorage).Assembly.Location + "\" /tray");
					else
						key.DeleteValue ("nHancer", false);
				}
			}
		}

		public string FileStoragePath
		{
			get
			{
				string path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), "nHancer");
				// The folder is created on every read, so callers can write into it at once; a
				// folder that already exists is left as it is.
				Directory.CreateDirectory (path);
				// the callers join "\\<file>": after the separator that is a file of this folder also under Mono,
				// where the backslash is part of the name (Windows reads the doubled separator as one)
				return path + Path.DirectorySeparatorChar;
			}
		}

		public void initOptions ()
		{
			using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey (KeyName))
			{
				// Without the key, every property keeps its initial value, e.g. Language stays
				// "auto".
				if (key == null)
					return;
				this.Language = (string) key.GetValue ("Language", this.Language);
				this.SplashScreen = (int) key.GetValue ("SplashScreen", 1) != 0;
				// Unsigned values are stored as signed DWORDs and cast back bit for bit.
				this.LastDriverRel = (uint) (int) key.GetValue ("LastDriverRel", 0);
				this.MainWindowPos = (Rectangle) new RectangleConverter ().ConvertFromInvariantString ((string) key.GetValue ("MainWindowPos", "0, 0, 0, 0"));
				this.IgnoreXmlErrorsWithDriver = (uint) (int) key.GetValue ("IgnoreXmlErrorsWithDriver", 0);
				this.AdvancedMode = (int) key.GetValue ("AdvancedMode", 0) != 0;
				this.TrayMode = (int) key.GetValue ("TrayMode", 0) != 0;
				// The field is set rather than the property, so loading does not rewrite the Run
				// key.
				this.autoStart = (int) key.GetValue ("AutoStart", 0) != 0;
			}
		}

		public void StoreReg ()
		{
			using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey (KeyName))
			{
				key.SetValue ("Language", this.Language);
				key.SetValue ("SplashScreen", this.SplashScreen ? 1 : 0);
				key.SetValue ("LastDriverRel", (int) this.LastDriverRel);
				key.SetValue ("MainWindowPos", new RectangleConverter ().ConvertToInvariantString (this.MainWindowPos));
				key.SetValue ("IgnoreXmlErrorsWithDriver", (int) this.IgnoreXmlErrorsWithDriver);
				key.SetValue ("AdvancedMode", this.AdvancedMode ? 1 : 0);
				key.SetValue ("TrayMode", this.TrayMode ? 1 : 0);
				key.SetValue ("AutoStart", this.autoStart ? 1 : 0);
			}
		}
	}
}
