using System;

namespace NS_ManagedEagleDTV
{
    // C++ struct:
    //    typedef struct tWAVEFORMATEX {
    // WORD usFormatTag;
    // WORD usChannels;
    // DWORD uiSamplesPerSec;
    // DWORD uiAvgBytesPerSec;
    // WORD usBlockAlign;
    // WORD usBitsPerSample;
    // WORD cbSize;
    //  }WAVEFORMATEX, *LPWAVEFORMATEX;
    public class M_struct_WAVEFORMATEX
    {
        // C++ usFormatTag;
        public UInt16 usFormatTag;
        // C++ usChannels;
        public UInt16 usChannels;
        // C++ uiSamplesPerSec;
        public UInt32 uiSamplesPerSec;
        // C++ uiAvgBytesPerSec;
        public UInt32 uiAvgBytesPerSec;
        // C++ usBlockAlign;
        public UInt16 usBlockAlign;
        // C++ usBitsPerSample;
        public UInt16 usBitsPerSample;
        // C++ cbSize;
        public UInt16 cbSize;
    };
}
