/*
 * One stored channel of a TV or radio profile.
 */
using System;

namespace Syriren
{
    public class CHN_INFO
    {
        public bool bIs3Seg = false;
        public int iRemokonChn = 0;     // リモコン番号
        public int iFreqChn = 0;        // 周波数チャンネル
        public int iSubChn = 0;         // ラジオのサブチャンネル (TV は 0)
        public int iServiceID = 0;      // ラジオのサービスID (TV は 0)
        public string szChnName = "";
        public string szTVPIName = "";  // iEPG 放送局名 ("(なし)" = なし)
        public string szDescription = "";
    }
}
