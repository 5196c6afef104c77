/*
 * Stand-in (stubs/EagleDTV): the native types of the tuner's native layer that the wrapper in
 * 003_NSManagedEagleDTV uses - opaque window/instance handles, the BML profile enum and the
 * records the native object fills or hands to the notification callbacks. Written from the
 * wrapper's use of them and the struct comments in the M_ files; not the real driver headers.
 */
using System.Runtime.InteropServices;

namespace NS_ManagedEagleDTV
{
    public struct HWND__ { }

    public struct HINSTANCE__ { }

    public enum EglProfileType : int
    {
        eglProfA,
        eglProfC,
        eglProfP2,
    };

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct tagEPGChannelInfo
    {
        public int iRemokonChnNum;
        public int iFreqChnNum;
        public char* name;
        public char* provider;
        public int type;
        public char* serviceIds;
    };

    // startTime: second, minute, hour, day, month, year; duration: second, minute, hour.
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct tagEPGEventInfo
    {
        public int id;
        public int iRemokonChn;
        public int iFreqChn;
        public fixed ushort startTime[6];
        public fixed ushort duration[3];
        public char* name;
        public char* text;
        public int iServiceID;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct tagPMT_ESEventInfo
    {
        public int iServiceID;
        public int iCopyGenStatus;
        public int ptPIDType;
        public int iPID;
    };

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct tagNIT_ServiceInfo
    {
        public char* szServiceName;
        public int iRemokonChnNum;
        public int iServiceID;
        public int bIs3Seg;
        public int iFreqChn;
        public char* szProviderName;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct tagEventData
    {
        public int iEvent;
        public int iParam1;
        public int iParam2;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct tagServiceID
    {
        public int iServiceID;
        public int iAudioPID;
        public int iVideoPID;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct tagVIDEORECT
    {
        public int iX;
        public int iY;
        public int iCX;
        public int iCY;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct tagDeviceInfo
    {
        public int dtDevType;
    };
}
