using System;
using Microsoft.Win32;

namespace nHancerServiceRemoting
{
	// Writes the display driver's HKLM key(s) on behalf of nHancer; the service keeps one instance for good.
	public class RegistrySvc : MarshalByRefObject
	{
		private RegistryKey[] keys;

		public override object InitializeLifetimeService ()
		{
			return null;
		}

		public void Initialize (string[] paths)
		{
			keys = new RegistryKey [paths.Length];
			for (int i = 0; i < paths.Length; i++)
			{
				keys [i] = Registry.LocalMachine.OpenSubKey (paths [i].TrimStart ('\\'), true);
			}
		}

		public void SetValue (string name, byte[] value)
		{
			foreach (RegistryKey key in keys)
			{
				key.SetValue (name, value, RegistryValueKind.Binary);
				key.Flush ();
			}
		}

		public void DeleteValue (string name, bool throwOnMissing)
		{
			foreach (RegistryKey key in keys)
			{
				key.DeleteValue (name, throwOnMissing);
				key.Flush ();
			}
		}
	}
}
