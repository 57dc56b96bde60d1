/*
 * Gathers NVIDIA display and GPU details through the NVAPI wrapper. The constructor initializes
 * the wrapper, and EnumDisplays must be called before the lists and MaxNumOfCardsWithSamePCIId
 * hold anything; each call clears and rebuilds them. It walks attached displays, resolving each to
 * a logical GPU and its physical GPUs, then unattached displays, each to a single physical GPU.
 * queryPhysicalGPU collects per-GPU details and counts distinct GPUs per PCI device ID. Any status
 * other than OK, except the end-of-enumeration status that closes each loop, becomes an
 * NVAPIException.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using nHancerNVAPIWrapper;

namespace nHancer.NVAPI
{
    public class nvAPI
    {
        private nHancerNVAPIWrapper.NVAPIWrapper wrapper;
        private List<NVAPIDisplay> displayList = new List<NVAPIDisplay>();
        private List<NVAPIUnAttachedDisplay> unAttachedDisplayList = new List<NVAPIUnAttachedDisplay>();
        /// <summary>
        /// Number of distinct physical GPUs seen per extended device ID, keyed by that ID in
        /// uppercase hex.
        /// </summary>
        private Dictionary<string, int> CardIDCount = new Dictionary<string,int>();
        /// <summary>
        /// Shared with CardIDCount across both enumeration passes of one EnumDisplays call.
        /// </summary>
        private HashSet<IntPtr> countedGPUs = new HashSet<IntPtr>();
        /// <summary>
        /// Largest value in CardIDCount, computed at the end of EnumDisplays.
        /// </summary>
        private int maxNumOfCardsWithSamePCIId;

        #region Constructor
        public nvAPI()
        {
            // Initialization must succeed before any other wrapper call; on failure the
            // constructor throws and no object is returned.
            wrapper = new nHancerNVAPIWrapper.NVAPIWrapper();

            NVAPIStatus status = wrapper.Initialize();
            if (status != NVAPIStatus.NVAPI_OK)
            {
                throw new NVAPIException(status);
            }
        } 
        #endregion

        #region API Vers Property
        public string APIVers
        {
            get
            {
                // Asks the wrapper each time the property is read rather than caching the string.
                StringBuilder InterfaceVersionString = new StringBuilder();
                NVAPIStatus status = wrapper.GetInterfaceVersionString(InterfaceVersionString);
                if (status != NVAPIStatus.NVAPI_OK)
                {
                    throw new NVAPIException(status);
                }

                return InterfaceVersionString.ToString();
            }
        } 
        #endregion

        #region querPhysicalGPU method
        private NVAPIPhysicalGPU queryPhysicalGPU(
            NVAPIPhysicalGPUHandle physicalGPUHandle)
        {
            NVAPIPCIIdentifiers ids = new NVAPIPCIIdentifiers();
            NVAPIStatus ret = wrapper.GPU_GetPCIIdentifiers(physicalGPUHandle, ids);
            if (ret != NVAPIStatus.NVAPI_OK)
            {
                throw new NVAPIException(ret);
            }

            // Example: two cards share an ID, one driving two displays and the other an unattached
            // display. The first display counts 1, the second finds the handle already in
            // countedGPUs and stays at 1, and the unattached one brings the count to 2.
            string sID = ids.extDeviceID.ToString("X");
            // Count before this GPU is considered, 0 for an ID not yet seen.
            int cnt = CardIDCount.ContainsKey(sID) ? CardIDCount[sID] : 0;
            IntPtr gpu;
            unsafe { gpu = (IntPtr)physicalGPUHandle.getHandle(); }
            // a GPU that drives several displays is met once for each of them: count it once
            if (countedGPUs.Add(gpu))
                cnt++;
            CardIDCount[sID] = cnt;

            StringBuilder fullName = new StringBuilder();
            ret = wrapper.GPU_GetFullName(physicalGPUHandle, fullName);
            if (ret != NVAPIStatus.NVAPI_OK)
            {
                throw new NVAPIException(ret);
            }

            // One UIntWrapper is reused for several queries, so each result is copied out right
            // after its call, before the next call writes into it.
            UIntWrapper uintWrapper = new UIntWrapper();
            ret = wrapper.GPU_GetSystemType(physicalGPUHandle, uintWrapper);
            if (ret != NVAPIStatus.NVAPI_OK)
            {
                throw new NVAPIException(ret);
            }
            NVAPISystemType systemType = (NVAPISystemType)uintWrapper.value;

            ret = wrapper.GPU_GetGPUType(physicalGPUHandle, uintWrapper);
            if (ret != NVAPIStatus.NVAPI_OK)
            {
                throw new NVAPIException(ret);
            }
            NVAPIGPUType GPUType = (NVAPIGPUType)uintWrapper.value;

            ret = wrapper.GPU_GetPhysicalFrameBufferSize(
                physicalGPUHandle, uintWrapper);
            if (ret != NVAPIStatus.NVAPI_OK)
            {
                throw new NVAPIException(ret);
            }
            UInt32 physicalFrameBufferSize = uintWrapper.value;

            ret = wrapper.GPU_GetVirtualFrameBufferSize(
                physicalGPUHandle, uintWrapper);
            if (ret != NVAPIStatus.NVAPI_OK)
            {
                throw new NVAPIException(ret);
            }
            UInt32 virtualFrameBufferSize = uintWrapper.value;

            StringBuilder VBiosVersionString = new StringBuilder();
            ret = wrapper.GPU_GetVbiosVersionString(
                physicalGPUHandle, VBiosVersionString);
            if (ret != NVAPIStatus.NVAPI_OK)
            {
                throw new NVAPIException(ret);
            }

            ret = wrapper.GPU_GetCurrentPCIEDownstreamWidth(
                physicalGPUHandle, uintWrapper);
            if (ret != NVAPIStatus.NVAPI_OK)
            {
                throw new NVAPIException(ret);
            }
            UInt32 currPCIEDownstreamWidth = uintWrapper.value;

            // Every wrapper call above must return OK; the first failure throws and no GPU object
            // is built.
            return new NVAPIPhysicalGPU(
                physicalGPUHandle, fullName.ToString(), ids, systemType,
                GPUType, physicalFrameBufferSize, virtualFrameBufferSize,
                VBiosVersionString.ToString(), currPCIEDownstreamWidth);
        } 
        #endregion

        #region EnumDisplays method
        public void EnumDisplays()
        {
            // Clearing all four collections makes each call a fresh enumeration; without clearing
            // countedGPUs, a GPU seen on an earlier call would never be counted again.
            displayList.Clear();
            unAttachedDisplayList.Clear();
            CardIDCount.Clear();
            countedGPUs.Clear();

            // Display indices start at 0 and rise by one per call until the wrapper stops
            // returning OK.
            int i = 0;
            NVAPIStatus ret;
            do
            {
                // A fresh handle per index, since each one is kept inside the NVAPIDisplay added
                // to the list.
                NVAPIDisplayHandle displayHandle = new NVAPIDisplayHandle();
                ret = wrapper.EnumNvidiaDisplayHandle(i++, displayHandle);

                if (ret == NVAPIStatus.NVAPI_OK)
                {
                    StringBuilder name = new StringBuilder();
                    NVAPIStatus retStatus = wrapper.GetAssociatedNvidiaDisplayName(
                        displayHandle, name);
                    if (retStatus != NVAPIStatus.NVAPI_OK)
                    {
                        throw new NVAPIException(retStatus);
                    }

                    NVAPIDriverVersion driverVers = new NVAPIDriverVersion();
                    retStatus = wrapper.GetDisplayDriverVersion(displayHandle, driverVers);
                    if (retStatus != NVAPIStatus.NVAPI_OK)
                    {
                        throw new NVAPIException(retStatus);
                    }

                    NVAPILogicalGPUHandle logHandle = new NVAPILogicalGPUHandle();
                    retStatus = wrapper.GetLogicalGPUFromDisplay(displayHandle, logHandle);
                    if (retStatus != NVAPIStatus.NVAPI_OK)
                    {
                        throw new NVAPIException(retStatus);
                    }

                    ArrayList physHandleArray = new ArrayList();
                    retStatus = wrapper.GetPhysicalGPUsFromLogicalGPU(logHandle, physHandleArray);
                    if (retStatus != NVAPIStatus.NVAPI_OK)
                    {
                        throw new NVAPIException(retStatus);
                    }

                    List<NVAPIPhysicalGPU> physGPUs = new List<NVAPIPhysicalGPU>();

                    // A logical GPU may list more than one physical GPU; each is queried and
                    // counted.
                    foreach (NVAPIPhysicalGPUHandle handle in physHandleArray)
                    {
                        NVAPIPhysicalGPU physGPU = queryPhysicalGPU(handle);
                        physGPUs.Add(physGPU);
                    }

                    NVAPILogicalGPU logGPU = new NVAPILogicalGPU(
                        logHandle, physGPUs);

                    displayList.Add(new NVAPIDisplay(displayHandle,
                        name.ToString(), driverVers, logGPU));
                }
            } while (ret == NVAPIStatus.NVAPI_OK);

            // Ending with anything but END_ENUMERATION throws; displays gathered before it stay in
            // the list, but the unattached pass and the maximum are skipped.
            if (ret != NVAPIStatus.NVAPI_END_ENUMERATION)
            {
                throw new NVAPIException(ret);
            }

            // Unattached displays reuse the same counters, so their GPUs join the per-ID counts.
            i = 0;
            do
            {
                NVAPIUnAttachedDisplayHandle displayHandle =
                    new NVAPIUnAttachedDisplayHandle();
                ret = wrapper.EnumNvidiaUnAttachedDisplayHandle(i++, displayHandle);

                if (ret == NVAPIStatus.NVAPI_OK)
                {
                    NVAPIPhysicalGPUHandle physHandle = new NVAPIPhysicalGPUHandle();
                    NVAPIStatus retStatus =
                        wrapper.GetPhysicalGPUFromUnAttachedDisplay(displayHandle, physHandle);
                    if (retStatus != NVAPIStatus.NVAPI_OK)
                    {
                        throw new NVAPIException(retStatus);
                    }

                    NVAPIPhysicalGPU physGPU = queryPhysicalGPU(physHandle);

                    unAttachedDisplayList.Add(new NVAPIUnAttachedDisplay(displayHandle,
                        physGPU));
                }
            } while (ret == NVAPIStatus.NVAPI_OK);

            if (ret != NVAPIStatus.NVAPI_END_ENUMERATION)
            {
                throw new NVAPIException(ret);
            }

            // With no GPUs found the maximum stays 0.
            maxNumOfCardsWithSamePCIId = 0;
            foreach (int val in CardIDCount.Values)
            {
                if (val > maxNumOfCardsWithSamePCIId)
                {
                    maxNumOfCardsWithSamePCIId = val;
                }
            }
        } 
        #endregion

        #region Properties
        /// <summary>
        /// These return the internal lists themselves, which the next EnumDisplays call clears.
        /// </summary>
        public List<NVAPIDisplay> DisplayList
        {
            get { return displayList; }
        }

        public List<NVAPIUnAttachedDisplay> UnAttachedDisplayList
        {
            get { return unAttachedDisplayList; }
        }

        public int MaxNumOfCardsWithSamePCIId
        {
            get { return maxNumOfCardsWithSamePCIId; }
        } 
        #endregion
    }
}
