/*
 * Read-only record of one physical GPU: its handle, full name, PCI identifiers, system and GPU
 * types, frame and virtual buffer sizes, BIOS version and PCIe lane count, all set once in the
 * constructor. The handle has no accessor here.
 */
using nHancerNVAPIWrapper;
using System;

namespace nHancer.NVAPI
{
    public class NVAPIPhysicalGPU
    {
        private NVAPIPhysicalGPUHandle handle;
        private NVAPIPCIIdentifiers pciIdentifiers;
        private String fullName;
        private NVAPISystemType sysType;
        private NVAPIGPUType gpuType;
        /// <summary>
        /// Stored exactly as passed; this class applies no unit conversion.
        /// </summary>
        private UInt32 frameBuffer, virtualBuffer;
        private String biosVersion;
        private UInt32 pcieLanes;
        public NVAPIPhysicalGPU(NVAPIPhysicalGPUHandle handle, String fullName, NVAPIPCIIdentifiers pciIdentifiers, NVAPISystemType sysType,
            NVAPIGPUType gpuType, UInt32 frameBuffer, UInt32 virtualBuffer, String biosVersion, UInt32 pcieLanes)
        {
            this.handle = handle;
            this.fullName = fullName;
            this.pciIdentifiers = pciIdentifiers;
            this.sysType = sysType;
            this.gpuType = gpuType;
            this.frameBuffer = frameBuffer;
            this.virtualBuffer = virtualBuffer;
            this.biosVersion = biosVersion;
            this.pcieLanes = pcieLanes;
        }

        /// <summary>
        /// The four PCI identifier properties read fields of the stored identifier struct on each
        /// access.
        /// </summary>
        public UInt32 DeviceID { get { return pciIdentifiers.deviceID; } }
        public UInt32 SubSysID { get { return pciIdentifiers.subSystemID; } }
        public UInt32 RevID { get { return pciIdentifiers.revisionID; } }
        public UInt32 ExtDevID { get { return pciIdentifiers.extDeviceID; } }
        public String FullName { get { return fullName; } }
        public NVAPISystemType SystemType { get { return sysType; } }
        public NVAPIGPUType GPUType { get { return gpuType; } }
        public UInt32 FrameBuffer { get { return frameBuffer; } }
        public UInt32 VirtualBuffer { get { return virtualBuffer; } }
        public String BIOSVersion { get { return biosVersion; } }
        public UInt32 PCIeLanes { get { return pcieLanes; } }
    }
}
