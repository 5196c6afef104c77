/*
 * Owns one native UnmanagedEagleDTV object through a raw pointer and forwards each public call to
 * it, converting IntPtr handles to native handle types and native integer results into bool or
 * HRESULT-style values. The constructor allocates and constructs the native object, and Dispose
 * deletes it and frees the GCHandles. Every forwarding method dereferences the pointer, so
 * no call may follow Dispose. Native SDT, EIT, PMT-ES, NIT and file notifications arrive through the private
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
        private UpdatePMTESNotification m_UpdatePMTESNotificationApp;
        private UpdatePMTESNotificationN m_UpdatePMTESNotificationAsm;
        private UpdateNITSLNotification m_UpdateNITSLNotificationApp;
        private UpdateNITSLNotificationN m_UpdateNITSLNotificationAsm;
        /// <summary>
        /// Both dispose paths free these only when IsAllocated is true, so an unallocated or
        /// already-freed handle is skipped.
        /// </summary>
        private GCHandle m_gchSDT;
        private GCHandle m_gchEIT;
        private GCHandle m_gchFile;
        private GCHandle m_gchPMTES;
        private GCHandle m_gchNIT;

        // BMLSetPending arguments (error display hidden, channel zapping) and the copy-never
        // value of the PMT's copy generation status.
        public const int DEMUCOM_BML_ERROR_HIDE = 0x80;
        public const int EAGLEDTV_CHANNEL_ZAPPING = 0;
        public const int DRPINTRA_COPY_GENERATION_PROHIBIT = 3;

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
            if (m_gchPMTES.IsAllocated)
            {
                m_gchPMTES.Free();
            }
            if (m_gchNIT.IsAllocated)
            {
                m_gchNIT.Free();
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
            if (m_gchPMTES.IsAllocated)
            {
                m_gchPMTES.Free();
            }
            if (m_gchNIT.IsAllocated)
            {
                m_gchNIT.Free();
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
            uint hSemaphore = m_pUMEagleDTV->m_hLoadSemaphore;
            if (hSemaphore != 0)
            {
                ReleaseSemaphore(hSemaphore, 1, null);
            }
        }

        public unsafe M_Load_EagleDTV_Status LoadEagleDTVDev(IntPtr ctrlhndl)
        {
            // The control's window handle is passed as a native HWND, and the native result is
            // returned unchanged.
            return (M_Load_EagleDTV_Status)(m_pUMEagleDTV->LoadEagleDTV((HWND__*)(ctrlhndl.ToPointer())));
        }

        public unsafe void UnloadEagleDTV()
        {
            UnmanagedEagleDTV* umEagleDTV = m_pUMEagleDTV;
            // This acts only while the library handle is nonzero. Both handles are zeroed
            // afterwards, so a repeated call does nothing.
            if (umEagleDTV->m_hDLLEagleDTV != 0)
            {
                uint hDevice = umEagleDTV->m_hDevice;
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

        public unsafe M_EglError LoadBML(IntPtr AppInst, IntPtr ctrlhndl, M_EglProfileType profile)
        {
            return (M_EglError)m_pUMEagleDTV->LoadBML((HINSTANCE__*)(AppInst.ToPointer()), (HWND__*)(ctrlhndl.ToPointer()), (EglProfileType)profile);
        }

        public unsafe M_DeviceType IsDeviceExist()
        {
            byte bRet;
            // Any nonzero native result gives the device type and zero gives "not found".
            if (m_pUMEagleDTV->IsDeviceExist() == 0)
            {
                bRet = 0;
            }
            else
            {
                bRet = 1;
            }
            return bRet != 0 ? Prop_DeviceType : M_DeviceType.M_DEV_TYPE_UNKNOWN;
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

        public unsafe void LoadEagleDTVLib()
        {
            m_pUMEagleDTV->LoadEagleDTVLib();
        }

        public unsafe void SetNotifyWindow(IntPtr hwnd, uint iMessage)
        {
            m_pUMEagleDTV->SetNotifyWindow((HWND__*)(hwnd.ToPointer()), iMessage);
        }

        public unsafe int GetNotifyEvent(IntPtr lParam, M_struct_EventData ed)
        {
            tagEventData evd;
            int iRet = m_pUMEagleDTV->GetNotifyEvent(lParam, &evd);
            if (iRet == 0)
            {
                ed.iEvent = evd.iEvent;
                ed.iParam1 = evd.iParam1;
                ed.iParam2 = evd.iParam2;
            }
            return iRet;
        }

        // Each setter keeps the application's delegate, wraps the private handler in the native
        // form, pins that with its GCHandle and gives its function pointer to the native object.
        public unsafe void SetUpdateSDTNotification(UpdateSDTNotification fnNotify)
        {
            m_UpdateSDTNotificationApp = fnNotify;
            m_UpdateSDTNotificationAsm = new UpdateSDTNotificationN(UpdateSDTNotificationHandler);
            m_gchSDT = GCHandle.Alloc(m_UpdateSDTNotificationAsm);
            m_pUMEagleDTV->SetUpdateSDTNotification(Marshal.GetFunctionPointerForDelegate(m_UpdateSDTNotificationAsm));
        }

        public unsafe void SetUpdateEITNotification(UpdateEITNotification fnNotify)
        {
            m_UpdateEITNotificationApp = fnNotify;
            m_UpdateEITNotificationAsm = new UpdateEITNotificationN(UpdateEITNotificationHandler);
            m_gchEIT = GCHandle.Alloc(m_UpdateEITNotificationAsm);
            m_pUMEagleDTV->SetUpdateEITNotification(Marshal.GetFunctionPointerForDelegate(m_UpdateEITNotificationAsm));
        }

        public unsafe void SetUpdateFileNotification(UpdateFileNotification fnNotify)
        {
            m_UpdateFileNotificationApp = fnNotify;
            m_UpdateFileNotificationAsm = new UpdateFileNotificationN(UpdateFileNotificationHandler);
            m_gchFile = GCHandle.Alloc(m_UpdateFileNotificationAsm);
            m_pUMEagleDTV->SetUpdateFileNotification(Marshal.GetFunctionPointerForDelegate(m_UpdateFileNotificationAsm));
        }

        public unsafe void SetUpdatePMTESNotification(UpdatePMTESNotification fnNotify)
        {
            m_UpdatePMTESNotificationApp = fnNotify;
            m_UpdatePMTESNotificationAsm = new UpdatePMTESNotificationN(UpdatePMTESNotificationHandler);
            m_gchPMTES = GCHandle.Alloc(m_UpdatePMTESNotificationAsm);
            m_pUMEagleDTV->SetUpdatePMTESNotification(Marshal.GetFunctionPointerForDelegate(m_UpdatePMTESNotificationAsm));
        }

        public unsafe void SetUpdateNITSLNotification(UpdateNITSLNotification fnNotify)
        {
            m_UpdateNITSLNotificationApp = fnNotify;
            m_UpdateNITSLNotificationAsm = new UpdateNITSLNotificationN(UpdateNITSLNotificationHandler);
            m_gchNIT = GCHandle.Alloc(m_UpdateNITSLNotificationAsm);
            m_pUMEagleDTV->SetUpdateNITSLNotification(Marshal.GetFunctionPointerForDelegate(m_UpdateNITSLNotificationAsm));
        }

        public unsafe M_EglError OpenEagleDTV(M_EglDeviceMode mode, string szTSFile)
        {
            fixed (char* pFile = szTSFile)
            {
                return (M_EglError)m_pUMEagleDTV->OpenEagleDTV((int)mode, pFile);
            }
        }

        public unsafe void EnableSubTitle(bool bEnable)
        {
            m_pUMEagleDTV->EnableSubTitle(bEnable ? 1 : 0);
        }

        public unsafe void ClearSubTitle()
        {
            m_pUMEagleDTV->ClearSubTitle();
        }

        public unsafe void SetSubTitleResolution(int iMode, short sHeight)
        {
            m_pUMEagleDTV->SetSubTitleResolution(iMode, sHeight);
        }

        public unsafe int PowerOn()
        {
            return m_pUMEagleDTV->PowerOn();
        }

        public unsafe void PowerOff()
        {
            m_pUMEagleDTV->PowerOff();
        }

        public unsafe void GetCurrInstalledProduct(M_struct_DeviceInfo info)
        {
            tagDeviceInfo devInfo;
            m_pUMEagleDTV->GetCurrInstalledProduct(&devInfo);
            info.dtDevType = (M_DeviceType)devInfo.dtDevType;
        }

        public unsafe int Start()
        {
            return m_pUMEagleDTV->Start();
        }

        public unsafe void StartNoBML()
        {
            m_pUMEagleDTV->StartNoBML();
        }

        public unsafe void Pause()
        {
            m_pUMEagleDTV->Pause();
        }

        public unsafe void SetRate(double dRate)
        {
            m_pUMEagleDTV->SetRate(dRate);
        }

        public unsafe void Seek(uint iPosMS)
        {
            m_pUMEagleDTV->Seek(iPosMS);
        }

        public unsafe uint GetPosition()
        {
            return m_pUMEagleDTV->GetPosition();
        }

        public unsafe uint GetDuration()
        {
            return m_pUMEagleDTV->GetDuration();
        }

        public unsafe void SetSkipMode(bool bSkip)
        {
            m_pUMEagleDTV->SetSkipMode(bSkip ? 1 : 0);
        }

        public unsafe void SetTSOutMode(int iMode)
        {
            m_pUMEagleDTV->SetTSOutMode(iMode);
        }

        public unsafe void Record(string szFullPath)
        {
            fixed (char* pPath = szFullPath)
            {
                m_pUMEagleDTV->Record(pPath);
            }
        }

        public unsafe M_EglError SetChannel(int iFreqChn)
        {
            return (M_EglError)m_pUMEagleDTV->SetChannel(iFreqChn);
        }

        public unsafe M_EglError SetChannel(int iFreqChn, int iSubChn, bool b3Seg)
        {
            return (M_EglError)m_pUMEagleDTV->SetChannel(iFreqChn, iSubChn, b3Seg ? 1 : 0);
        }

        public unsafe void SetServiceID(M_struct_ServiceID sid)
        {
            m_pUMEagleDTV->SetServiceID(sid.iServiceID, sid.iAudioPID, sid.iVideoPID);
        }

        public unsafe void GetServiceID(M_struct_ServiceID sid)
        {
            tagServiceID tsid;
            m_pUMEagleDTV->GetServiceID(&tsid);
            sid.iServiceID = tsid.iServiceID;
            sid.iAudioPID = tsid.iAudioPID;
            sid.iVideoPID = tsid.iVideoPID;
        }

        public unsafe void SetAudioChannel(int iChannel)
        {
            m_pUMEagleDTV->SetAudioChannel(iChannel);
        }

        public unsafe void SetVolume(int iVolume)
        {
            m_pUMEagleDTV->SetVolume(iVolume);
        }

        public unsafe int GetSensitivity()
        {
            return m_pUMEagleDTV->GetSensitivity();
        }

        public unsafe void GetVideoSize(M_struct_VIDEORECT rect)
        {
            tagVIDEORECT vr;
            m_pUMEagleDTV->GetVideoSize(&vr);
            rect.iX = vr.iX;
            rect.iY = vr.iY;
            rect.iCX = vr.iCX;
            rect.iCY = vr.iCY;
        }

        public unsafe void SetVideoSize(M_struct_VIDEORECT rect)
        {
            m_pUMEagleDTV->SetVideoSize(rect.iX, rect.iY, rect.iCX, rect.iCY);
        }

        public unsafe void SetVideoWindowPosition(M_struct_VIDEORECT rect)
        {
            m_pUMEagleDTV->SetVideoWindowPosition(rect.iX, rect.iY, rect.iCX, rect.iCY);
        }

        public unsafe void SetUVMeterParent(int hwnd)
        {
            m_pUMEagleDTV->SetUVMeterParent((HWND__*)hwnd);
        }

        public unsafe void SetUVMeterWindowSize(int iX, int iY, int iCX, int iCY, int iBarWidth, int iBarHeight, int iBarGap, int iTop, int iBorder)
        {
            m_pUMEagleDTV->SetUVMeterWindowSize(iX, iY, iCX, iCY, iBarWidth, iBarHeight, iBarGap, iTop, iBorder);
        }

        public unsafe void SetUVMeterColor(int iColor1, int iColor2, int iColor3, int iColor4, int iBkColor)
        {
            m_pUMEagleDTV->SetUVMeterColor(iColor1, iColor2, iColor3, iColor4, iBkColor);
        }

        public unsafe void RunUVMeter()
        {
            m_pUMEagleDTV->RunUVMeter();
        }

        public unsafe void StopUVMeter()
        {
            m_pUMEagleDTV->StopUVMeter();
        }

        public unsafe void SetUVMeter(int iPercentA, int iPercentB)
        {
            m_pUMEagleDTV->SetUVMeter(iPercentA, iPercentB);
        }

        public unsafe void UnloadBML()
        {
            m_pUMEagleDTV->UnloadBML();
        }

        public unsafe void BMLReset()
        {
            m_pUMEagleDTV->BMLReset();
        }

        public unsafe void BMLOpen(int iFlags, int iParam, string szPage)
        {
            fixed (char* pPage = szPage)
            {
                m_pUMEagleDTV->BMLOpen(iFlags, iParam, pPage);
            }
        }

        public unsafe void BMLSetPending(int iFlags, int iParam, string szPage)
        {
            fixed (char* pPage = szPage)
            {
                m_pUMEagleDTV->BMLSetPending(iFlags, iParam, pPage);
            }
        }

        public unsafe void BMLSetKeyEvent(M_EglKeyType key)
        {
            m_pUMEagleDTV->BMLSetKeyEvent((int)key);
        }

        // The Update calls hand the event to the native object, which parses the table and
        // calls the registered notifications before returning.
        public unsafe void UpdatePMT(M_struct_EventData ed)
        {
            tagEventData evd = new tagEventData { iEvent = ed.iEvent, iParam1 = ed.iParam1, iParam2 = ed.iParam2 };
            m_pUMEagleDTV->UpdatePMT(&evd);
        }

        public unsafe void UpdateNIT(M_struct_EventData ed)
        {
            tagEventData evd = new tagEventData { iEvent = ed.iEvent, iParam1 = ed.iParam1, iParam2 = ed.iParam2 };
            m_pUMEagleDTV->UpdateNIT(&evd);
        }

        public unsafe void UpdateSDT(M_struct_EventData ed)
        {
            tagEventData evd = new tagEventData { iEvent = ed.iEvent, iParam1 = ed.iParam1, iParam2 = ed.iParam2 };
            m_pUMEagleDTV->UpdateSDT(&evd);
        }

        public unsafe void UpdateEIT(M_struct_EventData ed)
        {
            tagEventData evd = new tagEventData { iEvent = ed.iEvent, iParam1 = ed.iParam1, iParam2 = ed.iParam2 };
            m_pUMEagleDTV->UpdateEIT(&evd);
        }

        public unsafe void ForceUpdateEIT()
        {
            m_pUMEagleDTV->ForceUpdateEIT();
        }

        public unsafe void StartMonitorDirectoryChanges(string szDir)
        {
            fixed (char* pDir = szDir)
            {
                m_pUMEagleDTV->StartMonitorDirectoryChanges(pDir);
            }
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
                // PtrToStringUni copies the null-terminated UTF-16 text, so the managed
                // strings stay valid after the native memory goes away. A null pointer yields
                // a null string.
                ChnInfo.name = Marshal.PtrToStringUni((IntPtr)pChnInfo->name);
                ChnInfo.provider = Marshal.PtrToStringUni((IntPtr)pChnInfo->provider);
                ChnInfo.type = pChnInfo->type;
                ChnInfo.serviceIds = Marshal.PtrToStringUni((IntPtr)pChnInfo->serviceIds);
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
                EvnInfo.name = Marshal.PtrToStringUni((IntPtr)pEvnInfo->name);
                EvnInfo.text = Marshal.PtrToStringUni((IntPtr)pEvnInfo->text);
                EvnInfo.iServiceID = pEvnInfo->iServiceID;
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

        unsafe void UpdatePMTESNotificationHandler(tagPMT_ESEventInfo* pESInfo)
        {
            if (pESInfo != null)
            {
                M_PMT_ESEventInfo ESInfo = new M_PMT_ESEventInfo();

                ESInfo.iServiceID = pESInfo->iServiceID;
                ESInfo.iCopyGenStatus = pESInfo->iCopyGenStatus;
                ESInfo.ptPIDType = (M_PIDType)pESInfo->ptPIDType;
                ESInfo.iPID = pESInfo->iPID;
                m_UpdatePMTESNotificationApp(ESInfo);
            }
        }

        unsafe void UpdateNITSLNotificationHandler(tagNIT_ServiceInfo* pSvcInfo)
        {
            if (pSvcInfo != null)
            {
                M_NIT_ServiceInfo SvcInfo = new M_NIT_ServiceInfo();

                SvcInfo.szServiceName = Marshal.PtrToStringUni((IntPtr)(pSvcInfo->szServiceName));
                SvcInfo.iRemokonChnNum = pSvcInfo->iRemokonChnNum;
                SvcInfo.iServiceID = pSvcInfo->iServiceID;
                SvcInfo.bIs3Seg = pSvcInfo->bIs3Seg != 0;
                SvcInfo.iFreqChn = pSvcInfo->iFreqChn;
                SvcInfo.szProviderName = Marshal.PtrToStringUni((IntPtr)(pSvcInfo->szProviderName));
                m_UpdateNITSLNotificationApp(SvcInfo);
            }
        }
    }
}
