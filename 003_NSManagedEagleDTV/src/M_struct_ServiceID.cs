using System;

namespace NS_ManagedEagleDTV
{
    // C++ ŢQĆĆÉČľŢQGD(JBuildERStructGŐ™ĚSŚł)
    //    typedef struct tagServiceID {
    // int iServiceID;
    // int iAudioPID
    // int iVideoPID;
    //  }ServiceID, *LPServiceID;
    public class M_struct_ServiceID
    {
        // ;FK~[uEF|E~
        // C++ ňŠÍiServiceID;
        public Int32 iServiceID;
        // C++ ňŠÍiAudioPID
        public Int32 iAudioPID;
        // C++ ňŠÍiVideoPID;
        public Int32 iVideoPID;
    };

}
