/*
 * Serves file requests in the service as a remoting object: reading and overwriting an nvapps.xml,
 * and adding an Everyone full-control rule to a directory or to an nvapps.xml file. Each file path
 * is checked by nvAppsFile against the two entries of nvAppsFiles, and setFullAccessToDir accepts
 * only the folder of the second entry; anything else throws UnauthorizedAccessException. On
 * platforms other than Windows NT, the ACL methods return without doing anything.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace nHancerServiceRemoting
{
	// The service has rights that its callers lack: it reads and writes only the driver's nvapps.xml in System32 and
	// in ProgramData\NVIDIA, and opens only that NVIDIA folder to everyone.
	public class FileSvc : MarshalByRefObject
	{
		/// <summary>
		/// The Everyone group, which receives the granted rights.
		/// </summary>
		private static readonly SecurityIdentifier everyone = new SecurityIdentifier (WellKnownSidType.WorldSid, null);
		/// <summary>
		/// The only file paths accepted; entry 1 also fixes the one directory that
		/// setFullAccessToDir accepts.
		/// </summary>
		private static readonly string[] nvAppsFiles = { Environment.SystemDirectory + "\\nvapps.xml",
			Environment.GetFolderPath (Environment.SpecialFolder.CommonApplicationData) + "\\NVIDIA\\nvapps.xml" };

		public byte[] readMemStream (string file)
		{
			return File.ReadAllBytes (nvAppsFile (file));
		}

		public void writeMemStream (string file, byte[] buf, int offset, int length)
		{
			// FileMode.Create creates the file or truncates it, so it ends up holding exactly
			// length bytes of buf, starting at offset.
			using (FileStream fs = new FileStream (nvAppsFile (file), FileMode.Create))
			{
				fs.Write (buf, offset, length);
			}
		}

		public void setFullAccessToDir (string dir)
		{
			if (!AclsSupported)
				return;
			if (!SamePath (dir, Path.GetDirectoryName (nvAppsFiles[1])))
				throw new UnauthorizedAccessException (dir);
			DirectorySecurity security = Directory.GetAccessControl (dir);
			// The inheritance flags make subfolders and files created later in the folder get the
			// rule as well.
			security.AddAccessRule (new FileSystemAccessRule (everyone, FileSystemRights.FullControl,
				InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
			Directory.SetAccessControl (dir, security);
		}

		public void setFullAccessToFile (string file)
		{
			if (!AclsSupported)
				return;
			FileSecurity security = File.GetAccessControl (nvAppsFile (file));
			security.AddAccessRule (new FileSystemAccessRule (everyone, FileSystemRights.FullControl, AccessControlType.Allow));
			File.SetAccessControl (file, security);
		}

		private static string nvAppsFile (string file)
		{
			// Both sides are normalized with GetFullPath and compared case-insensitively, so
			// "C:\Windows\System32\..\System32\NVAPPS.XML" matches the first entry; the caller's
			// own string is returned.
			foreach (string nvApps in nvAppsFiles)
				if (SamePath (file, nvApps))
					return file;
			throw new UnauthorizedAccessException (file);
		}

		private static bool SamePath (string path1, string path2)
		{
			return String.Equals (Path.GetFullPath (path1), Path.GetFullPath (path2), StringComparison.OrdinalIgnoreCase);
		}

		// Mono on Unix has no Windows ACLs (GetAccessControl throws PlatformNotSupportedException).
		private static bool AclsSupported
		{
			// True only on Win32NT; every other platform skips the ACL changes.
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
		}
	}
}
