/*
 * The application's settings record that AppDBMgr loads from and saves to the registry. The
 * initial values are the first-start settings: CheckDBValidity writes them into a new registry
 * tree and Load reads them back.
 */
using System;

namespace Syriren
{
    public class APP_SETTING
    {
        // 画面位置 (負の値なら Load 後に画面中央へ)
        public int iCurAppX = -1;
        public int iCurAppY = -1;
        public int iDisplayDmsType = (int)APP_DIMENSION_STATE.APP_DMS_ALL_OPEN;
        // 有効プロファイル (bit n = プロファイル n+1)
        public int iAvailTVProfile = 1;
        public int iAvailRDProfile = 1;
        public int iCurrTVChnProfile = 0;
        public int iCurrRDChnProfile = 0;
        // 音量 1..10
        public int iCurrVolume = 5;
        public int iCurrPvwSource = (int)PVW_SOURCE.PVW_SOURCE_TV;
        public bool bMute = false;
        public int iDeviceMode = (int)NS_ManagedEagleDTV.M_EglDeviceMode.M_egldevTuner;
        public int iLastTuneTVChnIndex = 0;
        public int iLastTuneRDChnIndex = 0;
        // 録画ファイル保存先 ("" なら AppDBMgr がドキュメントフォルダにする)
        public string szRecordPath = "";
        public string szChnInfoProfileName = "新規プロファイル";
        public string szCurrTVPIPref = "東京";
        public string szCurrTVPICity = "東京";
        public CHN_PROFILE[] ArrTVChnProfileList = NewProfileList();
        public CHN_PROFILE[] ArrRDChnProfileList = NewProfileList();

        private static CHN_PROFILE[] NewProfileList()
        {
            CHN_PROFILE[] list = new CHN_PROFILE[10];
            for (int i = 0; i < list.Length; ++i)
            {
                list[i] = new CHN_PROFILE();
            }
            return list;
        }
    }
}
