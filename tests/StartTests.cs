using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Microsoft.CSharp;
using Microsoft.Win32;
using Xunit;

namespace Syriren.Tests
{
    // J1: Syriren.exe's own start (Program.Main: single-instance application, MainApp, message loop)
    // for a new user, in a process of its own. The program finds its skin file and the tuner stand-in
    // beside the executable that started the process, so a small launcher, built beside Syriren.exe,
    // runs Program.Main and reports the main window's state once it reaches live preview.
    [Collection("Registry")]
    public class StartTests
    {
        const string CONST_RegKey = @"Software\DALBELIO\Syriren";
        const string CONST_Launcher = @"
            using System; using System.Windows.Forms;
            static class StartLauncher {
                [STAThread] static void Main(string[] args) {
                    System.Threading.Timer timer = new System.Threading.Timer(delegate(object o) {
                        foreach (Form form in Application.OpenForms) {
                            Syriren.MainApp app = form as Syriren.MainApp;
                            if (app != null && app.CurrAppOpState == Syriren.APP_OP_STATE.APP_OP_PREVIEW) {
                                Console.WriteLine(""PREVIEW"");
                                app.BeginInvoke(new MethodInvoker(app.Close));
                            }
                        }
                    }, null, 500, 500);
                    typeof(Syriren.MainApp).Assembly.EntryPoint.Invoke(null, new object[] { args });
                    GC.KeepAlive(timer);
                }
            }";

        [Fact]
        public void FirstStart_ReachesLivePreview()
        {
            string szDir = Path.GetDirectoryName(typeof(MainApp).Assembly.Location);
            CompilerParameters cp = new CompilerParameters(new string[] { "System.dll", "System.Windows.Forms.dll", Path.Combine(szDir, "Syriren.exe") },
                Path.Combine(szDir, "StartLauncher.exe"));
            cp.GenerateExecutable = true;
            CompilerResults cr = new CSharpCodeProvider().CompileAssemblyFromSource(cp, CONST_Launcher);
            Assert.False(cr.Errors.HasErrors);

            Registry.CurrentUser.DeleteSubKeyTree(CONST_RegKey, false);
            ProcessStartInfo psi = new ProcessStartInfo("mono", "StartLauncher.exe");
            psi.WorkingDirectory = szDir;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process proc = Process.Start(psi))
            {
                // An error box would keep the program waiting: give it 60 s.
                Task<string> line = proc.StandardOutput.ReadLineAsync();
                string szOut = line.Wait(60000) ? line.Result : null;
                bool bExited = proc.WaitForExit(30000);
                if (!bExited)
                    proc.Kill();
                Registry.CurrentUser.DeleteSubKeyTree(CONST_RegKey, false);
                Assert.Equal("PREVIEW", szOut);
                Assert.True(bExited);
            }
        }
    }
}
