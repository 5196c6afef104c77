using System;
using System.Reflection;
using System.Runtime.Serialization;
using Syriren;
using Xunit;

public class ScheduleTests
{
    static INDV_SCHE_INFO Sche(string szID, DateTime dtStart, int iFreqFlag, long lDurMin)
    {
        INDV_SCHE_INFO si = new INDV_SCHE_INFO();
        si.szID = szID;
        si.iStartDateTime = new int[] { dtStart.Year, dtStart.Month, dtStart.Day, dtStart.Hour, dtStart.Minute, 0 };
        si.iFreqFlag = iFreqFlag;
        si.lIntendedDurMin = lDurMin;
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
}
