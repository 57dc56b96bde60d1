// STAND-IN for NVIDIA's NVAPI (nvapi.dll, the SDK's nvapi.h binding) and the display driver behind it.
// Only the functions and types that nHancerNVAPIWrapper calls. It simulates one display \\.\DISPLAY1 driven by
// one logical GPU made of one physical GeForce, driver 186.18, and no unattached displays.
using System;
using System.Runtime.InteropServices;

namespace nHancerNVAPIWrapper
{
    // Opaque handle types of the SDK (NV_DECLARE_HANDLE)
    public struct NvDisplayHandle__ { public int unused; }
    public struct NvUnAttachedDisplayHandle__ { public int unused; }
    public struct NvPhysicalGpuHandle__ { public int unused; }
    public struct NvLogicalGpuHandle__ { public int unused; }

    // NV_DISPLAY_DRIVER_VERSION, version 1 (140 bytes)
    public unsafe struct NV_DISPLAY_DRIVER_VERSION
    {
        public uint version;
        public uint drvVersion;
        public uint bldChangeListNum;
        public fixed sbyte szBuildBranchString[64];
        public fixed sbyte szAdapterString[64];
    }

    public enum NV_SYSTEM_TYPE { NV_SYSTEM_TYPE_UNKNOWN = 0, NV_SYSTEM_TYPE_LAPTOP = 1, NV_SYSTEM_TYPE_DESKTOP = 2 }
    public enum NV_GPU_TYPE { NV_SYSTEM_TYPE_GPU_UNKNOWN = 0, NV_SYSTEM_TYPE_IGPU = 1, NV_SYSTEM_TYPE_DGPU = 2 }

    public static unsafe class NVAPI
    {
        public const int NVAPI_SHORT_STRING_MAX = 64;
        public const int NVAPI_MAX_PHYSICAL_GPUS = 64;
        public static readonly uint NV_DISPLAY_DRIVER_VERSION_VER = (uint)sizeof(NV_DISPLAY_DRIVER_VERSION) | (1 << 16);

        private const int OK = 0, END_ENUMERATION = -7, INVALID_HANDLE = -8, INVALID_ARGUMENT = -5,
            NOT_INITIALIZED = -4, INCOMPATIBLE_STRUCT_VERSION = -9;

        // the simulated hardware
        private static readonly NvDisplayHandle__* display = (NvDisplayHandle__*)Marshal.AllocHGlobal(4);
        private static readonly NvLogicalGpuHandle__* logicalGpu = (NvLogicalGpuHandle__*)Marshal.AllocHGlobal(4);
        private static readonly NvPhysicalGpuHandle__* physicalGpu = (NvPhysicalGpuHandle__*)Marshal.AllocHGlobal(4);
        private static bool initialized;

        private static int copy(string s, sbyte* dest)
        {
            if (dest == null)
                return INVALID_ARGUMENT;
            int i = 0;
            for (; i < s.Length && i < NVAPI_SHORT_STRING_MAX - 1; i++)
                dest[i] = (sbyte)s[i];
            dest[i] = 0;
            return OK;
        }

        private static int check(NvPhysicalGpuHandle__* gpu, void* result)
        {
            if (!initialized)
                return NOT_INITIALIZED;
            if (gpu != physicalGpu)
                return INVALID_HANDLE;
            return result == null ? INVALID_ARGUMENT : OK;
        }

        private static int check(NvDisplayHandle__* disp, void* result)
        {
            if (!initialized)
                return NOT_INITIALIZED;
            if (disp != display)
                return INVALID_HANDLE;
            return result == null ? INVALID_ARGUMENT : OK;
        }

        private static int uintResult(NvPhysicalGpuHandle__* gpu, uint* result, uint value)
        {
            int ret = check(gpu, result);
            if (ret == OK)
                *result = value;
            return ret;
        }

        /// <summary>
        /// Always succeeds and only sets a flag in this stub, while the real NvAPI_Initialize loads
        /// the driver interface and can fail, for example when no NVIDIA device is present.
        /// </summary>
        public static int NvAPI_Initialize()
        {
            initialized = true;
            return OK;
        }

        public static int NvAPI_GetInterfaceVersionString(sbyte* szDesc)
        {
            return initialized ? copy("NVidia Complete Version 1.10", szDesc) : NOT_INITIALIZED;
        }

        /// <summary>
        /// Only index 0 yields a handle here, so enumeration always ends after one display, whereas
        /// the real call walks every NVIDIA display the driver reports.
        /// </summary>
        public static int NvAPI_EnumNvidiaDisplayHandle(uint thisEnum, NvDisplayHandle__** pNvDispHandle)
        {
            if (!initialized)
                return NOT_INITIALIZED;
            if (pNvDispHandle == null)
                return INVALID_ARGUMENT;
            if (thisEnum > 0)
                return END_ENUMERATION;
            *pNvDispHandle = display;
            return OK;
        }

        public static int NvAPI_EnumNvidiaUnAttachedDisplayHandle(uint thisEnum, NvUnAttachedDisplayHandle__** pNvUnAttachedDispHandle)
        {
            if (!initialized)
                return NOT_INITIALIZED;
            return pNvUnAttachedDispHandle == null ? INVALID_ARGUMENT : END_ENUMERATION;
        }

        public static int NvAPI_GetPhysicalGPUFromUnAttachedDisplay(NvUnAttachedDisplayHandle__* hNvUnAttachedDisp, NvPhysicalGpuHandle__** pPhysicalGpu)
        {
            // there are no unattached displays, so no handle is valid
            return initialized ? INVALID_HANDLE : NOT_INITIALIZED;
        }

        public static int NvAPI_GetAssociatedNvidiaDisplayName(NvDisplayHandle__* hNvDisp, sbyte* szDisplayName)
        {
            int ret = check(hNvDisp, szDisplayName);
            return ret == OK ? copy("\\\\.\\DISPLAY1", szDisplayName) : ret;
        }

        public static int NvAPI_GetDisplayDriverVersion(NvDisplayHandle__* hNvDisplay, NV_DISPLAY_DRIVER_VERSION* pVersion)
        {
            int ret = check(hNvDisplay, pVersion);
            if (ret != OK)
                return ret;
            if (pVersion->version != NV_DISPLAY_DRIVER_VERSION_VER)
                return INCOMPATIBLE_STRUCT_VERSION;
            pVersion->drvVersion = 18618;
            pVersion->bldChangeListNum = 0;
            copy("r185_00", pVersion->szBuildBranchString);
            copy("GeForce 8800 GTX", pVersion->szAdapterString);
            return OK;
        }

        public static int NvAPI_GetLogicalGPUFromDisplay(NvDisplayHandle__* hNvDisp, NvLogicalGpuHandle__** pLogicalGPU)
        {
            int ret = check(hNvDisp, pLogicalGPU);
            if (ret == OK)
                *pLogicalGPU = logicalGpu;
            return ret;
        }

        /// <summary>
        /// Always reports exactly one physical GPU, while the real call can return several when the
        /// logical GPU spans linked physical GPUs.
        /// </summary>
        public static int NvAPI_GetPhysicalGPUsFromLogicalGPU(NvLogicalGpuHandle__* hLogicalGPU, NvPhysicalGpuHandle__** hPhysicalGPU, uint* pGpuCount)
        {
            if (!initialized)
                return NOT_INITIALIZED;
            if (hLogicalGPU != logicalGpu)
                return INVALID_HANDLE;
            if (hPhysicalGPU == null || pGpuCount == null)
                return INVALID_ARGUMENT;
            hPhysicalGPU[0] = physicalGpu;
            *pGpuCount = 1;
            return OK;
        }

        public static int NvAPI_GPU_GetFullName(NvPhysicalGpuHandle__* hPhysicalGpu, sbyte* szName)
        {
            int ret = check(hPhysicalGpu, szName);
            return ret == OK ? copy("GeForce 8800 GTX", szName) : ret;
        }

        /// <summary>
        /// Writes fixed identifiers instead of reading them from the device as the real call does.
        /// </summary>
        public static int NvAPI_GPU_GetPCIIdentifiers(NvPhysicalGpuHandle__* hPhysicalGpu, uint* pDeviceId, uint* pSubSystemId, uint* pRevisionId, uint* pExtDeviceId)
        {
            int ret = check(hPhysicalGpu, pDeviceId);
            if (ret != OK)
                return ret;
            if (pSubSystemId == null || pRevisionId == null || pExtDeviceId == null)
                return INVALID_ARGUMENT;
            *pDeviceId = 0x019110DE;
            *pSubSystemId = 0x039E10DE;
            *pRevisionId = 0xA2;
            *pExtDeviceId = 0x0191;
            return OK;
        }

        public static int NvAPI_GPU_GetSystemType(NvPhysicalGpuHandle__* hPhysicalGpu, NV_SYSTEM_TYPE* pSystemType)
        {
            int ret = check(hPhysicalGpu, pSystemType);
            if (ret == OK)
                *pSystemType = NV_SYSTEM_TYPE.NV_SYSTEM_TYPE_DESKTOP;
            return ret;
        }

        public static int NvAPI_GPU_GetGPUType(NvPhysicalGpuHandle__* hPhysicalGpu, NV_GPU_TYPE* pGpuType)
        {
            int ret = check(hPhysicalGpu, pGpuType);
            if (ret == OK)
                *pGpuType = NV_GPU_TYPE.NV_SYSTEM_TYPE_DGPU;
            return ret;
        }

        public static int NvAPI_GPU_GetPhysicalFrameBufferSize(NvPhysicalGpuHandle__* hPhysicalGpu, uint* pSize)
        {
            return uintResult(hPhysicalGpu, pSize, 786432);
        }

        public static int NvAPI_GPU_GetVirtualFrameBufferSize(NvPhysicalGpuHandle__* hPhysicalGpu, uint* pSize)
        {
            return uintResult(hPhysicalGpu, pSize, 1048576);
        }

        public static int NvAPI_GPU_GetVbiosVersionString(NvPhysicalGpuHandle__* hPhysicalGpu, sbyte* szBiosRevision)
        {
            int ret = check(hPhysicalGpu, szBiosRevision);
            return ret == OK ? copy("60.80.0D.00.01", szBiosRevision) : ret;
        }

        public static int NvAPI_GPU_GetCurrentPCIEDownstreamWidth(NvPhysicalGpuHandle__* hPhysicalGpu, uint* pWidth)
        {
            return uintResult(hPhysicalGpu, pWidth, 16);
        }
    }
}
