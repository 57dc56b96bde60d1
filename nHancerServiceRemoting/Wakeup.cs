using System;
using Microsoft.Win32;

namespace nHancerServiceRemoting
{
	// A second nHancer start raises the flag, the running one polls it. The flag is a registry value so that it
	// also crosses processes when nHancer runs without the service (as administrator).
	public class Wakeup : MarshalByRefObject
	{
		private const string KeyName = "Software\\nHancer\\Wakeup";
		private const string ValueName = "Wakeup";

		private static Wakeup instance;

		public static Wakeup GetInstance ()
		{
			if (instance == null)
				instance = new Wakeup ();
			return instance;
		}

		public void SetWakeup ()
		{
			// CreateSubKey opens the key, creating it first if it is missing.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey (KeyName))
			{
				key.SetValue (ValueName, 1);
			}
		}

		public bool GetWakeup ()
		{
			// The flag is read and then cleared, so each SetWakeup is reported only once. Creating
			// the key here means the read never gets a null key.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey (KeyName))
			{
				if (key.GetValue (ValueName) == null)
					return false;
				key.DeleteValue (ValueName);
				return true;
			}
		}
	}
}
