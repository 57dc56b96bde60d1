namespace nHancerNVAPIWrapper
{
    /**
     * NVAPI Status codes
     */
    public enum NVAPIStatus
    {
        /// <summary>
        /// Values mirror the native NVAPI return codes. Every wrapper method casts the native int
        /// straight to this enum, so a renumbered member would misreport the result of a call.
        /// </summary>
        NVAPI_FUNCTION_NOT_FOUND = -136, //Trying to call something that simply can't be found in the DLL.
        NVAPI_D3D10_1_LIBRARY_NOT_FOUND = -135,
        NVAPI_INVALID_CALL = -134,//Invalid Function Call, this simply means you're making invalid use of the NVAPI.
        NVAPI_TOO_MANY_UNIQUE_STATE_OBJECTS = -133,//NVAPI call failure.
        NVAPI_FILE_NOT_FOUND = -132, //NVAPI call failure.
        NVAPI_WAS_STILL_DRAWING = -131, //NVAPI call failure.
        NVAPI_OUT_OF_MEMORY = -130, //NVAPI call failure.

        NVAPI_REQUEST_USER_TO_CLOSE_NON_MIGRATABLE_APPS = -129,
        NVAPI_IMPLICIT_SET_GPU_TOPOLOGY_CHANGE_NOT_ALLOWED = -128,
        NVAPI_SYSWOW64_NOT_SUPPORTED = -127,
        NVAPI_MIXED_TARGET_TYPES = -126,
        NVAPI_INVALID_HYBRID_MODE = -125,
        NVAPI_REQUIRES_REBOOT = -124,
        NVAPI_NO_VIDLINK = -123,
        NVAPI_EXPECTED_ANALOG_DISPLAY = -122,
        NVAPI_DATA_NOT_FOUND = -121,
        NVAPI_TIMEOUT_RECONFIGURING_GPU_TOPO = -120,
        NVAPI_UNKNOWN_UNDERSCAN_CONFIG = -119,
        NVAPI_TESTING_CLOCKS_NOT_SUPPORTED = -118,
        NVAPI_DEVICE_SWITCHING_NOT_ALLOWED = -117,
        NVAPI_ARGUMENT_EXCEED_MAX_SIZE = -116,
        NVAPI_EXPECTED_DIGITAL_FLAT_PANEL = -115,
        NVAPI_SLI_RENDERING_MODE_NOTALLOWED = -114,
        NVAPI_NO_ACTIVE_SLI_TOPOLOGY = -113,
        NVAPI_EXPECTED_TV_DISPLAY_ON_DCONNECTOR = -112,
        NVAPI_EXPECTED_TV_DISPLAY = -111,
        NVAPI_PERSIST_DATA_NOT_FOUND = -110,
        NVAPI_NV_PERSIST_FILE_NOT_FOUND = -109,
        NVAPI_DEVICE_BUSY = -108,
        NVAPI_INVALID_PERF_LEVEL = -107,
        NVAPI_EXPECTED_UNATTACHED_DISPLAY_HANDLE = -106,
        NVAPI_PORTID_NOT_FOUND = -105,
        NVAPI_NOT_SUPPORTED = -104,
        NVAPI_INVALID_COMBINATION = -103,
        NVAPI_EXPECTED_DISPLAY_HANDLE = -102,
        NVAPI_EXPECTED_PHYSICAL_GPU_HANDLE = -101,
        NVAPI_EXPECTED_LOGICAL_GPU_HANDLE = -100,
        /// <summary>
        /// The range jumps from -100 to -13. A native code in the gap still casts, but to an
        /// unnamed value that ToString prints as a bare number.
        /// </summary>
        NVAPI_INSTRUMENTATION_DISABLED = -13, //NVAPI call failure.
        NVAPI_NO_GL_EXPERT = -12, //NVAPI call failure.
        NVAPI_OPENGL_CONTEXT_NOT_CURRENT = -11, //NVAPI call failure.
        NVAPI_HANDLE_INVALIDATED = -10, //NVAPI call failure.
        NVAPI_INCOMPATIBLE_STRUCT_VERSION = -9, //NVAPI call failure.
        NVAPI_INVALID_HANDLE = -8,
        NVAPI_END_ENUMERATION = -7, //Self explanatory, nothing to enumerate.
        NVAPI_NVIDIA_DEVICE_NOT_FOUND = -6, //No Nvidia GPU was found.
        NVAPI_INVALID_ARGUMENT = -5,
        NVAPI_API_NOT_INITIALIZED = -4, //Call NvAPI_Initialize().
        NVAPI_NO_IMPLEMENTATION = -3, //Self explanatory, was not implemented into the DLL.
        NVAPI_LIBRARY_NOT_FOUND = -2, //Most likely nvapi.dll the wrapper depends on is missing.
        NVAPI_ERROR = -1, //General NVAPI call failure.
        /// <summary>
        /// Only zero means success. Several wrapper methods copy results out only when the status
        /// equals this value.
        /// </summary>
        NVAPI_OK = 0 //Success.
    };
}
