using System;

namespace NS_ManagedEagleDTV
{
    // C++ ŢQĆĆÉČľŢQGD(JBuildERStructGŐ™ĚSŚł)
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
        // ;FK~[uEF|E~
        // C++ ňŠÍusFormatTag;
        public UInt16 usFormatTag;
        // C++ ňŠÍusChannels;
        public UInt16 usChannels;
        // C++ ňŠÍuiSamplesPerSec;
        public UInt32 uiSamplesPerSec;
        // C++ ňŠÍuiAvgBytesPerSec;
        public UInt32 uiAvgBytesPerSec;
        // C++ ňŠÍusBlockAlign;
        public UInt16 usBlockAlign;
        // C++ ňŠÍusBitsPerSample;
        public UInt16 usBitsPerSample;
        // C++ ňŠÍcbSize;
        public UInt16 cbSize;
    };
}
