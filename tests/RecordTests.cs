/*
 * Each fact passes a scenario name to AppHarness.Run, with HOME and EAGLEDTV_BROADCAST pointing
 * into a new temp folder that holds the broadcast XML. The child side runs RunScenario, which
 * starts MainApp, installs two channels, tunes the first, opens the recordings tab and invokes the
 * named static method through reflection. A WinForms timer answers visible message boxes with
 * s_Answer and keeps their texts in s_Messages, in order, for the scenarios to assert on.
 * RecordFor is the shared record-then-stop step, and SavedEntries reads the stored entries back
 * through a new RecInfoMgr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Syriren;
using Syriren.Tests;
using static Syriren.Tests.AppHarness;
using Xunit;

// Recording, playback and delete (issue 8) through MainApp as the program starts it, on the tuner
// stand-in. Each scenario runs in a process of its own (AppHarness) whose HOME is the test's
// folder: the record folder (a new user's is HOME) and the registry are the test's own.
[Collection("Registry")]
public class RecordTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each fact, so each test gets its own folder; the "N" format
    /// gives 32 hex digits with no hyphens.
    /// </summary>
    private readonly string m_szHome = Path.Combine(Path.GetTempPath(), "rec-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// TV21 is copy="2" and is recordable; TV27 is copy="3", which RecordRefused expects to show up
    /// as m_iCurrCopyGenStatus 3. RecordRefused later rewrites the one copy="2" to copy="3" to turn
    /// TV21 copy-never mid-recording.
    /// </summary>
    private const string BROADCAST = "<broadcast><device type=\"0x2000\" present=\"1\" load=\"0\" />"
        + "<service freq=\"21\" remote=\"1\" sid=\"0x0408\" name=\"TV21\" provider=\"P\" signal=\"1400\" copy=\"2\">"
        + "<video pid=\"0x0111\" width=\"320\" height=\"180\" /><audio pid=\"0x0112\" />"
        + "<programme start=\"-10\" duration=\"60\" title=\"News\" text=\"Today\" /></service>"
        + "<service freq=\"27\" remote=\"3\" sid=\"0x0418\" name=\"TV27\" provider=\"P\" signal=\"900\" copy=\"3\">"
        + "<video pid=\"0x0111\" width=\"320\" height=\"180\" /><audio pid=\"0x0112\" />"
        + "<programme start=\"-5\" duration=\"60\" title=\"Film\" text=\"t\" /></service></broadcast>";

    /// <summary>
    /// The XML must exist before RunApp hands its path to the child process.
    /// </summary>
    public RecordTests()
    {
        Directory.CreateDirectory(m_szHome);
        File.WriteAllText(Path.Combine(m_szHome, "Broadcast.xml"), BROADCAST);
    }

    public void Dispose()
    {
        // Only IOException is swallowed; any other failure to delete the folder propagates out of
        // Dispose.
        try { Directory.Delete(m_szHome, true); } catch (IOException) { }
    }

    private void RunApp(string szScenario)
    {
        // The scenario name is passed through as RunScenario's argument.
        string szOut = AppHarness.Run(typeof(RecordTests), "RunScenario", new Dictionary<string, string> {
            { "HOME", m_szHome }, { "EAGLEDTV_BROADCAST", Path.Combine(m_szHome, "Broadcast.xml") } }, 120000, szScenario);
        // Using the full output as the message puts the child's report into the failure.
        Assert.True(szOut.EndsWith("OK"), szOut);
    }

    // Message boxes shown by the program: their text, each answered with s_Answer.
    private static readonly List<string> s_Messages = new List<string>();
    /// <summary>
    /// This is static for the whole process and starts as OK; Delete sets No and then Yes before it
    /// triggers its confirmations.
    /// </summary>
    private static DialogResult s_Answer = DialogResult.OK;

    // Starts MainApp as the program does, gives it two TV channels, tunes the first, shows the
    // recordings tab and runs the scenario.
    internal static void RunScenario(string szScenario)
    {
        // A Forms timer ticks on the UI thread, so it keeps firing while a modal message box runs
        // its own loop.
        System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
        answer.Interval = 100;
        answer.Tick += delegate
        {
            // Each tick answers at most one box because of the break, so boxes that appear one
            // after another are answered on successive ticks.
            foreach (Form f in Application.OpenForms)
                if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                {
                    s_Messages.Add(F<string>(f, "msgbox_text"));
                    // Setting DialogResult on a form shown modally closes it and returns that
                    // value to the caller.
                    f.DialogResult = s_Answer;
                    break;
                }
        };
        answer.Start();
        MainApp app = ShowApp();
        AppDBMgr db = app.m_AppDBMgr;
        // Clearing first leaves exactly two channels: index 0 is Ch1 TV21 and index 1 is Ch3 TV27.
        db.ClearTVChnInfoList();
        db.AddTVChnInfo(Chn(1, 21, 0, 0, "TV21"));
        db.AddTVChnInfo(Chn(3, 27, 0, 0, "TV27"));
        db.AppSet_Prop.iLastTuneTVChnIndex = 0;
        app.SetSource(PVW_SOURCE.PVW_SOURCE_TV);
        Assert.True(Pump(() => Status(app) == "Ch1 TV21"), Status(app));
        Click(F<DataPanel.DataPanel>(app, "DataPanel_Inst").TabBtn_Record.BtnCtrl);
        // Every scenario is a private static method taking MainApp. An exception inside it reaches
        // the caller wrapped in TargetInvocationException, and UninitDevice is then skipped.
        typeof(RecordTests).GetMethod(szScenario, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { app });
        app.UninitDevice(true);
    }

    private static string RecordFolder(MainApp app)
    {
        // Trailing backslashes are trimmed so that Path.Combine and the "/missing\\" suffix join
        // cleanly.
        return app.m_AppDBMgr.AppSet_Prop.szRecordPath.TrimEnd('\\');
    }

    private static INDV_RECORD_INFO[] SavedEntries(MainApp app)
    {
        // A separate manager reads the stored list, not the app's in-memory copy, and Load must
        // succeed.
        RecInfoMgr mgr = new RecInfoMgr(app);
        Assert.True(mgr.Load());
        return mgr.RecordInfoList;
    }

    private static ArrayList Cells(MainApp app)
    {
        return F<ArrayList>(app, "m_RecordInfoCellList");
    }

    // Record, wait iSec seconds of elapsed time, stop; the recording's start time.
    private static DateTime RecordFor(MainApp app, int iSec)
    {
        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        Click(cp.BtnRecord.BtnCtrl);
        Assert.Equal(APP_OP_STATE.APP_OP_RECORD, app.CurrAppOpState);
        // This is read right after the click; Record rebuilds the file name from it to the second.
        DateTime dtStart = F<DateTime>(app, "m_CurrRecStartDateTime");
        // For iSec 2 this is "00:00:02", and the wait allows (2+3)*1000 = 5000 ms for the label to
        // show exactly that.
        string szTime = new TimeSpan(0, 0, iSec).ToString();
        Assert.True(Pump(() => F<Label>(cp, "CurrPlaybackDurationLabel").Text == szTime, (iSec + 3) * 1000), "elapsed time");
        Click(cp.BtnStop.BtnCtrl);      // the stop button ends a recording
        Assert.Equal(APP_OP_STATE.APP_OP_PREVIEW, app.CurrAppOpState);
        return dtStart;
    }

    [Fact]
    public void Recording_WritesChannelNamedFileAndItsRecInfoEntry()
    {
        RunApp("Record");
    }

    private static void Record(MainApp app)
    {
        DateTime dtStart = RecordFor(app, 2);
        // Ch<remote>_<yyyyMMdd>_<HHmmss>.ts in the record folder, written by the tuner
        string szFile = "Ch1_" + dtStart.ToString("yyyyMMdd_HHmmss") + ".ts";
        FileInfo fi = new FileInfo(Path.Combine(RecordFolder(app), szFile));
        Assert.True(fi.Exists && fi.Length > 0, szFile);

        INDV_RECORD_INFO ri = Assert.Single(SavedEntries(app));
        Assert.Equal(szFile, ri.szFileName);
        Assert.Equal(fi.Length, ri.lFileSizeByte);
        // The start is stored as six ints, Year through Second, and must match the value read in
        // RecordFor.
        Assert.Equal(new[] { dtStart.Year, dtStart.Month, dtStart.Day, dtStart.Hour, dtStart.Minute, dtStart.Second }, ri.iStartDateTime);
        // The range allows for the gap between the label reaching 2 and the stop click taking
        // effect.
        Assert.InRange(ri.lRecDurSec, 2, 4);
        // These match the Chn(1, 21, …) channel that RunScenario tuned.
        Assert.Equal(1, ri.riRecChnInfo.iRemokonChn);
        Assert.Equal(21, ri.riRecChnInfo.iFreqChn);
        Assert.Equal("TV21", ri.riRecChnInfo.szChnName);
        Assert.Equal("News", ri.szPrgmTitle);       // the programme on air at the start
        Assert.Equal("Today", ri.szPrgmSynopsis);
        // The list cell's header shows the programme title, not the file name.
        Assert.Equal("News", ((DataDisplayCell.DataDisplayCell)Assert.Single(Cells(app))).CellText_Header);
    }

    [Fact]
    public void Recording_RefusedOrStoppedForCopyNever_MissingFolderWarned()
    {
        RunApp("RecordRefused");
    }

    private static void RecordRefused(MainApp app)
    {
        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        // Channel up moves from index 0 to TV27.
        Click(cp.BtnChnUp.BtnCtrl);     // TV27 is copy-never
        Assert.True(Pump(() => F<int>(app, "m_iCurrCopyGenStatus") == 3));
        Click(cp.BtnRecord.BtnCtrl);
        // Exactly one message so far, and the refusal leaves the app in preview.
        Assert.Equal(new[] { MainApp.Text_RecStop_Start_CopyNever }, s_Messages);
        Assert.Equal(APP_OP_STATE.APP_OP_PREVIEW, app.CurrAppOpState);

        Click(cp.BtnChnDn.BtnCtrl);
        Assert.True(Pump(() => F<int>(app, "m_iCurrCopyGenStatus") == 2));
        string szFolder = app.m_AppDBMgr.AppSet_Prop.szRecordPath;
        // This points at a "missing" subfolder of the record folder, keeping the trailing
        // backslash the stored path form has.
        app.m_AppDBMgr.AppSet_Prop.szRecordPath = RecordFolder(app) + "/missing\\";
        Click(cp.BtnRecord.BtnCtrl);
        Assert.Equal(MainApp.Text_Err_InvalidRecPath, s_Messages[1]);
        Assert.Equal(APP_OP_STATE.APP_OP_PREVIEW, app.CurrAppOpState);
        // The path is restored, or the recording below would be refused as well.
        app.m_AppDBMgr.AppSet_Prop.szRecordPath = szFolder;

        // TV21 turns copy-never during a recording: stopped at the next second, entry kept
        Click(cp.BtnRecord.BtnCtrl);
        Assert.Equal(APP_OP_STATE.APP_OP_RECORD, app.CurrAppOpState);
        string szBroadcast = Environment.GetEnvironmentVariable("EAGLEDTV_BROADCAST");
        // This changes the file the child reads through EAGLEDTV_BROADCAST; only TV21's attribute
        // matches "copy=\"2\"".
        File.WriteAllText(szBroadcast, BROADCAST.Replace("copy=\"2\"", "copy=\"3\""));
        Assert.True(Pump(() => s_Messages.Count == 3), "no stop");
        Assert.Equal(MainApp.Text_RecStop_Prgs_CopyNever, s_Messages[2]);
        Assert.Equal(APP_OP_STATE.APP_OP_PREVIEW, app.CurrAppOpState);
        // Only the interrupted recording left an entry; the two refused attempts stored none.
        Assert.Single(SavedEntries(app));
    }

    [Fact]
    public void Playback_PauseFastForwardSeekRestartEndAndBackToLive()
    {
        RunApp("Playback");
    }

    private static void Playback(MainApp app)
    {
        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        RecordFor(app, 3);
        object cell = Assert.Single(Cells(app));
        // OnMouseDoubleClick is protected, so it is reached by reflection with a left-button,
        // two-click event at (5,5).
        typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(cell, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
        Assert.Equal(APP_OP_STATE.APP_OP_PLAYBACK, app.CurrAppOpState);
        uint iDurMS = F<uint>(app, "m_iCurrPlaybackDurationMS");
        Assert.InRange(iDurMS, 2000u, 5000u);
        // For iDurMS 3400 this expects "00:00:03"; the form only holds for durations under 10 s,
        // which the range above ensures.
        Assert.Equal("00:00:0" + iDurMS / 1000, F<Label>(cp, "MaxPlaybackDurationLabel").Text);

        Assert.True(Pump(() => F<bool>(app, "m_bCurrPrgmHasVideo")), "video");
        Click(cp.BtnPause.BtnCtrl);     // pause holds the position
        Assert.True(F<bool>(app, "m_bPausePlayback"));
        uint iPos = app.m_EagleDTV.GetPosition();
        // The condition is never true, so this call lasts its full 300 ms; the position must still
        // be unchanged afterwards.
        Pump(() => false, 300);
        Assert.Equal(iPos, app.m_EagleDTV.GetPosition());
        Click(cp.BtnPlay.BtnCtrl);      // resume
        Assert.False(F<bool>(app, "m_bPausePlayback"));
        Assert.True(Pump(() => app.m_EagleDTV.GetPosition() > iPos, 1000));

        Click(cp.BtnFFwd.BtnCtrl);      // fast-forward (the recording has video), play drops it
        // One fast-forward click gives speed level 2, and play resets it to 0.
        Assert.Equal(2, F<int>(app, "m_iPlaybackSpeedLevel"));
        Click(cp.BtnPlay.BtnCtrl);
        Assert.Equal(0, F<int>(app, "m_iPlaybackSpeedLevel"));

        // the drag bar's 0..1000 place seeks to that share of the duration
        ((ControlPanel.DragBarPosChanged_delegate)F<Delegate>(cp, "DragBarPosChanged_Event"))(500);
        Assert.InRange(app.m_EagleDTV.GetPosition(), iDurMS / 2, iDurMS / 2 + 200);
        Click(cp.BtnSkipFront.BtnCtrl); // stop and play again from the start
        Assert.InRange(app.m_EagleDTV.GetPosition(), 0u, 200u);
        Assert.False(F<bool>(app, "m_bPlaybackEnded"));

        // Playback from the start must reach the end within 8 s, after which the drag bar reads 0.
        Assert.True(Pump(() => F<bool>(app, "m_bPlaybackEnded"), 8000), "end of file");
        Assert.Equal(0, cp.BtnDragBar.iCurVal);
        Click(cp.BtnPlay.BtnCtrl);      // play after the end opens the file again
        Assert.False(F<bool>(app, "m_bPlaybackEnded"));
        Assert.Equal(APP_OP_STATE.APP_OP_PLAYBACK, app.CurrAppOpState);

        Click(cp.BtnStop.BtnCtrl);      // back to live
        // Stop leaves playback and must return to live TV21.
        Assert.True(Pump(() => app.CurrAppOpState == APP_OP_STATE.APP_OP_PREVIEW && Status(app) == "Ch1 TV21"), Status(app));
    }

    [Fact]
    public void Delete_AsksThenRemovesFileAndEntry_FolderWatchRefreshesTheListAfterSettings()
    {
        RunApp("Delete");
    }

    private static void Delete(MainApp app)
    {
        // the settings window stops the folder watch while it is open
        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        // The settings window is opened and closed before files are added, so the list refresh
        // checked below happens after it.
        Click(cp.BtnSettingLong.BtnCtrl);
        F<Form>(app, "m_SettingDlg").Close();
        Assert.True(Pump(() => F<Form>(app, "m_SettingDlg") == null, 3000), "settings closed");

        // two recordings added from outside: the folder notification brings them into the list
        RecInfoMgr mgr = new RecInfoMgr(app);
        Assert.True(mgr.Load());
        foreach (string szName in new[] { "Ch1_20261218_100000", "Ch3_20261218_110000" })
        {
            // The file's contents don't matter here; only its name and the entry added for it do.
            File.WriteAllText(Path.Combine(RecordFolder(app), szName + ".ts"), "ts");
            INDV_RECORD_INFO ri = new INDV_RECORD_INFO();
            ri.szFileName = szName + ".ts";
            ri.szPrgmTitle = szName;
            ri.iStartDateTime = new[] { 2026, 12, 18, 10, 0, 0 };
            mgr.AddRecordInfo(ri);
        }
        Assert.True(Pump(() => Cells(app).Count == 2), "folder watch");

        // No leaves file, entry and cell; Yes removes all three
        string szAsk = string.Format(MainApp.Text_ConfirmDelete, "Ch1_20261218_100000");
        s_Answer = DialogResult.No;
        DataDisplayCell.DataDisplayCell cell = (DataDisplayCell.DataDisplayCell)Cells(app)[0];
        // The delegate is called as the cell would raise it for a delete request, carrying the
        // cell's data.
        F<DataDisplayCell.SelectedCell_delegate>(cell, "SelectedCell_Event")(DataPanel.DataPanel.TASK_DELETE, cell.CellData);
        // Again a fixed 1000 ms wait, so that a wrongly applied removal would have time to show.
        Pump(() => false, 1000);
        Assert.Equal(new[] { szAsk }, s_Messages);
        Assert.True(File.Exists(Path.Combine(RecordFolder(app), "Ch1_20261218_100000.ts")));
        Assert.Equal(2, SavedEntries(app).Length);
        Assert.Equal(2, Cells(app).Count);
        s_Answer = DialogResult.Yes;
        // The cell is fetched again rather than reusing the earlier reference.
        cell = (DataDisplayCell.DataDisplayCell)Cells(app)[0];
        F<DataDisplayCell.SelectedCell_delegate>(cell, "SelectedCell_Event")(DataPanel.DataPanel.TASK_DELETE, cell.CellData);
        // The file and the entry are already gone when the event returns, but the cell list is
        // only checked after waiting.
        Assert.Equal(new[] { szAsk, szAsk }, s_Messages);
        Assert.False(File.Exists(Path.Combine(RecordFolder(app), "Ch1_20261218_100000.ts")));
        Assert.Equal("Ch3_20261218_110000.ts", Assert.Single(SavedEntries(app)).szFileName);
        Assert.True(Pump(() => Cells(app).Count == 1));
        Assert.Equal("Ch3_20261218_110000", ((DataDisplayCell.DataDisplayCell)Cells(app)[0]).CellText_Header);
    }
}
