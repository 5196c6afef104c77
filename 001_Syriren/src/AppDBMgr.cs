/*
 * Keeps the application's settings in one in-memory APP_SETTING record and mirrors it to a key
 * tree under HKCU\Software. The tree has a General key of scalar values, plus TVChn and RDChn keys
 * that each hold ten ChannelProfileNN keys with ninety-nine ChnInfoNN keys apiece. CheckDBValidity
 * must run first: if the tree is missing or its stored iDBVer differs, it deletes the tree and
 * Create rebuilds it from the current values with blank channel slots. Load then fills m_AppSet
 * and moves an off-screen window position back on screen, and Save writes the record back into
 * keys that must already exist. The channel methods act only on the current TV or radio profile,
 * chosen by iCurrTVChnProfile and iCurrRDChnProfile.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Microsoft.Win32;

namespace Syriren
{
    public class AppDBMgr
	{
		#region メンバ変数

		/// <summary>
		/// Owning form; used only by AutoSetValues to get the window size for the stored display
		/// type.
		/// </summary>
		MainApp m_Parent = null;

		/// <summary>
		/// Single settings record that Load fills, Save and Create write, and every property and
		/// channel method below reads or changes.
		/// </summary>
		APP_SETTING m_AppSet = new APP_SETTING();

		// TUNE_INFO.iTuneType の値 (0 = チャンネルインデックス)
		public readonly int CHNID_FREQUENCY_CH = 1;
		public readonly int CHNID_REMOKON_NO = 2;

		#endregion

		
		#region プロパティ

        public APP_SETTING AppSet_Prop
        {
            get
            {
                // 録画ファイル保存先
                if (m_AppSet.szRecordPath == null || m_AppSet.szRecordPath.Length == 0)
                {
                    // When szRecordPath is null or empty, the getter sets it to the user's
                    // Personal (Documents) folder and adds a trailing backslash if absent, e.g.
                    // C:\Docs becomes C:\Docs\, so callers can append a file name directly.
                    m_AppSet.szRecordPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                    if (m_AppSet.szRecordPath[m_AppSet.szRecordPath.Length - 1] != '\\')
                    {
                        m_AppSet.szRecordPath += '\\';
                    }
                }

                return m_AppSet;
            }

            set
            {
                m_AppSet = value;
            }
        }

        /// <summary>
        /// Returns the current TV profile's channel array itself, not a copy, so writes to its
        /// elements change m_AppSet; iCurrTVChnProfile must be a valid index into the ten profiles.
        /// </summary>
        public CHN_INFO[] CurrTVChnInfoList_Prop
        {
            get
            {
                return m_AppSet.ArrTVChnProfileList[m_AppSet.iCurrTVChnProfile].ArrChnInfoList;
            }

            set
            { 
                m_AppSet.ArrTVChnProfileList[m_AppSet.iCurrTVChnProfile].ArrChnInfoList = value;
            }
        }

        /// <summary>
        /// Radio counterpart of CurrTVChnInfoList_Prop, selected by iCurrRDChnProfile.
        /// </summary>
        public CHN_INFO[] CurrRDChnInfoList_Prop
        {
            get
            {
                return m_AppSet.ArrRDChnProfileList[m_AppSet.iCurrRDChnProfile].ArrChnInfoList;
            }

            set
            {
                m_AppSet.ArrRDChnProfileList[m_AppSet.iCurrRDChnProfile].ArrChnInfoList = value;
            }
        }

        /// <summary>
        /// Number of used slots in the current TV profile; slots 0 to count-1 hold channels, and
        /// the add, remove and lookup methods treat it as the list length.
        /// </summary>
        public int NumTVChannel_Prop
        {
            get
            {
                return m_AppSet.ArrTVChnProfileList[m_AppSet.iCurrTVChnProfile].iChnInfoCount;
            }
            set 
            {
                m_AppSet.ArrTVChnProfileList[m_AppSet.iCurrTVChnProfile].iChnInfoCount = value;
            }
        }

        /// <summary>
        /// Radio counterpart: the used-slot count of the current radio profile.
        /// </summary>
        public int NumRDChannel_Prop
        {
            get
            {
                return m_AppSet.ArrRDChnProfileList[m_AppSet.iCurrRDChnProfile].iChnInfoCount;
            }
            set
            {
                m_AppSet.ArrRDChnProfileList[m_AppSet.iCurrRDChnProfile].iChnInfoCount = value;
            }
        }

		#endregion

        #region コンストラクタ

        /// <summary>
        /// Only stores the owner; no registry access happens until CheckDBValidity, Load or Save is
        /// called.
        /// </summary>
        public AppDBMgr(MainApp parent)
        {
            m_Parent = parent;
        }

        #endregion

        #region public 関数 (テレビチャンネル情報)

        /// <summary>
        /// Blanks all 99 slots of the current TV profile in place and sets the count to 0; the slot
        /// objects stay, so references held elsewhere see the blank values.
        /// </summary>
        public void ClearTVChnInfoList()
        {
            for (int i = 0; i < 99; ++i)
            {
                this.CurrTVChnInfoList_Prop[i].bIs3Seg = false;
                this.CurrTVChnInfoList_Prop[i].iFreqChn = 0;
                this.CurrTVChnInfoList_Prop[i].iRemokonChn = 0;
                this.CurrTVChnInfoList_Prop[i].szChnName = "";
                this.CurrTVChnInfoList_Prop[i].szDescription = "";
                this.CurrTVChnInfoList_Prop[i].szTVPIName = "";
            }

            this.NumTVChannel_Prop = 0;
        }

        /// <summary>
        /// Radio version of ClearTVChnInfoList, with the same in-place blanking of all 99 slots.
        /// </summary>
        public void ClearRDChnInfoList()
        {
            for (int i = 0; i < 99; ++i)
            {
                this.CurrRDChnInfoList_Prop[i].bIs3Seg = false;
                this.CurrRDChnInfoList_Prop[i].iFreqChn = 0;
                this.CurrRDChnInfoList_Prop[i].iRemokonChn = 0;
                this.CurrRDChnInfoList_Prop[i].szChnName = "";
                this.CurrRDChnInfoList_Prop[i].szDescription = "";
                this.CurrRDChnInfoList_Prop[i].szTVPIName = "";
            }

            this.NumRDChannel_Prop = 0;
        }

        /// <summary>
        /// Appends a copy of chninfo at index NumTVChannel_Prop and then increments the count; e.g.
        /// with 3 channels it writes slot 3 and the count becomes 4. Once 99 channels are held it
        /// returns false and changes nothing. A stored TV entry always gets iSubChn and iServiceID
        /// of 0, whatever chninfo holds.
        /// </summary>
        public bool AddTVChnInfo(CHN_INFO chninfo)
        { 
            if (this.NumTVChannel_Prop < 99)
            {
                // A fresh object goes into the slot, so the caller's chninfo is never shared with
                // the list.
                CurrTVChnInfoList_Prop[this.NumTVChannel_Prop] = new CHN_INFO();
                CurrTVChnInfoList_Prop[this.NumTVChannel_Prop].bIs3Seg = chninfo.bIs3Seg;
                CurrTVChnInfoList_Prop[this.NumTVChannel_Prop].iRemokonChn = chninfo.iRemokonChn;
                CurrTVChnInfoList_Prop[this.NumTVChannel_Prop].iFreqChn = chninfo.iFreqChn;
                CurrTVChnInfoList_Prop[this.NumTVChannel_Prop].iSubChn = 0;
                CurrTVChnInfoList_Prop[this.NumTVChannel_Prop].iServiceID = 0;
                CurrTVChnInfoList_Prop[this.NumTVChannel_Prop].szChnName = chninfo.szChnName;
                CurrTVChnInfoList_Prop[this.NumTVChannel_Prop].szTVPIName = chninfo.szTVPIName;
                CurrTVChnInfoList_Prop[this.NumTVChannel_Prop].szDescription = chninfo.szDescription;

                ++this.NumTVChannel_Prop;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Like AddTVChnInfo but keeps the caller's iSubChn and iServiceID, which the radio lookup
        /// and removal by service ID rely on.
        /// </summary>
        public bool AddRDChnInfo(CHN_INFO chninfo)
        { 
            if (this.NumRDChannel_Prop < 99)
            {
                CurrRDChnInfoList_Prop[this.NumRDChannel_Prop] = new CHN_INFO();
                CurrRDChnInfoList_Prop[this.NumRDChannel_Prop].bIs3Seg = chninfo.bIs3Seg;
                CurrRDChnInfoList_Prop[this.NumRDChannel_Prop].iRemokonChn = chninfo.iRemokonChn;
                CurrRDChnInfoList_Prop[this.NumRDChannel_Prop].iFreqChn = chninfo.iFreqChn;
                CurrRDChnInfoList_Prop[this.NumRDChannel_Prop].iSubChn = chninfo.iSubChn;
                CurrRDChnInfoList_Prop[this.NumRDChannel_Prop].iServiceID = chninfo.iServiceID;
                CurrRDChnInfoList_Prop[this.NumRDChannel_Prop].szChnName = chninfo.szChnName;
                CurrRDChnInfoList_Prop[this.NumRDChannel_Prop].szTVPIName = chninfo.szTVPIName;
                CurrRDChnInfoList_Prop[this.NumRDChannel_Prop].szDescription = chninfo.szDescription;

                ++this.NumRDChannel_Prop;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes every TV entry whose remote channel equals iRmtChn and keeps the others in
        /// order; e.g. remote channels [1, 3, 1, 5] with iRmtChn 1 leave [3, 5] and a count of 2.
        /// With no match, the same entries remain, rebuilt as new objects.
        /// </summary>
        public void RmvTVChnInfoByRmtChn(int iRmtChn)
        { 
            CHN_INFO[] tmp = new CHN_INFO[99];
            int iTmpChn = 0;
            
            for (int i = 0; i < this.NumTVChannel_Prop; ++i)
            {
                if (this.CurrTVChnInfoList_Prop[i].iRemokonChn != iRmtChn)
                {
                    CHN_INFO chninfo = new CHN_INFO();
                    chninfo.bIs3Seg = this.CurrTVChnInfoList_Prop[i].bIs3Seg;
                    chninfo.iFreqChn = this.CurrTVChnInfoList_Prop[i].iFreqChn;
                    chninfo.iRemokonChn = this.CurrTVChnInfoList_Prop[i].iRemokonChn;
                    chninfo.szChnName = this.CurrTVChnInfoList_Prop[i].szChnName;
                    chninfo.szDescription = this.CurrTVChnInfoList_Prop[i].szDescription;
                    chninfo.szTVPIName = this.CurrTVChnInfoList_Prop[i].szTVPIName;

                    tmp[iTmpChn] = chninfo;
                    iTmpChn++;
                }
            }

            // Clearing must come before the copy: it blanks slot objects in place, so running it
            // afterwards would wipe the survivors just copied in.
            this.ClearTVChnInfoList();
            // Only the first iTmpChn slots receive the new objects; the remaining slots keep the
            // blanked objects left by the clear.
            Array.Copy(tmp, this.CurrTVChnInfoList_Prop, iTmpChn);
            this.NumTVChannel_Prop = iTmpChn;
        }

        /// <summary>
        /// Radio version of RmvTVChnInfoByRmtChn; it matches on iServiceID and copies every field,
        /// including iSubChn and iServiceID.
        /// </summary>
        public void RmvRDChnInfoBySvcID(int iSvcID)
        { 
            CHN_INFO[] tmp = new CHN_INFO[99];
            int iTmpChn = 0;
            
            for (int i = 0; i < this.NumRDChannel_Prop; ++i)
            {
                if (this.CurrRDChnInfoList_Prop[i].iServiceID != iSvcID)
                {
                    CHN_INFO chninfo = new CHN_INFO();
                    chninfo.bIs3Seg = this.CurrRDChnInfoList_Prop[i].bIs3Seg;
                    chninfo.iFreqChn = this.CurrRDChnInfoList_Prop[i].iFreqChn;
                    chninfo.iSubChn = this.CurrRDChnInfoList_Prop[i].iSubChn;
                    chninfo.iServiceID = this.CurrRDChnInfoList_Prop[i].iServiceID;
                    chninfo.iRemokonChn = this.CurrRDChnInfoList_Prop[i].iRemokonChn;
                    chninfo.szChnName = this.CurrRDChnInfoList_Prop[i].szChnName;
                    chninfo.szDescription = this.CurrRDChnInfoList_Prop[i].szDescription;
                    chninfo.szTVPIName = this.CurrRDChnInfoList_Prop[i].szTVPIName;

                    tmp[iTmpChn] = chninfo;
                    iTmpChn++;
                }
            }

            this.ClearRDChnInfoList();

            Array.Copy(tmp, this.CurrRDChnInfoList_Prop, iTmpChn);

            this.NumRDChannel_Prop = iTmpChn;
        }

        /// <summary>
        /// Linear search over the used slots only; returns the first index whose frequency channel
        /// matches, or -1. Later duplicates are never found.
        /// </summary>
        public int GetTVChnIndexByFreqChn(int iFreqChn)
        { 
            for (int i = 0; i < this.NumTVChannel_Prop; i++)
            {
                if (this.CurrTVChnInfoList_Prop[i].iFreqChn == iFreqChn)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Same first-match search for radio, keyed by service ID; returns -1 when absent.
        /// </summary>
        public int GetRDChnIndexByServiceID(int iServiceID)
        { 
            for (int i = 0; i < this.NumRDChannel_Prop; i++)
            {
                if (this.CurrRDChnInfoList_Prop[i].iServiceID == iServiceID)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the first TV index with this remote-control channel, or -1; only slots below the
        /// count are checked.
        /// </summary>
        public int GetTVChnIndexByRmtChn(int iRmtChn)
        {
            for (int i = 0; i < this.NumTVChannel_Prop; i++)
            {
                if (this.CurrTVChnInfoList_Prop[i].iRemokonChn == iRmtChn)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Radio equivalent of GetTVChnIndexByRmtChn.
        /// </summary>
        public int GetRDChnIndexByRmtChn(int iRmtChn)
        {
            for (int i = 0; i < this.NumRDChannel_Prop; i++)
            {
                if (this.CurrRDChnInfoList_Prop[i].iRemokonChn == iRmtChn)
                {
                    return i;
                }
            }

            return -1;
        }


        /// <summary>
        /// Returns the stored object, not a copy, or null when the list is null or i lies outside 0
        /// to count-1, so a -1 from the index lookups can be passed in directly.
        /// </summary>
        public CHN_INFO GetTVChnInfoByChnIndex(int i)
        {
            if (this.CurrTVChnInfoList_Prop == null)
            {
                return null;
            }

            if (i < 0 || i >= this.NumTVChannel_Prop)
            {
                return null;
            }

            return this.CurrTVChnInfoList_Prop[i];
        }

        /// <summary>
        /// Radio equivalent, with the same null results.
        /// </summary>
        public CHN_INFO GetRDChnInfoByChnIndex(int i)
        {
            if (this.CurrRDChnInfoList_Prop == null)
            {
                return null;
            }

            if (i < 0 || i >= this.NumRDChannel_Prop)
            {
                return null;
            }

            return this.CurrRDChnInfoList_Prop[i];
        }

        #endregion

        #region private 関数

        /// <summary>
        /// Returns true (treat as stale) unless the app key exists and holds an iDBVer equal to 7,
        /// the value Create writes; the two must change together.
        /// </summary>
        private bool IsRegDBVerDiff()
        { 
            bool bRet = true;

            RegistryKey regSftware = Registry.CurrentUser.OpenSubKey("Software", false);

            if (regSftware != null)
            {
                RegistryKey regDALBELIO = regSftware.OpenSubKey("DALBELIO");

                if (regDALBELIO == null)
                {
                    regSftware.Close();
                    return bRet;
                }

                RegistryKey regSyriren = regDALBELIO.OpenSubKey("Syriren");

                if (regSyriren == null)
                {
                    regDALBELIO.Close();
                    regSftware.Close();
                    return bRet;
                }

                try
                {
                    // A missing value makes GetValue return null and the cast throw, as does a
                    // non-integer value; the catch leaves bRet true, so either case counts as a
                    // different version.
                    int iVer = (int)regSyriren.GetValue("iDBVer");

                    // バージョン比較
                    if (iVer == 7)
                    {
                        bRet = false;
                    }
                }
                catch
                { 
                    
                }

                regSyriren.Close();
                regDALBELIO.Close();
                regSftware.Close();
            }

            return bRet;
        }

        private bool IsRegLocExist()
        {
            // Returns true only when Software, the app key, General, TVChn and RDChn can all be
            // opened. The profile and channel loops open and close ChannelProfile01–10 and
            // ChnInfo01–99 and stop at the first missing one, but a gap there does not change the
            // result.
            bool bRet = false;

            RegistryKey regSftware = Registry.CurrentUser.OpenSubKey("Software", false);

            if (regSftware != null)
            {
                RegistryKey regDALBELIO = regSftware.OpenSubKey("DALBELIO");

                if (regDALBELIO == null)
                {
                    regSftware.Close();
                    return bRet;
                }

                RegistryKey regSyriren = regDALBELIO.OpenSubKey("Syriren");

                if (regSyriren == null)
                {
                    regDALBELIO.Close();
                    regSftware.Close();
                    return bRet;
                }

                RegistryKey regGen = regSyriren.OpenSubKey("General");

                if (regGen == null)
                {
                    regSftware.Close();
                    regDALBELIO.Close();
                    regSyriren.Close();
                    return bRet;
                }
                regGen.Close();

                RegistryKey regTV = regSyriren.OpenSubKey("TVChn");

                if (regTV == null)
                {
                    regSftware.Close();
                    regDALBELIO.Close();
                    regSyriren.Close();
                    return bRet;
                }

                for (int i = 0; i < 10; ++i)
                { 
                    StringBuilder szProfile = new StringBuilder();
                    // {1:00} pads to two digits: i = 0 gives ChannelProfile01, and j = 98 below
                    // gives ChnInfo99. Create, Load and Save build the same names.
                    szProfile.AppendFormat("{0}{1:00}", "ChannelProfile", i + 1);

                    RegistryKey reg = regTV.OpenSubKey(szProfile.ToString());

                    if (reg == null)
                    {
                        break;
                    }

                    for (int j = 0; j < 99; ++j)
                    {
                        StringBuilder szChn = new StringBuilder();
                        szChn.AppendFormat("{0}{1:00}", "ChnInfo", j + 1);

                        RegistryKey reg1 = reg.OpenSubKey(szChn.ToString());

                        if (reg1 == null)
                        {
                            break;
                        }
                        reg1.Close();
                    }

                    reg.Close();
                }
                regTV.Close();

                RegistryKey regRD = regSyriren.OpenSubKey("RDChn");

                if (regRD == null)
                {
                    regSftware.Close();
                    regDALBELIO.Close();
                    regSyriren.Close();
                    return bRet;
                }

                for (int i = 0; i < 10; ++i)
                {
                    StringBuilder szProfile = new StringBuilder();
                    szProfile.AppendFormat("{0}{1:00}", "ChannelProfile", i + 1);

                    RegistryKey reg = regRD.OpenSubKey(szProfile.ToString());

                    if (reg == null)
                    {
                        break;
                    }

                    for (int j = 0; j < 99; ++j)
                    {
                        StringBuilder szChn = new StringBuilder();
                        szChn.AppendFormat("{0}{1:00}", "ChnInfo", j + 1);

                        RegistryKey reg1 = reg.OpenSubKey(szChn.ToString());

                        if (reg1 == null)
                        {
                            break;
                        }

                        reg1.Close();
                    }

                    reg.Close();
                }
                regRD.Close();

                regSyriren.Close();
                regDALBELIO.Close();
                regSftware.Close();

                bRet = true;
            }

            return bRet;
        }
	  
        #endregion

		#region public 関数 (DB操作)

		// 削除
		public bool DeleteAppRegistry()
		{ 
			// Removes the whole app key tree with its values. Returns false when the parent key is
			// missing or deletion throws, which DeleteSubKeyTree does when the key does not exist,
			// as on a first run.
			bool bRet = false;

			RegistryKey regSftware = Registry.CurrentUser.OpenSubKey("Software", true);

			if (regSftware != null)
			{
				RegistryKey regDALBELIO = regSftware.OpenSubKey("DALBELIO", true);

				if (regDALBELIO == null)
				{
					regSftware.Close();
					return bRet;
				}

				try
				{
					regDALBELIO.DeleteSubKeyTree("Syriren");
				}
				catch
				{
					return bRet;
				}
				finally
				{
					regDALBELIO.Close();
					regSftware.Close();
				}

				bRet = true;
			}

			return bRet;
		}

		// 新規作成
		private bool Create()
		{ 
			// Builds the full tree: CreateSubKey opens existing keys and makes missing ones.
			// General takes the current m_AppSet values, and each of the 10 TV and 10 radio
			// profiles gets 99 blank channel keys, 1980 channel keys in all. Returns false if any
			// level cannot be made.
			bool bRet = false;

			RegistryKey regSftware = Registry.CurrentUser.OpenSubKey("Software", true);
			
			if (regSftware == null)
			{
				return bRet;
			}

			RegistryKey regDALBELIO = regSftware.CreateSubKey("DALBELIO");

			if (regDALBELIO == null)
			{
				regSftware.Close();
				return bRet;
			}

			RegistryKey regSyriren = regDALBELIO.CreateSubKey("Syriren");

			if (regSyriren == null)
			{
				regSftware.Close();
				regDALBELIO.Close();
				return bRet;
			}

			// Must equal the version IsRegDBVerDiff accepts, or every CheckDBValidity call would
			// delete and rebuild the tree.
			regSyriren.SetValue("iDBVer", 7, RegistryValueKind.DWord);

			RegistryKey regGen = regSyriren.CreateSubKey("General");

			if (regGen == null)
			{
				regSftware.Close();
				regDALBELIO.Close();
				regSyriren.Close();
				return bRet;
			}

			regGen.SetValue("iCurAppX", m_AppSet.iCurAppX, RegistryValueKind.DWord);
			regGen.SetValue("iCurAppY", m_AppSet.iCurAppY, RegistryValueKind.DWord);

			regGen.SetValue("iDisplayDmsType", m_AppSet.iDisplayDmsType, RegistryValueKind.DWord);
			regGen.SetValue("iAvailTVProfile", m_AppSet.iAvailTVProfile, RegistryValueKind.DWord);
			regGen.SetValue("iAvailRDProfile", m_AppSet.iAvailRDProfile, RegistryValueKind.DWord);

			regGen.SetValue("iCurrTVChnProfile", m_AppSet.iCurrTVChnProfile, RegistryValueKind.DWord);
			regGen.SetValue("iCurrRDChnProfile", m_AppSet.iCurrRDChnProfile, RegistryValueKind.DWord);


			regGen.SetValue("iCurrVolume", m_AppSet.iCurrVolume, RegistryValueKind.DWord);
			regGen.SetValue("iCurrPvwSource", m_AppSet.iCurrPvwSource, RegistryValueKind.DWord);
			// Booleans are stored as String values, giving "True" or "False", which Load reads
			// back with bool.TryParse.
			regGen.SetValue("bMute", m_AppSet.bMute.ToString(), RegistryValueKind.String);

			regGen.SetValue("iDeviceMode", m_AppSet.iDeviceMode, RegistryValueKind.DWord);
			regGen.SetValue("iLastTuneTVChnIndex", m_AppSet.iLastTuneTVChnIndex, RegistryValueKind.DWord);
			regGen.SetValue("iLastTuneRDChnIndex", m_AppSet.iLastTuneRDChnIndex, RegistryValueKind.DWord);
			regGen.SetValue("szRecordPath", m_AppSet.szRecordPath, RegistryValueKind.String);
			regGen.SetValue("szChnInfoProfileName", m_AppSet.szChnInfoProfileName, RegistryValueKind.String);

			regGen.SetValue("szCurrTVPIPref", m_AppSet.szCurrTVPIPref, RegistryValueKind.String);
			regGen.SetValue("szCurrTVPICity", m_AppSet.szCurrTVPICity, RegistryValueKind.String);

			regGen.Close();


			RegistryKey regTV = regSyriren.CreateSubKey("TVChn");

			if (regTV == null)
			{
				regSftware.Close();
				regDALBELIO.Close();
				regSyriren.Close();
				return bRet;
			}

			for (int i = 0; i < 10; ++i)
			{
				StringBuilder szProfile = new StringBuilder();
				szProfile.AppendFormat("{0}{1:00}", "ChannelProfile", i + 1);

				RegistryKey reg = regTV.CreateSubKey(szProfile.ToString());
				reg.SetValue("iChnInfoCount", 0, RegistryValueKind.DWord);
				// Each profile starts with a count of 0 and fixed default name, prefecture and
				// city text.
				reg.SetValue("szProfileName", "新規プロファイル", RegistryValueKind.String);
				reg.SetValue("szTVPIPref", "東京", RegistryValueKind.String);
				reg.SetValue("szTVPICity", "東京", RegistryValueKind.String);

				// All 99 channel keys are made even though the count is 0, because Save opens them
				// without creating them.
				for (int j = 0; j < 99; ++j)
				{
					StringBuilder szChn = new StringBuilder();
					szChn.AppendFormat("{0}{1:00}", "ChnInfo", j + 1);

					RegistryKey reg1 = reg.CreateSubKey(szChn.ToString());
					reg1.SetValue("bIs3Seg", false.ToString(), RegistryValueKind.String);
					reg1.SetValue("iRemokonChn", 0, RegistryValueKind.DWord);
					reg1.SetValue("iFreqChn", 0, RegistryValueKind.DWord);
					reg1.SetValue("iSubChn", 0, RegistryValueKind.DWord);
					reg1.SetValue("iServiceID", 0, RegistryValueKind.DWord);
					reg1.SetValue("szChnName", "", RegistryValueKind.String);
					reg1.SetValue("szTVPIName", "", RegistryValueKind.String);
					reg1.SetValue("szDescription", "", RegistryValueKind.String);
					reg1.Close();
				}
				reg.Close();
			}
			regTV.Close();

			RegistryKey regRD = regSyriren.CreateSubKey("RDChn");

			if (regRD == null)
			{
				regSftware.Close();
				regDALBELIO.Close();
				regSyriren.Close();
				return bRet;
			}

			// Radio profiles get the same layout and defaults as the TV profiles.
			for (int i = 0; i < 10; ++i)
			{
				StringBuilder szProfile = new StringBuilder();
				szProfile.AppendFormat("{0}{1:00}", "ChannelProfile", i + 1);

				RegistryKey reg = regRD.CreateSubKey(szProfile.ToString());
				reg.SetValue("iChnInfoCount", 0, RegistryValueKind.DWord);
				reg.SetValue("szProfileName", "新規プロファイル", RegistryValueKind.String);
				reg.SetValue("szTVPIPref", "東京", RegistryValueKind.String);
				reg.SetValue("szTVPICity", "東京", RegistryValueKind.String);

				for (int j = 0; j < 99; ++j)
				{
					StringBuilder szChn = new StringBuilder();
					szChn.AppendFormat("{0}{1:00}", "ChnInfo", j + 1);

					RegistryKey reg1 = reg.CreateSubKey(szChn.ToString());
					reg1.SetValue("bIs3Seg", false.ToString(), RegistryValueKind.String);
					reg1.SetValue("iRemokonChn", 0, RegistryValueKind.DWord);
					reg1.SetValue("iFreqChn", 0, RegistryValueKind.DWord);
					reg1.SetValue("iSubChn", 0, RegistryValueKind.DWord);
					reg1.SetValue("iServiceID", 0, RegistryValueKind.DWord);
					reg1.SetValue("szChnName", "", RegistryValueKind.String);
					reg1.SetValue("szTVPIName", "", RegistryValueKind.String);
					reg1.SetValue("szDescription", "", RegistryValueKind.String);
					reg1.Close();
				}
				reg.Close();
			}
			regRD.Close();

			regSyriren.Close();
			regDALBELIO.Close();
			regSftware.Close();

			bRet = true;

			return bRet;
		}

        // 有効性確認
        public void CheckDBValidity()
        {
            // || short-circuits, so the version is read only when the tree exists. A missing key
            // or a different version discards the stored settings and rebuilds them from the
            // in-memory values; the results of delete and create are ignored.
            if ( this.IsRegLocExist() == false || this.IsRegDBVerDiff() == true)
            {
                this.DeleteAppRegistry();
                this.Create();
            }
        }

        //  読み込み
        public bool Load()
		{ 
			// Reads the whole tree into m_AppSet and returns true only after both the TV and radio
			// keys are read. Every value must exist with the kind Create writes, because the (int)
			// and (string) casts assume it, so CheckDBValidity should run first.
			bool bRet = false;

			RegistryKey regSftware = Registry.CurrentUser.OpenSubKey("Software", false);

			if (regSftware != null)
			{
				RegistryKey regDALBELIO = regSftware.OpenSubKey("DALBELIO");
				
				if (regDALBELIO == null)
				{
					regSftware.Close();
					return bRet;
				}

				RegistryKey regSyriren = regDALBELIO.OpenSubKey("Syriren");

				if (regSyriren == null)
				{
					regDALBELIO.Close();
					regSftware.Close();
					return bRet;
				}

				RegistryKey regGen = regSyriren.OpenSubKey("General");

				if (regGen == null)
				{
					regSyriren.Close();
					regDALBELIO.Close();
					regSftware.Close();
					return bRet;
				}

				m_AppSet.iCurAppX = (int)regGen.GetValue("iCurAppX");
				m_AppSet.iCurAppY = (int)regGen.GetValue("iCurAppY");
				m_AppSet.iDisplayDmsType = (int)regGen.GetValue("iDisplayDmsType");
				m_AppSet.iAvailTVProfile = (int)regGen.GetValue("iAvailTVProfile");
				m_AppSet.iAvailRDProfile = (int)regGen.GetValue("iAvailRDProfile");
				m_AppSet.iCurrTVChnProfile = (int)regGen.GetValue("iCurrTVChnProfile");
				m_AppSet.iCurrRDChnProfile = (int)regGen.GetValue("iCurrRDChnProfile");
				m_AppSet.iCurrVolume = (int)regGen.GetValue("iCurrVolume");
				m_AppSet.iCurrPvwSource = (int)regGen.GetValue("iCurrPvwSource");
				// TryParse sets bMute to false when the stored text is not a boolean.
				bool.TryParse(regGen.GetValue("bMute").ToString(), out m_AppSet.bMute);
				m_AppSet.iDeviceMode = (int)regGen.GetValue("iDeviceMode");
				m_AppSet.iLastTuneTVChnIndex = (int)regGen.GetValue("iLastTuneTVChnIndex");
				m_AppSet.iLastTuneRDChnIndex = (int)regGen.GetValue("iLastTuneRDChnIndex");
				m_AppSet.szRecordPath = (string)regGen.GetValue("szRecordPath");
                m_AppSet.szChnInfoProfileName = (string)regGen.GetValue("szChnInfoProfileName");
                m_AppSet.szCurrTVPIPref = (string)regGen.GetValue("szCurrTVPIPref");
                m_AppSet.szCurrTVPICity = (string)regGen.GetValue("szCurrTVPICity");

				regGen.Close();

				RegistryKey regTV = regSyriren.OpenSubKey("TVChn");

				if (regTV == null)
				{
					regSyriren.Close();
					regDALBELIO.Close();
					regSftware.Close();
					return bRet;
				}

				for (int i = 0; i < 10; ++i)
				{ 
					StringBuilder szProfile = new StringBuilder();
					szProfile.AppendFormat("{0}{1:00}", "ChannelProfile", i + 1);

					RegistryKey reg = regTV.OpenSubKey(szProfile.ToString());

					// Profiles are read in order, and reading stops at the first missing one,
					// leaving later array entries as they were.
					if (reg == null)
					{
						break;
					}

					m_AppSet.ArrTVChnProfileList[i] = new CHN_PROFILE();
					m_AppSet.ArrTVChnProfileList[i].iChnInfoCount = (int)reg.GetValue("iChnInfoCount");
					m_AppSet.ArrTVChnProfileList[i].szProfileName = (string)reg.GetValue("szProfileName");
					m_AppSet.ArrTVChnProfileList[i].szTVPIPref = (string)reg.GetValue("szTVPIPref");
					m_AppSet.ArrTVChnProfileList[i].szTVPICity = (string)reg.GetValue("szTVPICity");

					// All 99 channel keys are read, not just the first iChnInfoCount, so slots
					// past the count also receive their stored values.
					for (int j = 0; j < 99; ++j)
					{
						StringBuilder szChn = new StringBuilder();
						szChn.AppendFormat("{0}{1:00}", "ChnInfo", j + 1);

						RegistryKey reg1 = reg.OpenSubKey(szChn.ToString());

						if (reg1 == null)
						{
							break;
						}

						m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j] = new CHN_INFO();
						bool.TryParse(reg1.GetValue("bIs3Seg").ToString(), out m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].bIs3Seg);
						m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].iRemokonChn = (int)reg1.GetValue("iRemokonChn");
						m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].iFreqChn = (int)reg1.GetValue("iFreqChn");
						m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].iSubChn = (int)reg1.GetValue("iSubChn");
						m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].iServiceID = (int)reg1.GetValue("iServiceID");
						m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].szChnName = (string)reg1.GetValue("szChnName");
						m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].szTVPIName = (string)reg1.GetValue("szTVPIName");
						m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].szDescription = (string)reg1.GetValue("szDescription");
						reg1.Close();
					}

					reg.Close();
				}
				regTV.Close();



				RegistryKey regRD = regSyriren.OpenSubKey("RDChn");

				if (regRD == null)
				{
					regSyriren.Close();
					regDALBELIO.Close();
					regSftware.Close();
					return bRet;
				}

				for (int i = 0; i < 10; ++i)
				{ 
					StringBuilder szProfile = new StringBuilder();
					szProfile.AppendFormat("{0}{1:00}", "ChannelProfile", i + 1);

					RegistryKey reg = regRD.OpenSubKey(szProfile.ToString());

					if (reg == null)
					{
						break;
					}

					m_AppSet.ArrRDChnProfileList[i] = new CHN_PROFILE();
					m_AppSet.ArrRDChnProfileList[i].iChnInfoCount = (int)reg.GetValue("iChnInfoCount");
					m_AppSet.ArrRDChnProfileList[i].szProfileName = (string)reg.GetValue("szProfileName");
					m_AppSet.ArrRDChnProfileList[i].szTVPIPref = (string)reg.GetValue("szTVPIPref");
					m_AppSet.ArrRDChnProfileList[i].szTVPICity = (string)reg.GetValue("szTVPICity");

					for (int j = 0; j < 99; ++j)
					{
						StringBuilder szChn = new StringBuilder();
						szChn.AppendFormat("{0}{1:00}", "ChnInfo", j + 1);

						RegistryKey reg1 = reg.OpenSubKey(szChn.ToString());

						if (reg1 == null)
						{
							break;
						}

						m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j] = new CHN_INFO();
						bool.TryParse(reg1.GetValue("bIs3Seg").ToString(), out m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].bIs3Seg);
						m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].iRemokonChn = (int)reg1.GetValue("iRemokonChn");
						m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].iFreqChn = (int)reg1.GetValue("iFreqChn");
						m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].iSubChn = (int)reg1.GetValue("iSubChn");
						m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].iServiceID = (int)reg1.GetValue("iServiceID");
						m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].szChnName = (string)reg1.GetValue("szChnName");
						m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].szTVPIName = (string)reg1.GetValue("szTVPIName");
						m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].szDescription = (string)reg1.GetValue("szDescription");
						reg1.Close();
					}

					reg.Close();
				}
				regRD.Close();

				regSyriren.Close();
				regDALBELIO.Close();
				regSftware.Close();

				bRet = true;
			}

            // Runs after a complete read, or when HKCU\Software cannot be opened; every early
            // return above skips it.
            this.AutoSetValues();

			return bRet;
		}

        // 初期値自動設定
        private void AutoSetValues()
        { 
            // ダイアログ位置
            if (m_AppSet.iCurAppX < 0 || m_AppSet.iCurAppY < 0 ||
                m_AppSet.iCurAppX > Screen.PrimaryScreen.Bounds.Width ||
                m_AppSet.iCurAppY > Screen.PrimaryScreen.Bounds.Height)
            {
                // When the stored top-left lies off the primary screen, the window is centred
                // using the size the owner reports for the stored display type. For example, a
                // 1920×1080 screen and an 800×600 window give X = 960 − 400 = 560 and Y = 540 −
                // 300 = 240. Only the top-left corner is checked.
                System.Drawing.Size size;
                m_Parent.GetAppDmsSize((APP_DIMENSION_STATE)m_AppSet.iDisplayDmsType, out size);
                m_AppSet.iCurAppX = Screen.PrimaryScreen.Bounds.Width / 2 - size.Width / 2;
                m_AppSet.iCurAppY = Screen.PrimaryScreen.Bounds.Height / 2 - size.Height / 2;
            }
        }

        // 保存
        public bool Save()
		{ 
			// Writes m_AppSet into the existing tree and returns true on completion. A missing
			// level makes it return false, possibly after General has already been written; it
			// never recreates the app key itself.
			bool bRet = false;

			RegistryKey regSftware = Registry.CurrentUser.OpenSubKey("Software", true);

			if (regSftware != null)
			{
				RegistryKey regDALBELIO = regSftware.OpenSubKey("DALBELIO", true);
				
				if (regDALBELIO == null)
				{
					regSftware.Close();
					return bRet;
				}

				RegistryKey regSyriren = regDALBELIO.OpenSubKey("Syriren", true);

				if (regSyriren == null)
				{
					regDALBELIO.Close();
					regSftware.Close();
					return bRet;
				}

				RegistryKey regGen = regSyriren.OpenSubKey("General", true);

				if (regGen == null)
				{
					regSyriren.Close();
					regDALBELIO.Close();
					regSftware.Close();
					return bRet;
				}

				regGen.SetValue("iCurAppX", m_AppSet.iCurAppX, RegistryValueKind.DWord);
				regGen.SetValue("iCurAppY", m_AppSet.iCurAppY, RegistryValueKind.DWord);
				regGen.SetValue("iDisplayDmsType", m_AppSet.iDisplayDmsType, RegistryValueKind.DWord);
				regGen.SetValue("iAvailTVProfile", m_AppSet.iAvailTVProfile, RegistryValueKind.DWord);
				regGen.SetValue("iAvailRDProfile", m_AppSet.iAvailRDProfile, RegistryValueKind.DWord);
				regGen.SetValue("iCurrTVChnProfile", m_AppSet.iCurrTVChnProfile, RegistryValueKind.DWord);
				regGen.SetValue("iCurrRDChnProfile", m_AppSet.iCurrRDChnProfile, RegistryValueKind.DWord);
				regGen.SetValue("iCurrVolume", m_AppSet.iCurrVolume, RegistryValueKind.DWord);
				regGen.SetValue("iCurrPvwSource", m_AppSet.iCurrPvwSource, RegistryValueKind.DWord);
				regGen.SetValue("bMute", m_AppSet.bMute.ToString(), RegistryValueKind.String);
				regGen.SetValue("iDeviceMode", m_AppSet.iDeviceMode, RegistryValueKind.DWord);
				regGen.SetValue("iLastTuneTVChnIndex", m_AppSet.iLastTuneTVChnIndex, RegistryValueKind.DWord);
				regGen.SetValue("iLastTuneRDChnIndex", m_AppSet.iLastTuneRDChnIndex, RegistryValueKind.DWord);
				regGen.SetValue("szRecordPath", m_AppSet.szRecordPath, RegistryValueKind.String);
				regGen.SetValue("szChnInfoProfileName", m_AppSet.szChnInfoProfileName, RegistryValueKind.String);
                regGen.SetValue("szCurrTVPIPref", m_AppSet.szCurrTVPIPref, RegistryValueKind.String);
                regGen.SetValue("szCurrTVPICity", m_AppSet.szCurrTVPICity, RegistryValueKind.String);
				regGen.Close();

				RegistryKey regTV = regSyriren.OpenSubKey("TVChn", true);

				if (regTV == null)
				{
					regSyriren.Close();
					regDALBELIO.Close();
					regSftware.Close();
					return bRet;
				}

				for (int i = 0; i < 10; ++i)
				{ 
					StringBuilder szProfile = new StringBuilder();
					szProfile.AppendFormat("{0}{1:00}", "ChannelProfile", i + 1);

					// Profile keys are created if missing, but the channel keys below them are
					// only opened.
					RegistryKey reg = regTV.CreateSubKey(szProfile.ToString());
					reg.SetValue("iChnInfoCount", m_AppSet.ArrTVChnProfileList[i].iChnInfoCount, RegistryValueKind.DWord);
					reg.SetValue("szProfileName", m_AppSet.ArrTVChnProfileList[i].szProfileName, RegistryValueKind.String);
					reg.SetValue("szTVPIPref", m_AppSet.ArrTVChnProfileList[i].szTVPIPref, RegistryValueKind.String);
					reg.SetValue("szTVPICity", m_AppSet.ArrTVChnProfileList[i].szTVPICity, RegistryValueKind.String);

					// All 99 channels are written, as Load reads all 99, so blanked slots past
					// the count stay blank. OpenSubKey needs each ChnInfoNN key to exist, as
					// Create makes them.
					for (int j = 0; j < 99; ++j)
					{
						StringBuilder szChn = new StringBuilder();
						szChn.AppendFormat("{0}{1:00}", "ChnInfo", j + 1);

						RegistryKey reg1 = reg.OpenSubKey(szChn.ToString(), true);
						reg1.SetValue("bIs3Seg", m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].bIs3Seg.ToString(), RegistryValueKind.String);
						reg1.SetValue("iRemokonChn", m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].iRemokonChn, RegistryValueKind.DWord);
						reg1.SetValue("iFreqChn", m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].iFreqChn, RegistryValueKind.DWord);
						reg1.SetValue("iSubChn", m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].iSubChn, RegistryValueKind.DWord);
						reg1.SetValue("iServiceID", m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].iServiceID, RegistryValueKind.DWord);
						reg1.SetValue("szChnName", m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].szChnName, RegistryValueKind.String);
						reg1.SetValue("szTVPIName", m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].szTVPIName, RegistryValueKind.String);
						reg1.SetValue("szDescription", m_AppSet.ArrTVChnProfileList[i].ArrChnInfoList[j].szDescription, RegistryValueKind.String);
						reg1.Close();
					}

					reg.Close();
				}
				regTV.Close();



				RegistryKey regRD = regSyriren.OpenSubKey("RDChn", true);

				if (regRD == null)
				{
					regSyriren.Close();
					regDALBELIO.Close();
					regSftware.Close();
					return bRet;
				}

				// Radio profiles are saved the same way, under RDChn.
				for (int i = 0; i < 10; ++i)
				{ 
					StringBuilder szProfile = new StringBuilder();
					szProfile.AppendFormat("{0}{1:00}", "ChannelProfile", i + 1);

					RegistryKey reg = regRD.CreateSubKey(szProfile.ToString());
					reg.SetValue("iChnInfoCount", m_AppSet.ArrRDChnProfileList[i].iChnInfoCount, RegistryValueKind.DWord);
					reg.SetValue("szProfileName", m_AppSet.ArrRDChnProfileList[i].szProfileName, RegistryValueKind.String);
					reg.SetValue("szTVPIPref", m_AppSet.ArrRDChnProfileList[i].szTVPIPref, RegistryValueKind.String);
					reg.SetValue("szTVPICity", m_AppSet.ArrRDChnProfileList[i].szTVPICity, RegistryValueKind.String);

					for (int j = 0; j < 99; ++j)
					{
						StringBuilder szChn = new StringBuilder();
						szChn.AppendFormat("{0}{1:00}", "ChnInfo", j + 1);

						RegistryKey reg1 = reg.OpenSubKey(szChn.ToString(), true);
						reg1.SetValue("bIs3Seg", m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].bIs3Seg.ToString(), RegistryValueKind.String);
						reg1.SetValue("iRemokonChn", m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].iRemokonChn, RegistryValueKind.DWord);
						reg1.SetValue("iFreqChn", m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].iFreqChn, RegistryValueKind.DWord);
						reg1.SetValue("iSubChn", m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].iSubChn, RegistryValueKind.DWord);
						reg1.SetValue("iServiceID", m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].iServiceID, RegistryValueKind.DWord);
						reg1.SetValue("szChnName", m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].szChnName, RegistryValueKind.String);
						reg1.SetValue("szTVPIName", m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].szTVPIName, RegistryValueKind.String);
						reg1.SetValue("szDescription", m_AppSet.ArrRDChnProfileList[i].ArrChnInfoList[j].szDescription, RegistryValueKind.String);
						reg1.Close();
					}

					reg.Close();
				}
				regRD.Close();

				regSyriren.Close();
				regDALBELIO.Close();
				regSftware.Close();

				bRet = true;
			}

			return bRet;
		}

		#endregion
	}
}
