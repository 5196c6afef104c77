/*
 * Stand-in (stubs/EagleDTV): the transport-stream files of the tuner device stand-in. TSWriter
 * writes what Record captures - 188-byte packets with a PAT, a PMT (service id, copy-control
 * descriptor, elementary streams) and a PCR that runs with the recording's clock; TSInfo reads
 * such a file back for playback (service, streams, copy control, duration from the PCRs).
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace NS_ManagedEagleDTV
{
    /// <summary>
    /// Packets, PAT and PMT follow the ISO/IEC 13818-1 transport-stream layout, but unlike a
    /// tuner's recording of a real broadcast, the file holds no audio or video. Each stream's PID
    /// carries only filler packets.
    /// </summary>
    internal sealed class TSWriter : IDisposable
    {
        public const int PMT_PID = 0x1FC8;
        private const byte STREAM_TYPE_VIDEO = 0x1B, STREAM_TYPE_AUDIO = 0x0F;

        private readonly FileStream m_File;
        private readonly BroadcastService m_Service;
        private readonly int m_iPCRPID;
        private readonly Dictionary<int, int> m_Counters = new Dictionary<int, int>();
        private readonly Stopwatch m_Clock = Stopwatch.StartNew();
        private int m_iTick;

        public TSWriter(string szPath, BroadcastService svc)
        {
            m_Service = svc;
            BroadcastStream pcr = svc.FirstStream(true) ?? svc.FirstStream(false);
            m_iPCRPID = pcr != null ? pcr.iPID : PMT_PID;
            m_File = new FileStream(szPath, FileMode.Create, FileAccess.Write, FileShare.Read);
        }

        // One tick: PAT and PMT every tenth tick, a PCR of the elapsed time, one packet per stream.
        public void WriteTick()
        {
            lock (m_File)
            {
                if (!m_File.CanWrite) return;
                if (m_iTick++ % 10 == 0)
                {
                    WriteSection(0, Pat());
                    WriteSection(PMT_PID, Pmt());
                }
                // The PCR comes from this writer's Stopwatch at 90 kHz, not from the broadcaster's
                // clock, and its 27 MHz extension is always zero. For example, 2,000 ms elapsed
                // gives a base of 180,000.
                WritePCR((long)m_Clock.ElapsedMilliseconds * 90);
                foreach (BroadcastStream es in m_Service.Streams)
                {
                    byte[] pkt = Header(es.iPID, false, 0x10);
                    // The payload is a pattern of the tick count plus the byte offset, not PES
                    // data from a broadcast.
                    for (int i = 4; i < 188; i++) pkt[i] = (byte)(m_iTick + i);
                    m_File.Write(pkt, 0, 188);
                }
            }
        }

        public void Dispose()
        {
            lock (m_File)
            {
                if (m_File.CanWrite) WritePCR((long)m_Clock.ElapsedMilliseconds * 90);
                m_File.Dispose();
            }
        }

        private byte[] Pat()
        {
            List<byte> s = new List<byte> { 0x00, 0, 0, (byte)(m_Service.iTSID >> 8), (byte)m_Service.iTSID, 0xC1, 0, 0 };
            s.AddRange(new byte[] { (byte)(m_Service.iServiceID >> 8), (byte)m_Service.iServiceID, (byte)(0xE0 | PMT_PID >> 8), (byte)(PMT_PID & 0xFF) });
            return Finish(s);
        }

        private byte[] Pmt()
        {
            List<byte> s = new List<byte> { 0x02, 0, 0, (byte)(m_Service.iServiceID >> 8), (byte)m_Service.iServiceID, 0xC1, 0, 0 };
            s.AddRange(new byte[] { (byte)(0xE0 | m_iPCRPID >> 8), (byte)m_iPCRPID, 0xF0, 3 });
            // digital copy control descriptor: the copy-control value in the two top bits.
            s.AddRange(new byte[] { 0xC1, 1, (byte)((m_Service.iCopy & 3) << 6 | 0x0F) });
            foreach (BroadcastStream es in m_Service.Streams)
            {
                s.AddRange(new byte[] { es.bVideo ? STREAM_TYPE_VIDEO : STREAM_TYPE_AUDIO, (byte)(0xE0 | es.iPID >> 8), (byte)es.iPID, 0xF0, 0 });
            }
            return Finish(s);
        }

        // Fills in the section length and appends the CRC.
        private static byte[] Finish(List<byte> s)
        {
            int iLen = s.Count - 3 + 4;
            s[1] = (byte)(0xB0 | iLen >> 8);
            s[2] = (byte)iLen;
            uint crc = Crc32(s);
            s.AddRange(new byte[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc });
            return s.ToArray();
        }

        private static uint Crc32(List<byte> data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= (uint)b << 24;
                for (int i = 0; i < 8; i++) crc = (crc & 0x80000000) != 0 ? (crc << 1) ^ 0x04C11DB7 : crc << 1;
            }
            return crc;
        }

        private void WriteSection(int iPID, byte[] section)
        {
            byte[] pkt = Header(iPID, true, 0x10);
            pkt[4] = 0;
            for (int i = 5; i < 188; i++) pkt[i] = 0xFF;
            Array.Copy(section, 0, pkt, 5, section.Length);
            m_File.Write(pkt, 0, 188);
        }

        private void WritePCR(long lBase)
        {
            byte[] pkt = Header(m_iPCRPID, false, 0x20);
            pkt[4] = 183;
            pkt[5] = 0x10;
            pkt[6] = (byte)(lBase >> 25);
            pkt[7] = (byte)(lBase >> 17);
            pkt[8] = (byte)(lBase >> 9);
            pkt[9] = (byte)(lBase >> 1);
            pkt[10] = (byte)((lBase & 1) << 7 | 0x7E);
            pkt[11] = 0;
            for (int i = 12; i < 188; i++) pkt[i] = 0xFF;
            m_File.Write(pkt, 0, 188);
        }

        // The continuity counter counts only packets that carry a payload.
        private byte[] Header(int iPID, bool bStart, int iAdaptation)
        {
            int cc;
            m_Counters.TryGetValue(iPID, out cc);
            if ((iAdaptation & 0x10) != 0) m_Counters[iPID] = (cc + 1) & 0x0F;
            byte[] pkt = new byte[188];
            pkt[0] = 0x47;
            pkt[1] = (byte)((bStart ? 0x40 : 0) | iPID >> 8);
            pkt[2] = (byte)iPID;
            pkt[3] = (byte)(iAdaptation | cc);
            return pkt;
        }
    }

    internal sealed class TSInfo
    {
        public int iServiceID = -1, iCopy, iPCRPID = -1;
        public readonly List<BroadcastStream> Streams = new List<BroadcastStream>();
        public uint iDurationMS;

        // null when the file has no PAT and PMT.
        public static TSInfo Read(string szPath)
        {
            TSInfo info = new TSInfo();
            int iPMTPID = -1;
            long lFirst = -1, lLast = -1;
            byte[] pkt = new byte[188];
            using (FileStream fs = new FileStream(szPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                while (fs.Read(pkt, 0, 188) == 188)
                {
                    if (pkt[0] != 0x47) return null;
                    int iPID = (pkt[1] & 0x1F) << 8 | pkt[2];
                    bool bStart = (pkt[1] & 0x40) != 0;
                    int iPayload = 4;
                    if ((pkt[3] & 0x20) != 0)
                    {
                        iPayload = 5 + pkt[4];
                        if (iPID == info.iPCRPID && pkt[4] >= 7 && (pkt[5] & 0x10) != 0)
                        {
                            long lBase = (long)pkt[6] << 25 | (long)pkt[7] << 17 | (long)pkt[8] << 9 | (long)pkt[9] << 1 | (long)(pkt[10] >> 7);
                            if (lFirst < 0) lFirst = lBase;
                            lLast = lBase;
                        }
                    }
                    if (!bStart || (pkt[3] & 0x10) == 0 || iPayload >= 188) continue;
                    int s = iPayload + 1 + pkt[iPayload];
                    if (iPID == 0 && pkt[s] == 0x00 && iPMTPID < 0)
                    {
                        info.iServiceID = pkt[s + 8] << 8 | pkt[s + 9];
                        iPMTPID = (pkt[s + 10] & 0x1F) << 8 | pkt[s + 11];
                    }
                    else if (iPID == iPMTPID && pkt[s] == 0x02 && info.iPCRPID < 0)
                    {
                        info.ReadPmt(pkt, s);
                    }
                }
            }
            if (info.iPCRPID < 0) return null;
            if (lFirst >= 0) info.iDurationMS = (uint)((lLast - lFirst) / 90);
            return info;
        }

        private void ReadPmt(byte[] pkt, int s)
        {
            int iEnd = s + 3 + ((pkt[s + 1] & 0x0F) << 8 | pkt[s + 2]) - 4;
            iPCRPID = (pkt[s + 8] & 0x1F) << 8 | pkt[s + 9];
            int iInfoLen = (pkt[s + 10] & 0x0F) << 8 | pkt[s + 11];
            for (int d = s + 12; d < s + 12 + iInfoLen; d += 2 + pkt[d + 1])
            {
                if (pkt[d] == 0xC1) iCopy = pkt[d + 2] >> 6;
            }
            for (int e = s + 12 + iInfoLen; e < iEnd; e += 5 + ((pkt[e + 3] & 0x0F) << 8 | pkt[e + 4]))
            {
                Streams.Add(new BroadcastStream { bVideo = pkt[e] == 0x1B, iPID = (pkt[e + 1] & 0x1F) << 8 | pkt[e + 2] });
            }
        }
    }
}
