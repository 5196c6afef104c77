using System;

namespace NS_ManagedEagleDTV
{
    // C++ struct:
    //    typedef struct tagDeviceInfo {
    // int dtDevType;
    //  }DeviceInfo, *LPDeviceInfo;
    public class M_struct_DeviceInfo
    {
        // C++ dtDevType;
        public M_DeviceType dtDevType;
    };
}
