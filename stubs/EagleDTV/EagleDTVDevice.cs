/*
 * Stand-in (stubs/EagleDTV): the tuner device behind UnmanagedEagleDTV, driven by the broadcast
 * file (BroadcastFile.cs). It loads and opens the device as the file's device entry says, tunes
 * the file's services, answers the table updates through the registered notification
 * callbacks with native records, records the tuned service to a transport-stream file and plays
 * such a file back, and posts its events to the notify window as the registered window message
 * (through System.Windows.Forms' internal XplatUI.PostMessage). Video, subtitles, the level meter
 * and BML pages are a renderer's work: their calls are kept as state and nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace NS_ManagedEagleDTV
{
    internal sealed unsafe class EagleDTVDevice
    {
        private const int E_FAIL = unchecked((int)0x80004005);
        private const int MODE_TUNER = 1, MODE_FILE = 2;
        // Event codes posted to the notify window.
        private const int EV_EOF = 0x800A, EV_PMT = 0x800B, EV_NIT = 0x800C, EV_SDT = 0x800D, EV_EIT = 0x800E,
            EV_TDT = 0x800F, EV_BMLERROR = 0x8011, EV_PEAKMETER = 0x801E, EV_VIDEOSIZE = 0x8023;
        // Windows tells every top-level window that a device came or went with this message.
        private const uint WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVNODES_CHANGED = 0x0007;
        // File notification types (as a directory change notification reports them).
        private const int FILE_ADDED = 1, FILE_REMOVED = 2, FILE_MODIFIED = 3, FILE_RENAMED = 5;

        private static readonly Dictionary<int, EagleDTVDevice> s_Devices = new Dictionary<int, EagleDTVDevice>();
        private static int s_iNext;

        public static int Create(UnmanagedEagleDTV* pNative)
        {
            lock (s_Devices) { s_Devices[++s_iNext] = new EagleDTVDevice { m_pNative = pNative }; return s_iNext; }
        }

        public static EagleDTVDevice Get(int id) { lock (s_Devices) { return s_Devices[id]; } }

        public static void Destroy(int id)
        {
            EagleDTVDevice dev;
            lock (s_Devices) { if (!s_Devices.TryGetValue(id, out dev)) return; s_Devices.Remove(id); }
            dev.CloseDevice();
            Semaphore sem = NativeHandles.Get(dev.m_pNative->m_hLoadSemaphore) as Semaphore;
            if (sem != null) sem.Release();
        }

        private UnmanagedEagleDTV* m_pNative;
        private readonly object m_Lock = new object();

        // Notification callbacks (native function pointers) and the notify window.
        public IntPtr m_pfnSDT, m_pfnEIT, m_pfnFile, m_pfnPMTES, m_pfnNIT;
        private IntPtr m_hwndNotify;
        private uint m_iNotifyMsg;
        private readonly Dictionary<int, tagEventData> m_Events = new Dictionary<int, tagEventData>();
        private int m_iLastEvent;
        private readonly List<KeyValuePair<IntPtr, int>> m_Outbox = new List<KeyValuePair<IntPtr, int>>();

        // Device, mode and tuning.
        private bool m_bPowered;
        private int m_iMode;
        private List<BroadcastService> m_Tuned = new List<BroadcastService>();
        private BroadcastService m_Current, m_BMLErrorService;
        private BroadcastFile m_TunedFile;
        private int m_iTunedFreq, m_iTunedSub;
        private int m_iAudioPID, m_iVideoPID;
        private bool m_b3Seg;
        private bool m_bRunning, m_bBMLRunning, m_bDevNodesChanged;
        private int m_iTSOutMode;
        private Timer m_Timer;
        private Stopwatch m_Clock = new Stopwatch();

        // Recording and playback.
        private TSWriter m_Recorder;
        private TSInfo m_Playback;
        private string m_szPlaybackFile;
        private double m_dPosMS, m_dRate = 1.0;
        private bool m_bSkip, m_bEOFSent;

        // State kept for the renderer's calls.
        public int m_iAudioChannel, m_iVolume;
        public tagVIDEORECT m_VideoSize, m_VideoWindow;
        public IntPtr m_hwndUVMeter, m_hwndBML, m_hwndSubTitle;
        public int[] m_UVMeterLayout, m_UVMeterColors;
        public bool m_bUVMeterRun, m_bSubTitle;
        public int m_iUVMeterA, m_iUVMeterB, m_iSubTitleMode, m_iSubTitleHeight, m_iBMLProfile;
        public string m_szBMLPage, m_szBMLPending;
        public int m_iBMLFlags, m_iBMLLastKey;
        public uint m_iBMLDownloaded;
        private readonly List<int[]> m_Schedules = new List<int[]>();

        //***************************************************************
        // Driver library and device
        //***************************************************************

        private string LibPath { get { return NativeHandles.Get(m_pNative->m_hDLLEagleDTV) as string; } }

        // The loaded library's broadcast file, or the default one before the library is loaded.
        private BroadcastFile Current { get { return BroadcastFile.Read(LibPath ?? BroadcastFile.DefaultPath); } }

        private bool DeviceOpen { get { return m_pNative->m_hDevice != 0 && NativeHandles.Get(m_pNative->m_hDevice) == this; } }

        public int LoadLib()
        {
            if (m_pNative->m_hDLLEagleDTV != 0) return 0;
            string szPath = BroadcastFile.DefaultPath;
            if (BroadcastFile.Read(szPath) == null) return E_FAIL;
            m_pNative->m_hDLLEagleDTV = NativeHandles.Add(szPath);
            return 0;
        }

        // Gives the device entry's load status; the device opens when that status still works.
        public int LoadDevice(IntPtr hwndVideo)
        {
            if (LoadLib() != 0) return (int)M_Load_EagleDTV_Status.LOAD_DEVICE_FAILED;
            BroadcastFile file = Current;
            if (file == null || !file.bPresent) return (int)M_Load_EagleDTV_Status.LOAD_DEVICE_FAILED;
            M_Load_EagleDTV_Status status = (M_Load_EagleDTV_Status)file.iLoadStatus;
            if (status == M_Load_EagleDTV_Status.LOAD_DEVICE_SUCCESS || status == M_Load_EagleDTV_Status.LOAD_DEVICE_FAILED_NOAUDDEVRND
                || status == M_Load_EagleDTV_Status.LOAD_DEVICE_AUDIO_DEVICE_IS_USB)
            {
                if (!DeviceOpen) m_pNative->m_hDevice = NativeHandles.Add(this);
            }
            return file.iLoadStatus;
        }

        public int GetDeviceType()
        {
            BroadcastFile file = Current;
            return file != null && file.bPresent ? file.iDeviceType : 0;
        }

        public int GetInstalledProduct() { return GetDeviceType(); }

        public int IsDeviceExist()
        {
            BroadcastFile file = Current;
            return DeviceOpen && file != null && file.bPresent ? 1 : 0;
        }

        public int PowerOn()
        {
            if (IsDeviceExist() == 0) return E_FAIL;
            m_bPowered = true;
            return 0;
        }

        public void PowerOff()
        {
            Stop();
            m_bPowered = false;
        }

        // Called when the device handle is released.
        public void CloseDevice()
        {
            PowerOff();
            lock (m_Lock) { m_iMode = 0; m_Tuned.Clear(); m_Current = null; m_Playback = null; }
        }

        public int Open(int iMode, string szFile)
        {
            Stop();
            lock (m_Lock)
            {
                m_Playback = null;
                m_iMode = 0;
                if (iMode == MODE_TUNER && DeviceOpen)
                {
                    m_iMode = MODE_TUNER;
                    return 0;
                }
                if (iMode == MODE_FILE && szFile != null && File.Exists(szFile))
                {
                    m_Playback = TSInfo.Read(szFile);
                    if (m_Playback == null) return E_FAIL;
                    m_szPlaybackFile = szFile;
                    m_iMode = MODE_FILE;
                    m_dPosMS = 0;
                    m_bEOFSent = false;
                    m_iAudioPID = FirstPID(m_Playback.Streams, false);
                    m_iVideoPID = FirstPID(m_Playback.Streams, true);
                    return 0;
                }
                return E_FAIL;
            }
        }

        //***************************************************************
        // Tuning
        //***************************************************************

        public int SetChannel(int iFreqChn, int iSubChn, bool b3Seg)
        {
            Stop();
            lock (m_Lock)
            {
                m_Tuned = new List<BroadcastService>();
                m_Current = m_BMLErrorService = null;
                if (m_iMode != MODE_TUNER || !m_bPowered || !Tune(Current, iFreqChn, iSubChn)) return E_FAIL;
                m_b3Seg = b3Seg;
                Select(m_Tuned[0]);
                return 0;
            }
        }

        // The file's services on the frequency (and, for radio, the sub-channel).
        private bool Tune(BroadcastFile file, int iFreqChn, int iSubChn)
        {
            if (file == null) return false;
            m_Tuned = new List<BroadcastService>();
            foreach (BroadcastService svc in file.Services)
            {
                if (svc.iFreqChn == iFreqChn && (!svc.IsRadio || svc.iSubChn == iSubChn)) m_Tuned.Add(svc);
            }
            m_TunedFile = file;
            m_iTunedFreq = iFreqChn;
            m_iTunedSub = iSubChn;
            return m_Tuned.Count > 0;
        }

        // A broadcast file changed while running is received at once: the tuned service (kept by
        // its service id) with its new values, announced by new PMT, SDT and EIT events.
        private void FollowFileChange()
        {
            BroadcastFile file = Current;
            if (file == null || file == m_TunedFile) return;
            m_bDevNodesChanged |= file.bPresent != m_TunedFile.bPresent;
            int iServiceID = m_Current.iServiceID;
            if (!Tune(file, m_iTunedFreq, m_iTunedSub)) { m_Current = null; m_bRunning = false; return; }
            BroadcastService current = m_Tuned[0];
            foreach (BroadcastService svc in m_Tuned) if (svc.iServiceID == iServiceID) current = svc;
            m_Current = current;
            PostEvent(EV_PMT, m_Current.iServiceID, 0);
            PostEvent(EV_SDT, m_Current.iFreqChn, 0);
            PostEvent(EV_EIT, m_Current.iFreqChn, 0);
        }

        private void Select(BroadcastService svc)
        {
            m_Current = svc;
            m_iAudioPID = FirstPID(svc.Streams, false);
            m_iVideoPID = FirstPID(svc.Streams, true);
        }

        private static int FirstPID(List<BroadcastStream> streams, bool bVideo)
        {
            foreach (BroadcastStream es in streams) if (es.bVideo == bVideo) return es.iPID;
            return 0;
        }

        // 0 picks the first service (or stream), -1 keeps the current one.
        public void SetServiceID(int iServiceID, int iAudioPID, int iVideoPID)
        {
            lock (m_Lock)
            {
                if (m_iMode == MODE_TUNER && m_Tuned.Count > 0)
                {
                    if (iServiceID == 0) Select(m_Tuned[0]);
                    foreach (BroadcastService svc in m_Tuned) if (iServiceID > 0 && svc.iServiceID == iServiceID) Select(svc);
                }
                List<BroadcastStream> streams = Streams;
                if (iAudioPID == 0) m_iAudioPID = FirstPID(streams, false);
                foreach (BroadcastStream es in streams) if (iAudioPID > 0 && !es.bVideo && es.iPID == iAudioPID) m_iAudioPID = iAudioPID;
                if (iVideoPID == 0) m_iVideoPID = FirstPID(streams, true);
                foreach (BroadcastStream es in streams) if (iVideoPID > 0 && es.bVideo && es.iPID == iVideoPID) m_iVideoPID = iVideoPID;
            }
        }

        public void GetServiceID(tagServiceID* pID)
        {
            lock (m_Lock)
            {
                pID->iServiceID = m_iMode == MODE_FILE ? m_Playback.iServiceID : (m_Current != null ? m_Current.iServiceID : 0);
                pID->iAudioPID = m_iAudioPID;
                pID->iVideoPID = m_iVideoPID;
            }
        }

        private List<BroadcastStream> Streams
        {
            get
            {
                if (m_iMode == MODE_FILE && m_Playback != null) return m_Playback.Streams;
                return m_Current != null ? m_Current.Streams : new List<BroadcastStream>();
            }
        }

        public int GetSensitivity()
        {
            lock (m_Lock) { return m_iMode == MODE_TUNER && m_bPowered && m_Current != null ? m_Current.iSignal : 0; }
        }

        //***************************************************************
        // Running, recording and playback
        //***************************************************************

        public int Start(bool bBML)
        {
            int iRet;
            lock (m_Lock) iRet = StartLocked(bBML);
            FlushEvents();
            return iRet;
        }

        private int StartLocked(bool bBML)
        {
            if (m_iMode == MODE_TUNER && m_Current != null)
            {
                m_bRunning = true;
                m_bBMLRunning = bBML;
                m_Clock.Restart();
                PostEvent(EV_PMT, m_Current.iServiceID, 0);
                PostEvent(EV_SDT, m_Current.iFreqChn, 0);
                PostEvent(EV_EIT, m_Current.iFreqChn, 0);
                if (m_Current.IsRadio) PostEvent(EV_NIT, m_Current.iFreqChn, m_Current.iSubChn);
                // The service's BML error comes once a tune, not again when the stream restarts.
                if (bBML && m_Current.iBMLError != 0 && m_BMLErrorService != m_Current) PostEvent(EV_BMLERROR, m_Current.iBMLError, 0);
                m_BMLErrorService = bBML ? m_Current : m_BMLErrorService;
                // The video size event tells a source size other than the one the renderer was set to.
                foreach (BroadcastStream es in m_Current.Streams)
                {
                    if (es.bVideo && es.iPID == m_iVideoPID && (es.iWidth != m_VideoSize.iCX || es.iHeight != m_VideoSize.iCY)) PostEvent(EV_VIDEOSIZE, es.iWidth, es.iHeight);
                }
                StartTimer();
                return 0;
            }
            if (m_iMode == MODE_FILE && m_Playback != null)
            {
                if (!m_bRunning) m_Clock.Restart();
                m_bRunning = true;
                m_bBMLRunning = bBML;
                PostEvent(EV_PMT, m_Playback.iServiceID, 0);
                StartTimer();
                return 0;
            }
            return E_FAIL;
        }

        public int Stop()
        {
            lock (m_Lock)
            {
                Freeze();
                m_bRunning = false;
                m_bBMLRunning = false;
                if (m_Timer != null) { m_Timer.Dispose(); m_Timer = null; }
                if (m_Recorder != null) { m_Recorder.Dispose(); m_Recorder = null; }
                return 0;
            }
        }

        public void Pause()
        {
            lock (m_Lock)
            {
                Freeze();
                m_bRunning = false;
            }
        }

        public void SetRate(double dRate) { lock (m_Lock) { Freeze(); m_dRate = dRate; } }

        public void SetSkipMode(bool bSkip) { lock (m_Lock) { Freeze(); m_bSkip = bSkip; } }

        public void SetTSOutMode(int iMode) { m_iTSOutMode = iMode; }

        public void Seek(uint iPosMS)
        {
            lock (m_Lock)
            {
                if (m_iMode != MODE_FILE) return;
                Freeze();
                m_dPosMS = Math.Min(iPosMS, m_Playback.iDurationMS);
                m_bEOFSent = false;
            }
        }

        public uint GetPosition() { lock (m_Lock) { return m_iMode == MODE_FILE ? (uint)Position : 0; } }

        public uint GetDuration() { lock (m_Lock) { return m_iMode == MODE_FILE ? m_Playback.iDurationMS : 0; } }

        // Playback position: the position at the last change plus the time run since, at the rate
        // (twice the rate in skip mode), never past the end.
        private double Position
        {
            get
            {
                double d = m_dPosMS;
                if (m_bRunning) d += m_Clock.Elapsed.TotalMilliseconds * m_dRate * (m_bSkip ? 2 : 1);
                return Math.Min(d, m_Playback.iDurationMS);
            }
        }

        private void Freeze()
        {
            if (m_iMode == MODE_FILE && m_Playback != null) m_dPosMS = Position;
            m_Clock.Restart();
        }

        public int Record(string szPath)
        {
            lock (m_Lock)
            {
                if (m_iMode != MODE_TUNER || !m_bRunning || m_Current == null) return E_FAIL;
                if (m_Recorder != null) m_Recorder.Dispose();
                try { m_Recorder = new TSWriter(szPath, m_Current); }
                catch (IOException) { return E_FAIL; }
                catch (UnauthorizedAccessException) { return E_FAIL; }
                m_Recorder.WriteTick();
                return 0;
            }
        }

        private void StartTimer()
        {
            if (m_Timer == null) m_Timer = new Timer(OnTick, null, 100, 100);
        }

        // Every 100 ms while running: the recording grows, a radio service gives its peak meter,
        // playback that reached the end sends the end-of-file event once, and the device coming or
        // going in the broadcast file is told to the notify window as WM_DEVICECHANGE.
        private void OnTick(object state)
        {
            lock (m_Lock) TickLocked();
            FlushEvents();
            // Only the notify window gets WM_DEVICECHANGE here, and only when the broadcast file's
            // device entry appears or disappears while the tuner is running, whereas Windows sends
            // DBT_DEVNODES_CHANGED to every top-level window whenever a device node changes.
            if (m_bDevNodesChanged && m_hwndNotify != IntPtr.Zero) PostMessage(m_hwndNotify, WM_DEVICECHANGE, (IntPtr)DBT_DEVNODES_CHANGED, IntPtr.Zero);
            m_bDevNodesChanged = false;
        }

        private void TickLocked()
        {
            if (!m_bRunning) return;
            if (m_iMode == MODE_TUNER) FollowFileChange();
            if (!m_bRunning) return;
            if (m_Recorder != null) m_Recorder.WriteTick();
            bool bRadio = m_iMode == MODE_TUNER ? m_Current.IsRadio : m_iVideoPID == 0;
            if (bRadio && m_iAudioPID != 0) PostEvent(EV_PEAKMETER, 0, PeakLevels());
            if (m_iMode == MODE_FILE && !m_bEOFSent && Position >= m_Playback.iDurationMS)
            {
                Freeze();
                m_bRunning = false;
                m_bEOFSent = true;
                PostEvent(EV_EOF, 0, 0);
            }
        }

        // Channel A in the low 16 bits, B in the high ones (0..32767): the volume (-10000 silent,
        // 0 full) scales the signal level's share of full scale, swinging with time.
        private int PeakLevels()
        {
            double dVolume = m_iVolume <= -10000 ? 0 : 1 + m_iVolume / 10000.0;
            double dSignal = m_iMode == MODE_TUNER ? Math.Min(1.0, m_Current.iSignal / 1500.0) : 1.0;
            double t = Environment.TickCount / 1000.0;
            // These levels are a sine swing of the clock, scaled by the volume and the signal
            // strength, and not measured from any audio as a real peak meter's are. Example:
            // volume -5000 gives a factor of 0.5, and signal 750 gives 0.5, so channel A ranges
            // between about 0.1 and 0.25 of 32767.
            int a = (int)(32767 * dVolume * dSignal * (0.55 + 0.45 * Math.Sin(7.1 * t)));
            int b = (int)(32767 * dVolume * dSignal * (0.55 + 0.45 * Math.Sin(5.3 * t + 1)));
            return b << 16 | a;
        }

        //***************************************************************
        // Tables: the registered callbacks get native records of the tuned frequency
        //***************************************************************

        public void UpdatePMT()
        {
            if (m_pfnPMTES == IntPtr.Zero) return;
            UpdatePMTESNotificationN fn = (UpdatePMTESNotificationN)Marshal.GetDelegateForFunctionPointer(m_pfnPMTES, typeof(UpdatePMTESNotificationN));
            List<tagPMT_ESEventInfo> recs = new List<tagPMT_ESEventInfo>();
            lock (m_Lock)
            {
                if (m_iMode == MODE_FILE && m_Playback != null)
                {
                    foreach (BroadcastStream es in m_Playback.Streams) recs.Add(EsRecord(m_Playback.iServiceID, m_Playback.iCopy, es));
                }
                else if (m_iMode == MODE_TUNER)
                {
                    foreach (BroadcastService svc in m_Tuned) foreach (BroadcastStream es in svc.Streams) recs.Add(EsRecord(svc.iServiceID, svc.iCopy, es));
                }
            }
            foreach (tagPMT_ESEventInfo rec in recs)
            {
                tagPMT_ESEventInfo r = rec;
                fn(&r);
            }
        }

        private static tagPMT_ESEventInfo EsRecord(int iServiceID, int iCopy, BroadcastStream es)
        {
            return new tagPMT_ESEventInfo { iServiceID = iServiceID, iCopyGenStatus = iCopy, ptPIDType = (int)(es.bVideo ? M_PIDType.M_PT_VIDEO : M_PIDType.M_PT_AUDIO), iPID = es.iPID };
        }

        public void UpdateNIT()
        {
            if (m_pfnNIT == IntPtr.Zero) return;
            UpdateNITSLNotificationN fn = (UpdateNITSLNotificationN)Marshal.GetDelegateForFunctionPointer(m_pfnNIT, typeof(UpdateNITSLNotificationN));
            foreach (BroadcastService svc in TunedServices())
            {
                using (NativeStrings str = new NativeStrings())
                {
                    tagNIT_ServiceInfo rec = new tagNIT_ServiceInfo
                    {
                        szServiceName = str.Add(svc.szName), iRemokonChnNum = svc.iRemokonChn, iServiceID = svc.iServiceID,
                        bIs3Seg = svc.b3Seg ? 1 : 0, iFreqChn = svc.iFreqChn, szProviderName = str.Add(svc.szProvider),
                    };
                    fn(&rec);
                }
            }
        }

        public int UpdateSDT()
        {
            List<BroadcastService> services = TunedServices();
            if (services.Count == 0) return E_FAIL;
            if (m_pfnSDT == IntPtr.Zero) return 0;
            UpdateSDTNotificationN fn = (UpdateSDTNotificationN)Marshal.GetDelegateForFunctionPointer(m_pfnSDT, typeof(UpdateSDTNotificationN));
            foreach (BroadcastService svc in services)
            {
                using (NativeStrings str = new NativeStrings())
                {
                    // service type 0x01 digital TV, 0x02 digital audio; the ids as TSID, ONID, SID.
                    tagEPGChannelInfo rec = new tagEPGChannelInfo
                    {
                        iRemokonChnNum = svc.iRemokonChn, iFreqChnNum = svc.iFreqChn, name = str.Add(svc.szName), provider = str.Add(svc.szProvider),
                        type = svc.IsRadio ? 0x02 : 0x01, serviceIds = str.Add(string.Format("{0:X4}{1:X4}{2:X4}", svc.iTSID, svc.iONID, svc.iServiceID)),
                    };
                    fn(&rec);
                }
            }
            return 0;
        }

        public int UpdateEIT()
        {
            List<BroadcastService> services = TunedServices();
            if (services.Count == 0) return E_FAIL;
            if (m_pfnEIT == IntPtr.Zero) return 0;
            UpdateEITNotificationN fn = (UpdateEITNotificationN)Marshal.GetDelegateForFunctionPointer(m_pfnEIT, typeof(UpdateEITNotificationN));
            foreach (BroadcastService svc in services)
            {
                foreach (BroadcastProgramme prg in svc.Programmes)
                {
                    using (NativeStrings str = new NativeStrings())
                    {
                        tagEPGEventInfo rec = new tagEPGEventInfo { id = prg.iID, iRemokonChn = svc.iRemokonChn, iFreqChn = svc.iFreqChn, name = str.Add(prg.szTitle), text = str.Add(prg.szText), iServiceID = svc.iServiceID };
                        DateTime t = prg.dtStart;
                        ushort[] start = { (ushort)t.Second, (ushort)t.Minute, (ushort)t.Hour, (ushort)t.Day, (ushort)t.Month, (ushort)t.Year };
                        for (int i = 0; i < 6; i++) rec.startTime[i] = start[i];
                        rec.duration[0] = 0;
                        rec.duration[1] = (ushort)(prg.iDurationMin % 60);
                        rec.duration[2] = (ushort)(prg.iDurationMin / 60);
                        fn(&rec);
                    }
                }
            }
            return 0;
        }

        public int UpdateTDT()
        {
            if (TunedServices().Count == 0) return E_FAIL;
            PostEvent(EV_TDT, (int)DateTime.Now.TimeOfDay.TotalSeconds, 0);
            FlushEvents();
            return 0;
        }

        private List<BroadcastService> TunedServices()
        {
            lock (m_Lock) { return m_iMode == MODE_TUNER ? new List<BroadcastService>(m_Tuned) : new List<BroadcastService>(); }
        }

        // UTF-16 strings in native memory for the length of one callback.
        private sealed class NativeStrings : IDisposable
        {
            private readonly List<IntPtr> m_Ptrs = new List<IntPtr>();
            public char* Add(string s) { IntPtr p = Marshal.StringToHGlobalUni(s); m_Ptrs.Add(p); return (char*)p; }
            public void Dispose() { foreach (IntPtr p in m_Ptrs) Marshal.FreeHGlobal(p); }
        }

        //***************************************************************
        // Events to the notify window
        //***************************************************************

        public void SetNotifyWindow(IntPtr hwnd, uint iMessage)
        {
            lock (m_Events) { m_hwndNotify = hwnd; m_iNotifyMsg = iMessage; }
        }

        // The event is kept under a number that travels as the message's lParam; FlushEvents
        // posts the messages once the device's lock is let go.
        private void PostEvent(int iEvent, int iParam1, int iParam2)
        {
            lock (m_Events)
            {
                if (m_hwndNotify == IntPtr.Zero) return;
                m_Events[++m_iLastEvent] = new tagEventData { iEvent = iEvent, iParam1 = iParam1, iParam2 = iParam2 };
                m_Outbox.Add(new KeyValuePair<IntPtr, int>(m_hwndNotify, m_iLastEvent));
            }
        }

        private void FlushEvents()
        {
            lock (m_Outbox)
            {
                List<KeyValuePair<IntPtr, int>> outbox;
                lock (m_Events) { outbox = new List<KeyValuePair<IntPtr, int>>(m_Outbox); m_Outbox.Clear(); }
                foreach (KeyValuePair<IntPtr, int> msg in outbox) PostMessage(msg.Key, m_iNotifyMsg, IntPtr.Zero, (IntPtr)msg.Value);
            }
        }

        public int GetNotifyEvent(IntPtr lParam, tagEventData* pEvent)
        {
            lock (m_Events)
            {
                tagEventData ev;
                if (!m_Events.TryGetValue((int)lParam, out ev)) return E_FAIL;
                m_Events.Remove((int)lParam);
                *pEvent = ev;
                return 0;
            }
        }

        private static MethodInfo s_miPostMessage;
        private static Type s_tMsg;

        private static void PostMessage(IntPtr hwnd, uint iMessage, IntPtr wParam, IntPtr lParam)
        {
            if (s_miPostMessage == null)
            {
                Assembly swf = typeof(System.Windows.Forms.Control).Assembly;
                s_tMsg = swf.GetType("System.Windows.Forms.Msg");
                Type tXplatUI = swf.GetType("System.Windows.Forms.XplatUI");
                if (s_tMsg == null || tXplatUI == null) return;
                s_miPostMessage = tXplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new Type[] { typeof(IntPtr), s_tMsg, typeof(IntPtr), typeof(IntPtr) }, null);
                // If Mono's internal Msg or XplatUI type or its PostMessage method cannot be
                // found, the message is dropped without any error, and the lookup is tried again
                // on the next post. The Win32 PostMessage reports such a failure through its
                // return value instead.
                if (s_miPostMessage == null) return;
            }
            s_miPostMessage.Invoke(null, new object[] { hwnd, Enum.ToObject(s_tMsg, (int)iMessage), wParam, lParam });
        }

        //***************************************************************
        // BML, subtitles, schedule
        //***************************************************************

        public int LoadBML(IntPtr hwnd, int iProfile)
        {
            m_hwndBML = hwnd;
            m_iBMLProfile = iProfile;
            return 0;
        }

        public int NotifyBMLDownloaded(uint iMessage) { m_iBMLDownloaded = iMessage; return 0; }

        public int InitSubTitle(IntPtr hwnd) { m_hwndSubTitle = hwnd; return 0; }

        public int RepositionSubTitle() { return m_hwndSubTitle != IntPtr.Zero ? 0 : E_FAIL; }

        public void EnableSubTitle(bool bEnable) { m_bSubTitle = bEnable; }

        public void ClearSubTitle() { }

        public void SetSubTitleResolution(int iMode, short sHeight) { m_iSubTitleMode = iMode; m_iSubTitleHeight = sHeight; }

        public int AddSchedule(int iMin, int iHour, int iDay, int iMon, int iYrs, int iDurMin, bool bWeekly)
        {
            m_Schedules.Add(new int[] { iMin, iHour, iDay, iMon, iYrs, iDurMin, bWeekly ? 1 : 0 });
            return 1;
        }

        //***************************************************************
        // Directory monitor: the file notification for each change until the semaphore is released
        //***************************************************************

        public void StartMonitor(string szDir)
        {
            if (m_pNative->m_hLoadSemaphore != 0 || string.IsNullOrEmpty(szDir) || !Directory.Exists(szDir)) return;
            Semaphore sem = new Semaphore(0, 1);
            uint hSem = NativeHandles.Add(sem);
            m_pNative->m_hLoadSemaphore = hSem;
            FileSystemWatcher watcher = new FileSystemWatcher(szDir.Replace('\\', '/'));    // Mono's watcher raises nothing for a '\' path
            watcher.Created += delegate { FileNotify(FILE_ADDED); };
            watcher.Deleted += delegate { FileNotify(FILE_REMOVED); };
            watcher.Changed += delegate { FileNotify(FILE_MODIFIED); };
            // A rename reaches the callback only as type 5. Windows directory change notifications
            // report a rename as two actions: 4 for the old name and 5 for the new one.
            watcher.Renamed += delegate { FileNotify(FILE_RENAMED); };
            watcher.EnableRaisingEvents = true;
            UnmanagedEagleDTV* pNative = m_pNative;
            Thread th = new Thread(delegate ()
            {
                sem.WaitOne();
                watcher.Dispose();
                NativeHandles.Close(hSem);
                sem.Dispose();
                lock (s_Devices) { if (s_Devices.ContainsValue(this) && pNative->m_hLoadSemaphore == hSem) pNative->m_hLoadSemaphore = 0; }
            });
            th.IsBackground = true;
            th.Start();
        }

        private void FileNotify(int iType)
        {
            if (m_pfnFile == IntPtr.Zero) return;
            ((UpdateFileNotificationN)Marshal.GetDelegateForFunctionPointer(m_pfnFile, typeof(UpdateFileNotificationN)))(iType);
        }
    }
}
