using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Syriren;
using Syriren.Tests;
using static Syriren.Tests.AppHarness;
using Xunit;

public class ScheduleTests
{
    internal static INDV_SCHE_INFO Sche(string szID, DateTime dtStart, int iFreqFlag, long lDurMin)
    {
        INDV_SCHE_INFO si = new INDV_SCHE_INFO();
        si.szID = szID;
        si.iStartDateTime = new int[] { dtStart.Year, dtStart.Month, dtStart.Day, dtStart.Hour, dtStart.Minute, 0 };
        si.iFreqFlag = iFreqFlag;
        si.lIntendedDurMin = lDurMin;
        si.szPrgmTitle = szID;
        si.szPrgmSynopsis = "";
        return si;
    }

    // The schedule dialog's OK check (ScheSettingForm.CheckScheInfo): the start must be two
    // minutes ahead, and no recording may overlap a stored schedule, one-time or repeating.
    [Fact]
    public void ScheSettingForm_RefusesNearStartAndOverlap()
    {
        MainApp app = (MainApp)FormatterServices.GetUninitializedObject(typeof(MainApp));
        app.m_ScheInfoAccessLock = new object();
        app.m_ScheInfoMgr = new ScheInfoMgr(app);
        // stored in memory only, so the test leaves the registry alone
        SCHE_INFO list = (SCHE_INFO)typeof(ScheInfoMgr).GetField("m_ScheInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.m_ScheInfoMgr);
        DateTime dtStored = DateTime.Now.AddHours(30);
        dtStored = dtStored.Date.AddHours(dtStored.Hour).AddMinutes(dtStored.Minute);
        list.AddScheInfo(Sche("stored", dtStored, 0, 60));

        ScheSettingForm form = new ScheSettingForm(app);
        MethodInfo check = typeof(ScheSettingForm).GetMethod("CheckScheInfo", BindingFlags.NonPublic | BindingFlags.Instance);
        Func<INDV_SCHE_INFO, object> Check = si => check.Invoke(form, new object[] { si });

        Assert.Null(Check(Sche("new", dtStored.AddHours(1), 0, 30)));                      // starts as the stored one ends
        Assert.Equal(MainApp.Text_ScheNG_TimeOverlap, Check(Sche("new", dtStored.AddMinutes(30), 0, 60)));
        Assert.Equal(MainApp.Text_ScheNG_TimeOverlap, Check(Sche("new", dtStored.AddMinutes(-10), 127, 15)));   // daily
        Assert.Null(Check(Sche("stored", dtStored.AddMinutes(30), 0, 60)));                 // editing itself
        Assert.Equal(MainApp.Text_ScheNG_StartInvalid, Check(Sche("new", DateTime.Now.AddMinutes(1), 0, 10)));
        Assert.Equal(MainApp.Text_ScheNG_StartInvalid, Check(Sche("new", DateTime.Now.AddHours(-1), 0, 10)));
    }

    internal static DateTime ThisMinute()
    {
        DateTime dt = DateTime.Now;
        return dt.Date.AddHours(dt.Hour).AddMinutes(dt.Minute);
    }

    // An uninitialised MainApp holding the given schedules in memory (nothing written to the
    // registry).
    internal static MainApp App(params INDV_SCHE_INFO[] stored)
    {
        MainApp app = (MainApp)FormatterServices.GetUninitializedObject(typeof(MainApp));
        app.m_ScheInfoAccessLock = new object();
        app.m_ScheInfoMgr = new ScheInfoMgr(app);
        SCHE_INFO list = (SCHE_INFO)typeof(ScheInfoMgr).GetField("m_ScheInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.m_ScheInfoMgr);
        foreach (INDV_SCHE_INFO si in stored)
            list.AddScheInfo(si);
        return app;
    }

    static SchedulerForm Scheduler(params INDV_SCHE_INFO[] stored)
    {
        return new SchedulerForm(App(stored));
    }

    // GetThisDueSchedule: a one-time start counts until it passes; a daily time passed today comes
    // tomorrow; a weekly one comes on the next set day, a week on when today's time has passed.
    [Fact]
    public void DueSchedule_OneTimeDailyWeekly()
    {
        SchedulerForm sf = Scheduler();
        MethodInfo mi = typeof(SchedulerForm).GetMethod("GetThisDueSchedule", BindingFlags.NonPublic | BindingFlags.Instance);
        Func<INDV_SCHE_INFO, DateTime?> Due = si =>
        {
            object[] a = { null, si };
            return (bool)mi.Invoke(sf, a) ? (DateTime?)a[0] : null;
        };
        DateTime dtPast = ThisMinute().AddMinutes(-1);
        DateTime dtAhead = ThisMinute().AddHours(3);
        Func<int, int> Day = iDays => 1 << (int)dtPast.AddDays(iDays).DayOfWeek;

        Assert.Equal(dtAhead, Due(Sche("o", dtAhead, 0, 30)));
        Assert.Null(Due(Sche("o", dtPast, 0, 30)));
        Assert.Equal(dtPast.AddDays(1), Due(Sche("d", dtPast, 127, 30)));
        Assert.Equal(dtAhead, Due(Sche("d", dtAhead.AddDays(-5), 127, 30)));     // the date part is not used
        Assert.Equal(dtPast.AddDays(7), Due(Sche("w", dtPast, Day(0), 30)));
        Assert.Equal(dtPast.AddDays(1), Due(Sche("w", dtPast, Day(0) | Day(1) | Day(3), 30)));
        Assert.Equal(dtPast.AddDays(6), Due(Sche("w", dtPast, Day(-1), 30)));
    }

    // GetNextDueSchedule gives the earliest upcoming start whatever the list order, and none when
    // nothing is to come; WhenToWakeUpSec wakes two minutes before it, or -1.
    [Fact]
    public void NextDueSchedule_EarliestUpcoming_WakeTwoMinutesBefore()
    {
        DateTime dtPast = ThisMinute().AddMinutes(-1);
        DateTime dtAhead = ThisMinute().AddHours(3);
        MethodInfo mi = typeof(SchedulerForm).GetMethod("GetNextDueSchedule", BindingFlags.NonPublic | BindingFlags.Instance);
        SchedulerForm sf = Scheduler(Sche("daily", dtPast, 127, 30), Sche("past", dtPast, 0, 30), Sche("later", dtAhead.AddHours(1), 0, 30), Sche("next", dtAhead, 0, 30));
        object[] a = { null, null };
        Assert.Equal(3, mi.Invoke(sf, a));
        Assert.Equal(dtAhead, a[0]);
        Assert.Equal("next", ((INDV_SCHE_INFO)a[1]).szID);
        Assert.InRange(sf.WhenToWakeUpSec(), (dtAhead - DateTime.Now).TotalSeconds - 122, (dtAhead - DateTime.Now).TotalSeconds - 118);

        sf = Scheduler(Sche("past", dtPast, 0, 30));
        Assert.Equal(-1, mi.Invoke(sf, a));
        Assert.Equal(-1, sf.WhenToWakeUpSec());
    }

    // The dialog's other refusals: weekly with no day ticked, a daily time due within two
    // minutes, and two weekly schedules overlapping on a shared day (not on different days).
    [Fact]
    public void ScheSettingForm_RefusesWeeklyWithNoDay_RepeatingNearStart_WeeklyOverlapOnSharedDay()
    {
        DateTime dtStored = DateTime.Now.Date.AddDays(2).AddHours(10);
        int iDay = 1 << (int)dtStored.DayOfWeek, iNextDay = 1 << (int)dtStored.AddDays(1).DayOfWeek;
        ScheSettingForm form = new ScheSettingForm(App(Sche("stored", dtStored, iDay, 60)));
        MethodInfo check = typeof(ScheSettingForm).GetMethod("CheckScheInfo", BindingFlags.NonPublic | BindingFlags.Instance);
        Func<INDV_SCHE_INFO, object> Check = si => check.Invoke(form, new object[] { si });

        Assert.Equal(MainApp.Text_ScheNG_StartInvalid, Check(Sche("new", ThisMinute().AddMinutes(1), 127, 10)));
        Assert.Equal(MainApp.Text_ScheNG_TimeOverlap, Check(Sche("new", dtStored.AddMinutes(30), iDay | iNextDay, 60)));
        Assert.Null(Check(Sche("new", dtStored.AddMinutes(30), iNextDay, 60)));
        ((RadioButton)typeof(ScheSettingForm).GetField("Weekly_radioButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Checked = true;
        Assert.Equal(MainApp.Text_ScheNG_NoWeeklyDaySel, Check(Sche("new", dtStored.AddHours(5), 0, 10)));
    }
}

// Scheduled recording, the guide window and iEPG through MainApp as the program starts it, on the
// tuner stand-in; each scenario runs in a process of its own (AppHarness) with its own home, so
// its registry and recordings stay apart. Also the timer's status moves, which write the registry.
[Collection("Registry")]
public class ScheduleAppTests : IDisposable
{
    private readonly string m_szDir = Path.Combine(Path.GetTempPath(), "sche-" + Guid.NewGuid().ToString("N"));

    public ScheduleAppTests()
    {
        Directory.CreateDirectory(m_szDir);
        // two TV services, both recordable, each with a programme on air and one to come
        File.WriteAllText(Path.Combine(m_szDir, "Broadcast.xml"), "<broadcast><device type=\"0x2000\" present=\"1\" load=\"0\" />"
            + "<service freq=\"21\" remote=\"1\" sid=\"0x0408\" name=\"TV21\" provider=\"P\" signal=\"1400\" copy=\"2\">"
            + "<video pid=\"0x0111\" width=\"320\" height=\"180\" /><audio pid=\"0x0112\" />"
            + "<programme start=\"-10\" duration=\"60\" title=\"News\" text=\"t\" />"
            + "<programme start=\"90\" duration=\"30\" title=\"Weather\" text=\"w\" /></service>"
            + "<service freq=\"27\" remote=\"3\" sid=\"0x0418\" name=\"TV27\" provider=\"P\" signal=\"900\" copy=\"2\">"
            + "<video pid=\"0x0111\" width=\"320\" height=\"180\" /><audio pid=\"0x0112\" />"
            + "<programme start=\"-5\" duration=\"60\" title=\"Cooking\" text=\"t\" /></service></broadcast>");
    }

    public void Dispose()
    {
        try { Directory.Delete(m_szDir, true); } catch (IOException) { }
    }

    private void RunApp(string szScenario)
    {
        Dictionary<string, string> env = new Dictionary<string, string> { { "EAGLEDTV_BROADCAST", Path.Combine(m_szDir, "Broadcast.xml") }, { "HOME", m_szDir } };
        string szOut = AppHarness.Run(typeof(ScheduleAppTests), szScenario, env, 150000, m_szDir);
        Assert.True(szOut.EndsWith("OK"), szOut);
    }

    // While a modal dialog of type T runs its own loop, act on it (once) from a timer.
    private static void OnDialog<T>(Action<T> act) where T : Form
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 300;
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f is T && f.Visible && f.Modal)
                {
                    timer.Stop();
                    act((T)f);
                    return;
                }
            }
        };
        timer.Start();
    }

    // MainApp shown as the program starts it, with the two TV channels, the first one tuned.
    private static MainApp Start()
    {
        MainApp app = ShowApp();
        AppDBMgr db = app.m_AppDBMgr;
        db.ClearTVChnInfoList();
        db.AddTVChnInfo(Chn(1, 21, 0, 0, "TV21"));
        CHN_INFO ci = Chn(3, 27, 0, 0, "TV27");
        ci.szTVPIName = "ＴＶ２７";
        db.AddTVChnInfo(ci);
        db.AppSet_Prop.iLastTuneTVChnIndex = 0;
        app.SetSource(PVW_SOURCE.PVW_SOURCE_TV);
        Assert.True(Pump(() => Status(app) == "Ch1 TV21"), Status(app));
        return app;
    }

    private static int Flag(MainApp app, string szID)
    {
        return app.m_ScheInfoMgr.GetScheInfo(szID).iStatusFlag;
    }

    [Fact]
    public void ScheduledRecording_SoonRecordingDone_OnTheScheduledChannel_PowerActionAndWakeTimer()
    {
        RunApp("ScheduledRecording");
    }

    // A one-time schedule at the next whole minute on the second channel: soon tunes it, the start
    // records, the end (one minute on: the scenario moves the start back) stops, marks it done in
    // the registry, sets the wake timer for the daily schedule and closes for the passive relaunch
    // with the power action.
    private static void ScheduledRecording(string szDir)
    {
        MainApp app = Start();
        app.m_AppDBMgr.AppSet_Prop.szRecordPath = szDir + "/";
        SchedulerForm sf = F<SchedulerForm>(app, "m_ScheForm");
        DateTime dtStart = DateTime.Now.Date.AddHours(DateTime.Now.Hour).AddMinutes(DateTime.Now.Minute + 1);
        if ((dtStart - DateTime.Now).TotalSeconds < 4)
            dtStart = dtStart.AddMinutes(1);
        INDV_SCHE_INFO si = ScheduleTests.Sche("j19", dtStart, 0, 1);
        si.iChnIndex = 1; si.iPowerShutType = 1;
        app.m_ScheInfoMgr.AddScheInfo(si);
        INDV_SCHE_INFO daily = ScheduleTests.Sche("daily", DateTime.Now.AddHours(3), 127, 10);
        app.m_ScheInfoMgr.AddScheInfo(daily);
        // a manual recording, stopped by the due notice's OK, keeps its entry
        Click(F<ControlPanel.ControlPanel>(app, "ControlBtnPanel").BtnRecord.BtnCtrl);
        Assert.Equal(APP_OP_STATE.APP_OP_RECORD, app.CurrAppOpState);
        OnDialog<ScheDueNoticeForm>(f => F<Button>(f, "OK_Button").PerformClick());

        Assert.True(Pump(() => Flag(app, "j19") == (int)ScheStatusType.ScheStatus_Soon, 70000), "soon");
        Assert.True(Pump(() => Status(app) == "Ch3 TV27"), Status(app));
        Assert.StartsWith("Ch1_", Assert.Single(app.m_RecInfoMgr.RecordInfoList).szFileName);
        // the window busy over the start's last second (no tick in it): a late tick still records
        Assert.True(Pump(() => DateTime.Now > dtStart.AddMilliseconds(-1300), 70000));
        Thread.Sleep(3000);
        Assert.True(Pump(() => Flag(app, "j19") == (int)ScheStatusType.ScheStatus_Recording, 70000), "recording");
        Assert.Equal(APP_OP_STATE.APP_OP_RECORD, app.CurrAppOpState);
        Assert.True(sf.IsScheRecording);

        // past the five seconds a start stays due, so the schedule is not its own next one
        Assert.True(Pump(() => DateTime.Now > dtStart.AddSeconds(6)));
        FieldInfo fi = typeof(SchedulerForm).GetField("m_dtStartRecord", BindingFlags.Instance | BindingFlags.NonPublic);
        fi.SetValue(sf, ((DateTime)fi.GetValue(sf)).AddMinutes(-1));
        Assert.True(Pump(() => app.IsDisposed), "closed for the passive relaunch");
        Assert.Equal((int)ScheStatusType.ScheStatus_Done, Flag(app, "j19"));
        Assert.Equal(1, app.SleepTypeAfterReboot);
        Assert.True(F<bool>(app, "m_bAlreadySetWakeUpTime"));
        Assert.Equal(2, app.m_RecInfoMgr.RecordInfoList.Length);
        INDV_RECORD_INFO rec = app.m_RecInfoMgr.RecordInfoList[1];
        Assert.StartsWith("Ch3_", rec.szFileName);
        Assert.True(File.Exists(Path.Combine(szDir, rec.szFileName)));

        ScheInfoMgr stored = new ScheInfoMgr(app);
        stored.Load();
        Assert.Equal((int)ScheStatusType.ScheStatus_Done, stored.GetScheInfo("j19").iStatusFlag);
    }

    [Fact]
    public void GuideWindow_ListsComingProgrammes_RefreshesOnNewData_ChosenOneBecomesASchedule()
    {
        RunApp("GuideToSchedule");
    }

    // The guide button opens the window on the tuned channel's programmes not yet ended; one
    // added before the last is listed at the next check, whose rebuild disposes the old cells;
    // choosing the coming one opens the schedule dialog prefilled on the channel, and its OK
    // stores a schedule the list shows.
    private static void GuideToSchedule(string szDir)
    {
        MainApp app = Start();
        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        (cp.BtnGuide.BtnCtrl.Visible ? cp.BtnGuide : cp.BtnGuideLong).BtnCtrl.PerformClick();
        EPGWndForm ew = F<EPGWndForm>(app, "m_EPGWndForm");
        ArrayList cells = F<ArrayList>(ew, "m_EPGCellList");
        Assert.True(Pump(() => cells.Count == 2), cells.Count.ToString());
        Assert.Equal("News", ((DataDisplayCell.DataDisplayCell)cells[0]).CellText_Header);
        DataDisplayCell.DataDisplayCell weather = (DataDisplayCell.DataDisplayCell)cells[1];
        Assert.Equal("Weather", weather.CellText_Header);

        PerChannelEPGDataInfoList chn = null;
        foreach (PerChannelEPGDataInfoList c in app.m_TVEPGDataList)
            if (c.iChnIndex == 0) chn = c;
        EPGDataInfo ei = new EPGDataInfo();
        ei.iID = 7; ei.strTitle = "Sports"; ei.strDescription = "s";
        ei.dtStartTime = ((EPGDataInfo)chn.EPGDataInfoList[0]).dtStartTime.AddMinutes(60); ei.tsDuration = TimeSpan.FromMinutes(40);
        lock (app.m_EPGDataListAccessLock)
            chn.EPGDataInfoList.Insert(1, ei);
        Assert.True(Pump(() => F<ArrayList>(ew, "m_EPGCellList").Count == 3, 5000), "refresh");
        Assert.True(weather.IsDisposed, "the rebuild disposes the old cells");
        weather = (DataDisplayCell.DataDisplayCell)F<ArrayList>(ew, "m_EPGCellList")[2];
        EPGDataInfo epg = (EPGDataInfo)weather.CellData;

        string szSeen = null;
        OnDialog<ScheSettingForm>(form =>
        {
            szSeen = F<TextBox>(form, "Title_textBox").Text + "|" + F<ComboBox>(form, "Chn_comboBox").SelectedIndex + "|"
                + F<ComboBox>(form, "Chn_comboBox").Enabled + "|" + F<NumericUpDown>(form, "Duration_numericUpDown").Value + "|"
                + F<DateTimePicker>(form, "StartTime_dateTimePicker").Value.ToString("HH:mm");
            F<Button>(form, "OK_Button").PerformClick();
        });
        F<DataDisplayCell.SelectedCell_delegate>(weather, "SelectedCell_Event")(0, epg);
        Assert.Equal("Weather|0|False|30|" + epg.dtStartTime.ToString("HH:mm"), szSeen);
        INDV_SCHE_INFO si = Assert.Single(app.m_ScheInfoMgr.ScheInfoList);
        Assert.Equal(new int[] { epg.dtStartTime.Year, epg.dtStartTime.Month, epg.dtStartTime.Day, epg.dtStartTime.Hour, epg.dtStartTime.Minute, 0 }, si.iStartDateTime);
        Assert.Equal("w", si.szPrgmSynopsis);
        app.OpenScheduler();
        XPTable.Models.RowCollection rows = F<XPTable.Models.Table>(F<SchedulerForm>(app, "m_ScheForm"), "ScheTable").TableModel.Rows;
        Assert.Equal(1, rows.Count);
        XPTable.Models.Row row = rows[0];
        Assert.Equal("Weather|定刻", row.Cells[1].Text + "|" + row.Cells[4].Text);
        app.UninitDevice(true);
    }

    [Fact]
    public void IEPG_PendingEntryMatchedByIEPGName_OpensTheDialogOnThatChannel_NoMatchRefused()
    {
        RunApp("IEPG");
    }

    // A second start's /tvpi (ProcessParameters2) takes the pending TVPIInfo entry: the channel
    // with that iEPG name is chosen in the dialog; with no channel of that name, the error box.
    private static void IEPG(string szDir)
    {
        MainApp app = Start();
        DateTime dt = DateTime.Now.AddHours(5);
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\DALBELIO\Syriren\Scheduler\TVPIInfo"))
        {
            key.SetValue("szTVPIName", " ＴＶ２７ ");
            key.SetValue("szPrgmName", "Drama");
            key.SetValue("szPrgmSynopsis", "d");
            key.SetValue("tStartTime", string.Format("{0}:{1}:{2}:{3}:{4}:0", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute));
            key.SetValue("iDurationMin", "90");
        }
        string szSeen = null;
        OnDialog<ScheSettingForm>(form =>
        {
            szSeen = F<TextBox>(form, "Title_textBox").Text + "|" + F<ComboBox>(form, "Chn_comboBox").Text + "|" + F<NumericUpDown>(form, "Duration_numericUpDown").Value;
            F<Button>(form, "Cancel_Button").PerformClick();
        });
        app.ProcessParameters2(null, new string[] { "/tvpi" });
        Assert.Equal("Drama|3 TV27|90", szSeen);
        Assert.Empty(app.m_ScheInfoMgr.ScheInfoList);

        app.m_AppDBMgr.CurrTVChnInfoList_Prop[1].szTVPIName = "";
        szSeen = null;
        OnDialog<Form>(form =>
        {
            szSeen = form.Text;
            form.Close();
        });
        app.ProcessParameters2(null, new string[] { "/tvpi" });
        Assert.Equal(MainApp.Text_Error, szSeen);
        app.UninitDevice(true);
    }

    // The timer's status moves that need no tuner: a passed one-time schedule becomes expired
    // unless it is done; one more than a minute away goes back to on-schedule unless recording;
    // a scheduled recording stopped by hand (flag 7) is no longer the running one.
    [Fact]
    public void MonitorTick_ExpiresPassedOneTime_ResetsFarOnes_KeepsDoneAndRecording_ForgetsAStoppedRecording()
    {
        DateTime dtPast = ScheduleTests.ThisMinute().AddMinutes(-2);
        DateTime dtFar = ScheduleTests.ThisMinute().AddHours(3);
        INDV_SCHE_INFO late = ScheduleTests.Sche("late", dtPast, 0, 1), done = ScheduleTests.Sche("done", dtPast, 0, 1);
        INDV_SCHE_INFO soon = ScheduleTests.Sche("soon", dtFar, 127, 10), rec = ScheduleTests.Sche("rec", dtFar, 0, 10);
        INDV_SCHE_INFO stopped = ScheduleTests.Sche("stopped", dtPast, 0, 30);
        done.iStatusFlag = 3; soon.iStatusFlag = 6; rec.iStatusFlag = 4; stopped.iStatusFlag = 7;
        MainApp app = ScheduleTests.App(late, done, soon, rec, stopped);
        app.m_AppDBMgr = new AppDBMgr(app);
        SchedulerForm sf = new SchedulerForm(app);
        F<XPTable.Models.Table>(sf, "ScheTable").TableModel = new XPTable.Models.TableModel();
        typeof(SchedulerForm).GetField("m_siRecordSche", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sf, stopped);
        typeof(SchedulerForm).GetField("m_bScheRecording", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sf, true);
        typeof(SchedulerForm).GetMethod("Timer_Monitor_Tick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(sf, new object[] { null, EventArgs.Empty });
        Assert.Equal(new int[] { 1, 3, 0, 4, 7 }, new int[] { late.iStatusFlag, done.iStatusFlag, soon.iStatusFlag, rec.iStatusFlag, stopped.iStatusFlag });
        Assert.False(sf.IsScheRecording);
    }
}
