using System;

namespace NS_ManagedEagleDTV
{
    // C++ struct:
    //    typedef struct tagNIT_ServiceInfo {
    // LPWSTR szServiceName;
    // int iRemokonChnNum;
    // int iServiceID;
    // BOOL bIs3Seg;
    // int iFreqChn;
    // LPWSTR szProviderName;
    //  }NIT_ServiceInfo, *LPNIT_ServiceInfo;
    public class M_NIT_ServiceInfo
    {
        // C++ szServiceName;
        public String szServiceName;
        // C++ iRemokonChnNum;
        public Int32 iRemokonChnNum;
        // C++ iServiceID;
        public Int32 iServiceID;
        // C++ bIs3Seg;
        public bool bIs3Seg;
        // C++ iFreqChn;
        public Int32 iFreqChn;
        // C++ szProviderName;
        public String szProviderName;
    };
}
