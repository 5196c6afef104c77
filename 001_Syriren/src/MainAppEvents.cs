/*
 * Event handlers for the main form. They react to cells in the guide and recording lists, the
 * control and data button panels, drag-bar seeks and window moves. They also handle Windows key,
 * device-change and power messages, plus the background workers that power on the tuner and tune
 * channels. Most handlers read m_CurrAppOpState and the settings in m_AppDBMgr.AppSet_Prop, then
 * call MainApp's tuning, playback or recording methods. Power-on and tuning each run in two
 * stages: DoWork on a worker thread, then RunWorkerCompleted, linked by an integer result code.
 * PrepareSleep sets m_bResumingFromSleep, and while it is set WndProc ignores device-change
 * messages.
 */
namespace Syriren {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using NS_NativeWin32 = NativeWin32API;
    public partial class MainApp : Form {
        /// <summary>
        /// Acts only in preview. TV channels are matched by frequency channel and radio channels by
        /// service ID. A lookup result of -1 means no match, so nothing is tuned. A found index is
        /// saved as the last tuned index before tuning.
        /// </summary>
        private void CurrTVInfoDoubleClicked_Event(object cellobj)
        {
            CHN_INFO CurrEPGChnInfo = ((CurrentEPGInfo)cellobj).ChnInfo;
            if (m_CurrAppOpState == APP_OP_STATE.APP_OP_PREVIEW) {
                if (m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV) {
                    int iFoundChnIndex = m_AppDBMgr.GetTVChnIndexByFreqChn(CurrEPGChnInfo.iFreqChn);
                    if (iFoundChnIndex != -1) {
                        m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex = iFoundChnIndex;
                        TuneTVChannelByIndex(m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex, true);
                    }
                }
                else {
                    int iFoundChnIndex = m_AppDBMgr.GetRDChnIndexByServiceID(CurrEPGChnInfo.iServiceID);
                    if (iFoundChnIndex != -1) {
                        m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex = iFoundChnIndex;
                        TuneRDChannelByIndex(m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex, true);
                    }
                }
            }
        }
        private void RecordInfoDoubleClicked_Event(object cellobj)
        {
            // The chosen recording is stored even while recording, but playback starts only when
            // not recording.
            m_CurrPlaybackInfo = (INDV_RECORD_INFO)cellobj;
            if (m_CurrAppOpState != APP_OP_STATE.APP_OP_RECORD) PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_START_NEW_FILE);
        }
        private void RecordInfoSelected_Event(int iTask, object cellobj)
        {
            INDV_RECORD_INFO CurrRecInfo = (INDV_RECORD_INFO)cellobj;
            switch (iTask) {
                case DataPanel.DataPanel.TASK_PLAYBACK:
                    if (m_CurrAppOpState != APP_OP_STATE.APP_OP_RECORD) {
                        m_CurrPlaybackInfo = CurrRecInfo;
                        PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_START_NEW_FILE);
                    }
                    break;
                case DataPanel.DataPanel.TASK_DELETE:
                    // The loop looks for the displayed cell with the same file name; the entry
                    // goes only when the user confirms.
                    foreach (DataDisplayCell.DataDisplayCell CurrDataArea in this.m_RecordInfoCellList) {
                        INDV_RECORD_INFO CurrLookRecInfo = (INDV_RECORD_INFO)CurrDataArea.CellData;
                        if (CurrLookRecInfo.szFileName == CurrRecInfo.szFileName) {
                            StringBuilder sbCurrConfirmMsg = new StringBuilder();
                            sbCurrConfirmMsg.AppendFormat(Text_ConfirmDelete, CurrRecInfo.szPrgmTitle);
                            if (MessageBox.Show(sbCurrConfirmMsg.ToString(), Text_ConfirmDeleteTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                                StringBuilder sbCurrRecFilePath = new StringBuilder();
                                // The full path is a plain concatenation of szRecordPath and the
                                // file name, so szRecordPath must already end with a separator.
                                sbCurrRecFilePath.AppendFormat("{0}{1}", m_AppDBMgr.AppSet_Prop.szRecordPath, CurrRecInfo.szFileName);
                                // The entry goes, the cell is removed and the list reloaded only
                                // when File.Delete succeeds; an exception leaves all three and
                                // shows its message. An entry without its file just goes.
                                if (File.Exists(sbCurrRecFilePath.ToString())) {
                                    try {
                                        File.Delete(sbCurrRecFilePath.ToString());
                                        m_RecInfoMgr.DeleteRecordInfo(CurrRecInfo);
                                        this.DataPanel_Inst.RecordListAreaPanelCtrl.Controls.Remove(CurrDataArea);
                                        ReloadRecordedFileInfo();
                                    }
                                    catch (Exception ex) {
                                        MessageBox.Show(ex.Message, Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                }
                                else m_RecInfoMgr.DeleteRecordInfo(CurrRecInfo);
                            }
                            // Only the first cell with a matching file name is handled, whether
                            // the user answered Yes or No.
                            break;
                        }
                    }
                    break;
            }
        }
        private void ControlBtnClicked_Event(int iCmdID)
        {
            switch (iCmdID) {
                case CTBTN_MUTE:
                case CTBTN_MUTE1:
                case CTBTN_MUTE2:
                case CTBTN_MUTE3:
                case CTBTN_MUTE4:
                case CTBTN_MUTE5:
                case CTBTN_MUTE6:
                    // Every mute button variant toggles the same stored flag and then applies it.
                    m_AppDBMgr.AppSet_Prop.bMute = !m_AppDBMgr.AppSet_Prop.bMute;
                    SetVolMute(m_AppDBMgr.AppSet_Prop.bMute);
                    break;
                case CTBTN_VOLUMP:
                    VolStepAdjust(true);
                    break;
                case CTBTN_VOLDOWN:
                    VolStepAdjust(false);
                    break;
                case CTBTN_SOUND:
                case CTBTN_SOUND_LONG:
                    ProcessAudioMode();
                    break;
                case CTBTN_FASTFORWARD:
                    ProcessFFWD(true, -1);
                    break;
                case CTBTN_PAUSE:
                    TogglePause();
                    break;
                case CTBTN_PLAY:
                    if (this.m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK) {
                        // Play acts only during playback. While a faster speed level is active
                        // it calls ProcessFFWD(false, 0); otherwise it resumes normal playback
                        // through PlayFile.
                        if (m_iPlaybackSpeedLevel > (int)FFWD_LEVEL.FFWD_LEVEL_NONE) {
                            ProcessFFWD(false, (int)FFWD_LEVEL.FFWD_LEVEL_NONE);
                        }
                        else {
                            PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_START_RESUME);
                        }
                    }
                    break;
                case CTBTN_REC:
                    Record(true, false);
                    break;
                case CTBTN_SET:
                case CTBTN_SET_LONG:
                    // Directory change monitoring is stopped before the settings dialog opens.
                    m_EagleDTV.StopMonitorDirectoryChanges();
                    ShowSetting();
                    break;
                case CTBTN_SKIPFRONT:
                    // Stops playback, then starts the file again from scratch unless playback is
                    // paused.
                    PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_STOP_ONLY_STOP);
                    if (!this.m_bPausePlayback) PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_START_NEW_FILE);
                    break;
                case CTBTN_FINISH:
                    if (this.m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK) {
                        PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_STOP_RESET_TO_PREVIEW);
                    }
                    else if (this.m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD) {
                        Record(false, true);
                    }
                    break;
                case CTBTN_CHN:
                    // Opens the channel menu at the centre of the channel button.
                    this.m_ChnListMenu.Show(ControlBtnPanel.BtnChn.BtnCtrl, new Point(ControlBtnPanel.BtnChn.BtnSize.Width / 2, ControlBtnPanel.BtnChn.BtnSize.Height / 2));
                    break;
                case CTBTN_TV:
                    // During playback, the TV and radio buttons only leave playback, through
                    // Timer_DelayQuitPlayback, whose tick resets to preview. The source is
                    // switched only when not in playback.
                    if (m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK) {
                        this.Timer_DelayQuitPlayback.Enabled = true;
                        this.Timer_DelayQuitPlayback.Start();
                        break;
                    }
                    SetSource(PVW_SOURCE.PVW_SOURCE_TV);
                    break;
                case CTBTN_RADIO:
                    if (m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK) {
                        this.Timer_DelayQuitPlayback.Enabled = true;
                        this.Timer_DelayQuitPlayback.Start();
                        break;
                    }
                    SetSource(PVW_SOURCE.PVW_SOURCE_RADIO);
                    break;
                case CTBTN_BACK:
                    this.Timer_DelayQuitPlayback.Enabled = true;
                    this.Timer_DelayQuitPlayback.Start();
                    break;
                case CTBTN_PRE:
                    if (this.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV) {
                        // Previous channel with wrap-around: with 5 channels, index 0 becomes -1
                        // and wraps to 4.
                        this.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex--;
                        if (this.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex < 0) this.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex = this.m_AppDBMgr.NumTVChannel_Prop - 1;
                        TuneTVChannelByIndex(this.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex, true);
                    }
                    else {
                        this.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex--;
                        if (this.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex < 0) this.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex = this.m_AppDBMgr.NumRDChannel_Prop - 1;
                        TuneRDChannelByIndex(this.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex, true);
                    }
                    break;
                case CTBTN_NEXT:
                    if (this.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV) {
                        // Next channel with wrap-around: with 5 channels, index 4 becomes 5 and
                        // wraps to 0.
                        this.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex++;
                        if (this.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex >= this.m_AppDBMgr.NumTVChannel_Prop) this.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex = 0;
                        TuneTVChannelByIndex(this.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex, true);
                    }
                    else {
                        this.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex++;
                        if (this.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex >= this.m_AppDBMgr.NumRDChannel_Prop) this.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex = 0;
                        TuneRDChannelByIndex(this.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex, true);
                    }
                    break;
                case CTBTN_LIST:
                case CTBTN_LIST_LONG:
                    ToggleShowEPG();
                    break;
                default:
                    break;
            }
        }
        private void DragbarPosChanged_Event(int iPos)
        {
            if (m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK) {
                // iPos is in thousandths of the file: for a 120000 ms file, iPos 250 gives 120000
                // * 250 / 1000 = 30000 ms. Multiplying before dividing keeps the integer result
                // from losing the fraction.
                uint lSeekPointMS = (uint)(m_iCurrPlaybackDurationMS * iPos / 1000);
                m_EagleDTV.Seek(lSeekPointMS);
            }
        }
        private void DataBtnClicked_Event(int iCmdID)
        {
            switch (iCmdID) {
                case CTBTN_DATA_LIST:
                    // Each view switch runs only when the view actually changes, so repeated
                    // clicks do not reload the list.
                    if (DataPanel_Inst.CurrViewMode != DataPanel.ViewMode.ViewMode_TV) {
                        DataPanel_Inst.CurrViewMode = DataPanel.ViewMode.ViewMode_TV;
                        // In the programme list view, reload is enabled only during preview.
                        if (this.m_CurrAppOpState == APP_OP_STATE.APP_OP_PREVIEW) DataPanel_Inst.Button_Reload.BtnCtrl.Enabled = true;
                        else DataPanel_Inst.Button_Reload.BtnCtrl.Enabled = false;
                        UpdateCurrentEPGList();
                    }
                    break;
                case CTBTN_DATA_HIST:
                    if (DataPanel_Inst.CurrViewMode != DataPanel.ViewMode.ViewMode_Record) {
                        DataPanel_Inst.CurrViewMode = DataPanel.ViewMode.ViewMode_Record;
                        DataPanel_Inst.Button_Reload.BtnCtrl.Enabled = false;
                        ReloadRecordedFileInfo();
                    }
                    break;
                case CTBTN_DATA_TABLE:
                    if (DataPanel_Inst.CurrViewMode != DataPanel.ViewMode.ViewMode_Data) {
                        DataPanel_Inst.CurrViewMode = DataPanel.ViewMode.ViewMode_Data;
                    }
                    // Unlike the other views, the table view enables reload on every click, even
                    // when already shown.
                    DataPanel_Inst.Button_Reload.BtnCtrl.Enabled = true;
                    break;
                case CTBTN_DATA_NAVI_UP:
                    // All navigation and reload commands go to ProcessNaviButton with their
                    // original command ID.
                    ProcessNaviButton(iCmdID);
                    break;
                case CTBTN_DATA_NAVI_LEFT:
                    ProcessNaviButton(iCmdID);
                    break;
                case CTBTN_DATA_NAVI_RIGHT:
                    ProcessNaviButton(iCmdID);
                    break;
                case CTBTN_DATA_NAVI_DOWN:
                    ProcessNaviButton(iCmdID);
                    break;
                case CTBTN_DATA_NAVI_ENTER:
                    ProcessNaviButton(iCmdID);
                    break;
                case CTBTN_DATA_RELOAD:
                    ProcessNaviButton(iCmdID);
                    break;
                case CTBTN_DATA_BACK:
                    ProcessNaviButton(iCmdID);
                    break;
                default:
                    break;
            }
        }
        private void DataPanelWaitCancel_Event()
        {
            StartScanForUpdateCurrentEPGList(false);
        }
        private void ExtendUpDownPanelLeft_MouseDown(object sender, MouseEventArgs e)
        {
            // Presses on the up/down extension panel parts pass true to ChangeAppDmsState; the
            // left/right parts below pass false.
            ChangeAppDmsState(true);
        }
        private void ExtendUpDownPanelCenter_MouseDown(object sender, MouseEventArgs e)
        {
            ChangeAppDmsState(true);
        }
        private void ExtendUpDownPanelRight_MouseDown(object sender, MouseEventArgs e)
        {
            ChangeAppDmsState(true);
        }
        private void ExtendUpDownPanelKnob_MouseDown(object sender, MouseEventArgs e)
        {
            ChangeAppDmsState(true);
        }
        private void ExtendLeftRightPanelTop_MouseDown(object sender, MouseEventArgs e)
        {
            ChangeAppDmsState(false);
        }
        private void ExtendLeftRightPanelCenter_MouseDown(object sender, MouseEventArgs e)
        {
            ChangeAppDmsState(false);
        }
        private void ExtendLeftrightPanelBottom_MouseDown(object sender, MouseEventArgs e)
        {
            ChangeAppDmsState(false);
        }
        private void ExtendLeftRightPanelKnob_MouseDown(object sender, MouseEventArgs e)
        {
            ChangeAppDmsState(false);
        }
        private void ExitDevNotAvail()
        {
            // Marks the device as absent and picks the message for the stored m_LoadEglStatus,
            // falling back to Text_Err_InitDevFail. It then enters schedule mode.
            this.m_dtDeviceAvail = NS_ManagedEagleDTV.M_DeviceType.M_DEV_TYPE_UNKNOWN;
            string sMsgText;
            switch (m_LoadEglStatus) {
                case NS_ManagedEagleDTV.M_Load_EagleDTV_Status.LOAD_DEVICE_FAILED_NOAUDDEVRND:
                    sMsgText = Text_Err_NoAudDevRndr;
                    break;
                case NS_ManagedEagleDTV.M_Load_EagleDTV_Status.LOAD_DEVICE_AUDIO_DEVICE_IS_USB:
                    sMsgText = Text_Err_AudDevIsUSB;
                    break;
                case NS_ManagedEagleDTV.M_Load_EagleDTV_Status.LOAD_DEVICE_USB_USED_ON_DESKTOP:
                    sMsgText = Text_Err_Used_On_Desktop;
                    break;
                default:
                    sMsgText = Text_Err_InitDevFail;
                    break;
            }
            MessageBox.Show(sMsgText, Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            ActivateScheduleMode(true);
        }
        private void MainApp_Resize(object sender, EventArgs e)
        {
            // A minimised window is skipped, and nothing is updated before GUI init is done.
            // Passing back the current LoadCircleActive keeps the spinner in its present state.
            if (WindowState == FormWindowState.Minimized) return;
            if (m_bGUIInitDone) {
                UpdateVideoScreen(VideoScreen.LoadCircleActive);
            }

        }
        private void MainApp_Move(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized) return;
            if (m_bGUIInitDone) {
                UpdateVideoScreen(VideoScreen.LoadCircleActive);
            }
        }
        private void MainApp_Activated(object sender, EventArgs e)
        {
            // If the guide window is open, it is shown again whenever the main form is activated.
            if (m_bEPGWndFormOpen) m_EPGWndForm.Visible = true;
        }
        private void PrepareSleep()
        {
            // The wake-up timer is set first, before recording stops, fullscreen ends and schedule
            // mode begins. m_bResumingFromSleep is set last and stays true until
            // Timer_DelayInit_Tick clears it.
            SetNextSystemWakeupTime();
            if (m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD) Record(false, false);
            if (m_bFullScreen) SetFullScreen(false);
            m_EagleDTV.ClearSubTitle();
            if (!m_bPassiveMode) {
                ActivateScheduleMode(true);
            }
            m_bResumingFromSleep = true;
        }
        public void SetNextSystemWakeupTime()
        {
            // Does nothing while m_bAlreadySetWakeUpTime is set. Any earlier wake-up timer is
            // killed first. A result of -1 means nothing to wake for; the flag then stays false,
            // so a later call tries again. A start under two minutes away wakes at once.
            if (m_bAlreadySetWakeUpTime) return;
            this.m_NTVWin32.KillWakeupTimer();
            int iToWakeUpSec = this.m_ScheForm.WhenToWakeUpSec();
            if (iToWakeUpSec != -1) {
                this.m_NTVWin32.SetWakeupTimer((uint)Math.Max(iToWakeUpSec, 0));
                m_bAlreadySetWakeUpTime = true;
            }
        }
        public void GenericWindowEvent(Message m)
        {
            switch (m.Msg) {
                case (int)NS_NativeWin32.Win32Constants.WM_KEYUP:
                    IntPtr lwParam = m.WParam;
                    // wParam is compared at pointer width: ToInt32 in a 32-bit process, ToInt64 in
                    // a 64-bit one.
                    if ((IntPtr.Size == 4 && lwParam.ToInt32() == NS_NativeWin32.Win32Constants.VK_ESCAPE) ||
                        (IntPtr.Size == 8 && lwParam.ToInt64() == NS_NativeWin32.Win32Constants.VK_ESCAPE)) {
                        // Escape is ignored for radio; for TV it only leaves fullscreen.
                        if (m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_RADIO) return;
                        if (m_bFullScreen) SetFullScreen(false);
                    }
                    break;
                case (int)NS_NativeWin32.Win32Constants.WM_LBUTTONDBLCLK:
                    // A double-click toggles fullscreen only when the programme has video and the
                    // pointer lies inside the video screen bounds.
                    if (VideoScreen == null || !m_bCurrPrgmHasVideo) return;
                    if (!VideoScreen.Bounds.Contains(Control.MousePosition)) return;
                    if (m_bTempIgnoreDblClk) return;
                    // The flag blocks further double-clicks until Timer_TempIgnoreDblClk fires and
                    // clears it.
                    Timer_TempIgnoreDblClk.Enabled = true;
                    Timer_TempIgnoreDblClk.Start();
                    m_bTempIgnoreDblClk = true;

                    SetFullScreen(!m_bFullScreen);
                    break;
                case (int)NS_NativeWin32.Win32Constants.WM_SYSKEYDOWN:
                    IntPtr lParam = m.LParam;
                    if ((IntPtr.Size == 8 && lParam.ToInt64() == NS_NativeWin32.Win32Constants.VKLP_F4) ||
                        (IntPtr.Size == 4 && lParam.ToInt32() == NS_NativeWin32.Win32Constants.VKLP_F4)
                        ) {
                        // Enters schedule mode when lParam equals VKLP_F4. The message is not
                        // consumed here.
                        ActivateScheduleMode(true);
                    }
                    break;
            }
        }
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg) {
                case NS_NativeWin32.Win32Constants.WM_DEVICECHANGE:
                    // Each matching device-change message restarts Timer_CheckDevExist, so a burst
                    // of messages leads to a single device check after the last one. These
                    // messages are ignored while resuming from sleep.
                    if ((IntPtr.Size == 4 && m.WParam.ToInt32() == NS_NativeWin32.Win32Constants.DBT_DEVNODES_CHANGED) ||
                        (IntPtr.Size == 8 && m.WParam.ToInt64() == NS_NativeWin32.Win32Constants.DBT_DEVNODES_CHANGED)) {
                        if (m_bResumingFromSleep) return;
                        Timer_CheckDevExist.Stop();
                        Timer_CheckDevExist.Enabled = false;
                        Timer_CheckDevExist.Start();
                        Timer_CheckDevExist.Enabled = true;
                    }
                    break;
                case NS_NativeWin32.Win32Constants.WM_POWERBROADCAST:
                    IntPtr wParam = m.WParam;
                    switch (wParam.ToInt32()) {
                        case NS_NativeWin32.Win32Constants.PBT_APMQUERYSUSPEND:
                        case NS_NativeWin32.Win32Constants.PBT_APMQUERYSTANDBY:
                        case NS_NativeWin32.Win32Constants.PBT_APMQUERYSUSPENDFAILED:
                        case NS_NativeWin32.Win32Constants.PBT_APMQUERYSTANDBYFAILED:
                        case NS_NativeWin32.Win32Constants.PBT_APMPOWERSTATUSCHANGE:
                        case NS_NativeWin32.Win32Constants.PBT_APMOEMEVENT:
                            // These power events return without calling base.WndProc, so the form
                            // applies no default handling to them.
                            return;
                        case NS_NativeWin32.Win32Constants.PBT_APMSUSPEND:
                        case NS_NativeWin32.Win32Constants.PBT_APMSTANDBY:
                            PrepareSleep();
                            return;
                        case NS_NativeWin32.Win32Constants.PBT_APMBATTERYLOW:
                            // On low battery, the recording is stopped, the device is shut down
                            // and the user is warned. The form then closes with m_bRestartApp
                            // cleared.
                            if (m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD)
                                Record(false, false);
                            if (m_bFullScreen) SetFullScreen(false);
                            m_EagleDTV.ClearSubTitle();
                            UninitDevice(false);
                            MessageBox.Show(Text_LowBatt, Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            m_bRestartApp = false;
                            Close();
                            return;
                        case NS_NativeWin32.Win32Constants.PBT_APMRESUMECRITICAL:
                        case NS_NativeWin32.Win32Constants.PBT_APMRESUMESUSPEND:
                        case NS_NativeWin32.Win32Constants.PBT_APMRESUMESTANDBY:
                        case NS_NativeWin32.Win32Constants.PBT_APMRESUMEAUTOMATIC:
                            // After any resume, SetThreadExecutionState asks Windows to keep the
                            // system and display on.
                            SetThreadExecutionState(EXECUTION_STATE.ES_SYSTEM_REQUIRED | EXECUTION_STATE.ES_DISPLAY_REQUIRED);
                            return;
                    }
                    break;
            }
            base.WndProc(ref m);
        }
        private void MainApp_Shown(object sender, EventArgs e)
        {
            // In passive mode, the form and video screen stay hidden and a pending IEPG request is
            // processed once. Otherwise, the saved window position is restored and device init is
            // deferred to Timer_DelayInit. A /q or /qr start has closed the form in MainApp_Load.
            if (m_bAppClosing) return;
            if (StartAtPassiveMode) {
                m_bPassiveMode = true;
                if (VideoScreen != null) VideoScreen.Visible = false;
                this.Visible = false;
                if (m_bProcessIEPG) {
                    m_bProcessIEPG = false;
                    ProcessIEPG();
                }
            }
            else {
                VideoScreen.LoadCircleActive = true;
                this.Left = m_AppDBMgr.AppSet_Prop.iCurAppX;
                this.Top = m_AppDBMgr.AppSet_Prop.iCurAppY;
                UpdateAppDmsSize();
                m_bPassiveMode = false;
                Timer_DelayInit.Enabled = true;
                Timer_DelayInit.Start();
            }
        }
        private void backgroundWorker_PowerOn_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs PowerOn on the worker thread. The result code tells success from failure and
            // also records which start option was used: normal start-up or return from playback.
            int iOption = (int)e.Argument;
            if (iOption == WORKER_ARG_POWERON_PART1) {
                if (PowerOn(true)) e.Result = WORKER_RET_POWERON_PART1_SUCCESS;
                else e.Result = WORKER_RET_POWERON_PART1_FAIL;
            }
            else if (iOption == WORKER_ARG_POWERON_PART1_FROMPLAYBACK) {
                if (PowerOn(true)) e.Result = WORKER_RET_POWERON_PART1_FROMPLAYBACK_SUCCESS;
                else e.Result = WORKER_RET_POWERON_PART1_FROMPLAYBACK_FAIL;
            }
        }

        private void backgroundWorker_PowerOn_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            int iRet = (int)e.Result;
            // A failed normal start-up shows the device error. A success runs the second init
            // stage; if that also succeeds, the screen is resized, the spinner hidden and
            // m_bDevInitDone set. A failed start from playback is dropped silently.
            if (iRet == WORKER_RET_POWERON_PART1_FAIL) {
                m_bDevInitInPrgs = false;   // else ActivateScheduleMode does nothing
                this.Invoke(new Delegate_ExitDevNotAvail(ExitDevNotAvail));
                return;
            }
            else if (iRet == WORKER_RET_POWERON_PART1_SUCCESS) {
                if (InitDevice_Part2())
                {
                    SizeUpScreen(IsPreviewSizeUp);
                    VideoScreen.LoadCircleActive = false;
                    UpdateVideoScreen(false);
                    UpdateVideoScreen(false);
                    m_bDevInitDone = true;
                }
                else this.Invoke(new Delegate_ExitDevNotAvail(ExitDevNotAvail));
            }
            else if (iRet == WORKER_RET_POWERON_PART1_FROMPLAYBACK_FAIL) {
                return;
            }
            else if (iRet == WORKER_RET_POWERON_PART1_FROMPLAYBACK_SUCCESS) {
                InitDevice_FromPlayback();
                VideoScreen.LoadCircleActive = false;
                UpdateVideoScreen(false);
                UpdateVideoScreen(false);
            }
        }

        private void backgroundWorker_TVChnTune_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            TUNE_INFO TuneInfoObj = (TUNE_INFO)e.Argument;
            TVChnTune_DoWork(TuneInfoObj.bUpdateGUI);
            // The result code carries bUpdateGUI over to the completion handler.
            if (TuneInfoObj.bUpdateGUI) e.Result = WORKER_RET_UPDATEGUI;
            else e.Result = WORKER_RET_CHNTUNE_NO_GUI;
        }
        private void TVChnTune_DoWork(bool bUpdateGUI)
        {
            // Does nothing while the device is powered off. Otherwise it disables the channel
            // buttons if asked, repositions and clears subtitles, stops the stream and empties the
            // PMT stream list under its lock.
            if (!m_bDevicePowerOn) return;
            if (bUpdateGUI) DisableChnButtons(true);
            m_EagleDTV.RepositionSubTitle();
            m_EagleDTV.ClearSubTitle();
            m_EagleDTV.Stop();
            lock (m_PMTESInfoAccessLock) {
                this.m_PMTESInfoList.Clear();
            }
        }
        private void backgroundWorker_TVChnTune_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Relies on WORKER_RET_UPDATEGUI being greater than WORKER_RET_CHNTUNE_NO_GUI; the
            // comparison turns the code back into bUpdateGUI.
            TVChnTune_Complete((int)e.Result > WORKER_RET_CHNTUNE_NO_GUI);
        }
        private void TVChnTune_Complete(bool bUpdateGUI)
        {
            CHN_INFO CurrChnInfo = null;
            int iTuneChnIndex = -1;
            // m_CurrTuneInfo.iTuneType decides how iArg is read: as a remote-control channel
            // number, as a frequency channel, or otherwise as the channel index itself. An unknown
            // channel returns before the tuner is touched.
            if (m_CurrTuneInfo.iTuneType == m_AppDBMgr.CHNID_REMOKON_NO) {
                iTuneChnIndex = m_AppDBMgr.GetTVChnIndexByRmtChn(m_CurrTuneInfo.iArg);
            }
            else if (m_CurrTuneInfo.iTuneType == m_AppDBMgr.CHNID_FREQUENCY_CH) {
                iTuneChnIndex = m_AppDBMgr.GetTVChnIndexByFreqChn(m_CurrTuneInfo.iArg);
            }
            else iTuneChnIndex = m_CurrTuneInfo.iArg;
            if (iTuneChnIndex != -1) CurrChnInfo = m_AppDBMgr.GetTVChnInfoByChnIndex(iTuneChnIndex);
            if (CurrChnInfo == null) return;
            // Audio and video flags are cleared before the new channel is set, so the double-click
            // fullscreen check in GenericWindowEvent fails until they are set again.
            m_bCurrPrgmHasAudio = false;
            m_bCurrPrgmHasVideo = false;
            UpdateVideoScreen(false);
            m_EagleDTV.SetChannel(CurrChnInfo.iFreqChn);
            // The BML data broadcast is unloaded, the data panel scrolled to its top, and BML
            // loaded again into the panel's data area before the startup page is set pending.
            m_EagleDTV.UnloadBML();
            DataPanel_Inst.ScrollDataPanel(DataPanel.ViewMode.ViewMode_Data, ScrollEventType.First);
            m_EagleDTV.LoadBML(Process.GetCurrentProcess().Handle, DataPanel_Inst.DataAreaHandle, NS_ManagedEagleDTV.M_EglProfileType.M_eglProfC);
            StringBuilder sbCurrStatus = new StringBuilder();
            sbCurrStatus.AppendFormat("Ch{0} {1}", CurrChnInfo.iRemokonChn, CurrChnInfo.szChnName);
            IndicatorBar_Inst.DescriptionText = (sbCurrStatus.ToString());
            ResetBMLPage();
            m_EagleDTV.BMLSetPending(NS_ManagedEagleDTV.ManagedEagleDTV.DEMUCOM_BML_ERROR_HIDE, NS_ManagedEagleDTV.ManagedEagleDTV.EAGLEDTV_CHANNEL_ZAPPING, "startup.bml");
            if (m_bEPGWndFormOpen) m_EPGWndForm.ClearEPGCellList();
            SetAudioMode(APP_AUDIO_MODE.APP_AUDIO_MODE_STEREO);
            // Volume is set to -10000 before Start; Timer_TempMuteAfterTune restores the stored
            // volume when it fires.
            m_EagleDTV.SetVolume(-10000);
            m_EagleDTV.Start();
            m_AppDBMgr.AppSet_Prop.iCurrPvwSource = (int)PVW_SOURCE.PVW_SOURCE_TV;
            if (bUpdateGUI) DisableChnButtons(false);
            Timer_TempMuteAfterTune.Start();
            Timer_TempMuteAfterTune.Enabled = true;
        }

        private void backgroundWorker_RDChnTune_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            TUNE_INFO TuneInfoObj = (TUNE_INFO)e.Argument;
            if (!m_bDevicePowerOn) return;
            // Radio tuning zeroes the peak meter values and disables subtitles instead of
            // repositioning them. Otherwise it follows the same stop-and-clear steps as
            // TVChnTune_DoWork.
            m_iPeakMeterValA = 0;
            m_iPeakMeterValB = 0;
            if (TuneInfoObj.bUpdateGUI) DisableChnButtons(true);
            m_EagleDTV.EnableSubTitle(false);
            m_EagleDTV.ClearSubTitle();
            m_EagleDTV.Stop();
            lock (m_PMTESInfoAccessLock) {
                this.m_PMTESInfoList.Clear();
            }
            if (TuneInfoObj.bUpdateGUI) e.Result = WORKER_RET_UPDATEGUI;
            else e.Result = WORKER_RET_CHNTUNE_NO_GUI;
        }
        private void backgroundWorker_RDChnTune_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The worker leaves no result code while the device is powered off.
            if (e.Result == null) return;
            RDChnTune_Complete((int)e.Result > WORKER_RET_CHNTUNE_NO_GUI);
        }
        private void RDChnTune_Complete(bool bUpdateGUI)
        {
            CHN_INFO CurrChnInfo = null;
            int iTuneChnIndex = -1;
            // As for TV, except that a frequency-channel request carries the service ID, and the
            // channel's service is selected after its frequency and sub-channel.
            if (m_CurrTuneInfo.iTuneType == m_AppDBMgr.CHNID_REMOKON_NO) {
                iTuneChnIndex = m_AppDBMgr.GetRDChnIndexByRmtChn(m_CurrTuneInfo.iArg);
            }
            else if (m_CurrTuneInfo.iTuneType == m_AppDBMgr.CHNID_FREQUENCY_CH) {
                iTuneChnIndex = m_AppDBMgr.GetRDChnIndexByServiceID(m_CurrTuneInfo.iArg);
            }
            else iTuneChnIndex = m_CurrTuneInfo.iArg;
            if (iTuneChnIndex != -1) CurrChnInfo = m_AppDBMgr.GetRDChnInfoByChnIndex(iTuneChnIndex);
            if (CurrChnInfo == null) return;
            m_bCurrPrgmHasAudio = false;
            m_bCurrPrgmHasVideo = false;
            UpdateVideoScreen(false);
            m_EagleDTV.SetChannel(CurrChnInfo.iFreqChn, CurrChnInfo.iSubChn, (CurrChnInfo.iSubChn == 7) ? true : false);
            NS_ManagedEagleDTV.M_struct_ServiceID tID = new NS_ManagedEagleDTV.M_struct_ServiceID();
            tID.iServiceID = CurrChnInfo.iServiceID;
            m_EagleDTV.SetServiceID(tID);
            m_EagleDTV.UnloadBML();
            DataPanel_Inst.ScrollDataPanel(DataPanel.ViewMode.ViewMode_Data, ScrollEventType.First);
            m_EagleDTV.LoadBML(Process.GetCurrentProcess().Handle, DataPanel_Inst.DataAreaHandle, NS_ManagedEagleDTV.M_EglProfileType.M_eglProfP2);
            StringBuilder sbCurrStatus = new StringBuilder();
            sbCurrStatus.AppendFormat("Ch{0} {1}", CurrChnInfo.iRemokonChn, CurrChnInfo.szChnName);
            IndicatorBar_Inst.DescriptionText = (sbCurrStatus.ToString());
            ResetBMLPage();
            m_EagleDTV.BMLSetPending(NS_ManagedEagleDTV.ManagedEagleDTV.DEMUCOM_BML_ERROR_HIDE, NS_ManagedEagleDTV.ManagedEagleDTV.EAGLEDTV_CHANNEL_ZAPPING, "startup.bml");
            if (m_bEPGWndFormOpen) m_EPGWndForm.ClearEPGCellList();
            SetAudioMode(APP_AUDIO_MODE.APP_AUDIO_MODE_STEREO);
            m_EagleDTV.SetVolume(-10000);
            m_EagleDTV.Start();
            m_AppDBMgr.AppSet_Prop.iCurrPvwSource = (int)PVW_SOURCE.PVW_SOURCE_RADIO;
            if (bUpdateGUI) DisableChnButtons(false);
            Timer_TempMuteAfterTune.Start();
            Timer_TempMuteAfterTune.Enabled = true;
        }
        private void backgroundWorker_TVChnScan_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // ScanTVChannelAsync packs the mode as thousands over the frequency channel: 2020 is
            // mode 2 on channel 20. The scan shows and hides the screen forms, so it runs on the
            // window's thread while the worker waits.
            int iWorkMode = (int)e.Argument;
            Invoke(new MethodInvoker(delegate { ScanTVChannel(iWorkMode / 1000, iWorkMode % 1000); }));
        }
        private void backgroundWorker_RDChnScan_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // A radio scan channel (701 to 708) is the frequency channel in the hundreds over the
            // sub-channel: 703 is sub-channel 3 of channel 7 (as in RadioChannelScanList). Each
            // one is tuned muted, without BML.
            int iChn = (int)e.Argument;
            Invoke(new MethodInvoker(delegate { ScanRDChannel(1, iChn / 100, iChn % 100); }));
        }
        private void backgroundWorker_CNLevel_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            m_iCurrentSignalLevel = GetSignalLevel();
        }
    }
}
