using System.Runtime.InteropServices;
using System.Diagnostics;

namespace nHancer.NvCpl
{
    /// <summary>
    /// This class provides access to internal API calls, which are used by the
    /// Standard NVIDIA Control Panel. As a result, the used calls are exactly
    /// the same, as the Control Panel does it, when a setting is changed.
    /// One of the most interesting features, are the IDs which support
    /// enabling/disabling SLI on multi-gpu systems.
    /// These IDs are not used by the Drivers itself, but by the Control Panel.
    /// So it is normally not possible to change the SLI settings from outside,
    /// without running the CP service. Using NvCpl methods makes it possible.
    /// </summary>
    class NvCplIfc
    {
        private const uint NVCPL_API_SLI_MULTI_GPU_RENDERING_MODE = 0x9;

        private const uint NVCPL_API_SLI_DISABLED = 0x0;
        private const uint NVCPL_API_SLI_ENABLED = 0x10000000;

        [DllImport("nvcpl.dll")]
        private static extern bool NvCplGetDataInt(uint dwSettingIndex, ref uint pdwValue);
        
        [DllImport("nvcpl.dll")]
        private static extern bool NvCplSetDataInt(uint dwSettingIndex, uint dwValue);

        private static uint[] OldValues = new uint[500];
        
        public static void DumpSettings()
        {
            // Only indices 0 to 99 are scanned, within the 500 slots of OldValues.
            for (uint i=0;i<100;i++)
            {
                uint val = 0;
                NvCplGetDataInt(i, ref val);
                // OldValues starts zeroed, so on the first call every non-zero setting is reported
                // as changed; later calls compare against the previous dump.
                if (OldValues[i] != val)
                {
                    Trace.Write("CHANGED! ");
                }
                Trace.WriteLine("Setting: " + i + " Value: " + val);
                OldValues[i] = val;
            }
        }

        /// <summary>
        /// Gets or sets the SLI Multi GPU Rendering Mode
        /// </summary>
        public static uint SLIRenderingMode
        {
            get
            {
                uint result = 0;
                NvCplGetDataInt(NVCPL_API_SLI_MULTI_GPU_RENDERING_MODE,
                    ref result);

                return result;
            }
            set
            {
                NvCplSetDataInt(NVCPL_API_SLI_MULTI_GPU_RENDERING_MODE,
                    value);
            }
        }

        /// <summary>
        /// Gets or sets the SLI rendering mode, whether it is enabled or disabled.
        /// </summary>
        public static bool SLIActive
        {
            // Any non-zero mode counts as active, not only NVCPL_API_SLI_ENABLED.
            get { return SLIRenderingMode != NvCplIfc.NVCPL_API_SLI_DISABLED; }
            set 
            {
                // Setting true always writes NVCPL_API_SLI_ENABLED, replacing whatever specific
                // non-zero mode was set before.
                SLIRenderingMode = value ? NvCplIfc.NVCPL_API_SLI_ENABLED : NvCplIfc.NVCPL_API_SLI_DISABLED;
            }
        }
    }
}
