/*
 * Timer handlers for the main form. Some run on every tick: they refresh the level meter, turn the
 * tuner's signal reading into a four-step bar, and show elapsed recording or playback time. Others
 * run once, to check for device loss or to carry out a deferred action: sleep, device start-up,
 * closing the settings, or leaving playback. Each one-shot handler disables and stops its own
 * timer before acting, so every Start gives exactly one action. They share state with the rest of
 * MainApp through fields such as the operating state, the peak meter values and the tuner object
 * m_EagleDTV.
 */
namespace Syriren {
    using System;
    using System.Text;
    using System.Windows.Forms;
    public partial class MainApp : Form {
        private void Timer_UVMeterUpdate_Tick(object sender, EventArgs e)
        {
            // The tick count is capped at 5 under the lock. Once it reaches 5, every later tick
            // sends zero peaks for both channels to the meter.
            lock (m_UVMeterTimeoutAccessLock) {
                m_iUVTimeOutCount++;
                if (m_iUVTimeOutCount > 5) m_iUVTimeOutCount = 5;
            }
            if (m_iUVTimeOutCount == 5) {
                m_iPeakMeterValA = 0;
                m_iPeakMeterValB = 0;
            }
            m_EagleDTV.SetUVMeter(m_iPeakMeterValA, m_iPeakMeterValB);
        }
        private void Timer_PerformSleep_Tick(object sender, EventArgs e)
        {
            Timer_PerformSleep.Enabled = false;
            Timer_PerformSleep.Stop();
            PerformSleep(m_PowerShutType);
        }
        private void Timer_CheckDevExist_Tick(object sender, EventArgs e)
        {
            Timer_CheckDevExist.Stop();
            Timer_CheckDevExist.Enabled = false;
            // The result is kept in m_dtDeviceAvail, which Timer_Monitor_Tick also reads to choose
            // its signal scale.
            m_dtDeviceAvail = m_EagleDTV.IsDeviceExist();
            if (m_dtDeviceAvail == NS_ManagedEagleDTV.M_DeviceType.M_DEV_TYPE_UNKNOWN) {
                // In passive mode, with nothing previewing, playing or recording, a missing device
                // is ignored without an error box.
                if (m_CurrAppOpState == APP_OP_STATE.APP_OP_IDLE && m_bPassiveMode) return;
                MessageBox.Show(Text_Err_DeviceRemoved, Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ActivateScheduleMode(true);
            }
        }
        private void Timer_TempMuteAfterTune_Tick(object sender, EventArgs e)
        {
            Timer_TempMuteAfterTune.Enabled = false;
            Timer_TempMuteAfterTune.Stop();
            // Restores the stored volume once the post-tune mute ends. Worked values: iCurrVolume
            // 1 gives (1 - 0) * -10000 = -10000, and 10 gives (1 - 1) * -10000 = 0. Nothing is
            // restored while the user's mute is on.
            if (!m_AppDBMgr.AppSet_Prop.bMute) m_EagleDTV.SetVolume((int)((1 - Math.Log10(m_AppDBMgr.AppSet_Prop.iCurrVolume)) * -10000.0));
        }
        private void Timer_TempIgnoreDblClk_Tick(object sender, EventArgs e)
        {
            Timer_TempIgnoreDblClk.Enabled = false;
            Timer_TempIgnoreDblClk.Stop();
            m_bTempIgnoreDblClk = false;
        }
        private void Timer_DelayInit_Tick(object sender, EventArgs e)
        {
            // Clears the flag set by PrepareSleep, so WndProc reacts to device-change messages
            // again. If the first init stage fails, the device error is shown and schedule mode
            // begins.
            m_bResumingFromSleep = false;
            Timer_DelayInit.Enabled = false;
            Timer_DelayInit.Stop();
            if (!InitDevice_Part1()) this.Invoke(new Delegate_ExitDevNotAvail(ExitDevNotAvail));
        }
        private void Timer_DelaySettingClosed_Tick(object sender, EventArgs e)
        {
            Timer_DelaySettingClosed.Enabled = false;
            Timer_DelaySettingClosed.Stop();
            SettingClosed();
        }
        private void Timer_DelayQuitPlayback_Tick(object sender, EventArgs e)
        {
            Timer_DelayQuitPlayback.Enabled = false;
            Timer_DelayQuitPlayback.Stop();
            PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_STOP_RESET_TO_PREVIEW);
        }
        private void Timer_Monitor_Tick(object sender, EventArgs e)
        {
            // m_iStopUVTimeOutCount counts down one step per tick and stops at zero.
            if (m_bAppClosing) return;
            if (m_iStopUVTimeOutCount > 0) m_iStopUVTimeOutCount--;
            if (m_bDevicePowerOn && m_AppDBMgr.AppSet_Prop.iDeviceMode == (int)NS_ManagedEagleDTV.M_EglDeviceMode.M_egldevTuner)
            {
                if (m_bCurrScanningCurrEPG || m_bScanInPrgs){
                    IndicatorBar_Inst.SignalLevel = 0;
                } else {
                    // The IsBusy check is needed because RunWorkerAsync throws if the worker is
                    // still running.
                    if (!backgroundWorker_CNLevel.IsBusy) backgroundWorker_CNLevel.RunWorkerAsync();
                    int iDispSigLevel = m_iCurrentSignalLevel;
                    // For the USB device the bands 0-300, 400-500, 600-1000 and 1100 and above give
                    // bar levels 0 to 3; other devices use 0-500, 600-1000, 1100-1500 and 1600 and
                    // above. A reading in a gap, such as 350 on USB, or below 0 matches no
                    // branch, so the bar keeps its last level.
                    if (m_dtDeviceAvail == NS_ManagedEagleDTV.M_DeviceType.M_DEV_TYPE_USB_TYPE1) {
                        if (iDispSigLevel >= 0 && iDispSigLevel <= 300) IndicatorBar_Inst.SignalLevel = 0;
                        else if (iDispSigLevel >= 400 && iDispSigLevel <= 500) IndicatorBar_Inst.SignalLevel = 1;
                        else if (iDispSigLevel >= 600 && iDispSigLevel <= 1000) IndicatorBar_Inst.SignalLevel = 2;
                        else if (iDispSigLevel >= 1100) IndicatorBar_Inst.SignalLevel = 3;
                    }
                    else {
                        if (iDispSigLevel >= 0 && iDispSigLevel <= 500) IndicatorBar_Inst.SignalLevel = 0;
                        else if (iDispSigLevel >= 600 && iDispSigLevel <= 1000) IndicatorBar_Inst.SignalLevel = 1;
                        else if (iDispSigLevel >= 1100 && iDispSigLevel <= 1500) IndicatorBar_Inst.SignalLevel = 2;
                        else if (iDispSigLevel >= 1600) IndicatorBar_Inst.SignalLevel = 3;
                    }
                }             
            }
            else IndicatorBar_Inst.SignalLevel = 0;
            if (m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD) {
                // Recording time is wall-clock time since m_dtRecordStartTime; 95.7 s elapsed
                // stores a position of 95.
                TimeSpan CurrRecTime = DateTime.Now - this.m_dtRecordStartTime;
                m_iCurrStreamPosition = (int)CurrRecTime.TotalSeconds;
                ControlBtnPanel.DisplayCurrPlaybackTimeDuration = true;
                ControlBtnPanel.CurrPlaybackTimeDuration = CurrRecTime;
                // A copy-prohibited stream ends the recording on the next tick and warns the user.
                if (m_iCurrCopyGenStatus == NS_ManagedEagleDTV.ManagedEagleDTV.DRPINTRA_COPY_GENERATION_PROHIBIT) {
                    Record(false, true);
                    MessageBox.Show(Text_RecStop_Prgs_CopyNever, Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else if (m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK) {
                if (!m_bPlaybackEnded) {
                    ControlBtnPanel.DisplayCurrPlaybackTimeDuration = true;
                    long lCurrTimeElapsed = m_EagleDTV.GetPosition();
                    // Multiplying by 10000 turns GetPosition's milliseconds into 100 ns TimeSpan
                    // ticks.
                    TimeSpan CurrPlaybackTime = new TimeSpan(lCurrTimeElapsed * 10000);
                    ControlBtnPanel.CurrPlaybackTimeDuration = CurrPlaybackTime;
                    // The drag bar runs from 0 to 1000: 30000 ms of a 120000 ms file gives 30000 *
                    // 1000 / 120000 = 250.
                    ControlBtnPanel.BtnDragBar.iCurVal = (int)((CurrPlaybackTime.TotalMilliseconds * 1000) / m_iCurrPlaybackDurationMS);
                    ControlBtnPanel.UpdateDragBarPosition();
                }
            }
        }
        private void Timer_UpdateNewPreviewChn_Tick(object sender, EventArgs e)
        {
            // The loop has no break, so every entry matching the monitored frequency channel is
            // handled and the last one's text remains. Until a match appears, the timer keeps
            // firing.
            foreach (SDTChannelInfo CurrSDTInfo in m_SDTChnInfoList) {
                if (m_iManualAddedFreqChnToMonitor == CurrSDTInfo.iFreqChnNum) {
                    StringBuilder sbCurrStatus = new StringBuilder();
                    sbCurrStatus.AppendFormat("Ch{0} {1} ({2})", CurrSDTInfo.iRemokonChnNum, CurrSDTInfo.strChnName, Text_Preview);
                    IndicatorBar_Inst.DescriptionText = (sbCurrStatus.ToString());
                    Timer_UpdateNewPreviewChn.Enabled = false;
                    Timer_UpdateNewPreviewChn.Stop();
                    if (m_SettingDlg != null) m_SettingDlg.NotifyNewManualAddedChnFound();
                }
            }
        }
    }
}
