/*
 * Declares the enums and callback delegate types used across the wrapper. The enums are
 * integer-backed, so their values are cast directly to and from the native library's codes. The
 * delegates come in pairs: one takes the managed M_ types for the application, and one, suffixed
 * N, takes native struct pointers for the native side to call. ManagedEagleDTV's private handlers
 * convert from each N form to its managed partner.
 */
using System.Runtime.InteropServices;

namespace NS_ManagedEagleDTV
{
    public enum M_EglStatus : int
    {
        M_eglstNotReady = 0,
        M_eglstReady = 1,
        M_eglstRun = 2,
        M_eglstStop = 3,
        M_eglstPause = 4,
        M_eglstBusy = 5,
        M_eglstPlay = 6,
        M_eglstReceiving = 7,
        M_eglstRecording = 8,
        M_eglstSeeking = 9,
        M_eglstBrowsing = 10,
    };

    public enum M_EglDeviceMode : int
    {
        M_egldevNone = 0,
        M_egldevTuner = 1,
        M_egldevFile = 2,
        M_egldevNetwork = 3,
    };

    /// <summary>
    /// Prop_DeviceType casts the native device type straight to this enum. A code other than these
    /// three still casts without error and simply matches no named member.
    /// </summary>
    public enum M_DeviceType : int
    {
        M_DEV_TYPE_UNKNOWN = 0,
        M_DEV_TYPE_PCCARD_TYPE1 = 0x1000,
        M_DEV_TYPE_USB_TYPE1 = 0x2000,
    };

    /// <summary>
    /// Members take implicit values in declaration order, from M_eglKeyUp as 0 to M_eglKeyBack as
    /// 17, so reordering or inserting a member changes every later value.
    /// </summary>
    public enum M_EglKeyType : int
    {
        M_eglKeyUp,
        M_eglKeyDown,
        M_eglKeyLeft,
        M_eglKeyRight,
        M_eglKeyNum0,
        M_eglKeyNum1,
        M_eglKeyNum2,
        M_eglKeyNum3,
        M_eglKeyNum4,
        M_eglKeyNum5,
        M_eglKeyNum6,
        M_eglKeyNum7,
        M_eglKeyNum8,
        M_eglKeyNum9,
        M_eglKeyStar,
        M_eglKeyPound,
        M_eglKeyEnter,
        M_eglKeyBack,
    };

    /// <summary>
    /// Values are implicit, from 0 to 2. LoadBML casts them numerically to the native profile type,
    /// so their order must match it.
    /// </summary>
    public enum M_EglProfileType : int
    {
        M_eglProfA,
        M_eglProfC,
        M_eglProfP2,
    };

    /// <summary>
    /// Native results: 0 is success, any other code is a failure.
    /// </summary>
    public enum M_EglError : int
    {
        M_EG_NO_ERROR = 0,
    };

    /// <summary>
    /// Result of LoadEagleDTVDev.
    /// </summary>
    public enum M_Load_EagleDTV_Status : int
    {
        LOAD_DEVICE_SUCCESS = 0,
        LOAD_DEVICE_FAILED = 1,
        LOAD_DEVICE_FAILED_NOAUDDEVRND = 2,
        LOAD_DEVICE_AUDIO_DEVICE_IS_USB = 3,
        LOAD_DEVICE_USB_USED_ON_DESKTOP = 4,
    };

    /// <summary>
    /// Kind of an elementary stream of a PMT.
    /// </summary>
    public enum M_PIDType : int
    {
        M_PT_VIDEO = 1,
        M_PT_AUDIO = 2,
    };

    /// <summary>
    /// Every member carries an explicit value, running without gaps from 0x8001 for
    /// M_EDT_SETSERVICEID to 0x8019 for M_EDT_CLOSEAPP.
    /// </summary>
    public enum M_EventDataType : int
    {
        M_EDT_SETSERVICEID = 0x8001,
        M_EDT_SETVIDEOPID = 0x8002,
        M_EDT_SETAUDIOPID = 0x8003,
        M_EDT_CHANGEAUDIOINFO = 0x8004,
        M_EDT_CHANGEVIDEOINFO = 0x8005,
        M_EDT_EVENTDOWNLOADED = 0x8006,
        M_EDT_BMLDOWNLOADED = 0x8007,
        M_EDT_SERVICEDOWNLOADED = 0x8008,
        M_EDT_RESTATRTAUDIO = 0x8009,
        M_EDT_EOF = 0x800A,
        M_EDT_UPDATEPMT = 0x800B,
        M_EDT_UPDATENIT = 0x800C,
        M_EDT_UPDATESDT = 0x800D,
        M_EDT_UPDATEEIT = 0x800E,
        M_EDT_TDT = 0x800F,
        M_EDT_REMOCON = 0x8010,
        M_EDT_BML_ERROR = 0x8011,
        M_EDT_BML_CHECKPERMISSION = 0x8012,
        M_EDT_BML_DOWNLOADINFO = 0x8013,
        M_EDT_REQUIRED_RESTART = 0x8014,
        M_EDT_BML_DATAEVENTCHANGED = 0x8015,
        M_EDT_BML_MODULEUPDATED = 0x8016,
        M_EDT_BML_EVENTMESSAGEFIRED = 0x8017,
        M_EDT_CAPTURE = 0x8018,
        M_EDT_CLOSEAPP = 0x8019,
    };

    //*******************************************************************
    // Delegates
    //*******************************************************************

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UpdateSDTNotification(M_EPGChannelInfo ChnInfo);

    /// <summary>
    /// Cdecl lets a delegate of this type be called from native code as a plain function pointer.
    /// The argument points into native memory, which UpdateSDTNotificationHandler copies into an
    /// M_EPGChannelInfo before passing it on.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void UpdateSDTNotificationN(tagEPGChannelInfo* pChnInfo);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UpdateEITNotification(M_EPGEventInfo EventInfo);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void UpdateEITNotificationN(tagEPGEventInfo* pEventInfo);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UpdateFileNotification(int iType);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UpdateFileNotificationN(int iType);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UpdatePMTESNotification(M_PMT_ESEventInfo ESInfo);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void UpdatePMTESNotificationN(tagPMT_ESEventInfo* pESInfo);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UpdateNITSLNotification(M_NIT_ServiceInfo SvcInfo);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void UpdateNITSLNotificationN(tagNIT_ServiceInfo* pSvcInfo);
}
