/*
 * Holds the wake-up timer that brings the PC out of standby or hibernation for the next schedule:
 * a kernel32 waitable timer set with fResume, which stays open until KillWakeupTimer cancels and
 * closes it.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeWin32API
{
    public class NativeWin32Calls
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr CreateWaitableTimer(IntPtr lpTimerAttributes, bool bManualReset, string lpTimerName);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetWaitableTimer(IntPtr hTimer, ref long pDueTime, int lPeriod,
            IntPtr pfnCompletionRoutine, IntPtr lpArgToCompletionRoutine, bool fResume);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CancelWaitableTimer(IntPtr hTimer);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        private IntPtr m_hWakeupTimer = IntPtr.Zero;

        /// <summary>
        /// Wakes the PC iSeconds from now. A negative due time is relative, in 100 ns units.
        /// </summary>
        public bool SetWakeupTimer(uint iSeconds)
        {
            if (m_hWakeupTimer == IntPtr.Zero)
            {
                m_hWakeupTimer = CreateWaitableTimer(IntPtr.Zero, true, null);
            }
            long lDueTime = -10000000L * iSeconds;
            return SetWaitableTimer(m_hWakeupTimer, ref lDueTime, 0, IntPtr.Zero, IntPtr.Zero, true);
        }

        public void KillWakeupTimer()
        {
            if (m_hWakeupTimer == IntPtr.Zero) return;
            CancelWaitableTimer(m_hWakeupTimer);
            CloseHandle(m_hWakeupTimer);
            m_hWakeupTimer = IntPtr.Zero;
        }
    }
}
