/*
 * Reads a channel table XML laid out as ChnNameDB, Pref (PrefName), City (CityName) and Chn
 * (FreqChn, TVPI, with the channel name as text). It fills choices step by step: all regions, then
 * the areas of one region, then the frequency channels receivable in one area, and finally the
 * name and TVPI string of one channel. Each call opens and parses the file again, so calls share
 * no state and may come in any order. QueryTVPIInfo carries the three keys the last step needs,
 * and TVPIInfo carries its result. Every method returns false when nothing matches or when
 * loading, querying or converting throws.
 */
using System;

using System.Windows.Forms;
using System.Xml.XPath;


namespace Syriren
{
    //要検索データ
    public class QueryTVPIInfo
    {
        public int iFreqChn;
        public string szPref = "";
        public string szCity = "";
    }
    /// <summary>
    /// 検索データ
    /// </summary>
    public class TVPIInfo
    {
        public int iFreqChn;
        public string szChnName = "";
        public string szTVPIName = "";
    }
    /// <summary>
    /// TVPIのXMLファイルよりテレビ番組ガイダンスに必要な文字列/数値をロード
    /// </summary>
    public class TVPIXMLNavMgr
    {
        /// <summary>
        /// 対象である方面を示す国内の領域を取得する
        /// </summary>
        /// <param name="szResultPrefectures"></param>
        ///  /// <param name="szXMLFilePath">Xmlファイルのパス</param>
        /// <returns></returns>
        public bool GetPrefectures(out string[] szResultPrefectures,
                            string szXMLFilePath)
        {
            // (TVPIの都道府県情報)
            szResultPrefectures = null;
            try
            {
                XPathDocument xpath = new XPathDocument(szXMLFilePath);
                XPathNavigator navigator = xpath.CreateNavigator();
                
                //XML内の属性情報を取得する
                String szQuery = "//@PrefName";

                //XMLからクエリを実行して、各値に対してセッティングを行なう
                XPathNodeIterator iterator = navigator.Select(szQuery);

                if (iterator.Count == 0)
                {
                    return false;
                }

                // 要素を宣言する
                szResultPrefectures = new string[iterator.Count];

                // 配列への格納作業
                int iCount = 0;
                // Values are stored in document order. Count is read before the loop, so the array
                // is sized exactly; for example, three Pref elements give a three-slot array.
                while (iterator.MoveNext())
                {
                    szResultPrefectures[iCount] = iterator.Current.Value;
                    iCount++;
                }

            }
            catch
            {
                // A missing or malformed file lands here, and the method returns false.
                return false;
            }

            return true;
        }
        /// <summary>
        /// 対象である方面を示す国内の領域内のエリアを取得する
        /// </summary>
        /// <param name="szWhatPref">エリア</param>
        /// <param name="szResultCities">エリア</param>
        ///  <param name="szXMLFilePath">Xmlファイルのパス</param>
        /// <returns></returns>
        public bool GetCities(string szWhatPref,
                             out string[] szResultCities,
                             string szXMLFilePath)
        {
            szResultCities = null;

            //ChnNameDB/Pref/@PrefName 都道府県
            //ChnNameDB/Pref/City/@CityName　自治体・・・
            try
            {
                XPathDocument xpath = new XPathDocument(szXMLFilePath);
                XPathNavigator navigator = xpath.CreateNavigator();
 
                // Selects City elements whose parent carries the given PrefName; for example, a
                // Pref with PrefName 'A' and two City children yields those two. The region name
                // is placed into the query inside single quotes.
                string szQuery = 
                    "//City[../@PrefName='" + szWhatPref + "'] ";

                XPathNodeIterator iterator = navigator.Select(szQuery);
                if (iterator.Count == 0)
                {
                    return false;
                }

                szResultCities = new string[iterator.Count];

                int iCount = 0;
                // 登録件数内を走査して、それぞれの場所に対して入力作業を行なう
                while (iterator.MoveNext())
                {
                    // The area name comes from the CityName attribute of each matched element; a
                    // City without that attribute gives an empty string.
                    szResultCities[iCount] = iterator.Current.GetAttribute("CityName", "");  
                    iCount++;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 対象である方面を示す国内の領域内のエリア内で受信可能なチャンネル一覧を取得する
        /// </summary>
        /// <param name="szWhatCity">受信可能なチャンネル一覧</param>
        /// <param name="iFreqChns">受信可能なチャンネル一覧</param>
        ///  <param name="szXMLFilePath">Xmlファイルのパス</param>
        /// <returns>Success:true,False:fales</returns>
        public bool GetAvailChannels(string szWhatCity,
                            out int[] iFreqChns, string szXMLFilePath)
        {
            iFreqChns = null;
            try
            {
                XPathDocument xpath = new XPathDocument(szXMLFilePath);
                XPathNavigator navigator = xpath.CreateNavigator();
            //XML内の属性情報を取得する
            string szQuery =
          "/ChnNameDB/Pref/City[@CityName='" + szWhatCity + "']/Chn/@FreqChn ";

    
                //XMLからクエリを実行して、各値に対してセッティングを行なう
            XPathNodeIterator iterator = navigator.Select(szQuery);

                // The path matches a City by CityName under any Pref, so an area name that appears
                // in two regions returns the channels of both.
                if (iterator.Count == 0)
                {
                    return false;
                }

                iFreqChns = new int[iterator.Count];
                
                int iCount = 0;

                while (iterator.MoveNext())
                {
                     // The FreqChn text is parsed as an integer; a non-numeric value throws
                     // FormatException, and the method returns false.
                     iFreqChns[iCount] = System.Convert.ToInt32(iterator.Current.Value);
                iCount++;
                }

            }
            catch
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// TVPIのXMLファイルよりTVPI文字列と変換テーブル用文字列を取得する
        /// </summary>
        /// <param name="QueryItem">TVPI検索用データ</param>
        /// <param name="tiItem">このメソッドで格納するItem</param>
        ///  <param name="szXMLFilePath">Xmlファイルのパス</param>
        /// <returns></returns>
        public bool GetTVPIInfo(QueryTVPIInfo QueryItem,
                    out TVPIInfo tiItem, string szXMLFilePath)
        {
            // tiItem is created before the query, so callers get a non-null object with default
            // fields even when false is returned.
            tiItem = new TVPIInfo();

            try
            {
                // ChnNameDB/Pref/@PrefName 都道府県
                // ChnNameDB/Pref/City/@CityName　自治体・・・
                // ChnNameDB/Pref/City/Chn/@FreqChn　受信可能周波数
                // ChnNameDB/Pref/City/Chn/@TVPI　TVPI
                // ChnNameDB/Pref/City/Chn/内容　チャンネル名

                XPathDocument xpath = new XPathDocument(szXMLFilePath);
                XPathNavigator navigator = xpath.CreateNavigator();

                // All three keys must match along one Pref, City and Chn path. iFreqChn is turned
                // into text with ToString, so the match is on the attribute string: 13 matches
                // FreqChn='13' but not '013'.
                string szQuery =
                    "/ChnNameDB/Pref[@PrefName='" + QueryItem.szPref +
                    "']/City[@CityName='" + QueryItem.szCity
                    + "']/Chn[@FreqChn='" + QueryItem.iFreqChn.ToString()
                    + "']";

                XPathNodeIterator iterator = navigator.Select(szQuery);
                if (iterator.Count == 0)
                {
                    return false;
                }
                // If several Chn elements match, each pass overwrites tiItem, so the last match in
                // document order is returned.
                while (iterator.MoveNext())
                {
                    tiItem.iFreqChn =
                        System.Convert.ToInt32(iterator.Current.GetAttribute("FreqChn", ""));
                    tiItem.szTVPIName =
                        iterator.Current.GetAttribute("TVPI", "");
                    // Value is the concatenated text of the Chn element and any child elements,
                    // and it is used as the channel name.
                    tiItem.szChnName = iterator.Current.Value;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
