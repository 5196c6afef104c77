/*
 * Stand-in (stubs/EagleDTV): the tuner device behind UnmanagedEagleDTV. (skeleton)
 */
using System;
using System.Collections.Generic;

namespace NS_ManagedEagleDTV
{
    internal sealed unsafe class EagleDTVDevice
    {
        private static readonly Dictionary<int, EagleDTVDevice> s_Devices = new Dictionary<int, EagleDTVDevice>();
        private static int s_iNext;

        public static int Create(UnmanagedEagleDTV* pNative)
        {
            lock (s_Devices) { s_Devices[++s_iNext] = new EagleDTVDevice { m_pNative = pNative }; return s_iNext; }
        }
        public static EagleDTVDevice Get(int id) { lock (s_Devices) { return s_Devices[id]; } }
        public static void Destroy(int id) { lock (s_Devices) { s_Devices.Remove(id); } }

        private UnmanagedEagleDTV* m_pNative;
        public IntPtr m_pfnSDT, m_pfnEIT, m_pfnFile, m_pfnPMTES, m_pfnNIT;
        public int m_iAudioChannel, m_iVolume;
        public tagVIDEORECT m_VideoSize, m_VideoWindow;
        public IntPtr m_hwndUVMeter, m_hwndBML;
        public int[] m_UVMeterLayout, m_UVMeterColors;
        public bool m_bUVMeterRun;
        public int m_iUVMeterA, m_iUVMeterB;
        public string m_szBMLPage, m_szBMLPending;
        public int m_iBMLFlags, m_iBMLLastKey;

        public int GetDeviceType() { return 0; }
        public int LoadLib() { return 0; }
        public int LoadDevice(IntPtr hwndVideo) { return 1; }
        public int LoadBML(IntPtr hwnd, int iProfile) { m_hwndBML = hwnd; return 0; }
        public int IsDeviceExist() { return 0; }
        public int AddSchedule(int iMin, int iHour, int iDay, int iMon, int iYrs, int iDurMin, bool bWeekly) { return 0; }
        public int InitSubTitle(IntPtr hwnd) { return 0; }
        public int RepositionSubTitle() { return 0; }
        public void EnableSubTitle(bool bEnable) { }
        public void ClearSubTitle() { }
        public void SetSubTitleResolution(int iMode, short sHeight) { }
        public int UpdateTDT() { return 1; }
        public int UpdateSDT() { return 1; }
        public int UpdateEIT() { return 1; }
        public void UpdatePMT() { }
        public void UpdateNIT() { }
        public int Stop() { return 0; }
        public int Start(bool bBML) { return 1; }
        public void Pause() { }
        public void SetRate(double dRate) { }
        public void Seek(uint iPosMS) { }
        public uint GetPosition() { return 0; }
        public uint GetDuration() { return 0; }
        public void SetSkipMode(bool bSkip) { }
        public void SetTSOutMode(int iMode) { }
        public int Record(string szPath) { return 1; }
        public int NotifyBMLDownloaded(uint iMessage) { return 0; }
        public void SetNotifyWindow(IntPtr hwnd, uint iMessage) { }
        public int GetNotifyEvent(IntPtr lParam, tagEventData* pEvent) { return 1; }
        public int Open(int iMode, string szFile) { return 1; }
        public int PowerOn() { return 1; }
        public void PowerOff() { }
        public int GetInstalledProduct() { return 0; }
        public int SetChannel(int iFreqChn, int iSubChn, bool b3Seg) { return 1; }
        public void SetServiceID(int iServiceID, int iAudioPID, int iVideoPID) { }
        public void GetServiceID(tagServiceID* pID) { *pID = new tagServiceID(); }
        public int GetSensitivity() { return 0; }
        public void StartMonitor(string szDir) { }
        public void CloseDevice() { }
    }
}
