/*
 * Drives a digital TV and radio tuner from the main window through the m_EagleDTV object. Channel
 * requests are packed into m_CurrTuneInfo and handed to background workers, and tuner
 * notifications arrive through EagleEvent, which sends each event code to a table update, the
 * playback state, the BML dialogs or the audio peak meters. Volume is kept as a step from 1 to 10
 * in the settings and turned into a device level with a log formula in several places. Tray,
 * channel and audio menus are rebuilt each time they pop up, and their handlers find the chosen
 * item by its position or text. Standby and hibernate from the tray close the app and relaunch it
 * with switches that ProcessParameters reads on the next start.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO.Ports;
using ControlPanel;
using CornerBar;
using IndicatorBar;
using System.Text;
using System.Security;
using System.Security.Permissions;
using NS_ManagedEagleDTV;
using DataPanel;

namespace Syriren
{
	public partial class MainApp : Form
	{
		/// <summary>
		/// Stops the tuner, sets the channel and restarts it with a zeroed service ID. iType 1
		/// starts without BML and muted, iType 2 starts with BML, stereo audio and the stored
		/// volume, and any other value only retunes and starts without BML.
		/// </summary>
		public void ScanRDChannel(int iType, int iFreqChn, int iSubChn)
		{
			IndicatorBar_Inst.DescriptionText = "";
			VideoScreen.Visible = false;
			if ((iType == 1) || (iType == 2))
			{
				m_EagleDTV.RepositionSubTitle();
				m_EagleDTV.ClearSubTitle();
				m_EagleDTV.Stop();
				m_bNITUpdated = false;
				Console.Write("iFreqChn = {0}, iSubChn = {1}", iFreqChn, iSubChn);
				// The third argument is true only when iSubChn is 7. A zero return marks the
				// channel as valid.
				if (m_EagleDTV.SetChannel(iFreqChn, iSubChn, (iSubChn == 7) ? true : false) == M_EglError.M_EG_NO_ERROR)
				{
					m_bValidChannel = true;
				}
				else
				{
					m_bValidChannel = false;
				}
				// Zeroing the service ID before starting clears any audio or video PID left over
				// from the last service.
				M_struct_ServiceID tID = new M_struct_ServiceID();
				tID.iServiceID = 0;
				tID.iAudioPID = 0;
				tID.iVideoPID = 0;
				m_EagleDTV.SetServiceID(tID);
				if (iType == 1)
				{
					m_EagleDTV.SetSkipMode(false);
					m_EagleDTV.SetTSOutMode(0);
					m_EagleDTV.StartNoBML();
					m_EagleDTV.SetVolume(-10000); //Mute volume
				}
				else
				{
					ResetBMLPage();
					m_EagleDTV.BMLSetPending(ManagedEagleDTV.DEMUCOM_BML_ERROR_HIDE, ManagedEagleDTV.EAGLEDTV_CHANNEL_ZAPPING, "startup.bml");
					if (m_bEPGWndFormOpen)
					{
						m_EPGWndForm.ClearEPGCellList();
					}
					SetAudioMode(APP_AUDIO_MODE.APP_AUDIO_MODE_STEREO);
					// Turns the 1 to 10 volume step into a device level, from 0 at step 10 up to
					// -10000 at step 1, which is the mute value. For example, step 5 gives (1 -
					// 0.699) * -10000, or about -3010.
					m_EagleDTV.SetVolume(((int)((1 - Math.Log10(m_AppDBMgr.AppSet_Prop.iCurrVolume)) * -10000)));
					m_EagleDTV.SetSkipMode(false);
					m_EagleDTV.SetTSOutMode(0);
					m_EagleDTV.Start();
				}
			}
			else
			{
				m_EagleDTV.Stop();
				if (m_EagleDTV.SetChannel(iFreqChn, iSubChn, (iSubChn == 7) ? true : false) == M_EglError.M_EG_NO_ERROR)
				{
					m_bValidChannel = true;
				}
				else
				{
					m_bValidChannel = false;
				}
				M_struct_ServiceID tID = new M_struct_ServiceID();
				tID.iServiceID = 0;
				tID.iAudioPID = 0;
				tID.iVideoPID = 0;
				m_EagleDTV.SetServiceID(tID);
				m_EagleDTV.SetSkipMode(false);
				m_EagleDTV.SetTSOutMode(0);
				m_EagleDTV.StartNoBML();
			}
		}
		/// <summary>
		/// Every Tune* method writes the request into m_CurrTuneInfo, where iTuneType 0 means a
		/// channel index, 1 a frequency channel or service and 2 a remote-control number. It then
		/// starts the worker. If the worker is busy, the request is dropped but true is still
		/// returned. It returns false only when the list has no channels.
		/// </summary>
		public bool TuneTVChannelByIndex(int iChnIndex, bool bUpdateGUI)
		{
			if (m_AppDBMgr.NumTVChannel_Prop <= 0)
			{
				return false;
			}
			m_CurrTuneInfo = default(TUNE_INFO);
			m_CurrTuneInfo.bUpdateGUI = bUpdateGUI;
			m_CurrTuneInfo.iTuneType = 0;
			m_CurrTuneInfo.iArg = iChnIndex;
			if (!backgroundWorker_TVChnTune.IsBusy)
			{
				// TUNE_INFO is a struct, so RunWorkerAsync gets a boxed copy. A later overwrite of
				// m_CurrTuneInfo does not change the request that is already running.
				backgroundWorker_TVChnTune.RunWorkerAsync(m_CurrTuneInfo);
			}
			return true;
		}
		public bool TuneRDChannelByIndex(int iChnIndex, bool bUpdateGUI)
		{
			if (m_AppDBMgr.NumRDChannel_Prop <= 0)
			{
				return false;
			}
			m_CurrTuneInfo = default(TUNE_INFO);
			m_CurrTuneInfo.bUpdateGUI = bUpdateGUI;
			m_CurrTuneInfo.iTuneType = 0;
			m_CurrTuneInfo.iArg = iChnIndex;
			if (!backgroundWorker_RDChnTune.IsBusy)
			{
				backgroundWorker_RDChnTune.RunWorkerAsync(m_CurrTuneInfo);
			}
			return true;
		}
		public bool TuneTVChannelByFreqChn(int iFreqChn)
		{
			if (m_AppDBMgr.NumTVChannel_Prop <= 0)
			{
				return false;
			}
			m_CurrTuneInfo = default(TUNE_INFO);
			m_CurrTuneInfo.bUpdateGUI = false;
			m_CurrTuneInfo.iTuneType = m_AppDBMgr.CHNID_FREQUENCY_CH;
			m_CurrTuneInfo.iArg = iFreqChn;
			if (!backgroundWorker_TVChnTune.IsBusy)
			{
				backgroundWorker_TVChnTune.RunWorkerAsync(m_CurrTuneInfo);
			}
			return true;
		}
		public bool TuneRDChannelByFreqChn(int iFreqChn, int iSubChn, int iServiceID)
		{
			if (m_AppDBMgr.NumRDChannel_Prop <= 0)
			{
				return false;
			}
			m_CurrTuneInfo = default(TUNE_INFO);
			m_CurrTuneInfo.bUpdateGUI = false;
			m_CurrTuneInfo.iTuneType = m_AppDBMgr.CHNID_FREQUENCY_CH;
			// The worker gets the service ID as its argument. iFreqChn and iSubChn are not stored
			// in the request.
			m_CurrTuneInfo.iArg = iServiceID;
			if (!backgroundWorker_RDChnTune.IsBusy)
			{
				backgroundWorker_RDChnTune.RunWorkerAsync(m_CurrTuneInfo);
			}
			return true;
		}
		public bool TuneTVChannelByRmtChn(int iRmtChn)
		{
			if (m_AppDBMgr.NumTVChannel_Prop <= 0)
			{
				return false;
			}
			m_CurrTuneInfo = default(TUNE_INFO);
			m_CurrTuneInfo.bUpdateGUI = false;
			m_CurrTuneInfo.iTuneType = m_AppDBMgr.CHNID_REMOKON_NO;
			m_CurrTuneInfo.iArg = iRmtChn;
			if (!backgroundWorker_TVChnTune.IsBusy)
			{
				backgroundWorker_TVChnTune.RunWorkerAsync(m_CurrTuneInfo);
			}
			return true;
		}
		public bool TuneRDChannelByRmtChn(int iRmtChn)
		{
			if (m_AppDBMgr.NumRDChannel_Prop <= 0)
			{
				return false;
			}
			m_CurrTuneInfo = default(TUNE_INFO);
			m_CurrTuneInfo.bUpdateGUI = false;
			m_CurrTuneInfo.iTuneType = m_AppDBMgr.CHNID_REMOKON_NO;
			m_CurrTuneInfo.iArg = iRmtChn;
			if (!backgroundWorker_RDChnTune.IsBusy)
			{
				backgroundWorker_RDChnTune.RunWorkerAsync(m_CurrTuneInfo);
			}
			return true;
		}
		/// <summary>
		/// Makes src the preview source and tunes its last channel. The radio source runs the level
		/// meter, TV does not. The source buttons and a shown on-air list follow the new source.
		/// Idle (device start) becomes preview; a recording or playback is left to its caller to end.
		/// </summary>
		public void SetSource(PVW_SOURCE src)
		{
			m_AppDBMgr.AppSet_Prop.iCurrPvwSource = (int)src;
			if (m_CurrAppOpState == APP_OP_STATE.APP_OP_IDLE)
				m_CurrAppOpState = APP_OP_STATE.APP_OP_PREVIEW;
			UpdateControlBtnPanelBtnState(true);
			if (NeedToUpdateCurrentEPGList())
				UpdateCurrentEPGList();
			if (src == PVW_SOURCE.PVW_SOURCE_TV)
			{
				UninitUVMeter();
				TuneTVChannelByIndex(m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex, true);
			}
			else
			{
				InitUVMeter();
				TuneRDChannelByIndex(m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex, true);
			}
		}
		/// <summary>
		/// Muting sets the mute level and disables the step buttons, so the stored volume step
		/// cannot change while muted. Unmuting restores the level from the stored step and maps it
		/// to the six-bar display: 10 gives 6, 8-9 give 5, 6-7 give 4, 4-5 give 3, 2-3 give 2, and
		/// anything else gives 1.
		/// </summary>
		public void SetVolMute(bool bMute)
		{
			if (bMute)
			{
				m_EagleDTV.SetVolume(-10000);
				ControlBtnPanel.VolLevel = 0;
				ControlBtnPanel.BtnVolUp.BtnCtrl.Enabled = false;
				ControlBtnPanel.BtnVolDn.BtnCtrl.Enabled = false;
			}
			else
			{
				m_EagleDTV.SetVolume(((int)((1 - Math.Log10(m_AppDBMgr.AppSet_Prop.iCurrVolume)) * -10000)));
				if (m_AppDBMgr.AppSet_Prop.iCurrVolume == 10)
				{
					ControlBtnPanel.VolLevel = 6;
				}
				else if (m_AppDBMgr.AppSet_Prop.iCurrVolume == 9 || m_AppDBMgr.AppSet_Prop.iCurrVolume == 8)
				{
					ControlBtnPanel.VolLevel = 5;
				}
				else if (m_AppDBMgr.AppSet_Prop.iCurrVolume == 7 || m_AppDBMgr.AppSet_Prop.iCurrVolume == 6)
				{
					ControlBtnPanel.VolLevel = 4;
				}
				else if (m_AppDBMgr.AppSet_Prop.iCurrVolume == 5 || m_AppDBMgr.AppSet_Prop.iCurrVolume == 4)
				{
					ControlBtnPanel.VolLevel = 3;
				}
				else if (m_AppDBMgr.AppSet_Prop.iCurrVolume == 3 || m_AppDBMgr.AppSet_Prop.iCurrVolume == 2)
				{
					ControlBtnPanel.VolLevel = 2;
				}
				else
				{
					ControlBtnPanel.VolLevel = 1;
				}
				ControlBtnPanel.BtnVolUp.BtnCtrl.Enabled = true;
				ControlBtnPanel.BtnVolDn.BtnCtrl.Enabled = true;
			}
		}
		/// <summary>
		/// Moves the stored volume one step, clamped to 1..10, so the log in the level formula
		/// never sees zero. It then applies the device level and the bar display with the same
		/// mapping SetVolMute uses. For example, step 10 going up stays 10 and keeps 6 bars.
		/// </summary>
		public void VolStepAdjust(bool bUp)
		{
			int iTmpVolume = m_AppDBMgr.AppSet_Prop.iCurrVolume;
			if (bUp)
			{
				iTmpVolume++;
				if (iTmpVolume > 10)
				{
					iTmpVolume = 10;
				}
			}
			else
			{
				iTmpVolume--;
				if (iTmpVolume < 1)
				{
					iTmpVolume = 1;
				}
			}
			m_AppDBMgr.AppSet_Prop.iCurrVolume = iTmpVolume;
			m_EagleDTV.SetVolume(((int)((1 - Math.Log10(m_AppDBMgr.AppSet_Prop.iCurrVolume)) * -10000)));
			if (m_AppDBMgr.AppSet_Prop.iCurrVolume == 10)
			{
				ControlBtnPanel.VolLevel = 6;
			}
			else if (m_AppDBMgr.AppSet_Prop.iCurrVolume == 9 || m_AppDBMgr.AppSet_Prop.iCurrVolume == 8)
			{
				ControlBtnPanel.VolLevel = 5;
			}
			else if (m_AppDBMgr.AppSet_Prop.iCurrVolume == 7 || m_AppDBMgr.AppSet_Prop.iCurrVolume == 6)
			{
				ControlBtnPanel.VolLevel = 4;
			}
			else if (m_AppDBMgr.AppSet_Prop.iCurrVolume == 5 || m_AppDBMgr.AppSet_Prop.iCurrVolume == 4)
			{
				ControlBtnPanel.VolLevel = 3;
			}
			else if (m_AppDBMgr.AppSet_Prop.iCurrVolume == 3 || m_AppDBMgr.AppSet_Prop.iCurrVolume == 2)
			{
				ControlBtnPanel.VolLevel = 2;
			}
			else
			{
				ControlBtnPanel.VolLevel = 1;
			}
		}
		/// <summary>
		/// Resets the BML engine and opens the start page that matches the preview source. Source
		/// 0, which also selects the TV channel list elsewhere, opens one page, and any other
		/// source opens the other.
		/// </summary>
		public void ResetBMLPage()
		{
			m_EagleDTV.BMLReset();
			if (m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
			{
				m_EagleDTV.BMLOpen(0x0, 0x0, "startup_c.bml");
			}
			else
			{
				m_EagleDTV.BMLOpen(0x0, 0x0, "startup_p2.bml");
			}
		}
		public void ReloadBMLPage(bool bLoad)
		{
			m_EagleDTV.BMLOpen(0x80, 0x0, "startup.bml");
		}
		/// <summary>
		/// Shows a warning for the BML error code in iParam1, where 13 to 16 map to specific texts
		/// and any other code to Text_Unknown. It then reopens the start page.
		/// </summary>
		public void HandleBMLError(M_struct_EventData evd)
		{
			string strTitle = Text_Error;
			string strMsg = Text_Unknown;
			switch (evd.iParam1)
			{
				case 13:
					strMsg = Text_Err_BML_Http;
					break;
				case 14:
					strMsg = Text_Err_BML_HttpServer;
					break;
				case 15:
					strMsg = Text_Err_BML_Arib;
					break;
				case 16:
					strMsg = Text_Err_BML_Other;
					break;
			}
			MessageBox.Show(strMsg, strTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			if ((AppDmsState == APP_DIMENSION_STATE.APP_DMS_ALL_OPEN) && (DataPanel_Inst.CurrViewMode == DataPanel.ViewMode.ViewMode_Data))
			{
				ReloadBMLPage(true);
			}
			else
			{
				ReloadBMLPage(false);
			}
		}
		/// <summary>
		/// Asks the user to allow the connection and writes 1 for yes or 0 for no as a 64-bit value
		/// at the address carried in iParam1.
		/// </summary>
		public void HandleBMLPermission(M_struct_EventData evd)
		{
			Int64 iRt = 1;
			string strTitle = Text_ConfirmTitle;
			string strMsg = Text_ConfirmConnect;
			if (MessageBox.Show(strMsg, strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				iRt = 1;
			}
			else
			{
				iRt = 0;
			}
			unsafe
			{
				Int64* pt = (Int64*)evd.iParam1;
				*pt = iRt;
			}
		}
		/// <summary>
		/// PrepareSleep runs before the power request so the app is ready before the system
		/// suspends or hibernates.
		/// </summary>
		public void PerformSleep(PowerShutType type)
		{
			PrepareSleep();
			if (type == PowerShutType.PowerShutType_Standby)
			{
				m_PowerMgr.Suspend();
			}
			else
			{
				m_PowerMgr.Hibernate();
			}
		}
		/// <summary>
		/// Reads the startup switches. The first argument is /s (passive start), /q (close), /qr
		/// (close and delete the app registry) or /tvpi (passive start with IEPG processing). A
		/// second argument of /z3 or /z4 picks standby or hibernate and starts Timer_PerformSleep.
		/// Returns true when Close was called, so the caller can stop loading.
		/// </summary>
		public bool ProcessParameters(object sender, string[] args)
		{
			bool bExit = false;
			if (args != null && args.Length > 0)
			{
				// Matching is case-insensitive because each argument is lower-cased before it is
				// compared.
				if (args[0].ToLower() == "/s")
				{
					StartAtPassiveMode = true;
				}
				else if (args[0].ToLower() == "/q")
				{
					m_bRestartApp = false;
					bExit = true;
					Close();
				}
				else if (args[0].ToLower() == "/qr")
				{
					m_bRestartApp = false;
					m_bDeleteAppReg = true;
					bExit = true;
					Close();
				}
				else if (args[0].ToLower() == "/tvpi")
				{
					StartAtPassiveMode = true;
					m_bProcessIEPG = true;
				}
				if (args.Length == 2)
				{
					bool bGetIt = false;
					if (args[1].ToLower() == "/z3")
					{
						m_PowerShutType = PowerShutType.PowerShutType_Standby;
						bGetIt = true;
					}
					else if (args[1].ToLower() == "/z4")
					{
						m_PowerShutType = PowerShutType.PowerShutType_Hibernate;
						bGetIt = true;
					}
					if (bGetIt)
					{
						Timer_PerformSleep.Start();
						Timer_PerformSleep.Enabled = true;
					}
				}
			}
			return bExit;
		}
		/// <summary>
		/// Handles switches without startup work: /q and /qr close, and /tvpi runs ProcessIEPG at
		/// once. With no arguments it leaves passive mode through ActivateScheduleMode, unless the
		/// app is already closing.
		/// </summary>
		public void ProcessParameters2(object sender, string[] args)
		{
			if (args != null && args.Length > 0)
			{
				if (args[0].ToLower() == "/q")
				{
					m_bRestartApp = false;
					Close();
				}
                else if (args[0].ToLower() == "/qr")
                {
                    m_bRestartApp = false;
                    m_bDeleteAppReg = true;
                    Close();
                }
				else if (args[0].ToLower() == "/tvpi")
				{
					ProcessIEPG();
				}
			}
			else
			{
				if (m_bAppClosing)
				{
					return;
				}
				if (m_bPassiveMode)
				{
					ActivateScheduleMode(false);
				}
			}
		}
		/// <summary>
		/// Startup switches are processed before settings load, so a /q or /qr start returns before
		/// the database or device is touched. Args is cleared so they are handled only once.
		/// </summary>
		private void MainApp_Load(object sender, EventArgs e)
		{
			bool bExit = false;
			if (Args != null)
			{
				bExit = ProcessParameters(null, Args);
				Args = null;
			}
			if (bExit)
			{
                return;
			}
			m_AppDBMgr.Load();
			AppDmsState = (APP_DIMENSION_STATE)m_AppDBMgr.AppSet_Prop.iDisplayDmsType;
			if (m_dtDeviceAvail == M_DeviceType.M_DEV_TYPE_UNKNOWN)
			{
				M_struct_DeviceInfo tmpDevInfo = new M_struct_DeviceInfo();
				m_EagleDTV.GetCurrInstalledProduct(tmpDevInfo);
				m_dtDeviceAvail = tmpDevInfo.dtDevType;
			}
			m_EagleDTV.LoadEagleDTVLib();
			InitGUI();
			UpdateControlBtnPanelBtnState(false);
			// A zero-size bounds rectangle keeps the window out of sight while it starts.
			Bounds = new Rectangle(0, 0, 0, 0);
			if (StartAtPassiveMode)
			{
				m_EagleDTVOpenInPrgs = false;
			}
			// Showing the scheduler form with this form as owner and then hiding it creates the
			// form without leaving it on screen.
			m_ScheForm.Show(this);
			m_ScheForm.Visible = false;
			m_bGUIInitDone = true;
		}
		/// <summary>
		/// Shutdown order matters here. It closes the help window, ends any recording before the
		/// device is uninitialised, saves the settings, and then may relaunch or delete the
		/// registry. m_bAppClosing is set first so EagleEvent and ProcessParameters2 ignore later
		/// calls.
		/// </summary>
		private void MainApp_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_bAppClosing = true;
			if (HelpAppProcess != null && !HelpAppProcess.HasExited)
			{
				// The help process's main window is asked to close (Mono gives no MainWindowHandle
				// and ends the process instead).
				HelpAppProcess.CloseMainWindow();
			}
			if (m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD)
			{
				Record(false, false);
			}
			if (m_EagleDTV != null && m_bPassiveMode == false && m_dtDeviceAvail != M_DeviceType.M_DEV_TYPE_UNKNOWN)
			{
				UninitDevice(true);
			}
			if (m_AppDBMgr != null)
			{
				m_AppDBMgr.AppSet_Prop.iDisplayDmsType = (int)AppDmsState;
				if (!m_bPassiveMode)
				{
					m_AppDBMgr.AppSet_Prop.iCurAppX = this.Left;
					m_AppDBMgr.AppSet_Prop.iCurAppY = this.Top;
				}
				// Settings are not saved when the registry is about to be deleted, since
				// DeleteAppRegistry runs at the end of this method, nor when a /q start closed the
				// window before MainApp_Load loaded them.
				if (!m_bDeleteAppReg && m_bGUIInitDone)
				{
					m_AppDBMgr.Save();
				}
			}
			if (m_bRestartApp)
			{
				System.Text.StringBuilder sbApp = new System.Text.StringBuilder();
				System.Text.StringBuilder sbArg = new System.Text.StringBuilder();
				string strPath, strFileName;
				SplitPath(Application.ExecutablePath, out strPath, out strFileName);
				sbApp.AppendFormat("{0}TaskRun.exe", strPath);
				// The relaunch argument carries /s, plus /z3 for standby or /z4 for hibernate.
				// These match the switches ProcessParameters reads, so the new instance starts
				// passive and starts Timer_PerformSleep.
				sbArg.AppendFormat("{0}#{1}#/s", strFileName, Application.ExecutablePath);
				if (SleepTypeAfterReboot > 0)
				{
					if (SleepTypeAfterReboot == (int)PowerShutType.PowerShutType_Standby)
					{
						sbArg.Append(" /z3");
					}
					else
					{
						sbArg.Append(" /z4");
					}
				}
				ExecuteApp(sbApp.ToString(), sbArg.ToString(), strPath);
			}
            if (m_bDeleteAppReg)
            {
                m_AppDBMgr.DeleteAppRegistry();
            }
		}
		/// <summary>
		/// Handles tuner notifications, but not while closing, without a device object, or during a
		/// restart. The event is decoded from the message LParam, and a nonzero status drops it.
		/// </summary>
		public void EagleEvent(Message m)
		{
			if (m_bAppClosing)
			{
				return;
			}
			if (m_EagleDTV == null)
			{
				return;
			}
			if (m_bRestartApp)
			{
                return;
			}
			M_struct_EventData ed = new M_struct_EventData();
			long iStatus = m_EagleDTV.GetNotifyEvent(m.LParam, ed);
			if (iStatus != 0)
			{
                return;
			}
			switch (ed.iEvent)
			{
				case (int)M_EventDataType.M_EDT_BMLDOWNLOADED:
					{
						m_EagleDTV.NotifyBMLDownloaded((UInt32)ed.iParam1);
						break;
					}
				//NOTE : PAT/PMT
				case (int)M_EventDataType.M_EDT_SETSERVICEID:
				case (int)M_EventDataType.M_EDT_UPDATEPMT:
				case 0x8020:
					{
						m_EagleDTV.UpdatePMT(ed);
						break;
					}
				//NOTE : NIT
				case (int)M_EventDataType.M_EDT_UPDATENIT:
					{
						m_EagleDTV.UpdateNIT(ed);
						break;
					}
				//NOTE : SDT
				case (int)M_EventDataType.M_EDT_UPDATESDT:
					{
						m_EagleDTV.UpdateSDT(ed);
						break;
					}
				//NOTE : EIT
				case (int)M_EventDataType.M_EDT_UPDATEEIT:
					{
						// EIT updates are used only in the preview state. In any other state the
						// event is discarded.
						if (m_CurrAppOpState != APP_OP_STATE.APP_OP_PREVIEW)
						{
							return;
						}
						m_EagleDTV.UpdateEIT(ed);
						break;
					}
				case 0x8023:
					{
						if (!m_bCurrPrgmHasVideo)
						{
							return;
						}
						UpdateSourceVideoSize(ed.iParam1, ed.iParam2);
						break;
					}
				case (int)M_EventDataType.M_EDT_EOF:
					{
						// Playback-end event: stops playback and sets m_bPlaybackEnded.
						PlayFile(PLAYBACK_STATE.PLAYBACK_STATE_STOP_ONLY_STOP);
						m_bPlaybackEnded = true;
						break;
					}
				case (int)M_EventDataType.M_EDT_BML_ERROR:
					{
						HandleBMLError(ed);
						break;
					}
				case (int)M_EventDataType.M_EDT_BML_CHECKPERMISSION:
					{
						HandleBMLPermission(ed);
						break;
					}
				// Peak-meter event. The low 16 bits of iParam2 are channel A and the high 16 bits
				// are channel B, each scaled as value*100>>15. For example, 16384 gives 50 and
				// 32768 gives 100, and larger values clamp to 100. Updates are skipped while
				// m_iStopUVTimeOutCount is positive, and a silent programme shows zero.
				case 0x801E:
					{
						if (m_iStopUVTimeOutCount > 0)
						{
							return;
						}
						if (m_bCurrPrgmHasAudio == false)
						{
							m_iPeakMeterValA = 0;
							m_iPeakMeterValB = 0;
						}
						else
						{
							int iTmpA = ed.iParam2 & 0xFFFF;
							int iTmpB = (int)((ed.iParam2 & 0xFFFF0000) >> 16);
							int iPercentA = ((iTmpA * 100) >> 15);
							int iPercentB = ((iTmpB * 100) >> 15);
							if (iPercentA < 0)
							{
								iPercentA = 0;
							}
							if (iPercentA > 100)
							{
								iPercentA = 100;
							}
							if (iPercentB < 0)
							{
								iPercentB = 0;
							}
							if (iPercentB > 100)
							{
								iPercentB = 100;
							}
							m_iPeakMeterValA = iPercentA;
							m_iPeakMeterValB = iPercentB;
							// m_iUVTimeOutCount is shared under m_UVMeterTimeoutAccessLock. A
							// fresh reading resets it to zero.
							lock (m_UVMeterTimeoutAccessLock)
							{
								m_iUVTimeOutCount = 0;
							}
						}
						break;
					}
			}
		}
		/// <summary>
		/// Rebuilds the menu on each popup. Indexes 0-2 are stereo, sub-language A and sub-language
		/// B, and index 3 is a separator. Audio streams of the current service follow from index 4,
		/// so the n-th stream sits at n+3, and the one whose PID matches the current audio PID is
		/// checked.
		/// </summary>
		private void AudioModeMenuPopup(object sender, EventArgs e)
		{
			m_AudioModeMenu.MenuItems.Clear();
			m_AudioModeMenu.MenuItems.Add(new MenuItem(Text_Stereo, new EventHandler(AudioModeMenuHandler)));
			m_AudioModeMenu.MenuItems.Add(new MenuItem(Text_SubLangA, new EventHandler(AudioModeMenuHandler)));
			m_AudioModeMenu.MenuItems.Add(new MenuItem(Text_SubLangB, new EventHandler(AudioModeMenuHandler)));
			m_AudioModeMenu.MenuItems[0].Checked = (IndicatorBar_Inst.AudioMode == Text_Stereo) ? true : false;
			m_AudioModeMenu.MenuItems[1].Checked = (IndicatorBar_Inst.AudioMode == Text_SubLangA) ? true : false;
			m_AudioModeMenu.MenuItems[2].Checked = (IndicatorBar_Inst.AudioMode == Text_SubLangB) ? true : false;
			m_AudioModeMenu.MenuItems.Add(new MenuItem("-"));
			int iCount = 0;
			M_struct_ServiceID tmpServiceID = new M_struct_ServiceID();
			m_EagleDTV.GetServiceID(tmpServiceID);
			foreach (M_PMT_ESEventInfo evi in m_PMTESInfoList)
			{
				if (evi.ptPIDType == M_PIDType.M_PT_AUDIO && evi.iServiceID == tmpServiceID.iServiceID)
				{
					iCount++;
					if (iCount == 1)
					{
						m_AudioModeMenu.MenuItems.Add(new MenuItem(Text_MultiLang_Main, new EventHandler(AudioModeMenuHandler)));
						m_AudioModeMenu.MenuItems[iCount + 3].Checked = (evi.iPID == tmpServiceID.iAudioPID) ? true : false;
					}
					else
					{
						StringBuilder sbTextPre = new StringBuilder();
						sbTextPre.AppendFormat("{0} {1}", Text_MultiLang_Sub, (iCount - 1));
						m_AudioModeMenu.MenuItems.Add(new MenuItem(sbTextPre.ToString(), new EventHandler(AudioModeMenuHandler)));
						m_AudioModeMenu.MenuItems[iCount + 3].Checked = (evi.iPID == tmpServiceID.iAudioPID) ? true : false;
					}
				}
			}
		}
		/// <summary>
		/// Indexes 0-2 set the audio mode. Higher indexes subtract 3 to get the stream's 1-based
		/// count, so menu index 5 selects the second audio stream of the service. The walk over
		/// m_PMTESInfoList must use the same filter and order as the popup so the counts line up.
		/// </summary>
		private void AudioModeMenuHandler(object sender, EventArgs e)
		{
			int iIndex = ((MenuItem)sender).Index;
			if (iIndex <= 2)
			{
				if (iIndex == 0)
				{
					SetAudioMode(APP_AUDIO_MODE.APP_AUDIO_MODE_STEREO);
				}
				else if (iIndex == 1)
				{
					SetAudioMode(APP_AUDIO_MODE.APP_AUDIO_MODE_SUBLANGA);
				}
				else if (iIndex == 2)
				{
					SetAudioMode(APP_AUDIO_MODE.APP_AUDIO_MODE_SUBLANGB);
				}
			}
			else
			{
				iIndex -= 3;
				int iCount = 0;
				M_struct_ServiceID tmpServiceID = new M_struct_ServiceID();
				m_EagleDTV.GetServiceID(tmpServiceID);
				M_struct_ServiceID sid;
				foreach (M_PMT_ESEventInfo evi in m_PMTESInfoList)
				{
					if (evi.ptPIDType == M_PIDType.M_PT_AUDIO && evi.iServiceID == tmpServiceID.iServiceID)
					{
						iCount++;
						if (iIndex == iCount)
						{
							sid = new M_struct_ServiceID();
							// Only the audio PID carries a real value. The service and video IDs
							// are passed as -1.
							sid.iServiceID = (-1);
							sid.iAudioPID = evi.iPID;
							sid.iVideoPID = (-1);
							m_EagleDTV.SetServiceID(sid);
						}
					}
				}
			}
		}
		/// <summary>
		/// Menu position equals channel index, because items are added in index order. The handlers
		/// use MenuItem.Index as the channel index.
		/// </summary>
		private void ChnListMenuPopup(object sender, EventArgs e)
		{
			m_ChnListMenu.MenuItems.Clear();
			if (m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
			{
				for (int i = 0; i < m_AppDBMgr.NumTVChannel_Prop; i++)
				{
					CHN_INFO ci = m_AppDBMgr.GetTVChnInfoByChnIndex(i);
					StringBuilder sbText = new StringBuilder();
					sbText.AppendFormat("{0}  {1}", ci.iRemokonChn, ci.szChnName);
					m_ChnListMenu.MenuItems.Add(new MenuItem(sbText.ToString(), new EventHandler(TVChnListMenuHandler)));
				}
			}
			else
			{
				for (int i = 0; i < m_AppDBMgr.NumRDChannel_Prop; i++)
				{
					CHN_INFO ci = m_AppDBMgr.GetRDChnInfoByChnIndex(i);
					StringBuilder sbText = new StringBuilder();
					sbText.AppendFormat("{0} {1}", ci.iRemokonChn, ci.szChnName);
					m_ChnListMenu.MenuItems.Add(new MenuItem(sbText.ToString(), new EventHandler(RDChnListMenuHandler)));
				}
			}
		}
		/// <summary>
		/// Saves the chosen index as the last-tuned TV channel before tuning, with a GUI update.
		/// </summary>
		private void TVChnListMenuHandler(object sender, EventArgs e)
		{
			int iIndex = ((MenuItem)sender).Index;
			m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex = iIndex;
			TuneTVChannelByIndex(m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex, true);
		}
		private void RDChnListMenuHandler(object sender, EventArgs e)
		{
			int iIndex = ((MenuItem)sender).Index;
			m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex = iIndex;
			TuneRDChannelByIndex(m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex, true);
		}
		/// <summary>
		/// Rebuilds the tray menu on each popup and leaves it empty while the device is still
		/// opening. Fixed positions are 0 scheduler, 2 preview or no-device, 4 stop recording, 6
		/// standby, 7 hibernate and 9 exit, with separators between. The Enabled lines below depend
		/// on these positions.
		/// </summary>
		private void SysTrayMenuPopup(object sender, EventArgs e)
		{
			m_TrayContextMenu.MenuItems.Clear();
			if (m_EagleDTVOpenInPrgs)
			{
				return;
			}
			M_struct_DeviceInfo tmpDevInfo = new M_struct_DeviceInfo();
			m_EagleDTV.GetCurrInstalledProduct(tmpDevInfo);
			m_dtDeviceAvail = tmpDevInfo.dtDevType;
			string strSetDevCode = DeviceName;
			m_TrayContextMenu.MenuItems.Add(new MenuItem(Text_SysTrayMenu_Sche, new EventHandler(SysTrayMenuHandler)));
			m_TrayContextMenu.MenuItems.Add(new MenuItem("-"));
			if (strSetDevCode == Text_MoTV_NoDevCode)
			{
				m_TrayContextMenu.MenuItems.Add(new MenuItem(Text_NoDevice, new EventHandler(SysTrayMenuHandler)));
			}
			else
			{
				m_TrayContextMenu.MenuItems.Add(new MenuItem(Text_SysTrayMenu_PrvwMode, new EventHandler(SysTrayMenuHandler)));
				StringBuilder sbTextPre = new StringBuilder();
				sbTextPre.AppendFormat(Text_SysTrayMenu_PrvwMode, DeviceName);
				// The preview item's text is the format string filled with DeviceName.
				// SysTrayMenuHandler builds the same string to recognise it.
				m_TrayContextMenu.MenuItems[2].Text = sbTextPre.ToString();
			}
			m_TrayContextMenu.MenuItems.Add(new MenuItem("-"));
			m_TrayContextMenu.MenuItems.Add(new MenuItem(Text_SysTrayMenu_StopRec, new EventHandler(SysTrayMenuHandler)));
			m_TrayContextMenu.MenuItems.Add(new MenuItem("-"));
			m_TrayContextMenu.MenuItems.Add(new MenuItem(Text_SysTrayMenu_Suspend, new EventHandler(SysTrayMenuHandler)));
			m_TrayContextMenu.MenuItems.Add(new MenuItem(Text_SysTrayMenu_Hibernate, new EventHandler(SysTrayMenuHandler)));
			m_TrayContextMenu.MenuItems.Add(new MenuItem("-"));
			m_TrayContextMenu.MenuItems.Add(new MenuItem(Text_SysTrayMenu_Exit, new EventHandler(SysTrayMenuHandler)));
			if (m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
			{
				m_TrayContextMenu.MenuItems[0].Enabled = ((m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile == 0) ? true : false);
			}
			else
			{
				m_TrayContextMenu.MenuItems[0].Enabled = ((m_AppDBMgr.AppSet_Prop.iCurrRDChnProfile == 0) ? true : false);
			}
			// The preview item is enabled only when a device code is present and the device is
			// neither initialising nor already initialised.
			m_TrayContextMenu.MenuItems[2].Enabled = (!(strSetDevCode == Text_MoTV_NoDevCode) && !m_bDevInitInPrgs && !m_bDevInitDone);
			m_TrayContextMenu.MenuItems[4].Enabled = (m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD) ? true : false;
			m_TrayContextMenu.MenuItems[6].Enabled = (!m_bDevInitInPrgs && m_PowerMgr.CanSuspend);
			m_TrayContextMenu.MenuItems[7].Enabled = (!m_bDevInitInPrgs && m_PowerMgr.CanHibernate);
			m_TrayContextMenu.MenuItems[9].Enabled = (!m_bDevInitInPrgs);
		}
		/// <summary>
		/// Items are matched by their text, not their position. Standby and hibernate do not sleep
		/// here: they record the sleep type and close with m_bRestartApp set, so FormClosing
		/// relaunches the app with /z3 or /z4.
		/// </summary>
		private void SysTrayMenuHandler(object sender, EventArgs e)
		{
			StringBuilder sbTextPre = new StringBuilder();
			sbTextPre.AppendFormat(Text_SysTrayMenu_PrvwMode, DeviceName);
			if (((MenuItem)sender).Text == Text_SysTrayMenu_Sche)
			{
				OpenScheduler();
			}
			else if (((MenuItem)sender).Text == sbTextPre.ToString())
			{
				ActivateScheduleMode(false);
			}
			else if (((MenuItem)sender).Text == Text_SysTrayMenu_Suspend)
			{
				SleepTypeAfterReboot = (int)PowerShutType.PowerShutType_Standby;
				m_bRestartApp = true;
				Close();
			}
			else if (((MenuItem)sender).Text == Text_SysTrayMenu_Hibernate)
			{
				SleepTypeAfterReboot = (int)PowerShutType.PowerShutType_Hibernate;
				m_bRestartApp = true;
				Close();
			}
			else if (((MenuItem)sender).Text == Text_SysTrayMenu_Exit)
			{
				SleepTypeAfterReboot = 0;
				m_bRestartApp = false;
				Close();
			}
			else if (((MenuItem)sender).Text == Text_SysTrayMenu_StopRec)
			{
				if (m_CurrAppOpState == APP_OP_STATE.APP_OP_RECORD)
				{
					Record(false, true);
				}
			}
		}
		private void UpdateSDTCallbackEvent(M_EPGChannelInfo eci)
		{
			UpdateSDTChannelInfo(eci);
		}
		/// <summary>
		/// Sends zeroed event data through the same PMT and NIT update calls that EagleEvent uses,
		/// which forces both tables to refresh without a device event.
		/// </summary>
		public void ForceUpdateNIT()
		{
			M_struct_EventData ed = new M_struct_EventData();
			ed.iEvent = 0;
			ed.iParam1 = 0;
			ed.iParam2 = 0;
			m_EagleDTV.UpdatePMT(ed);
			m_EagleDTV.UpdateNIT(ed);
		}
		public void ForceUpdateSDT()
		{
			m_EagleDTV.ForceUpdateSDT();
		}
		private void UpdateEITCallbackEvent(M_EPGEventInfo eei)
		{
			UpdateEPGDataInfo(eei);
		}
	}
}
