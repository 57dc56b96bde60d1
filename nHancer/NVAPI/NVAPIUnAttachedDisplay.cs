/*
 * Links an unattached display handle to the physical GPU it belongs to; both values are set once
 * in the constructor and only read afterwards.
 */
using nHancerNVAPIWrapper;

namespace nHancer.NVAPI
{
    public class NVAPIUnAttachedDisplay
    {
        private NVAPIUnAttachedDisplayHandle handle;
        private NVAPIPhysicalGPU physicalGPU;
        public NVAPIUnAttachedDisplay(NVAPIUnAttachedDisplayHandle handle, NVAPIPhysicalGPU physicalGPU)
        {
            this.handle = handle;
            this.physicalGPU = physicalGPU;
        }

        public NVAPIUnAttachedDisplayHandle Handle { get { return handle; } }
        public NVAPIPhysicalGPU PhysicalGPU { get { return physicalGPU; } }
    }
}
