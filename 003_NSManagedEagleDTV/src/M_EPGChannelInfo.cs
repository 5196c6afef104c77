using System;

namespace NS_ManagedEagleDTV
{
    // C++ struct:
    //    typedef struct tagEPGChannelInfo {
    // int iRemokonChnNum;
    // int iFreqChnNum;
    // LPWSTR name;
    // LPWSTR provider;
    // int type;
    //         [0]
    //         [1-4]  TSID
    //         [5-8]  ORGID
    //         [9-12] SRN
    //         [13]
    //         [14-]  LCN
    // but this will be no more than MaxEMG
    // LPWSTR serviceIds;
    //  }EPGChannelInfo, *LPEPGChannelInfo;
    public class M_EPGChannelInfo
    {
        // C++ iRemokonChnNum;
        public Int32 iRemokonChnNum;
        // C++ iFreqChnNum;
        public Int32 iFreqChnNum;
        // C++ name;
        public String name;
        // C++ provider;
        public String provider;
        // C++ type;
        public Int32 type;
        //         [0]
        //         [1-4]  TSID
        //         [5-8]  ORGID
        //         [9-12] SRN
        //         [13]
        //         [14-]  LCN
        // but this will be no more than MaxEMG
        // C++ serviceIds;
        public String serviceIds;
    };

}
