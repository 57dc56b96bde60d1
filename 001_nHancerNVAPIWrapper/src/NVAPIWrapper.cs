using System;
using System.Runtime.InteropServices;

namespace nHancerNVAPIWrapper
{
    /**
     * NvDisplayHandle as described in NVAPI,
     * exists on NVAPI for the sake of representing an attached GPU object.
     */
    public class NVAPIDisplayHandle
    {
        private unsafe NvDisplayHandle__ *handle;

        /**
         * Setter for NVAPI NvDisplayHandle.
         */
        public unsafe void setHandle(NvDisplayHandle__ *handle)
        {
            //copies handle over the class attribute.
            this.handle = handle;
        }

        // Getter for NVAPI Handle
        public unsafe NvDisplayHandle__ *getHandle()
        {
            //returns the class attribute.
            return (handle);
        }
    }

    /**
     * NvUnAttachedDisplayHandle as described in NVAPI,
     * exists on NVAPI for the sake of representing a unattached GPU object (SLI).
     */
    public class NVAPIUnAttachedDisplayHandle
    {
        private unsafe NvUnAttachedDisplayHandle__ *handle;

        /**
         * Setter for NVAPI NvUnAttachedDisplayHandle.
         */
        public unsafe void setHandle(NvUnAttachedDisplayHandle__ *handle)
        {
            //copies handle over the class attribute.
            this.handle = handle;
        }

        // Getter for NVAPI Handle
        public unsafe NvUnAttachedDisplayHandle__ *getHandle()
        {
            NvUnAttachedDisplayHandle__ *value;

            value = handle;
            return (value);
        }
    }

    /**
     * NvPhysicalGpuHandle as described in NVAPI,
     * exists on NVAPI for the sake of representing a physical GPU object.
     */
    public class NVAPIPhysicalGPUHandle
    {
        private unsafe NvPhysicalGpuHandle__ *handle;

        /**
         * Setter for NVAPI NvPhysicalGpuHandle.
         */
        public unsafe void setHandle(NvPhysicalGpuHandle__ *handle)
        {
            this.handle = handle;
        }

        // Getter for NVAPI Handle
        public unsafe NvPhysicalGpuHandle__ *getHandle()
        {
            return (handle);
        }
    }

    /**
     * NvLogicalGpuHandle as described in NVAPI,
     * exists on NVAPI for the sake of representing an GPU object, logical as it aggregates many Physical GPUs (SLI).
     */
    public class NVAPILogicalGPUHandle
    {
        private unsafe NvLogicalGpuHandle__* handle;

        /**
         * Setter for NVAPI NvLogicalGpuHandle.
         */
        public unsafe void setHandle(NvLogicalGpuHandle__ *handle)
        {
            //copies handle over the class attribute.
            this.handle = handle;
        }

        // Getter for NVAPI Handle
        public unsafe NvLogicalGpuHandle__ *getHandle()
        {
            //returns the class attribute.
            return (handle);
        }
    }

    /**
     * Driver version class
     */
    public class NVAPIDriverVersion
    {
        //Driver Version
        public UInt32 drvVersion;
        //Build number (changelist)
        public UInt32 build;

        //Driver branch string
        public string BuildBranchString;
        //Adapter string
        public string AdapterString;

        public unsafe void setData(NV_DISPLAY_DRIVER_VERSION* data)
        {
            drvVersion = (UInt32)((*(int*)(((byte*)data) + 4)));
            build = (UInt32)((*(int*)(((byte*)data) + 8)));
            BuildBranchString = Marshal.PtrToStringAnsi((IntPtr)((void*)(((byte*)data) + 12)));
            AdapterString = Marshal.PtrToStringAnsi((IntPtr)((void*)(((byte*)data) + 76)));
        }
    }

    /**
     * PCI identifiers class for NVAPI,
     * acts as a container for the identifiers that can be fetched from a GPU.
     */
    public class NVAPIPCIIdentifiers
    {
        //PCI Device ID
        public UInt32 deviceID;
        //PCI SubSystem ID
        public UInt32 subSystemID;
        //PCI Revision ID
        public UInt32 revisionID;
        //PCI External Device ID
        public UInt32 extDeviceID;

        /**
         * Setter for all the identifiers.
         */
        public void setData(UInt32 deviceID, UInt32 subSystemID, UInt32 revisionID, UInt32 extDeviceID)
        {
            this.deviceID = deviceID;
            this.subSystemID = subSystemID;
            this.revisionID = revisionID;
            this.extDeviceID = extDeviceID;
        }
    }

    /**
     * NVAPI wrapper class
     */
    public class NVAPIWrapper
    {
        /**
         * Test function for the C++/NVAPI/C# bridge.
         * Invokes Initialize() from NVAPI
         */
        public NVAPIStatus Initialize()
        {
            return ((NVAPIStatus)(NVAPI.NvAPI_Initialize()));
        }
    }
}
