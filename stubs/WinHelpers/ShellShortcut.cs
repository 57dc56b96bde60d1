// STAND-IN for ShellShortcut, the public helper over the shell's IShellLink COM object (no shell COM under Mono).
// It reads the target from the .lnk file itself (MS-SHLLINK): the header's LinkFlags, the LinkTargetIDList
// (skipped), and the LinkInfo's LocalBasePath. A link without a local path has the Path "".
using System;
using System.IO;
using System.Text;

namespace nHancer
{
    public class ShellShortcut
    {
        private const int HeaderSize = 0x4C;
        private const int HasLinkTargetIDList = 0x1;
        private const int HasLinkInfo = 0x2;
        private const int VolumeIDAndLocalBasePath = 0x1;

        public ShellShortcut(string linkPath)
        {
            // A missing file throws here; the shell helper instead starts an empty link.
            byte[] lnk = File.ReadAllBytes(linkPath);
            int flags = BitConverter.ToInt32(lnk, 0x14);
            int linkInfo = HeaderSize;
            if ((flags & HasLinkTargetIDList) != 0)
                linkInfo += 2 + BitConverter.ToUInt16(lnk, linkInfo);

            Path = "";
            if ((flags & HasLinkInfo) != 0 && (BitConverter.ToInt32(lnk, linkInfo + 8) & VolumeIDAndLocalBasePath) != 0)
            {
                int start = linkInfo + BitConverter.ToInt32(lnk, linkInfo + 16);
                Path = Encoding.Default.GetString(lnk, start, Array.IndexOf(lnk, (byte)0, start) - start);
            }
        }

        public string Path { get; private set; }
    }
}
