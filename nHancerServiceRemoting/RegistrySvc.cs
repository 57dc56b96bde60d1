using System;
using Microsoft.Win32;

namespace nHancerServiceRemoting
{
	// Writes the display driver's HKLM key(s) on behalf of nHancer, and no other key; the service keeps one instance for good.
	// Each call opens the key anew: Mono's registry re-reads a key from disk only when no handle of it is open,
	// so a key held open would overwrite changes made meanwhile by other processes.
	public class RegistrySvc : MarshalByRefObject
	{
		private const string VideoKeys = "System\\CurrentControlSet\\Control\\Video\\";
		private string[] paths;

		public override object InitializeLifetimeService ()
		{
			// A null lease means the object never expires, so the paths given to Initialize stay
			// with the singleton.
			return null;
		}

		public void Initialize (string[] paths)
		{
			foreach (string path in paths)
				if (!path.TrimStart ('\\').StartsWith (VideoKeys, StringComparison.OrdinalIgnoreCase) || path.Contains (".."))
					throw new UnauthorizedAccessException (path);
			this.paths = paths;
		}

		public void SetValue (string name, byte[] value)
		{
			// Initialize must run first, because paths is null until then.
			foreach (string path in paths)
			{
				using (RegistryKey key = OpenKey (path))
				{
					key.SetValue (name, value, RegistryValueKind.Binary);
				}
			}
		}

		public void DeleteValue (string name, bool throwOnMissing)
		{
			foreach (string path in paths)
			{
				using (RegistryKey key = OpenKey (path))
				{
					// Passing false for throwOnMissing makes a missing value a no-op.
					key.DeleteValue (name, throwOnMissing);
				}
			}
		}

		private static RegistryKey OpenKey (string path)
		{
			return Registry.LocalMachine.OpenSubKey (path.TrimStart ('\\'), true);
		}
	}
}
