using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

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
    }
}
