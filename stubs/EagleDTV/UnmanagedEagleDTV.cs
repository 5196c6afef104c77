/*
 * Stand-in (stubs/EagleDTV): the tuner's native object that ManagedEagleDTV owns through a raw
 * pointer. It is an unmanaged struct, as the wrapper allocates it with @new and sizeof; it holds
 * the three handles the wrapper reads (directory-monitor semaphore, driver library, device) and
 * the number of its EagleDTVDevice, to which every method is forwarded. The device does the
 * tuner's part from the broadcast file (see EagleDTVDevice.cs).
 */
using System;

namespace NS_ManagedEagleDTV
{
    /// <summary>
    /// Forwards each call of the native object to the EagleDTVDevice numbered m_iDevice. Construct
    /// gets that number from EagleDTVDevice.Create, passing this struct's own address, and so has
    /// to run before any other call. Destruct destroys the device and sets the number back to 0,
    /// the value delete checks to skip destruction. On the way, char* arguments become strings, int
    /// flags become bool by != 0, and window handles become IntPtr. Some setters write the device's
    /// fields directly, and hInst, iParam and the tagEventData pointers are ignored.
    /// </summary>
    public unsafe struct UnmanagedEagleDTV
    {
        public uint m_hLoadSemaphore;
        public uint m_hDLLEagleDTV;
        public uint m_hDevice;
        public int m_iDevice;

        private EagleDTVDevice D { get { return EagleDTVDevice.Get(m_iDevice); } }

        public UnmanagedEagleDTV* Construct()
        {
            fixed (UnmanagedEagleDTV* self = &this)
            {
                m_hLoadSemaphore = 0;
                m_hDLLEagleDTV = 0;
                m_hDevice = 0;
                m_iDevice = EagleDTVDevice.Create(self);
                return self;
            }
        }

        public void Destruct() { EagleDTVDevice.Destroy(m_iDevice); m_iDevice = 0; }

        public int get_DeviceType() { return D.GetDeviceType(); }
        public int LoadEagleDTVLib() { return D.LoadLib(); }
        public int LoadEagleDTV(HWND__* hwndVideo) { return D.LoadDevice((IntPtr)hwndVideo); }
        public int LoadBML(HINSTANCE__* hInst, HWND__* hwnd, EglProfileType profile) { return D.LoadBML((IntPtr)hwnd, (int)profile); }
        public int IsDeviceExist() { return D.IsDeviceExist(); }
        public int AddSchedule(int iMin, int iHour, int iDay, int iMon, int iYrs, int iDurMin, int bWeekly) { return D.AddSchedule(iMin, iHour, iDay, iMon, iYrs, iDurMin, bWeekly != 0); }
        public int InitSubTitle(HWND__* hwnd) { return D.InitSubTitle((IntPtr)hwnd); }
        public int RepositionSubTitle() { return D.RepositionSubTitle(); }
        public void EnableSubTitle(int bEnable) { D.EnableSubTitle(bEnable != 0); }
        public void ClearSubTitle() { D.ClearSubTitle(); }
        public void SetSubTitleResolution(int iMode, short sHeight) { D.SetSubTitleResolution(iMode, sHeight); }
        public int UpdateTDT() { return D.UpdateTDT(); }
        public int ForceUpdateSDT() { return D.UpdateSDT(); }
        public int ForceUpdateEIT() { return D.UpdateEIT(); }
        public int Stop() { return D.Stop(); }
        public int Start() { return D.Start(true); }
        public int StartNoBML() { return D.Start(false); }
        public void Pause() { D.Pause(); }
        public void SetRate(double dRate) { D.SetRate(dRate); }
        public void Seek(uint iPosMS) { D.Seek(iPosMS); }
        public uint GetPosition() { return D.GetPosition(); }
        public uint GetDuration() { return D.GetDuration(); }
        public void SetSkipMode(int bSkip) { D.SetSkipMode(bSkip != 0); }
        public void SetTSOutMode(int iMode) { D.SetTSOutMode(iMode); }
        public int Record(char* szPath) { return D.Record(new string(szPath)); }
        public int NotifyBMLDownloaded(uint iMessage) { return D.NotifyBMLDownloaded(iMessage); }
        public void SetNotifyWindow(HWND__* hwnd, uint iMessage) { D.SetNotifyWindow((IntPtr)hwnd, iMessage); }
        public int GetNotifyEvent(IntPtr lParam, tagEventData* pEvent) { return D.GetNotifyEvent(lParam, pEvent); }
        public void SetUpdateSDTNotification(IntPtr pfn) { D.m_pfnSDT = pfn; }
        public void SetUpdateEITNotification(IntPtr pfn) { D.m_pfnEIT = pfn; }
        public void SetUpdateFileNotification(IntPtr pfn) { D.m_pfnFile = pfn; }
        public void SetUpdatePMTESNotification(IntPtr pfn) { D.m_pfnPMTES = pfn; }
        public void SetUpdateNITSLNotification(IntPtr pfn) { D.m_pfnNIT = pfn; }
        public int OpenEagleDTV(int iMode, char* szFile) { return D.Open(iMode, szFile == null ? null : new string(szFile)); }
        public int PowerOn() { return D.PowerOn(); }
        public void PowerOff() { D.PowerOff(); }
        public void GetCurrInstalledProduct(tagDeviceInfo* pInfo) { pInfo->dtDevType = D.GetInstalledProduct(); }
        public int SetChannel(int iFreqChn) { return D.SetChannel(iFreqChn, 0, false); }
        public int SetChannel(int iFreqChn, int iSubChn, int b3Seg) { return D.SetChannel(iFreqChn, iSubChn, b3Seg != 0); }
        public void SetServiceID(int iServiceID, int iAudioPID, int iVideoPID) { D.SetServiceID(iServiceID, iAudioPID, iVideoPID); }
        public void GetServiceID(tagServiceID* pID) { D.GetServiceID(pID); }
        public void SetAudioChannel(int iChannel) { D.m_iAudioChannel = iChannel; }
        public void SetVolume(int iVolume) { D.m_iVolume = iVolume; }
        public int GetSensitivity() { return D.GetSensitivity(); }
        public void GetVideoSize(tagVIDEORECT* pRect) { *pRect = D.m_VideoSize; }
        public void SetVideoSize(int iX, int iY, int iCX, int iCY) { D.m_VideoSize = new tagVIDEORECT { iX = iX, iY = iY, iCX = iCX, iCY = iCY }; }
        public void SetVideoWindowPosition(int iX, int iY, int iCX, int iCY) { D.m_VideoWindow = new tagVIDEORECT { iX = iX, iY = iY, iCX = iCX, iCY = iCY }; }
        public void SetUVMeterParent(HWND__* hwnd) { D.m_hwndUVMeter = (IntPtr)hwnd; }
        public void SetUVMeterWindowSize(int iX, int iY, int iCX, int iCY, int iBarWidth, int iBarHeight, int iBarGap, int iTop, int iBorder) { D.m_UVMeterLayout = new int[] { iX, iY, iCX, iCY, iBarWidth, iBarHeight, iBarGap, iTop, iBorder }; }
        public void SetUVMeterColor(int iColor1, int iColor2, int iColor3, int iColor4, int iBkColor) { D.m_UVMeterColors = new int[] { iColor1, iColor2, iColor3, iColor4, iBkColor }; }
        public void RunUVMeter() { D.m_bUVMeterRun = true; }
        public void StopUVMeter() { D.m_bUVMeterRun = false; }
        public void SetUVMeter(int iPercentA, int iPercentB) { D.m_iUVMeterA = iPercentA; D.m_iUVMeterB = iPercentB; }
        public void UnloadBML() { D.m_hwndBML = IntPtr.Zero; D.m_szBMLPage = null; }
        public void BMLReset() { D.m_szBMLPage = null; D.m_szBMLPending = null; }
        public void BMLOpen(int iFlags, int iParam, char* szPage) { D.m_szBMLPage = new string(szPage); D.m_iBMLFlags = iFlags; }
        public void BMLSetPending(int iFlags, int iParam, char* szPage) { D.m_szBMLPending = new string(szPage); D.m_iBMLFlags = iFlags; }
        public void BMLSetKeyEvent(int iKey) { D.m_iBMLLastKey = iKey; }
        public void UpdatePMT(tagEventData* pEvent) { D.UpdatePMT(); }
        public void UpdateNIT(tagEventData* pEvent) { D.UpdateNIT(); }
        public void UpdateSDT(tagEventData* pEvent) { D.UpdateSDT(); }
        public void UpdateEIT(tagEventData* pEvent) { D.UpdateEIT(); }
        public void StartMonitorDirectoryChanges(char* szDir) { D.StartMonitor(szDir == null ? null : new string(szDir)); }
    }
}
