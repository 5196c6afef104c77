using System;

namespace NS_ManagedEagleDTV
{
    // C++ ŢQĆĆÉČľŢQGD(JBuildERStructGŐ™ĚSŚł)
    //    typedef struct tagVIDEORECT {
    // int iX;
    // int iY;
    // int iCX;
    // int iCY;
    //  }VIDEORECT, *LPVIDEORECT;
    public class M_struct_VIDEORECT
    {
        // ;FK~[uEF|E~
        // C++ ňŠÍiX;
        public Int32 iX;
        // C++ ňŠÍiY;
        public Int32 iY;
        // C++ ňŠÍiCX;
        public Int32 iCX;
        // C++ ňŠÍiCY;
        public Int32 iCY;
    };
}
