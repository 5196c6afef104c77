/*
 * Keeps the list of recordings in memory and mirrors it to an XML file whose path comes from
 * MainApp.RecInfoFileName. RECORD_INFO holds the list in an ArrayList and exposes it as an array
 * property so that XmlSerializer can write and read it. INDV_RECORD_INFO and INDV_CHN_INFO
 * describe one recording and its channel. Load fills the list from the file. The add and delete
 * methods change the list under MainApp's m_RecordInfoAccessLock and rewrite the whole file after
 * each change.
 */
using System;
using System.Collections.Generic;
using System.Collections; // ArrayList や IEnumerable を使うから
using System.Xml.Serialization;
using System.IO;

namespace Syriren
{
    public class INDV_RECORD_INFO
    {
        [XmlElement("szFileName")]
        public string szFileName;               // 録画ファイル名（"140624121847.ts"などのファイル名のみ）

        [XmlElement("lFileSizeByte")]
        public long lFileSizeByte = 0; // 録画後ファイルサイズ

        /// <summary>
        /// XmlElement on an array writes each value as its own iStartDatetime element with no
        /// wrapper, giving six elements in field order.
        /// </summary>
        [XmlElement("iStartDatetime")]
        public int[] iStartDateTime = new int[6]; // 録画開始日時 ( 年,月,日,時,分,秒 )

        [XmlElement("iRecDurSec")]
        public long lRecDurSec = 0; // 録画時間（秒）

        [XmlElement("IndvChnInfo")]
        public INDV_CHN_INFO riRecChnInfo = new INDV_CHN_INFO();  // チャンネル情報

        // ■以下はEPG情報が取れなかった場合に入る可能性がある
        [XmlElement("szPrgmTitle")]
        public string szPrgmTitle;              // 番組タイトル

        [XmlElement("szPrgmSynopsis")]
        public string szPrgmSynopsis;           // 番組概要
    }
    public class INDV_CHN_INFO
    {
        [XmlElement("iRemokonChn")]
        public int iRemokonChn = 0; // 受信機へのチャネル設定値
        [XmlElement("iFreqChn")]
        public int iFreqChn = 0; // チャンネル番号
        [XmlElement("iServiceID")]
        public int iServiceID = 0; // サービスID
        [XmlElement("szChnName")]
        public string szChnName;        // チャンネル名
        [XmlElement("szDescription")]
        public string szDescription;    // チャンネル詳細
    }
    [XmlRoot("RecInfo")]
    public class RECORD_INFO
    {
        ArrayList m_RecInfoList;
        public RECORD_INFO()
        {
            m_RecInfoList = new ArrayList();
        }
        /// <summary>
        /// XmlSerializer reads this property when saving and sets it when loading. Each get returns
        /// a new array, so writing into that array does not change the list, although the items
        /// themselves are shared. Assigning null leaves the list as it is.
        /// </summary>
        [XmlElement("RecInfoItems")]
        public INDV_RECORD_INFO[] RecInfoItems
        {
            get
            {
                INDV_RECORD_INFO[] ri = new INDV_RECORD_INFO[m_RecInfoList.Count];
                m_RecInfoList.CopyTo(ri);
                return ri;
            }
            set
            {
                if (value == null) return;
                m_RecInfoList.Clear();
                foreach (INDV_RECORD_INFO r in value)
                    m_RecInfoList.Add(r);
            }
        }
        public void AddRecordInfo(INDV_RECORD_INFO recinfo)
        {
            m_RecInfoList.Add(recinfo);
        }
        public void DeleteRecordInfo(INDV_RECORD_INFO recinfo)
        {
            // Only the first item with the same szFileName is removed. The break also ends the
            // foreach before the ArrayList enumerator sees the change, which would otherwise
            // throw.
            foreach (INDV_RECORD_INFO ri in m_RecInfoList)
            {
                if (ri.szFileName == recinfo.szFileName)
                {
                    m_RecInfoList.Remove(ri);
                    break;
                }
            }
        }
        public void ClearRecordInfo()
        {
            m_RecInfoList.Clear();
        }
    }
    public class RecInfoMgr
    {
        private MainApp m_Parent;
        private RECORD_INFO m_RecInfo = new RECORD_INFO();
        public INDV_RECORD_INFO[] RecordInfoList
        {
            get { return m_RecInfo.RecInfoItems; }
        }
        public RecInfoMgr(MainApp parent)
        {
            m_Parent = parent;
        }
        public bool Load()
        {
            // 録画情報ファイルが無い場合は空データを作成する
            while (true)
            {
                // A missing file is first written from the current in-memory list, which is empty
                // on a new RecInfoMgr; if it cannot be written, Load returns false.
                if (System.IO.File.Exists(m_Parent.RecInfoFileName) == false && Save() == false) return false;

                TextReader r = null;
                try
                {
                    XmlSerializer xs = new XmlSerializer(typeof(RECORD_INFO));
                    r = new StreamReader(m_Parent.RecInfoFileName); // 無いときは例外出る
                    m_RecInfo = (RECORD_INFO)xs.Deserialize(r);
                }
                catch
                {
                    // A file that cannot be opened or parsed is deleted and the loop starts over.
                    // The file is then rewritten from the unchanged in-memory list and read again,
                    // so Load returns true only after a read succeeds.
                    if (r != null) r.Close();
                    File.Delete(m_Parent.RecInfoFileName);
                    continue;
                }
                finally
                {
                    if (r != null) r.Close();
                }

                // XMLファイルからデータ取得できたら抜ける
                break;
            }


            return true;
        }
        public bool Save()
        {
            TextWriter w = null;
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(RECORD_INFO));
                w = new StreamWriter(m_Parent.RecInfoFileName);
                xs.Serialize(w, m_RecInfo);
            }
            catch
            {
                // Any failure to open or write the file returns false and leaves m_RecInfo
                // unchanged.
                return false;
            }
            finally
            {
                if (w != null) w.Close();
            }
            return true;
        }
        public void ClearRecordInfoList()
        {
            // Changes only the in-memory list, without taking the lock and without saving; the
            // file keeps the old entries until the next Save.
            m_RecInfo.ClearRecordInfo();
        }
        public bool AddRecordInfo(INDV_RECORD_INFO recinfo)
        {
            lock (m_Parent.m_RecordInfoAccessLock)
            {
                m_RecInfo.AddRecordInfo(recinfo);
                return Save();
            }
        }
        public bool DeleteRecordInfo(INDV_RECORD_INFO recinfo)
        {
            lock (m_Parent.m_RecordInfoAccessLock)
            {
                m_RecInfo.DeleteRecordInfo(recinfo);
                return Save();
            }
        }
    }
}
