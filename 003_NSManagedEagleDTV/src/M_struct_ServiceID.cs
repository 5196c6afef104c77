using System;

namespace NS_ManagedEagleDTV
{
    // C++ struct:
    //    typedef struct tagServiceID {
    // int iServiceID;
    // int iAudioPID
    // int iVideoPID;
    //  }ServiceID, *LPServiceID;
    public class M_struct_ServiceID
    {
        // C++ iServiceID;
        public Int32 iServiceID;
        // C++ iAudioPID
        public Int32 iAudioPID;
        // C++ iVideoPID;
        public Int32 iVideoPID;
    };

}
