/*
 * Shows the recording schedules and drives scheduled recording. SchedulerForm_Load builds the
 * skinned window and starts Timer_Monitor, whose once-a-second tick walks the parent's schedule
 * list, asks GetThisDueSchedule for each entry's next start, moves the entry through its status
 * flags and starts and stops recordings through the parent. UpdateScheduleStatus keeps a row's
 * status text and the stored flag in step, while RefreshScheduleList rebuilds every row from the
 * stored list. Each row carries its schedule ID in a sixth cell, which the button and selection
 * handlers use to look the schedule up again. WhenToWakeUpSec and the end-of-recording check share
 * GetNextDueSchedule to find the earliest upcoming start.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing.Drawing2D;
using TransButton;
using IndicatorBar;
using System.Threading;
using Syriren.Properties;

namespace Syriren
{
	public class SchedulerForm : System.Windows.Forms.Form
	{
		private MainApp m_Parent;
		/// <summary>
		/// Start time of the schedule now recording, taken from its computed due time rather than
		/// the clock, so the planned end is start plus lIntendedDurMin.
		/// </summary>
		DateTime m_dtStartRecord = new DateTime();
		/// <summary>
		/// Schedule whose recording StartScheRecord accepted; read at each tick to find when that
		/// recording must end.
		/// </summary>
		INDV_SCHE_INFO m_siRecordSche = new INDV_SCHE_INFO();
		private bool m_bSettingOpen;
		/// <summary>
		/// True from a successful StartScheRecord until the tick sees the planned end pass while
		/// the stored status is still recording; it gates the whole end-of-recording check.
		/// </summary>
		private bool m_bScheRecording;
		/// <summary>
		/// Refreshed from the parent's stream position on every tick while a scheduled recording
		/// runs.
		/// </summary>
		private int m_iTotalRecordedSeconds;
		private int m_iWakeTimerDurSec;
		/// <summary>
		/// Designed size captured in SchedulerForm_Load before the bounds are collapsed, and
		/// restored by ShowScheduler.
		/// </summary>
		private Size m_ScheFormSize = new Size(0,0);
		/// <summary>
		/// Cell positions in a table row; they must match the cell order built in
		/// RefreshScheduleList, where the ID cell comes after the five columns InitGUI defines.
		/// </summary>
		private readonly int ID_INDEX = 5;
		private readonly int STATUS_INDEX = 4;

		public INDV_SCHE_INFO RecordingSche
		{
			get { return m_siRecordSche; }
		}

		public bool IsScheRecording
		{
			get { return m_bScheRecording; }
		}

		private IndvBtnInfo ExitBtnInfo = new IndvBtnInfo();

		private System.ComponentModel.IContainer components;
		private DoubleBufferedPanel.DoubleBufferedPanel BodyPanel;
		private System.Windows.Forms.Panel BodyPanelBase;
        private System.Windows.Forms.Panel BodyPanelTab;
		private Bitmap bmBody_Bkgnd;

		private Bitmap bmStatus_Left;
		private Bitmap bmStatus_Left_mask;
		private Bitmap bmStatus_Right;
		private Bitmap bmStatus_Right_mask;
		private Bitmap bmStatus_Center;

	    private Bitmap bmTitle_Left;
		private Bitmap bmTitle_Left_mask;
		private Bitmap bmTitle_Right;
		private Bitmap bmTitle_Right_mask;
		private Bitmap bmTitle_Center;

	    private System.Windows.Forms.Panel StatusPanel;
		private System.Windows.Forms.Panel StatusPanel_Center;
		private System.Windows.Forms.Panel StatusPanel_Right;
		private System.Windows.Forms.Panel StatusPanel_Left;
		private System.Windows.Forms.Label TitleLabel;
		private System.Windows.Forms.Panel TitlePanel;
		private System.Windows.Forms.Panel TitlePanel_Center;
		private System.Windows.Forms.Panel TitlePanel_Right;
		private System.Windows.Forms.Panel TitlePanel_Left;
		private System.Windows.Forms.Timer Timer_Monitor;

		private Size TitleBarBtnSize = new Size(20,18);
		private Point distanceFormMouse;
		private XPTable.Models.Table ScheTable;
		private System.Windows.Forms.Button ScheEdit_Button;
		private System.Windows.Forms.Button ScheDel_Button;
		private System.Windows.Forms.Button ScheAdd_Button;
		private System.Windows.Forms.Label ScheSynopsis_Label;
		
		public SchedulerForm(MainApp Parent)
		{
			m_Parent = Parent;
		    InitializeComponent();
		}

		/// <summary>
		/// Restores the saved size and centres the form on the primary screen, e.g. a 730×400 form
		/// on a 1920×1080 screen is placed at (595, 340), then rebuilds the list from the stored
		/// schedules.
		/// </summary>
		public void ShowScheduler()
		{
			this.Width = m_ScheFormSize.Width;
			this.Height = m_ScheFormSize.Height;
			
			this.Location = new Point(Screen.PrimaryScreen.Bounds.Width/2 - this.Width/2,Screen.PrimaryScreen.Bounds.Height/2 - this.Height/2);
		    RefreshScheduleList();
		}

		/// <summary>
		/// The bounds are set to zero after the designed size is saved, so the form stays out of
		/// sight until ShowScheduler gives it back its size; the monitor timer starts here and
		/// keeps ticking whether or not the form is shown.
		/// </summary>
		private void SchedulerForm_Load(object sender, System.EventArgs e)
		{
			InitGUI();
			m_ScheFormSize = new Size(this.Width, this.Height );
			this.Bounds = new Rectangle(0, 0, 0, 0);
			Timer_Monitor.Enabled = true;
		}

		private void SchedulerForm_Shown(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The command number is parsed from the button's Text, which InitGUI sets to the exit
		/// command, so the Text of any button wired here must stay numeric.
		/// </summary>
		void Btn_Click( Object sender, EventArgs e )
		{
			Button btn = (Button)sender;
			int iClickCommand = Convert.ToInt32(btn.Text);
			switch(iClickCommand)
			{
				case (int)IDB_BITMAP.IDB_MINIMIZE:
					this.WindowState = FormWindowState.Minimized;
					break;
				case (int)IDB_BITMAP.IDB_EXIT:
					m_Parent.NotifySchedulerClosed();
					this.Visible = false;
					break;
			}
		}

		/// <summary>
		/// The four MouseDown handlers record the cursor's offset from the form origin, and the
		/// matching MouseMove handlers keep that offset while the left button is held, so the title
		/// bar drags the borderless window; a move without a prior MouseDown uses whatever offset
		/// was stored last.
		/// </summary>
		private void TitlePanel_Left_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch (e.Button) 
			{
				case MouseButtons.Left:
				{
					distanceFormMouse = new Point(Control.MousePosition.X - this.Location.X,
												  Control.MousePosition.Y - this.Location.Y);
					break;
				}
			}
		}

		private void TitlePanel_Center_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch (e.Button) 
			{
				case MouseButtons.Left:
				{
					distanceFormMouse = new Point(Control.MousePosition.X - this.Location.X,
												  Control.MousePosition.Y - this.Location.Y);
					break;
				}
			}
		}

		private void TitlePanel_Right_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch (e.Button) 
			{
				case MouseButtons.Left:
				{
					distanceFormMouse = new Point(Control.MousePosition.X - this.Location.X,
												  Control.MousePosition.Y - this.Location.Y);
					break;
				}
			}
		}

		private void TitleLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			switch (e.Button) 
			{
				case MouseButtons.Left:
				{
					distanceFormMouse = new Point(Control.MousePosition.X - this.Location.X,
												  Control.MousePosition.Y - this.Location.Y);
					break;
				}
			}
		}

		private void TitlePanel_Left_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.Location = new Point( Control.MousePosition.X - distanceFormMouse.X,
					Control.MousePosition.Y - distanceFormMouse.Y);
			}
		}

		private void TitlePanel_Center_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.Location = new Point( Control.MousePosition.X - distanceFormMouse.X,
					Control.MousePosition.Y - distanceFormMouse.Y);
			}
		}

		private void TitlePanel_Right_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.Location = new Point( Control.MousePosition.X - distanceFormMouse.X,
					Control.MousePosition.Y - distanceFormMouse.Y);
			}
		}
		private void TitleLabel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.Location = new Point( Control.MousePosition.X - distanceFormMouse.X,
					Control.MousePosition.Y - distanceFormMouse.Y);
			}
		}

		private void SchedulerForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
		
		}

		/// <summary>
		/// Returns the seconds until the earliest upcoming schedule, less a two-minute margin, or
		/// -1 when none is due; a start ten minutes away gives 600 - 120 = 480, and a start under
		/// two minutes away gives zero or a negative value.
		/// </summary>
		public int WhenToWakeUpSec()
		{
			DateTime dt;
			INDV_SCHE_INFO info;
			TimeSpan tsMargin = new TimeSpan(0/* days*/,0,2,0);
			if(GetNextDueSchedule(out dt, out info) != -1)
			{
				TimeSpan ts = dt - DateTime.Now - tsMargin;
				return (int)ts.TotalSeconds;
			}
			return -1;
		}

		/// <summary>
		/// Runs every second; with a non-zero TV channel profile it does nothing, matching
		/// RefreshScheduleList, which shows no rows in that case.
		/// </summary>
		private void Timer_Monitor_Tick(object sender, System.EventArgs e)
		{
			if(m_Parent.m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile != 0)
				return;
			DateTime dt;
		    foreach(INDV_SCHE_INFO si in m_Parent.m_ScheInfoMgr.ScheInfoList)
			{
				// A true result means the schedule has an upcoming start at dt; false only comes
				// from a one-time schedule whose start has passed, with dt still set to that past
				// start.
				if(GetThisDueSchedule(out dt, si))
				{
					TimeSpan diff = dt - DateTime.Now;
					// Inside the last minute, a schedule still on schedule is marked soon once; the
					// flag check keeps the prompt or the record preparation from repeating on
					// later ticks.
					if(diff.TotalSeconds <= 60 && diff.TotalSeconds > 1)
					{
						if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_OnSche)
						{
							si.iStatusFlag = (int)ScheStatusType.ScheStatus_Soon;
							m_Parent.m_ScheInfoMgr.UpdateScheStatus(si);
							UpdateScheduleStatus(si.szID, ScheStatusType.ScheStatus_Soon);
						    // If the parent is playing back, or recording outside a schedule, the
						    // user is asked to cancel; otherwise a new recording is prepared
						    // unless a scheduled one is already running.
						    if ((m_Parent.CurrAppOpState == APP_OP_STATE.APP_OP_RECORD && !m_bScheRecording) || m_Parent.CurrAppOpState == APP_OP_STATE.APP_OP_PLAYBACK)
							{
								m_Parent.AskCancelRecordPlaybackVerification(si.iSrcType, si.iChnIndex);
							}
							else if(m_bScheRecording == false)
							{
								m_Parent.PrepareScheRecord(true, si.iSrcType, si.iChnIndex);
							}
						}
					}
					else if(diff.TotalSeconds <= 1)
					{
						if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_Soon)
						{
							m_dtStartRecord = dt;
							si.iStatusFlag = (int)ScheStatusType.ScheStatus_Recording;
							m_Parent.m_ScheInfoMgr.UpdateScheStatus(si);
                            UpdateScheduleStatus(si.szID, ScheStatusType.ScheStatus_Recording);
							// Content flagged as never to be copied is refused before
							// StartScheRecord is called and the schedule is marked with the
							// protected-content failure status.
							if(m_Parent.CurrCopyGenStatus == NS_ManagedEagleDTV.ManagedEagleDTV.DRPINTRA_COPY_GENERATION_PROHIBIT)
							{
								si.iStatusFlag = (int)ScheStatusType.ScheStatus_Failed_Res;
								m_Parent.m_ScheInfoMgr.UpdateScheStatus(si);
								UpdateScheduleStatus(si.szID, ScheStatusType.ScheStatus_Failed_Res);
							}
							else if(m_Parent.StartScheRecord(si))
							{
                                // Only a successful start records the schedule and resets the
                                // counter that the end-of-recording check below relies on.
                                m_siRecordSche = si;
                                m_bScheRecording = true;
                                m_iTotalRecordedSeconds = 0;
							}
							else
							{
								si.iStatusFlag = (int)ScheStatusType.ScheStatus_Failed;
								m_Parent.m_ScheInfoMgr.UpdateScheStatus(si);
								UpdateScheduleStatus(si.szID, ScheStatusType.ScheStatus_Failed);
							}
						}
					}
					else
					{
						// More than a minute away: every status except recording is reset to
						// on-schedule, and this is written again on each tick.
						if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_Recording)
						{
						}
						else
						{
							si.iStatusFlag = (int)ScheStatusType.ScheStatus_OnSche;
							m_Parent.m_ScheInfoMgr.UpdateScheStatus(si);
							UpdateScheduleStatus(si.szID, ScheStatusType.ScheStatus_OnSche);
						}
					}
				}
				else
				{
					TimeSpan diff = DateTime.Now - dt;
					if(si.iFreqFlag == 0)
					{
						// A past one-time schedule becomes expired only once it is at least five
						// seconds late and not already recording, done, cancelled, stopped or
						// failed.
						if(diff.TotalSeconds >= 5)
						{
							if( si.iStatusFlag == (int)ScheStatusType.ScheStatus_Recording || si.iStatusFlag == (int)ScheStatusType.ScheStatus_Done || si.iStatusFlag == (int)ScheStatusType.ScheStatus_Cancelled || si.iStatusFlag == (int)ScheStatusType.ScheStatus_Stopped 
								|| si.iStatusFlag == (int)ScheStatusType.ScheStatus_Failed || si.iStatusFlag == (int)ScheStatusType.ScheStatus_Failed_Res)
							{
							}
							else
							{
								si.iStatusFlag = (int)ScheStatusType.ScheStatus_Expired;
								m_Parent.m_ScheInfoMgr.UpdateScheStatus(si);
								UpdateScheduleStatus(si.szID, ScheStatusType.ScheStatus_Expired);
							}
						}
					}
				}
			}
			DateTime dt2;
			INDV_SCHE_INFO info;
			TimeSpan tsDurationMargin = new TimeSpan(0,5,0);
			TimeSpan tsScheduleMargin = new TimeSpan(0,1,0);
			TimeSpan tsClockErrorAcceptanceMargin = new TimeSpan(0/*days*/,0,0,30);// allow some clock error
			bool bNoNextSchedule = false;
			bool bStartNextSchedule = false;
			// Runs only while a scheduled recording is active; it decides when to stop and whether
			// the next schedule follows straight on.
			if(m_bScheRecording == true)
			{
				// If another schedule starts within one minute the recording hands over to it; if
				// no schedule is upcoming at all, bNoNextSchedule lets the shutdown control run.
				if(GetNextDueSchedule(out dt2, out info) != -1)
				{
					TimeSpan ts = dt2 - DateTime.Now;
					if(ts < tsScheduleMargin)
						bStartNextSchedule = true;
				}
				else
					bNoNextSchedule = true;
				// update progress bar
				m_iTotalRecordedSeconds = m_Parent.CurrStreamPosition;
				// End is start plus the intended duration, e.g. 21:00 plus 60 minutes gives 22:00;
				// when the next schedule begins exactly at that end, the end is pulled 30 seconds
				// earlier to 21:59:30 so the handover is not late because of clock error.
				DateTime dtRecordEnd = m_dtStartRecord + TimeSpan.FromMinutes(m_siRecordSche.lIntendedDurMin);
				INDV_SCHE_INFO recordSche = m_Parent.m_ScheInfoMgr.GetScheInfo(m_siRecordSche.szID);
				// A recording stopped by other means (no longer recording) ends the scheduled recording.
				if(recordSche.iStatusFlag != (int)ScheStatusType.ScheStatus_Recording)
					m_bScheRecording = false;
				// clock error allowance
				if(dtRecordEnd == dt2)
					dtRecordEnd -= tsClockErrorAcceptanceMargin;
				// The status is re-read from the schedule manager, so a recording whose stored
				// flag was changed elsewhere is not stopped by this path.
				if(dtRecordEnd <= DateTime.Now && recordSche.iStatusFlag == (int)ScheStatusType.ScheStatus_Recording)
				{
					m_bScheRecording = false;
					// The shutdown setting is applied only when the next schedule is at least five
					// minutes after this end, or when there is no next schedule.
					if(dt2 - dtRecordEnd >= tsDurationMargin || bNoNextSchedule)
					{
						// shutdown control
						if(recordSche.iPowerShutType != 0)
						{
							m_Parent.SleepTypeAfterReboot = recordSche.iPowerShutType;
							m_Parent.ResetWakeUpFlag();
							m_Parent.SetNextSystemWakeupTime();
						}
					}
					// stop recording when there are no coming schedules that overlap
					if(bStartNextSchedule)
					{
						// Handover prepares the next schedule's source and channel before stopping
						// the current recording; a one-time schedule is then marked done and a
						// repeating one goes back to on-schedule.
						m_Parent.PrepareScheRecord(false, info.iSrcType, info.iChnIndex);
						m_Parent.Record(false, true);
						if(recordSche.iFreqFlag == 0)
							UpdateScheduleStatus(recordSche.szID, ScheStatusType.ScheStatus_Done);
						else
							UpdateScheduleStatus(recordSche.szID, ScheStatusType.ScheStatus_OnSche);
					}
					else
					{
						// stop recording
						m_Parent.Record(false, false);
						if(recordSche.iFreqFlag == 0)
							UpdateScheduleStatus(recordSche.szID, ScheStatusType.ScheStatus_Done);
						else
							UpdateScheduleStatus(recordSche.szID, ScheStatusType.ScheStatus_OnSche);
						// Without a handover the recording is stopped and the parent returns to
						// schedule mode.
						m_Parent.ActivateScheduleMode(true);
					}
				}
			}
		}

		/// <summary>
		/// Matches the row by its ID cell and writes the status text, then stores (int)sst as the
		/// schedule's flag, whether or not the schedule has a row in the table.
		/// </summary>
		public void UpdateScheduleStatus(string szID, ScheStatusType sst )
		{
			for(int i=0; i<ScheTable.TableModel.Rows.Count; i++)
			{
				if(ScheTable.TableModel.Rows[i].Cells[ID_INDEX].Text == szID)
				{
					if(sst == ScheStatusType.ScheStatus_OnSche)
						ScheTable.TableModel.Rows[i].Cells[STATUS_INDEX].Text = "定刻";
					else if(sst == ScheStatusType.ScheStatus_Expired)
						ScheTable.TableModel.Rows[i].Cells[STATUS_INDEX].Text = "無効";
					else if(sst == ScheStatusType.ScheStatus_Failed)
						ScheTable.TableModel.Rows[i].Cells[STATUS_INDEX].Text = "失敗";
					else if(sst == ScheStatusType.ScheStatus_Failed_Res)
						ScheTable.TableModel.Rows[i].Cells[STATUS_INDEX].Text = "保護番組録画/録音無効";
					else if(sst == ScheStatusType.ScheStatus_Done)
						ScheTable.TableModel.Rows[i].Cells[STATUS_INDEX].Text = "完了";
					else if(sst == ScheStatusType.ScheStatus_Recording)
						ScheTable.TableModel.Rows[i].Cells[STATUS_INDEX].Text = "録画/録音中";
					else if(sst == ScheStatusType.ScheStatus_Cancelled)
						ScheTable.TableModel.Rows[i].Cells[STATUS_INDEX].Text = "取り消されました";
					else if(sst == ScheStatusType.ScheStatus_Soon)
						ScheTable.TableModel.Rows[i].Cells[STATUS_INDEX].Text = "まもなく開始";
					else if(sst == ScheStatusType.ScheStatus_Stopped)
						ScheTable.TableModel.Rows[i].Cells[STATUS_INDEX].Text = "停止されました";
				}
			}
			// This write replaces any flag the caller set just before, so the stored flag
			// always ends up equal to the enum value passed in.
			INDV_SCHE_INFO info = m_Parent.m_ScheInfoMgr.GetScheInfo(szID);
			if(info != null)
			{
				info.iStatusFlag = (int)sst;
				m_Parent.m_ScheInfoMgr.ModifyScheInfo(info);
			}
			UpdateButtonStatus();
		}

		/// <summary>
		/// With several selected rows the last one decides; editing is blocked while a schedule is
		/// about to start or recording, and deletion only while recording; with no selection the
		/// buttons keep their state.
		/// </summary>
		void UpdateButtonStatus()
		{
			foreach ( XPTable.Models.Row row in this.ScheTable.TableModel.Selections.SelectedItems )
			{
				if(
					row.Cells[STATUS_INDEX].Text == "まもなく開始" 
					|| row.Cells[STATUS_INDEX].Text == "録画/録音中"
					)
				{
					ScheEdit_Button.Enabled = false;
				}
				else
					ScheEdit_Button.Enabled = true;

				if(row.Cells[STATUS_INDEX].Text == "録画/録音中")
				{
					ScheDel_Button.Enabled = false;
				}
				else
					ScheDel_Button.Enabled = true;
			}
		}

		/// <summary>
		/// Daily case: today's start hour and minute, moved to tomorrow if already past, plus the
		/// duration, e.g. start 23:30 at 23:45 with 30 minutes gives tomorrow 00:00. For a weekly
		/// mask, result keeps the value computed for the highest set day bit, and for a one-time
		/// schedule it stays at the current time.
		/// </summary>
		private void GetThisStopSchedule(out DateTime dtScheStop, INDV_SCHE_INFO si)
		{
			DateTime result = DateTime.Now;
			if(si.iFreqFlag == 127)
			{
				result = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
					si.iStartDateTime[3], si.iStartDateTime[4], 0);
				if(result < DateTime.Now)
					result += new TimeSpan(
						1/* days*/,0,0,0);
				result += TimeSpan.FromMinutes(si.lIntendedDurMin);
			}
			else if(si.iFreqFlag > 0)
			{
				for(int i=0; i<7; i++)
				{
					if((si.iFreqFlag & (1 << i)) > 0)
					{
						int iDay = i - (int)DateTime.Now.DayOfWeek;
						if(iDay < 0)
						{
							iDay += 7;
						}
						result = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
							si.iStartDateTime[3], si.iStartDateTime[4], 0);
						result += new TimeSpan(iDay, 0, 0, 0);
						if(result < DateTime.Now)
						{
							continue;
						}
					}
				}
			}
			dtScheStop = result;
		}

		/// <summary>
		/// iStartDateTime holds year, month, day, hour, minute and second at indexes 0 to 5; due
		/// times here always use second 0. A mask of 127 has all seven DayOfWeek bits set and is
		/// handled as daily. A start stays due for five seconds after it passes, so a late tick
		/// still takes it.
		/// </summary>
		private bool GetThisDueSchedule(out DateTime dtNextDue, INDV_SCHE_INFO si)
		{
			DateTime result = DateTime.Now;
			TimeSpan tsLate = new TimeSpan(0,0,5);
			if(si.iFreqFlag == 127)
			{
				result = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
					si.iStartDateTime[3], si.iStartDateTime[4], 0);
				if(result < DateTime.Now - tsLate)
					result += new TimeSpan(
						1/* days*/,0,0,0);
			}
			else if(si.iFreqFlag > 0)
			{
				DateTime dtNext = DateTime.Now;
				bool firstDone = true;
				// Bit i is DayOfWeek i with Sunday as 0. On a Wednesday at 20:00 with Monday and
				// Wednesday set and a 19:30 start, Monday is 5 days ahead and today's 19:30 has
				// passed and moves 7 days on, so next Monday is kept as the earliest.
				for(int i=0; i<7; i++)
				{
					if((si.iFreqFlag & (1 << i)) > 0)
					{
						int iDay = i - (int)DateTime.Now.DayOfWeek;
						if(iDay < 0)
						{
							iDay += 7;
						}
						result = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
							si.iStartDateTime[3], si.iStartDateTime[4], 0);
						result += new TimeSpan(iDay, 0, 0, 0);
						if(result >= DateTime.Now - tsLate)
						{
							if(firstDone)
							{
								dtNext = result;
								firstDone = false;
							}
							else
							{
								if(result < dtNext)
									dtNext = result;
							}
						}
						else
						{
							// set +7 days
							if(iDay == 0)
							{
								result += new TimeSpan(7, 0, 0, 0);
								if(firstDone)
								{
									dtNext = result;
									firstDone = false;
								}
								else
								{
									if(result < dtNext)
										dtNext = result;
								}
							}
							else
							{
								continue;
							}
						}
					}
				}
				// If no bit 0 to 6 is set, dtNext is never replaced and the schedule reports the
				// current time as due.
				result = dtNext;
			}
			else if(si.iFreqFlag == 0)
			{
				result = new DateTime(si.iStartDateTime[0], si.iStartDateTime[1], si.iStartDateTime[2],
					si.iStartDateTime[3], si.iStartDateTime[4], 0);
				// A passed one-time start still comes back through dtNextDue so the caller can
				// measure how late it is.
				if(result < DateTime.Now - tsLate)
				{
					dtNextDue = result;
					return false;
				}
			}
			dtNextDue = result;
			return true;
		}

		/// <summary>
		/// Returns the list index of the schedule with the earliest upcoming start, keeping the
		/// earlier entry on a tie, or -1 with dtNextDue set to now and a new empty INDV_SCHE_INFO.
		/// </summary>
		private int GetNextDueSchedule(out DateTime dtNextDue, out INDV_SCHE_INFO isiNextDueSche)
		{
			bool bFirst = false;
		    dtNextDue = DateTime.Now;
		    isiNextDueSche = new INDV_SCHE_INFO();
			int iScheIndex = -1;
			int i = 0;
            foreach (INDV_SCHE_INFO info in m_Parent.m_ScheInfoMgr.ScheInfoList)
			{
				DateTime dt;
				if(GetThisDueSchedule(out dt, info))
				{
					if(bFirst == false)
					{
						dtNextDue = dt;
						isiNextDueSche = info;
						iScheIndex = i;
						bFirst = true;
					}
					else
					{
						TimeSpan tsWith = dtNextDue - DateTime.Now;
						TimeSpan tsWithout = dt - DateTime.Now;
						if(tsWithout < tsWith)
						{
							dtNextDue = dt;
							isiNextDueSche = info;
							iScheIndex = i;
						}
					}
				}
				i ++;
			}
			return iScheIndex;
		}

		private void SchedulerForm_Activated(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Rows are rebuilt from the stored list in its order; a non-zero TV channel profile leaves
		/// the table empty.
		/// </summary>
		public void RefreshScheduleList()
		{
			ScheTable.TableModel.Rows.Clear();
			if(m_Parent.m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile != 0)
				return;
			foreach(INDV_SCHE_INFO si in m_Parent.m_ScheInfoMgr.ScheInfoList)
			{
				CHN_INFO ci = null;
				// Source type 0 looks the channel up among TV channels, any other value among
				// radio channels.
				if(si.iSrcType == (int)DemuxType.CONST_TRANS)
					ci = m_Parent.m_AppDBMgr.GetTVChnInfoByChnIndex(si.iChnIndex);
				else
					ci = m_Parent.m_AppDBMgr.GetRDChnInfoByChnIndex(si.iChnIndex);
		        StringBuilder szDateRange = new StringBuilder();
			    StringBuilder szDuration = new StringBuilder();
				string szStatus = "";
				if(si.iFreqFlag == 127)
				{
					DateTime dtStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
						si.iStartDateTime[3], si.iStartDateTime[4], si.iStartDateTime[5]);
					// End time is start plus duration and shows only the clock, so 23:30 with 60
					// minutes is shown ending at 00:30.
					DateTime dtEnd = dtStart + TimeSpan.FromMinutes(si.lIntendedDurMin);
					szDateRange.AppendFormat("{0} {1:00}:{2:00} ～ {3:00}:{4:00}",
						"毎日",
						dtStart.Hour, dtStart.Minute, dtEnd.Hour, dtEnd.Minute
						);
				}
				else if(si.iFreqFlag > 0)
				{
					DateTime dtStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
						si.iStartDateTime[3], si.iStartDateTime[4], si.iStartDateTime[5]);
					DateTime dtEnd = dtStart + TimeSpan.FromMinutes(si.lIntendedDurMin);
					// One character per set day in Sunday-to-Saturday order, joined by a
					// separator, with the last separator removed.
					StringBuilder szDayOfWeek = new StringBuilder();
					if((si.iFreqFlag & (1<<(int)DayOfWeek.Sunday)) > 0)
						szDayOfWeek.AppendFormat("{0}・", "日");
					if((si.iFreqFlag & (1<<(int)DayOfWeek.Monday)) > 0)
						szDayOfWeek.AppendFormat("{0}・", "月");
					if((si.iFreqFlag & (1<<(int)DayOfWeek.Tuesday)) > 0)
						szDayOfWeek.AppendFormat("{0}・", "火");
					if((si.iFreqFlag & (1<<(int)DayOfWeek.Wednesday)) > 0)
						szDayOfWeek.AppendFormat("{0}・", "水");
					if((si.iFreqFlag & (1<<(int)DayOfWeek.Thursday)) > 0)
						szDayOfWeek.AppendFormat("{0}・", "木");
					if((si.iFreqFlag & (1<<(int)DayOfWeek.Friday)) > 0)
						szDayOfWeek.AppendFormat("{0}・", "金");
					if((si.iFreqFlag & (1<<(int)DayOfWeek.Saturday)) > 0)
						szDayOfWeek.AppendFormat("{0}・", "土");
					szDayOfWeek.Remove(szDayOfWeek.Length-1, 1);
					szDateRange.AppendFormat("{0} {1:00}:{2:00} ～ {3:00}:{4:00}",
						szDayOfWeek.ToString(),
						dtStart.Hour, dtStart.Minute, dtEnd.Hour, dtEnd.Minute
						);
				}
				else
				{
					DateTime dtStart = new DateTime(si.iStartDateTime[0], si.iStartDateTime[1], si.iStartDateTime[2],
						si.iStartDateTime[3], si.iStartDateTime[4], si.iStartDateTime[5]);
					DateTime dtEnd = dtStart + TimeSpan.FromMinutes(si.lIntendedDurMin);
					szDateRange.AppendFormat("{0}/{1:00}/{2:00}({3}) {4:00}:{5:00} ～ {6:00}:{7:00}",
						si.iStartDateTime[0],
						si.iStartDateTime[1],
						si.iStartDateTime[2],
						(dtStart.DayOfWeek==DayOfWeek.Sunday)?"日":
						(dtStart.DayOfWeek==DayOfWeek.Monday)?"月":
						(dtStart.DayOfWeek==DayOfWeek.Tuesday)?"火":
						(dtStart.DayOfWeek==DayOfWeek.Wednesday)?"水":
						(dtStart.DayOfWeek==DayOfWeek.Thursday)?"木":
						(dtStart.DayOfWeek==DayOfWeek.Friday)?"金":
						(dtStart.DayOfWeek==DayOfWeek.Saturday)?"土":"",
						dtStart.Hour, dtStart.Minute, dtEnd.Hour, dtEnd.Minute
						);
				}
				// Expired has no case here and shows an empty status until the timer writes
				// it again through UpdateScheduleStatus.
				if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_OnSche)
                    szStatus = "定刻";
				else if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_Failed)
                    szStatus = "失敗";
				else if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_Done)
                    szStatus = "完了";
				else if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_Recording)
                    szStatus = "録画/録音中";
				else if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_Cancelled)
                    szStatus = "取り消されました";
				else if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_Soon)
                    szStatus = "まもなく開始";
				else if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_Stopped)
                    szStatus = "停止されました";
				else if(si.iStatusFlag == (int)ScheStatusType.ScheStatus_Failed_Res)
                    szStatus = "保護番組録画/録音無効";
				szDuration.AppendFormat("{0}分", si.lIntendedDurMin);
				// Cell order must match ID_INDEX and STATUS_INDEX; the channel cell's icon follows
				// the same source-type choice as the channel lookup.
				ScheTable.TableModel.Rows.Add(new XPTable.Models.Row(new XPTable.Models.Cell[] 
					{
						new XPTable.Models.Cell( " " + ci.iRemokonChn.ToString(),
                        (si.iSrcType == (int)DemuxType.CONST_TRANS) ? Resources.tv: Resources.radio),
						new XPTable.Models.Cell(si.szPrgmTitle),
						new XPTable.Models.Cell(szDateRange.ToString()),
						new XPTable.Models.Cell(szDuration.ToString()),
						new XPTable.Models.Cell(szStatus),
						new XPTable.Models.Cell(si.szID)
					} ) );
			}
		}

		private void ScheAdd_Button_Click(object sender, System.EventArgs e)
		{
			// Adding is refused until at least one TV or radio channel exists.
			if(m_Parent.m_AppDBMgr.NumTVChannel_Prop <= 0 && m_Parent.m_AppDBMgr.NumRDChannel_Prop <= 0)
			{
				MessageBox.Show("受信できるチャンネルが設定されていません。\n\nチャンネルスキャンを行ってから予約録画/録音を設定してください。",
					"エラー",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			ScheSettingForm ssForm = new ScheSettingForm(m_Parent);
			ssForm.Title = "追加";
			ssForm.WhatOperationType = OperationType.AddNew;
			if( ssForm.ShowDialog(this) == DialogResult.OK )
				RefreshScheduleList();
			ssForm.Dispose();
		}

		private void ScheEdit_Button_Click(object sender, System.EventArgs e)
		{
			ScheSettingForm ssForm = new ScheSettingForm(m_Parent);
			ssForm.Title = "編集";
			ssForm.WhatOperationType = OperationType.Modify;
			INDV_SCHE_INFO info = null;
			// With several selected rows the last one is edited; with none the method returns
			// before the dialog is shown.
			foreach ( XPTable.Models.Row row in this.ScheTable.TableModel.Selections.SelectedItems )
			{
				info = m_Parent.m_ScheInfoMgr.GetScheInfo(row.Cells[ID_INDEX].Text);
			}
			if(info == null)
				return;
			ssForm.ScheduleInfo = info;
			if( ssForm.ShowDialog(this) == DialogResult.OK )
				RefreshScheduleList();
			ssForm.Dispose();
		}

		private void ScheDel_Button_Click(object sender, System.EventArgs e)
		{
			// Every selected schedule is deleted by ID, then the list is rebuilt and the
			// selection-dependent synopsis and buttons are updated.
			foreach ( XPTable.Models.Row row in this.ScheTable.TableModel.Selections.SelectedItems )
			{
				m_Parent.m_ScheInfoMgr.DeleteScheInfo(row.Cells[ID_INDEX].Text);
				
			}
			RefreshScheduleList();
			UpdateSelectionChanged();
		}

		private void ScheTable_CellCheckChanged(object sender, XPTable.Events.CellCheckBoxEventArgs e)
		{
			// The checked state of the changed cell is copied into bHiddenRecord of every selected
			// schedule.
			foreach ( XPTable.Models.Row row in this.ScheTable.TableModel.Selections.SelectedItems )
			{
				INDV_SCHE_INFO si = m_Parent.m_ScheInfoMgr.GetScheInfo(row.Cells[ID_INDEX].Text);
				si.bHiddenRecord = e.Cell.Checked;
				m_Parent.m_ScheInfoMgr.ModifyScheInfo(si);
			}
			RefreshScheduleList();
		}

		private void ScheTable_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
			UpdateSelectionChanged();
		}

		void UpdateSelectionChanged()
		{
			UpdateButtonStatus();
			INDV_SCHE_INFO si = null;
			// The synopsis comes from the last selected row; with no selection the label is
			// cleared.
			foreach ( XPTable.Models.Row row in this.ScheTable.TableModel.Selections.SelectedItems )
			{
				si = m_Parent.m_ScheInfoMgr.GetScheInfo(row.Cells[ID_INDEX].Text);
			}
			if(si == null)
			{
				ScheSynopsis_Label.Text = "";
				return;
			}
			ScheSynopsis_Label.Text = si.szPrgmSynopsis;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Returns false and leaves the skin unapplied when the resource file is missing, the
		/// library handle is zero or a load throws; SchedulerForm_Load does not check the result.
		/// </summary>
		protected bool InitGUI()
		{
			if(!File.Exists(MainApp.ResourceFileName))
				return false;
			#region Load Resource Data
			try
			{
			    using ( ResourceLibrary lib = new ResourceLibrary() ) 
				{
					lib.Filename = MainApp.ResourceFileName;
					if(lib.Handle.Equals(IntPtr.Zero))
						return false;
					bmTitle_Left = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_TITLE_LEFT );
					bmTitle_Left_mask = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_TITLE_LEFT_MASK );
					bmTitle_Right = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_TITLE_RIGHT );
					bmTitle_Right_mask = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_TITLE_RIGHT_MASK );
					bmTitle_Center = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_TITLE_CENTER );
					bmStatus_Left = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_STATUS_LEFT );
					bmStatus_Left_mask = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_STATUS_LEFT_MASK );
					bmStatus_Right = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_STATUS_RIGHT );
					bmStatus_Right_mask = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_STATUS_RIGHT_MASK );
					bmStatus_Center = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_STATUS_CENTER );
					bmBody_Bkgnd = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_SETTING_BKGND );


					ExitBtnInfo.iBtnCmd = (int)IDB_BITMAP.IDB_EXIT;
					ExitBtnInfo.bm_Btn = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_EXIT );
					ExitBtnInfo.bm_Btn_Mask = ResourceLibrary.LoadBitmapResource( lib, (int)IDB_BITMAP.IDB_MINIMIZE_MASK );
				}
			}
			catch
			{
				return false;
			}
			#endregion
			#region Init Window
			// form
			BodyPanelBase.BackColor = Color.FromArgb(255, 0x66, 0x66, 0x66);

			// title bar
			TitlePanel.Height = bmTitle_Left.Height;
			TitlePanel_Left.Width = bmTitle_Left.Width;
			TitlePanel_Left.Height = bmTitle_Left.Height;
			TitlePanel_Left.BackgroundImage = bmTitle_Left;
			TitlePanel_Right.Width = bmTitle_Right.Width;
			TitlePanel_Right.Height = bmTitle_Right.Height;
			TitlePanel_Right.BackgroundImage = bmTitle_Right;
			TitlePanel_Center.Height = bmTitle_Left.Height;
			TitlePanel_Center.BackgroundImage = bmTitle_Center;
			TitlePanel_Center.BackgroundImageLayout = ImageLayout.Tile;
			// status bar
			StatusPanel.Height = bmStatus_Left.Height;
			StatusPanel_Left.Width = bmStatus_Left.Width;
			StatusPanel_Left.Height = bmStatus_Left.Height;
			StatusPanel_Left.BackgroundImage = bmStatus_Left;
			StatusPanel_Right.Width = bmStatus_Right.Width;
			StatusPanel_Right.Height = bmStatus_Right.Height;
			StatusPanel_Right.BackgroundImage = bmStatus_Right;
			StatusPanel_Center.Height = bmStatus_Left.Height;
			StatusPanel_Center.BackgroundImage = bmStatus_Center;
			StatusPanel_Center.BackgroundImageLayout = ImageLayout.Tile;
			// body
            BodyPanel.BackgroundImage = bmBody_Bkgnd;
            BodyPanel.BackgroundImageLayout = ImageLayout.Tile;

			#region TitlePanel - Title Label
			// Title label starts at the left edge, centred vertically in the title bar.
			TitleLabel.Location = new Point(0, TitlePanel.Height/2 - TitleLabel.Height/2);
			#endregion TitlePanel - Title Label
			#region TitlePanel - Exit Button
			int iControlIndex = 0;
			
			// 1. Exit Button
			ExitBtnInfo.BtnCtrl = new TransButton.TransButton();
			ExitBtnInfo.BtnCtrl.AdjustImageLocation = new System.Drawing.Point(0, 0);
			ExitBtnInfo.BtnCtrl.BackColor = System.Drawing.Color.Transparent;
			// Right-aligned and vertically centred in the centre panel: a 700×22 panel and the
			// 20×18 button give (680, 2).
			ExitBtnInfo.BtnCtrl.Location = new System.Drawing.Point(TitlePanel_Center.Width - TitleBarBtnSize.Width, TitlePanel_Center.Height/2 - TitleBarBtnSize.Height/2);
			ExitBtnInfo.BtnCtrl.Size = TitleBarBtnSize;
			// The command number is stored as the button text so Btn_Click can read it back.
			ExitBtnInfo.BtnCtrl.Text = ExitBtnInfo.iBtnCmd.ToString();
			ExitBtnInfo.BtnCtrl.TabIndex = iControlIndex++;
			ExitBtnInfo.BtnCtrl.UseVisualStyleBackColor = false;
			ExitBtnInfo.BtnCtrl.SetBitmap(ExitBtnInfo.bm_Btn);
			ExitBtnInfo.BtnCtrl.SetRegion(ExitBtnInfo.bm_Btn_Mask);

			{ // event
				ExitBtnInfo.BtnCtrl.Click += new System.EventHandler(Btn_Click);
			}
			TitlePanel_Center.Controls.Add( ExitBtnInfo.BtnCtrl);
			#endregion TitlePanel - Exit Button

			#region BodyPanel
			#region
			this.ScheSynopsis_Label.Font = new Font(m_Parent.App_Font_Name,((float)(m_Parent.App_Font_Size+3)), FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(0)));
			#endregion
			int xPos = 0;
			XPTable.Models.ImageColumn ChnNumCol = new XPTable.Models.ImageColumn( );
			ChnNumCol.Text = "Chn";
			ChnNumCol.Editable = false;
			ChnNumCol.Alignment = XPTable.Models.ColumnAlignment.Left;
			ChnNumCol.Width = 60;
			xPos += ChnNumCol.Width;
			XPTable.Models.TextColumn ChnPrgmCol = new XPTable.Models.TextColumn( );
			ChnPrgmCol.Text = "番組名";
			ChnPrgmCol.Editable = false;
			ChnPrgmCol.Width = 190;
			xPos += ChnPrgmCol.Width;
			XPTable.Models.TextColumn RecTimeCol = new XPTable.Models.TextColumn( );
			RecTimeCol.Text = "録画/録音日時";
			RecTimeCol.Editable = false;
			RecTimeCol.Width = 250;
			xPos += RecTimeCol.Width;
			XPTable.Models.TextColumn DurationCol = new XPTable.Models.TextColumn( );
			DurationCol.Text = "期間";
			DurationCol.Alignment = XPTable.Models.ColumnAlignment.Center;
			DurationCol.Editable = false;
			DurationCol.Width = 50;
			xPos += DurationCol.Width;
			XPTable.Models.TextColumn StatusCol = new XPTable.Models.TextColumn( );
			StatusCol.Text = "状況";
			StatusCol.Editable = false;
			// Status column takes what is left after 60 + 190 + 250 + 50 = 550 pixels and the
			// scroll bar, e.g. a 700-pixel display width with a 17-pixel scroll bar leaves 133.
			StatusCol.Width = this.ScheTable.DisplayRectangle.Width - xPos -  SystemInformation.VerticalScrollBarWidth;
			this.ScheTable.Font = new Font(m_Parent.App_Font_Name, (float)(m_Parent.App_Font_Size), FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(0)));
			this.ScheTable.CellCheckChanged += new XPTable.Events.CellCheckBoxEventHandler(ScheTable_CellCheckChanged);
			this.ScheTable.SelectionChanged += new XPTable.Events.SelectionEventHandler(ScheTable_SelectionChanged);
			this.ScheTable.ColumnModel = new XPTable.Models.ColumnModel( new XPTable.Models.Column[]
				{
					ChnNumCol,
					ChnPrgmCol,
					RecTimeCol,
					DurationCol,
					StatusCol
				} );
			XPTable.Renderers.GradientHeaderRenderer ghr = new XPTable.Renderers.GradientHeaderRenderer( );
			ghr.StartColor = Color.FromArgb(255,223,223,223);
			ghr.EndColor = Color.FromArgb(255,142,140,140);
			this.ScheTable.HeaderRenderer = ghr;

			this.ScheTable.FullRowSelect = true;
			this.ScheTable.GridLines = XPTable.Models.GridLines.Both;
			this.ScheTable.GridLineStyle = XPTable.Models.GridLineStyle.Solid;
			this.ScheTable.GridColor = Color.FromArgb(255,196,196,196);

			this.ScheTable.TableModel = new XPTable.Models.TableModel();
			this.ScheTable.TableModel.RowHeight = 20;
            #endregion
			#endregion
			return true;
        }

		/// <summary>
		/// Builds a window region from a bitmap, treating the colour at colorkeyPt as transparent:
		/// each row's runs of other colours become rectangles one pixel high.
		/// </summary>
		public void SetRegion( Control ctrl, Bitmap bitmap, Point colorkeyPt )
		{
			System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();

			Color transparent = bitmap.GetPixel(colorkeyPt.X, colorkeyPt.Y);
			int left = 0;
			for(int y=0; y<bitmap.Height; y++)
			{
				left = 0;
				for(int x=0; x<bitmap.Width; x++)
				{
					if(bitmap.GetPixel(x, y) != transparent)
					{
					    left = x;
						int right = x;
						for(right = left; right<bitmap.Width; right++)
						{
							if(bitmap.GetPixel(right, y) == transparent)
							{
								break;
							}
						}
						gp.AddRectangle( new Rectangle(left, y, right-left, 1));
						// Jumping to right skips the key-coloured pixel that ended the run; for a
						// row key, A, A, key, B the rectangles are x 1 width 2 and x 4 width 1.
						x = right;
					}
				}
			}
			ctrl.Region = new Region(gp);
		}

		/// <summary>
		/// Timer_Monitor ticks every 1000 ms, so the tick's one-second and one-minute thresholds
		/// are checked once a second; the timer is only enabled in SchedulerForm_Load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedulerForm));
			this.TitlePanel = new System.Windows.Forms.Panel();
			this.TitlePanel_Center = new System.Windows.Forms.Panel();
			this.TitleLabel = new System.Windows.Forms.Label();
			this.TitlePanel_Right = new System.Windows.Forms.Panel();
			this.TitlePanel_Left = new System.Windows.Forms.Panel();
			this.BodyPanelBase = new System.Windows.Forms.Panel();
			this.BodyPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
			this.ScheSynopsis_Label = new System.Windows.Forms.Label();
			this.ScheAdd_Button = new System.Windows.Forms.Button();
			this.ScheEdit_Button = new System.Windows.Forms.Button();
			this.ScheDel_Button = new System.Windows.Forms.Button();
			this.ScheTable = new XPTable.Models.Table();
			this.BodyPanelTab = new System.Windows.Forms.Panel();
			this.StatusPanel = new System.Windows.Forms.Panel();
			this.StatusPanel_Center = new System.Windows.Forms.Panel();
			this.StatusPanel_Right = new System.Windows.Forms.Panel();
			this.StatusPanel_Left = new System.Windows.Forms.Panel();
			this.Timer_Monitor = new System.Windows.Forms.Timer(this.components);
			this.TitlePanel.SuspendLayout();
			this.TitlePanel_Center.SuspendLayout();
			this.BodyPanelBase.SuspendLayout();
			this.BodyPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ScheTable)).BeginInit();
			this.StatusPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// TitlePanel
			// 
			this.TitlePanel.BackColor = System.Drawing.Color.Transparent;
			this.TitlePanel.Controls.Add(this.TitlePanel_Center);
			this.TitlePanel.Controls.Add(this.TitlePanel_Right);
			this.TitlePanel.Controls.Add(this.TitlePanel_Left);
			this.TitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.TitlePanel.Location = new System.Drawing.Point(0, 0);
			this.TitlePanel.Name = "TitlePanel";
			this.TitlePanel.Size = new System.Drawing.Size(730, 22);
			this.TitlePanel.TabIndex = 0;
			// 
			// TitlePanel_Center
			// 
			this.TitlePanel_Center.Controls.Add(this.TitleLabel);
			this.TitlePanel_Center.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TitlePanel_Center.Location = new System.Drawing.Point(15, 0);
			this.TitlePanel_Center.Name = "TitlePanel_Center";
			this.TitlePanel_Center.Size = new System.Drawing.Size(700, 22);
			this.TitlePanel_Center.TabIndex = 2;
			this.TitlePanel_Center.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitlePanel_Center_MouseDown);
			this.TitlePanel_Center.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TitlePanel_Center_MouseMove);
			// 
			// TitleLabel
			// 
			this.TitleLabel.AutoSize = true;
			this.TitleLabel.BackColor = System.Drawing.Color.Transparent;
			this.TitleLabel.Font = new System.Drawing.Font("MS PGothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.TitleLabel.Location = new System.Drawing.Point(4, 4);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Size = new System.Drawing.Size(76, 16);
			this.TitleLabel.TabIndex = 0;
			this.TitleLabel.Text = "予約録画";
			this.TitleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitleLabel_MouseDown);
			this.TitleLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TitleLabel_MouseMove);
			// 
			// TitlePanel_Right
			// 
			this.TitlePanel_Right.BackColor = System.Drawing.Color.Transparent;
			this.TitlePanel_Right.Dock = System.Windows.Forms.DockStyle.Right;
			this.TitlePanel_Right.Location = new System.Drawing.Point(715, 0);
			this.TitlePanel_Right.Name = "TitlePanel_Right";
			this.TitlePanel_Right.Size = new System.Drawing.Size(15, 22);
			this.TitlePanel_Right.TabIndex = 1;
			this.TitlePanel_Right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitlePanel_Right_MouseDown);
			this.TitlePanel_Right.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TitlePanel_Right_MouseMove);
			// 
			// TitlePanel_Left
			// 
			this.TitlePanel_Left.BackColor = System.Drawing.Color.Transparent;
			this.TitlePanel_Left.Dock = System.Windows.Forms.DockStyle.Left;
			this.TitlePanel_Left.Location = new System.Drawing.Point(0, 0);
			this.TitlePanel_Left.Name = "TitlePanel_Left";
			this.TitlePanel_Left.Size = new System.Drawing.Size(15, 22);
			this.TitlePanel_Left.TabIndex = 0;
			this.TitlePanel_Left.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitlePanel_Left_MouseDown);
			this.TitlePanel_Left.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TitlePanel_Left_MouseMove);
			// 
			// BodyPanelBase
			// 
			this.BodyPanelBase.BackColor = System.Drawing.Color.Gray;
			this.BodyPanelBase.Controls.Add(this.BodyPanel);
			this.BodyPanelBase.Controls.Add(this.BodyPanelTab);
			this.BodyPanelBase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BodyPanelBase.Location = new System.Drawing.Point(0, 22);
			this.BodyPanelBase.Margin = new System.Windows.Forms.Padding(1);
			this.BodyPanelBase.Name = "BodyPanelBase";
			this.BodyPanelBase.Padding = new System.Windows.Forms.Padding(1);
			this.BodyPanelBase.Size = new System.Drawing.Size(730, 354);
			this.BodyPanelBase.TabIndex = 1;
			// 
			// BodyPanel
			// 
			this.BodyPanel.AutoScroll = true;
			this.BodyPanel.BackColor = System.Drawing.SystemColors.Control;
			this.BodyPanel.Controls.Add(this.ScheSynopsis_Label);
			this.BodyPanel.Controls.Add(this.ScheAdd_Button);
			this.BodyPanel.Controls.Add(this.ScheEdit_Button);
			this.BodyPanel.Controls.Add(this.ScheDel_Button);
			this.BodyPanel.Controls.Add(this.ScheTable);
			this.BodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BodyPanel.Location = new System.Drawing.Point(1, 1);
			this.BodyPanel.Name = "BodyPanel";
			this.BodyPanel.Size = new System.Drawing.Size(728, 352);
			this.BodyPanel.TabIndex = 0;
			// 
			// ScheSynopsis_Label
			// 
			this.ScheSynopsis_Label.BackColor = System.Drawing.SystemColors.Window;
			this.ScheSynopsis_Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ScheSynopsis_Label.Location = new System.Drawing.Point(14, 287);
			this.ScheSynopsis_Label.Name = "ScheSynopsis_Label";
			this.ScheSynopsis_Label.Size = new System.Drawing.Size(528, 44);
			this.ScheSynopsis_Label.TabIndex = 4;
			// 
			// ScheAdd_Button
			// 
			this.ScheAdd_Button.Location = new System.Drawing.Point(548, 287);
			this.ScheAdd_Button.Name = "ScheAdd_Button";
			this.ScheAdd_Button.Size = new System.Drawing.Size(54, 44);
			this.ScheAdd_Button.TabIndex = 0;
			this.ScheAdd_Button.Text = "追加";
			this.ScheAdd_Button.UseVisualStyleBackColor = true;
			this.ScheAdd_Button.Click += new System.EventHandler(this.ScheAdd_Button_Click);
			// 
			// ScheEdit_Button
			// 
			this.ScheEdit_Button.Location = new System.Drawing.Point(604, 287);
			this.ScheEdit_Button.Name = "ScheEdit_Button";
			this.ScheEdit_Button.Size = new System.Drawing.Size(54, 44);
			this.ScheEdit_Button.TabIndex = 1;
			this.ScheEdit_Button.Text = "編集";
			this.ScheEdit_Button.UseVisualStyleBackColor = true;
			this.ScheEdit_Button.Click += new System.EventHandler(this.ScheEdit_Button_Click);
			// 
			// ScheDel_Button
			// 
			this.ScheDel_Button.Location = new System.Drawing.Point(660, 287);
			this.ScheDel_Button.Name = "ScheDel_Button";
			this.ScheDel_Button.Size = new System.Drawing.Size(54, 44);
			this.ScheDel_Button.TabIndex = 2;
			this.ScheDel_Button.Text = "削除";
			this.ScheDel_Button.UseVisualStyleBackColor = true;
			this.ScheDel_Button.Click += new System.EventHandler(this.ScheDel_Button_Click);
			// 
			// ScheTable
			// 
			this.ScheTable.Location = new System.Drawing.Point(14, 15);
			this.ScheTable.Name = "ScheTable";
			this.ScheTable.NoItemsText = "";
			this.ScheTable.Size = new System.Drawing.Size(700, 264);
			this.ScheTable.TabIndex = 0;
			this.ScheTable.TabStop = false;
			this.ScheTable.Text = "table1";
			// 
			// BodyPanelTab
			// 
			this.BodyPanelTab.Dock = System.Windows.Forms.DockStyle.Left;
			this.BodyPanelTab.Location = new System.Drawing.Point(1, 1);
			this.BodyPanelTab.Name = "BodyPanelTab";
			this.BodyPanelTab.Size = new System.Drawing.Size(0, 352);
			this.BodyPanelTab.TabIndex = 2;
			// 
			// StatusPanel
			// 
			this.StatusPanel.BackColor = System.Drawing.Color.Transparent;
			this.StatusPanel.Controls.Add(this.StatusPanel_Center);
			this.StatusPanel.Controls.Add(this.StatusPanel_Right);
			this.StatusPanel.Controls.Add(this.StatusPanel_Left);
			this.StatusPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.StatusPanel.Location = new System.Drawing.Point(0, 376);
			this.StatusPanel.Name = "StatusPanel";
			this.StatusPanel.Size = new System.Drawing.Size(730, 24);
			this.StatusPanel.TabIndex = 2;
			// 
			// StatusPanel_Center
			// 
			this.StatusPanel_Center.Dock = System.Windows.Forms.DockStyle.Fill;
			this.StatusPanel_Center.Location = new System.Drawing.Point(15, 0);
			this.StatusPanel_Center.Name = "StatusPanel_Center";
			this.StatusPanel_Center.Size = new System.Drawing.Size(700, 24);
			this.StatusPanel_Center.TabIndex = 2;
			// 
			// StatusPanel_Right
			// 
			this.StatusPanel_Right.BackColor = System.Drawing.Color.Transparent;
			this.StatusPanel_Right.Dock = System.Windows.Forms.DockStyle.Right;
			this.StatusPanel_Right.Location = new System.Drawing.Point(715, 0);
			this.StatusPanel_Right.Name = "StatusPanel_Right";
			this.StatusPanel_Right.Size = new System.Drawing.Size(15, 24);
			this.StatusPanel_Right.TabIndex = 1;
			// 
			// StatusPanel_Left
			// 
			this.StatusPanel_Left.BackColor = System.Drawing.Color.Transparent;
			this.StatusPanel_Left.Dock = System.Windows.Forms.DockStyle.Left;
			this.StatusPanel_Left.Location = new System.Drawing.Point(0, 0);
			this.StatusPanel_Left.Name = "StatusPanel_Left";
			this.StatusPanel_Left.Size = new System.Drawing.Size(15, 24);
			this.StatusPanel_Left.TabIndex = 0;
			// 
			// Timer_Monitor
			// 
			this.Timer_Monitor.Interval = 1000;
			this.Timer_Monitor.Tick += new System.EventHandler(this.Timer_Monitor_Tick);
			// 
			// SchedulerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(730, 400);
			this.ControlBox = false;
			this.Controls.Add(this.BodyPanelBase);
			this.Controls.Add(this.StatusPanel);
			this.Controls.Add(this.TitlePanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "SchedulerForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "番組表";
			this.Shown += new System.EventHandler(this.SchedulerForm_Shown);
			this.Activated += new System.EventHandler(this.SchedulerForm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SchedulerForm_FormClosing);
			this.Load += new System.EventHandler(this.SchedulerForm_Load);
			this.TitlePanel.ResumeLayout(false);
			this.TitlePanel_Center.ResumeLayout(false);
			this.TitlePanel_Center.PerformLayout();
			this.BodyPanelBase.ResumeLayout(false);
			this.BodyPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ScheTable)).EndInit();
			this.StatusPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
