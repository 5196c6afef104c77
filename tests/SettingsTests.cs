/*
 * Tests the settings window and the channel profile manager. Scenario tests start a child process
 * through AppHarness.Run. That process runs RunScenario, which starts MainApp, seeds two TV
 * channels and one radio channel, and opens the settings window by its button. It then calls, by
 * reflection, the private static method named by the scenario. OnDialog, Rows and Mouse let those
 * methods answer modal dialogs, read tables and click rows. The last two facts run in this process
 * on m_Owner's AppDBMgr. The constructor and Dispose wipe the stored settings, and the "Registry"
 * collection keeps these tests from running beside others that touch the registry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using NS_ManagedEagleDTV;
using Syriren;
using Syriren.Tests;
using static Syriren.Tests.AppHarness;
using XPTable.Models;
using Xunit;

// The settings window and the profile manager (issue 7): each job through SettingWndForm as the
// settings button opens it on the tuner stand-in (a scenario in a process of its own), then the
// rules they rest on: the channel lists per profile, the scan result, the profile mask.
[Collection("Registry")]
public class SettingsTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own directory, which
    /// Dispose removes.
    /// </summary>
    private readonly string m_szDir = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
    private readonly string m_szBroadcast;
    private readonly MainApp m_Owner;

    public SettingsTests()
    {
        Directory.CreateDirectory(m_szDir);
        // Reaches the child process through the EAGLEDTV_BROADCAST variable set in RunApp.
        m_szBroadcast = Path.Combine(m_szDir, "Broadcast.xml");
        // A 1DR device (radio tab shown), TV on frequency channels 21 and 27, radio on 7 sub 1 and 7.
        File.WriteAllText(m_szBroadcast, "<broadcast><device type=\"0x2010\" present=\"1\" load=\"0\" />"
            + "<service freq=\"21\" remote=\"1\" sid=\"0x0408\" name=\"TV21\" provider=\"P21\" signal=\"1400\" copy=\"2\">"
            + "<video pid=\"0x0111\" width=\"320\" height=\"180\" /><audio pid=\"0x0112\" /></service>"
            + "<service freq=\"27\" remote=\"3\" sid=\"0x0418\" name=\"TV27\" provider=\"P27\" signal=\"900\" copy=\"2\">"
            + "<video pid=\"0x0111\" width=\"320\" height=\"180\" /><audio pid=\"0x0112\" /></service>"
            + "<service freq=\"7\" sub=\"1\" remote=\"9101\" sid=\"0xE101\" name=\"R1\" provider=\"PR\" signal=\"1200\" copy=\"0\"><audio pid=\"0x0112\" /></service>"
            + "<service freq=\"7\" sub=\"7\" seg3=\"1\" remote=\"9701\" sid=\"0xE701\" name=\"R3\" provider=\"PR\" signal=\"700\" copy=\"0\"><audio pid=\"0x0112\" /></service>"
            + "</broadcast>");
        // Builds a MainApp without running its constructor, so no window or device exists; only
        // m_AppDBMgr is set, which is all the in-process facts use.
        m_Owner = (MainApp)FormatterServices.GetUninitializedObject(typeof(MainApp));
        // The object was never constructed, so its finalizer must not run on it.
        GC.SuppressFinalize(m_Owner);
        m_Owner.m_AppDBMgr = new AppDBMgr(m_Owner);
        // Every test starts from no stored settings.
        m_Owner.m_AppDBMgr.DeleteAppRegistry();
    }

    public void Dispose()
    {
        m_Owner.m_AppDBMgr.DeleteAppRegistry();
        // A directory still in use is left behind rather than failing the test.
        try { Directory.Delete(m_szDir, true); } catch (IOException) { }
    }

    /// <summary>
    /// Finds a non-public instance method by name; a missing name makes GetMethod return null and
    /// throws NullReferenceException, and an exception inside the method arrives wrapped in
    /// TargetInvocationException.
    /// </summary>
    private static object Call(object o, string szName, params object[] args)
    {
        return o.GetType().GetMethod(szName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
    }

    // Acts on each modal dialog that shows (a confirmation, a message box, the profile manager)
    // and keeps their titles.
    private static readonly List<System.Windows.Forms.Timer> s_DialogTimers = new List<System.Windows.Forms.Timer>();

    /// <summary>
    /// A Windows Forms timer ticks on the UI thread, also while a modal dialog runs its own loop,
    /// so it can act on dialogs opened by a blocking click. The returned list fills as dialogs
    /// appear, so callers compare its count before and after a step.
    /// </summary>
    private static List<string> OnDialog(Action<Form> act)
    {
        List<string> titles = new List<string>();
        List<Form> done = new List<Form>();
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        s_DialogTimers.Add(timer);
        timer.Interval = 100;
        timer.Tick += delegate
        {
            // Copied first because act may close a form and change OpenForms during the loop.
            foreach (Form f in new ArrayList(Application.OpenForms))
                if (f.Modal && f.Visible && !done.Contains(f))
                {
                    done.Add(f);
                    titles.Add(f.Text);
                    act(f);
                    // At most one dialog per tick; `done` keeps a form from being handled twice.
                    return;
                }
        };
        timer.Start();
        return titles;
    }

    private static void Answer(Form f, DialogResult dr)
    {
        // Setting DialogResult on a modal form closes it and makes ShowDialog return that value.
        f.DialogResult = dr;
    }

    /// <summary>
    /// Each row reads as the first cell plus the name cell, taken from column 1 when it is visible
    /// and column 2 otherwise. For example, remote 1 named TV21 gives "1 TV21".
    /// </summary>
    private static string[] Rows(Table t)
    {
        List<string> rows = new List<string>();
        for (int i = 0; i < t.TableModel.Rows.Count; i++)
            rows.Add(t.TableModel.Rows[i].Cells[0].Text + " " + t.TableModel.Rows[i].Cells[t.ColumnModel.Columns[1].Visible ? 1 : 2].Text);
        return rows.ToArray();
    }

    // A mouse event of the table on the first column of a row.
    private static void Mouse(Table t, string szEvent, int iRow)
    {
        // Skips a header band of 1 + font height + 6 pixels, then iRow rows, then half a row to
        // land mid-row; x = 10 falls in the first column. With font height 12 and row height 16,
        // row 1 gives y = 1+12+6+16+8 = 43.
        int y = 1 + t.Font.Height + 6 + iRow * t.TableModel.RowHeight + t.TableModel.RowHeight / 2;
        // Calls Control's protected handler directly, so no real input device is needed.
        typeof(Control).GetMethod(szEvent, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(t, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 10, y, 0) });
    }

    private void RunApp(string szScenario)
    {
        // Runs RunScenario in a child process with a 120000 ms limit; its output is shown when it
        // doesn't end with "OK".
        string szOut = AppHarness.Run(typeof(SettingsTests), "RunScenario", new Dictionary<string, string> { { "EAGLEDTV_BROADCAST", m_szBroadcast } }, 120000, szScenario);
        Assert.True(szOut.EndsWith("OK"), szOut);
    }

    // Starts MainApp as the program does, with the TV channels of frequency 21 and 27 and the
    // radio channel 9101 (the source as the scenario's name says), opens the settings window by
    // the settings button and runs the scenario on it.
    public static void RunScenario(string szScenario)
    {
        MainApp app = ShowApp();
        AppDBMgr db = app.m_AppDBMgr;
        // Clears the lists so only the three channels below exist, whatever the start left.
        db.ClearTVChnInfoList();
        db.ClearRDChnInfoList();
        db.AddTVChnInfo(Chn(1, 21, 0, 0, "TV21"));
        db.AddTVChnInfo(Chn(3, 27, 0, 0, "TV27"));
        db.AddRDChnInfo(Chn(9101, 7, 1, 0xE101, "R1"));
        // With both last-tune indexes at 0, SetSource tunes the first channel of its list.
        db.AppSet_Prop.iLastTuneTVChnIndex = 0;
        db.AppSet_Prop.iLastTuneRDChnIndex = 0;
        app.SetSource(szScenario.StartsWith("Radio") ? PVW_SOURCE.PVW_SOURCE_RADIO : PVW_SOURCE.PVW_SOURCE_TV);
        // A scenario whose name starts with "Radio" works on the radio source; Pump waits until
        // the status shows the tuned channel.
        Assert.True(Pump(() => Status(app) == (szScenario.StartsWith("Radio") ? "Ch9101 R1" : "Ch1 TV21")), Status(app));

        ControlPanel.ControlPanel cp = F<ControlPanel.ControlPanel>(app, "ControlBtnPanel");
        // Only one of the short and long settings buttons is shown; the visible one is clicked.
        Button btnSetting = cp.BtnSetting.BtnCtrl.Visible ? cp.BtnSetting.BtnCtrl : cp.BtnSettingLong.BtnCtrl;
        Assert.True(btnSetting.Visible && btnSetting.Enabled);
        btnSetting.PerformClick();
        SettingWndForm dlg = F<SettingWndForm>(app, "m_SettingDlg");
        // The scenario must not act before the window has finished setting itself up.
        Assert.True(Pump(() => dlg.Visible && F<bool>(dlg, "m_bInitDone")));
        // The scenario method must be private static and take (MainApp, SettingWndForm); a
        // misspelled name gives null and a NullReferenceException.
        typeof(SettingsTests).GetMethod(szScenario, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { app, dlg });
        app.UninitDevice(true);
    }

    // Closes the window by its exit button and waits for the owner's delayed close handling.
    private static void CloseSettings(MainApp app, SettingWndForm dlg)
    {
        F<IndvBtnInfo>(dlg, "ExitBtnInfo").BtnCtrl.PerformClick();
        // The owner clears m_SettingDlg when it handles the close; this waits up to 5000 ms for
        // that.
        Assert.True(Pump(() => F<SettingWndForm>(app, "m_SettingDlg") == null, 5000));
    }

    private static AppDBMgr Restarted(MainApp app)
    {
        // A fresh AppDBMgr loading the stored settings shows what was saved, as a restart would,
        // not what is only in memory.
        AppDBMgr db = new AppDBMgr(app);
        Assert.True(db.Load());
        return db;
    }

    [Fact]
    public void TVScan_ListsTheBroadcastsServices_SavedAndTunedAfterClose()
    {
        RunApp("TVScan");
    }

    private static void TVScan(MainApp app, SettingWndForm dlg)
    {
        // the version tab: device name and assembly version
        Assert.Equal(MainApp.Text_MoTV1DR, F<Label>(dlg, "label_ProductName").Text);
        Assert.StartsWith("ver ", F<Label>(dlg, "label_version").Text);
        // the window holds the TV tab's lowest, rightmost box above its status bar
        GroupBox level = F<GroupBox>(dlg, "CNLevel_groupBox");
        // Maps the box's client area through screen coordinates into the window's client
        // coordinates so both compare in one space.
        Rectangle rc = dlg.RectangleToClient(level.RectangleToScreen(level.ClientRectangle));
        Assert.True(rc.Bottom <= F<Control>(dlg, "StatusPanel").Top && rc.Right <= dlg.ClientSize.Width, rc + " in " + dlg.ClientSize);

        // A shorter scan step keeps the full scan within the 60000 ms wait.
        F<System.Windows.Forms.Timer>(dlg, "ScanTVTimer").Interval = 300;
        List<string> dialogs = OnDialog(f => Answer(f, DialogResult.OK));
        F<Button>(dlg, "ScanButton").PerformClick();
        // The click sets the scan flag before returning; the scan itself runs on.
        Assert.True(app.m_bScanInPrgs);
        Table table = F<Table>(dlg, "ChnListTable");
        Assert.True(Pump(() => !app.m_bScanInPrgs && table.TableModel.Rows.Count == 2, 60000), string.Join("|", Rows(table)));
        Assert.Single(dialogs);     // the confirmation, no warning
        Assert.Equal(new[] { "1 TV21", "3 TV27" }, Rows(table));
        // A fresh channel has no iEPG name, shown by the placeholder that ScanResult also checks.
        Assert.Equal("(なし)", table.TableModel.Rows[0].Cells[2].Text);
        // a scan stopped at once on frequency 13, where nothing is received, offers nothing of the last one
        F<Button>(dlg, "ScanButton").PerformClick();
        // The second click stops the scan just started; the dialog it shows is the second one
        // answered.
        F<Button>(dlg, "ScanButton").PerformClick();
        Assert.Equal("チャンネルスキャン結果", dialogs[1]);

        // after the close the first channel is tuned; the list is in the registry
        CloseSettings(app, dlg);
        // The list came from the scan, so the close tunes its first row, remote 1.
        Assert.True(Pump(() => Status(app) == "Ch1 TV21"), Status(app));
        AppDBMgr db = Restarted(app);
        Assert.Equal(2, db.NumTVChannel_Prop);
        // The description is the provider from the broadcast file, so P27 for the channel on
        // frequency 27.
        Assert.Equal("P27", db.GetTVChnInfoByChnIndex(1).szDescription);
    }

    [Fact]
    public void RadioScan_ListsTheNITServices()
    {
        RunApp("RadioScan");
    }

    private static void RadioScan(MainApp app, SettingWndForm dlg)
    {
        // On the radio source the radio tab is selected and the TV scan button is disabled.
        Assert.Equal(1, F<TabControl>(dlg, "tabControl_Src").SelectedIndex);
        Assert.False(F<Button>(dlg, "ScanButton").Enabled);
        F<System.Windows.Forms.Timer>(dlg, "ScanRDTimer").Interval = 200;
        OnDialog(f => Answer(f, DialogResult.OK));
        F<Button>(dlg, "ScanButton_RD").PerformClick();
        Table table = F<Table>(dlg, "ChnListTable_RD");
        Assert.True(Pump(() => !app.m_bScanInPrgs && table.TableModel.Rows.Count == 2, 60000), string.Join("|", Rows(table)));
        // R3 is the broadcast's service on sub-channel 7 marked seg3, added after the seeded R1.
        Assert.Equal(new[] { "9101 R1", "9701 R3" }, Rows(table));
        CHN_INFO ci = app.m_AppDBMgr.GetRDChnInfoByChnIndex(1);
        // Index 1 is R3: frequency 7, sub-channel 7, service 0xE701 and the 3-segment flag from
        // the broadcast file.
        Assert.Equal(new object[] { 7, 7, 0xE701, true }, new object[] { ci.iFreqChn, ci.iSubChn, ci.iServiceID, ci.bIs3Seg });
        CloseSettings(app, dlg);
        Assert.True(Pump(() => Status(app) == "Ch9101 R1"), Status(app));
        Assert.Equal(2, Restarted(app).NumRDChannel_Prop);
    }

    [Fact]
    public void ManualAdd_PreviewThenAddInRemoteOrder()
    {
        RunApp("ManualAdd");
    }

    private static void ManualAdd(MainApp app, SettingWndForm dlg)
    {
        // Removing remote 1 frees frequency 21, and the refresh below puts it back in the manual
        // list.
        app.m_AppDBMgr.RmvTVChnInfoByRmtChn(1);
        // The combo is rebuilt only on request, so a change made straight to the data needs this
        // call.
        Call(dlg, "UpdateManualChnComboBox", true);
        ComboBox combo = F<ComboBox>(dlg, "ManualChn_comboBox");
        Assert.Equal(49, combo.Items.Count);  // 13..62 less 27
        Assert.DoesNotContain(27, combo.Items.Cast<int>());
        combo.SelectedItem = 21;
        Button btnAdd = F<Button>(dlg, "ManualAddChn_button");
        // Tuning a preview disables Add until the tune completes; the status then names the
        // previewed service.
        F<Button>(dlg, "ManualTuneChn_button").PerformClick();
        Assert.False(btnAdd.Enabled);
        Assert.True(Pump(() => btnAdd.Enabled), "Add stays disabled");
        Assert.Contains("TV21", Status(app));
        btnAdd.PerformClick();
        // The new channel comes first, ordered by its remote number 1 before 3.
        Assert.Equal(new[] { "1 TV21", "3 TV27" }, Rows(F<Table>(dlg, "ChnListTable")));
        Assert.DoesNotContain(21, combo.Items.Cast<int>());
        CloseSettings(app, dlg);
        Assert.True(Pump(() => Status(app) == "Ch1 TV21"), Status(app));
    }

    [Fact]
    public void Delete_RemovesTheSelectedChannel_RefusesAScheduledOne()
    {
        RunApp("Delete");
    }

    private static void Delete(MainApp app, SettingWndForm dlg)
    {
        INDV_SCHE_INFO si = new INDV_SCHE_INFO();
        // A pending schedule (next year) on channel index 1, TV27.
        si.szID = "s1"; si.szPrgmTitle = "t"; si.szPrgmSynopsis = ""; si.iSrcType = 0; si.iChnIndex = 1;
        si.iStartDateTime = new int[] { DateTime.Now.Year + 1, 1, 1, 0, 0, 0 };
        app.m_ScheInfoMgr.AddScheInfo(si);
        Table table = F<Table>(dlg, "ChnListTable");
        MenuItem del = F<ContextMenu>(dlg, "m_ChnListMenu").MenuItems[0];
        List<string> dialogs = OnDialog(f => Answer(f, DialogResult.OK));

        // Row 1 is TV27, which the schedule uses: the delete shows one dialog and both channels
        // stay.
        Mouse(table, "OnMouseDown", 1);
        del.PerformClick();
        Assert.Single(dialogs);
        Assert.Equal(2, app.m_AppDBMgr.NumTVChannel_Prop);

        // Deleting row 0 (TV21) compacts the list, so the schedule's channel index moves from 1 to
        // 0.
        Mouse(table, "OnMouseDown", 0);
        del.PerformClick();
        Assert.Equal(new[] { "3 TV27" }, Rows(table));
        Assert.Equal(0, app.m_ScheInfoMgr.GetScheInfo("s1").iChnIndex);
        // The deleted channel's frequency is offered again for manual adding.
        Assert.Contains(21, F<ComboBox>(dlg, "ManualChn_comboBox").Items.Cast<int>());
        CloseSettings(app, dlg);
        // Only TV27 is left, so the close tunes it.
        Assert.True(Pump(() => Status(app) == "Ch3 TV27"), Status(app));
    }

    [Fact]
    public void DoubleClick_TunesTheRow_SignalLabelFollows()
    {
        RunApp("DoubleClick");
    }

    private static void DoubleClick(MainApp app, SettingWndForm dlg)
    {
        Label level = F<Label>(dlg, "CNLevel_Label");
        // The level label follows the tuned channel's signal: 1400 in the broadcast file shows as
        // "14", and 900 as "9" below.
        Assert.True(Pump(() => level.Text == "14"), level.Text);
        Mouse(F<Table>(dlg, "ChnListTable"), "OnMouseDoubleClick", 1);
        Assert.True(Pump(() => Status(app) == "Ch3 TV27"), Status(app));
        // Tuning from the table also stores the row as the last tuned TV channel.
        Assert.Equal(1, app.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex);
        Assert.True(Pump(() => level.Text == "9"), level.Text);
        // The radio level label stays empty while TV is the source.
        Assert.Equal("", F<Label>(dlg, "CNLevel_Label_RD").Text);
    }

    [Fact]
    public void IEPGName_OffersTheAreasNames_ChoiceSaved()
    {
        RunApp("IEPGName");
    }

    private static void IEPGName(MainApp app, SettingWndForm dlg)
    {
        Table table = F<Table>(dlg, "ChnListTable");
        // Opens the editor on row 1 (TV27), column 2, the iEPG name column.
        typeof(Table).GetMethod("StartEditing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { 1, 2, false });
        ComboBox edit = F<ComboBox>(table.ColumnModel.Columns[2].Editor, "m_Combo");
        // "(なし)" and the iEPG names of 東京 / 東京 in the shipped JapanChn.xml
        Assert.Equal(9, edit.Items.Count);
        Assert.Equal("(なし)", edit.Items[0]);
        Assert.Contains("NHK総合", edit.Items.Cast<string>());
        edit.SelectedItem = "NHK総合";
        // Committing the edit saves the name; the wait re-reads the stored settings until it
        // appears.
        typeof(Table).GetMethod("StopEditing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { true });
        Assert.True(Pump(() => Restarted(app).CurrTVChnInfoList_Prop[1].szTVPIName == "NHK総合", 3000));
    }

    [Fact]
    public void ProfileManagerAndSwitch_NamesMaskAndCurrentProfileKept()
    {
        RunApp("Profiles");
    }

    private static void Profiles(MainApp app, SettingWndForm dlg)
    {
        ChnListForm mgr = null;
        // The manager opens modally on the click below, so OnDialog fills it in and closes it from
        // the timer.
        OnDialog(f =>
        {
            ChnListForm m = mgr = (ChnListForm)f;
            F<TextBox>(m, "Name_textBox1").Text = "自宅";
            F<CheckBox>(m, "Select_checkBox2").Checked = true;
            F<TextBox>(m, "Name_textBox2").Text = "実家";
            F<Button>(m, "Close_button").PerformClick();
        });
        // Returns only after the manager has closed.
        F<Button>(dlg, "ManageChnListButton").PerformClick();
        Assert.True(mgr.IsDisposed);    // once closed, or its message boxes' finalizers lay it out with its fonts gone
        ComboBox combo = F<ComboBox>(dlg, "ChnListComboBox");
        Assert.Equal(new[] { "自宅", "実家" }, new[] { combo.Items[0].ToString(), combo.Items[1].ToString() });

        // Selecting the second profile makes it current; its list is empty and the iEPG column is
        // hidden.
        combo.SelectedIndex = 1;
        Assert.Equal(1, app.m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile);
        Assert.Empty(Rows(F<Table>(dlg, "ChnListTable")));
        Assert.False(F<Table>(dlg, "ChnListTable").ColumnModel.Columns[2].Visible);
        combo.SelectedIndex = 0;
        Assert.Equal(new[] { "1 TV21", "3 TV27" }, Rows(F<Table>(dlg, "ChnListTable")));
        CloseSettings(app, dlg);
        AppDBMgr db = Restarted(app);
        // Mask 3 is bits 1 and 2: the first profile and the one checked in the manager.
        Assert.Equal(3, db.AppSet_Prop.iAvailTVProfile);
        Assert.Equal("実家", db.AppSet_Prop.ArrTVChnProfileList[1].szProfileName);
    }

    // ProcessScanResult: TV keeps SDT entries from frequency 13 up and replaces the list, radio
    // takes every NIT service with its sub-channel from the remote number; nothing found warns,
    // Cancel keeps the list.
    [Fact]
    public void ScanResult_ListFromSDTAndNIT()
    {
        RunApp("ScanResult");
    }

    private static SDTChannelInfo Sdt(int iRemokon, int iFreq, string szName)
    {
        SDTChannelInfo s = new SDTChannelInfo();
        // The provider name is "P" plus the channel name, so entry "B" gives "PB".
        s.iRemokonChnNum = iRemokon; s.iFreqChnNum = iFreq; s.strChnName = szName; s.strChnProviderName = "P" + szName;
        return s;
    }

    private static void ScanResult(MainApp app, SettingWndForm dlg)
    {
        AppDBMgr db = app.m_AppDBMgr;
        app.ScanTVChannelAsync(0, 40);      // a frequency with no service: no SDT / NIT of its own
        // Waits out the scan on frequency 40 so its own results don't mix with the lists set
        // below.
        Pump(() => false, 1500);
        DialogResult dr = DialogResult.OK;
        // dr is captured, so changing it below changes the answer to later dialogs.
        List<string> dialogs = OnDialog(f => Answer(f, dr));
        // Each call must raise exactly iCount dialogs.
        Action<int> Process = iCount =>
        {
            int n = dialogs.Count;
            Call(dlg, "ProcessScanResult");
            Assert.Equal(n + iCount, dialogs.Count);
        };

        app.m_SDTChnInfoList.Clear();
        app.m_SDTChnInfoList.Add(Sdt(9, 7, "low"));
        Process(1);                                 // warning only: nothing on 13 or up
        Assert.Equal(2, db.NumTVChannel_Prop);

        // Adds two entries from frequency 13 up; a Cancel answer leaves the stored two channels as
        // they were.
        app.m_SDTChnInfoList.Add(Sdt(4, 40, "A"));
        app.m_SDTChnInfoList.Add(Sdt(12, 13, "B"));
        dr = DialogResult.Cancel;
        Process(1);
        Assert.Equal(2, db.NumTVChannel_Prop);
        dr = DialogResult.OK;
        Process(1);
        // OK replaces the list with A and B in remote order; the frequency-7 entry is dropped.
        Assert.Equal(new[] { "4 A", "12 B" }, Rows(F<Table>(dlg, "ChnListTable")));
        CHN_INFO ci = db.GetTVChnInfoByChnIndex(1);
        // B on frequency 13 is stored with sub-channel and service id 0 and provider PB as
        // description.
        Assert.Equal(new object[] { 13, 0, 0, "PB", "(なし)" }, new object[] { ci.iFreqChn, ci.iSubChn, ci.iServiceID, ci.szDescription, ci.szTVPIName });
        Assert.Equal(2, Restarted(app).NumTVChannel_Prop);

        // Source 1 makes ProcessScanResult read the radio NIT list; an empty one warns and keeps
        // the one radio channel.
        db.AppSet_Prop.iCurrPvwSource = 1;
        app.m_RDNITServiceInfoList.Clear();
        Process(1);
        Assert.Equal(1, db.NumRDChannel_Prop);
        M_NIT_ServiceInfo nit = new M_NIT_ServiceInfo();
        nit.bIs3Seg = true; nit.iFreqChn = 7; nit.iRemokonChnNum = 9702; nit.iServiceID = 0xE702; nit.szServiceName = "R"; nit.szProviderName = "PR";
        app.m_RDNITServiceInfoList.Add(nit);
        // The new list replaces the old: remote 9702 becomes the only radio channel, stored with
        // sub-channel 7.
        Process(1);
        ci = db.GetRDChnInfoByChnIndex(0);
        Assert.Equal(1, db.NumRDChannel_Prop);
        Assert.Equal(new object[] { 9702, 7, 7, 0xE702, true, "R", "PR" }, new object[] { ci.iRemokonChn, ci.iFreqChn, ci.iSubChn, ci.iServiceID, ci.bIs3Seg, ci.szChnName, ci.szDescription });
        Assert.Equal(new[] { "9702 R" }, Rows(F<Table>(dlg, "ChnListTable_RD")));
    }

    // AppDBMgr keeps one channel list per profile and source: add copies (TV drops sub-channel
    // and service id), lookups search below the count, removal compacts, 99 at most.
    [Fact]
    public void AppDBMgr_ChannelListsPerProfile()
    {
        AppDBMgr db = m_Owner.m_AppDBMgr;
        // Sub-channel 3 and service 77 are given to show that TV storage drops them.
        CHN_INFO tv = Chn(5, 25, 3, 77, "T5");
        Assert.True(db.AddTVChnInfo(tv));
        // Changing the caller's object afterwards leaves the stored entry named T5.
        tv.szChnName = "changed";
        Assert.Equal(new object[] { "T5", 0, 0 }, new object[] { db.GetTVChnInfoByChnIndex(0).szChnName, db.GetTVChnInfoByChnIndex(0).iSubChn, db.GetTVChnInfoByChnIndex(0).iServiceID });
        db.AddTVChnInfo(Chn(6, 26, 0, 0, "T6"));
        db.AddRDChnInfo(Chn(9101, 7, 1, 0xE101, "R1"));
        db.AddRDChnInfo(Chn(9201, 7, 2, 0xE201, "R2"));

        Assert.Equal(1, db.GetTVChnIndexByFreqChn(26));
        Assert.Equal(1, db.GetTVChnIndexByRmtChn(6));
        Assert.Equal(-1, db.GetTVChnIndexByRmtChn(0));  // the blank slots past the count
        Assert.Equal(1, db.GetRDChnIndexByServiceID(0xE201));
        Assert.Equal(0, db.GetRDChnIndexByRmtChn(9101));
        Assert.Equal(2, db.GetRDChnInfoByChnIndex(1).iSubChn);
        // Index 2 is past the count of 2, so there is no entry.
        Assert.Null(db.GetTVChnInfoByChnIndex(2));

        // another profile has its own list
        db.AppSet_Prop.iCurrTVChnProfile = 1;
        Assert.Equal(0, db.NumTVChannel_Prop);
        Assert.Equal(-1, db.GetTVChnIndexByRmtChn(5));
        for (int i = 0; i < 99; i++)
            Assert.True(db.AddTVChnInfo(Chn(i + 1, 13, 0, 0, "x")));
        // The 100th add fails because a list holds 99 at most.
        Assert.False(db.AddTVChnInfo(Chn(100, 13, 0, 0, "x")));
        db.AppSet_Prop.iCurrTVChnProfile = 0;
        Assert.Equal(2, db.NumTVChannel_Prop);

        // Removal compacts, so remote 6 moves from index 1 to 0.
        db.RmvTVChnInfoByRmtChn(5);
        Assert.Equal(1, db.NumTVChannel_Prop);
        Assert.Equal(0, db.GetTVChnIndexByRmtChn(6));
        db.RmvRDChnInfoBySvcID(0xE101);
        Assert.Equal("R2", db.GetRDChnInfoByChnIndex(0).szChnName);
        Assert.Equal(-1, db.GetRDChnIndexByServiceID(0xE101));
    }

    // ChnListForm: the boxes follow the profile mask, closing rebuilds the mask from them and
    // saves the names, no box checked warns and keeps the dialog, a reset clears the profile.
    [Fact]
    public void ChnListForm_ProfileMaskRules()
    {
        AppDBMgr db = m_Owner.m_AppDBMgr;
        // Fills default settings before the profile fields are set.
        db.CheckDBValidity();
        // Mask 1|4 marks the first and third profiles; current profile 2 (the third) receives
        // channel T1.
        db.AppSet_Prop.iAvailTVProfile = 1 | 4;
        db.AppSet_Prop.iCurrTVChnProfile = 2;
        db.AddTVChnInfo(Chn(1, 21, 0, 0, "T1"));
        using (ChnListForm form = new ChnListForm(null, m_Owner))
        {
            Call(form, "InitSetting");
            // Boxes 1 and 3 are checked, matching bits 1 and 4.
            Assert.Equal(new[] { true, false, true, false }, new[] { 1, 2, 3, 4 }.Select(i => F<CheckBox>(form, "Select_checkBox" + i).Checked).ToArray());

            List<string> dialogs = OnDialog(f => Answer(f, DialogResult.Yes));
            Call(form, "Clear_button3_Click", null, EventArgs.Empty);  // asks, then clears profile 3
            Assert.Single(dialogs);
            Assert.False(F<CheckBox>(form, "Select_checkBox3").Checked);
            Assert.Equal(1, db.AppSet_Prop.iAvailTVProfile);
            Assert.Equal(0, db.NumTVChannel_Prop);
            // The cleared slot is blank, not just past the count.
            Assert.Equal("", db.CurrTVChnInfoList_Prop[0].szChnName);

            F<CheckBox>(form, "Select_checkBox1").Checked = false;
            Call(form, "Close_button_Click", null, EventArgs.Empty);   // none checked: warning, nothing saved
            Assert.Equal(2, dialogs.Count);
            Assert.Equal(1, db.AppSet_Prop.iAvailTVProfile);

            // Only box 2 is checked now, so the saved mask is 2.
            F<CheckBox>(form, "Select_checkBox2").Checked = true;
            F<TextBox>(form, "Name_textBox2").Text = "実家";
            Call(form, "Close_button_Click", null, EventArgs.Empty);
        }
        // Stops the dialog timers started in this process so they don't keep answering later
        // dialogs.
        s_DialogTimers.ForEach(t => t.Dispose());
        AppDBMgr loaded = new AppDBMgr(m_Owner);
        Assert.True(loaded.Load());
        Assert.Equal(2, loaded.AppSet_Prop.iAvailTVProfile);
        Assert.Equal("実家", loaded.AppSet_Prop.ArrTVChnProfileList[1].szProfileName);
        // The cleared third profile is saved with the default name.
        Assert.Equal("新規プロファイル", loaded.AppSet_Prop.ArrTVChnProfileList[2].szProfileName);
    }
}
