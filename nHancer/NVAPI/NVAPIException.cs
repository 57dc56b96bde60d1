/*
 * Wraps an NVAPIStatus return code in an exception, so a failed wrapper call can be thrown and
 * caught like any other .NET error. The constructor stores the code, Status hands it back
 * unchanged, and Message turns it into English text on every read through one switch over the
 * enum. The base class is given no message, so the overridden Message supplies the exception's
 * text.
 */
using System;
using nHancerNVAPIWrapper;

namespace nHancer.NVAPI {
    /// <summary>
    /// Because it derives from ApplicationException, a handler catching ApplicationException or
    /// Exception also catches it. Because it is internal, only code in the same assembly can name
    /// the type.
    /// </summary>
    internal class NVAPIException : ApplicationException {
        /// <summary>
        /// Accepts any status value, including NVAPI_OK or an integer with no enum name. Nothing is
        /// checked here, because Message has a case for every input.
        /// </summary>
        public NVAPIException(NVAPIStatus status) {
            this.status = status;
        }

        /// <summary>
        /// Returns the code exactly as it was passed to the constructor, so a handler can compare
        /// it with an enum member instead of matching on the Message text.
        /// </summary>
        public NVAPIStatus Status {
            get {
                return status;
            }
        }

        /// <summary>
        /// Built on each read rather than stored, so the text always matches status; the base
        /// message is not used at all.
        /// </summary>
        public override string Message {
            get {
                // Each case returns directly, so there is no fall-through. Any status not listed
                // here, whether a named enum member or an unnamed integer, drops to default.
                switch (status) {
                    // NVAPI_OK still gets text, so an exception built from a success code yields a
                    // readable Message instead of reaching default.
                    case NVAPIStatus.NVAPI_OK: return "Success";
                    case NVAPIStatus.NVAPI_ERROR: return "Generic error";
                    // This case and NVAPI_D3D10_1_LIBRARY_NOT_FOUND are the two whose text names a
                    // specific DLL that could not be loaded.
                    case NVAPIStatus.NVAPI_LIBRARY_NOT_FOUND: return "nvapi.dll can not be loaded";
                    case NVAPIStatus.NVAPI_NO_IMPLEMENTATION: return "not implemented in current driver installation";
                    case NVAPIStatus.NVAPI_API_NOT_INITIALIZED: return "NVAPIStatus.NVAPI_Initialize has not been called (successfully)";
                    case NVAPIStatus.NVAPI_INVALID_ARGUMENT: return "invalid argument";
                    case NVAPIStatus.NVAPI_NVIDIA_DEVICE_NOT_FOUND: return "no NVIDIA display driver was found";
                    case NVAPIStatus.NVAPI_END_ENUMERATION: return "no more to enum";
                    case NVAPIStatus.NVAPI_INVALID_HANDLE: return "invalid handle";
                    case NVAPIStatus.NVAPI_INCOMPATIBLE_STRUCT_VERSION: return "an argument's structure version is not supported";
                    case NVAPIStatus.NVAPI_HANDLE_INVALIDATED: return "handle is no longer valid (likely due to GPU or display re-configuration)";
                    case NVAPIStatus.NVAPI_OPENGL_CONTEXT_NOT_CURRENT: return "no NVIDIA OpenGL context is current (but needs to be)";
                    case NVAPIStatus.NVAPI_NO_GL_EXPERT: return "OpenGL Expert is not supported by the current drivers";
                    case NVAPIStatus.NVAPI_INSTRUMENTATION_DISABLED: return "OpenGL Expert is supported, but driver instrumentation is currently disabled";
                    case NVAPIStatus.NVAPI_EXPECTED_LOGICAL_GPU_HANDLE: return "expected a logical GPU handle for one or more parameters";
                    case NVAPIStatus.NVAPI_EXPECTED_PHYSICAL_GPU_HANDLE: return "expected a physical GPU handle for one or more parameters";
                    case NVAPIStatus.NVAPI_EXPECTED_DISPLAY_HANDLE: return "expected an NV display handle for one or more parameters";
                    case NVAPIStatus.NVAPI_INVALID_COMBINATION: return "used in some commands to indicate that the combination of parameters is not valid";
                    case NVAPIStatus.NVAPI_NOT_SUPPORTED: return "Requested feature not supported in the selected GPU";
                    case NVAPIStatus.NVAPI_PORTID_NOT_FOUND: return "NO port ID found for I2C transaction";
                    case NVAPIStatus.NVAPI_EXPECTED_UNATTACHED_DISPLAY_HANDLE: return "expected an unattached display handle as one of the input param";
                    case NVAPIStatus.NVAPI_INVALID_PERF_LEVEL: return "invalid perf level";
                    case NVAPIStatus.NVAPI_DEVICE_BUSY: return "device is busy, request not fulfilled";
                    case NVAPIStatus.NVAPI_NV_PERSIST_FILE_NOT_FOUND: return "NV persist file is not found";
                    case NVAPIStatus.NVAPI_PERSIST_DATA_NOT_FOUND: return "NV persist data is not found";
                    case NVAPIStatus.NVAPI_EXPECTED_TV_DISPLAY: return "expected TV output display";
                    case NVAPIStatus.NVAPI_EXPECTED_TV_DISPLAY_ON_DCONNECTOR: return "expected TV output on D Connector - HDTV_EIAJ4120.";
                    case NVAPIStatus.NVAPI_NO_ACTIVE_SLI_TOPOLOGY: return "SLI is not active on this device";
                    case NVAPIStatus.NVAPI_SLI_RENDERING_MODE_NOTALLOWED: return "setup of SLI rendering mode is not possible right now";
                    case NVAPIStatus.NVAPI_EXPECTED_DIGITAL_FLAT_PANEL: return "expected digital flat panel";
                    case NVAPIStatus.NVAPI_ARGUMENT_EXCEED_MAX_SIZE: return "argument exceeds expected size";
                    case NVAPIStatus.NVAPI_DEVICE_SWITCHING_NOT_ALLOWED: return "inhibit ON due to one of the flags in NV_GPU_DISPLAY_CHANGE_INHIBIT or SLI Active";
                    case NVAPIStatus.NVAPI_TESTING_CLOCKS_NOT_SUPPORTED: return "testing clocks not supported";
                    case NVAPIStatus.NVAPI_UNKNOWN_UNDERSCAN_CONFIG: return "the specified underscan config is from an unknown source (e.g. INF)";
                    case NVAPIStatus.NVAPI_TIMEOUT_RECONFIGURING_GPU_TOPO: return "timeout while reconfiguring GPUs";
                    case NVAPIStatus.NVAPI_DATA_NOT_FOUND: return "Requested data was not found";
                    case NVAPIStatus.NVAPI_EXPECTED_ANALOG_DISPLAY: return "expected analog display";
                    case NVAPIStatus.NVAPI_NO_VIDLINK: return "No SLI video bridge present";
                    case NVAPIStatus.NVAPI_REQUIRES_REBOOT: return "NVAPI requires reboot for its settings to take effect";
                    case NVAPIStatus.NVAPI_INVALID_HYBRID_MODE: return "the function is not supported with the current hybrid mode.";
                    case NVAPIStatus.NVAPI_MIXED_TARGET_TYPES: return "The target types are not all the same";
                    case NVAPIStatus.NVAPI_SYSWOW64_NOT_SUPPORTED: return "the function is not supported from 32-bit on a 64-bit system";
                    case NVAPIStatus.NVAPI_IMPLICIT_SET_GPU_TOPOLOGY_CHANGE_NOT_ALLOWED: return "there is any implicit GPU topo active. Use NVAPIStatus.NVAPI_SetHybridMode to change topology.";
                    case NVAPIStatus.NVAPI_REQUEST_USER_TO_CLOSE_NON_MIGRATABLE_APPS: return "Prompt the user to close all non-migratable apps.";
                    case NVAPIStatus.NVAPI_OUT_OF_MEMORY: return "Could not allocate sufficient memory to complete the call";
                    case NVAPIStatus.NVAPI_WAS_STILL_DRAWING: return "The previous operation that is transferring information to or from this surface is incomplete";
                    case NVAPIStatus.NVAPI_FILE_NOT_FOUND: return "The file was not found";
                    case NVAPIStatus.NVAPI_TOO_MANY_UNIQUE_STATE_OBJECTS: return "There are too many unique instances of a particular type of state object";
                    case NVAPIStatus.NVAPI_INVALID_CALL: return "The method call is invalid. For example, a method's parameter may not be a valid pointer";
                    case NVAPIStatus.NVAPI_D3D10_1_LIBRARY_NOT_FOUND: return "d3d10_1.dll can not be loaded";
                    case NVAPIStatus.NVAPI_FUNCTION_NOT_FOUND: return "Couldn't find the function in loaded dll library";
                    // Concatenating status calls Enum.ToString, which gives the member name for a
                    // defined value and the plain number for a value without a name. An unlisted
                    // code therefore still appears in the text.
                    default: return "Unknown error (" + status + ")";
                }
            }
        }

        #region Data members

        /// <summary>
        /// Assigned only in the constructor and never changed afterwards in this class, so Status
        /// and Message stay consistent for the lifetime of the exception.
        /// </summary>
        private NVAPIStatus status;

        #endregion
    }
}
