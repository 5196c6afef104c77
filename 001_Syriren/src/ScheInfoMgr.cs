/*
 * Keeps up to 99 recording schedules in fixed registry slots under the current user's Software
 * key, and holds a copy of them in memory. SCHE_INFO keeps the in-memory list of INDV_SCHE_INFO
 * entries and matches them by szID. ScheInfoMgr maps list position i to slot ScheInfo01 + i and
 * writes to the registry after every add, change or delete, holding the parent's lock while it
 * does. Load must run before any edits: it creates all slots on first use, then reads slots in
 * order until it reaches one whose szID is "-1". Entries must stay contiguous from slot 01 for
 * Load to find them, so adds and deletes rewrite every slot.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Syriren
{
/// <summary>
/// Programme-guide entry that GetTempIEPGInfo reads from the TVPIInfo key next to the schedule
/// slots; the code here only reads it from the registry and never writes it.
/// </summary>
public class TVPI_SCHE_INFO
{
    /// <summary>
    /// Subkey under the Scheduler key; GetTempIEPGInfo returns false when it is absent.
    /// </summary>
    public const string CONST_REG_SUB_SUB_SCHE = "TVPIInfo";

    /// <summary>
    /// Value names read as strings; szPrgmTitle is filled from the value named by
    /// CONST_REG_KEY_NAME_PRGMNAME.
    /// </summary>
    public const string CONST_REG_KEY_NAME_TVPINAME = "szTVPIName";
    public const string CONST_REG_KEY_NAME_PRGMNAME = "szPrgmName";
    public const string CONST_REG_KEY_NAME_PRGMSYNOPSIS = "szPrgmSynopsis";

    /// <summary>
    /// Both values are stored as strings: the start time as colon-separated numbers, and the
    /// duration as decimal text that int.Parse reads.
    /// </summary>
    public const string CONST_REG_KEY_NAME_STARTTIME = "tStartTime";
    public const string CONST_REG_KEY_NAME_DURATION = "iDurationMin";

    public string szTVPIName;
    public int[] iStartTime = new int[6];              // in 6 integers ex: 2004:03:21:09:21:15
    public string szPrgmTitle;
    public string szPrgmSynopsis;
    public int iDurationMin;
};

/// <summary>
/// One scheduled recording, held in memory and in one registry slot; every lookup matches on szID,
/// and "-1" stored in a slot marks that slot empty.
/// </summary>
public class INDV_SCHE_INFO
{
    /// <summary>
    /// Path segments under HKEY_CURRENT_USER\Software, nested in this order: L1, then L2, then the
    /// Scheduler key, whose ScheInfoNN subkeys are the slots.
    /// </summary>
    public const string CONST_REG_ROOT_L1 = @"DALBELIO";
    public const string CONST_REG_ROOT_L2 = @"Syriren";
    public const string CONST_REG_SUB_SCHE = "Scheduler";
    public const string CONST_REG_SUB_SUB_SCHE = "ScheInfo";

    /// <summary>
    /// Value names inside each slot; int and long fields are stored as DWORDs, while szID, the
    /// title, the synopsis, the start time and bHiddenRecord are stored as strings.
    /// </summary>
    public const string CONST_REG_KEY_NAME_szID = "szID";
    public const string CONST_REG_KEY_NAME_iSrcType = "iSrcType";
    public const string CONST_REG_KEY_NAME_iChnIndex = "iChnIndex";
    public const string CONST_REG_KEY_NAME_szPrgmTitle = "szPrgmTitle";
    public const string CONST_REG_KEY_NAME_szPrgmSynopsis = "szPrgmSynopsis";
    public const string CONST_REG_KEY_NAME_iStartDateTime = "iStartDateTime";
    public const string CONST_REG_KEY_NAME_iFreqFlag = "iFreqFlag";
    public const string CONST_REG_KEY_NAME_lIntendedDurMin = "lIntendedDurMin";
    public const string CONST_REG_KEY_NAME_lActualDurMin = "lActualDurMin";
    public const string CONST_REG_KEY_NAME_bHiddenRecord = "bHiddenRecord";
    public const string CONST_REG_KEY_NAME_iPowerShutType = "iPowerShutType";
    public const string CONST_REG_KEY_NAME_iStatusFlag = "iStatusFlag";

    /// <summary>
    /// Number of slots; the "{0}{1:00}" format names them ScheInfo01 (i = 0) through ScheInfo99 (i
    /// = 98).
    /// </summary>
    public const int CONST_MAX_SCHE_INFO = 99;

    /// <summary>
    /// Compared with == as a string, so lookups are exact and case-sensitive; a stored value of
    /// "-1" ends loading.
    /// </summary>
    public string szID;
    public int  iSrcType;   //0 - TV, 1 - Radio
    public int  iChnIndex;
    public string   szPrgmTitle;
    public string   szPrgmSynopsis;
    /// <summary>
    /// Year, month, day, hour, minute and second, stored as text without zero padding, e.g.
    /// "2004:3:21:9:21:15".
    /// </summary>
    public int[]  iStartDateTime = new int[6];
    public int  iFreqFlag;
    /// <summary>
    /// Both durations are stored as 32-bit DWORDs and read back through an int cast, so only values
    /// in int range survive a save and load.
    /// </summary>
    public long lIntendedDurMin;
    public long lActualDurMin;
    /// <summary>
    /// Stored as the text "True" or "False"; the empty string written for an empty slot loads as
    /// false.
    /// </summary>
    public bool bHiddenRecord;
    public int iPowerShutType;
    public int iStatusFlag;
};

/// <summary>
/// In-memory schedule list whose order is the slot order, so an entry's index is the registry slot
/// it is saved to; lookups act only on the first entry with a matching szID.
/// </summary>
public class SCHE_INFO
{
    /// <summary>
    /// Holds INDV_SCHE_INFO references, and callers get the same objects back, so changing a
    /// returned entry changes the stored one.
    /// </summary>
    private ArrayList m_ScheInfoList;

    public SCHE_INFO()
    {
        m_ScheInfoList = new ArrayList();
    }

    /// <summary>
    /// The getter copies the list into a new array on every call, but the elements are the same
    /// objects; the setter replaces the whole content and ignores null.
    /// </summary>
    public INDV_SCHE_INFO[] ScheInfoItems
    {
        get
        {
            INDV_SCHE_INFO[] Items = new INDV_SCHE_INFO[m_ScheInfoList.Count];
            m_ScheInfoList.CopyTo(Items);
            return Items; 
        }
        set
        {
            if (value == null) return;
            INDV_SCHE_INFO[] Items = value;
            m_ScheInfoList.Clear();
            foreach (INDV_SCHE_INFO i in Items)
            {
                m_ScheInfoList.Add(i);
            }
        }
    }

    /// <summary>
    /// True only when an entry with the same szID exists and its iStatusFlag differs; an unknown
    /// szID gives false, so UpdateScheStatus never adds entries.
    /// </summary>
    public bool IsRequireUpdateStatus(INDV_SCHE_INFO scheinfo)
    {
        for (int i=0; i<m_ScheInfoList.Count; i++)
        {
            INDV_SCHE_INFO s = (INDV_SCHE_INFO)m_ScheInfoList[i];
            if (s.szID == scheinfo.szID)
            {
                if (s.iStatusFlag != scheinfo.iStatusFlag) return true;
                else return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Appends at the end, so the next save puts the new entry in the slot after the last saved
    /// one; duplicate szIDs are not checked.
    /// </summary>
    public void AddScheInfo(INDV_SCHE_INFO scheinfo)
    {
        m_ScheInfoList.Add(scheinfo);
            
    }

    /// <summary>
    /// Replaces the stored reference at the first matching position and returns that position,
    /// which ScheInfoMgr passes to Save as the slot index; returns -1 when szID is not found.
    /// </summary>
    public int ModifyScheInfo(INDV_SCHE_INFO scheinfo)
    {
        for (int i = 0; i < m_ScheInfoList.Count; i++)
        {
            INDV_SCHE_INFO s = (INDV_SCHE_INFO)m_ScheInfoList[i];
            if (s.szID == scheinfo.szID)
            {
                m_ScheInfoList[i] = scheinfo;
                return i;
            }
            
        }
        return -1;
    }

    public void DeleteScheInfo(string szID)
    {
        foreach (INDV_SCHE_INFO scheinfo in m_ScheInfoList)
        {
            if (scheinfo.szID == szID)
            {
                // Removing from the ArrayList during the foreach would make the next step of the
                // loop throw InvalidOperationException, so the loop stops right after the first
                // match; an unknown szID leaves the list unchanged.
                m_ScheInfoList.Remove(scheinfo);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the stored object itself, or null when no entry has that szID.
    /// </summary>
    public INDV_SCHE_INFO GetScheInfo(string szID)
    {
        foreach (INDV_SCHE_INFO scheinfo in m_ScheInfoList)
        {
            if (scheinfo.szID == szID)
            {
                return scheinfo;
            }
        }
        return null;
    }

    public void ClearScheInfo()
    {
        m_ScheInfoList.Clear();
    }
};

/// <summary>
/// Owns the in-memory schedule list and its registry slots; m_Parent is used only for the lock
/// object that serializes adds, modifications, deletes and status updates.
/// </summary>
public class ScheInfoMgr
{
    private MainApp m_Parent;

    private SCHE_INFO m_ScheInfo = new SCHE_INFO();

    public INDV_SCHE_INFO[] ScheInfoList { get { return m_ScheInfo.ScheInfoItems; } }

    public ScheInfoMgr(MainApp parent)
    {
        m_Parent = parent;
    }

    /// <summary>
    /// Splits on ':' and parses each token into the next array position, so fewer than six tokens
    /// leave the remaining fields at zero. The index has no bound, so the string may hold at most
    /// six tokens, and a non-numeric token makes int.Parse throw.
    /// </summary>
    private void ConvertStrDateToArrDate(string szStartDateTime, out int[] StartDateTimeArr)
    {
        StartDateTimeArr = new int[6];
        StringTokenizer o_stokenizer = new StringTokenizer(szStartDateTime,":");
        int i = 0;
        while(o_stokenizer.HasMoreTokens())
        {
            string szToken = o_stokenizer.NextToken();
            StartDateTimeArr[i] = int.Parse(szToken);
            i++;
        }
    }

    /// <summary>
    /// Reverses ConvertStrDateToArrDate: {2004, 3, 21, 9, 21, 15} becomes "2004:3:21:9:21:15"; the
    /// array needs at least six elements.
    /// </summary>
    private void ConvertArrDateToStrDate(int[] StartDateTimeArr, out string szStartDateTime)
    {
        StringBuilder s = new StringBuilder();
        s.AppendFormat("{0}:{1}:{2}:{3}:{4}:{5}", StartDateTimeArr[0], StartDateTimeArr[1],
            StartDateTimeArr[2], StartDateTimeArr[3], StartDateTimeArr[4], StartDateTimeArr[5]);
        szStartDateTime = s.ToString();
    }

    /// <summary>
    /// Opens Software, L1, L2, Scheduler and then TVPIInfo read-only; if any of these keys is
    /// missing it returns false with tvpiinfo left null. Once TVPIInfo exists, its values are
    /// expected to be present; a missing or non-numeric duration makes int.Parse throw.
    /// </summary>
    public bool GetTempIEPGInfo(out TVPI_SCHE_INFO tvpiinfo)
    {
        tvpiinfo = null;

        bool bRet = false;

        RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software", false);

        if (rk != null)
        {
            RegistryKey dalbeLioKey = rk.OpenSubKey(INDV_SCHE_INFO.CONST_REG_ROOT_L1);
            if (dalbeLioKey == null) { rk.Close(); }
            else
            {
                RegistryKey syrirenKey = dalbeLioKey.OpenSubKey(INDV_SCHE_INFO.CONST_REG_ROOT_L2);
                if (syrirenKey == null) { dalbeLioKey.Close();  rk.Close(); }
                else
                {
                    RegistryKey scheRootKey = syrirenKey.OpenSubKey(INDV_SCHE_INFO.CONST_REG_SUB_SCHE);
                    if (scheRootKey == null) { syrirenKey.Close(); dalbeLioKey.Close();  rk.Close(); }
                    else
                    {
                        RegistryKey iepgKey = scheRootKey.OpenSubKey(TVPI_SCHE_INFO.CONST_REG_SUB_SUB_SCHE);
                        if (iepgKey == null) { scheRootKey.Close(); syrirenKey.Close(); dalbeLioKey.Close();  rk.Close(); return bRet; }

                        tvpiinfo = new TVPI_SCHE_INFO();
                        tvpiinfo.szTVPIName = (string)iepgKey.GetValue(TVPI_SCHE_INFO.CONST_REG_KEY_NAME_TVPINAME);
                        tvpiinfo.szPrgmTitle = (string)iepgKey.GetValue(TVPI_SCHE_INFO.CONST_REG_KEY_NAME_PRGMNAME);
                        tvpiinfo.szPrgmSynopsis = (string)iepgKey.GetValue(TVPI_SCHE_INFO.CONST_REG_KEY_NAME_PRGMSYNOPSIS);
                        tvpiinfo.iDurationMin = int.Parse((string)iepgKey.GetValue(TVPI_SCHE_INFO.CONST_REG_KEY_NAME_DURATION));

                        StringTokenizer o_stokenizer = new StringTokenizer((string)iepgKey.GetValue(TVPI_SCHE_INFO.CONST_REG_KEY_NAME_STARTTIME), ":");

                        // Reads at most six tokens; if the stored string has fewer, the missing
                        // trailing fields stay 0.
                        for (int i = 0; (o_stokenizer.HasMoreTokens() && (i < 6)); i++)
                        {
                            string szToken = o_stokenizer.NextToken();
                            tvpiinfo.iStartTime[i] = int.Parse(szToken);
                        }

                        iepgKey.Close();
                        scheRootKey.Close();
                        syrirenKey.Close();
                        dalbeLioKey.Close();
                        rk.Close();

                        bRet = true;
                    }
                }
            }
        }
        return bRet;
    }

    /// <summary>
    /// True only when the Scheduler key exists and all 99 slots, ScheInfo01 through ScheInfo99, can
    /// be opened; the scan stops at the first missing slot. When this returns false, Load calls
    /// Create.
    /// </summary>
    private bool IsRegLocExist()
    {
        bool bRet = false;

        RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software", false);

        if (rk != null)
        {
            RegistryKey dalbeLioKey = rk.OpenSubKey(INDV_SCHE_INFO.CONST_REG_ROOT_L1);
            if (dalbeLioKey == null) { rk.Close(); }
            else
            {
                RegistryKey syrirenKey = dalbeLioKey.OpenSubKey(INDV_SCHE_INFO.CONST_REG_ROOT_L2);
                if (syrirenKey == null) { dalbeLioKey.Close(); rk.Close(); }
                else
                {
                    RegistryKey scheRootKey = syrirenKey.OpenSubKey(INDV_SCHE_INFO.CONST_REG_SUB_SCHE);
                    if (scheRootKey == null) { syrirenKey.Close(); dalbeLioKey.Close();  rk.Close(); }
                    else
                    {
                        bool bFound = true;
                        for (int i = 0; i < INDV_SCHE_INFO.CONST_MAX_SCHE_INFO; i++)
                        {
                            StringBuilder szScheName = new StringBuilder();
                            szScheName.AppendFormat("{0}{1:00}", INDV_SCHE_INFO.CONST_REG_SUB_SUB_SCHE, i + 1);
                            // Opened for writing although only its existence is checked; each slot
                            // is closed straight away.
                            RegistryKey scheKey = scheRootKey.OpenSubKey(szScheName.ToString(), true);
                            if (scheKey == null)
                            {
                                bFound = false;
                                break;
                            }
                            else
                            {
                                scheKey.Close();
                            }
                        }

                        if (!bFound)
                        {
                            scheRootKey.Close();
                            rk.Close();
                            dalbeLioKey.Close();
                            syrirenKey.Close();
                        }
                        else
                        {
                            scheRootKey.Close();
                            syrirenKey.Close();
                            dalbeLioKey.Close();
                            rk.Close();
                            bRet = true;
                        }
                    }
                }
            }
        }
        
        return bRet;
    }

    /// <summary>
    /// Creates or opens each level with CreateSubKey, which returns an existing key instead of
    /// failing, then writes empty-slot defaults into all 99 slots. Existing slot contents are
    /// overwritten as well, so if Load finds any slot missing, every saved schedule is reset.
    /// </summary>
    private bool Create()
    {
        
        bool bRet = false;

        // Opened writable so that CreateSubKey can add L1 beneath it.
        RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software", true);

        if (rk == null) return false;

        RegistryKey dalbeLioKey = rk.CreateSubKey(INDV_SCHE_INFO.CONST_REG_ROOT_L1);
        if (dalbeLioKey == null) { rk.Close();  }
        else
        {
            RegistryKey syrirenKey = dalbeLioKey.CreateSubKey(INDV_SCHE_INFO.CONST_REG_ROOT_L2);
            if (syrirenKey == null) { rk.Close();  dalbeLioKey.Close();  }
            else
            {
                RegistryKey scheRootKey = syrirenKey.CreateSubKey(INDV_SCHE_INFO.CONST_REG_SUB_SCHE);
                if (scheRootKey == null) { syrirenKey.Close(); dalbeLioKey.Close();  rk.Close(); }
                else
                {
                    for (int i = 0; i < INDV_SCHE_INFO.CONST_MAX_SCHE_INFO; i++)
                    {
                        StringBuilder szScheName = new StringBuilder();
                        szScheName.AppendFormat("{0}{1:00}", INDV_SCHE_INFO.CONST_REG_SUB_SUB_SCHE, i + 1);
                        RegistryKey scheKey = scheRootKey.CreateSubKey(szScheName.ToString());
                        if (scheKey == null) 
                        { 
                            syrirenKey.Close();  
                            dalbeLioKey.Close();  
                            rk.Close(); 
                            break;
                        }
                        else
                        {
                            // szID "-1" is the empty-slot marker that Load stops on; the other
                            // defaults are 0 for ints, empty strings, and a start of
                            // "2000:1:1:0:0:0".
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szID, "-1", RegistryValueKind.String);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iSrcType, 0, RegistryValueKind.DWord);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iChnIndex, 0, RegistryValueKind.DWord);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szPrgmTitle, "", RegistryValueKind.String);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szPrgmSynopsis, "", RegistryValueKind.String);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iStartDateTime, "2000:1:1:0:0:0", RegistryValueKind.String);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iFreqFlag, 0, RegistryValueKind.DWord);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_lIntendedDurMin, 0, RegistryValueKind.DWord);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_lActualDurMin, 0, RegistryValueKind.DWord);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_bHiddenRecord, "", RegistryValueKind.String);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iPowerShutType, 0, RegistryValueKind.DWord);
                            scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iStatusFlag, 0, RegistryValueKind.DWord);
                            scheKey.Close();
                        }
                    }
                    scheRootKey.Close();
                    syrirenKey.Close();
                    dalbeLioKey.Close();
                    rk.Close();
                    bRet = true;
                }
            }
        }
        
        return bRet;
    }

    /// <summary>
    /// Makes sure the slots exist, then reads them in order into m_ScheInfo until the first slot
    /// whose szID is "-1"; returns true when the Scheduler key was opened. Entries are appended to
    /// whatever is already in memory, and ClearScheInfoList is what empties it.
    /// </summary>
    public bool Load()
    {
        if (!IsRegLocExist())
        {
            Create();
        }
        bool bRet = false;
        RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software", false);

        if (rk != null)
        {
            RegistryKey dalbeLioKey = rk.OpenSubKey(INDV_SCHE_INFO.CONST_REG_ROOT_L1);
            if (dalbeLioKey == null) { rk.Close(); }
            else
            {
                RegistryKey syrirenKey = dalbeLioKey.OpenSubKey(INDV_SCHE_INFO.CONST_REG_ROOT_L2);
                if (syrirenKey == null) { dalbeLioKey.Close(); rk.Close(); }
                else
                {
                    RegistryKey scheRootKey = syrirenKey.OpenSubKey(INDV_SCHE_INFO.CONST_REG_SUB_SCHE);
                    if (scheRootKey == null) { syrirenKey.Close(); dalbeLioKey.Close();  rk.Close(); }
                    else
                    {
                        for (int i = 0; i < INDV_SCHE_INFO.CONST_MAX_SCHE_INFO; i++)
                        {
                            StringBuilder szScheName = new StringBuilder();
                            szScheName.AppendFormat("{0}{1:00}", INDV_SCHE_INFO.CONST_REG_SUB_SUB_SCHE, i + 1);
                            // Every slot is expected to exist here, after IsRegLocExist or Create
                            // has run.
                            RegistryKey scheKey = scheRootKey.OpenSubKey(szScheName.ToString());

                            INDV_SCHE_INFO scheinfo = new INDV_SCHE_INFO();
                            scheinfo.szID = (string)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szID);
                            // Empty slot: Save keeps entries contiguous from slot 01, so nothing
                            // after this slot is read. Example: with entries in ScheInfo01 and
                            // ScheInfo02 and "-1" in ScheInfo03, two entries load.
                            if (scheinfo.szID == "-1") 
                            {
                                scheKey.Close();
                                break;
                            }
                            // DWORD values come back boxed as int, hence the casts; a value stored
                            // as any other kind would fail the cast.
                            scheinfo.iSrcType = (int)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iSrcType);
                            scheinfo.iChnIndex = (int)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iChnIndex);
                            scheinfo.szPrgmTitle = (string)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szPrgmTitle);
                            scheinfo.szPrgmSynopsis = (string)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szPrgmSynopsis);
                            ConvertStrDateToArrDate((string)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iStartDateTime), out scheinfo.iStartDateTime);
                            scheinfo.iFreqFlag = (int)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iFreqFlag);
                            scheinfo.lIntendedDurMin = (int)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_lIntendedDurMin);
                            scheinfo.lActualDurMin = (int)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_lActualDurMin);
                            // Converts the stored value to a string and parses it with TryParse:
                            // "True" gives true, while "" or any other text leaves false.
                            Boolean.TryParse(scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_bHiddenRecord).ToString(), out scheinfo.bHiddenRecord);
                            scheinfo.iPowerShutType = (int)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iPowerShutType);
                            scheinfo.iStatusFlag = (int)scheKey.GetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iStatusFlag);

                            m_ScheInfo.AddScheInfo(scheinfo);
                            scheKey.Close();
                        }
                        scheRootKey.Close();
                        syrirenKey.Close();
                        dalbeLioKey.Close();
                        rk.Close();
                        bRet = true;
                    }
                }
            }
        }
        return bRet;
    }

    /// <summary>
    /// Writes list entry i to slot i + 1 for each i below 99; iWhichIndex -1 rewrites every slot,
    /// and any other index rewrites only that slot. Slots past the end of the list get the
    /// empty-slot defaults, which is how the trailing slot is cleared after a delete. Returns false
    /// only when a parent key is missing.
    /// </summary>
    public bool Save(int iWhichIndex)
    {
        bool bRet = false;

        // Parent keys are opened read-only; write access comes from opening each slot with
        // writable set to true below.
        RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software", false);

        if (rk != null)
        {
            RegistryKey dalbeLioKey = rk.OpenSubKey(INDV_SCHE_INFO.CONST_REG_ROOT_L1);
            if (dalbeLioKey == null) { rk.Close(); }
            else
            {
                RegistryKey syrirenKey = dalbeLioKey.OpenSubKey(INDV_SCHE_INFO.CONST_REG_ROOT_L2);
                if (syrirenKey == null) { dalbeLioKey.Close(); rk.Close(); }
                else
                {
                    RegistryKey scheRootKey = syrirenKey.OpenSubKey(INDV_SCHE_INFO.CONST_REG_SUB_SCHE);
                    if (scheRootKey == null) { syrirenKey.Close(); dalbeLioKey.Close();  rk.Close(); }
                    else
                    {
                        for (int i = 0; i < INDV_SCHE_INFO.CONST_MAX_SCHE_INFO; i++) 
                        {
                            if (iWhichIndex == -1 || iWhichIndex == i)
                            {
                                StringBuilder szScheName = new StringBuilder();
                                szScheName.AppendFormat("{0}{1:00}", INDV_SCHE_INFO.CONST_REG_SUB_SUB_SCHE, i + 1);
                                RegistryKey scheKey = scheRootKey.OpenSubKey(szScheName.ToString(), true);
                                // Each ScheInfoList access copies the list into a new array; list
                                // entries past index 98 are never written.
                                if (i < ScheInfoList.GetLength(0))
                                {
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szID, ScheInfoList[i].szID, RegistryValueKind.String);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iSrcType, ScheInfoList[i].iSrcType, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iChnIndex, ScheInfoList[i].iChnIndex, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szPrgmTitle, ScheInfoList[i].szPrgmTitle, RegistryValueKind.String);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szPrgmSynopsis, ScheInfoList[i].szPrgmSynopsis, RegistryValueKind.String);
                                    string szStartDateTime;
                                    ConvertArrDateToStrDate(ScheInfoList[i].iStartDateTime, out szStartDateTime);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iStartDateTime, szStartDateTime, RegistryValueKind.String);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iFreqFlag, ScheInfoList[i].iFreqFlag, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_lIntendedDurMin, ScheInfoList[i].lIntendedDurMin, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_lActualDurMin, ScheInfoList[i].lActualDurMin, RegistryValueKind.DWord);
                                    // A bool stored with the String kind is written as "True" or
                                    // "False", which Load parses back.
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_bHiddenRecord, ScheInfoList[i].bHiddenRecord.ToString(), RegistryValueKind.String);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iPowerShutType, ScheInfoList[i].iPowerShutType, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iStatusFlag, ScheInfoList[i].iStatusFlag, RegistryValueKind.DWord);
                                }
                                else
                                {
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szID, "-1", RegistryValueKind.String);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iSrcType, 0, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iChnIndex, 0, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szPrgmTitle, "", RegistryValueKind.String);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_szPrgmSynopsis, "", RegistryValueKind.String);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iStartDateTime, "2000:1:1:0:0:0", RegistryValueKind.String);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iFreqFlag, 0, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_lIntendedDurMin, 0, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_lActualDurMin, 0, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_bHiddenRecord, "", RegistryValueKind.String);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iPowerShutType, 0, RegistryValueKind.DWord);
                                    scheKey.SetValue(INDV_SCHE_INFO.CONST_REG_KEY_NAME_iStatusFlag, 0, RegistryValueKind.DWord);
                                }
                                scheKey.Close();
                            }
                        }
                        
                        scheRootKey.Close();
                        syrirenKey.Close();
                        dalbeLioKey.Close();
                        rk.Close();
                        bRet = true;
                    }
                }
            }
        }
        
        return bRet;
    }

    /// <summary>
    /// Empties memory only; the registry slots keep their contents until the next Save.
    /// </summary>
    public void ClearScheInfoList()
    {
        m_ScheInfo.ClearScheInfo();
    }

    /// <summary>
    /// Appends the entry and then rewrites all slots while holding the parent's lock, so the list
    /// and the registry change together; the new entry goes into the slot after the current last
    /// one.
    /// </summary>
    public void AddScheInfo(INDV_SCHE_INFO scheinfo)
    {
        lock (m_Parent.m_ScheInfoAccessLock)
        {
            m_ScheInfo.AddScheInfo(scheinfo);
            Save(-1);
        }
    }

    /// <summary>
    /// Replaces the entry with the same szID and saves only its slot; when szID is not found,
    /// ModifyScheInfo returns -1 and Save(-1) rewrites every slot from the unchanged list.
    /// </summary>
    public void ModifyScheInfo(INDV_SCHE_INFO scheinfo)
    {
        lock (m_Parent.m_ScheInfoAccessLock)
        {
            int iWhich = m_ScheInfo.ModifyScheInfo(scheinfo);
            Save(iWhich);
        }
    }

    /// <summary>
    /// Rewriting all slots after the removal moves later entries down so they stay contiguous.
    /// Example: with A, B and C in slots 01 to 03, deleting B writes A to 01, C to 02 and "-1" to
    /// 03.
    /// </summary>
    public void DeleteScheInfo(string szID)
    {
        lock (m_Parent.m_ScheInfoAccessLock)
        {
            m_ScheInfo.DeleteScheInfo(szID);
            Save(-1);
        }
    }

    /// <summary>
    /// Saves the entry's slot when a stored entry has its szID; the callers pass the stored object
    /// itself after changing it, so its flag cannot be compared with the stored one.
    /// </summary>
    public void UpdateScheStatus(INDV_SCHE_INFO scheinfo)
    {
        lock (m_Parent.m_ScheInfoAccessLock)
        {
            if (m_ScheInfo.GetScheInfo(scheinfo.szID) != null)
            {
                int iWhich = m_ScheInfo.ModifyScheInfo(scheinfo);
                Save(iWhich);
            }
        }
    }

    /// <summary>
    /// Checks only entries of the matching source type, TV against DemuxType.CONST_TRANS and radio
    /// against DemuxType.CONST_TRANSRADIO, and reads the list without taking the parent's lock.
    /// </summary>
    public bool IsChnIndexUsedBySchedule(int iChnIndex, bool bIsTV)
    {
        foreach (INDV_SCHE_INFO info in ScheInfoList)
        {
            if ((info.iChnIndex == iChnIndex && bIsTV == true && info.iSrcType == (int)DemuxType.CONST_TRANS)
                || (info.iChnIndex == iChnIndex && bIsTV == false && info.iSrcType == (int)DemuxType.CONST_TRANSRADIO))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Keeps schedules pointing at the same channel after the channel list of one source type
    /// changes; entries of the other type are untouched. Adding at k moves indexes &gt;= k up by
    /// one; removing k moves indexes &gt; k down by one and leaves an entry on k itself at k.
    /// Example: TV entries on 2, 5 and 7 become 2, 6 and 8 after an add at 5, and 2, 5 and 6 after
    /// removing 5. The changes are made to the shared objects in memory only and reach the registry
    /// at the next Save.
    /// </summary>
    public void ReadjustScheChnIndex(bool bAdd, int iChnIndex, bool bIsTV)
    {
        for (int i = 0; i < ScheInfoList.GetLength(0); i++)
        {
            if ((bIsTV && ScheInfoList[i].iSrcType == (int)DemuxType.CONST_TRANS)
                || (!bIsTV && ScheInfoList[i].iSrcType == (int)DemuxType.CONST_TRANSRADIO))
            {
                if (bAdd)
                {
                    if (ScheInfoList[i].iChnIndex >= iChnIndex)
                    {
                        ScheInfoList[i].iChnIndex++;
                    }
                }
                else
                {
                    if (ScheInfoList[i].iChnIndex > iChnIndex)
                    {
                        ScheInfoList[i].iChnIndex--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the stored object, so editing it changes memory without saving; returns null for an
    /// unknown szID.
    /// </summary>
    public INDV_SCHE_INFO GetScheInfo(string szID)
    {
        return m_ScheInfo.GetScheInfo(szID);
    }
};
}
