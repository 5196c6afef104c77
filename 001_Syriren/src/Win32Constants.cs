/*
 * Windows message, key and power-broadcast codes that the main window compares with the WParam,
 * LParam and Msg of a Message. Kept as int, because they are case labels of switches on int.
 */
using System;

namespace NativeWin32API
{
    public static class Win32Constants
    {
        public const int WM_CLOSE = 0x0010;
        public const int WM_KEYUP = 0x0101;
        public const int WM_SYSKEYDOWN = 0x0104;
        public const int WM_LBUTTONDBLCLK = 0x0203;
        public const int WM_POWERBROADCAST = 0x0218;
        public const int WM_DEVICECHANGE = 0x0219;

        public const int VK_ESCAPE = 0x1B;
        // LParam of the first WM_SYSKEYDOWN of Alt+F4 as Mono's X11 driver sends it: repeat count 1,
        // the X key code 70 where Windows has scan code 0x3E, bits 24, 29 and 30 set (Windows: 0x203E0001).
        public const int VKLP_F4 = 0x61460001;

        // WParam of the WM_DEVICECHANGE broadcast that every top-level window gets when a device is
        // plugged in or removed (the device tree changed).
        public const int DBT_DEVNODES_CHANGED = 0x0007;

        public const int PBT_APMQUERYSUSPEND = 0x0000;
        public const int PBT_APMQUERYSTANDBY = 0x0001;
        public const int PBT_APMQUERYSUSPENDFAILED = 0x0002;
        public const int PBT_APMQUERYSTANDBYFAILED = 0x0003;
        public const int PBT_APMSUSPEND = 0x0004;
        public const int PBT_APMSTANDBY = 0x0005;
        public const int PBT_APMRESUMECRITICAL = 0x0006;
        public const int PBT_APMRESUMESUSPEND = 0x0007;
        public const int PBT_APMRESUMESTANDBY = 0x0008;
        public const int PBT_APMBATTERYLOW = 0x0009;
        public const int PBT_APMPOWERSTATUSCHANGE = 0x000A;
        public const int PBT_APMOEMEVENT = 0x000B;
        public const int PBT_APMRESUMEAUTOMATIC = 0x0012;
    }
}
