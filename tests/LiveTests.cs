using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NS_ManagedEagleDTV;
using Syriren;
using Syriren.Tests;
using static Syriren.Tests.AppHarness;
using Xunit;

// Live viewing (issue 6) through MainApp as the program starts it, on the tuner stand-in: the
// control, data and title bar buttons reach their handler cases; channel up / down wrap round;
// the channel menu; the on-air list's filter and order, and a double-click on its cell;
// the audio mode cycle and stream menu; the signal bar;
// volume steps follow the log formula and the six-bar display; the on-air list and the rescan's
// Cancel; the guide events kept per channel; the guide time arrays convert.
[Collection("Registry")]
public class LiveTests : IDisposable
{
    private readonly string m_szDir = Path.Combine(Path.GetTempPath(), "live-" + Guid.NewGuid().ToString("N"));
    private readonly string m_szBroadcast;

    public LiveTests()
    {
        Directory.CreateDirectory(m_szDir);
        m_szBroadcast = Path.Combine(m_szDir, "Broadcast.xml");
        // A 1DR device (source buttons shown), two TV services on different frequencies with a
        // programme on air now (the first with one later, the second with two audio streams), and
        // a radio service with one.
        File.WriteAllText(m_szBroadcast, "<broadcast><device type=\"0x2010\" present=\"1\" load=\"0\" />"
            + "<service freq=\"21\" remote=\"1\" sid=\"0x0408\" name=\"TV21\" provider=\"P\" signal=\"1400\" copy=\"2\">"
            + "<video pid=\"0x0111\" width=\"320\" height=\"180\" /><audio pid=\"0x0112\" />"
            + "<programme start=\"-10\" duration=\"60\" title=\"News\" text=\"t\" />"
            + "<programme start=\"50\" duration=\"30\" title=\"Later\" text=\"t\" /></service>"
            + "<service freq=\"27\" remote=\"3\" sid=\"0x0418\" name=\"TV27\" provider=\"P\" signal=\"900\" copy=\"2\">"
            + "<video pid=\"0x0111\" width=\"320\" height=\"180\" /><audio pid=\"0x0112\" />"
            + "<audio pid=\"0x0113\" /><programme start=\"-5\" duration=\"60\" title=\"Cooking\" text=\"t\" /></service>"
            + "<service freq=\"7\" sub=\"1\" remote=\"9101\" sid=\"0xE101\" name=\"R1\" provider=\"P\" signal=\"1200\" copy=\"0\">"
            + "<audio pid=\"0x0112\" /><programme start=\"-5\" duration=\"60\" title=\"Music\" text=\"t\" /></service></broadcast>");
    }

    public void Dispose()
    {
        try { Directory.Delete(m_szDir, true); } catch (IOException) { }
    }

    // Each scenario runs in a process of its own (AppHarness), which calls RunScenario there.
    private void RunApp(string szScenario)
    {
        string szOut = AppHarness.Run(typeof(LiveTests), "RunScenario", new Dictionary<string, string> { { "EAGLEDTV_BROADCAST", m_szBroadcast } }, 90000, szScenario);
        Assert.True(szOut.EndsWith("OK"), szOut);
    }

    // Starts MainApp as the program does (Show: load, device init, preview), gives it three TV
    // channels (the third has no service, so no guide) and one radio channel, tunes the first
    // TV channel and runs the scenario. The process ends without saving the settings.
    public static void RunScenario(string szScenario)
    {
        MainApp app = ShowApp();
        AppDBMgr db = app.m_AppDBMgr;
        db.ClearTVChnInfoList();
        db.ClearRDChnInfoList();
        db.AddTVChnInfo(Chn(1, 21, 0, 0, "TV21"));
        db.AddTVChnInfo(Chn(3, 27, 0, 0, "TV27"));
        db.AddTVChnInfo(Chn(5, 30, 0, 0, "TV30"));
        db.AddRDChnInfo(Chn(9101, 7, 1, 0xE101, "R1"));
        db.AppSet_Prop.iLastTuneTVChnIndex = 0;
        db.AppSet_Prop.iLastTuneRDChnIndex = 0;
        db.AppSet_Prop.iCurrVolume = 5;
        db.AppSet_Prop.bMute = false;
        app.SetSource(PVW_SOURCE.PVW_SOURCE_TV);
        Assert.True(Pump(() => Status(app) == "Ch1 TV21"), Status(app));
        typeof(LiveTests).GetMethod(szScenario, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { app });
        app.UninitDevice(true);
    }

    // The volume the stand-in device (the only one in the scenario's process) was last given:
    // -10000 silent, 0 full.
    private static int DeviceVolume()
    {
        Type tDevice = typeof(ManagedEagleDTV).Assembly.GetType("NS_ManagedEagleDTV.EagleDTVDevice");
        IDictionary devices = (IDictionary)tDevice.GetField("s_Devices", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Assert.Equal(1, devices.Count);
        foreach (object device in devices.Values)
            return (int)tDevice.GetField("m_iVolume").GetValue(device);
        return 1;
    }

    [Fact]
    public void ChannelUpDownWrapRound_SourceButtonsKeepEachLastChannel()
    {
        RunApp("Tuning");
    }

    private static void Tuning(MainApp app)
    {
        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        // the 1DR row (short buttons and a source button) keeps channel up inside the panel in both preview sizes
        CornerBar.CornerBar title = F<CornerBar.CornerBar>(app, "TitlePanel");
        Assert.True(cp.BtnAudioMode.BtnCtrl.Visible && cp.BtnChnUp.BtnCtrl.Right <= cp.BtnChnUp.BtnCtrl.Parent.ClientSize.Width);
        // channel up's and volume up's regions (cut to mask 1138, keyed at its top-right pixel) hold their centres
        foreach (ControlPanel.IndvBtnInfo b in new[] { cp.BtnChnUp, cp.BtnVolUp })
            Assert.True(b.BtnCtrl.Region.IsVisible(b.BtnCtrl.Width / 2, b.BtnCtrl.Height / 2));
        Click(title.ResizeUpBtnInfo.BtnCtrl);
        Assert.True(cp.BtnChnUp.BtnCtrl.Right <= cp.BtnChnUp.BtnCtrl.Parent.ClientSize.Width);
        Click(title.ResizeDnBtnInfo.BtnCtrl);
        Click(cp.BtnChnDn.BtnCtrl);     // down on the first channel wraps to the last
        Assert.True(Pump(() => Status(app) == "Ch5 TV30"), Status(app));
        Assert.Equal(2, app.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex);
        Click(cp.BtnChnUp.BtnCtrl);     // up on the last channel wraps to the first
        Assert.True(Pump(() => Status(app) == "Ch1 TV21"), Status(app));
        Click(cp.BtnChnUp.BtnCtrl);
        Assert.True(Pump(() => Status(app) == "Ch3 TV27"), Status(app));

        Click(cp.BtnSrcRD.BtnCtrl);
        Assert.True(Pump(() => Status(app) == "Ch9101 R1"), Status(app));
        Assert.Equal(1, app.m_AppDBMgr.AppSet_Prop.iCurrPvwSource);
        // a rescan of the radio guide (which the radio channel has: it ends at once) keeps the
        // TV channel
        Assert.True(Pump(() => F<ArrayList>(app, "m_RDEPGDataList").Count == 1));
        DataPanel.DataPanel dp = F<DataPanel.DataPanel>(app, "DataPanel_Inst");
        Click(dp.TabBtn_TV.BtnCtrl);
        Click(dp.Button_Reload.BtnCtrl);
        Assert.False(F<bool>(app, "m_bCurrScanningCurrEPG"));
        Assert.Equal(1, app.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex);
        Click(cp.BtnSrcTV.BtnCtrl);
        Assert.True(Pump(() => Status(app) == "Ch3 TV27"), Status(app));
        Assert.Equal(0, app.m_AppDBMgr.AppSet_Prop.iCurrPvwSource);
    }

    [Fact]
    public void VolumeSteps_LogFormulaAndSixBars_MuteByLevelButton()
    {
        RunApp("Volume");
    }

    private static void Volume(MainApp app)
    {
        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        APP_SETTING set = app.m_AppDBMgr.AppSet_Prop;
        // step -> bars; device level (1 - log10(step)) * -10000
        int[] bars = { 0, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6 };
        int[] levels = { 0, -10000, -6989, -5228, -3979, -3010, -2218, -1549, -969, -457, 0 };
        Assert.True(Pump(() => !F<System.Windows.Forms.Timer>(app, "Timer_TempMuteAfterTune").Enabled, 5000));
        set.iCurrVolume = 1;
        for (int step = 2; step <= 11; step++)
        {
            Click(cp.BtnVolUp.BtnCtrl);     // stays at 10
            int s = Math.Min(step, 10);
            Assert.Equal(s, set.iCurrVolume);
            Assert.Equal(bars[s], F<int>(cp, "_iCurrVolLevel"));
            Assert.Equal(levels[s], DeviceVolume());
        }
        set.iCurrVolume = 2;
        Click(cp.BtnVolDn.BtnCtrl);
        Click(cp.BtnVolDn.BtnCtrl);     // stays at 1
        Assert.Equal(1, set.iCurrVolume);
        Assert.Equal(-10000, DeviceVolume());

        set.iCurrVolume = 6;
        Click(cp.BtnVolLevels[1].BtnCtrl);  // the level shown toggles mute
        Assert.True(set.bMute);
        Assert.Equal(0, F<int>(cp, "_iCurrVolLevel"));
        Assert.Equal(-10000, DeviceVolume());
        Assert.False(cp.BtnVolUp.BtnCtrl.Enabled);
        Click(cp.BtnVolLevels[0].BtnCtrl);
        Assert.False(set.bMute);
        Assert.Equal(4, F<int>(cp, "_iCurrVolLevel"));
        Assert.Equal(-2218, DeviceVolume());

        // a tune mutes, and the stored volume comes back when Timer_TempMuteAfterTune fires
        Click(cp.BtnChnUp.BtnCtrl);
        Assert.True(Pump(() => Status(app) == "Ch3 TV27"), Status(app));
        Assert.Equal(-10000, DeviceVolume());
        Assert.True(Pump(() => DeviceVolume() == -2218, 6000));
    }

    [Fact]
    public void DataAndTitleButtons_ReachTheirCases_RescanCancelEndsTheWaitBox()
    {
        RunApp("DataAndTitle");
    }

    private static void DataAndTitle(MainApp app)
    {
        DataPanel.DataPanel dp = F<DataPanel.DataPanel>(app, "DataPanel_Inst");
        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        Click(cp.BtnChnUp.BtnCtrl);     // guide data of both TV services
        Assert.True(Pump(() => Status(app) == "Ch3 TV27"), Status(app));
        Click(cp.BtnChnDn.BtnCtrl);
        Assert.True(Pump(() => Status(app) == "Ch1 TV21"), Status(app));

        Click(dp.TabBtn_Record.BtnCtrl);
        Assert.Equal(DataPanel.ViewMode.ViewMode_Record, dp.CurrViewMode);
        Click(dp.TabBtn_Data.BtnCtrl);
        Assert.Equal(DataPanel.ViewMode.ViewMode_Data, dp.CurrViewMode);
        Click(dp.TabBtn_TV.BtnCtrl);    // the on-air list, by remote number
        Assert.Equal(DataPanel.ViewMode.ViewMode_TV, dp.CurrViewMode);
        Assert.True(Pump(() => F<ArrayList>(app, "m_CurrEPGCellList").Count == 2));
        ArrayList cells = F<ArrayList>(app, "m_CurrEPGCellList");
        Assert.Equal("News", ((DataDisplayCell.DataDisplayCell)cells[0]).CellText_Header);
        Assert.Equal("Cooking", ((DataDisplayCell.DataDisplayCell)cells[1]).CellText_Header);

        // Reload rescans; the third channel has no guide, so the wait box stays until Cancel
        Click(dp.Button_Reload.BtnCtrl);
        Assert.True(dp.ShowWaitMessage);
        Button cancel = F<Button>(dp, "CancelWaitButton");     // its text is drawn: more than one colour inside the border
        Bitmap bm = new Bitmap(cancel.Width, cancel.Height);
        cancel.DrawToBitmap(bm, new Rectangle(Point.Empty, cancel.Size));
        Assert.True((from x in Enumerable.Range(4, bm.Width - 8) from y in Enumerable.Range(4, bm.Height - 8) select bm.GetPixel(x, y)).Distinct().Count() > 1);
        Assert.Equal(3, F<int>(app, "m_iCurrScanTuneChnIndex"));
        cancel.PerformClick();
        Assert.False(dp.ShowWaitMessage);
        Assert.False(F<bool>(app, "m_bCurrScanningCurrEPG"));
        Assert.True(dp.Button_Reload.BtnCtrl.Enabled);
        Assert.True(Pump(() => Status(app) == "Ch1 TV21"), Status(app));

        CornerBar.CornerBar title = F<CornerBar.CornerBar>(app, "TitlePanel");
        Click(title.ResizeUpBtnInfo.BtnCtrl);
        Assert.True(F<bool>(app, "IsPreviewSizeUp"));
        Click(title.ResizeDnBtnInfo.BtnCtrl);
        Assert.False(F<bool>(app, "IsPreviewSizeUp"));
    }

    [Fact]
    public void ChannelMenuTunes_OnAirListNowOnlyByRemoteNumber_DoubleClickTunesTheCell()
    {
        RunApp("OnAir");
    }

    private static void OnAir(MainApp app)
    {
        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        DataPanel.DataPanel dp = F<DataPanel.DataPanel>(app, "DataPanel_Inst");
        Click(cp.BtnChnUp.BtnCtrl);     // guide data of both TV services, TV21's first
        Assert.True(Pump(() => Status(app) == "Ch3 TV27"), Status(app));
        // the channel menu lists the channels by index; a choice tunes it
        ContextMenu menu = F<ContextMenu>(app, "m_ChnListMenu");
        typeof(MainApp).GetMethod("ChnListMenuPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(app, new object[] { menu, EventArgs.Empty });
        Assert.Equal(3, menu.MenuItems.Count);
        Assert.Equal("5  TV30", menu.MenuItems[2].Text);
        menu.MenuItems[0].PerformClick();
        Assert.True(Pump(() => Status(app) == "Ch1 TV21"), Status(app));
        Assert.Equal(0, app.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex);

        // TV21 renumbered 8 comes after TV27 (3); its later programme is not on air
        app.m_AppDBMgr.GetTVChnInfoByChnIndex(0).iRemokonChn = 8;
        Click(dp.TabBtn_TV.BtnCtrl);
        Assert.True(Pump(() => F<ArrayList>(app, "m_CurrEPGCellList").Count >= 2));
        ArrayList cells = F<ArrayList>(app, "m_CurrEPGCellList");
        Assert.Equal(new[] { "Cooking", "News" }, new[] { ((DataDisplayCell.DataDisplayCell)cells[0]).CellText_Header, ((DataDisplayCell.DataDisplayCell)cells[1]).CellText_Header });
        Assert.Equal(2, cells.Count);
        typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cells[0], new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
        Assert.True(Pump(() => Status(app) == "Ch3 TV27"), Status(app));
        Assert.Equal(1, app.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex);
    }

    [Fact]
    public void AudioModeCycleAndStreamMenu_SignalBarFollowsTheService()
    {
        RunApp("AudioAndSignal");
    }

    private static void AudioAndSignal(MainApp app)
    {
        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        IndicatorBar.IndicatorBar ib = F<IndicatorBar.IndicatorBar>(app, "IndicatorBar_Inst");
        // one audio stream: the button cycles stereo -> main -> sub -> stereo
        Assert.True(Pump(() => F<ArrayList>(app, "m_PMTESInfoList").Count == 2));
        foreach (string szMode in new string[] { MainApp.Text_SubLangA, MainApp.Text_SubLangB, MainApp.Text_Stereo })
        {
            Click(cp.BtnAudioMode.BtnCtrl);
            Assert.Equal(szMode, ib.AudioMode);
        }
        // signal 1400 gives 2 bars of the USB scale
        Assert.True(Pump(() => ib.SignalLevel == 2, 5000), ib.SignalLevel.ToString());

        // two audio streams: the menu lists them and a choice selects that stream
        Click(cp.BtnChnUp.BtnCtrl);
        Assert.True(Pump(() => Status(app) == "Ch3 TV27"), Status(app));
        Assert.True(Pump(() => F<ArrayList>(app, "m_PMTESInfoList").Count == 3));
        ContextMenu menu = F<ContextMenu>(app, "m_AudioModeMenu");
        MethodInfo popup = typeof(MainApp).GetMethod("AudioModeMenuPopup", BindingFlags.Instance | BindingFlags.NonPublic);
        popup.Invoke(app, new object[] { menu, EventArgs.Empty });
        Assert.Equal(6, menu.MenuItems.Count);
        Assert.True(menu.MenuItems[4].Checked);
        menu.MenuItems[5].PerformClick();
        popup.Invoke(app, new object[] { menu, EventArgs.Empty });
        Assert.False(menu.MenuItems[4].Checked);
        Assert.True(menu.MenuItems[5].Checked);
        // signal 900 gives 1 bar
        Assert.True(Pump(() => ib.SignalLevel == 1, 5000), ib.SignalLevel.ToString());
    }

    [Fact]
    public void GuideTimeArrays_RollOverAndCarry()
    {
        MainApp app = (MainApp)FormatterServices.GetUninitializedObject(typeof(MainApp));
        MethodInfo mDate = typeof(MainApp).GetMethod("ConvArrToDateTime", BindingFlags.Instance | BindingFlags.NonPublic);
        MethodInfo mDur = typeof(MainApp).GetMethod("ConvArrToDuration", BindingFlags.Instance | BindingFlags.NonPublic);
        Func<short[], DateTime?> Date = arr =>
        {
            object[] a = { arr, null };
            return (bool)mDate.Invoke(app, a) ? (DateTime?)a[1] : null;
        };
        Func<short[], TimeSpan?> Dur = arr =>
        {
            object[] a = { arr, null };
            return (bool)mDur.Invoke(app, a) ? (TimeSpan?)a[1] : null;
        };

        // [sec, min, hour, day, month, year]
        Assert.Equal(new DateTime(2026, 12, 18, 10, 30, 5), Date(new short[] { 5, 30, 10, 18, 12, 2026 }));
        Assert.Equal(new DateTime(2023, 3, 1, 10, 0, 0), Date(new short[] { 0, 0, 10, 30, 2, 2023 }));
        Assert.Equal(new DateTime(2024, 2, 29, 10, 0, 0), Date(new short[] { 0, 0, 10, 29, 2, 2024 }));
        Assert.Equal(new DateTime(2027, 1, 1, 23, 0, 0), Date(new short[] { 0, 0, 23, 32, 12, 2026 }));
        Assert.Null(Date(new short[] { 0, 0, 10, 1, 1, 2051 }));
        Assert.Null(Date(new short[] { 60, 0, 10, 1, 1, 2026 }));
        Assert.Null(Date(new short[] { 0, 0, 10, 0, 1, 2026 }));
        Assert.Null(Date(new short[] { 0, 0, 10, 1, 0, 2026 }));

        // [sec, min, hour]; carries above 60 are written back
        short[] dur = { 130, 59, 1 };
        Assert.Equal(new TimeSpan(2, 1, 10), Dur(dur));
        Assert.Equal(new short[] { 10, 1, 2 }, dur);
        Assert.Equal(new TimeSpan(0, 1, 0), Dur(new short[] { 60, 0, 0 }));
        Assert.Null(Dur(new short[] { 0, -1, 0 }));
    }

    [Fact]
    public void GuideEvents_DeDuplicatedPrunedAndSortedByStart()
    {
        MainApp app = (MainApp)FormatterServices.GetUninitializedObject(typeof(MainApp));
        app.m_AppDBMgr = new AppDBMgr(app);
        app.m_AppDBMgr.AddTVChnInfo(Chn(1, 21, 0, 0, "TV21"));
        app.m_TVEPGDataList = new ArrayList();
        app.m_EPGDataListAccessLock = new object();
        MethodInfo update = typeof(MainApp).GetMethod("UpdateEPGDataInfo", BindingFlags.Instance | BindingFlags.NonPublic);
        DateTime dtBase = DateTime.Now.Date.AddHours(DateTime.Now.Hour);
        Action<int, DateTime, short> Event = (id, dt, iMin) =>
        {
            M_EPGEventInfo eei = new M_EPGEventInfo();
            eei.id = id; eei.iServiceID = 0x408; eei.iFreqChn = 21; eei.name = "P" + id; eei.text = "";
            eei.startTime = new short[] { 0, (short)dt.Minute, (short)dt.Hour, (short)dt.Day, (short)dt.Month, (short)dt.Year };
            eei.duration = new short[] { iMin < 0 ? (short)-1 : (short)0, iMin, iMin < 0 ? (short)-1 : (short)0 };
            update.Invoke(app, new object[] { eei });
        };

        Event(3, dtBase.AddHours(2), 30);
        Event(1, dtBase.AddHours(-3), 30);  // ended: kept until the next new event of the channel
        Event(2, dtBase.AddHours(1), 30);
        Event(2, dtBase.AddHours(1), 30);   // the same event again
        Event(4, dtBase.AddHours(3), -1);   // no duration: 99 days

        PerChannelEPGDataInfoList chn = (PerChannelEPGDataInfoList)Assert.Single(app.m_TVEPGDataList);
        Assert.Equal(0, chn.iChnIndex);
        ArrayList ids = new ArrayList();
        foreach (EPGDataInfo ei in chn.EPGDataInfoList) ids.Add(ei.iID);
        Assert.Equal(new ArrayList { (2UL << 16) + 0x408, (3UL << 16) + 0x408, (4UL << 16) + 0x408 }, ids);
        Assert.Equal(TimeSpan.FromDays(99), ((EPGDataInfo)chn.EPGDataInfoList[2]).tsDuration);
    }
}
