using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace nHancerServiceRemoting
{
	public class FileSvc : MarshalByRefObject
	{
		private static readonly SecurityIdentifier everyone = new SecurityIdentifier (WellKnownSidType.WorldSid, null);

		public byte[] readMemStream (string file)
		{
			return File.ReadAllBytes (file);
		}

		public void writeMemStream (string file, byte[] buf, int offset, int length)
		{
			using (FileStream fs = new FileStream (file, FileMode.Create))
			{
				fs.Write (buf, offset, length);
			}
		}

		public void setFullAccessToDir (string dir)
		{
			if (!AclsSupported)
				return;
			DirectorySecurity security = Directory.GetAccessControl (dir);
			security.AddAccessRule (new FileSystemAccessRule (everyone, FileSystemRights.FullControl,
				InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
			Directory.SetAccessControl (dir, security);
		}

		public void setFullAccessToFile (string file)
		{
			if (!AclsSupported)
				return;
			FileSecurity security = File.GetAccessControl (file);
			security.AddAccessRule (new FileSystemAccessRule (everyone, FileSystemRights.FullControl, AccessControlType.Allow));
			File.SetAccessControl (file, security);
		}

		// Mono on Unix has no Windows ACLs (GetAccessControl throws PlatformNotSupportedException).
		private static bool AclsSupported
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
		}
	}
}
