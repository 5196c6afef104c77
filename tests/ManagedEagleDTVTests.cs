/*
 * Drives the tuner wrapper through the same load, open, power-on and tune calls the program makes,
 * against a broadcast file that the constructor writes and then names through EAGLEDTV_BROADCAST.
 * Dispose clears that variable and deletes the folder. Table callbacks registered before tuning
 * collect the service, event and stream entries that each Update call hands over. Notifications
 * posted to a form are read back by a message filter that PumpEvents installs only for the length
 * of one pump.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NS_ManagedEagleDTV;
using Xunit;

namespace Syriren.Tests
{
    // The tuner wrapper over the device stand-in, called as the program calls it, with a broadcast
    // file written here and named by the stand-in's environment variable.
    [Collection("WinForms")]
    public class ManagedEagleDTVTests : IDisposable
    {
        /// <summary>
        /// A folder of its own per test instance, so tests never share a broadcast or recording
        /// file.
        /// </summary>
        private readonly string m_szDir = Path.Combine(Path.GetTempPath(), "eagledtv-" + Guid.NewGuid().ToString("N"));
        private readonly string m_szBroadcast;
        /// <summary>
        /// Counts rewrites so each one gets a write time 10 s later than the one before: the first
        /// gets now, the second now + 10 s.
        /// </summary>
        private int m_iWrites;

        public ManagedEagleDTVTests()
        {
            Directory.CreateDirectory(m_szDir);
            m_szBroadcast = Path.Combine(m_szDir, "Broadcast.xml");
            // The device entry starts present; DeviceEntryGivesTheDeviceType rewrites it with
            // present="0" partway through.
            WriteBroadcast("type=\"0x2010\" present=\"1\" load=\"0\"");
            Environment.SetEnvironmentVariable("EAGLEDTV_BROADCAST", m_szBroadcast);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("EAGLEDTV_BROADCAST", null);
            try { Directory.Delete(m_szDir, true); } catch (IOException) { }
        }

        private void WriteBroadcast(string szDevice)
        {
            // TV21 has video, two audio streams and a programme that started 10 minutes ago and
            // runs 90 minutes; R1 is a radio service on frequency 7, sub-channel 1, with one audio
            // stream and no programme.
            File.WriteAllText(m_szBroadcast, "<broadcast><device " + szDevice + " />"
                + "<service freq=\"21\" remote=\"1\" sid=\"0x0408\" name=\"TV21\" provider=\"P21\" signal=\"1400\" copy=\"2\">"
                + "<video pid=\"0x0111\" width=\"320\" height=\"180\" /><audio pid=\"0x0112\" /><audio pid=\"0x0113\" />"
                + "<programme start=\"-10\" duration=\"90\" title=\"News\" text=\"Today\" /></service>"
                + "<service freq=\"7\" sub=\"1\" remote=\"9101\" sid=\"0xE101\" name=\"R1\" provider=\"PR\" signal=\"1200\" copy=\"0\">"
                + "<audio pid=\"0x0112\" /></service></broadcast>");
            // A new write time, so the stand-in reads the file again.
            File.SetLastWriteTimeUtc(m_szBroadcast, DateTime.UtcNow.AddSeconds(10 * m_iWrites++));
        }

        // Load, open and power on as InitDevice_Part1 and PowerOn do.
        private static ManagedEagleDTV OpenTuner()
        {
            // Each step is asserted, so a failure is reported at the step that failed rather than
            // at a later tune.
            ManagedEagleDTV dtv = new ManagedEagleDTV();
            dtv.LoadEagleDTVLib();
            Assert.Equal(M_Load_EagleDTV_Status.LOAD_DEVICE_SUCCESS, dtv.LoadEagleDTVDev(IntPtr.Zero));
            Assert.Equal(M_EglError.M_EG_NO_ERROR, dtv.OpenEagleDTV(M_EglDeviceMode.M_egldevTuner, null));
            Assert.Equal(0, dtv.PowerOn());
            return dtv;
        }

        // Pumps the window's messages until the events arrive, reading each through GetNotifyEvent.
        private static List<int> PumpEvents(ManagedEagleDTV dtv, Control wnd, Func<List<int>, bool> done)
        {
            List<int> events = new List<int>();
            // The filter appends to the same list that is returned, so the done check sees each
            // event as soon as it is read.
            EventFilter filter = new EventFilter(dtv, events);
            Application.AddMessageFilter(filter);
            // done is tested before each round, so an already met condition returns at once;
            // otherwise the loop gives up after 100 rounds of about 50 ms, roughly 5 s.
            for (int i = 0; i < 100 && !done(events); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Removed so this tuner's filter does not swallow messages meant for a later test.
            Application.RemoveMessageFilter(filter);
            return events;
        }

        private sealed class EventFilter : IMessageFilter
        {
            private readonly ManagedEagleDTV m_Dtv;
            private readonly List<int> m_Events;
            public EventFilter(ManagedEagleDTV dtv, List<int> events) { m_Dtv = dtv; m_Events = events; }
            public bool PreFilterMessage(ref Message m)
            {
                // Only the message number given to SetNotifyWindow is taken; any other message
                // goes on to normal dispatch.
                if (m.Msg != 0x8100) return false;
                M_struct_EventData ed = new M_struct_EventData();
                // A message whose GetNotifyEvent result is non-zero is still consumed but adds no
                // event.
                if (m_Dtv.GetNotifyEvent(m.LParam, ed) == 0) m_Events.Add(ed.iEvent);
                return true;
            }
        }

        [Fact]
        public void TunedChannelGivesTheFilesTables_AndAnEmptyFrequencyFails()
        {
            ManagedEagleDTV dtv = OpenTuner();
            List<M_EPGChannelInfo> sdt = new List<M_EPGChannelInfo>();
            List<M_EPGEventInfo> eit = new List<M_EPGEventInfo>();
            List<M_PMT_ESEventInfo> pmt = new List<M_PMT_ESEventInfo>();
            dtv.SetUpdateSDTNotification(c => sdt.Add(c));
            dtv.SetUpdateEITNotification(e => eit.Add(e));
            dtv.SetUpdatePMTESNotification(es => pmt.Add(es));

            // Frequency 30 has no service in the file, so the tune must fail.
            Assert.NotEqual(M_EglError.M_EG_NO_ERROR, dtv.SetChannel(30));
            Assert.Equal(M_EglError.M_EG_NO_ERROR, dtv.SetChannel(21));
            // The Update calls come after the service ID and StartNoBML; each one runs the
            // callback registered for its table.
            dtv.SetServiceID(new M_struct_ServiceID());
            dtv.StartNoBML();
            dtv.UpdateSDT(new M_struct_EventData());
            dtv.UpdateEIT(new M_struct_EventData());
            dtv.UpdatePMT(new M_struct_EventData());

            M_EPGChannelInfo chn = Assert.Single(sdt);
            Assert.Equal(new object[] { 1, 21, "TV21", "P21" }, new object[] { chn.iRemokonChnNum, chn.iFreqChnNum, chn.name, chn.provider });
            M_EPGEventInfo ev = Assert.Single(eit);
            // startTime is [sec, min, hour, day, month, year], so the indices run backwards into
            // the DateTime constructor.
            DateTime start = new DateTime(ev.startTime[5], ev.startTime[4], ev.startTime[3], ev.startTime[2], ev.startTime[1], ev.startTime[0]);
            // The programme's start="-10" places it 10 minutes before load; the upper bound leaves
            // room for the time the test takes.
            Assert.InRange((DateTime.Now - start).TotalMinutes, 10, 12);
            // duration is [sec, min, hour], so 90 minutes arrives as 30 minutes and 1 hour.
            Assert.Equal(new object[] { "News", "Today", 0x0408, (short)30, (short)1 }, new object[] { ev.name, ev.text, ev.iServiceID, ev.duration[1], ev.duration[2] });
            // One entry per stream in file order, each carrying the service's copy value 2.
            Assert.Equal(new[] { "0x0408 2 M_PT_VIDEO 0x0111", "0x0408 2 M_PT_AUDIO 0x0112", "0x0408 2 M_PT_AUDIO 0x0113" },
                pmt.ConvertAll(es => string.Format("0x{0:X4} {1} {2} 0x{3:X4}", es.iServiceID, es.iCopyGenStatus, es.ptPIDType, es.iPID)));
            // The sensitivity is the service's signal attribute, 1400.
            Assert.Equal(1400, dtv.GetSensitivity());
        }

        [Fact]
        public void DeviceEntryGivesTheDeviceType_AndItsAbsence()
        {
            ManagedEagleDTV dtv = new ManagedEagleDTV();
            M_struct_DeviceInfo info = new M_struct_DeviceInfo();
            // Answered before the library is loaded.
            dtv.GetCurrInstalledProduct(info);
            Assert.Equal((M_DeviceType)0x2010, info.dtDevType);
            dtv.LoadEagleDTVLib();
            dtv.LoadEagleDTVDev(IntPtr.Zero);
            Assert.Equal((M_DeviceType)0x2010, dtv.IsDeviceExist());

            // The same tuner must see the rewrite, which relies on the later write time set in
            // WriteBroadcast.
            WriteBroadcast("type=\"0x2010\" present=\"0\" load=\"0\"");
            Assert.Equal(M_DeviceType.M_DEV_TYPE_UNKNOWN, dtv.IsDeviceExist());
            dtv.GetCurrInstalledProduct(info);
            Assert.Equal(M_DeviceType.M_DEV_TYPE_UNKNOWN, info.dtDevType);
        }

        [Fact]
        public void RecordingPlaysBackWithItsDurationToTheEnd()
        {
            string szFile = Path.Combine(m_szDir, "Ch1.ts");
            ManagedEagleDTV dtv = OpenTuner();
            dtv.SetChannel(21);
            dtv.Start();
            dtv.Record(szFile);
            Thread.Sleep(700);
            dtv.Stop();
            // The recording must be a whole multiple of 188 bytes.
            Assert.Equal(0, new FileInfo(szFile).Length % 188);

            using (Form wnd = new Form())
            {
                dtv.SetNotifyWindow(wnd.Handle, 0x8100u);
                // The same tuner is reopened in file mode on the recording it just made.
                Assert.Equal(M_EglError.M_EG_NO_ERROR, dtv.OpenEagleDTV(M_EglDeviceMode.M_egldevFile, szFile));
                uint iDuration = dtv.GetDuration();
                // The bounds bracket the 700 ms the recording ran, with slack on both sides.
                Assert.InRange(iDuration, 600u, 1500u);
                dtv.SetRate(2.0);
                Assert.Equal(0, dtv.Start());
                List<int> events = PumpEvents(dtv, wnd, ev => ev.Contains(0x800A));
                Assert.Contains(0x800A, events);
                // At the end event the position equals the full duration.
                Assert.Equal(iDuration, dtv.GetPosition());
            }
        }

        [Fact]
        public void EventsComeBackInTheOrderSent()
        {
            ManagedEagleDTV dtv = OpenTuner();
            using (Form wnd = new Form())
            {
                dtv.SetNotifyWindow(wnd.Handle, 0x8100u);
                // Frequency 7, sub-channel 1 is the radio service R1.
                Assert.Equal(M_EglError.M_EG_NO_ERROR, dtv.SetChannel(7, 1, false));
                dtv.SetVolume(0);
                dtv.Start();
                List<int> events = PumpEvents(dtv, wnd, ev => ev.Count >= 5);
                // Only the first five events are compared; further ones may follow before Stop.
                Assert.Equal(new[] { 0x800B, 0x800D, 0x800E, 0x800C, 0x801E }, events.GetRange(0, 5).ToArray());
                dtv.Stop();
            }
        }
    }
}
