/*
 * Holds one display found through the NVAPI wrapper: its handle, name, driver version record and
 * logical GPU, all set once in the constructor.
 */
using nHancerNVAPIWrapper;
using System;

namespace nHancer.NVAPI
{
    public class NVAPIDisplay
    {
        private NVAPIDisplayHandle handle;
        private String displayName;
        private NVAPIDriverVersion version;
        private NVAPILogicalGPU logicalGPU;
        public NVAPIDisplay(NVAPIDisplayHandle handle, String displayName, NVAPIDriverVersion version, NVAPILogicalGPU logicalGPU)
        {
            this.handle = handle;
            this.displayName = displayName;
            this.version = version;
            this.logicalGPU = logicalGPU;
        }

        public NVAPIDisplayHandle Handle { get { return handle; } }
        public String DisplayName { get { return displayName; } }
        /// <summary>
        /// The adapter name and driver version are read from the stored version record on each
        /// access.
        /// </summary>
        public String AdapterName { get { return version.AdapterString; } }
        public UInt32 DriverVersion { get { return version.drvVersion; } }
        public NVAPILogicalGPU LogicalGPU { get { return logicalGPU; } }
    }
}
