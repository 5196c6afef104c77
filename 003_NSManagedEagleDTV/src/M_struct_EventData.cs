using System;

namespace NS_ManagedEagleDTV
{
    // C++ ŢQĆĆÉČľŢQGD(JBuildERStructGŐ™ĚSŚł)
    //    typedef struct tagEventData {
    // int iEvent;
    // int iParam1;
    // int iParam2;
    //  }EventData, *LPEventData;
    public class M_struct_EventData
    {
        // ;FK~[uEF|E~
        // C++ ňŠÍiEvent;
        public Int32 iEvent;
        // C++ ňŠÍiParam1;
        public Int32 iParam1;
        // C++ ňŠÍiParam2;
        public Int32 iParam2;
    };

}
