/*
 * Stand-in (stubs/EagleDTV): reads the broadcast file that the tuner device stand-in receives -
 * the device entry and the services with their streams and programmes (format described at the
 * top of Broadcast.xml). The file beside the program is used unless the environment variable
 * EAGLEDTV_BROADCAST names another one. A file is read again when it changes on disk.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace NS_ManagedEagleDTV
{
    internal sealed class BroadcastFile
    {
        public const string ENV_VAR = "EAGLEDTV_BROADCAST";

        public int iDeviceType;
        public bool bPresent;
        public int iLoadStatus;
        public readonly List<BroadcastService> Services = new List<BroadcastService>();

        private static readonly Dictionary<string, KeyValuePair<DateTime, BroadcastFile>> s_Cache = new Dictionary<string, KeyValuePair<DateTime, BroadcastFile>>();

        public static string DefaultPath
        {
            get
            {
                string szPath = Environment.GetEnvironmentVariable(ENV_VAR);
                if (!string.IsNullOrEmpty(szPath)) return szPath;
                return Path.Combine(Path.GetDirectoryName(typeof(BroadcastFile).Assembly.Location), "Broadcast.xml");
            }
        }

        // null when the file is missing or unreadable.
        public static BroadcastFile Read(string szPath)
        {
            if (szPath == null || !File.Exists(szPath)) return null;
            DateTime dtWrite = File.GetLastWriteTimeUtc(szPath);
            lock (s_Cache)
            {
                KeyValuePair<DateTime, BroadcastFile> cached;
                if (s_Cache.TryGetValue(szPath, out cached) && cached.Key == dtWrite) return cached.Value;
                BroadcastFile file;
                try { file = Parse(szPath); }
                catch (XmlException) { return null; }
                catch (IOException) { return null; }
                s_Cache[szPath] = new KeyValuePair<DateTime, BroadcastFile>(dtWrite, file);
                return file;
            }
        }

        private static BroadcastFile Parse(string szPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(szPath);
            // Programme times count from the moment the file is read, to the whole minute.
            DateTime dtNow = DateTime.Now;
            dtNow = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute, 0);
            BroadcastFile file = new BroadcastFile();
            XmlElement dev = doc.DocumentElement["device"];
            if (dev != null)
            {
                file.iDeviceType = Num(dev, "type");
                file.bPresent = Num(dev, "present") != 0;
                file.iLoadStatus = Num(dev, "load");
            }
            foreach (XmlElement el in doc.DocumentElement.GetElementsByTagName("service"))
            {
                BroadcastService svc = new BroadcastService();
                svc.iFreqChn = Num(el, "freq");
                svc.iSubChn = Num(el, "sub");
                svc.b3Seg = Num(el, "seg3") != 0;
                svc.iRemokonChn = Num(el, "remote");
                svc.iServiceID = Num(el, "sid");
                svc.iTSID = Num(el, "tsid");
                svc.iONID = Num(el, "onid");
                svc.szName = el.GetAttribute("name");
                svc.szProvider = el.GetAttribute("provider");
                svc.iSignal = Num(el, "signal");
                svc.iCopy = Num(el, "copy");
                svc.iBMLError = Num(el, "bmlerror");
                foreach (XmlElement es in el.ChildNodes.Elements())
                {
                    if (es.Name == "video")
                    {
                        svc.Streams.Add(new BroadcastStream { iPID = Num(es, "pid"), bVideo = true, iWidth = Num(es, "width"), iHeight = Num(es, "height") });
                    }
                    else if (es.Name == "audio")
                    {
                        svc.Streams.Add(new BroadcastStream { iPID = Num(es, "pid") });
                    }
                    else if (es.Name == "programme")
                    {
                        svc.Programmes.Add(new BroadcastProgramme
                        {
                            iID = svc.Programmes.Count + 1,
                            dtStart = dtNow.AddMinutes(Num(es, "start")),
                            iDurationMin = Num(es, "duration"),
                            szTitle = es.GetAttribute("title"),
                            szText = es.GetAttribute("text"),
                        });
                    }
                }
                file.Services.Add(svc);
            }
            return file;
        }

        // Decimal, negative or 0x-prefixed hexadecimal; a missing attribute is 0.
        private static int Num(XmlElement el, string szName)
        {
            string s = el.GetAttribute(szName).Trim();
            if (s.Length == 0) return 0;
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) return int.Parse(s.Substring(2), NumberStyles.HexNumber);
            return int.Parse(s, CultureInfo.InvariantCulture);
        }
    }

    internal static class XmlNodeListExtensions
    {
        public static IEnumerable<XmlElement> Elements(this XmlNodeList list)
        {
            foreach (XmlNode node in list) { XmlElement el = node as XmlElement; if (el != null) yield return el; }
        }
    }

    internal sealed class BroadcastService
    {
        public int iFreqChn, iSubChn, iRemokonChn, iServiceID, iTSID, iONID, iSignal, iCopy, iBMLError;
        public bool b3Seg;
        public string szName, szProvider;
        public readonly List<BroadcastStream> Streams = new List<BroadcastStream>();
        public readonly List<BroadcastProgramme> Programmes = new List<BroadcastProgramme>();

        // TV is on frequency channels 13-62, radio below (channel 7, sub-channels 1-8).
        public bool IsRadio { get { return iFreqChn < 13; } }

        public BroadcastStream FirstStream(bool bVideo)
        {
            foreach (BroadcastStream es in Streams) if (es.bVideo == bVideo) return es;
            return null;
        }
    }

    internal sealed class BroadcastStream
    {
        public int iPID, iWidth, iHeight;
        public bool bVideo;
    }

    internal sealed class BroadcastProgramme
    {
        public int iID, iDurationMin;
        public DateTime dtStart;
        public string szTitle, szText;
    }
}
