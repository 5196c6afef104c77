using System;

namespace NS_ManagedEagleDTV
{
    // C++ struct:
    //    typedef struct tagPMT_ESEventInfo {
    // int iServiceID;
    // int iCopyGenStatus;
    // int ptPIDType;
    // int iPID;
    //  }PMT_ESEventInfo, *LPPMT_ESEventInfo;
    public class M_PMT_ESEventInfo
    {
        // C++ iServiceID;
        public Int32 iServiceID;
        // C++ iCopyGenStatus;
        public Int32 iCopyGenStatus;
        // C++ ptPIDType;
        public M_PIDType ptPIDType;
        // C++ iPID;
        public Int32 iPID;
    };
}
