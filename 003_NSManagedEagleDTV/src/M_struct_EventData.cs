using System;

namespace NS_ManagedEagleDTV
{
    // C++ struct:
    //    typedef struct tagEventData {
    // int iEvent;
    // int iParam1;
    // int iParam2;
    //  }EventData, *LPEventData;
    public class M_struct_EventData
    {
        // C++ iEvent;
        public Int32 iEvent;
        // C++ iParam1;
        public Int32 iParam1;
        // C++ iParam2;
        public Int32 iParam2;
    };

}
