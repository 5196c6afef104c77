/*
 * Stand-in (stubs/EagleDTV): the C runtime, kernel32 and driver calls the wrapper makes
 * unqualified (@new, delete, ReleaseSemaphore, FreeLibrary, ReleaseEagleDTV), done in managed
 * code over a small table of handles (NativeHandles) instead of the Windows API.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace NS_ManagedEagleDTV
{
    public partial class ManagedEagleDTV
    {
        // operator new: raw zeroed memory of the given size.
        private static unsafe void* @new(uint cb)
        {
            IntPtr p = Marshal.AllocHGlobal((int)cb);
            for (uint i = 0; i < cb; i++) ((byte*)p)[i] = 0;
            return p.ToPointer();
        }

        // operator delete: destroys the native object (if it was constructed) and frees it.
        private static unsafe void delete(UnmanagedEagleDTV* p)
        {
            if (p == null) return;
            if (p->m_iDevice != 0) p->Destruct();
            Marshal.FreeHGlobal((IntPtr)p);
        }

        private static unsafe int ReleaseSemaphore(uint hSemaphore, int iCount, int* piPrevCount)
        {
            Semaphore sem = NativeHandles.Get(hSemaphore) as Semaphore;
            if (sem == null) return 0;
            int iPrev = sem.Release(iCount);
            if (piPrevCount != null) *piPrevCount = iPrev;
            return 1;
        }

        private static int FreeLibrary(uint hModule)
        {
            return NativeHandles.Close(hModule) ? 1 : 0;
        }

        private static int ReleaseEagleDTV(uint hDevice)
        {
            EagleDTVDevice dev = NativeHandles.Get(hDevice) as EagleDTVDevice;
            if (dev != null) dev.CloseDevice();
            return NativeHandles.Close(hDevice) ? 1 : 0;
        }
    }

    // Handles given out by the stand-in: nonzero numbers naming a semaphore, a loaded driver
    // library (the broadcast file) or an open device.
    internal static class NativeHandles
    {
        private static readonly Dictionary<uint, object> s_Objects = new Dictionary<uint, object>();
        private static uint s_hNext = 0x100;

        public static uint Add(object obj)
        {
            lock (s_Objects) { s_hNext += 4; s_Objects[s_hNext] = obj; return s_hNext; }
        }

        public static object Get(uint h)
        {
            lock (s_Objects) { object obj; return s_Objects.TryGetValue(h, out obj) ? obj : null; }
        }

        public static bool Close(uint h)
        {
            lock (s_Objects) { return s_Objects.Remove(h); }
        }
    }
}
