using System;

namespace NS_ManagedEagleDTV
{
    // C++ ŢQĆĆÉČľŢQGD(JBuildERStructGŐ™ĚSŚł)
    //    typedef struct tagEPGChannelInfo {
    // int iRemokonChnNum;
    // int iFreqChnNum;
    // LPWSTR name;
    // LPWSTR provider;
    // int type;
    // Ł©     //         [0]   R[hl^t@Cl
    //         [1-4]  TSID
    //         [5-8]  ORGID
    //         [9-12] SRN
    //         [13]   Ł
    //         [14-]  LCN Ę^[xÂrî
    // but this will be no more than MaxEMG
    // LPWSTR serviceIds;
    //  }EPGChannelInfo, *LPEPGChannelInfo;
    public class M_EPGChannelInfo
    {
        // ;FK~[uEF|E~
        // C++ ňŠÍiRemokonChnNum;
        public Int32 iRemokonChnNum;
        // C++ ňŠÍiFreqChnNum;
        public Int32 iFreqChnNum;
        // C++ ňŠÍname;
        public String name;
        // C++ ňŠÍprovider;
        public String provider;
        // C++ ňŠÍtype;
        public Int32 type;
        // Ł©     //         [0]   R[hl^t@Cl
        //         [1-4]  TSID
        //         [5-8]  ORGID
        //         [9-12] SRN
        //         [13]   Ł
        //         [14-]  LCN Ę^[xÂrî
        // but this will be no more than MaxEMG
        // C++ ňŠÍserviceIds;
        public String serviceIds;
    };

}
