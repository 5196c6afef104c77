using System;

namespace NS_ManagedEagleDTV
{
    // C++ struct:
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
        // C++ id;
        public Int32 id;
        // C++ iRemokonChn;
        public Int32 iRemokonChn;
        // C++ iFreqChn;
        public Int32 iFreqChn;
        // C++ startTime[6];
        public Int16[] startTime;
        // C++ duration[3];
        public Int16[] duration;
        // C++ name;
        public String name;
        // C++ text;
        public String text;
        // The service the event belongs to (the program files radio events by it).
        public Int32 iServiceID;
    };
}
