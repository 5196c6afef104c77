using System;

namespace NS_ManagedEagleDTV
{
    // C++ ŢQĆĆÉČľŢQGD(JBuildERStructGŐ™ĚSŚł)
    //    typedef struct tagEPGEventInfo {
    // int id;
    // int iRemokonChn;
    // int iFreqChn;
    // wORD startTime[6];
    // wORD duration[3];
    // LPWSTR name;
    // LPWSTR text;
    //  }EPGEventInfo, *LPEPGEventInfo;
    public class M_EPGEventInfo
    {
        // ;FK~[uEF|E~
        // C++ ňŠÍid;
        public Int32 id;
        // C++ ňŠÍiRemokonChn;
        public Int32 iRemokonChn;
        // C++ ňŠÍiFreqChn;
        public Int32 iFreqChn;
        // C++ ňŠÍstartTime[6];
        public Int16[] startTime;
        // C++ ňŠÍduration[3];
        public Int16[] duration;
        // C++ ňŠÍname;
        public String name;
        // C++ ňŠÍtext;
        public String text;
        // The service the event belongs to (the program files radio events by it).
        public Int32 iServiceID;
    };
}
