using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace nHancerNVAPIWrapper
{
    /**
     * NvDisplayHandle as described in NVAPI,
     * exists on NVAPI for the sake of representing an attached GPU object.
     */
    public class NVAPIDisplayHandle
    {
        /// <summary>
        /// A raw pointer that NVAPI hands out. This class only carries it between calls and never
        /// frees it. It is null until setHandle is called.
        /// </summary>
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
            return (handle);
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

        /// <summary>
        /// The caller must pass a struct that NVAPI has filled. Both character buffers are read as
        /// ANSI text up to their terminating zero.
        /// </summary>
        public unsafe void setData(NV_DISPLAY_DRIVER_VERSION* data)
        {
            drvVersion = data->drvVersion;
            build = data->bldChangeListNum;
            BuildBranchString = Marshal.PtrToStringAnsi((IntPtr)data->szBuildBranchString);
            AdapterString = Marshal.PtrToStringAnsi((IntPtr)data->szAdapterString);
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
            // This must succeed before any other call here. Otherwise the other calls return
            // NVAPI_API_NOT_INITIALIZED.
            return ((NVAPIStatus)(NVAPI.NvAPI_Initialize()));
        }

        /**
         * Invokes GetInterfaceVersionString() from NVAPI
         */
        public unsafe NVAPIStatus GetInterfaceVersionString(StringBuilder text)
        {
            // The buffer lives on this method's stack, so the text has to be copied out by
            // appendText before the method returns.
            sbyte* buffer = stackalloc sbyte[NVAPI.NVAPI_SHORT_STRING_MAX];
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GetInterfaceVersionString(buffer);
            return appendText(status, buffer, text);
        }

        /**
         * Invokes EnumNvidiaDisplayHandle() from NVAPI
         */
        public unsafe NVAPIStatus EnumNvidiaDisplayHandle(int thisEnum, NVAPIDisplayHandle displayHandle)
        {
            // Starting at null means a call that writes nothing leaves null in displayHandle
            // rather than stack garbage. The handle is stored whatever the status, so callers must
            // check the status before using it.
            NvDisplayHandle__* handle = null;
            // A negative index wraps to a large uint, e.g. -1 becomes 4294967295.
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_EnumNvidiaDisplayHandle((uint)thisEnum, &handle);
            displayHandle.setHandle(handle);
            return status;
        }

        /**
         * Invokes EnumNvidiaUnAttachedDisplayHandle() from NVAPI
         */
        public unsafe NVAPIStatus EnumNvidiaUnAttachedDisplayHandle(int thisEnum, NVAPIUnAttachedDisplayHandle displayHandle)
        {
            // As in EnumNvidiaDisplayHandle, the handle is stored even when the status is not
            // NVAPI_OK.
            NvUnAttachedDisplayHandle__* handle = null;
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_EnumNvidiaUnAttachedDisplayHandle((uint)thisEnum, &handle);
            displayHandle.setHandle(handle);
            return status;
        }

        /**
         * Invokes GetAssociatedNvidiaDisplayName() from NVAPI
         */
        public unsafe NVAPIStatus GetAssociatedNvidiaDisplayName(NVAPIDisplayHandle displayHandle, StringBuilder name)
        {
            sbyte* buffer = stackalloc sbyte[NVAPI.NVAPI_SHORT_STRING_MAX];
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GetAssociatedNvidiaDisplayName(displayHandle.getHandle(), buffer);
            return appendText(status, buffer, name);
        }

        /**
         * Invokes GetDisplayDriverVersion() from NVAPI
         */
        public unsafe NVAPIStatus GetDisplayDriverVersion(NVAPIDisplayHandle displayHandle, NVAPIDriverVersion driverVersion)
        {
            NV_DISPLAY_DRIVER_VERSION data = new NV_DISPLAY_DRIVER_VERSION();
            // The version field must be set before the call. NVAPI checks it and answers
            // NVAPI_INCOMPATIBLE_STRUCT_VERSION on a mismatch.
            data.version = NVAPI.NV_DISPLAY_DRIVER_VERSION_VER;
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GetDisplayDriverVersion(displayHandle.getHandle(), &data);
            // On failure driverVersion keeps its previous values.
            if (status == NVAPIStatus.NVAPI_OK)
                driverVersion.setData(&data);
            return status;
        }

        /**
         * Invokes GetLogicalGPUFromDisplay() from NVAPI
         */
        public unsafe NVAPIStatus GetLogicalGPUFromDisplay(NVAPIDisplayHandle displayHandle, NVAPILogicalGPUHandle logicalGPUHandle)
        {
            // Starting at null means a call that writes nothing leaves null in logicalGPUHandle.
            NvLogicalGpuHandle__* handle = null;
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GetLogicalGPUFromDisplay(displayHandle.getHandle(), &handle);
            logicalGPUHandle.setHandle(handle);
            return status;
        }

        /**
         * Invokes GetPhysicalGPUsFromLogicalGPU() from NVAPI,
         * adds one NVAPIPhysicalGPUHandle per physical GPU to the list.
         */
        public unsafe NVAPIStatus GetPhysicalGPUsFromLogicalGPU(NVAPILogicalGPUHandle logicalGPUHandle, ArrayList physicalGPUHandles)
        {
            // There is room for NVAPI_MAX_PHYSICAL_GPUS pointers, and count tells how many of them
            // NVAPI filled.
            NvPhysicalGpuHandle__** handles = stackalloc NvPhysicalGpuHandle__*[NVAPI.NVAPI_MAX_PHYSICAL_GPUS];
            uint count = 0;
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GetPhysicalGPUsFromLogicalGPU(logicalGPUHandle.getHandle(), handles, &count);
            // Existing list entries are kept. New handles are appended only on success, so a
            // failed call adds nothing to the list.
            if (status == NVAPIStatus.NVAPI_OK)
            {
                for (uint i = 0; i < count; i++)
                {
                    NVAPIPhysicalGPUHandle physicalGPUHandle = new NVAPIPhysicalGPUHandle();
                    physicalGPUHandle.setHandle(handles[i]);
                    physicalGPUHandles.Add(physicalGPUHandle);
                }
            }
            return status;
        }

        /**
         * Invokes GetPhysicalGPUFromUnAttachedDisplay() from NVAPI
         */
        public unsafe NVAPIStatus GetPhysicalGPUFromUnAttachedDisplay(NVAPIUnAttachedDisplayHandle displayHandle, NVAPIPhysicalGPUHandle physicalGPUHandle)
        {
            NvPhysicalGpuHandle__* handle = null;
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GetPhysicalGPUFromUnAttachedDisplay(displayHandle.getHandle(), &handle);
            physicalGPUHandle.setHandle(handle);
            return status;
        }

        /**
         * Invokes GPU_GetFullName() from NVAPI
         */
        public unsafe NVAPIStatus GPU_GetFullName(NVAPIPhysicalGPUHandle physicalGPUHandle, StringBuilder name)
        {
            sbyte* buffer = stackalloc sbyte[NVAPI.NVAPI_SHORT_STRING_MAX];
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GPU_GetFullName(physicalGPUHandle.getHandle(), buffer);
            return appendText(status, buffer, name);
        }

        /**
         * Invokes GPU_GetPCIIdentifiers() from NVAPI
         */
        public unsafe NVAPIStatus GPU_GetPCIIdentifiers(NVAPIPhysicalGPUHandle physicalGPUHandle, NVAPIPCIIdentifiers ids)
        {
            // These are read only after NVAPI_OK, when the call has written all four of them.
            UInt32 deviceID, subSystemID, revisionID, extDeviceID;
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GPU_GetPCIIdentifiers(physicalGPUHandle.getHandle(),
                &deviceID, &subSystemID, &revisionID, &extDeviceID);
            if (status == NVAPIStatus.NVAPI_OK)
                ids.setData(deviceID, subSystemID, revisionID, extDeviceID);
            return status;
        }

        /**
         * Invokes GPU_GetSystemType() from NVAPI
         */
        public unsafe NVAPIStatus GPU_GetSystemType(NVAPIPhysicalGPUHandle physicalGPUHandle, UIntWrapper systemType)
        {
            NV_SYSTEM_TYPE type;
            // The type is copied to systemType whatever the status, so check the status before
            // trusting systemType.value.
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GPU_GetSystemType(physicalGPUHandle.getHandle(), &type);
            systemType.value = (UInt32)type;
            return status;
        }

        /**
         * Invokes GPU_GetGPUType() from NVAPI
         */
        public unsafe NVAPIStatus GPU_GetGPUType(NVAPIPhysicalGPUHandle physicalGPUHandle, UIntWrapper gpuType)
        {
            NV_GPU_TYPE type;
            // As with the system type, gpuType.value is set even when the call fails.
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GPU_GetGPUType(physicalGPUHandle.getHandle(), &type);
            gpuType.value = (UInt32)type;
            return status;
        }

        /**
         * Invokes GPU_GetPhysicalFrameBufferSize() from NVAPI
         */
        public unsafe NVAPIStatus GPU_GetPhysicalFrameBufferSize(NVAPIPhysicalGPUHandle physicalGPUHandle, UIntWrapper size)
        {
            // fixed pins the UIntWrapper so the GC cannot move the field while NVAPI writes into
            // it. size.value is not reset beforehand.
            fixed (UInt32* value = &size.value)
                return (NVAPIStatus)NVAPI.NvAPI_GPU_GetPhysicalFrameBufferSize(physicalGPUHandle.getHandle(), value);
        }

        /**
         * Invokes GPU_GetVirtualFrameBufferSize() from NVAPI
         */
        public unsafe NVAPIStatus GPU_GetVirtualFrameBufferSize(NVAPIPhysicalGPUHandle physicalGPUHandle, UIntWrapper size)
        {
            fixed (UInt32* value = &size.value)
                return (NVAPIStatus)NVAPI.NvAPI_GPU_GetVirtualFrameBufferSize(physicalGPUHandle.getHandle(), value);
        }

        /**
         * Invokes GPU_GetVbiosVersionString() from NVAPI
         */
        public unsafe NVAPIStatus GPU_GetVbiosVersionString(NVAPIPhysicalGPUHandle physicalGPUHandle, StringBuilder version)
        {
            sbyte* buffer = stackalloc sbyte[NVAPI.NVAPI_SHORT_STRING_MAX];
            NVAPIStatus status = (NVAPIStatus)NVAPI.NvAPI_GPU_GetVbiosVersionString(physicalGPUHandle.getHandle(), buffer);
            return appendText(status, buffer, version);
        }

        /**
         * Invokes GPU_GetCurrentPCIEDownstreamWidth() from NVAPI
         */
        public unsafe NVAPIStatus GPU_GetCurrentPCIEDownstreamWidth(NVAPIPhysicalGPUHandle physicalGPUHandle, UIntWrapper width)
        {
            // NVAPI writes straight into width.value. The field is not cleared first, so on
            // failure it may still hold an earlier value.
            fixed (UInt32* value = &width.value)
                return (NVAPIStatus)NVAPI.NvAPI_GPU_GetCurrentPCIEDownstreamWidth(physicalGPUHandle.getHandle(), value);
        }

        // copies an NVAPI short string into the StringBuilder on success
        private unsafe NVAPIStatus appendText(NVAPIStatus status, sbyte* buffer, StringBuilder text)
        {
            // The buffer is read only on success, because otherwise it may never have been
            // written. new string(sbyte*) reads up to the first zero byte. The text is appended to
            // any existing content of the StringBuilder, never replacing it.
            if (status == NVAPIStatus.NVAPI_OK)
                text.Append(new string(buffer));
            return status;
        }
    }

    /**
     * Container for a UInt32 that NVAPI returns by reference
     */
    public class UIntWrapper
    {
        /// <summary>
        /// This is a field rather than a property so the wrapper can take its address with fixed
        /// and hand it to NVAPI.
        /// </summary>
        public UInt32 value;
    }

    /**
     * System type of a GPU (NV_SYSTEM_TYPE)
     */
    public enum NVAPISystemType
    {
        /// <summary>
        /// These values line up with the UInt32 that GPU_GetSystemType stores, so callers can cast
        /// the value to this enum.
        /// </summary>
        NVAPI_SYSTEM_TYPE_UNKNOWN = 0,
        NVAPI_SYSTEM_TYPE_LAPTOP = 1,
        NVAPI_SYSTEM_TYPE_DESKTOP = 2
    }

    /**
     * Type of a GPU (NV_GPU_TYPE)
     */
    public enum NVAPIGPUType
    {
        /// <summary>
        /// These values line up with the UInt32 that GPU_GetGPUType stores.
        /// </summary>
        NVAPI_GPU_TYPE_UNKNOWN = 0,
        NVAPI_GPU_TYPE_INTEGRATED = 1,
        NVAPI_GPU_TYPE_DISCRETE = 2
    }
}
