using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Syriren.Tests
{
    // J1: Syriren.exe's own start (Program.Main: single-instance application, MainApp, message loop)
    // for a new user, in a process of its own. The program finds its skin file and the tuner stand-in
    // beside the executable that started the process, so Tests.exe (AppHarness), beside Syriren.exe,
    // runs Program.Main and reports the main window's state once it reaches live preview.
    [Collection("Registry")]
    public class StartTests
    {
        const string CONST_RegKey = @"Software\DALBELIO\Syriren";

        // Runs Program.Main in Tests.exe and prints PREVIEW once the main window reaches live preview.
        static void Start()
        {
            System.Threading.Timer timer = new System.Threading.Timer(delegate(object o)
            {
                foreach (Form form in Application.OpenForms)
                {
                    MainApp app = form as MainApp;
                    if (app != null && app.CurrAppOpState == APP_OP_STATE.APP_OP_PREVIEW)
                    {
                        Console.WriteLine("PREVIEW");
                        app.BeginInvoke(new MethodInvoker(app.Close));
                    }
                }
            }, null, 500, 500);
            typeof(MainApp).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            GC.KeepAlive(timer);
        }

        [Fact]
        public void FirstStart_ReachesLivePreview()
        {
            Registry.CurrentUser.DeleteSubKeyTree(CONST_RegKey, false);
            // An error box would keep the program waiting: the harness gives up after 90 s.
            string szOut = AppHarness.Run(typeof(StartTests), "Start");
            Registry.CurrentUser.DeleteSubKeyTree(CONST_RegKey, false);
            Assert.StartsWith("PREVIEW", szOut);
            Assert.EndsWith("OK", szOut);
        }
    }
}
