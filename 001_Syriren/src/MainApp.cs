/*
 * Sets up the main window's title and status bars, edge bars and signal indicator from bitmaps
 * held in a native resource library beside the executable, and builds file paths from the
 * executable's folder or the configured recording folder. InitGUI runs the setup steps in a fixed
 * order and stops at the first one that reports false. Each loader opens the library, reads
 * bitmaps by numeric id and checks them, and only then hands them to the bar controls and renders.
 * UpdateVideoPanel stacks the indicator, subtitle and meter controls under the chosen preview size
 * and sizes the enclosing panels from that stack. The Text_ constants hold the user-facing strings
 * that the whole class shares.
 */
using System;
using System.Text;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;

using NS_ManagedEagleDTV;
using NativeWin32API;
using CornerBar;


namespace Syriren
{
    public partial class MainApp : System.Windows.Forms.Form
    {
        /// <summary>
        /// These are const, so their values are compiled into every assembly that references them,
        /// and any such assembly must be rebuilt after a change. The strings shown in the user
        /// interface are in Japanese, and the message texts use "\n\n" to put a blank line inside a
        /// message box.
        /// </summary>
        public const string Text_MoTV_NoDevCode = "__NONE__";
        public const string Text_MoTVGeneric = "MonsterTV";
        public const string Text_MoTV1D = "MonsterTV 1D";
        public const string Text_MoTV1DE = "MonsterTV 1DE";
        public const string Text_MoTV1DR = "MonsterTV 1DR";
        public const string Text_NoDevice = "<デバイスなし>";
        public const string Text_Stereo = "ステレオ";
        public const string Text_SubLangA = "主音声";
        public const string Text_SubLangB = "副音声";
        public const string Text_SubLangC = "主＋副";
        public const string Text_MultiLang_Main = "Main";
        public const string Text_MultiLang_Sub = "Sub";
        public const string Text_Start = "開始";
        public const string Text_Stop = "停止";
        public const string Text_Error = "エラー";
        public const string Text_Warning = "ご注意";
        public const string Text_GetRecDirDesc = "録画/録音の保存場所を選択してください";
        public const string Text_ScanTitle = "チャンネルスキャン結果";
        public const string Text_ScanResultNoChn = "受信できるチャンネルが検出されませんでした。\n\nアンテナの角度を変えるか、電波を受信しやすい場所でもう一度実行してください。";
        /// <summary>
        /// The {0} placeholder means this text must go through string.Format with one argument.
        /// Shown as it stands, it would display the literal braces.
        /// </summary>
        public const string Text_ConfirmDelete = "\"{0}\"を削除します。\n\nよろしいですか？";
        public const string Text_ConfirmDeleteTitle = "録画/録音番組の削除";
        public const string Text_ConfirmConnect = "通信を開始してよろしいですか？";
        public const string Text_ConfirmTitle = "確認";
        public const string Text_Unknown = "不明";
        public const string Text_Undefined = "未定";
        public const string Text_Preview = "プレビュー";
        public const string Text_LowBatt = "バッテリー容量が低下したため、アプリケーションを終了します。\n\n録画/録音中の場合は、録画/録音を停止してからアプリケーションを終了します。";
        public const string Text_SysTrayMenu_Sche = "予約一覧を表示する";
        /// <summary>
        /// This also carries a {0} placeholder, so it needs string.Format with one argument before
        /// it is used as a menu caption.
        /// </summary>
        public const string Text_SysTrayMenu_PrvwMode = "{0}を起動する";
        public const string Text_SysTrayMenu_StopRec = "録画/録音を停止する";
        public const string Text_SysTrayMenu_Suspend = "スタンバイ";
        public const string Text_SysTrayMenu_Hibernate = "休止状態";
        public const string Text_SysTrayMenu_Exit = "終了";
        public const string Text_ScheChnNum = "Chn";
        public const string Text_ScheChnPrgm = "番組名";
        public const string Text_ScheRecTime = "録画/録音日時";
        public const string Text_ScheDuration = "期間";
        public const string Text_ScheSilentMode = "隠す";
        public const string Text_ScheStatus = "状況";
        public const string Text_ScheAdd = "追加";
        public const string Text_ScheAddEPG = "予約設定";
        public const string Text_ScheEdit = "編集";
        public const string Text_ScheDel = "削除";
        public const string Text_ScheNewSchedule = "新規番組";
        public const string Text_ScheNG_TimeOverlap = "重複する予約があるため、登録できません。";
        public const string Text_ScheNG_StartInvalid = "開始時間は、現在時刻より2分以降に設定してください。";
        public const string Text_ScheNG_NoWeeklyDaySel = "毎週予約時は、1つ以上の曜日を指定してください。";
        public const string Text_Sche_No_Chn = "受信できるチャンネルが設定されていません。\n\nチャンネルスキャンを行ってから予約録画/録音を設定してください。";
        public const string Text_Sche_NoPowerOption = "お使いのパソコンはスタンバイまたは休止モードに対応していないため、電源管理は「省電力状態へ移行しない」に設定しました。";
        public const string Text_Sche_PowerOption1 = "省電力状態へ移行しない";
        public const string Text_Sche_PowerOption2 = "システムスタンバイへ移行";
        public const string Text_Sche_PowerOption3 = "休止状態へ移行";
        public const string Text_Sche_EPG_Add_Once = "予約録画/録音";
        public const string Text_ScheStatus_OnSche = "定刻";
        public const string Text_ScheStatus_Expired = "無効";
        public const string Text_ScheStatus_Failed = "失敗";
        public const string Text_ScheStatus_Failed_Res = "保護番組録画/録音無効";
        public const string Text_ScheStatus_Done = "完了";
        public const string Text_ScheStatus_Recording = "録画/録音中";
        public const string Text_ScheStatus_Cancelled = "取り消されました";
        public const string Text_ScheStatus_Soon = "まもなく開始";
        public const string Text_ScheStatus_Stopped = "停止されました";
        public const string Text_Sun = "日";
        public const string Text_Mon = "月";
        public const string Text_Tue = "火";
        public const string Text_Wed = "水";
        public const string Text_Thu = "木";
        public const string Text_Fri = "金";
        public const string Text_Sat = "土";
        public const string Text_Daily = "毎日";
        public const string Text_Add = "追加";
        public const string Text_OK = "OK";
        public const string Text_Err_InitDevFail = "デバイスが初期化できません！";
        public const string Text_Err_NoAudDevRndr = "システムオーディオデバイスが見つかりません。";
        public const string Text_Err_AudDevIsUSB = "コンテンツ保護の為、USBオーディオには出力できません。";
        public const string Text_Err_Used_On_Desktop = "このデバイスはノートブックパソコンでのみお使いいただけます。";
        public const string Text_Err_BML_Http = "BML ブラウザでエラーが発生しました。（HTTP エラー）";
        public const string Text_Err_BML_HttpServer = "BML ブラウザでエラーが発生しました。（HTTP サーバーエラー）";
        public const string Text_Err_BML_Arib = "BML ブラウザで受信エラーが発生しました。";
        public const string Text_Err_BML_Other = "BML ブラウザでエラーが発生しました。";
        public const string Text_Err_DeviceRemoved = "デバイスが取り外されました。\n\nアプリケーションを終了します。";
        public const string Text_Err_InvalidRecPath = "録画/録音ファイルの保存先フォルダが見つかりません。\n\n設定画面より保存先を再設定してください。";
        public const string Text_Def_Pref = "東京";
        public const string Text_Def_City = "東京";
        public const string Text_None = "(なし)";
        public const string Text_ChnNum_Col_Name = "Ch";
        public const string Text_ChnName_Col_Name = "番組名";
        public const string Text_iepgName_Col_Name = "iEPG名";
        public const string Text_NewChnProfile = "新規プロファイル";
        public const string Text_ClearChnPrf_Warn_Title = "プロファイルの削除";
        public const string Text_ClearChnPrf_Warn = "プロファイル情報を削除しますか？";
        public const string Text_Err_NoProfileSelected = "有効なプロファイルが選択されていません";
        public const string Text_ResetiEPGName_Warn_Title = "県・エリアの変更";
        public const string Text_ResetiEPGName_Warn = "iEPG名はすべてリセットされます。\n\n変更しますか？";
        public const string Text_Err_NoAssoTVPIChn = "iEPG名が設定されていません。\n\n設定画面からiEPG名を設定してください。";
        public const string Text_Err_DeleteScheduledChn = "このチャンネルは予約録画/録音で使用されてるため削除できません。";
        public const string Text_RecStop_Start_CopyNever = "この番組は保護されているため、録画/録音できません。";
        public const string Text_RecStop_Prgs_CopyNever = "この番組は保護されています。録画/録音を停止します。";
        public const string Text_Src_TV = "テレビ";
        public const string Text_Src_Radio = "ラジオ";

        // Constants
        public const int CONST_ExtendLeftRightPanelWidth = 16;
        /// <summary>
        /// Layout sizes for the window pieces. UpdateVideoPanel reads the IndicatorRgn_Height and
        /// SubtitleRgn_Height fields rather than these consts, so changing a const here does not by
        /// itself change that layout.
        /// </summary>
        public const int CONST_TitlePanelHeight = 28;
        public const int CONST_StatusPanelHeight = 28;
        public const int CONST_IndicatorRgnHeight = 24;
        public const int CONST_SubtitleRgnHeight = 64;
        public const int CONST_ExtendUpDownPanelHeight = 16;
        public const int CONST_ControlBtnPanelHeight = 66;
        public const int CONST_TabPanelWidth = 25;
        public const int CONST_StopUVMeter_Timeout = 2;
        // Bitmap ids of the control and data panels in MoTV1DRes.dll. Each button's id is also
        // the command it sends. RESID_NULL is the first of the seven volume-level images.
        public const int RESID_CTRLPANEL_BG = 1104;
        public const int RESID_SKIPFRONT = 1105;
        public const int RESID_STOP = 1106;
        public const int RESID_PLAY = 1107;
        public const int RESID_PLAY_LONG = 1108;
        public const int RESID_PAUSE = 1109;
        public const int RESID_FORWARD = 1110;
        public const int RESID_RECORD = 1111;
        public const int RESID_RECORD_LONG = 1112;
        public const int RESID_NULL = 1113;
        public const int RESID_VOLUME_DOWN = 1120;
        public const int RESID_VOLUME_UP = 1121;
        public const int RESID_AUDIO_MODE = 1122;
        public const int RESID_AUDIO_MODE_LONG = 1123;
        public const int RESID_SETTING = 1124;
        public const int RESID_SETTING_LONG = 1125;
        public const int RESID_GUIDE = 1126;
        public const int RESID_GUIDE_LONG = 1127;
        public const int RESID_SRCTV = 1128;
        public const int RESID_SRCRD = 1129;
        public const int RESID_CHNUP = 1130;
        public const int RESID_CHN = 1131;
        public const int RESID_CHNDN = 1132;
        public const int RESID_DRAGBAR = 1133;
        public const int RESID_BTN_UP_MASK = 1134;
        public const int RESID_BTN_UP_MASK_LONG = 1135;
        public const int RESID_BTN_UP_MASK_LONGEST = 1136;
        public const int RESID_BTN_LEFTRIGHT_MASK = 1137;
        public const int RESID_BTN_LEFTRIGHT_MASK_INVERTED = 1138;
        public const int RESID_BTN_UPDOWN_MASK_SHORT = 1139;
        public const int RESID_BTN_UPDOWN_MASK = 1140;
        public const int RESID_BTN_UPDOWN_MASK_L3PIX = 1141;
        public const int RESID_BTN_TAB_MASK = 1142;
        public const int RESID_TABPANEL_BG = 1143;
        public const int RESID_NAVIPANEL_BG = 1144;
        public const int RESID_DATAPANEL_BG = 1145;
        public const int RESID_EMPTYRECT = 1146;
        public const int RESID_EMPTYRECTWITHBR = 1147;
        public const int RESID_TABBTN_TV = 1148;
        public const int RESID_TABBTN_RECORD = 1149;
        public const int RESID_TABBTN_DATA = 1150;
        public const int RESID_BTN_RELOAD = 1151;
        public const int RESID_BTN_BACK = 1152;
        public const int RESID_NAVIBTN_MASK = 1153;
        public const int RESID_NAVIBTN_NORM = 1154;
        public const int RESID_NAVIBTN_ENTERPRESSED = 1155;
        public const int RESID_NAVIBTN_UPPRESSED = 1156;
        public const int RESID_NAVIBTN_DOWNPRESSED = 1157;
        public const int RESID_NAVIBTN_LEFTPRESSED = 1158;
        public const int RESID_NAVIBTN_RIGHTPRESSED = 1159;
    
        // API Imports
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, int Msg,
            int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int ShowWindow(int hwnd, int nCmdShow);

        /// <summary>
        /// Returns the previous execution state, or zero on failure. SetLastError = true lets
        /// Marshal.GetLastWin32Error report the reason after a failed call.
        /// </summary>
        [DllImport("Kernel32.DLL", SetLastError = true)]
        private static extern EXECUTION_STATE SetThreadExecutionState(
            EXECUTION_STATE state);

        /// <summary>
        /// Returns false when Windows refuses to bring the window forward, so callers cannot assume
        /// the window became active.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        // Form members
        private bool[,] BtnState;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// These fourteen edge-bar bitmaps are filled only by InitOpenBar, from ids 1017 to 1030,
        /// and stay null until it succeeds. UpdateOpenBar is called only after all fourteen are
        /// non-null.
        /// </summary>
        private Bitmap _bm_Openbar_Right_Arrow;
        private Bitmap _bm_Openbar_Down_Left;
        private Bitmap _bm_Openbar_Down_Right;
        private Bitmap _bm_Openbar_HCenter;
        private Bitmap _bm_Openbar_Down_Arrow;
        private Bitmap _bm_Openbar_Up_Arrow;
        private Bitmap _bm_Openbar_Up_Left;
        private Bitmap _bm_Openbar_Up_Right;
        private Bitmap _bm_Openbar_VCenter;
        private Bitmap _bm_Openbar_Left_Down;
        private Bitmap _bm_Openbar_Left_Up;
        private Bitmap _bm_Openbar_Right_Down;
        private Bitmap _bm_Openbar_Right_Up;
        private Bitmap _bm_Openbar_Left_Arrow;
        private APP_DIMENSION_STATE AppDmsState;
        /// <summary>
        /// Chooses between ScreenRgnSize_Big (true) and ScreenRgnSize_Small (false) each time
        /// UpdateVideoPanel lays out the preview.
        /// </summary>
        private bool IsPreviewSizeUp;
        /// <summary>
        /// Readonly, so both preview sizes are fixed once construction ends. Switching the preview
        /// size means flipping IsPreviewSizeUp and calling UpdateVideoPanel again, not editing
        /// these.
        /// </summary>
        private readonly Size ScreenRgnSize_Small;
        private readonly Size ScreenRgnSize_Big;
        /// <summary>
        /// UpdateVideoPanel uses these readonly heights both to offset the strips under the preview
        /// and to size them.
        /// </summary>
        private readonly int IndicatorRgn_Height;
        private readonly int SubtitleRgn_Height;
        private readonly int DataBodyRgn_Width;
        private readonly bool bDisplayFFRW;
        /// <summary>
        /// A null TitlePanel makes both InitCornerBar and InitVideoPanel return false. StatusPanel
        /// is not null-checked before it is used.
        /// </summary>
        private CornerBar.CornerBar TitlePanel;
        private CornerBar.CornerBar StatusPanel;
        private ControlPanel.ControlPanel ControlBtnPanel;
        /// <summary>
        /// Receives four signal-level bitmaps, in id order 1067 to 1070, in InitVideoPanel. The
        /// width of the first bitmap becomes its RightPanelWidth.
        /// </summary>
        private IndicatorBar.IndicatorBar IndicatorBar_Inst;
        #region MOD 0405
        private DataPanel.DataPanel DataPanel_Inst;
        #endregion MOD 0405
        #region MOD 0506
        private SubtitleBar SubtitleBar_Inst;
        #endregion MOD 0506
        private PictureBox Video_PictureBox;
        /// <summary>
        /// In UpdateVideoPanel these nest by height. ScreenPanel covers the preview, indicator and
        /// subtitle strips, VideoPanel adds the control button panel, and VideoBasePanel adds the
        /// up/down edge panel on top of that.
        /// </summary>
        private DoubleBufferedPanel.DoubleBufferedPanel VideoBasePanel;
        private DoubleBufferedPanel.DoubleBufferedPanel DataBasePanel;
        private DoubleBufferedPanel.DoubleBufferedPanel ExtendUpDownPanel;
        private DoubleBufferedPanel.DoubleBufferedPanel ExtendLeftRightPanel;
        #region MOD 0620
        private DoubleBufferedPanel.DoubleBufferedPanel ExtendUpDownPanelCenter;
        private DoubleBufferedPanel.DoubleBufferedPanel ExtendUpDownPanelRight;
        private DoubleBufferedPanel.DoubleBufferedPanel ExtendUpDownPanelLeft;
        private DoubleBufferedPanel.DoubleBufferedPanel ExtendLeftRightPanelCenter;
        private DoubleBufferedPanel.DoubleBufferedPanel ExtendLeftrightPanelBottom;
        private DoubleBufferedPanel.DoubleBufferedPanel ExtendLeftRightPanelTop;
        #endregion MOD 0620
        #region MOD 0625
        private DoubleBufferedPanel.DoubleBufferedPanel ExtendUpDownPanelKnob;
        private DoubleBufferedPanel.DoubleBufferedPanel ExtendLeftRightPanelKnob;
        #endregion MOD 0625
        private DoubleBufferedPanel.DoubleBufferedPanel VideoPanel;
        #region MOD 0405
        private DoubleBufferedPanel.DoubleBufferedPanel ScreenPanel;
        #endregion MOD 0405
        private OpenFileDialog SelectFile_openFileDialog;
        private System.Windows.Forms.Timer Timer_Monitor;
        private System.Windows.Forms.Timer Timer_ScanCurrentEPG;
        private System.Windows.Forms.Timer Timer_DelayInit;
        #region MOD 0510
        private System.Windows.Forms.Timer Timer_TempMuteAfterTune;
        #endregion MOD 0510
        #region MOD 0617
        private System.Windows.Forms.Timer Timer_TempIgnoreDblClk;
        #endregion MOD 0617
        #region MOD 0620
        private System.Windows.Forms.Timer Timer_DelayQuitPlayback;
        #endregion MOD 0620
        #region MOD 0622
        private System.Windows.Forms.Timer Timer_CheckDevExist;
        #endregion MOD 0622
        #region MOD 0920
        private System.Windows.Forms.Timer Timer_PerformSleep;
        #endregion MOD 0920
        #region MOD 0926
        private System.ComponentModel.BackgroundWorker backgroundWorker_PowerOn;
        #endregion MOD 0926
        #region MOD 1004
        private System.ComponentModel.BackgroundWorker backgroundWorker_TVChnTune;
        private System.ComponentModel.BackgroundWorker backgroundWorker_RDChnTune;
        private System.ComponentModel.BackgroundWorker backgroundWorker_TVChnScan;
        private System.ComponentModel.BackgroundWorker backgroundWorker_RDChnScan;
        private System.ComponentModel.BackgroundWorker backgroundWorker_CNLevel;
        #endregion MOD 1004
        #region MOD 1027
        private System.Windows.Forms.Timer Timer_UpdateNewPreviewChn;
        #endregion MOD 1027
        #region MOD 1115
        private System.Windows.Forms.PictureBox UVMeterCtrl;
        private System.Windows.Forms.Timer Timer_UVMeterUpdate;
        #endregion MOD 1115
        #region MOD 0224_04
        private System.Windows.Forms.Timer Timer_DelaySettingClosed;
        #endregion MOD 0224_04

        // Application members
        public string App_Font_Name;
        public int App_Font_Size;
        public string[,] RadioChannelScanList;
        public string[] Args;
        public AppDBMgr m_AppDBMgr;
        public ScheInfoMgr m_ScheInfoMgr;
        public RecInfoMgr m_RecInfoMgr;
        public ArrayList m_TVEPGDataList;
        public ArrayList m_RDEPGDataList;
        public ArrayList m_SDTChnInfoList;
        public ArrayList m_TVNITServiceInfoList;
        public ArrayList m_RDNITServiceInfoList;
        public ArrayList m_PMTESInfoList;
        private ArrayList m_CurrEPGCellList;
        private Process HelpAppProcess;
        private M_Load_EagleDTV_Status m_LoadEglStatus;
        public bool m_bScanInPrgs;
        public ManagedEagleDTV m_EagleDTV;
        public NativeWin32Calls m_NTVWin32;
        public PowerMgr m_PowerMgr;
        private SettingWndForm m_SettingDlg;
        private SchedulerForm m_ScheForm;
        private VideoScreenForm VideoScreen;
        private ImageScreenForm ImageScreen;
        private PowerShutType m_PowerShutType;
        private M_DeviceType m_dtDeviceAvail;
        private int m_iSleepAfterReboot;
        private bool m_bDevicePowerOn;
        private bool m_bStartPassiveMode;
        private bool m_bPassiveMode;
        private bool m_bGUIInitDone;
        private bool m_bRestartApp;
        private bool m_bDevInitDone;
        private bool m_bDevInitInPrgs;
        private bool m_bAddEPGInPrgs;
        private bool m_bAppClosing;
        private bool m_EagleDTVOpenInPrgs;
        private bool m_bPausePlayback;
        private bool m_bCurrScanningCurrEPG;
        private bool m_bEPGWndFormOpen;
        private bool m_bProcessIEPG;
        private bool m_bPlaybackEnded;
        private bool m_bPlaybackRadioFile;
        private bool m_bFullScreen;
        private bool m_bTempIgnoreDblClk;
        private bool m_bValidChannel;
        private bool m_bResumingFromSleep;
        private bool m_bShowScheduler;
        private bool m_bShowScheDueNoticeDlg;
        private bool m_bDeleteAppReg;
        private bool m_bAlreadySetWakeUpTime;
        private bool m_bNITUpdated;
        private bool m_bCurrPrgmHasAudio;
        private bool m_bCurrPrgmHasVideo;
        public object m_EPGDataListAccessLock;
        public object m_RecordInfoAccessLock;
        public object m_ScheInfoAccessLock;
        public object m_NITInfoAccessLock;
        public object m_PMTESInfoAccessLock;
        public object m_UVMeterTimeoutAccessLock;
        private EPGWndForm m_EPGWndForm;
        private APP_OP_STATE m_CurrAppOpState;
        private APP_AUDIO_MODE m_CurrAudioMode;
        private TUNE_INFO m_CurrTuneInfo;
        private int m_iPriorToScanTuneChnIndex;
        private int m_iCurrScanTuneChnIndex;
        private int m_iManualAddedFreqChnToMonitor;
        private int m_iCurrStreamPosition;
        private uint m_iCurrPlaybackDurationMS;
        private int m_iCurrCopyGenStatus;
        private int m_iPlaybackSpeedLevel;
        private int m_iCurrentSignalLevel;
        private int m_iPeakMeterValA;
        private int m_iPeakMeterValB;
        private int m_iUVTimeOutCount;
        private int m_iStopUVTimeOutCount;
        private DateTime m_dtRecordStartTime;
        private SystemTrayNotification.SystemTrayNotifyIcon m_SysTrayNotify;
        private ContextMenu m_TrayContextMenu;
        private ContextMenu m_ChnListMenu;
        private ContextMenu m_AudioModeMenu;
        private INDV_RECORD_INFO m_CurrRecInfo;
        private ArrayList m_RecordInfoCellList;
        private DateTime m_CurrRecStartDateTime;
        private string m_CurrRecFilePath;
        private INDV_RECORD_INFO m_CurrPlaybackInfo;

#region Property

        /// <summary>
        /// Disposes the tray notification on every call, whether or not disposing is true, and does
        /// so before the designer components. base.Dispose runs last, so the form's own teardown
        /// sees these already released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_SysTrayNotify.Dispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilt on every read, so each of the three loaders below builds the path again and
        /// checks it with File.Exists. Static, so it can be read before any form exists.
        /// </summary>
        public static string ResourceFileName
        {
            get
            {
                String path;
                String fileName;
                System.Text.StringBuilder strBld_Path = new StringBuilder();

                SplitPath(System.Windows.Forms.Application.ExecutablePath,
                                out path, out fileName);

                // Adds a backslash only when the directory lacks one. For example, "C:\App" gives
                // "C:\App\MoTV1DRes.dll", while a root such as "C:\" gives "C:\MoTV1DRes.dll". The
                // directory must be non-empty, because its last character is read.
                if (path[path.Length - 1] == '\\')
                    strBld_Path.AppendFormat("{0}MoTV1DRes.dll", path);
                else
                    strBld_Path.AppendFormat("{0}\\MoTV1DRes.dll", path);

                return strBld_Path.ToString();
            }
        }

        /// <summary>
        /// Built like ResourceFileName, but it names JapanChn.xml in the executable's folder.
        /// </summary>
        public static string TVPIXMLFileName
        {
            get
            {
                String path;
                String fileName;
                System.Text.StringBuilder strBld_Path = new StringBuilder();

                SplitPath(System.Windows.Forms.Application.ExecutablePath,
                                out path, out fileName);

                if (path[path.Length - 1] == '\\')
                    strBld_Path.AppendFormat("{0}JapanChn.xml", path);
                else
                    strBld_Path.AppendFormat("{0}\\JapanChn.xml", path);

                return strBld_Path.ToString();
            }
        }
        /// <summary>
        /// An instance property, unlike the two above. It needs m_AppDBMgr and its
        /// AppSet_Prop.szRecordPath to be set and non-empty, because the last character is indexed.
        /// </summary>
        public string RecInfoFileName
        {
            get
            {
                System.Text.StringBuilder strBld_Path = new StringBuilder();

                // Same separator rule as the other paths. For example, a record path of "D:\Rec"
                // gives "D:\Rec\RecInfo.xml", and "D:\Rec\" gives the same result.
                if (m_AppDBMgr.AppSet_Prop.szRecordPath[m_AppDBMgr.AppSet_Prop.szRecordPath.Length - 1] == '\\')
                    strBld_Path.AppendFormat("{0}RecInfo.xml",
                                m_AppDBMgr.AppSet_Prop.szRecordPath);
                else
                    strBld_Path.AppendFormat("{0}\\RecInfo.xml",
                                m_AppDBMgr.AppSet_Prop.szRecordPath);

                return strBld_Path.ToString();
            }
        }
#region MOD 0224
        /// <summary>
        /// Built like ResourceFileName, pointing at UserGuide.chm beside the executable. It is an
        /// instance property, although it reads no instance state.
        /// </summary>
        public String HelpFileName
        {
            get
            {
                String path;
                String fileName;
                System.Text.StringBuilder strBld_Path = new StringBuilder();

                SplitPath(System.Windows.Forms.Application.ExecutablePath,
                                out path, out fileName);

                if (path[path.Length - 1] == '\\')
                    strBld_Path.AppendFormat("{0}UserGuide.chm", path);
                else
                    strBld_Path.AppendFormat("{0}\\UserGuide.chm", path);

                return strBld_Path.ToString();
            }
        }
#endregion MOD 0224

#endregion

#region GUI

        /// <summary>
        /// Runs the setup steps in order and returns false at the first failure. Later steps are
        /// then skipped, and nothing already loaded by earlier steps is undone.
        /// </summary>
        protected bool InitGUI()
        {
            // The corner bars go first. This step binds TitlePanel to this form and wires its
            // click handlers, and InitVideoPanel also refuses to run when TitlePanel is null.
            if (!InitCornerBar())
                return false;
            if (!InitOpenBar())
                return false;

            if (!InitVideoPanel())
                return false;

            if (!InitControlBtnPanel())
                return false;

            if (!InitDataPanel())
                return false;

            return true;
        }

        /// <summary>
        /// Fills the indicator bar with signal-level bitmaps and sets its panel widths. It returns
        /// false, without rendering, when TitlePanel is null, when the resource file is missing,
        /// when the library handle is zero, or when any step throws.
        /// </summary>
        protected bool InitVideoPanel()
        {
            if (TitlePanel == null)
                return false;

            #region MOD 0405
            // Stays 0 unless the first bitmap loads, but on every path that reaches the width
            // assignments that bitmap has loaded.
            int iBmWidth = 0;
            Bitmap bmSrc;

            if (File.Exists(MainApp.ResourceFileName) == true)
            {
                try
                {
                    // The using block releases the library on every exit, including the early
                    // return false inside it.
                    using (ResourceLibrary resDll = new ResourceLibrary())
                    {
                        resDll.Filename = MainApp.ResourceFileName;

                        if (resDll.Handle.Equals(IntPtr.Zero) == false)
                        {
                            // The width of the first bitmap is read at once. A null result
                            // therefore throws NullReferenceException, which the catch turns into
                            // false. The three later bitmaps are added without a null check.
                            bmSrc = ResourceLibrary.LoadBitmapResource(resDll, 1067);
                            iBmWidth = bmSrc.Width;
                            this.IndicatorBar_Inst.AddSignalLevelBitmap(bmSrc);

                            bmSrc = ResourceLibrary.LoadBitmapResource(resDll, 1068);
                            this.IndicatorBar_Inst.AddSignalLevelBitmap(bmSrc);

                            bmSrc = ResourceLibrary.LoadBitmapResource(resDll, 1069);
                            this.IndicatorBar_Inst.AddSignalLevelBitmap(bmSrc);

                            bmSrc = ResourceLibrary.LoadBitmapResource(resDll, 1070);
                            this.IndicatorBar_Inst.AddSignalLevelBitmap(bmSrc);
                        }
                        else
                            return false;
                    }
                }
                catch (System.Exception)
                {
                    // Any failure part-way leaves the indicator bar holding whatever bitmaps were
                    // already added, and its widths unset.
                    return false;
                }
            }
            else
                return false;

            // The widths must be set before RenderGUIResource, because rendering reads them. The
            // right panel is exactly as wide as the first signal bitmap.
            this.IndicatorBar_Inst.LeftPanelWidth = 60;
            this.IndicatorBar_Inst.RightPanelWidth = iBmWidth;
            this.IndicatorBar_Inst.RenderGUIResource();
            // Set after rendering, so the bar starts at level 0 once its graphics exist.
            this.IndicatorBar_Inst.SignalLevel = 0;
            #endregion MOD 0405

            return true;
        }

        /// <summary>
        /// プレビューのサイズ変更
        /// </summary>
        protected void UpdateVideoPanel()
        {
            // Worked example with a 320×180 preview, an IndicatorRgn_Height of 24 and a
            // SubtitleRgn_Height of 64: the indicator top is 180, the subtitle and meter top is
            // 204, and ScreenPanel is 268 high. With a control panel 66 high and an edge panel 16
            // high, VideoPanel is 334 high and VideoBasePanel is 350 high.
            Size previewSize;

            if (IsPreviewSizeUp == true)
            {
                previewSize = ScreenRgnSize_Big;
            }
            else
            {
                previewSize = ScreenRgnSize_Small;
            }

            #region MOD 0405
            // The indicator sits directly under the preview area, across its full width.
            this.IndicatorBar_Inst.Top = previewSize.Height;
            this.IndicatorBar_Inst.Left = 0;
            this.IndicatorBar_Inst.Size = new Size(previewSize.Width, IndicatorRgn_Height);

            #region MOD 0506
            // The subtitle bar and the UV meter get the same rectangle under the indicator, so
            // they overlap. Which one shows depends on their visibility, which is set outside this
            // method.
            this.SubtitleBar_Inst.Top = previewSize.Height + IndicatorRgn_Height;
            this.SubtitleBar_Inst.Left = 0;
            this.SubtitleBar_Inst.Size = new Size(previewSize.Width, SubtitleRgn_Height);
            #endregion MOD 0506

            #region MOD 1115
            this.UVMeterCtrl.Top = previewSize.Height + IndicatorRgn_Height;
            this.UVMeterCtrl.Left = 0;
            this.UVMeterCtrl.Size = new Size(previewSize.Width, SubtitleRgn_Height);
            #endregion MOD 1115

            // The panel heights add up the controls' actual Height values, not the readonly
            // fields. The sum is therefore right only if the sizes assigned above took effect, and
            // whatever size the control button and edge panels already have is used as it stands.
            this.VideoBasePanel.Size = new Size(
                previewSize.Width,
                previewSize.Height +
                this.IndicatorBar_Inst.Height +
                this.SubtitleBar_Inst.Height +
                this.ControlBtnPanel.Height +
                ExtendUpDownPanel.Height);

            // Same stack as VideoBasePanel, without the up/down edge panel.
            this.VideoPanel.Size = new Size(
                previewSize.Width,
                previewSize.Height +
                this.IndicatorBar_Inst.Height +
                this.SubtitleBar_Inst.Height +
                this.ControlBtnPanel.Height);

            // Covers only the preview, indicator and subtitle strips, which is the part that
            // changes with the preview size.
            this.ScreenPanel.Size = new Size(
                previewSize.Width,
                previewSize.Height +
                this.IndicatorBar_Inst.Height +
                this.SubtitleBar_Inst.Height);
            #endregion MOD 0405
        }

        /// <summary>
        /// Loads the title and status bar bitmaps and button images, checks the required ones, then
        /// configures, wires and renders both bars. It returns false when TitlePanel is null, when
        /// the file is missing, when the handle is zero, or when any required bitmap is null.
        /// </summary>
        protected bool InitCornerBar()
        {
            if (TitlePanel == null)
                return false;

            if (File.Exists(MainApp.ResourceFileName) == true)
            {
                try
                {
                    // The top/bottom role is set inside the try before loading, so a failed load
                    // still leaves these flags changed.
                    TitlePanel.IsTopBar = true;
                    StatusPanel.IsTopBar = false;
                    using (ResourceLibrary resDll = new ResourceLibrary())
                    {
                        resDll.Filename = MainApp.ResourceFileName;

                        if (resDll.Handle.Equals(IntPtr.Zero) == false)
                        {
                            // Title bar pieces. These six are the required ones checked below.
                            TitlePanel.LeftBitmap = ResourceLibrary.LoadBitmapResource(resDll, 1002);
                            TitlePanel.LeftBitmapMask = ResourceLibrary.LoadBitmapResource(resDll, 1034);
                            TitlePanel.CenterBitmap = ResourceLibrary.LoadBitmapResource(resDll, 1004);
                            TitlePanel.RightBitmap = ResourceLibrary.LoadBitmapResource(resDll, 1003);
                            TitlePanel.RightBitmapMask = ResourceLibrary.LoadBitmapResource(resDll, 1035);
                            TitlePanel.LogoBitmap = ResourceLibrary.LoadBitmapResource(resDll, 1099);

                            // Throwing here leaves the using block, which releases the library,
                            // and lands in the catch, which returns false. As a result, no
                            // handlers are wired and nothing is rendered.
                            if (TitlePanel.LeftBitmap == null || TitlePanel.LeftBitmapMask == null ||
                                TitlePanel.RightBitmap == null || TitlePanel.RightBitmapMask == null ||
                                TitlePanel.CenterBitmap == null || TitlePanel.LogoBitmap == null)
                                throw new Exception();

                            // Each button's command number is the same as its bitmap id, and all
                            // the buttons share the mask bitmap 1008. Button bitmaps are not in
                            // the null checks, so a missing one does not stop startup.
                            TitlePanel.HelpBtnInfo = new IndvBtnInfo();
                            TitlePanel.HelpBtnInfo.iBtnCmd = 1014;
                            TitlePanel.HelpBtnInfo.bm_Btn = ResourceLibrary.LoadBitmapResource(resDll, 1014);
                            TitlePanel.HelpBtnInfo.bm_Btn_Mask = ResourceLibrary.LoadBitmapResource(resDll, 1008);

                            TitlePanel.ResizeDnBtnInfo = new IndvBtnInfo();
                            TitlePanel.ResizeDnBtnInfo.iBtnCmd = 1102;
                            TitlePanel.ResizeDnBtnInfo.bm_Btn = ResourceLibrary.LoadBitmapResource(resDll, 1102);
                            TitlePanel.ResizeDnBtnInfo.bm_Btn_Mask = ResourceLibrary.LoadBitmapResource(resDll, 1008);

                            TitlePanel.ResizeUpBtnInfo = new IndvBtnInfo();
                            TitlePanel.ResizeUpBtnInfo.iBtnCmd = 1103;
                            TitlePanel.ResizeUpBtnInfo.bm_Btn = ResourceLibrary.LoadBitmapResource(resDll, 1103);
                            TitlePanel.ResizeUpBtnInfo.bm_Btn_Mask = ResourceLibrary.LoadBitmapResource(resDll, 1008);

                            TitlePanel.MinimizeBtnInfo = new IndvBtnInfo();
                            TitlePanel.MinimizeBtnInfo.iBtnCmd = 1016;
                            TitlePanel.MinimizeBtnInfo.bm_Btn = ResourceLibrary.LoadBitmapResource(resDll, 1016);
                            TitlePanel.MinimizeBtnInfo.bm_Btn_Mask = ResourceLibrary.LoadBitmapResource(resDll, 1008);

                            TitlePanel.MaximizeBtnInfo = new IndvBtnInfo();
                            TitlePanel.MaximizeBtnInfo.iBtnCmd = 1015;
                            TitlePanel.MaximizeBtnInfo.bm_Btn = ResourceLibrary.LoadBitmapResource(resDll, 1015);
                            TitlePanel.MaximizeBtnInfo.bm_Btn_Mask = ResourceLibrary.LoadBitmapResource(resDll, 1008);

                            TitlePanel.ExitBtnInfo = new IndvBtnInfo();
                            TitlePanel.ExitBtnInfo.iBtnCmd = 1013;
                            TitlePanel.ExitBtnInfo.bm_Btn = ResourceLibrary.LoadBitmapResource(resDll, 1013);
                            TitlePanel.ExitBtnInfo.bm_Btn_Mask = ResourceLibrary.LoadBitmapResource(resDll, 1008);

                            // Status bar pieces. LogoBitmapEx is also required here, giving seven
                            // checks instead of six.
                            StatusPanel.LeftBitmap = ResourceLibrary.LoadBitmapResource(resDll, 1005);
                            StatusPanel.LeftBitmapMask = ResourceLibrary.LoadBitmapResource(resDll, 1036);
                            StatusPanel.CenterBitmap = ResourceLibrary.LoadBitmapResource(resDll, 1007);
                            StatusPanel.RightBitmap = ResourceLibrary.LoadBitmapResource(resDll, 1006);
                            StatusPanel.RightBitmapMask = ResourceLibrary.LoadBitmapResource(resDll, 1037);
                            StatusPanel.LogoBitmap = ResourceLibrary.LoadBitmapResource(resDll, 1001);
                            StatusPanel.LogoBitmapEx = ResourceLibrary.LoadBitmapResource(resDll, 1100);

                            if (StatusPanel.LeftBitmap == null || StatusPanel.LeftBitmapMask == null ||
                                StatusPanel.RightBitmap == null || StatusPanel.RightBitmapMask == null ||
                                StatusPanel.CenterBitmap == null || StatusPanel.LogoBitmap == null || StatusPanel.LogoBitmapEx == null)
                                throw new Exception();
                        }
                        else
                            return false;
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            else
                return false;

            // Reached only after every required bitmap loaded, so a failed load leaves the bars
            // without a parent form, gaps or click handlers.
            TitlePanel.ParentForm = this;
            TitlePanel.ButtonGap = 1;
            StatusPanel.ButtonGap = 1;

            // The click handlers are attached before rendering, so the bars are live as soon as
            // they are drawn.
            TitlePanel.SetBtnClickEvent(new BtnClicked_delegate(TitleBtnClicked_Event));
            StatusPanel.SetBtnClickEvent(new BtnClicked_delegate(StatusBtnClicked_Event));

            TitlePanel.RenderGUIResource();
            StatusPanel.RenderGUIResource();

            return true;
        }

        /// <summary>
        /// Redraws both bars from the bitmaps already held. It relies on InitCornerBar having
        /// succeeded, because neither panel is null-checked here.
        /// </summary>
        protected void UpdateCornerBar()
        {
            TitlePanel.UpdateGUIResource();
            StatusPanel.UpdateGUIResource();
        }

        /// <summary>
        /// Loads the fourteen edge-bar bitmaps into fields, then lays them out through
        /// UpdateOpenBar. Unlike the other loaders, it does not check TitlePanel.
        /// </summary>
        protected bool InitOpenBar()
        {
            if (File.Exists(MainApp.ResourceFileName) == true)
            {
                try
                {
                    using (ResourceLibrary resDll = new ResourceLibrary())
                    {
                        resDll.Filename = MainApp.ResourceFileName;

                        if (resDll.Handle.Equals(IntPtr.Zero) == false)
                        {
                            _bm_Openbar_Right_Arrow = ResourceLibrary.LoadBitmapResource(resDll, 1017);
                            _bm_Openbar_Down_Left = ResourceLibrary.LoadBitmapResource(resDll, 1018);
                            _bm_Openbar_Down_Right = ResourceLibrary.LoadBitmapResource(resDll, 1019);
                            _bm_Openbar_HCenter = ResourceLibrary.LoadBitmapResource(resDll, 1020);
                            _bm_Openbar_Down_Arrow = ResourceLibrary.LoadBitmapResource(resDll, 1021);
                            _bm_Openbar_Up_Arrow = ResourceLibrary.LoadBitmapResource(resDll, 1022);
                            _bm_Openbar_Up_Left = ResourceLibrary.LoadBitmapResource(resDll, 1023);
                            _bm_Openbar_Up_Right = ResourceLibrary.LoadBitmapResource(resDll, 1024);
                            _bm_Openbar_VCenter = ResourceLibrary.LoadBitmapResource(resDll, 1025);
                            _bm_Openbar_Left_Down = ResourceLibrary.LoadBitmapResource(resDll, 1026);
                            _bm_Openbar_Left_Up = ResourceLibrary.LoadBitmapResource(resDll, 1027);
                            _bm_Openbar_Right_Down = ResourceLibrary.LoadBitmapResource(resDll, 1028);
                            _bm_Openbar_Right_Up = ResourceLibrary.LoadBitmapResource(resDll, 1029);
                            _bm_Openbar_Left_Arrow = ResourceLibrary.LoadBitmapResource(resDll, 1030);

                            // A missing bitmap returns false directly rather than throwing. The
                            // fields loaded before it keep their bitmaps, and UpdateOpenBar is not
                            // called.
                            if (_bm_Openbar_Right_Arrow == null || _bm_Openbar_Down_Left == null
                                || _bm_Openbar_Down_Right == null || _bm_Openbar_HCenter == null
                                || _bm_Openbar_Down_Arrow == null || _bm_Openbar_Up_Arrow == null
                                || _bm_Openbar_Up_Left == null || _bm_Openbar_Up_Right == null
                                || _bm_Openbar_VCenter == null || _bm_Openbar_Left_Down == null
                                || _bm_Openbar_Left_Up == null || _bm_Openbar_Right_Down == null
                                || _bm_Openbar_Right_Up == null || _bm_Openbar_Left_Arrow == null)
                                return false;
                        }
                        else
                            return false;
                    }
                }
                catch (System.Exception)
                {
                    return false;
                }
            }
            else
                return false;

            // Runs only once all fourteen bitmaps are present, so UpdateOpenBar can use every
            // field without a null check from this path.
            UpdateOpenBar();

            return true;
        }

#endregion
    }

}
