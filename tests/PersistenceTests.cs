/*
 * Checks that the settings, schedule, recording-list and channel-table managers give back after a
 * reload what they were given. The fixture builds an owner without running its constructor and
 * gives it only the locks and the AppDBMgr the managers read. The registry tree is deleted both
 * before and after each test, and the record path points at a new temp folder. Reloaded stands for
 * a restart: a new AppDBMgr that checks the stored tree before loading it.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xunit;

namespace Syriren.Tests
{
    // The managers keep HKCU\Software\DALBELIO\Syriren (Mono's per-user store); each test starts
    // from no tree and deletes it afterwards.
    [Collection("Registry")]
    public class PersistenceTests : IDisposable
    {
        readonly string m_Dir = Path.Combine(Path.GetTempPath(), "h5rec_" + Guid.NewGuid().ToString("N"));
        readonly MainApp m_Owner;

        public PersistenceTests()
        {
            // The managers use only these members of their owner; its constructor would start the device.
            m_Owner = (MainApp)FormatterServices.GetUninitializedObject(typeof(MainApp));
            // Keeps a finalizer from running on an object whose constructor never ran.
            GC.SuppressFinalize(m_Owner);
            m_Owner.m_RecordInfoAccessLock = new object();
            m_Owner.m_ScheInfoAccessLock = new object();
            m_Owner.m_AppDBMgr = new AppDBMgr(m_Owner);
            // Deleted first, so each test starts from no tree even if an earlier run left one.
            m_Owner.m_AppDBMgr.DeleteAppRegistry();
            Directory.CreateDirectory(m_Dir);
            m_Owner.m_AppDBMgr.AppSet_Prop.szRecordPath = m_Dir + "/";
        }

        public void Dispose()
        {
            m_Owner.m_AppDBMgr.DeleteAppRegistry();
            Directory.Delete(m_Dir, true);
        }

        static CHN_INFO Chn(int iRmt, string szName)
        {
            CHN_INFO ci = new CHN_INFO();
            ci.iRemokonChn = iRmt;
            // The frequency follows from the remote number: remote 1 gives 21, remote 2 gives 22.
            ci.iFreqChn = 20 + iRmt;
            ci.szChnName = szName;
            return ci;
        }

        static AppDBMgr Reloaded(MainApp owner)
        {
            AppDBMgr db = new AppDBMgr(owner);
            // The check runs before Load; as AppDBMgr_RebuildsATreeOfAnotherVersion shows, a tree
            // with a different iDBVer comes back with no channels.
            db.CheckDBValidity();
            Assert.True(db.Load());
            return db;
        }

        [Fact]
        public void AppDBMgr_CreatesLoadsAndSavesTheTree()
        {
            AppDBMgr db = Reloaded(m_Owner);
            // A first load of a fresh tree gives one TV profile and no channels.
            Assert.Equal(1, db.AppSet_Prop.iAvailTVProfile);
            Assert.Equal(0, db.NumTVChannel_Prop);

            db.AddTVChnInfo(Chn(1, "A"));
            db.AddTVChnInfo(Chn(2, "B"));
            db.AppSet_Prop.iCurrVolume = 7;
            Assert.True(db.Save());
            db = Reloaded(m_Owner);
            Assert.Equal(7, db.AppSet_Prop.iCurrVolume);
            // Remote 2 was added second, so it sits at index 1.
            Assert.Equal(1, db.GetTVChnIndexByRmtChn(2));

            // a removed channel stays removed after a restart, also in the slots past the count
            db.RmvTVChnInfoByRmtChn(1);
            Assert.True(db.Save());
            db = Reloaded(m_Owner);
            // After the removal "B" moves to index 0, and slot 1 past the count reads an empty
            // name.
            Assert.Equal(1, db.NumTVChannel_Prop);
            Assert.Equal("B", db.GetTVChnInfoByChnIndex(0).szChnName);
            Assert.Equal("", db.CurrTVChnInfoList_Prop[1].szChnName);
        }

        [Fact]
        public void AppDBMgr_RebuildsATreeOfAnotherVersion()
        {
            AppDBMgr db = Reloaded(m_Owner);
            db.AddTVChnInfo(Chn(1, "A"));
            db.Save();
            // The version value is written straight into the stored tree so that the next reload
            // sees a version other than its own.
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\DALBELIO\Syriren", true))
                key.SetValue("iDBVer", 6);
            Assert.Equal(0, Reloaded(m_Owner).NumTVChannel_Prop);
        }

        [Fact]
        public void ScheInfoMgr_KeepsAddedModifiedAndDeletedSchedules()
        {
            ScheInfoMgr mgr = new ScheInfoMgr(m_Owner);
            Assert.True(mgr.Load());
            foreach (string szID in new[] { "a", "b", "c" })
            {
                INDV_SCHE_INFO si = new INDV_SCHE_INFO();
                si.szID = szID;
                si.szPrgmTitle = "title " + szID;
                si.szPrgmSynopsis = "";
                si.iStartDateTime = new int[] { 2026, 12, 24, 21, 0, 0 };
                mgr.AddScheInfo(si);
            }
            INDV_SCHE_INFO b = mgr.GetScheInfo("b");
            b.szPrgmTitle = "changed";
            mgr.ModifyScheInfo(b);
            mgr.DeleteScheInfo("a");
            INDV_SCHE_INFO c = mgr.GetScheInfo("c");
            c.iStatusFlag = 6;
            // UpdateScheStatus alone must persist the new flag.
            mgr.UpdateScheStatus(c);

            ScheInfoMgr loaded = new ScheInfoMgr(m_Owner);
            Assert.True(loaded.Load());
            // Of the three added, "a" was deleted, so two remain.
            Assert.Equal(2, loaded.ScheInfoList.Length);
            Assert.Null(loaded.GetScheInfo("a"));
            Assert.Equal("changed", loaded.GetScheInfo("b").szPrgmTitle);
            Assert.Equal(new int[] { 2026, 12, 24, 21, 0, 0 }, loaded.GetScheInfo("b").iStartDateTime);
            Assert.Equal(6, loaded.GetScheInfo("c").iStatusFlag);
        }

        [Fact]
        public async Task RecInfoMgr_AddsAndDeletesEntriesInRecInfoXml()
        {
            RecInfoMgr mgr = new RecInfoMgr(m_Owner);
            Assert.True(mgr.Load());
            foreach (string szFile in new[] { "Ch1_20261224_210000.ts", "Ch2_20261224_220000.ts" })
            {
                INDV_RECORD_INFO ri = new INDV_RECORD_INFO();
                ri.szFileName = szFile;
                mgr.AddRecordInfo(ri);
            }
            INDV_RECORD_INFO del = new INDV_RECORD_INFO();
            del.szFileName = "Ch1_20261224_210000.ts";
            // A record holding only the file name is enough to find and delete the entry.
            mgr.DeleteRecordInfo(del);

            RecInfoMgr loaded = new RecInfoMgr(m_Owner);
            Assert.True(loaded.Load());
            Assert.Single(loaded.RecordInfoList);
            Assert.Equal("Ch2_20261224_220000.ts", loaded.RecordInfoList[0].szFileName);

            // a record folder that cannot be written makes Load return instead of looping
            m_Owner.m_AppDBMgr.AppSet_Prop.szRecordPath = m_Dir + "/missing/";
            // Run on another task with a 10 s limit, so a Load that never returns fails the test
            // instead of hanging it.
            Task<bool> load = Task.Run(() => new RecInfoMgr(m_Owner).Load());
            Assert.Same(load, await Task.WhenAny(load, Task.Delay(10000)));
            Assert.False(await load);
        }

        [Fact]
        public void TVPIXMLNavMgr_AnswersItsQueriesOnAChannelTable()
        {
            string szXml = Path.Combine(m_Dir, "JapanChn.xml");
            // Two prefectures; the first has two cities, and the same station name appears in both
            // prefectures under different frequencies.
            File.WriteAllText(szXml,
                "<ChnNameDB><Pref PrefName='東京'><City CityName='東京'>" +
                "<Chn FreqChn='27' TVPI='NHK総合'>NHK総合</Chn><Chn FreqChn='25' TVPI='日本テレビ'>日テレ</Chn></City>" +
                "<City CityName='八王子'><Chn FreqChn='20' TVPI='TOKYO MX'>MX</Chn></City></Pref>" +
                "<Pref PrefName='大阪'><City CityName='大阪'><Chn FreqChn='24' TVPI='NHK総合'>NHK総合</Chn></City></Pref></ChnNameDB>");
            TVPIXMLNavMgr nav = new TVPIXMLNavMgr();
            string[] prefs, cities;
            int[] chns;
            TVPIInfo info;

            Assert.True(nav.GetPrefectures(out prefs, szXml));
            Assert.Equal(new[] { "東京", "大阪" }, prefs);
            Assert.True(nav.GetCities("東京", out cities, szXml));
            Assert.Equal(new[] { "東京", "八王子" }, cities);
            Assert.True(nav.GetAvailChannels("東京", out chns, szXml));
            // Only the first city's channels, 27 and 25, come back in file order; the second
            // city's 20 does not.
            Assert.Equal(new[] { 27, 25 }, chns);
            QueryTVPIInfo q = new QueryTVPIInfo();
            q.iFreqChn = 25; q.szPref = "東京"; q.szCity = "東京";
            Assert.True(nav.GetTVPIInfo(q, out info, szXml));
            // The TVPI attribute gives szTVPIName and the element text gives szChnName.
            Assert.Equal("日本テレビ", info.szTVPIName);
            Assert.Equal("日テレ", info.szChnName);

            q.szPref = "大阪";
            // The city is still the first prefecture's, which the second prefecture does not have,
            // so the query fails.
            Assert.False(nav.GetTVPIInfo(q, out info, szXml));
            Assert.False(nav.GetCities("北海道", out cities, szXml));
            // A missing file makes the query return false rather than throw.
            Assert.False(nav.GetPrefectures(out prefs, Path.Combine(m_Dir, "none.xml")));
        }
    }
}
