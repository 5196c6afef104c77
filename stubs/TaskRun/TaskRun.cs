/*
 * Stand-in for TaskRun.exe, which Syriren starts beside itself to relaunch itself
 * (MainApp.Tuning.cs FormClosing, through ExecuteApp). Its argument is
 * "<exe name>#<exe path>#<switches>". It waits until that program has exited, then starts it
 * again with the switches the way the program is run here: under Mono with MONO_IOMAP=all.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace TaskRun
{
    static class Program
    {
        static int Main(string[] args)
        {
            // ShellExecute splits the argument at its spaces; put it back together.
            string[] parts = string.Join(" ", args).Split(new char[] { '#' }, 3);
            if (parts.Length < 2)
            {
                Console.Error.WriteLine("usage: TaskRun <exe name>#<exe path>#<switches>");
                return 1;
            }
            string szName = parts[0];
            string szPath = parts[1];
            string szSwitches = (parts.Length > 2) ? parts[2] : "";

            while (IsRunning(szName))
            {
                Thread.Sleep(200);
            }

            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + szPath + "\" " + szSwitches);
            psi.UseShellExecute = false;
            psi.WorkingDirectory = Path.GetDirectoryName(szPath);
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process.Start(psi);
            return 0;
        }

        // Under Mono the program runs as "mono [options] <path>/<exe name> ...": look for it in /proc,
        // among the processes of this user (the program is single-instance per user).
        static bool IsRunning(string szExeName)
        {
            int iSelf = Process.GetCurrentProcess().Id;
            foreach (string szDir in Directory.GetDirectories("/proc"))
            {
                int iPid;
                if (!int.TryParse(Path.GetFileName(szDir), out iPid) || iPid == iSelf)
                {
                    continue;
                }
                string[] cmd;
                try
                {
                    cmd = File.ReadAllText(Path.Combine(szDir, "cmdline")).Split('\0');
                    if (Path.GetFileName(cmd[0]).StartsWith("mono") && Array.IndexOf(File.ReadAllText(Path.Combine(szDir, "environ")).Split('\0'), "USER=" + Environment.GetEnvironmentVariable("USER")) < 0)
                    {
                        continue;
                    }
                }
                catch (Exception)
                {
                    continue;   // the process has gone meanwhile
                }
                if (!Path.GetFileName(cmd[0]).StartsWith("mono"))
                {
                    continue;
                }
                for (int i = 1; i < cmd.Length; i++)
                {
                    if (string.Equals(Path.GetFileName(cmd[i]), szExeName, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
