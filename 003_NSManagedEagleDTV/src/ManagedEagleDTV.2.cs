/*
 * Owns one native UnmanagedEagleDTV object through a raw pointer and forwards each public call to
 * it, converting IntPtr handles to native handle types and native integer results into bool or
 * HRESULT-style values. The constructor allocates and constructs the native object, and Dispose
 * deletes it and frees the three GCHandles. Every forwarding method dereferences the pointer, so
 * no call may follow Dispose. Native SDT, EIT and file notifications arrive through the private
 * handlers, which copy native data into managed M_ objects and pass them to the application's
 * delegates.
 */
using System;
using System.Runtime.InteropServices;

namespace NS_ManagedEagleDTV
{
    public partial class ManagedEagleDTV : IDisposable
    {
        /// <summary>
        /// This is null only after Dispose or when allocation returned null. The forwarding methods
        /// dereference it without a check, so it must be non-null whenever they run.
        /// </summary>
        private unsafe UnmanagedEagleDTV* m_pUMEagleDTV;
        /// <summary>
        /// The App delegates are the application's callbacks. The Asm delegates have the native N
        /// signatures matched by the private handlers below.
        /// </summary>
        private UpdateSDTNotification m_UpdateSDTNotificationApp;
        private UpdateSDTNotificationN m_UpdateSDTNotificationAsm;
        private UpdateEITNotification m_UpdateEITNotificationApp;
        private UpdateEITNotificationN m_UpdateEITNotificationAsm;
        private UpdateFileNotification m_UpdateFileNotificationApp;
        private UpdateFileNotificationN m_UpdateFileNotificationAsm;
        /// <summary>
        /// Both dispose paths free these only when IsAllocated is true, so an unallocated or
        /// already-freed handle is skipped.
        /// </summary>
        private GCHandle m_gchSDT;
        private GCHandle m_gchEIT;
        private GCHandle m_gchFile;

        //***************************************************************
        // Friend wrapper functions
        //***************************************************************

        public unsafe M_DeviceType Prop_DeviceType
        {
            get { return (M_DeviceType)(m_pUMEagleDTV->get_DeviceType()); }
        }

        //***************************************************************
        // Public wrapper functions
        //***************************************************************

        public unsafe ManagedEagleDTV()
        {
            // Memory is allocated raw first and constructed separately, so a Construct that throws
            // can be undone by deleting mem in the finally block.
            UnmanagedEagleDTV* mem = (UnmanagedEagleDTV*)@new((uint)sizeof(UnmanagedEagleDTV));
            bool constructed = false;
            UnmanagedEagleDTV* obj;
            try
            {
                if (mem != null)
                {
                    obj = mem->Construct();
                }
                else
                {
                    // A failed allocation leaves m_pUMEagleDTV null instead of throwing.
                    obj = null;
                }
                // This is set only after Construct returns. If Construct throws, constructed stays
                // false and mem is deleted before the exception propagates.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(mem);
                }
            }
            m_pUMEagleDTV = obj;
        }

        private unsafe void FreeOnFinalize()
        {
            // Free your own state (unmanaged objects).
            if (m_gchSDT.IsAllocated)
            {
                m_gchSDT.Free();
            }
            if (m_gchEIT.IsAllocated)
            {
                m_gchEIT.Free();
            }
            if (m_gchFile.IsAllocated)
            {
                m_gchFile.Free();
            }
            UnmanagedEagleDTV* umEagleDTV = m_pUMEagleDTV;
            if (umEagleDTV != null)
            {
                delete(umEagleDTV);
                // Nulling the pointer after delete makes a second dispose call skip the delete.
                m_pUMEagleDTV = null;
            }
        }

        private unsafe void FreeOnDispose()
        {
            if (m_gchSDT.IsAllocated)
            {
                m_gchSDT.Free();
            }
            if (m_gchEIT.IsAllocated)
            {
                m_gchEIT.Free();
            }
            if (m_gchFile.IsAllocated)
            {
                m_gchFile.Free();
            }
            UnmanagedEagleDTV* umEagleDTV = m_pUMEagleDTV;
            if (umEagleDTV != null)
            {
                delete(umEagleDTV);
                m_pUMEagleDTV = null;
            }
        }

        /// <summary>
        /// Dispose() passes true to select FreeOnDispose; false selects FreeOnFinalize, which
        /// performs the same releases.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                FreeOnDispose();
            }
            else
            {
                FreeOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Everything is already released, so finalization for this object is suppressed.
            GC.SuppressFinalize(this);
        }

        public unsafe void StopMonitorDirectoryChanges()
        {
            // A zero handle means there is no semaphore, so nothing is released. Otherwise one
            // count is released, letting one thread waiting on it continue.
            uint hSemaphore = (uint)(m_pUMEagleDTV->m_hLoadSemaphore);
            if (hSemaphore != 0)
            {
                ReleaseSemaphore(hSemaphore, 1, (int*)0);
            }
        }

        public unsafe uint LoadEagleDTV(IntPtr ctrlhndl)
        {
            // The control's window handle is passed as a native HWND, and the native result is
            // returned unchanged.
            return (uint)(m_pUMEagleDTV->LoadEagleDTV((HWND__*)(ctrlhndl.ToPointer())));
        }

        public unsafe void UnloadEagleDTV()
        {
            UnmanagedEagleDTV* umEagleDTV = m_pUMEagleDTV;
            // This acts only while the library handle is nonzero. Both handles are zeroed
            // afterwards, so a repeated call does nothing.
            if (umEagleDTV->m_hDLLEagleDTV != 0)
            {
                uint hDevice = (uint)(umEagleDTV->m_hDevice);
                if (hDevice != 0)
                {
                    // The device handle is released before FreeLibrary unloads the library, and it
                    // is zeroed so it is never released twice.
                    ReleaseEagleDTV(hDevice);
                    umEagleDTV->m_hDevice = 0;
                }
                FreeLibrary(umEagleDTV->m_hDLLEagleDTV);
                umEagleDTV->m_hDLLEagleDTV = 0;
            }
        }

        public unsafe int LoadBML(IntPtr AppInst, IntPtr ctrlhndl, M_EglProfileType profile)
        {
            return m_pUMEagleDTV->LoadBML((HINSTANCE__*)(AppInst.ToPointer()), (HWND__*)(ctrlhndl.ToPointer()), (EglProfileType)profile);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsDeviceExist()
        {
            byte bRet;
            // Any nonzero native result maps to true and zero maps to false. The U1 attribute
            // marshals the returned bool as a single byte.
            if (m_pUMEagleDTV->IsDeviceExist() == 0)
            {
                bRet = 0;
            }
            else
            {
                bRet = 1;
            }
            return bRet != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool AddSchedule(int iMin, int iHour, int iDay, int iMon, int iYrs, int iDurMin, [MarshalAs(UnmanagedType.U1)] bool bWeekly)
        {
            byte bRet;
            // bWeekly is passed as 1 or 0. For example, a weekly 60-minute slot at 20:30 on 5
            // March goes out as (30, 20, 5, 3, iYrs, 60, 1).
            if (m_pUMEagleDTV->AddSchedule(iMin, iHour, iDay, iMon, iYrs, iDurMin, bWeekly ? 1 : 0) == 0)
            {
                bRet = 0;
            }
            else
            {
                bRet = 1;
            }
            return bRet != 0;
        }

        public unsafe int InitSubTitle(IntPtr ctrlhndl)
        {
            return m_pUMEagleDTV->InitSubTitle((HWND__*)(ctrlhndl.ToPointer()));
        }

        public unsafe int RepositionSubTitle()
        {
            return m_pUMEagleDTV->RepositionSubTitle();
        }

        public unsafe int UpdateTDT()
        {
            int iRetVal;
            // Unlike IsDeviceExist, a native zero means success here and becomes 0. Any other
            // value becomes 0x80004005, the generic failure HRESULT E_FAIL.
            if (m_pUMEagleDTV->UpdateTDT() == 0)
            {
                iRetVal = 0;
            }
            else
            {
                iRetVal = unchecked((int)0x80004005);
            }
            return iRetVal;
        }

        public unsafe int ForceUpdateSDT()
        {
            // This uses the same mapping as UpdateTDT: zero becomes 0 and anything else becomes
            // 0x80004005.
            int iRetVal;
            if (m_pUMEagleDTV->ForceUpdateSDT() == 0)
            {
                iRetVal = 0;
            }
            else
            {
                iRetVal = unchecked((int)0x80004005);
            }
            return iRetVal;
        }

        public unsafe int Stop()
        {
            return m_pUMEagleDTV->Stop();
        }

        public unsafe int NotifyBMLDownloaded(uint iMessage)
        {
            return m_pUMEagleDTV->NotifyBMLDownloaded(iMessage);
        }

        //***************************************************************
        // Private wrapper functions (callbacks)
        //***************************************************************

        unsafe void UpdateSDTNotificationHandler(tagEPGChannelInfo* pChnInfo)
        {
            // A null pointer is ignored, and the application callback is not invoked.
            if (pChnInfo != null)
            {
                M_EPGChannelInfo ChnInfo = new M_EPGChannelInfo();

                ChnInfo.iRemokonChnNum = pChnInfo->iRemokonChnNum;
                ChnInfo.iFreqChnNum = pChnInfo->iFreqChnNum;
                {
                    char* line = (char*)(pChnInfo->name);
                    // PtrToStringUni copies the null-terminated UTF-16 text, so the managed
                    // strings stay valid after the native memory goes away. A null pointer yields
                    // a null string.
                    ChnInfo.name = Marshal.PtrToStringUni((IntPtr)line);
                }
                {
                    char* line = (char*)(pChnInfo->provider);
                    ChnInfo.provider = Marshal.PtrToStringUni((IntPtr)line);
                }
                ChnInfo.type = pChnInfo->type;
                {
                    char* line = (char*)(pChnInfo->serviceIds);
                    ChnInfo.serviceIds = Marshal.PtrToStringUni((IntPtr)line);
                }
                // m_UpdateSDTNotificationApp must be set before the native side calls in, because
                // it is invoked without a null check.
                m_UpdateSDTNotificationApp(ChnInfo);
            }
        }

        unsafe void UpdateEITNotificationHandler(tagEPGEventInfo* pEvnInfo)
        {
            if (pEvnInfo != null)
            {
                M_EPGEventInfo EvnInfo = new M_EPGEventInfo();

                EvnInfo.id = pEvnInfo->id;
                EvnInfo.iRemokonChn = pEvnInfo->iRemokonChn;
                EvnInfo.iFreqChn = pEvnInfo->iFreqChn;
                // Exactly six startTime and three duration elements are read, matching the native
                // array lengths.
                EvnInfo.startTime = new System.Int16[6];
                for (int i = 0; i < 6; i++)
                {
                    EvnInfo.startTime[i] = (short)pEvnInfo->startTime[i];
                }
                EvnInfo.duration = new System.Int16[3];
                for (int i = 0; i < 3; i++)
                {
                    EvnInfo.duration[i] = (short)pEvnInfo->duration[i];
                }
                {
                    char* line = (char*)(pEvnInfo->name);
                    EvnInfo.name = Marshal.PtrToStringUni((IntPtr)line);
                }
                {
                    char* line = (char*)(pEvnInfo->text);
                    EvnInfo.text = Marshal.PtrToStringUni((IntPtr)line);
                }
                // This runs synchronously on whatever thread invoked the handler, and
                // m_UpdateEITNotificationApp must be set beforehand.
                m_UpdateEITNotificationApp(EvnInfo);
            }
        }

        private void UpdateFileNotificationHandler(int iType)
        {
            // iType passes through unchanged, since there is no native data to copy.
            // m_UpdateFileNotificationApp must be set before this runs.
            m_UpdateFileNotificationApp(iType);
        }
    }
}
