/*
 * Finds a display adapter's registry key by asking user32 for each adapter in turn and comparing
 * device names. DisplayDevice carries only that key.
 */
using System.Runtime.InteropServices;

namespace nHancer
{
    // The display devices of the system (user32 EnumDisplayDevices), looked up by device name (e.g. \\.\DISPLAY1)
    public class DisplayDriverInfo
    {
        /// <summary>
        /// The sequential ANSI layout with fixed-size string buffers matches the structure the ANSI
        /// EnumDisplayDevices fills in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct DISPLAY_DEVICE
        {
            public int cb;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceString;
            public int StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceKey;
        }

        [DllImport("user32.dll", CharSet = CharSet.Ansi)]
        private static extern bool EnumDisplayDevices(string lpDevice, uint iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);

        public DisplayDevice this[string displayName]
        {
            get
            {
                DISPLAY_DEVICE dd = new DISPLAY_DEVICE();
                // cb must hold the structure size before the call. The same struct is reused, so
                // cb stays set for every index.
                dd.cb = Marshal.SizeOf(dd);
                // A null device name enumerates adapters. The loop ends when the index passes the
                // last adapter and the call returns false.
                for (uint i = 0; EnumDisplayDevices(null, i, ref dd, 0); i++)
                {
                    if (dd.DeviceName == displayName)
                        return new DisplayDevice(dd.DeviceKey);
                }
                // If no adapter has exactly this case-sensitive name, the result is null.
                return null;
            }
        }
    }

    public class DisplayDevice
    {
        public DisplayDevice(string deviceKey)
        {
            DeviceKey = deviceKey;
        }

        public string DeviceKey { get; private set; }
    }
}
