using System;

namespace NS_ManagedEagleDTV
{
    // C++ struct:
    //    typedef struct tagVIDEORECT {
    // int iX;
    // int iY;
    // int iCX;
    // int iCY;
    //  }VIDEORECT, *LPVIDEORECT;
    public class M_struct_VIDEORECT
    {
        // C++ iX;
        public Int32 iX;
        // C++ iY;
        public Int32 iY;
        // C++ iCX;
        public Int32 iCX;
        // C++ iCY;
        public Int32 iCY;
    };
}
