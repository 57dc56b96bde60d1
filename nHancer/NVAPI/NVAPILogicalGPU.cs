/*
 * Pairs a logical GPU handle with the physical GPUs behind it. The list reference is stored as
 * passed, so the caller and this object share it.
 */
using nHancerNVAPIWrapper;
using System.Collections.Generic;

namespace nHancer.NVAPI
{
    public class NVAPILogicalGPU
    {
        private NVAPILogicalGPUHandle handle;
        private List<NVAPIPhysicalGPU> physGPUList;
        public NVAPILogicalGPU(NVAPILogicalGPUHandle handle, List<NVAPIPhysicalGPU> physGPUList)
        {
            this.handle = handle;
            this.physGPUList = physGPUList;
        }

        public List<NVAPIPhysicalGPU> PhysGPUList { get { return physGPUList; } }
    }
}
