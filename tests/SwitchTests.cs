using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using NativeWin32API;
using Xunit;
using static Syriren.Tests.AppHarness;

namespace Syriren.Tests
{
    // Launch switches (J2), second launch (J3), tray menu (J21) and power (J23), through Program.Main
    // as the program starts, each scenario in a process of its own (AppHarness) with its own HOME
    // (registry) and USER (single instance); a second start is one more Tests.exe running Program.Main.
    // Standby and wake timers are seen on stderr, where the win32 stand-in reports them; the tray
    // menu is driven through its Popup and Click handlers (Xvfb has no notification area).
    [Collection("Registry")]
    public class SwitchTests
    {
        private static string Run(string szScenario)
        {
            string szHome = Path.Combine(Path.GetTempPath(), "switch-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(szHome);
            try
            {
                // the broadcast file beside the program, whatever another test gives the test host
                string szBroadcast = Path.Combine(Path.GetDirectoryName(typeof(SwitchTests).Assembly.Location), "Broadcast.xml");
                return AppHarness.Run(typeof(SwitchTests), szScenario, new Dictionary<string, string> { { "HOME", szHome }, { "USER", Path.GetFileName(szHome) }, { "EAGLEDTV_BROADCAST", szBroadcast } }, 120000);
            }
            finally
            {
                Directory.Delete(szHome, true);
            }
        }

        private static bool Wait(Func<bool> done, int iTimeoutMS = 30000)
        {
            for (int i = 0; i < iTimeoutMS / 100 && !done(); i++)
                Thread.Sleep(100);
            return done();
        }

        // A second start of the program: Program.Main with these arguments ("-" for none).
        public static void Launch(string szArgs)
        {
            typeof(MainApp).Assembly.EntryPoint.Invoke(null, new object[] { szArgs == "-" ? new string[0] : szArgs.Split(' ') });
        }

        [DllImport("libc")]
        private static extern int open(string szPath, int iFlags, int iMode);
        [DllImport("libc")]
        private static extern int dup2(int iOld, int iNew);

        private static string Stderr()
        {
            using (FileStream fs = new FileStream(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "stderr"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(fs).ReadToEnd();
        }

        // Ends the relaunch helper (TaskRun) a closing for a passive relaunch starts in this scenario
        // (its USER), before it would start the harness again.
        private static void EndTaskRun()
        {
            foreach (string szDir in Directory.GetDirectories("/proc"))
            {
                try
                {
                    if (File.ReadAllText(szDir + "/cmdline").Contains("TaskRun.exe") && Array.IndexOf(File.ReadAllText(szDir + "/environ").Split('\0'), "USER=" + Environment.GetEnvironmentVariable("USER")) >= 0)
                        Process.GetProcessById(int.Parse(Path.GetFileName(szDir))).Kill();
                }
                catch (Exception) { }
            }
        }

        private static DateTime s_dtStart;

        // Runs Program.Main(args) with stderr going to $HOME/stderr, while act drives the main window
        // from another thread; act's failure closes the window and is thrown here.
        private static void Scenario(string[] args, Action<MainApp> act)
        {
            dup2(open(Path.Combine(Environment.GetEnvironmentVariable("HOME"), "stderr"), 0x241, 420), 2);
            Exception err = null;
            s_dtStart = DateTime.Now;
            Thread t = new Thread(delegate()
            {
                MainApp app = null;
                try
                {
                    Assert.True(Wait(delegate
                    {
                        foreach (Form f in Application.OpenForms)
                            if (f is MainApp) app = (MainApp)f;
                        return app != null && F<bool>(app, "m_bGUIInitDone");
                    }), "start");
                    act(app);
                }
                catch (Exception ex)
                {
                    err = ex;
                    if (app != null && !app.IsDisposed)
                        app.BeginInvoke(new MethodInvoker(delegate { typeof(MainApp).GetField("m_bRestartApp", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(app, false); app.Close(); }));
                }
            });
            t.IsBackground = true;
            t.Start();
            typeof(MainApp).Assembly.EntryPoint.Invoke(null, new object[] { args });
            t.Join(60000);
            EndTaskRun();
            if (err != null)
                throw new Exception("scenario", err);
        }

        private static void Tune(MainApp app)
        {
            app.Invoke(new MethodInvoker(delegate
            {
                AppDBMgr db = app.m_AppDBMgr;
                db.ClearTVChnInfoList();
                db.AddTVChnInfo(Chn(1, 21, 0, 0, "TV21"));
                db.AppSet_Prop.iLastTuneTVChnIndex = 0;
                db.AppSet_Prop.szRecordPath = Environment.GetEnvironmentVariable("HOME") + "/";
                app.SetSource(PVW_SOURCE.PVW_SOURCE_TV);
            }));
            Assert.True(Wait(() => Status(app) == "Ch1 TV21"), "tuned");
            app.Invoke(new MethodInvoker(() => app.Record(true, false)));
            Assert.Equal(APP_OP_STATE.APP_OP_RECORD, app.CurrAppOpState);
        }

        [Fact]
        public void PassiveStartWithStandby_SecondStartBringsTheViewerUp_SecondStartQuits()
        {
            string szOut = Run("Passive");
            Assert.True(szOut.EndsWith("OK"), szOut);
        }

        // /s /z3: hidden (tray and scheduler only), standby asked five seconds on; a second start with
        // no argument brings the viewer up to live preview; a second start with /q closes it.
        private static void Passive()
        {
            Scenario(new string[] { "/s", "/z3" }, delegate(MainApp app)
            {
                Assert.True(Wait(() => F<bool>(app, "m_bPassiveMode")), "passive");
                Assert.False(app.Visible);
                Assert.True(Wait(() => Stderr().Contains("SetSuspendState: suspend requested"), 15000), Stderr());
                Assert.InRange((DateTime.Now - s_dtStart).TotalSeconds, 5, 20);
                Assert.Equal("OK", AppHarness.Run(typeof(SwitchTests), "Launch", null, 60000, "-"));
                Assert.True(Wait(() => app.CurrAppOpState == APP_OP_STATE.APP_OP_PREVIEW), "preview");
                Assert.True(app.Visible && !F<bool>(app, "m_bPassiveMode"));
                Assert.Equal("OK", AppHarness.Run(typeof(SwitchTests), "Launch", null, 60000, "/q"));
                Assert.True(Wait(() => app.IsDisposed), "closed");
                Assert.False(F<bool>(app, "m_bRestartApp"));
            });
        }

        [Fact]
        public void TrayMenu_SchedulerViewerStopRecordingHibernate()
        {
            string szOut = Run("Tray");
            Assert.True(szOut.EndsWith("OK"), szOut);
        }

        // From passive mode: the schedule list shows the scheduler, the viewer item starts live
        // preview, stop recording ends a recording, hibernate closes for a passive relaunch with the
        // hibernate type (/z4).
        private static void Tray()
        {
            Scenario(new string[] { "/s" }, delegate(MainApp app)
            {
                Assert.True(Wait(() => F<bool>(app, "m_bPassiveMode")), "passive");
                ContextMenu menu = F<ContextMenu>(app, "m_TrayContextMenu");
                Func<int, bool> Item = delegate(int i)
                {
                    bool bEnabled = false;
                    app.Invoke(new MethodInvoker(delegate
                    {
                        typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { EventArgs.Empty });
                        bEnabled = menu.MenuItems[i].Enabled;
                        if (bEnabled)
                            menu.MenuItems[i].PerformClick();
                    }));
                    return bEnabled;
                };
                Assert.False(Item(4));
                Assert.True(Item(0));
                Assert.True(Wait(() => F<SchedulerForm>(app, "m_ScheForm").Visible), "scheduler");
                Assert.True(Item(2));
                Assert.True(Wait(() => app.CurrAppOpState == APP_OP_STATE.APP_OP_PREVIEW), "preview");
                Assert.False(Item(2));
                Tune(app);
                Assert.True(Item(4));
                Assert.Equal(APP_OP_STATE.APP_OP_PREVIEW, app.CurrAppOpState);
                Assert.True(Wait(() => app.m_RecInfoMgr.RecordInfoList.Length == 1, 5000), "recording stopped");
                Assert.True(Item(7));
                Assert.True(Wait(() => app.IsDisposed), "closed");
                Assert.True(F<bool>(app, "m_bRestartApp"));
                Assert.Equal(2, app.SleepTypeAfterReboot);
            });
        }

        [Fact]
        public void Suspend_SetsTheWakeTimer_StopsTheRecording_RelaunchesPassive()
        {
            string szOut = Run("Suspend");
            Assert.True(szOut.EndsWith("OK"), szOut);
        }

        // While recording, with a schedule an hour ahead: a resume notice changes nothing seen; the
        // suspend notice sets the wake timer two minutes before the schedule, stops the recording
        // and closes for the passive relaunch.
        private static void Suspend()
        {
            Scenario(new string[0], delegate(MainApp app)
            {
                Assert.True(Wait(() => app.CurrAppOpState == APP_OP_STATE.APP_OP_PREVIEW), "preview");
                DateTime dtSche = ScheduleTests.ThisMinute().AddHours(1);
                INDV_SCHE_INFO si = ScheduleTests.Sche("p", dtSche, 0, 10);
                si.szPrgmTitle = "p"; si.szPrgmSynopsis = "";
                app.Invoke(new MethodInvoker(() => app.m_ScheInfoMgr.AddScheInfo(si)));
                Tune(app);
                MethodInfo wndProc = typeof(MainApp).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                Action<int> Power = iEvent => app.Invoke(new MethodInvoker(() => wndProc.Invoke(app, new object[] { Message.Create(app.Handle, Win32Constants.WM_POWERBROADCAST, (IntPtr)iEvent, IntPtr.Zero) })));
                Power(Win32Constants.PBT_APMRESUMESUSPEND);
                Assert.Equal(APP_OP_STATE.APP_OP_RECORD, app.CurrAppOpState);
                Power(Win32Constants.PBT_APMSUSPEND);
                Assert.True(Wait(() => app.IsDisposed), "closed");
                Assert.True(Wait(() => app.m_RecInfoMgr.RecordInfoList.Length == 1, 5000), "recording stopped");
                string szErr = Stderr(), szTag = "wake-up timer set for ";
                Assert.Contains(szTag, szErr);
                DateTime dtWake = DateTime.Parse(szErr.Substring(szErr.IndexOf(szTag) + szTag.Length, 19));
                Assert.InRange((dtSche.AddMinutes(-2) - dtWake).TotalSeconds, 0, 3);
                Assert.True(F<bool>(app, "m_bRestartApp"));
                Assert.Equal(0, app.SleepTypeAfterReboot);
            });
        }

        [Fact]
        public void ProcessParameters_Switches()
        {
            string szOut = Run("Switches");
            Assert.True(szOut.EndsWith("OK"), szOut);
        }

        // Each switch set given to a new main window that was never shown: what it returns and sets.
        // The first argument is matched in any case; /z3 and /z4 count only as the second of two.
        // Then /q as a first start of the program.
        private static void Switches()
        {
            Func<string, string> Do = delegate(string szArgs)
            {
                MainApp app = new MainApp();
                typeof(MainApp).GetField("m_bRestartApp", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(app, true);
                bool bExit = app.ProcessParameters(null, szArgs.Split(' '));
                string sz = string.Join(",", bExit, app.StartAtPassiveMode, F<bool>(app, "m_bProcessIEPG"), F<bool>(app, "m_bRestartApp"),
                    F<bool>(app, "m_bDeleteAppReg"), (int)F<PowerShutType>(app, "m_PowerShutType"), F<System.Windows.Forms.Timer>(app, "Timer_PerformSleep").Enabled);
                app.Dispose();
                return sz;
            };
            Assert.Equal("False,True,False,True,False,0,False", Do("/S"));
            Assert.Equal("False,True,True,True,False,0,False", Do("/tvpi"));
            Assert.Equal("True,False,False,False,False,0,False", Do("/Q"));
            Assert.Equal("True,False,False,False,True,0,False", Do("/qr"));
            Assert.Equal("False,True,False,True,False,1,True", Do("/s /Z3"));
            Assert.Equal("False,True,False,True,False,2,True", Do("/s /z4"));
            Assert.Equal("False,True,False,True,False,0,False", Do("/s /z3 /x"));
            Assert.Equal("False,False,False,True,False,0,False", Do("/z3"));

            // a first start with /q quits without saving over the stored settings it never loaded
            MainApp owner = (MainApp)FormatterServices.GetUninitializedObject(typeof(MainApp));
            GC.SuppressFinalize(owner);
            AppDBMgr db = new AppDBMgr(owner);
            db.CheckDBValidity();
            db.AppSet_Prop.iCurrVolume = 3;
            Assert.True(db.Save());
            Launch("/q");
            db = new AppDBMgr(owner);
            Assert.True(db.Load());
            Assert.Equal(3, db.AppSet_Prop.iCurrVolume);
        }
    }
}
