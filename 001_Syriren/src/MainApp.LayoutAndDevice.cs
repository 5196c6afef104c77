/*
 * Drives the main viewer form for the tuner. The constructor builds the default state, the lists,
 * the locks, the helper managers and the two owned overlay forms, then checks the database and
 * loads the saved schedules. InitDevice_Part1 loads and opens the driver and, on success, leaves
 * m_bDevInitInPrgs set; only InitDevice_Part2 or InitDevice_FromPlayback clear it afterwards, and
 * UninitDevice tears everything down. Layout changes go from SizeUpScreen, SetFullScreen or
 * ChangeAppDmsState into UpdateAppDmsSize, which sizes the form from its panels and places
 * VideoScreen and ImageScreen over Video_PictureBox. Programme guide entries reach ScheSettingForm
 * through AddEPGSchedule, or through ProcessIEPG and AddIEPGSchedule after a channel name lookup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;

using NS_ManagedEagleDTV;
using NativeWin32API;
using ControlPanel;
using SystemTrayNotification;

namespace Syriren
{
    public partial class MainApp : System.Windows.Forms.Form
    {
        #region Construction

        /// <summary>
        /// Sets the field defaults and creates the helpers and the overlay forms before
        /// InitializeComponent, and creates the tray icon and context menus after it.
        /// </summary>
        public MainApp()
        {
            // Three rows of seventeen on/off flags. Every row must keep the same length, because a
            // rectangular bool[,] initializer with uneven rows does not compile.
            BtnState = new bool[,]
            {
                { false, false, false, false, false, false, true, true, true, true, true, true, true, true, true, true, true },
                { false, false, true, false, false, false, false, true, true, true, true, false, true, false, false, false, false },
                { true, true, true, true, true, true, false, true, true, true, true, false, false, false, false, false, false }
            };
            // The window starts with every panel open, so the first UpdateAppDmsSize gives the
            // widest layout, including the tab strip and the data panel.
            AppDmsState = APP_DIMENSION_STATE.APP_DMS_ALL_OPEN;
            // Both preview regions are 4:3, at 320x240 and 480x360. GetAppDmsSize repeats the same
            // numbers as literals, so change both places together.
            ScreenRgnSize_Small = new Size(320, 240);
            ScreenRgnSize_Big = new Size(480, 360);
            // GetAppDmsSize uses the constants directly, while UpdateAppDmsSize uses these fields.
            // The two agree only while the fields keep their starting values.
            IndicatorRgn_Height = CONST_IndicatorRgnHeight;
            SubtitleRgn_Height = CONST_SubtitleRgnHeight;
            // This is the base width of the data panel body. In small mode DataPanelAreaWidth adds
            // the vertical scroll bar width to it.
            DataBodyRgn_Width = 240;
            bDisplayFFRW = true;
            App_Font_Name = "sk1seg";
            App_Font_Size = 12;
            // Eight rows of five strings each. The rows differ only in the second field, which
            // runs from 1 to 8.
            RadioChannelScanList = new string[,]
            {
                { "7", "1", "0", "", "" },
                { "7", "2", "0", "", "" },
                { "7", "3", "0", "", "" },
                { "7", "4", "0", "", "" },
                { "7", "5", "0", "", "" },
                { "7", "6", "0", "", "" },
                { "7", "7", "0", "", "" },
                { "7", "8", "0", "", "" }
            };
            // These are non-generic ArrayLists, so items come back as object and must be cast by
            // whoever reads them.
            m_TVEPGDataList = new ArrayList();
            m_RDEPGDataList = new ArrayList();
            m_SDTChnInfoList = new ArrayList();
            m_TVNITServiceInfoList = new ArrayList();
            m_RDNITServiceInfoList = new ArrayList();
            m_PMTESInfoList = new ArrayList();
            m_CurrEPGCellList = new ArrayList();
            // The driver wrapper is created here but not loaded. InitDevice_Part1 later loads it
            // against VideoScreen's window handle and opens it.
            m_EagleDTV = new ManagedEagleDTV();
            m_NTVWin32 = new NativeWin32Calls();
            m_PowerMgr = new PowerMgr();
            // The form starts in passive mode. ActivateScheduleMode(false) clears this flag only
            // once a device is found.
            m_bPassiveMode = true;
            // The driver open stays marked as pending until InitDevice_Part1 returns, whether it
            // succeeds or fails.
            m_EagleDTVOpenInPrgs = true;
            // Each data group has its own lock object, so code holding one group's lock does not
            // block users of another group.
            m_EPGDataListAccessLock = new object();
            m_RecordInfoAccessLock = new object();
            m_ScheInfoAccessLock = new object();
            m_NITInfoAccessLock = new object();
            m_PMTESInfoAccessLock = new object();
            m_UVMeterTimeoutAccessLock = new object();
            m_dtRecordStartTime = new DateTime();
            m_CurrRecInfo = new INDV_RECORD_INFO();
            m_RecordInfoCellList = new ArrayList();
            // The filter is added for the whole application thread, so it sees every queued
            // message before any form does.
            Application.AddMessageFilter(new MessageFilter(this));
            m_AppDBMgr = new AppDBMgr(this);
            m_ScheInfoMgr = new ScheInfoMgr(this);
            m_RecInfoMgr = new RecInfoMgr(this);
            m_ScheForm = new SchedulerForm(this);
            VideoScreen = new VideoScreenForm(this);
            ImageScreen = new ImageScreenForm(this);
            // Owned forms stay above their owner and are minimized and closed with it. This keeps
            // both overlay forms on top of the main window.
            VideoScreen.Owner = this;
            ImageScreen.Owner = this;
            Control.CheckForIllegalCrossThreadCalls = false;
            InitializeComponent();
            m_TrayContextMenu = new ContextMenu();
            m_TrayContextMenu.Popup += new EventHandler(SysTrayMenuPopup);
            // The tray icon takes the form's Icon and Text_MoTVGeneric. SysTrayMenuPopup runs just
            // before each display of the tray menu, as do the Popup handlers of the two menus that
            // follow.
            m_SysTrayNotify = new SystemTrayNotifyIcon(this, true, Text_MoTVGeneric, Icon, m_TrayContextMenu);
            m_ChnListMenu = new ContextMenu();
            m_ChnListMenu.Popup += new EventHandler(ChnListMenuPopup);
            m_AudioModeMenu = new ContextMenu();
            m_AudioModeMenu.Popup += new EventHandler(AudioModeMenuPopup);
            // The database is checked before the schedule manager loads, so schedules are read
            // only after that check.
            m_AppDBMgr.CheckDBValidity();
            m_ScheInfoMgr.Load();
        }

        #endregion //Construction

        #region App Start

        /// <summary>
        /// Starts a file or program through the shell with the open verb, so a document opens in
        /// its associated application. Any failure, such as a missing file, is caught and dropped,
        /// so the caller gets neither a result nor an error.
        /// </summary>
        public static void ExecuteApp(string Filename, string Param, string RunDir)
        {
            try
            {
                System.Diagnostics.Process newApp = new Process();
                System.Diagnostics.ProcessStartInfo childAppStartProps = new System.Diagnostics.ProcessStartInfo(Filename);
                childAppStartProps.UseShellExecute = true;
                childAppStartProps.WorkingDirectory = RunDir;
                childAppStartProps.Verb = "open";
                childAppStartProps.Arguments = Param;
                newApp.StartInfo = childAppStartProps;
                newApp.Start();
            }
            catch (Exception)
            {
            }
        }

    #endregion //App Start

        #region Utility
        /// <summary>
        /// Scans backward for the last backslash, slash or colon and cuts just after it, so dir
        /// keeps the separator. C:\rec\a.ts gives C:\rec\ and a.ts; C:a.ts gives C: and a.ts. A
        /// path with no separator gives an empty dir and the whole path as name, and an empty path
        /// gives two empty strings. A null path throws on Length.
        /// </summary>
        public static void SplitPath(string path, out string dir, out string name)
        {
            int length = path.Length;
            for (; length > 0; length--)
            {
                char ch = path[length-1];
                if ('\\' == ch || '/' == ch || ':' == ch)
                    break;
            }
            dir = path.Substring(0, length);
            name = path.Substring(length);
        }

        #endregion //Utility

        #region Size Up/Down
        
        public APP_DIMENSION_STATE CurrAppDms
        {
            get { return AppDmsState; }
        }

        /// <summary>
        /// Exactly one of the two resize buttons is visible at a time: the size-up button when the
        /// argument is true, the size-down button otherwise.
        /// </summary>
        private void ToggleResizeButton(bool bShowSizeUp)
        {
            TitlePanel.ResizeDnBtnInfo.BtnCtrl.Visible = (!bShowSizeUp);
            TitlePanel.ResizeUpBtnInfo.BtnCtrl.Visible = bShowSizeUp;
        }

        /// <summary>
        /// Streaming is stopped while the source size changes. It restarts only after SizeUpScreen
        /// has recomputed the output rectangle from the new source height for the current size
        /// mode.
        /// </summary>
        private void UpdateSourceVideoSize(int iSrcWidth, int iSrcHeight)
        {
            m_EagleDTV.Stop();			
            M_struct_VIDEORECT videoIn = new M_struct_VIDEORECT();
			videoIn.iCX = iSrcWidth;
			videoIn.iCY = iSrcHeight;
			m_EagleDTV.SetVideoSize(videoIn);
			SizeUpScreen(IsPreviewSizeUp);
			m_EagleDTV.Start();
        }

        private void SizeUpScreen(bool bUp)
        {
            // Subtitles are switched off and cleared before anything moves. They are switched back
            // on and repositioned only at the end, after the new subtitle resolution is set.
            m_EagleDTV.EnableSubTitle(false);
            m_EagleDTV.ClearSubTitle();
            if (bUp)
            {
                IsPreviewSizeUp = true;
                ControlBtnPanel.IsLargeSizeMode = true;
                // Both overlay forms are hidden before the relayout. Further down, VideoScreen is
                // shown again only when the programme has video.
                VideoScreen.Visible = false;
                ImageScreen.Visible = false;

                #region minimize screen size at stop state
                M_struct_VIDEORECT videoIn = new M_struct_VIDEORECT();
                m_EagleDTV.GetVideoSize(videoIn);
                M_struct_VIDEORECT videoOut = new M_struct_VIDEORECT();
                // A source height divisible by 9 is letterboxed at 16:9 inside the 480x360 region.
                // The height is 480*9/16 = 270 and the top offset is 360/2 - 270/2 = 45, at full
                // width. Any other height fills the whole region.
                if (0 == (videoIn.iCY % 9))
                {
                    videoOut.iCX = ScreenRgnSize_Big.Width;						
                    videoOut.iCY = (ScreenRgnSize_Big.Width * 9 / 16);
                    videoOut.iX = 0;
                    videoOut.iY = ScreenRgnSize_Big.Height / 2 - videoOut.iCY/2;
                }
                else
                {
                    videoOut.iX = 0;
				    videoOut.iY = 0;
				    videoOut.iCX = ScreenRgnSize_Big.Width; 				
				    videoOut.iCY = ScreenRgnSize_Big.Height; 				
                }
				m_EagleDTV.SetVideoWindowPosition(videoOut);
                #endregion
				
				// UpdateAppDmsSize reads IsPreviewSizeUp to size the form and the overlays, so
				// that flag must be set before this call.
				UpdateAppDmsSize();
            }
            else
            {
                IsPreviewSizeUp = false;
                ControlBtnPanel.IsLargeSizeMode = false;
                VideoScreen.Visible = false;
                ImageScreen.Visible = false;
                VideoScreen.Size = ScreenRgnSize_Small;

                #region minimize screen size at stop state
                M_struct_VIDEORECT videoIn = new M_struct_VIDEORECT();
                m_EagleDTV.GetVideoSize(videoIn);
                M_struct_VIDEORECT videoOut = new M_struct_VIDEORECT();
                // The small region follows the same rule. A letterboxed picture is 320*9/16 = 180
                // high with a top offset of 120 - 90 = 30.
                if (0 == (videoIn.iCY % 9))
                {
                    videoOut.iCX = ScreenRgnSize_Small.Width;
                    videoOut.iCY = (ScreenRgnSize_Small.Width * 9 / 16);
                    videoOut.iX = 0;
                    videoOut.iY = ScreenRgnSize_Small.Height / 2 - videoOut.iCY / 2;
                }
                else
                {
                    videoOut.iX = 0;
                    videoOut.iY = 0;
                    videoOut.iCX = ScreenRgnSize_Small.Width;
                    videoOut.iCY = ScreenRgnSize_Small.Height;
                }
                m_EagleDTV.SetVideoWindowPosition(videoOut);
                #endregion
				
				UpdateAppDmsSize();
			}

            if (m_bCurrPrgmHasVideo)
            {
                VideoScreen.Visible = true;
                VideoScreen.BringToFront();
            }
            else
            {
                VideoScreen.Visible = false;
            }

            // Passing the inverse shows the size-up button in small mode and the size-down button
            // in big mode.
            ToggleResizeButton(!IsPreviewSizeUp);
            UpdateControlBtnPanelBtnState(true);
            // Mute is reapplied from the saved setting after every layout change.
            SetVolMute(m_AppDBMgr.AppSet_Prop.bMute);
            // The subtitle resolution depends on the mode. Big mode passes 2 with the indicator
            // height constant, and small mode passes 3 and 16.
            if (IsPreviewSizeUp)
            {
                m_EagleDTV.SetSubTitleResolution(2, (short)CONST_IndicatorRgnHeight);
            }
            else
            {
                m_EagleDTV.SetSubTitleResolution(3, 16);
            }
            m_EagleDTV.EnableSubTitle(true);			
            m_EagleDTV.RepositionSubTitle();	
        }

        /// <summary>
        /// Entering full screen stretches VideoScreen over the primary screen and fits the video
        /// inside it by aspect ratio. Leaving full screen goes back through SizeUpScreen, which
        /// recomputes the output rectangle and the form layout for the current size mode.
        /// </summary>
        private void SetFullScreen(bool bFullscreen)
        {
            if (true == bFullscreen)
            {
                m_bFullScreen = true;
                VideoScreen.TopMost = true;
                // Full screen always uses the primary monitor's bounds, and TopMost keeps the
                // video form above other windows.
                VideoScreen.Bounds = new Rectangle(0, 0, Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);

                M_struct_VIDEORECT videoIn = new M_struct_VIDEORECT();
                m_EagleDTV.GetVideoSize(videoIn);
                float screenRatio = (float)Screen.PrimaryScreen.Bounds.Width/(float)Screen.PrimaryScreen.Bounds.Height;
                float videoRatio = (float)videoIn.iCX / (float)videoIn.iCY;
                M_struct_VIDEORECT videoOut = new M_struct_VIDEORECT();
                // The ratio test is exact float equality. Nearly equal ratios go to one of the
                // fitting branches below, which then fill almost the whole screen.
                if (screenRatio == videoRatio)
                {
                    videoOut.iCX = Screen.PrimaryScreen.Bounds.Width;
                    videoOut.iCY = Screen.PrimaryScreen.Bounds.Height;
                    videoOut.iX = 0;
                    videoOut.iY = 0;
                }
                else if (screenRatio > videoRatio)
                {
                    // When the screen is wider than the video, the picture takes the full height
                    // and is centred with bars at the sides. A 1920x1080 screen and a 320x240
                    // video give a width of 1080*1.333 = 1440 and a left offset of 960 - 720 =
                    // 240.
                    videoOut.iCX = (int)(Screen.PrimaryScreen.Bounds.Height * videoRatio);
                    videoOut.iCY = Screen.PrimaryScreen.Bounds.Height;
                    videoOut.iX = Screen.PrimaryScreen.Bounds.Width / 2 - videoOut.iCX / 2;
                    videoOut.iY = 0;
                }
                else
                {
                    // When the screen is narrower than the video, the picture takes the full width
                    // and is centred with bars above and below. A 1280x1024 screen and a 16:9
                    // video give a height of 1280/1.778 = 720 and a top offset of 512 - 360 = 152.
                    videoOut.iCX = Screen.PrimaryScreen.Bounds.Width;
                    videoOut.iCY = (int)(Screen.PrimaryScreen.Bounds.Width / videoRatio);
                    videoOut.iX = 0;
                    videoOut.iY = Screen.PrimaryScreen.Bounds.Height / 2 - videoOut.iCY / 2;
                }
				m_EagleDTV.SetVideoWindowPosition(videoOut);
            }
            else
            {
                // TopMost is cleared before SizeUpScreen shrinks the video form back into the
                // window layout.
                m_bFullScreen = false;
                VideoScreen.TopMost = false;
                SizeUpScreen(IsPreviewSizeUp);
            }
        }

        /// <summary>
        /// A vertical toggle switches only between NOT_OPEN and ONLY_DOWN_OPEN, and a horizontal
        /// one only between ONLY_DOWN_OPEN and ALL_OPEN. A vertical toggle from ALL_OPEN, or a
        /// horizontal one from NOT_OPEN, leaves the state unchanged. The form is still resized and
        /// the BML page reloaded in those cases.
        /// </summary>
        private void ChangeAppDmsState(bool bVertical)
        {
            if (true == bVertical)
            {
                if (AppDmsState == APP_DIMENSION_STATE.APP_DMS_NOT_OPEN)
                {
                    AppDmsState = APP_DIMENSION_STATE.APP_DMS_ONLY_DOWN_OPEN;
                }
                else if(AppDmsState == APP_DIMENSION_STATE.APP_DMS_ONLY_DOWN_OPEN)
                {
                    AppDmsState = APP_DIMENSION_STATE.APP_DMS_NOT_OPEN;
                }
            }
            else
            {
                if (AppDmsState == APP_DIMENSION_STATE.APP_DMS_ONLY_DOWN_OPEN)
                {
                    AppDmsState = APP_DIMENSION_STATE.APP_DMS_ALL_OPEN;
                }
                else if (AppDmsState == APP_DIMENSION_STATE.APP_DMS_ALL_OPEN)
                {
                    AppDmsState = APP_DIMENSION_STATE.APP_DMS_ONLY_DOWN_OPEN;
                }
            }
            UpdateAppDmsSize();
            // With every panel open, the BML page is reloaded with true only when BML is the
            // current view. The current EPG list is refreshed when EPG is the view and no EPG scan
            // is running. With the data panel hidden, the page is reloaded with false.
            if (AppDmsState == APP_DIMENSION_STATE.APP_DMS_ALL_OPEN)
            {
                if (DataPanel_Inst.CurrViewMode == DataPanel.ViewMode.ViewMode_Data)
                {
                    ReloadBMLPage(true);
                }
                else
                {
                    ReloadBMLPage(false);
                }

                if (DataPanel_Inst.CurrViewMode == DataPanel.ViewMode.ViewMode_TV)
                {
                    if (false == m_bCurrScanningCurrEPG)
                    {
                        UpdateCurrentEPGList();
                    }
                }
            }
            else
            {
                ReloadBMLPage(false);
            }
        }

        #endregion

        #region Size and Positioning
        
        /// <summary>
        /// VideoScreen and ImageScreen are separate top-level forms, so they are placed at the
        /// screen coordinates of Video_PictureBox's top-left corner rather than laid out as child
        /// controls. Either form is recreated first if it is null.
        /// </summary>
        private void UpdateVideoScreen(bool bForceShow)
        {
            if (null == VideoScreen)
            {
                VideoScreen = new VideoScreenForm(this);
            }
            if (null == ImageScreen)
            {
                ImageScreen = new ImageScreenForm(this);
            }
            Point actionRgnLoc = new Point();
            actionRgnLoc = Video_PictureBox.PointToScreen(new Point(0, 0));
            VideoScreen.Location = actionRgnLoc;
            ImageScreen.Location = actionRgnLoc;
            ImageScreen.Owner = this;
            VideoScreen.Owner = this;
            // Video_PictureBox is sized from the current mode first, and VideoScreen then copies
            // that size, so the picture box stays the reference for both.
            if (true == IsPreviewSizeUp)
            {
                Video_PictureBox.Size = new Size(ScreenRgnSize_Big.Width, ScreenRgnSize_Big.Height);
                ImageScreen.Size = new Size(ScreenRgnSize_Big.Width, ScreenRgnSize_Big.Height);
            }
            else
            {
                Video_PictureBox.Size = new Size(ScreenRgnSize_Small.Width, ScreenRgnSize_Small.Height);
                ImageScreen.Size = new Size(ScreenRgnSize_Small.Width, ScreenRgnSize_Small.Height);
            }
            VideoScreen.Size = Video_PictureBox.Size;

            // bForceShow shows VideoScreen even without video; InitDevice_Part1 uses this for the
            // loading indicator. The settings dialog is raised afterwards so that it stays above
            // the video form.
            if (m_bCurrPrgmHasVideo || bForceShow)
            {
                VideoScreen.BringToFront();
                VideoScreen.Visible = true;
                if (null != m_SettingDlg)
                {
                    m_SettingDlg.BringToFront();
                }
            }
            else
            {
                VideoScreen.Visible = false;
            }

            // The image screen is shown only when three things hold: nothing forces the video
            // form, the programme has no video, and either the saved preview source is radio or a
            // radio file is playing back. In every other case the image screen is hidden.
            if (false == bForceShow &&
                false == m_bCurrPrgmHasVideo &&
                (((int)PVW_SOURCE.PVW_SOURCE_RADIO == m_AppDBMgr.AppSet_Prop.iCurrPvwSource) ||
                (APP_OP_STATE.APP_OP_PLAYBACK == m_CurrAppOpState && true == m_bPlaybackRadioFile)
                ))
            {
                ImageScreen.DisplayImage(IsPreviewSizeUp);
            }
            else
            {
                ImageScreen.Visible = false;
            }
        }

        /// <summary>
        /// Computes a size for any state without touching the form. It uses fixed sizes (480x360
        /// or 320x240, plus 56 and the CONST_ sizes), where UpdateAppDmsSize uses the live panel
        /// sizes. In small mode, NOT_OPEN gives a width of 320 + 16 = 336. A value outside the
        /// three states leaves dms at 0x0.
        /// </summary>
        public void GetAppDmsSize(APP_DIMENSION_STATE ads, out Size dms)
        {
            dms = new Size();
            Size videoArea = new Size();
            if (true == IsPreviewSizeUp)
            {                
                videoArea = new Size(480, 360);
            }
            else
            {                
                videoArea = new Size(320, 240);
            }

            if (APP_DIMENSION_STATE.APP_DMS_NOT_OPEN == ads)
            {
                dms.Width = (videoArea.Width + CONST_ExtendLeftRightPanelWidth);
                dms.Height = (56 + videoArea.Height + CONST_IndicatorRgnHeight + CONST_SubtitleRgnHeight + CONST_ExtendUpDownPanelHeight);
            }
            else if (APP_DIMENSION_STATE.APP_DMS_ONLY_DOWN_OPEN == ads)
            {
                dms.Width = (videoArea.Width + CONST_ExtendLeftRightPanelWidth);
                dms.Height = (56 + videoArea.Height + CONST_IndicatorRgnHeight + CONST_SubtitleRgnHeight + CONST_ExtendUpDownPanelHeight + CONST_ControlBtnPanelHeight);
            }
            else if (APP_DIMENSION_STATE.APP_DMS_ALL_OPEN == ads)
            {
                dms.Width = (videoArea.Width + CONST_ExtendLeftRightPanelWidth + CONST_TabPanelWidth + DataPanelAreaWidth);
                dms.Height = (56 + videoArea.Height + CONST_IndicatorRgnHeight + CONST_SubtitleRgnHeight + CONST_ExtendUpDownPanelHeight + CONST_ControlBtnPanelHeight);
            }
        }

        /// <summary>
        /// Sets the form's own Width and Height by summing the current panel sizes for AppDmsState.
        /// It then repositions the video panel, the overlays, the open bar, the corner bar and the
        /// button panel against the new size.
        /// </summary>
        private void UpdateAppDmsSize()
        {
            Size videoArea = new Size();
            if (true == IsPreviewSizeUp)
            {
                videoArea = ScreenRgnSize_Big;
            }
            else
            {
                videoArea = ScreenRgnSize_Small;
            }
            if (APP_DIMENSION_STATE.APP_DMS_NOT_OPEN == AppDmsState)
            {
                Width = (videoArea.Width + ExtendLeftRightPanel.Width);
                Height = (TitlePanel.Height + StatusPanel.Height + videoArea.Height + IndicatorRgn_Height + SubtitleRgn_Height + ExtendUpDownPanel.Height);
            }
            else if (APP_DIMENSION_STATE.APP_DMS_ONLY_DOWN_OPEN == AppDmsState)
            {
                Width = (videoArea.Width + ExtendLeftRightPanel.Width);
                Height = (TitlePanel.Height + StatusPanel.Height + videoArea.Height + IndicatorRgn_Height + SubtitleRgn_Height + ExtendUpDownPanel.Height + ControlBtnPanel.Height);
            }
            else if(APP_DIMENSION_STATE.APP_DMS_ALL_OPEN == AppDmsState)
            {
                // The tab strip width comes from the width of the data panel's tab background
                // bitmap, so a different bitmap changes the window width.
                Width = (videoArea.Width + ExtendLeftRightPanel.Width + DataPanel_Inst.TabBaseBkgndBitmap.Width + DataPanelAreaWidth);
                Height = (TitlePanel.Height + StatusPanel.Height  + videoArea.Height + IndicatorRgn_Height + SubtitleRgn_Height + ExtendUpDownPanel.Height + ControlBtnPanel.Height);
            }
            m_iStopUVTimeOutCount = CONST_StopUVMeter_Timeout;
            UpdateVideoPanel();
            UpdateVideoScreen(false);
            UpdateVideoScreen(false);
            UpdateOpenBar();
            UpdateCornerBar();
            UpdateControlBtnPanel();
        }

        /// <summary>
        /// In small mode the data panel leaves room for a vertical scroll bar. With the default 240
        /// and a 17-pixel scroll bar it is 257 wide; big mode uses 240.
        /// </summary>
        public int DataPanelAreaWidth
        {
            get 
            {
                if (IsPreviewSizeUp)
                {
                    return DataBodyRgn_Width;
                }
                else
                {
                    return (DataBodyRgn_Width + SystemInformation.VerticalScrollBarWidth);
                }
            }
        }

        /// <summary>
        /// The width is fixed at 341. The height is that of the small-mode form with the button
        /// panel open, whatever the current size mode is.
        /// </summary>
        public Size SettingWndFormSize
        {
            get { return new Size(341, TitlePanel.Height + StatusPanel.Height + ScreenRgnSize_Small.Height + IndicatorRgn_Height + SubtitleRgn_Height + ExtendUpDownPanel.Height + ControlBtnPanel.Height); }
        }
        #endregion
        #region Control
        /// <summary>
        /// Powering on succeeds only when the driver returns 0, and only then is the device marked
        /// as on. Powering off is not checked and always reports true.
        /// </summary>
        public bool PowerOn(bool bOn)
        {

            if (true == bOn)
            {
                if (0 == m_EagleDTV.PowerOn())
                {
                    m_bDevicePowerOn = true;
                    return true;
                }
            }
            else
            {
                m_EagleDTV.PowerOff();
                m_bDevicePowerOn = false;
                return true;
            }
            return false;
        }

        public bool StartAtPassiveMode
        {
            get { return m_bStartPassiveMode; }
            set
            {
                m_bStartPassiveMode = value;
            }
        }

        public APP_OP_STATE CurrAppOpState
        {
            get { return m_CurrAppOpState; }
        }

        /// <summary>
        /// Maps the driver's device type code to a display name. Two codes share Text_MoTV1DE, and
        /// any unlisted code gives Text_MoTV_NoDevCode.
        /// </summary>
        public string DeviceName
        {
            get
            {
                int iDevType = (int)m_EagleDTV.Prop_DeviceType;
                if (0x2000 == iDevType || 0x2020 == iDevType)
                {
                    return Text_MoTV1DE;
                }
                if (0x2010 == iDevType)
                {
                    return Text_MoTV1DR;
                }
                if (0x1000 == iDevType)
                {
                    return Text_MoTV1D;
                }
                return Text_MoTV_NoDevCode;
            }
        }

        public int SleepTypeAfterReboot
        {
            get { return m_iSleepAfterReboot; }
            set
            {
                m_iSleepAfterReboot = value;
            }
        }

        /// <summary>
        /// Shows the loading indicator on a forced-visible VideoScreen and disables the buttons and
        /// the data panel before loading the driver. On success m_bDevInitInPrgs stays set and the
        /// panels stay disabled until InitDevice_Part2 or InitDevice_FromPlayback runs. On failure
        /// the flag is cleared here.
        /// </summary>
        public bool InitDevice_Part1()
        {
            bool bRet = false;
            m_bDevInitInPrgs = true;
            VideoScreen.LoadCircleActive = true;
            UpdateVideoScreen(true);
            UpdateControlBtnPanelBtnState(false);
            DisableDataPanel(true);
            if (null != m_EagleDTV)
            {            
                //************ Load driver***********
                m_LoadEglStatus = m_EagleDTV.LoadEagleDTVDev(VideoScreen.Handle);
                // A missing audio renderer or a USB audio device still counts as loaded. Those two
                // cases only raise a modal warning before the device is opened.
                if (M_Load_EagleDTV_Status.LOAD_DEVICE_SUCCESS == m_LoadEglStatus || M_Load_EagleDTV_Status.LOAD_DEVICE_FAILED_NOAUDDEVRND == m_LoadEglStatus
                    || M_Load_EagleDTV_Status.LOAD_DEVICE_AUDIO_DEVICE_IS_USB == m_LoadEglStatus)
                {
                    m_dtDeviceAvail = m_EagleDTV.IsDeviceExist();
                    string szWarnMsg = "";
                    if (M_Load_EagleDTV_Status.LOAD_DEVICE_FAILED_NOAUDDEVRND == m_LoadEglStatus)
                    {
                        szWarnMsg = Text_Err_NoAudDevRndr;
                    }
                    else if (M_Load_EagleDTV_Status.LOAD_DEVICE_AUDIO_DEVICE_IS_USB == m_LoadEglStatus)
                    {
                        szWarnMsg = Text_Err_AudDevIsUSB;
                    }
                    if (szWarnMsg.Length > 0)
                    {
                        MessageBox.Show(szWarnMsg, Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    // The window message and the SDT, EIT, PMT ES, NIT and file callbacks are
                    // registered before OpenEagleDTV, so they are in place as soon as the device
                    // is open.
                    m_EagleDTV.SetNotifyWindow(this.Handle, 0x8100u);
                    m_EagleDTV.SetUpdateSDTNotification(UpdateSDTCallbackEvent);
                    m_EagleDTV.SetUpdateEITNotification(UpdateEITCallbackEvent);
                    m_EagleDTV.SetUpdatePMTESNotification(UpdatePMTESCallbackEvent);
                    m_EagleDTV.SetUpdateNITSLNotification(UpdateNITSLCallbackEvent);
                    m_EagleDTV.SetUpdateFileNotification(UpdateFileCallbackEvent);

                    int iRet = 0;
                    // The saved device mode integer is cast straight to the driver's mode enum.
                    // Any nonzero return marks the load as failed, even though the driver itself
                    // loaded.
                    iRet = (int)m_EagleDTV.OpenEagleDTV((NS_ManagedEagleDTV.M_EglDeviceMode)(m_AppDBMgr.AppSet_Prop.iDeviceMode), null);
                    if (0 != iRet)
                    {
                        m_LoadEglStatus = M_Load_EagleDTV_Status.LOAD_DEVICE_FAILED;
                    }
                    else
                    {
                        // Subtitles are attached to the subtitle bar's window before they are
                        // enabled and positioned.
                        m_EagleDTV.InitSubTitle(SubtitleBar_Inst.Handle);
                        m_EagleDTV.EnableSubTitle(true);
                        m_EagleDTV.RepositionSubTitle();
                        // The power-on worker starts with WORKER_ARG_POWERON_PART1 only when it is idle. If it
                        // is busy, no second run is queued, but the method still reports success.
                        if (false == backgroundWorker_PowerOn.IsBusy)
                        {
                            backgroundWorker_PowerOn.RunWorkerAsync(WORKER_ARG_POWERON_PART1);
                        }
                        m_LoadEglStatus = M_Load_EagleDTV_Status.LOAD_DEVICE_SUCCESS;
                        bRet = true;
                    }
                }
            }
            m_EagleDTVOpenInPrgs = false;
            if (false == bRet)
            {
                m_bDevInitInPrgs = false;
            }
            return bRet;
        }

        /// <summary>
        /// Finishes start-up in this order: applies the saved preview source, starts the monitor
        /// and meter timers, re-enables the panels and buttons, and reapplies mute. It then watches
        /// the record folder and reloads recorded file information. It always returns true and
        /// clears m_bDevInitInPrgs.
        /// </summary>
        public bool InitDevice_Part2()
        {
            bool bRet = false;

			SetSource((PVW_SOURCE)m_AppDBMgr.AppSet_Prop.iCurrPvwSource);
            Timer_Monitor.Enabled = true;
            Timer_UVMeterUpdate.Enabled = true;
            DisableDataPanel(false);
            UpdateControlBtnPanelBtnState(true);
            SetVolMute(m_AppDBMgr.AppSet_Prop.bMute);
            m_EagleDTV.StartMonitorDirectoryChanges(m_AppDBMgr.AppSet_Prop.szRecordPath);
            ReloadRecordedFileInfo();

            bRet = true;
            m_bDevInitInPrgs = false;
            return bRet;
        }

        /// <summary>
        /// Returns from playback to live preview. It reapplies the saved source and the layout,
        /// hides both playback time displays and sets APP_OP_PREVIEW before re-enabling the panels.
        /// It clears m_bDevInitInPrgs and always returns true, but does not start the timers or the
        /// folder watch.
        /// </summary>
        public bool InitDevice_FromPlayback()
        {
            bool bRet = false;

            SetSource((PVW_SOURCE)m_AppDBMgr.AppSet_Prop.iCurrPvwSource);
            SizeUpScreen(IsPreviewSizeUp);
            ControlBtnPanel.DisplayCurrPlaybackTimeDuration = false;
            ControlBtnPanel.DisplayMaxPlaybackTimeDuration = false;

            m_CurrAppOpState = APP_OP_STATE.APP_OP_PREVIEW;
            DisableDataPanel(false);
            UpdateControlBtnPanelBtnState(true);
            SetVolMute(m_AppDBMgr.AppSet_Prop.bMute);

            bRet = true;
            m_bDevInitInPrgs = false;
            return bRet;
        }

        /// <summary>
        /// Parents the driver's meter to UVMeterCtrl's window and sizes it to the whole control,
        /// with a vertical offset of (SubtitleRgn_Height - 34) / 2. It then starts the meter and
        /// its update timer; UninitUVMeter undoes these steps.
        /// </summary>
        public void InitUVMeter()
        {
            m_EagleDTV.SetUVMeterParent((int)UVMeterCtrl.Handle);
            m_EagleDTV.SetUVMeterWindowSize(0, 0, UVMeterCtrl.Width, UVMeterCtrl.Height, 12, 12, 1, (SubtitleRgn_Height-34)/2, 1);
            m_EagleDTV.SetUVMeterColor(0xC04040
                , 0xFF8080, 0xFFC0C0, 0xFFC0FF, 0);
            UVMeterCtrl.Visible = true;
            m_EagleDTV.RunUVMeter();
            Timer_UVMeterUpdate.Enabled = true;
        }

        /// <summary>
        /// Hides the control and calls SetUVMeter with zeros before stopping the update timer and
        /// then the meter.
        /// </summary>
        public void UninitUVMeter()
        {
            UVMeterCtrl.Visible = false;
            m_EagleDTV.SetUVMeter(0, 0);
            Timer_UVMeterUpdate.Enabled = false;
            m_EagleDTV.StopUVMeter();
        }        

        /// <summary>
        /// Takes the pending iEPG entry, if there is one, and finds the first channel in the
        /// current TV list whose trimmed TVPI name matches exactly, case included. With no match,
        /// an error box is shown and nothing is scheduled.
        /// </summary>
        public void ProcessIEPG()
        {
            TVPI_SCHE_INFO iEPGInfo;
            if (m_ScheInfoMgr.GetTempIEPGInfo(out iEPGInfo))
            {                
                string szChnName = null;
                foreach (CHN_INFO chnInfo in m_AppDBMgr.CurrTVChnInfoList_Prop)
                {
                    if (chnInfo.szTVPIName.Trim() == iEPGInfo.szTVPIName.Trim())
                    {
                        szChnName = chnInfo.szChnName;
                        break;
                    }
                }
                if (null == szChnName)
                {
                    MessageBox.Show(Text_Err_NoAssoTVPIChn, Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                EPGDataInfo epg = new EPGDataInfo();
                epg.iID = 0;
                epg.strTitle = iEPGInfo.szPrgmTitle;
                epg.strDescription = iEPGInfo.szPrgmSynopsis;
                // iStartTime holds year, month, day, hour, minute and second at indexes 0 to 5.
                // Values outside DateTime's ranges throw here.
                epg.dtStartTime = new DateTime(iEPGInfo.iStartTime[0], iEPGInfo.iStartTime[1], iEPGInfo.iStartTime[2], iEPGInfo.iStartTime[3], iEPGInfo.iStartTime[4], iEPGInfo.iStartTime[5]);
                int iDuration = iEPGInfo.iDurationMin;
                int iSec = iDuration % 60;
                iDuration = iDuration / 60;
                int iMin = 0;
                if (iDuration > 0)
                {
                    iMin = iDuration % 60;
                    iDuration = iDuration / 60;
                }
                int iHour = 0;
                if (iDuration > 0)
                {
                    iHour = iDuration % 60;
                }                
                epg.tsDuration = new TimeSpan(iHour, iMin, iSec, 0);                
                // The matched channel name is passed on so the scheduling dialog opens with that
                // channel already chosen.
                AddIEPGSchedule(epg, szChnName);
            }            
        }

        /// <summary>
        /// m_bAddEPGInPrgs lets only one scheduling dialog open at a time. A call made while one is
        /// showing returns at once and is not queued. The schedule list is refreshed only when the
        /// dialog ends with OK.
        /// </summary>
        public void AddEPGSchedule(EPGDataInfo epg)
        {
            if (false == m_bAddEPGInPrgs )
            {
                m_bAddEPGInPrgs = true;
                ScheSettingForm ssForm = new ScheSettingForm(this);
                ssForm.WhatOperationType = OperationType.AddEPG;
                ssForm.Title = Text_ScheAddEPG;
                ssForm.EPGInfo = epg;
                if (DialogResult.OK == ssForm.ShowDialog(this))
                {
                    m_ScheForm.RefreshScheduleList();                
                }
                ssForm.Dispose();
                m_bAddEPGInPrgs = false;
            }
        }

        /// <summary>
        /// Uses the same single-dialog guard as AddEPGSchedule but also sets the initial channel.
        /// It brings the main window forward only when that window is visible, and shows the dialog
        /// without an owner.
        /// </summary>
        public void AddIEPGSchedule(EPGDataInfo epg, string szAssoChnName)
        {
            if (false == m_bAddEPGInPrgs)
            {
                m_bAddEPGInPrgs = true;
                ScheSettingForm ssForm = new ScheSettingForm(this);
                ssForm.WhatOperationType = OperationType.AddIEPG;
                ssForm.Title = Text_ScheAddEPG;
                ssForm.EPGInfo = epg;
                ssForm.InitialChnName = szAssoChnName;
                if (Visible)
                {
                    SetForegroundWindow(this.Handle);
                }
                if (DialogResult.OK == ssForm.ShowDialog())
                {
                    m_ScheForm.RefreshScheduleList();
                }
                ssForm.Dispose();
                m_bAddEPGInPrgs = false;
            }
        }

        /// <summary>
        /// With true, the app closes for a restart. The call is ignored during device start-up;
        /// otherwise it closes the settings dialog, stops any recording, closes the EPG window,
        /// saves the window position and sets m_bRestartApp before Close. With false, passive mode
        /// ends only when a device is present, and the driver is asked for the installed product if
        /// none is known yet.
        /// </summary>
        public void ActivateScheduleMode(bool bAct)
        {
            if (true == bAct)
            {
                if (false == m_bDevInitInPrgs)
                {
                    if (null != m_SettingDlg)
                    {
                        m_SettingDlg.Close();
                        SettingClosed();
                    }
                    if (m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD)
                    {   
                        Record(false, false);
                    }
                    if (m_bEPGWndFormOpen)
                    {
                        ShowEPG(false);
                    }
                    // The position goes into the same settings that the false branch reads to
                    // restore Left and Top.
                    m_AppDBMgr.AppSet_Prop.iCurAppX = Left;
                    m_AppDBMgr.AppSet_Prop.iCurAppY = Top;
                    m_bRestartApp = true;
                    Close();
                }
            }
            else
            {
                if (m_dtDeviceAvail == NS_ManagedEagleDTV.M_DeviceType.M_DEV_TYPE_UNKNOWN)
                {
                    M_struct_DeviceInfo devInfo = new M_struct_DeviceInfo();
                    m_EagleDTV.GetCurrInstalledProduct(devInfo);
                    m_dtDeviceAvail = devInfo.dtDevType;
                }
                if (m_dtDeviceAvail != NS_ManagedEagleDTV.M_DeviceType.M_DEV_TYPE_UNKNOWN)
                {
                    Visible = true;
                    VideoScreen.LoadCircleActive = true;
                    Left = m_AppDBMgr.AppSet_Prop.iCurAppX;
                    Top = m_AppDBMgr.AppSet_Prop.iCurAppY;
                    // The window is shown at the saved position and sized before the delayed-start
                    // timer begins, so the rest of start-up continues on a timer tick rather than
                    // inside this call.
                    UpdateAppDmsSize();

                    //Begin delay Initial
                    Timer_DelayInit.Enabled = true;
                    Timer_DelayInit.Start();
                    m_bPassiveMode = false;
                }                            
            }
        }

        /// <summary>
        /// Tears down in this order: state set to idle and overlays hidden, monitor timer stopped,
        /// streaming stopped, meter stopped, device powered off, then BML and the driver unloaded.
        /// The driver's PowerOff is called directly, so m_bDevicePowerOn keeps its value. The
        /// method always returns true.
        /// </summary>
        public bool UninitDevice(bool bFull)
        {
            ControlBtnPanel.DisplayCurrPlaybackTimeDuration = false;
            ControlBtnPanel.DisplayMaxPlaybackTimeDuration = false;

            m_CurrAppOpState = APP_OP_STATE.APP_OP_IDLE;
            if (null != VideoScreen)
            {
                VideoScreen.Visible = false;
            }
            if (null != ImageScreen)
            {
                ImageScreen.Visible = false;
            }
            Timer_Monitor.Enabled = false;
            m_EagleDTV.Stop();

            UninitUVMeter();
            m_EagleDTV.PowerOff();
            
            m_EagleDTV.UnloadBML();
            m_EagleDTV.UnloadEagleDTV();

            m_bDevInitDone = false;
            return true;
        }

        public bool IsValidChannel
        {
            get { return m_bValidChannel; }
            set
            {
                m_bValidChannel = value;
            }
        }
        #endregion

        #region Auto gen
        public int CurrCopyGenStatus
        {
            get
            {
                return m_iCurrCopyGenStatus;
            }
        }

        public int CurrStreamPosition
        {
            get
            {
                return m_iCurrStreamPosition;
            }
        }
        #endregion

        #region NIT
        public bool IsNITUpdated
        {
            get
            {
                return m_bNITUpdated;
            }
        }

        public void ResetWakeUpFlag()
        {
            m_bAlreadySetWakeUpTime = false;
        }
        #endregion
    }
}
