/*
 * Checks that NVAPIWrapper, and the nvAPI class built on it, report one attached display with its
 * driver, one logical GPU holding one physical GPU, and no unattached displays. The first test
 * calls the wrapper step by step, and each call fills a caller-allocated object whose handle feeds
 * the next call. The second test runs nvAPI's own enumeration. It then reaches the private
 * queryPhysicalGPU by reflection to see a failing status arrive as an NVAPIException.
 */
using System.Collections;
using System.Reflection;
using System.Text;
using nHancer.NVAPI;
using nHancerNVAPIWrapper;
using Xunit;

namespace nHancerTests
{
    // GPU detection through the wrapper, on the NVAPI stand-in
    public class NVAPIWrapperTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so this wrapper is not shared between
        /// the two tests.
        /// </summary>
        private readonly NVAPIWrapper wrapper = new NVAPIWrapper();

        [Fact]
        public void DetectsDisplayDriverAndGPU()
        {
            Assert.Equal(NVAPIStatus.NVAPI_OK, wrapper.Initialize());
            NVAPIDisplayHandle display = new NVAPIDisplayHandle();
            // Index 0 fills the one display handle, and index 1 already returns
            // NVAPI_END_ENUMERATION, which fixes the display count at exactly one.
            Assert.Equal(NVAPIStatus.NVAPI_OK, wrapper.EnumNvidiaDisplayHandle(0, display));
            Assert.Equal(NVAPIStatus.NVAPI_END_ENUMERATION, wrapper.EnumNvidiaDisplayHandle(1, new NVAPIDisplayHandle()));

            StringBuilder name = new StringBuilder();
            Assert.Equal(NVAPIStatus.NVAPI_OK, wrapper.GetAssociatedNvidiaDisplayName(display, name));
            Assert.Equal(@"\\.\DISPLAY1", name.ToString());
            NVAPIDriverVersion version = new NVAPIDriverVersion();
            Assert.Equal(NVAPIStatus.NVAPI_OK, wrapper.GetDisplayDriverVersion(display, version));
            Assert.Equal(18618u, version.drvVersion);
            Assert.Equal("GeForce 8800 GTX", version.AdapterString);

            NVAPILogicalGPUHandle logical = new NVAPILogicalGPUHandle();
            Assert.Equal(NVAPIStatus.NVAPI_OK, wrapper.GetLogicalGPUFromDisplay(display, logical));
            ArrayList physical = new ArrayList();
            // The physical handles are added to the caller's ArrayList, and Assert.Single fails
            // unless exactly one entry arrives.
            Assert.Equal(NVAPIStatus.NVAPI_OK, wrapper.GetPhysicalGPUsFromLogicalGPU(logical, physical));
            NVAPIPhysicalGPUHandle gpu = Assert.IsType<NVAPIPhysicalGPUHandle>(Assert.Single(physical));

            StringBuilder fullName = new StringBuilder();
            Assert.Equal(NVAPIStatus.NVAPI_OK, wrapper.GPU_GetFullName(gpu, fullName));
            Assert.Equal("GeForce 8800 GTX", fullName.ToString());
            NVAPIPCIIdentifiers ids = new NVAPIPCIIdentifiers();
            Assert.Equal(NVAPIStatus.NVAPI_OK, wrapper.GPU_GetPCIIdentifiers(gpu, ids));
            Assert.Equal(0x0191u, ids.extDeviceID);
            UIntWrapper type = new UIntWrapper();
            Assert.Equal(NVAPIStatus.NVAPI_OK, wrapper.GPU_GetGPUType(gpu, type));
            // The GPU type comes back as a raw uint in UIntWrapper and is cast to the enum only
            // for comparison.
            Assert.Equal(NVAPIGPUType.NVAPI_GPU_TYPE_DISCRETE, (NVAPIGPUType)type.value);
            Assert.Equal(NVAPIStatus.NVAPI_END_ENUMERATION, wrapper.EnumNvidiaUnAttachedDisplayHandle(0, new NVAPIUnAttachedDisplayHandle()));
        }

        // nHancer's nvAPI over the wrapper: what the start reads (also when enumerated again: one card of its PCI id),
        // and a failing status as NVAPIException
        [Fact]
        public void NvAPIEnumeratesTheGPUAndReportsFailures()
        {
            nvAPI api = new nvAPI();
            api.EnumDisplays();
            // Enumerating twice checks that a repeat does not add to the lists: one display and a
            // count of 1 cards per PCI id remain.
            api.EnumDisplays();
            Assert.Equal(1, api.MaxNumOfCardsWithSamePCIId);
            NVAPIDisplay display = Assert.Single(api.DisplayList);
            Assert.Equal(@"\\.\DISPLAY1", display.DisplayName);
            Assert.Equal(18618u, display.DriverVersion);
            NVAPIPhysicalGPU gpu = Assert.Single(display.LogicalGPU.PhysGPUList);
            Assert.Equal("GeForce 8800 GTX", gpu.FullName);
            Assert.Equal(NVAPIGPUType.NVAPI_GPU_TYPE_DISCRETE, gpu.GPUType);
            Assert.Empty(api.UnAttachedDisplayList);

            // Reflection's Invoke wraps anything the target throws in TargetInvocationException.
            // The NVAPIException is therefore read from InnerException, and a newly constructed,
            // unfilled physical handle is what draws NVAPI_INVALID_HANDLE.
            TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => typeof(nvAPI)
                .GetMethod("queryPhysicalGPU", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(api, new object[] { new NVAPIPhysicalGPUHandle() }));
            Assert.Equal(NVAPIStatus.NVAPI_INVALID_HANDLE, Assert.IsType<NVAPIException>(e.InnerException).Status);
            Assert.Equal("invalid handle", e.InnerException.Message);
        }
    }
}
