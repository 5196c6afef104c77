/*
 * One channel profile: a name, the prefecture and area used for iEPG names, and 99 channel slots
 * of which the first iChnInfoCount are in use.
 */
using System;

namespace Syriren
{
    public class CHN_PROFILE
    {
        public int iChnInfoCount = 0;
        public string szProfileName = "新規プロファイル";
        public string szTVPIPref = "東京";
        public string szTVPICity = "東京";
        public CHN_INFO[] ArrChnInfoList = new CHN_INFO[99];

        public CHN_PROFILE()
        {
            for (int i = 0; i < ArrChnInfoList.Length; ++i)
            {
                ArrChnInfoList[i] = new CHN_INFO();
            }
        }
    }
}
