/*
 * Asks Windows to put the PC in standby or hibernation (powrprof SetSuspendState), and tells the
 * tray menu whether each is allowed on this machine. Wake-up events stay enabled, so the timer set
 * through NativeWin32Calls can wake the PC for the next schedule.
 */
using System;
using System.Runtime.InteropServices;

namespace NativeWin32API
{
    public class PowerMgr
    {
        [DllImport("powrprof.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool SetSuspendState([MarshalAs(UnmanagedType.I1)] bool bHibernate,
            [MarshalAs(UnmanagedType.I1)] bool bForceCritical, [MarshalAs(UnmanagedType.I1)] bool bDisableWakeEvent);

        [DllImport("powrprof.dll")]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool IsPwrSuspendAllowed();

        [DllImport("powrprof.dll")]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool IsPwrHibernateAllowed();

        public bool CanSuspend
        {
            get { return IsPwrSuspendAllowed(); }
        }

        public bool CanHibernate
        {
            get { return IsPwrHibernateAllowed(); }
        }

        public bool Suspend()
        {
            return SetSuspendState(false, false, false);
        }

        public bool Hibernate()
        {
            return SetSuspendState(true, false, false);
        }
    }
}
