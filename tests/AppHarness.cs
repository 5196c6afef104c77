using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Syriren.Tests
{
    // Runs a scenario that needs the main window in a process of its own: in the test host,
    // Application.ExecutablePath is the host's, so the skin file beside Syriren.exe is not found.
    // Tests.exe, built beside Syriren.exe, is that process: its Main calls the static method
    // named on its command line and prints "OK" when it returns.
    public static class AppHarness
    {
        [STAThread]
        public static int Main(string[] args)
        {
            try
            {
                Type.GetType(args[0], true).GetMethod(args[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                    .Invoke(null, args.Skip(2).ToArray());
                Console.WriteLine("OK");
                return 0;
            }
            catch (TargetInvocationException ex)
            {
                Console.WriteLine(ex.InnerException);
                return 1;
            }
        }

        // Runs t.szMethod(szArgs...) in Tests.exe and returns what it printed; throws on a time-out.
        public static string Run(Type t, string szMethod, IDictionary<string, string> env = null, int iTimeoutMS = 90000, params string[] szArgs)
        {
            string szDir = Path.GetDirectoryName(typeof(AppHarness).Assembly.Location);
            ProcessStartInfo psi = new ProcessStartInfo("mono", "Tests.exe \"" + t.AssemblyQualifiedName + "\" " + szMethod + " " + string.Join(" ", szArgs));
            psi.WorkingDirectory = szDir;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            // The shipped broadcast file unless env names another: the test host's own variable
            // may be set meanwhile by a test of another collection.
            psi.EnvironmentVariables["EAGLEDTV_BROADCAST"] = Path.Combine(szDir, "Broadcast.xml");
            if (env != null)
                foreach (KeyValuePair<string, string> kv in env)
                    psi.EnvironmentVariables[kv.Key] = kv.Value;
            using (Process proc = Process.Start(psi))
            {
                Task<string> output = proc.StandardOutput.ReadToEndAsync();
                if (!proc.WaitForExit(iTimeoutMS))
                {
                    proc.Kill();
                    throw new TimeoutException(szMethod);
                }
                return output.Result.Trim();
            }
        }

        // Helpers of the main-window scenarios, run inside Tests.exe.
        // MainApp shown as the program starts it (load, device init, preview).
        public static MainApp ShowApp()
        {
            MainApp app = new MainApp();
            app.Show();
            Assert.True(Pump(() => F<bool>(app, "m_bDevInitDone"), 30000), "device init");
            return app;
        }

        public static T F<T>(object o, string szName)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(szName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (fi != null) return (T)fi.GetValue(o);
            }
            throw new MissingFieldException(szName);
        }

        public static bool Pump(Func<bool> done, int iTimeoutMS = 10000)
        {
            for (int i = 0; i < iTimeoutMS / 20 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        public static void Click(Button btn)
        {
            Assert.True(btn.Enabled && btn.Visible, "button not clickable");
            btn.PerformClick();
        }

        public static string Status(MainApp app)
        {
            return F<IndicatorBar.IndicatorBar>(app, "IndicatorBar_Inst").DescriptionText;
        }

        public static CHN_INFO Chn(int iRemokon, int iFreq, int iSub, int iSID, string szName)
        {
            CHN_INFO ci = new CHN_INFO();
            ci.iRemokonChn = iRemokon; ci.iFreqChn = iFreq; ci.iSubChn = iSub; ci.iServiceID = iSID; ci.szChnName = szName;
            return ci;
        }
    }
}
