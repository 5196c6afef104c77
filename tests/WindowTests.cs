/*
 * Runs the main window through scripted scenarios and checks its title bar commands, expand-bar
 * layouts, data broadcast panel, full screen handling and device removal. Each Fact except the
 * last passes a scenario name to RunApp. RunApp writes a broadcast description file and hands it
 * to AppHarness.Run, which calls RunScenario with that name. RunScenario shows the app, loads two
 * channels, tunes the first and then invokes the private static method of that name, which drives
 * controls through reflection and pumps messages until the expected state appears. The constructor
 * and Dispose clear the app's registry key so a layout saved in one test is not read by the next.
 * The last test checks the GetAppDmsSize arithmetic on an object built without a constructor, so
 * it needs no window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using NS_ManagedEagleDTV;
using Syriren;
using Syriren.Tests;
using static Syriren.Tests.AppHarness;
using Xunit;

// The window jobs (issue 10) through MainApp as the program starts it, on the tuner stand-in:
// title bar (J4), expand bars (J5), data broadcast panel (J11), full screen (J22) and device
// removal (J23); then the size rule of the three layouts.
[Collection("Registry")]
public class WindowTests : IDisposable
{
    /// <summary>
    /// Settings key deleted before and after every test; ExpandBars relies on a layout saved on
    /// close and read on the next start, which must not carry over to other tests.
    /// </summary>
    private const string SZ_REGKEY = @"Software\DALBELIO\Syriren";
    /// <summary>
    /// A fresh directory per test instance, named with the 32-hex-digit "N" form of a new GUID, so
    /// two runs never share a broadcast file.
    /// </summary>
    private readonly string m_szDir = Path.Combine(Path.GetTempPath(), "window-" + Guid.NewGuid().ToString("N"));

    public WindowTests()
    {
        // With false as the second argument, a missing key is not an error, so a clean registry
        // passes too.
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(SZ_REGKEY, false);
        Directory.CreateDirectory(m_szDir);
    }

    public void Dispose()
    {
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(SZ_REGKEY, false);
        // A directory still held open raises IOException, which is swallowed so cleanup never
        // fails a test.
        try { Directory.Delete(m_szDir, true); } catch (IOException) { }
    }

    // A device with two TV services: the second one's data broadcast gives a BML reception
    // error (15) and its picture is 16:9.
    private static string Broadcast(int iPresent)
    {
        // iPresent fills the device's present attribute; DeviceRemoved rewrites the same file with
        // 0. The second service's 320x180 picture is the 16:9 case used by FullScreenFit.
        return "<broadcast><device type=\"0x2000\" present=\"" + iPresent + "\" load=\"0\" />"
            + "<service freq=\"21\" remote=\"1\" sid=\"0x0408\" name=\"TV21\" provider=\"P\" signal=\"1400\" copy=\"2\">"
            + "<video pid=\"0x0111\" width=\"320\" height=\"240\" /><audio pid=\"0x0112\" /></service>"
            + "<service freq=\"27\" remote=\"3\" sid=\"0x0418\" name=\"TV27\" provider=\"P\" signal=\"900\" copy=\"2\" bmlerror=\"15\">"
            + "<video pid=\"0x0111\" width=\"320\" height=\"180\" /><audio pid=\"0x0112\" /></service></broadcast>";
    }

    /// <summary>
    /// Writes the broadcast file with the device present and runs the scenario through the harness,
    /// passing the file path in EAGLEDTV_BROADCAST and a 90000 limit; the output must end in "OK",
    /// and the whole output is the failure message otherwise.
    /// </summary>
    private void RunApp(string szScenario)
    {
        string szBroadcast = Path.Combine(m_szDir, "Broadcast.xml");
        File.WriteAllText(szBroadcast, Broadcast(1));
        string szOut = AppHarness.Run(typeof(WindowTests), "RunScenario", new Dictionary<string, string> { { "EAGLEDTV_BROADCAST", szBroadcast } }, 90000, szScenario);
        Assert.True(szOut.EndsWith("OK"), szOut);
    }

    /// <summary>
    /// Calls a protected Control handler such as OnMouseDown or OnMouseUp by name, so the control's
    /// own handling runs with a left-button single click at (x, y) without real input.
    /// </summary>
    private static void Mouse(Control ctl, string szOn, int x, int y)
    {
        typeof(Control).GetMethod(szOn, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(ctl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
    }

    // A field of the stand-in device (the only one in the scenario's process).
    private static object Device(string szField)
    {
        // The device type is looked up by name in the assembly that defines ManagedEagleDTV, and
        // its private static s_Devices dictionary is read.
        Type tDevice = typeof(ManagedEagleDTV).Assembly.GetType("NS_ManagedEagleDTV.EagleDTVDevice");
        // Returns the named field of the first device found; with an empty dictionary the loop
        // never runs and null is returned.
        foreach (object device in ((IDictionary)tDevice.GetField("s_Devices", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Values)
            return tDevice.GetField(szField).GetValue(device);
        return null;
    }

    // The texts of the message boxes shown while the app runs; each box is closed at once.
    private static List<string> CloseMessageBoxes()
    {
        List<string> texts = new List<string>();
        // A Windows Forms timer ticks on the UI thread, so boxes are seen only while the caller
        // pumps messages, for example through Pump.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += delegate
        {
            // OpenForms is copied first because closing a form inside the loop changes the
            // collection being enumerated.
            foreach (Form f in new ArrayList(Application.OpenForms))
                if (f.GetType().Name == "MessageBoxForm")
                {
                    // The text is read from the message box form's private field before the box is
                    // closed; texts fills as boxes appear, after this method has returned.
                    texts.Add(F<string>(f, "msgbox_text"));
                    f.Close();
                }
        };
        timer.Start();
        return texts;
    }

    // Starts MainApp as the program does, gives it both TV channels, tunes the first one and
    // runs the scenario in the same process.
    public static void RunScenario(string szScenario)
    {
        MainApp app = ShowApp();
        // Clearing the stored list leaves exactly these two channels, whose numbers and
        // frequencies match the two services in the broadcast file.
        app.m_AppDBMgr.ClearTVChnInfoList();
        app.m_AppDBMgr.AddTVChnInfo(Chn(1, 21, 0, 0, "TV21"));
        app.m_AppDBMgr.AddTVChnInfo(Chn(3, 27, 0, 0, "TV27"));
        // Index 0 makes TV21 the channel tuned when the source switches to TV.
        app.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex = 0;
        app.SetSource(PVW_SOURCE.PVW_SOURCE_TV);
        // Waits until the status text shows the first channel, so every scenario starts from a
        // tuned picture.
        Assert.True(Pump(() => Status(app) == "Ch1 TV21"), Status(app));
        // Scenario methods are private static and take the app; an exception thrown inside reaches
        // the harness wrapped in TargetInvocationException.
        typeof(WindowTests).GetMethod(szScenario, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { app });
    }

    [Fact]
    public void TitleBar_CommandPairing_ResizeSwapsTheButtons_SecondHelpPressClosesTheGuide()
    {
        RunApp("TitleBar");
    }

    private static void TitleBar(MainApp app)
    {
        CornerBar.CornerBar title = F<CornerBar.CornerBar>(app, "TitlePanel");
        // each button sends the command its case in TitleBtnClicked_Event waits for
        Assert.Equal((int)RETURN_CMDS.RET_CMD_FRM_HELP, title.HelpBtnInfo.iBtnCmd);
        Assert.Equal((int)RETURN_CMDS.RET_CMD_SCRN_SIZEUP, title.ResizeUpBtnInfo.iBtnCmd);
        Assert.Equal((int)RETURN_CMDS.RET_CMD_SCRN_SIZEDOWN, title.ResizeDnBtnInfo.iBtnCmd);
        Assert.Equal((int)RETURN_CMDS.RET_CMD_APP_MINIMIZE, title.MinimizeBtnInfo.iBtnCmd);
        // The exit button sends the open-schedule command, not a plain close.
        Assert.Equal((int)RETURN_CMDS.RET_CMD_APP_OPEN_SCHEDULE, title.ExitBtnInfo.iBtnCmd);
        // the size-up button shows in the small layout and swaps with size-down
        Assert.False(title.ResizeDnBtnInfo.BtnCtrl.Visible);
        Click(title.ResizeUpBtnInfo.BtnCtrl);
        // Size-up scales the 320x240 preview by 1.5 to 480x360; size-down brings it back.
        Assert.Equal(new Size(480, 360), F<PictureBox>(app, "Video_PictureBox").Size);
        Assert.False(title.ResizeUpBtnInfo.BtnCtrl.Visible);
        Click(title.ResizeDnBtnInfo.BtnCtrl);
        Assert.Equal(new Size(320, 240), F<PictureBox>(app, "Video_PictureBox").Size);

        // help: the placeholder guide beside the program, opened in the CHM viewer; a second press closes it
        Click(title.HelpBtnInfo.BtnCtrl);
        System.Diagnostics.Process help = F<System.Diagnostics.Process>(app, "HelpAppProcess");
        try
        {
            Assert.Equal("xchm", help.StartInfo.FileName);
            // Arguments hold the guide path in double quotes; trimming them gives the file path,
            // which must exist.
            Assert.True(File.Exists(help.StartInfo.Arguments.Trim('"')), help.StartInfo.Arguments);
            Assert.EndsWith("/UserGuide.chm\"", help.StartInfo.Arguments);
            Assert.False(help.HasExited);
            Click(title.HelpBtnInfo.BtnCtrl);
            // The second press must end the viewer process within 5 seconds.
            Assert.True(help.WaitForExit(5000));
        }
        finally
        {
            // a viewer left open would hold the harness's output open
            if (!help.HasExited) help.Kill();
        }
    }

    [Fact]
    public void ExpandBars_StepThroughTheThreeLayouts_StateKeptAcrossARestart()
    {
        RunApp("ExpandBars");
    }

    private static APP_DIMENSION_STATE State(MainApp app)
    {
        return F<APP_DIMENSION_STATE>(app, "AppDmsState");
    }

    private static void ExpandBars(MainApp app)
    {
        Control upDown = F<Control>(app, "ExtendUpDownPanelCenter");
        Control leftRight = F<Control>(app, "ExtendLeftRightPanelCenter");
        Assert.Equal(APP_DIMENSION_STATE.APP_DMS_ALL_OPEN, State(app));
        // Down on the centre of the up/down bar.
        Mouse(upDown, "OnMouseDown", 1, 1);     // no vertical step from all open
        Assert.Equal(APP_DIMENSION_STATE.APP_DMS_ALL_OPEN, State(app));
        // Height sums to 482 (28+28+240+24+64+16+82); width adds the data panel area to 320+16+25.
        Assert.Equal(new Size(320 + 16 + 25 + app.DataPanelAreaWidth, 28 + 28 + 240 + 24 + 64 + 16 + 82), app.Size);
        // From all open, the left/right bar closes the side panel, leaving only the lower area
        // open.
        Mouse(leftRight, "OnMouseDown", 1, 1);
        Assert.Equal(APP_DIMENSION_STATE.APP_DMS_ONLY_DOWN_OPEN, State(app));
        Assert.Equal(new Size(336, 482), app.Size);
        Mouse(upDown, "OnMouseDown", 1, 1);
        Assert.Equal(APP_DIMENSION_STATE.APP_DMS_NOT_OPEN, State(app));
        Size dms;
        // In the not-open layout, the window size must equal what GetAppDmsSize reports for it.
        app.GetAppDmsSize(APP_DIMENSION_STATE.APP_DMS_NOT_OPEN, out dms);
        Assert.Equal(dms, app.Size);
        Mouse(leftRight, "OnMouseDown", 1, 1);  // no horizontal step from not open
        Assert.Equal(APP_DIMENSION_STATE.APP_DMS_NOT_OPEN, State(app));

        // Closing and showing again in the same process checks that the layout comes back from the
        // saved settings.
        app.Close();    // saves the layout
        app = ShowApp();
        Assert.Equal(APP_DIMENSION_STATE.APP_DMS_NOT_OPEN, State(app));
        Assert.Equal(dms, app.Size);
        // The knobs step back as the bars do: up/down first to only-down, then left/right to all
        // open.
        Mouse(F<Control>(app, "ExtendUpDownPanelKnob"), "OnMouseDown", 1, 1);
        Mouse(F<Control>(app, "ExtendLeftRightPanelKnob"), "OnMouseDown", 1, 1);
        Assert.Equal(APP_DIMENSION_STATE.APP_DMS_ALL_OPEN, State(app));
        app.UninitDevice(true);
    }

    [Fact]
    public void DataPanel_NaviKeysAndBackReachTheBMLPage_BMLErrorShowsItsMessage()
    {
        RunApp("DataBroadcast");
    }

    private static void DataBroadcast(MainApp app)
    {
        DataPanel.DataPanel dp = F<DataPanel.DataPanel>(app, "DataPanel_Inst");
        // Clicking the TV tab and then the Data tab ends in data view however the panel started.
        Click(dp.TabBtn_TV.BtnCtrl);
        Click(dp.TabBtn_Data.BtnCtrl);
        Assert.Equal(DataPanel.ViewMode.ViewMode_Data, dp.CurrViewMode);
        // the pad (66x39): enter in the middle, up / down above and below it, left / right beside
        PictureBox pad = F<PictureBox>(dp, "NaviBtn_PictureBox");
        // Each row is x, y and the expected key; the pad is 66x39, so (33, 19) is its middle and
        // the other points lie 3 pixels in from an edge.
        int[,] keys = { { 33, 19, (int)M_EglKeyType.M_eglKeyEnter }, { 33, 3, (int)M_EglKeyType.M_eglKeyUp },
            { 33, 36, (int)M_EglKeyType.M_eglKeyDown }, { 3, 19, (int)M_EglKeyType.M_eglKeyLeft }, { 62, 19, (int)M_EglKeyType.M_eglKeyRight } };
        for (int i = 0; i < 5; i++)
        {
            Mouse(pad, "OnMouseUp", keys[i, 0], keys[i, 1]);
            // The device records the last BML key it received, so each press is checked at the
            // device and not only at the panel.
            Assert.Equal(keys[i, 2], (int)Device("m_iBMLLastKey"));
        }
        Click(dp.Button_Back.BtnCtrl);
        Assert.Equal((int)M_EglKeyType.M_eglKeyBack, (int)Device("m_iBMLLastKey"));

        // the second service's data broadcast fails: its message, once, and the page reloads
        List<string> boxes = CloseMessageBoxes();
        Click(F<ControlPanel.ControlPanel>(app, "ControlBtnPanel").BtnChnUp.BtnCtrl);
        Assert.True(Pump(() => boxes.Count > 0), "no BML error");
        // Waits the full 1500 ms so that a second box, if any, would be counted; the list must
        // hold exactly one message.
        Pump(() => false, 1500);
        Assert.Equal(new List<string> { MainApp.Text_Err_BML_Arib }, boxes);
        // After the error the device's page is back at startup.bml.
        Assert.Equal("startup.bml", Device("m_szBMLPage"));
        app.UninitDevice(true);
    }

    [Fact]
    public void FullScreen_DoubleClickToggles_EscLeaves_AltF4GoesToScheduleMode()
    {
        RunApp("FullScreen");
    }

    private static void Post(Control ctl, int iMsg, int wParam, int lParam)
    {
        Assembly swf = typeof(Control).Assembly;
        // The message number is converted to the internal Msg enum, and PostMessage queues it for
        // the window handle. It passes through the message loop like real input, which a direct
        // handler call would skip.
        Type tMsg = swf.GetType("System.Windows.Forms.Msg");
        swf.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public,
            null, new Type[] { typeof(IntPtr), tMsg, typeof(IntPtr), typeof(IntPtr) }, null)
            .Invoke(null, new object[] { ctl.Handle, Enum.ToObject(tMsg, iMsg), (IntPtr)wParam, (IntPtr)lParam });
    }

    // Messages as the window system gives them, through the message loop (MessageFilter).
    private static void FullScreen(MainApp app)
    {
        Form screen = F<Form>(app, "VideoScreen");
        Rectangle rcSmall = screen.Bounds;
        // The cursor is moved inside the video window, and the pump waits until
        // Control.MousePosition reports the new place before the double click is posted.
        Cursor.Position = new Point(rcSmall.X + 10, rcSmall.Y + 10);
        Assert.True(Pump(() => Control.MousePosition == Cursor.Position, 2000));
        Post(screen, NativeWin32API.Win32Constants.WM_LBUTTONDBLCLK, 1, 0);
        Rectangle rcScreen = Screen.PrimaryScreen.Bounds;
        Assert.True(Pump(() => screen.Bounds == rcScreen), screen.Bounds.ToString());
        Assert.True(F<bool>(app, "m_bFullScreen"));
        Post(screen, NativeWin32API.Win32Constants.WM_KEYUP, NativeWin32API.Win32Constants.VK_ESCAPE, 0);
        Assert.True(Pump(() => screen.Bounds == rcSmall), screen.Bounds.ToString());
        Assert.False(F<bool>(app, "m_bFullScreen"));

        // 0x73 is the virtual key code of F4; with WM_SYSKEYDOWN and the F4 lParam it arrives as
        // Alt+F4.
        Post(app, NativeWin32API.Win32Constants.WM_SYSKEYDOWN, 0x73, NativeWin32API.Win32Constants.VKLP_F4);
        Assert.True(Pump(() => F<bool>(app, "m_bAppClosing")), "Alt+F4");
        Assert.True(F<bool>(app, "m_bRestartApp"));    // relaunched passive by TaskRun
    }

    [Fact]
    public void FullScreenFit_PictureKeepsItsAspectCentredOnTheScreen()
    {
        RunApp("FullScreenFit");
    }

    private static void FullScreenFit(MainApp app)
    {
        // The private SetFullScreen is called directly so the picture rectangle can be checked
        // without posting input.
        MethodInfo setFull = typeof(MainApp).GetMethod("SetFullScreen", BindingFlags.Instance | BindingFlags.NonPublic);
        Rectangle rc = Screen.PrimaryScreen.Bounds;
        Func<int[]> window = () =>
        {
            // Reads the rectangle the app last gave the device for the picture, as x, y, width and
            // height.
            object r = Device("m_VideoWindow");
            Func<string, int> v = s => (int)r.GetType().GetField(s).GetValue(r);
            return new int[] { v("iX"), v("iY"), v("iCX"), v("iCY") };
        };
        // a 4:3 source on the Xvfb's 4:3 or 5:4 screen: full width, centred vertically
        Assert.True(Pump(() => (int)Device("m_VideoSize").GetType().GetField("iCY").GetValue(Device("m_VideoSize")) == 240));
        setFull.Invoke(app, new object[] { true });
        int[] rcFull = window();
        Assert.Equal(new int[] { 0, rc.Width, rc.Height / 2 - rcFull[3] / 2 }, new int[] { rcFull[0], rcFull[2], rcFull[1] });
        // Height must be width × 3/4, allowing one pixel less for rounding; on a 1280x1024 screen
        // that is 960, with y = 512 − 480 = 32.
        Assert.InRange(rcFull[3], rc.Width * 3 / 4 - 1, rc.Width * 3 / 4);
        setFull.Invoke(app, new object[] { false });
        Assert.Equal(new int[] { 0, 0, 320, 240 }, window());
        // a 16:9 source: letterboxed in the small preview, full width and centred in full screen
        Click(F<ControlPanel.ControlPanel>(app, "ControlBtnPanel").BtnChnUp.BtnCtrl);
        CloseMessageBoxes();
        Assert.True(Pump(() => window()[3] == 180));
        // In the 320x240 preview a 320x180 picture is letterboxed: y = (240 − 180) / 2 = 30.
        Assert.Equal(new int[] { 0, 30, 320, 180 }, window());
        setFull.Invoke(app, new object[] { true });
        // Height is the screen width divided by 16:9 and truncated, about 576 on a 1024-wide
        // screen, centred vertically.
        int iCY = (int)(rc.Width / (320f / 180f));
        Assert.Equal(new int[] { 0, rc.Height / 2 - iCY / 2, rc.Width, iCY }, window());
        setFull.Invoke(app, new object[] { false });
        app.UninitDevice(true);
    }

    [Fact]
    public void DeviceRemoved_TellsTheUserAndGoesToScheduleMode()
    {
        RunApp("DeviceRemoved");
    }

    private static void DeviceRemoved(MainApp app)
    {
        List<string> boxes = CloseMessageBoxes();
        // Rewriting the file with present="0" makes the device report removal; the 15-second wait
        // gives it time to notice.
        File.WriteAllText(Environment.GetEnvironmentVariable("EAGLEDTV_BROADCAST"), Broadcast(0));
        Assert.True(Pump(() => boxes.Count > 0, 15000), "no message");
        Assert.Equal(MainApp.Text_Err_DeviceRemoved, boxes[0]);
        Assert.True(Pump(() => F<bool>(app, "m_bAppClosing")), "not closed");
        // After removal the app closes and is marked to restart.
        Assert.True(F<bool>(app, "m_bRestartApp"));
    }

    [Fact]
    public void GetAppDmsSize_ThreeLayoutsInBothPreviewSizes()
    {
        // No constructor runs, so every field starts at its default and IsPreviewSizeUp is false;
        // only the data body width is set.
        MainApp app = (MainApp)FormatterServices.GetUninitializedObject(typeof(MainApp));
        typeof(MainApp).GetField("DataBodyRgn_Width", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(app, 240);
        FieldInfo up = typeof(MainApp).GetField("IsPreviewSizeUp", BindingFlags.Instance | BindingFlags.NonPublic);
        // In the small preview the all-open width includes a vertical scroll bar, whose width
        // depends on the system.
        int iScroll = SystemInformation.VerticalScrollBarWidth;
        Func<APP_DIMENSION_STATE, Size> Dms = ads => { Size s; app.GetAppDmsSize(ads, out s); return s; };
        // title + status 56, indicator 24, subtitle 64, up/down bar 16, buttons 66, tabs 25
        Assert.Equal(new Size(336, 400), Dms(APP_DIMENSION_STATE.APP_DMS_NOT_OPEN));
        Assert.Equal(new Size(336, 466), Dms(APP_DIMENSION_STATE.APP_DMS_ONLY_DOWN_OPEN));
        Assert.Equal(new Size(336 + 25 + 240 + iScroll, 466), Dms(APP_DIMENSION_STATE.APP_DMS_ALL_OPEN));
        // A value outside the three layouts gives an empty size.
        Assert.Equal(new Size(0, 0), Dms((APP_DIMENSION_STATE)3));
        up.SetValue(app, true);
        // With the larger preview, 480+16 = 496 wide and 56+360+24+64+16 = 520 high; the all-open
        // width here adds no scroll bar.
        Assert.Equal(new Size(496, 520), Dms(APP_DIMENSION_STATE.APP_DMS_NOT_OPEN));
        Assert.Equal(new Size(496 + 25 + 240, 586), Dms(APP_DIMENSION_STATE.APP_DMS_ALL_OPEN));
    }
}
