/*
 * Action handlers for the main window: help, pause, audio-language switching, file playback,
 * fast-forward, recording, schedule hand-off, subtitles, programme guide, settings, remote-control
 * navigation and channel scans. Almost all of them drive the shared m_EagleDTV device object and
 * read or change m_CurrAppOpState, which decides which handlers act at all: preview, record,
 * playback or idle. Playback runs open file, start, pause/resume, then stop-only or
 * reset-to-preview, and resume after a stop-only reopens the whole file. Recording start and stop
 * bracket a timed stream capture whose metadata is saved to the record-info manager on stop. Scans
 * run on background workers, so their async entry points return false while a worker is busy.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using NativeWin32API;
using NS_ManagedEagleDTV;
using IndicatorBar;
using DataPanel;
using ControlPanel;
using CornerBar;
using DataDisplayCell;
using System.IO.Ports;
using System.Text;

namespace Syriren
{
	public partial class MainApp
	{
		public void ProcessHelp()
		{
			// The help process handle is kept between calls, so one call opens help and the next
			// call closes it. A new process starts when none has been started yet or the last one
			// has exited.
			if(HelpAppProcess == null)
			{
				// Process.Start can return null when no new process is started, so the handle is
				// checked again before use. Debian's CHM viewer (xchm) is the viewer, as hh.exe is on
				// Windows: it stays running while the guide is shown.
				HelpAppProcess = System.Diagnostics.Process.Start("xchm", "\"" + HelpFileName.Replace('\\', '/') + "\"");
				// The pause gives the new process time to create its main window. If the window is
				// not ready yet, MainWindowHandle may still be zero and the ShowWindow call has no
				// effect.
				Thread.Sleep(500);
				if(HelpAppProcess != null)
				{
					ShowWindow((int)HelpAppProcess.MainWindowHandle, 3);
				}
			}
			else
			{
				if(HelpAppProcess.HasExited)
				{
					HelpAppProcess = System.Diagnostics.Process.Start("xchm", "\"" + HelpFileName.Replace('\\', '/') + "\"");
					Thread.Sleep(500);
					if(HelpAppProcess != null)
					{
						ShowWindow((int)HelpAppProcess.MainWindowHandle, 3);
					}
				}
				else
				{
					// Help is still running, so this asks its main window to close (Mono gives no
					// MainWindowHandle and ends the process instead). The stored handle is kept and
					// found exited on a later call.
					HelpAppProcess.CloseMainWindow();
				}
			}
		}
		public void TogglePause()
		{
			// Only acts during playback. The pause flag flips even after playback has ended, but
			// the engine is only called while the stream has not ended.
			if(m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK)
			{
				m_bPausePlayback = !m_bPausePlayback;
				if(m_bPlaybackEnded == false)
				{
					if(m_bPausePlayback)
					{
						// At speed level 2 fast-forward is left first, so the engine pauses and
						// later resumes at normal speed.
						if(m_iPlaybackSpeedLevel == (int)FFWD_LEVEL.FFWD_LEVEL_MAX)
							m_EagleDTV.SetSkipMode(false);
						PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_PAUSE);
					}
					else
					{
						PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_START_RESUME);
					}
				}
			}
		}
		public void ProcessAudioMode()
		{
			// Counts the audio streams in the PMT list that belong to the service now selected in
			// the device. For example, two audio PIDs on the current service open the menu instead
			// of cycling.
			int iCount = 0;
			M_struct_ServiceID SIDAppInfo = new M_struct_ServiceID();
			m_EagleDTV.GetServiceID(SIDAppInfo);
			foreach(M_PMT_ESEventInfo EsInfo in m_PMTESInfoList)
			{
				if(EsInfo.ptPIDType == M_PIDType.M_PT_AUDIO && EsInfo.iServiceID == SIDAppInfo.iServiceID)
					iCount++;
			}

			if(iCount <= 1)
			{
				ToggleAudioMode();
			}
			else
			{
				// The menu pops up at the centre of the audio-mode button, in the button's own
				// coordinates.
				m_AudioModeMenu.Show(ControlBtnPanel.BtnAudioMode.BtnCtrl, new Point(ControlBtnPanel.BtnAudioMode.BtnSize.Width/2, ControlBtnPanel.BtnAudioMode.BtnSize.Height/2));
			}
		}
		/// <summary>
		/// SUBLANGC matches no branch, so it stays unchanged. SetAudioMode then treats it as
		/// stereo.
		/// </summary>
		public void ToggleAudioMode()
		{
			// STEREO -> SLANGA -> SLANGB -> STEREO
			if(m_CurrAudioMode == APP_AUDIO_MODE.APP_AUDIO_MODE_STEREO)
			{
				m_CurrAudioMode = APP_AUDIO_MODE.APP_AUDIO_MODE_SUBLANGA;
			}
			else if(m_CurrAudioMode == APP_AUDIO_MODE.APP_AUDIO_MODE_SUBLANGA)
			{
				m_CurrAudioMode = APP_AUDIO_MODE.APP_AUDIO_MODE_SUBLANGB;
			}
			else if(m_CurrAudioMode == APP_AUDIO_MODE.APP_AUDIO_MODE_SUBLANGB)
			{
				m_CurrAudioMode = APP_AUDIO_MODE.APP_AUDIO_MODE_STEREO;
			}

			SetAudioMode(m_CurrAudioMode);
		}
		public bool PlayFile(PLAYBACK_STATE state)
		{
			// Every branch ends with return true, including the early exits on failure, so the
			// result never reports success or failure.
			if(state == PLAYBACK_STATE.PLAYBACK_STATE_START_RESUME)
			{
				if(m_bPlaybackEnded == true)
				{
					// After the stream has ended, resume reopens the current file from the start
					// instead of restarting the stopped engine.
					PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_START_NEW_FILE);
				}
				else
				{
					m_bPlaybackEnded = false;
					m_bPausePlayback = false;

					// Resume always drops back to normal speed (level 0, rate 1.0). Seeking is
					// only allowed when the file reported a non-zero duration.
					ControlBtnPanel.EnableBtnDragBar = (m_iCurrPlaybackDurationMS > 0);

					m_iPlaybackSpeedLevel = (int)FFWD_LEVEL.FFWD_LEVEL_NONE;
					m_EagleDTV.SetRate(1.0);
					m_EagleDTV.Start();
				}
			}
			else if(state == PLAYBACK_STATE.PLAYBACK_STATE_START_NEW_FILE)
			{
				// Needs m_CurrPlaybackInfo to have been set by the caller. Without it nothing is
				// stopped or opened.
				if(m_CurrPlaybackInfo == null)
					return true;

				IndicatorBar_Inst.DescriptionText = m_CurrPlaybackInfo.szPrgmTitle;

				// The live stream and its subtitles are stopped before the device is powered off
				// and reopened in playback mode on the file.
				m_EagleDTV.Stop();
				m_EagleDTV.ClearSubTitle();

				PowerOn(false);

				string strFilePath;
				// The record path and file name are joined with no separator, so szRecordPath must
				// already end with one. Record builds its file paths the same way.
				strFilePath = m_AppDBMgr.AppSet_Prop.szRecordPath + m_CurrPlaybackInfo.szFileName;
				if(File.Exists(strFilePath) == false)
					return true;
				// A failed open leaves the device stopped and powered off, and the state is not
				// changed to playback.
				if(m_EagleDTV.OpenEagleDTV
					(M_EglDeviceMode.M_egldevFile, strFilePath) != M_EglError.M_EG_NO_ERROR)
					return true;

				// enable subtitle
				m_EagleDTV.InitSubTitle(SubtitleBar_Inst.Handle);
				m_EagleDTV.EnableSubTitle(true);
				m_EagleDTV.RepositionSubTitle();

				m_EagleDTV.UnloadBML();
				m_bPlaybackRadioFile = false;
				// check whether this is a radio or TV file
				DataPanel_Inst.ScrollDataPanel(DataPanel.ViewMode.ViewMode_Data, ScrollEventType.First);
				// Recordings whose frequency channel is below 13 take the radio path: radio
				// data-broadcast profile, UV meter and the recorded service ID with both PIDs set
				// to 0. All other recordings take the TV path.
				if(m_CurrPlaybackInfo.riRecChnInfo.iFreqChn < 13)
				{
					if(m_EagleDTV.LoadBML(System.Diagnostics.Process.GetCurrentProcess().Handle, DataPanel_Inst.DataAreaHandle, M_EglProfileType.M_eglProfP2) != M_EglError.M_EG_NO_ERROR)
						return true;
					InitUVMeter();

					// set back the service ID for audio
					M_struct_ServiceID SIDApp = new M_struct_ServiceID();
					SIDApp.iServiceID = m_CurrPlaybackInfo.riRecChnInfo.iServiceID;
					SIDApp.iAudioPID = 0;
					SIDApp.iVideoPID = 0;
					m_EagleDTV.SetServiceID(SIDApp);
					// Read later by SettingClosed to decide whether to show the image screen
					// during playback.
					m_bPlaybackRadioFile = true;
				}
				else
				{
					TitlePanel.ShowResizeBtn = true;

					if(m_EagleDTV.LoadBML(System.Diagnostics.Process.GetCurrentProcess().Handle, DataPanel_Inst.DataAreaHandle, M_EglProfileType.M_eglProfC) != M_EglError.M_EG_NO_ERROR)
						return true;

					UninitUVMeter();
				}
				ResetBMLPage();
				// Queues the data-broadcast startup page after the page state has been reset.
				m_EagleDTV.BMLSetPending(ManagedEagleDTV.DEMUCOM_BML_ERROR_HIDE, ManagedEagleDTV.EAGLEDTV_CHANNEL_ZAPPING, "startup.bml");
				SizeUpScreen(IsPreviewSizeUp);

				m_iPlaybackSpeedLevel = (int)FFWD_LEVEL.FFWD_LEVEL_NONE;
				m_EagleDTV.SetSkipMode(false);
				m_EagleDTV.SetTSOutMode(0);

				ControlBtnPanel.DisplayMaxPlaybackTimeDuration = true;

				// The duration is in milliseconds. For example, 90000 ms becomes a 1:30 maximum
				// time on the control panel through TicksPerMillisecond.
				m_iCurrPlaybackDurationMS = m_EagleDTV.GetDuration();
				ControlBtnPanel.EnableBtnDragBar = (m_iCurrPlaybackDurationMS > 0);
				ControlBtnPanel.BtnDragBar.iCurVal = 0;
				ControlBtnPanel.UpdateDragBarPosition();
				ControlBtnPanel.MaxPlaybackTimeDuration = new TimeSpan((long)m_iCurrPlaybackDurationMS*TimeSpan.TicksPerMillisecond);
				// The app only enters playback state if the engine starts. Otherwise the file
				// stays open but the state is unchanged.
				if(m_EagleDTV.Start() == (int)M_EglError.M_EG_NO_ERROR)
				{
					m_CurrAppOpState = APP_OP_STATE.APP_OP_PLAYBACK;

					m_iCurrStreamPosition = 0;		// always start with 0 position

					ControlBtnPanel.DisplayCurrPlaybackTimeDuration = true;
					ControlBtnPanel.CurrPlaybackTimeDuration = new TimeSpan(0);
					DisableTabBtnDuringPlayback(true);

					// Audio and video flags start false and are expected to be set as the stream
					// reports its content. ProcessFFWD uses the video flag to choose between
					// seeking and skip mode.
					m_bPausePlayback = false;
					m_bPlaybackEnded = false;
					m_bCurrPrgmHasAudio = false;
					m_bCurrPrgmHasVideo = false;
					UpdateVideoScreen(false);
					UpdateVideoScreen(false);

					ControlBtnPanel.IsTVMode = false;
					UpdateControlBtnPanelBtnState(true);
					// The saved mute setting and stereo output are applied again because the
					// device was reopened.
					SetVolMute(m_AppDBMgr.AppSet_Prop.bMute);
					SetAudioMode(APP_AUDIO_MODE.APP_AUDIO_MODE_STEREO);
				}
			}
			else if(state == PLAYBACK_STATE.PLAYBACK_STATE_PAUSE)
			{
				// Resets the speed level, so resuming after a pause always plays at normal speed.
				m_EagleDTV.Pause();
				m_iPlaybackSpeedLevel = (int)FFWD_LEVEL.FFWD_LEVEL_NONE;
			}
			else if(state == PLAYBACK_STATE.PLAYBACK_STATE_STOP_ONLY_STOP)
			{
				// Keeps the file open but marks playback ended, so the next resume goes through
				// START_NEW_FILE and restarts from 0.
				m_iCurrStreamPosition = 0;
				m_iPlaybackSpeedLevel = (int)FFWD_LEVEL.FFWD_LEVEL_NONE;

				// The position is counted in seconds here, unlike the millisecond duration. It is
				// 0 at this point either way.
				ControlBtnPanel.CurrPlaybackTimeDuration = new TimeSpan((long)m_iCurrStreamPosition*TimeSpan.TicksPerSecond);

				m_EagleDTV.Stop();
				ControlBtnPanel.BtnDragBar.iCurVal = 0;
				ControlBtnPanel.EnableBtnDragBar = false;
				ControlBtnPanel.UpdateDragBarPosition();
				m_bPlaybackEnded = true;
			}
			else if(state == PLAYBACK_STATE.PLAYBACK_STATE_STOP_RESET_TO_PREVIEW)
			{
				ControlBtnPanel.IsTVMode = true;
				UpdateControlBtnPanelBtnState(false);
				DisableDataPanel(true);

				m_EagleDTV.Stop();

				// The state becomes idle, not preview. The power-on worker below runs the rest of
				// the return to live viewing.
				m_CurrAppOpState = APP_OP_STATE.APP_OP_IDLE;
				DataPanel_Inst.CurrViewMode = DataPanel.ViewMode.ViewMode_Data;
				ControlBtnPanel.DisplayCurrPlaybackTimeDuration = false;
				ControlBtnPanel.DisplayMaxPlaybackTimeDuration = false;
				ControlBtnPanel.BtnDragBar.iCurVal = 0;
				ControlBtnPanel.EnableBtnDragBar = false;
				ControlBtnPanel.UpdateDragBarPosition();
				IndicatorBar_Inst.DescriptionText = "";

				m_EagleDTV.ClearSubTitle();
				// The device is reopened in the saved live device mode with no file. If this
				// fails, the UI is already reset but no power-on is started.
				if(m_EagleDTV.OpenEagleDTV
					((M_EglDeviceMode)m_AppDBMgr.AppSet_Prop.iDeviceMode, null) == M_EglError.M_EG_NO_ERROR)
				{
					// enable subtitle
					m_EagleDTV.InitSubTitle(SubtitleBar_Inst.Handle);
					m_EagleDTV.EnableSubTitle(true);
					m_EagleDTV.RepositionSubTitle();

					// Because of MRP, startup.bml may not exist, or annoying 'Press Menu'
					ResetBMLPage();

					m_bCurrPrgmHasAudio = false;
					m_bCurrPrgmHasVideo = false;

					VideoScreen.LoadCircleActive = true;

					UpdateVideoScreen(true);

					m_iPlaybackSpeedLevel = (int)FFWD_LEVEL.FFWD_LEVEL_NONE;
					// Marks device initialisation as in progress before handing it to the worker.
					// If the worker is already busy, the request is not queued and this flag stays
					// set.
					m_bDevInitInPrgs = true;

					if(backgroundWorker_PowerOn.IsBusy == false)
						backgroundWorker_PowerOn.RunWorkerAsync((int)ISDBDevInitType.DEV_INIT_TYPE_RESET_TO_PREVIEW);
				}
			}
			return true;
		}
		public  void ProcessFFWD(bool bAuto, int iLevel)
		{
			// Fast-forward is ignored outside playback and while paused.
			if(m_CurrAppOpState != APP_OP_STATE.APP_OP_PLAYBACK)
				return;
			if(m_bPausePlayback)
				return;

			// if click turn to level 2 (max), always can turn back to 0!!
			if(bAuto)
			{
				// With bAuto, each click toggles between none and max. Any other level set earlier
				// stays unchanged. Without bAuto, the caller's level is taken as given.
				if(m_iPlaybackSpeedLevel == (int)FFWD_LEVEL.FFWD_LEVEL_NONE)
					m_iPlaybackSpeedLevel = (int)FFWD_LEVEL.FFWD_LEVEL_MAX;
				else if(m_iPlaybackSpeedLevel == (int)FFWD_LEVEL.FFWD_LEVEL_MAX)
					m_iPlaybackSpeedLevel = (int)FFWD_LEVEL.FFWD_LEVEL_NONE;
			}
			else
			{
				m_iPlaybackSpeedLevel = iLevel;
			}

			if(m_iPlaybackSpeedLevel == (int)FFWD_LEVEL.FFWD_LEVEL_NONE)
			{
				m_EagleDTV.SetSkipMode(false);
			}
			else if(m_iPlaybackSpeedLevel == (int)FFWD_LEVEL.FFWD_LEVEL_MAX)	// Radio : jump 30 sec ahead
			{
				// With no video, the stream jumps 30 s ahead instead of playing faster, then drops
				// back to normal speed. For example, position 50000 ms with duration 70000 ms
				// becomes 80000 ms, which is clamped to 70000 ms.
				if(m_bCurrPrgmHasVideo == false)
				{
					uint iNPT = m_EagleDTV.GetPosition();
					iNPT += 30000;

					if(iNPT > m_iCurrPlaybackDurationMS)
						iNPT = m_iCurrPlaybackDurationMS;

					m_EagleDTV.Seek(iNPT);
					m_iPlaybackSpeedLevel = (int)FFWD_LEVEL.FFWD_LEVEL_NONE;
				}
				else
				{
					// TV : playback = 1 : 2
					m_EagleDTV.SetSkipMode(true);	// skipmode = 1/2
				}
			}
		}
		public void Record(bool bStart, bool bRetune)
		{
			if(bStart)	// when using (start = TRUE, retune = TRUE), it means that start the scheduled recording
			{
				// Guards run in order: already recording, copy-never content, missing record
				// folder, then unknown channel. Each stops the start silently or with a warning.
				if(m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD)
					return;

				if(m_iCurrCopyGenStatus == ManagedEagleDTV.DRPINTRA_COPY_GENERATION_PROHIBIT)
				{
					MessageBox.Show(Text_RecStop_Start_CopyNever, Text_Error,MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if(System.IO.Directory.Exists(m_AppDBMgr.AppSet_Prop.szRecordPath) == false)
				{
					MessageBox.Show(Text_Err_InvalidRecPath, Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				StringBuilder szRecFileName = new StringBuilder();
				StringBuilder szFullFilePath = new StringBuilder();

				m_CurrRecStartDateTime = DateTime.Now;

				CHN_INFO chnInfo = null;
				if(m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
					chnInfo = m_AppDBMgr.GetTVChnInfoByChnIndex(m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex);
				else
					chnInfo = m_AppDBMgr.GetRDChnInfoByChnIndex(m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex);
				// The channel comes from the last tuned index of the current preview source, TV or
				// radio.
				if(chnInfo == null)
					return;

				// The file name is Ch plus the remote-control channel, then the date as yyyyMMdd
				// and the time as HHmmss, each field zero-padded to two digits, with a .ts
				// extension.
				szRecFileName.AppendFormat("Ch{0}_{1}{2:00}{3:00}_{4:00}{5:00}{6:00}.ts", chnInfo.iRemokonChn, m_CurrRecStartDateTime.Year,
					m_CurrRecStartDateTime.Month, m_CurrRecStartDateTime.Day,
					m_CurrRecStartDateTime.Hour, m_CurrRecStartDateTime.Minute, m_CurrRecStartDateTime.Second);
				szFullFilePath.AppendFormat("{0}{1}", m_AppDBMgr.AppSet_Prop.szRecordPath, szRecFileName.ToString());

				m_CurrRecFilePath = szFullFilePath.ToString();

				// Two start times are taken. Record stop computes the duration from
				// m_CurrRecStartDateTime.
				m_dtRecordStartTime = DateTime.Now;
				// Starts writing the stream to the file, then switches transport-stream output on.
				// Record stop turns output off before stopping.
				m_EagleDTV.Record(szFullFilePath.ToString());
				m_EagleDTV.SetTSOutMode(1);
				m_CurrAppOpState = APP_OP_STATE.APP_OP_RECORD;

				// nothing to do !
				DataPanel_Inst.Button_Reload.BtnCtrl.Enabled = false;

				m_iCurrStreamPosition = 0;

				ControlBtnPanel.DisplayMaxPlaybackTimeDuration = false;

				UpdateControlBtnPanelBtnState(true);
				SetVolMute(m_AppDBMgr.AppSet_Prop.bMute);

				// The metadata starts with zero size and duration. Record stop fills in both
				// before the record is saved.
				m_CurrRecInfo = new INDV_RECORD_INFO();

				m_CurrRecInfo.szFileName = szRecFileName.ToString();
				m_CurrRecInfo.lFileSizeByte = 0;
				m_CurrRecInfo.lRecDurSec = 0;
				m_CurrRecInfo.iStartDateTime[0] = m_CurrRecStartDateTime.Year;
				m_CurrRecInfo.iStartDateTime[1] = m_CurrRecStartDateTime.Month;
				m_CurrRecInfo.iStartDateTime[2] = m_CurrRecStartDateTime.Day;
				m_CurrRecInfo.iStartDateTime[3] = m_CurrRecStartDateTime.Hour;
				m_CurrRecInfo.iStartDateTime[4] = m_CurrRecStartDateTime.Minute;
				m_CurrRecInfo.iStartDateTime[5] = m_CurrRecStartDateTime.Second;

				m_CurrRecInfo.riRecChnInfo = new INDV_CHN_INFO();
				m_CurrRecInfo.riRecChnInfo.iRemokonChn = chnInfo.iRemokonChn;
				m_CurrRecInfo.riRecChnInfo.iFreqChn = chnInfo.iFreqChn;
				m_CurrRecInfo.riRecChnInfo.iServiceID = chnInfo.iServiceID;
				m_CurrRecInfo.riRecChnInfo.szChnName = chnInfo.szChnName;
				m_CurrRecInfo.riRecChnInfo.szDescription = chnInfo.szDescription;

				// Title and synopsis stay Text_Unknown when no guide entry covers the start time.
				m_CurrRecInfo.szPrgmTitle = Text_Unknown;
				m_CurrRecInfo.szPrgmSynopsis = Text_Unknown;
				// find out the EPG information to be recorded
				if(m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
				{
					// Looks only at the tuned channel's guide list and takes the first programme
					// whose span holds the start time, with both ends included. The flag then
					// leaves the outer loop too.
					foreach(PerChannelEPGDataInfoList currchndataInfo in m_TVEPGDataList)
					{
						bool bBreakOut = false;
						if(currchndataInfo.iChnIndex == m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex)
						{
							foreach(EPGDataInfo dataInfo in currchndataInfo.EPGDataInfoList)
							{	// is this PERIOD
								DateTime dtEndTime = dataInfo.dtStartTime + dataInfo.tsDuration;
								if(m_CurrRecStartDateTime >= dataInfo.dtStartTime && m_CurrRecStartDateTime <= dtEndTime)
								{
									m_CurrRecInfo.szPrgmTitle = dataInfo.strTitle;
									m_CurrRecInfo.szPrgmSynopsis = dataInfo.strDescription;
									bBreakOut = true;
									break;
								}
							}
						}
						if(bBreakOut)
							break;
					}
				}
				else
				{
					foreach(PerChannelEPGDataInfoList currchndataInfo in m_RDEPGDataList)
					{
						bool bBreakOut = false;
						if(currchndataInfo.iChnIndex == m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex)
						{
							foreach(EPGDataInfo dataInfo in currchndataInfo.EPGDataInfoList)
							{	// is this PERIOD
								DateTime dtEndTime = dataInfo.dtStartTime + dataInfo.tsDuration;
								if(m_CurrRecStartDateTime >= dataInfo.dtStartTime && m_CurrRecStartDateTime <= dtEndTime)
								{
									m_CurrRecInfo.szPrgmTitle = dataInfo.strTitle;
									m_CurrRecInfo.szPrgmSynopsis = dataInfo.strDescription;
									bBreakOut = true;
									break;
								}
							}
						}
						if(bBreakOut)
							break;
					}
				}
			}
			else
			{
				// Stopping when not recording does nothing. The state moves back to preview before
				// the engine is stopped.
				if(m_CurrAppOpState != APP_OP_STATE.APP_OP_RECORD)
					return;

				m_CurrAppOpState = APP_OP_STATE.APP_OP_PREVIEW;
				m_EagleDTV.SetTSOutMode(0);
				m_EagleDTV.Stop();

				TimeSpan Span = DateTime.Now - m_CurrRecStartDateTime;
				// The duration is truncated to whole seconds, so 125.8 s is stored as 125.
				m_CurrRecInfo.lRecDurSec = (long)Span.TotalSeconds;

				FileInfo RecFile = new FileInfo(m_CurrRecFilePath);
				// The size is read from the file on disk after the engine has stopped writing it.
				m_CurrRecInfo.lFileSizeByte = RecFile.Length;

				m_RecInfoMgr.AddRecordInfo(m_CurrRecInfo);
				RefreshRecordedFilePanel();

				// If the recording came from a schedule, that schedule entry is marked stopped.
				if(m_ScheForm.IsScheRecording)
				{
					// change the currect recording schedule to stop state
					m_ScheForm.UpdateScheduleStatus(m_ScheForm.RecordingSche.szID, ScheStatusType.ScheStatus_Stopped);
				}

				// retuning shall be done within manual recording and playback
				if(bRetune)
				{
					// Without a retune the device stays stopped. StartScheRecord passes false on
					// start, and the cancel dialog passes true on stop.
					SetSource((PVW_SOURCE)m_AppDBMgr.AppSet_Prop.iCurrPvwSource);
				}

				// nothing to do !
				ControlBtnPanel.DisplayCurrPlaybackTimeDuration = false;
				DataPanel_Inst.Button_Reload.BtnCtrl.Enabled = true;
				SetVolMute(m_AppDBMgr.AppSet_Prop.bMute);
			}
		}
		public void AskCancelRecordPlaybackVerification(int iSrcType, int iChnIndex)
		{
			// The flag stops a second due-notice dialog from opening while one is already shown.
			// The modal ShowDialog blocks until the user answers or the countdown ends.
			if(m_bShowScheDueNoticeDlg == false)
			{
				m_bShowScheDueNoticeDlg = true;

				// show dialog for cancel recording/playback because of schedule due
				// with its countdown timer
				ScheDueNoticeForm VerificationForm = new ScheDueNoticeForm(30);
				VerificationForm.Init();
				VerificationForm.ShowDialog(this);

				if(VerificationForm.CancelNow)
				{
					// prepare stuff for recording (yes for dummy playback channel as well)
					PrepareScheRecord(false, iSrcType, iChnIndex);

					if(m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK)
					{
						PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_STOP_RESET_TO_PREVIEW);
					}
					else if(m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD)
					{
						Record(false, true);
					}
				}
				VerificationForm.Dispose();

				m_bShowScheDueNoticeDlg = false;
			}
		}
		public void PrepareScheRecord(bool bTune, int iSrcType, int iChnIndex)
		{
			// The source is captured before it is overwritten, to tell later whether the schedule
			// keeps the same source.
			int iCurSrcType = m_AppDBMgr.AppSet_Prop.iCurrPvwSource;

			// The schedule's source and channel are written into the app settings first. This
			// happens even when the passive-mode branch returns early.
			if(iSrcType == (int)PVW_SOURCE.PVW_SOURCE_TV)
			{
				m_AppDBMgr.AppSet_Prop.iCurrPvwSource = (int)PVW_SOURCE.PVW_SOURCE_TV;
				m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex = iChnIndex;
			}
			else
			{
				m_AppDBMgr.AppSet_Prop.iCurrPvwSource = (int)PVW_SOURCE.PVW_SOURCE_RADIO;
				m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex = iChnIndex;
			}

			// are we just a backup? then, change the active situation of this backup
			if(m_bPassiveMode)
			{	// reset our decision
				// In passive mode no tuning happens. Only the schedule mode is switched off.
				ActivateScheduleMode(false);
				return;
			}
			else
			{
				// disable and clear subtitle
				m_EagleDTV.EnableSubTitle(false);
				m_EagleDTV.ClearSubTitle();

				// For the same source, the channel is retuned directly by index with the flag set
				// to true. A source change, or a call without bTune, goes through SetSource
				// instead.
				if(bTune)
				{	// the problem is here, we use !- A schedule like PVR B radio S7
					// always stop, tune the same channel, and stop, tune the same channel again
					// the ClearSubTitle within SetChannel cannot be finished
					if(iCurSrcType == m_AppDBMgr.AppSet_Prop.iCurrPvwSource)
					{
						if(m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
						{
							TuneTVChannelByIndex(m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex, true);
						}
						else
						{
							TuneRDChannelByIndex(m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex, true);
						}
					}
					else
					{
						SetSource((PVW_SOURCE)m_AppDBMgr.AppSet_Prop.iCurrPvwSource);
					}
				}
				else
				{
					SetSource((PVW_SOURCE)m_AppDBMgr.AppSet_Prop.iCurrPvwSource);
				}
			}
		}
		public bool StartScheRecord(INDV_SCHE_INFO si)
		{
			// Scheduled recording starts only from preview. Otherwise false lets the caller know
			// nothing was started.
			if(m_CurrAppOpState == APP_OP_STATE.APP_OP_PREVIEW)
			{
				// re-enable the subtitle
				m_EagleDTV.EnableSubTitle(true);
				Record(true, false);
				return true;
			}
			else
			{
				return false;
			}
		}
		public void SetAudioMode(APP_AUDIO_MODE mode)
		{
			// SUBLANGC is shown and routed the same as stereo. Modes not listed here change
			// neither the indicator nor the device.
			if (mode == APP_AUDIO_MODE.APP_AUDIO_MODE_STEREO || mode == APP_AUDIO_MODE.APP_AUDIO_MODE_SUBLANGC)
			{
				IndicatorBar_Inst.AudioMode = Text_Stereo;
				m_EagleDTV.SetAudioChannel(3);
			}
			else if (mode == APP_AUDIO_MODE.APP_AUDIO_MODE_SUBLANGA)
			{
				IndicatorBar_Inst.AudioMode = Text_SubLangA;
				m_EagleDTV.SetAudioChannel(1);
			}
			else if (mode == APP_AUDIO_MODE.APP_AUDIO_MODE_SUBLANGB)
			{
				IndicatorBar_Inst.AudioMode = Text_SubLangB;
				m_EagleDTV.SetAudioChannel(2);
			}
		}
		public void ShowSubTitle(bool bShow)
		{
			// force re-position before eanble
			m_EagleDTV.RepositionSubTitle();

			m_EagleDTV.ClearSubTitle();
			m_EagleDTV.EnableSubTitle(bShow);
		}
		public int GetSignalLevel()
		{
			return m_EagleDTV.GetSensitivity();
		}
		public void ToggleShowEPG()
		{
			// m_bEPGWndFormOpen is the only record of whether the guide window is open, so it must
			// be reset whenever the window closes.
			if(m_bEPGWndFormOpen == false)
				ShowEPG(true);
			else
				ShowEPG(false);
		}
		public void ShowEPG(bool bShow)
		{
			if(bShow)
			{
				if(m_bEPGWndFormOpen)
					return;
				// A new guide window is created on each show and shown without blocking, owned by
				// the main window.
				m_EPGWndForm = new EPGWndForm(this);
				m_EPGWndForm.Show(this);
				m_bEPGWndFormOpen = true;
				return;
			}
			else 
			{
				if(m_bEPGWndFormOpen == false)
					return;
				// The flag is reset here after Close. NotifyEPGWndClosed is public, so other code
				// can reset it too.
				m_EPGWndForm.Close();
				NotifyEPGWndClosed();
			}
		}
		public void NotifyEPGWndClosed()
		{
			m_bEPGWndFormOpen = false;
		}
		public void OpenScheduler()
		{
			// The scheduler form is kept and only hidden or shown, so its schedule state stays
			// available for recording even while it is hidden.
			if(m_bShowScheduler == false)
			{
				m_bShowScheduler = true;

				// reload the schedule info and ask the scheduler open itself
				m_ScheForm.ShowScheduler();
				m_ScheForm.Visible = true;
			}
		}
		public void CloseScheduler()
		{
			if(m_bShowScheduler == true)
			{
				m_bShowScheduler = false;
				m_ScheForm.Visible = false;
			}
		}
		public void NotifySchedulerClosed()
		{
			m_bShowScheduler = false;
		}
		public void ShowSetting()
		{
			// The settings dialog is reused until SettingClosed clears the reference, so the next
			// call after that builds a fresh dialog.
			if(m_SettingDlg == null)
			{
				m_SettingDlg = new SettingWndForm(this);
			}

			m_SettingDlg.Show();
			// Control buttons and the data panel stay disabled while settings are open.
			// SettingClosed turns them back on.
			UpdateControlBtnPanelBtnState(false);
			DisableDataPanel(true);
		}
		public void DelaySettingClosed()
		{
			// Settings-close handling is deferred to a timer instead of running right away.
			Timer_DelaySettingClosed.Start();
			Timer_DelaySettingClosed.Enabled = true;
		}
		public void SettingClosed()
		{
			// Needs m_SettingDlg to still be set. After a scan, the TV channel index is reset to
			// the first entry and the current source is retuned.
			if(m_SettingDlg.ScanPerformed)
			{
				// video/image screen
				m_EagleDTV.Stop();
				m_EagleDTV.EnableSubTitle(true);
				m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex = 0;
				SizeUpScreen(IsPreviewSizeUp);
				if(m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
				{
					VideoScreen.Visible = true;
					TuneTVChannelByIndex(m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex, false);
				}
				else
				{
					VideoScreen.Visible = false;
					TuneRDChannelByIndex(m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex, false);
				}
				// The image screen is used for radio preview or radio-file playback. Otherwise it
				// is hidden.
				if(m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_RADIO
					|| (m_CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK && m_bPlaybackRadioFile))
				{
					ImageScreen.DisplayImage(IsPreviewSizeUp);
				}
				else
				{
					ImageScreen.Visible = false;
				}
				// After a scan the app is always put back in preview, even if it was playing back
				// before.
				m_CurrAppOpState = APP_OP_STATE.APP_OP_PREVIEW;
			}

			if(m_SettingDlg.RecordLocationChanged)
				ReloadRecordedFileInfo();
			// The settings button stopped the record folder watch; it watches the (new) folder again.
			m_EagleDTV.StartMonitorDirectoryChanges(m_AppDBMgr.AppSet_Prop.szRecordPath);

			UpdateControlBtnPanelBtnState(true);
			SetVolMute(m_AppDBMgr.AppSet_Prop.bMute);
			DisableDataPanel(false);
			m_SettingDlg = null;
		}
		#region TvRemoteMode
		public void ProcessNaviButton(int iCmdID)
		{
			// Keys are ignored until device initialisation has finished. Arrow, OK and Menu go to
			// the data-broadcast page as key events.
			if (!m_bDevInitDone)
				return;
			switch (iCmdID)
			{
				//Arrow
				case (int)M_NAVI_CMD_ID.M_NAVI_CMD_ID_UP:
					m_EagleDTV.BMLSetKeyEvent(M_EglKeyType.M_eglKeyUp);
					break;
				case (int)M_NAVI_CMD_ID.M_NAVI_CMD_ID_LEFT:
					m_EagleDTV.BMLSetKeyEvent(M_EglKeyType.M_eglKeyLeft);
					break;
				case (int)M_NAVI_CMD_ID.M_NAVI_CMD_ID_RIGHT:
					m_EagleDTV.BMLSetKeyEvent(M_EglKeyType.M_eglKeyRight);
					break;
				case (int)M_NAVI_CMD_ID.M_NAVI_CMD_ID_DOWN:
					m_EagleDTV.BMLSetKeyEvent(M_EglKeyType.M_eglKeyDown);
					break;
				//Enter
				case (int)M_NAVI_CMD_ID.M_NAVI_CMD_ID_OK:
					m_EagleDTV.BMLSetKeyEvent(M_EglKeyType.M_eglKeyEnter);
					break;
				//Menu
				case (int)M_NAVI_CMD_ID.M_NAVI_CMD_ID_MENU:
					m_EagleDTV.BMLSetKeyEvent(M_EglKeyType.M_eglKeyBack);
					break;
				//EPG
				case (int)M_NAVI_CMD_ID.M_NAVI_CMD_ID_EPG:
					// The guide scan is started only during preview.
					if (m_CurrAppOpState == APP_OP_STATE.APP_OP_PREVIEW)
					{
						StartScanForUpdateCurrentEPGList(true);
					}
					break;
				//Blue(Refresh)
				case (int)M_NAVI_CMD_ID.M_NAVI_CMD_ID_REFRESH:              //not used
					break;
				default:
					break;
			}
		}
		#endregion TvRemoteMode
		public bool ScanTVChannelAsync(int iMode, int iFreqChn)
		{
			// The mode is packed into the worker argument by adding an offset to the frequency
			// channel. For example, channel 20 in mode 2 becomes 2020, mode 1 becomes 1020 and any
			// other mode passes 20.
			int iWorkMode = iFreqChn;
			if(iMode == 1)	// NIT Monitor and Update, Search for more ESMs
				iWorkMode += 1000;
			else if(iMode == 2)
				iWorkMode += 2000;

			if(backgroundWorker_TVChnScan.IsBusy == false)
			{
				backgroundWorker_TVChnScan.RunWorkerAsync(iWorkMode);
				// The monitored channel and timer are only set when the worker actually starts.
				// The preview-update timer runs only for mode 2.
				m_iManualAddedFreqChnToMonitor = iFreqChn;
				if(iMode == 2)
				{
					Timer_UpdateNewPreviewChn.Start();
					Timer_UpdateNewPreviewChn.Enabled = true;
				}
				else
				{
					Timer_UpdateNewPreviewChn.Stop();
					Timer_UpdateNewPreviewChn.Enabled = false;
				}
			}
			else
			{
				return false;
			}
			return true;
		}
		public void ScanTVChannel(int iType, int iFreqChn)
		{
			IndicatorBar_Inst.DescriptionText = "";
			VideoScreen.Visible = false;
			ImageScreen.Visible = false;

			// shall have better solution here!! because the scan will cause
			// the video res. change , we only need a sleep plugged in?
			// we need process options, such as to enable/disable MPEG
			if(iType == 1 || iType == 2)
			{
				m_EagleDTV.RepositionSubTitle();
				m_EagleDTV.ClearSubTitle();
				m_EagleDTV.Stop();

				if(m_EagleDTV.SetChannel(iFreqChn) == M_EglError.M_EG_NO_ERROR)
				{
					// The tune result is kept in m_bValidChannel, and the stream is started either
					// way.
					m_bValidChannel = true;
				}
				else
					m_bValidChannel = false;

				if(iType == 1)
				{
					m_EagleDTV.SetSkipMode(false);
					m_EagleDTV.SetTSOutMode(0);
					// Type 1 starts without data broadcast and sets the volume to -10000, unlike
					// type 2, which uses the saved volume.
					m_EagleDTV.StartNoBML();
					m_EagleDTV.SetVolume(-10000);
				}
				else
				{
					ResetBMLPage();
					m_EagleDTV.BMLSetPending(ManagedEagleDTV.DEMUCOM_BML_ERROR_HIDE, ManagedEagleDTV.EAGLEDTV_CHANNEL_ZAPPING, "startup.bml");
					if(m_bEPGWndFormOpen)
					{
						m_EPGWndForm.ClearEPGCellList();
					}

					SetAudioMode(APP_AUDIO_MODE.APP_AUDIO_MODE_STEREO);
					// The saved volume goes through (1 - log10 v) * -10000. For example, a volume
					// of 10 gives 0 and a volume of 1 gives -10000.
					m_EagleDTV.SetVolume((int)((1-Math.Log10(m_AppDBMgr.AppSet_Prop.iCurrVolume))*(-10000)));

					m_EagleDTV.SetSkipMode(false);
					m_EagleDTV.SetTSOutMode(0);
					m_EagleDTV.Start();
				}
			}
			else
			{
				m_EagleDTV.Stop();
				
				if(m_EagleDTV.SetChannel(iFreqChn) == M_EglError.M_EG_NO_ERROR)
				{
					m_bValidChannel = true;
				}
				else
					m_bValidChannel = false;

				m_EagleDTV.SetSkipMode(false);
				m_EagleDTV.SetTSOutMode(0);
				m_EagleDTV.StartNoBML();
			}
		}
		public bool ScanRDChannelAsync(int iChn)
		{
			// The NIT-updated flag is cleared even when the worker is busy and the call returns
			// false.
			m_bNITUpdated = false;
			// resume the thread from last suspension
			if(backgroundWorker_RDChnScan.IsBusy == false)
			{
				// sent description message
				backgroundWorker_RDChnScan.RunWorkerAsync(iChn);
			}
			else
			{
				// no reply we're busy now!!
				return false;
			}
			return true;
		}
	}
}
