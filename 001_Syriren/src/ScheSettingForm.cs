/*
 * The schedule dialog. SchedulerForm opens it to add (AddNew) or edit (Modify, with ScheduleInfo
 * set to the stored schedule), and MainApp opens it for a programme chosen in the guide window
 * (AddEPG) or for an iEPG reservation (AddIEPG, with InitialChnName naming the matched TV
 * channel); in both EPG modes EPGInfo prefills title, synopsis, start and duration and the channel
 * is fixed. OK builds an INDV_SCHE_INFO from the controls and refuses a weekly schedule with no
 * day, a next start less than two minutes ahead and a time that overlaps another stored schedule,
 * each with its Text_ScheNG_* message; otherwise it adds or modifies the schedule through
 * ScheInfoMgr and closes with DialogResult.OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syriren
{
	/// <summary>
	/// The mode and the ScheduleInfo, EPGInfo and InitialChnName properties are read in the Load
	/// handler, so they must be set before the dialog is shown.
	/// </summary>
	public class ScheSettingForm : System.Windows.Forms.Form
	{
		private MainApp m_Parent;
		private OperationType m_OpType = OperationType.AddNew;
		/// <summary>
		/// Stored schedule being edited (Modify only); its szID is kept and the overlap check skips
		/// it.
		/// </summary>
		private INDV_SCHE_INFO m_ScheInfo = null;
		private EPGDataInfo m_EPGInfo = null;
		private string m_szInitialChnName = null;
		/// <summary>
		/// Synopsis has no control of its own: it comes from the edited schedule or the programme.
		/// </summary>
		private string m_szSynopsis = "";
		/// <summary>
		/// Stays false during Load, so checking a source button there does not reload the channel
		/// list. Load reloads the list itself and then selects the channel.
		/// </summary>
		private bool m_bInitDone = false;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label Title_Label;
		private System.Windows.Forms.TextBox Title_textBox;
		private System.Windows.Forms.RadioButton TV_radioButton;
		private System.Windows.Forms.RadioButton RD_radioButton;
		private System.Windows.Forms.Label Chn_Label;
		private System.Windows.Forms.ComboBox Chn_comboBox;
		private System.Windows.Forms.Label Start_Label;
		private System.Windows.Forms.DateTimePicker StartDate_dateTimePicker;
		private System.Windows.Forms.DateTimePicker StartTime_dateTimePicker;
		private System.Windows.Forms.Label Duration_Label;
		private System.Windows.Forms.NumericUpDown Duration_numericUpDown;
		private System.Windows.Forms.Label Min_Label;
		private System.Windows.Forms.Panel Freq_panel;
		private System.Windows.Forms.RadioButton Once_radioButton;
		private System.Windows.Forms.RadioButton Daily_radioButton;
		private System.Windows.Forms.RadioButton Weekly_radioButton;
		/// <summary>
		/// Index i is DayOfWeek i (Sunday 0), the bit i of iFreqFlag.
		/// </summary>
		private System.Windows.Forms.CheckBox[] Day_checkBox = new System.Windows.Forms.CheckBox[7];
		private System.Windows.Forms.Label Power_Label;
		private System.Windows.Forms.ComboBox Power_comboBox;
		private System.Windows.Forms.Button OK_Button;
		private System.Windows.Forms.Button Cancel_Button;

		public ScheSettingForm(MainApp Parent)
		{
			m_Parent = Parent;
			InitializeComponent();
		}

		#region プロパティ
		public string Title
		{
			set { this.Text = value; }
		}

		public OperationType WhatOperationType
		{
			set { m_OpType = value; }
		}

		public INDV_SCHE_INFO ScheduleInfo
		{
			set { m_ScheInfo = value; }
		}

		public EPGDataInfo EPGInfo
		{
			set { m_EPGInfo = value; }
		}

		public string InitialChnName
		{
			set { m_szInitialChnName = value; }
		}
		#endregion

		/// <summary>
		/// Fills the controls for the mode: defaults for AddNew (five minutes ahead, 60 minutes,
		/// the current source), the stored values for Modify, and the programme on the current
		/// source's last-tuned channel (AddEPG) or on the TV channel named InitialChnName (AddIEPG).
		/// </summary>
		private void ScheSettingForm_Load(object sender, System.EventArgs e)
		{
			int iSrcType = m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource;
			int iChnIndex = 0;
			// Five minutes ahead, so the default start passes the two-minute check when OK is
			// pressed.
			DateTime dtStart = DateTime.Now.AddMinutes(5);
			long lDurMin = 60;
			int iFreqFlag = 0;
			int iPowerShutType = 0;
			Title_textBox.Text = MainApp.Text_ScheNewSchedule;

			if(m_OpType == OperationType.Modify && m_ScheInfo != null)
			{
				iSrcType = m_ScheInfo.iSrcType;
				iChnIndex = m_ScheInfo.iChnIndex;
				// iStartDateTime holds year, month, day, hour, minute and second in that order;
				// the second is dropped here.
				dtStart = new DateTime(m_ScheInfo.iStartDateTime[0], m_ScheInfo.iStartDateTime[1], m_ScheInfo.iStartDateTime[2],
					m_ScheInfo.iStartDateTime[3], m_ScheInfo.iStartDateTime[4], 0);
				lDurMin = m_ScheInfo.lIntendedDurMin;
				iFreqFlag = m_ScheInfo.iFreqFlag;
				iPowerShutType = m_ScheInfo.iPowerShutType;
				Title_textBox.Text = m_ScheInfo.szPrgmTitle;
				m_szSynopsis = m_ScheInfo.szPrgmSynopsis;
			}
			else if((m_OpType == OperationType.AddEPG || m_OpType == OperationType.AddIEPG) && m_EPGInfo != null)
			{
				if(m_OpType == OperationType.AddIEPG)
				{
					iSrcType = (int)PVW_SOURCE.PVW_SOURCE_TV;
					// The channel is matched by exact name. If no TV channel matches, iChnIndex
					// stays 0, the first channel.
					for(int i = 0; i < m_Parent.m_AppDBMgr.NumTVChannel_Prop; i++)
					{
						if(m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[i].szChnName == m_szInitialChnName)
						{
							iChnIndex = i;
							break;
						}
					}
				}
				else if(iSrcType == (int)PVW_SOURCE.PVW_SOURCE_TV)
					iChnIndex = m_Parent.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex;
				else
					iChnIndex = m_Parent.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex;
				dtStart = m_EPGInfo.dtStartTime;
				// The cast truncates, so a programme of 29.5 minutes gives 29.
				lDurMin = (long)m_EPGInfo.tsDuration.TotalMinutes;
				Title_textBox.Text = m_EPGInfo.strTitle;
				m_szSynopsis = m_EPGInfo.strDescription;
				TV_radioButton.Enabled = false;
				RD_radioButton.Enabled = false;
				Chn_comboBox.Enabled = false;
			}
			if(m_szSynopsis == null)
				m_szSynopsis = "";

			// A source with no channel cannot be chosen.
			if(m_Parent.m_AppDBMgr.NumTVChannel_Prop <= 0)
				TV_radioButton.Enabled = false;
			if(m_Parent.m_AppDBMgr.NumRDChannel_Prop <= 0)
				RD_radioButton.Enabled = false;
			// A source with no channels is swapped for the other one. If neither source has
			// channels, the list stays empty and OK does nothing.
			if(iSrcType == (int)PVW_SOURCE.PVW_SOURCE_TV && m_Parent.m_AppDBMgr.NumTVChannel_Prop <= 0)
				iSrcType = (int)PVW_SOURCE.PVW_SOURCE_RADIO;
			else if(iSrcType != (int)PVW_SOURCE.PVW_SOURCE_TV && m_Parent.m_AppDBMgr.NumRDChannel_Prop <= 0)
				iSrcType = (int)PVW_SOURCE.PVW_SOURCE_TV;
			// This fires Src_radioButton_CheckedChanged, but m_bInitDone is still false at this
			// point.
			if(iSrcType == (int)PVW_SOURCE.PVW_SOURCE_TV)
				TV_radioButton.Checked = true;
			else
				RD_radioButton.Checked = true;
			ReloadChnComboBox();
			// If the stored index is out of range, for example because the channel list has
			// shrunk, the first channel chosen by ReloadChnComboBox stays selected.
			if(iChnIndex >= 0 && iChnIndex < Chn_comboBox.Items.Count)
				Chn_comboBox.SelectedIndex = iChnIndex;

			StartDate_dateTimePicker.Value = dtStart.Date;
			// The time picker also receives the date, but MakeScheInfo reads only its hour and
			// minute.
			StartTime_dateTimePicker.Value = dtStart;
			// Clamped to the control's range of 1 to 1440, so a 0-minute programme becomes 1 and
			// 2000 minutes become 1440.
			Duration_numericUpDown.Value = Math.Max(Duration_numericUpDown.Minimum, Math.Min(Duration_numericUpDown.Maximum, lDurMin));

			// In iFreqFlag, 0 means one time and 127 (all seven bits) means daily. Any other value
			// is weekly: Monday and Wednesday are bits 1 and 3, giving 2 + 8 = 10.
			if(iFreqFlag == 0)
				Once_radioButton.Checked = true;
			else if(iFreqFlag == 127)
				Daily_radioButton.Checked = true;
			else
				Weekly_radioButton.Checked = true;
			for(int i = 0; i < 7; i++)
				Day_checkBox[i].Checked = (iFreqFlag != 127) && ((iFreqFlag & (1 << i)) > 0);
			// Called directly so the enabled state is right even if no CheckedChanged event fired.
			UpdateFreqControls();

			// The item index equals iPowerShutType: 0 none, 1 standby, 2 hibernation. Setting it
			// runs Power_comboBox_SelectedIndexChanged, so a stored option the machine cannot do
			// falls back to 0 during Load, with the message.
			if(iPowerShutType >= 0 && iPowerShutType < Power_comboBox.Items.Count)
				Power_comboBox.SelectedIndex = iPowerShutType;
			m_bInitDone = true;
		}

		/// <summary>
		/// Lists the current profile's channels of the chosen source; item i is channel index i.
		/// </summary>
		private void ReloadChnComboBox()
		{
			// Item order must follow channel index, because MakeScheInfo stores SelectedIndex as
			// iChnIndex.
			Chn_comboBox.Items.Clear();
			if(TV_radioButton.Checked)
			{
				for(int i = 0; i < m_Parent.m_AppDBMgr.NumTVChannel_Prop; i++)
				{
					CHN_INFO ci = m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[i];
					Chn_comboBox.Items.Add(ci.iRemokonChn.ToString() + " " + ci.szChnName);
				}
			}
			else
			{
				for(int i = 0; i < m_Parent.m_AppDBMgr.NumRDChannel_Prop; i++)
				{
					CHN_INFO ci = m_Parent.m_AppDBMgr.CurrRDChnInfoList_Prop[i];
					Chn_comboBox.Items.Add(ci.iRemokonChn.ToString() + " " + ci.szChnName);
				}
			}
			// After a source switch, the first channel of the new list is always selected.
			if(Chn_comboBox.Items.Count > 0)
				Chn_comboBox.SelectedIndex = 0;
		}

		private void UpdateFreqControls()
		{
			for(int i = 0; i < 7; i++)
				Day_checkBox[i].Enabled = Weekly_radioButton.Checked;
			// Only a one-time schedule uses the date; repeating schedules use just the time.
			StartDate_dateTimePicker.Enabled = Once_radioButton.Checked;
		}

		private void Src_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// The event fires on both the button being unchecked and the one being checked;
			// reloading only for the checked one gives a single reload per switch.
			if(m_bInitDone && ((RadioButton)sender).Checked)
				ReloadChnComboBox();
		}

		private void Freq_radioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			UpdateFreqControls();
		}

		/// <summary>
		/// Standby or hibernation that the computer cannot do falls back to 省電力状態へ移行しない.
		/// </summary>
		private void Power_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Indices 1 and 2 match PowerShutType_Standby and PowerShutType_Hibernate.
			if((Power_comboBox.SelectedIndex == 1 && !m_Parent.m_PowerMgr.CanSuspend)
				|| (Power_comboBox.SelectedIndex == 2 && !m_Parent.m_PowerMgr.CanHibernate))
			{
				MessageBox.Show(MainApp.Text_Sche_NoPowerOption, MainApp.Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Information);
				Power_comboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Builds the schedule from the controls; the start is taken at second 0, and only the
		/// date of a one-time schedule matters to the scheduler.
		/// </summary>
		private INDV_SCHE_INFO MakeScheInfo()
		{
			INDV_SCHE_INFO si = new INDV_SCHE_INFO();
			// A Modify keeps the stored ID, so ModifyScheInfo and IsTimeOverlapped recognise the
			// same schedule. Other modes take a new ID from the current ticks.
			si.szID = (m_ScheInfo != null && m_OpType == OperationType.Modify) ? m_ScheInfo.szID : DateTime.Now.Ticks.ToString();
			si.iSrcType = TV_radioButton.Checked ? (int)PVW_SOURCE.PVW_SOURCE_TV : (int)PVW_SOURCE.PVW_SOURCE_RADIO;
			si.iChnIndex = Chn_comboBox.SelectedIndex;
			si.szPrgmTitle = Title_textBox.Text;
			si.szPrgmSynopsis = m_szSynopsis;
			DateTime dtDate = StartDate_dateTimePicker.Value;
			DateTime dtTime = StartTime_dateTimePicker.Value;
			si.iStartDateTime = new int[] { dtDate.Year, dtDate.Month, dtDate.Day, dtTime.Hour, dtTime.Minute, 0 };
			si.iFreqFlag = 0;
			if(Daily_radioButton.Checked)
				si.iFreqFlag = 127;
			else if(Weekly_radioButton.Checked)
			{
				for(int i = 0; i < 7; i++)
				{
					if(Day_checkBox[i].Checked)
						si.iFreqFlag |= (1 << i);
				}
			}
			si.lIntendedDurMin = (long)Duration_numericUpDown.Value;
			si.lActualDurMin = 0;
			// A Modify keeps bHiddenRecord. The actual duration and the status are reset for every
			// saved schedule.
			si.bHiddenRecord = (m_ScheInfo != null && m_OpType == OperationType.Modify) ? m_ScheInfo.bHiddenRecord : false;
			si.iPowerShutType = Power_comboBox.SelectedIndex;
			si.iStatusFlag = (int)ScheStatusType.ScheStatus_OnSche;
			return si;
		}

		/// <summary>
		/// Start times of si on the days dtFrom to dtTo, at second 0: a day whose bit is set in
		/// iFreqFlag (all seven for daily) gives one start; a one-time schedule gives its own start
		/// whatever the days.
		/// </summary>
		private ArrayList GetStartTimes(INDV_SCHE_INFO si, DateTime dtFrom, DateTime dtTo)
		{
			ArrayList list = new ArrayList();
			if(si.iFreqFlag == 0)
			{
				list.Add(new DateTime(si.iStartDateTime[0], si.iStartDateTime[1], si.iStartDateTime[2],
					si.iStartDateTime[3], si.iStartDateTime[4], 0));
				return list;
			}
			// Dates run from dtFrom to dtTo inclusive, in ascending order. With flag 10 over a
			// week, this gives each Monday and Wednesday at the stored hour and minute.
			for(DateTime dt = dtFrom.Date; dt <= dtTo.Date; dt = dt.AddDays(1))
			{
				if((si.iFreqFlag & (1 << (int)dt.DayOfWeek)) > 0)
					list.Add(dt.AddHours(si.iStartDateTime[3]).AddMinutes(si.iStartDateTime[4]));
			}
			return list;
		}

		/// <summary>
		/// The next start, as the scheduler will take it, must be at least two minutes away: a
		/// one-time start in the past or within two minutes is refused, and so is a daily or weekly
		/// time due within the next two minutes.
		/// </summary>
		private bool IsStartTimeValid(INDV_SCHE_INFO si)
		{
			DateTime dtNow = DateTime.Now;
			// The window covers eight calendar dates, so a weekly time already passed today is
			// still found next week. Because the list is ascending, the first start not before now
			// is the next one. At 10:00, a daily 10:01 is refused, while a daily 09:00 is accepted
			// for tomorrow.
			foreach(DateTime dtStart in GetStartTimes(si, dtNow, dtNow.AddDays(7)))
			{
				if(dtStart >= dtNow)
					return dtStart >= dtNow.AddMinutes(2);
			}
			// Reached when no start lies ahead, as with a one-time start in the past.
			return false;
		}

		/// <summary>
		/// True when a recording of si would run at the same time as one of another stored
		/// schedule (the edited one itself excepted); one ending when the other starts does not
		/// overlap. A pair with a one-time schedule is compared on the days around its date, two
		/// repeating schedules on the coming week.
		/// </summary>
		private bool IsTimeOverlapped(INDV_SCHE_INFO si)
		{
			foreach(INDV_SCHE_INFO other in m_Parent.m_ScheInfoMgr.ScheInfoList)
			{
				if(other.szID == si.szID)
					continue;
				// For two repeating schedules, the window runs from yesterday to eight days ahead.
				DateTime dtFrom = DateTime.Now.AddDays(-1);
				DateTime dtTo = DateTime.Now.AddDays(8);
				if(si.iFreqFlag == 0 || other.iFreqFlag == 0)
				{
					INDV_SCHE_INFO once = (si.iFreqFlag == 0) ? si : other;
					// The window spans the day before to the day after the one-time date: a date
					// on the 5th gives the 4th to the 6th. When both are one-time, each gives its
					// own start whatever the window.
					dtFrom = new DateTime(once.iStartDateTime[0], once.iStartDateTime[1], once.iStartDateTime[2]).AddDays(-1);
					dtTo = dtFrom.AddDays(2);
				}
				foreach(DateTime dtStart in GetStartTimes(si, dtFrom, dtTo))
				{
					foreach(DateTime dtOtherStart in GetStartTimes(other, dtFrom, dtTo))
					{
						// Half-open intervals: a recording from 20:00 for 60 minutes and one
						// starting at 21:00 give 21:00 < 21:00, which is false, so they do not
						// overlap.
						if(dtStart < dtOtherStart.AddMinutes(other.lIntendedDurMin)
							&& dtOtherStart < dtStart.AddMinutes(si.lIntendedDurMin))
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns null when si may be stored, else the message that refuses it.
		/// </summary>
		private string CheckScheInfo(INDV_SCHE_INFO si)
		{
			// Weekly with no day ticked builds flag 0, which the later checks would treat as
			// one-time, so this check must come first.
			if(Weekly_radioButton.Checked && si.iFreqFlag == 0)
				return MainApp.Text_ScheNG_NoWeeklyDaySel;
			if(!IsStartTimeValid(si))
				return MainApp.Text_ScheNG_StartInvalid;
			if(IsTimeOverlapped(si))
				return MainApp.Text_ScheNG_TimeOverlap;
			return null;
		}

		private void OK_Button_Click(object sender, System.EventArgs e)
		{
			// With no channel selected, OK leaves the dialog open without a message.
			if(Chn_comboBox.SelectedIndex < 0)
				return;
			INDV_SCHE_INFO si = MakeScheInfo();
			string szNG = CheckScheInfo(si);
			if(szNG != null)
			{
				MessageBox.Show(szNG, MainApp.Text_Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// AddNew, AddEPG and AddIEPG all add a new schedule.
			if(m_OpType == OperationType.Modify)
				m_Parent.m_ScheInfoMgr.ModifyScheInfo(si);
			else
				m_Parent.m_ScheInfoMgr.AddScheInfo(si);
			this.DialogResult = DialogResult.OK;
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
		/// The frequency buttons sit in Freq_panel, so they form their own group apart from the TV
		/// and radio buttons. The day boxes go directly on the form in Sunday-to-Saturday order,
		/// matching the DayOfWeek bits. Cancel closes the dialog through its DialogResult, with no
		/// handler.
		/// </summary>
		private void InitializeComponent()
		{
			string[] szDays = new string[] { MainApp.Text_Sun, MainApp.Text_Mon, MainApp.Text_Tue, MainApp.Text_Wed, MainApp.Text_Thu, MainApp.Text_Fri, MainApp.Text_Sat };
			this.Title_Label = new System.Windows.Forms.Label();
			this.Title_textBox = new System.Windows.Forms.TextBox();
			this.TV_radioButton = new System.Windows.Forms.RadioButton();
			this.RD_radioButton = new System.Windows.Forms.RadioButton();
			this.Chn_Label = new System.Windows.Forms.Label();
			this.Chn_comboBox = new System.Windows.Forms.ComboBox();
			this.Start_Label = new System.Windows.Forms.Label();
			this.StartDate_dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.StartTime_dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.Duration_Label = new System.Windows.Forms.Label();
			this.Duration_numericUpDown = new System.Windows.Forms.NumericUpDown();
			this.Min_Label = new System.Windows.Forms.Label();
			this.Freq_panel = new System.Windows.Forms.Panel();
			this.Once_radioButton = new System.Windows.Forms.RadioButton();
			this.Daily_radioButton = new System.Windows.Forms.RadioButton();
			this.Weekly_radioButton = new System.Windows.Forms.RadioButton();
			this.Power_Label = new System.Windows.Forms.Label();
			this.Power_comboBox = new System.Windows.Forms.ComboBox();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.Duration_numericUpDown)).BeginInit();
			this.Freq_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Title_Label
			// 
			this.Title_Label.Location = new System.Drawing.Point(12, 15);
			this.Title_Label.Name = "Title_Label";
			this.Title_Label.Size = new System.Drawing.Size(86, 16);
			this.Title_Label.Text = MainApp.Text_ScheChnPrgm;
			// 
			// Title_textBox
			// 
			this.Title_textBox.Location = new System.Drawing.Point(100, 12);
			this.Title_textBox.Name = "Title_textBox";
			this.Title_textBox.Size = new System.Drawing.Size(240, 19);
			this.Title_textBox.TabIndex = 0;
			// 
			// TV_radioButton
			// 
			this.TV_radioButton.Location = new System.Drawing.Point(100, 40);
			this.TV_radioButton.Name = "TV_radioButton";
			this.TV_radioButton.Size = new System.Drawing.Size(70, 20);
			this.TV_radioButton.TabIndex = 1;
			this.TV_radioButton.Text = MainApp.Text_Src_TV;
			this.TV_radioButton.CheckedChanged += new System.EventHandler(this.Src_radioButton_CheckedChanged);
			// 
			// RD_radioButton
			// 
			this.RD_radioButton.Location = new System.Drawing.Point(176, 40);
			this.RD_radioButton.Name = "RD_radioButton";
			this.RD_radioButton.Size = new System.Drawing.Size(70, 20);
			this.RD_radioButton.TabIndex = 2;
			this.RD_radioButton.Text = MainApp.Text_Src_Radio;
			this.RD_radioButton.CheckedChanged += new System.EventHandler(this.Src_radioButton_CheckedChanged);
			// 
			// Chn_Label
			// 
			this.Chn_Label.Location = new System.Drawing.Point(12, 71);
			this.Chn_Label.Name = "Chn_Label";
			this.Chn_Label.Size = new System.Drawing.Size(86, 16);
			this.Chn_Label.Text = MainApp.Text_ScheChnNum;
			// 
			// Chn_comboBox
			// 
			this.Chn_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Chn_comboBox.Location = new System.Drawing.Point(100, 68);
			this.Chn_comboBox.Name = "Chn_comboBox";
			this.Chn_comboBox.Size = new System.Drawing.Size(240, 20);
			this.Chn_comboBox.TabIndex = 3;
			// 
			// Start_Label
			// 
			this.Start_Label.Location = new System.Drawing.Point(12, 99);
			this.Start_Label.Name = "Start_Label";
			this.Start_Label.Size = new System.Drawing.Size(86, 16);
			this.Start_Label.Text = MainApp.Text_ScheRecTime;
			// 
			// StartDate_dateTimePicker
			// 
			this.StartDate_dateTimePicker.CustomFormat = "yyyy/MM/dd";
			this.StartDate_dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.StartDate_dateTimePicker.Location = new System.Drawing.Point(100, 96);
			this.StartDate_dateTimePicker.Name = "StartDate_dateTimePicker";
			this.StartDate_dateTimePicker.Size = new System.Drawing.Size(120, 19);
			this.StartDate_dateTimePicker.TabIndex = 4;
			// 
			// StartTime_dateTimePicker
			// 
			this.StartTime_dateTimePicker.CustomFormat = "HH:mm";
			this.StartTime_dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.StartTime_dateTimePicker.Location = new System.Drawing.Point(226, 96);
			this.StartTime_dateTimePicker.Name = "StartTime_dateTimePicker";
			this.StartTime_dateTimePicker.ShowUpDown = true;
			this.StartTime_dateTimePicker.Size = new System.Drawing.Size(70, 19);
			this.StartTime_dateTimePicker.TabIndex = 5;
			// 
			// Duration_Label
			// 
			this.Duration_Label.Location = new System.Drawing.Point(12, 127);
			this.Duration_Label.Name = "Duration_Label";
			this.Duration_Label.Size = new System.Drawing.Size(86, 16);
			this.Duration_Label.Text = MainApp.Text_ScheDuration;
			// 
			// Duration_numericUpDown
			// 
			this.Duration_numericUpDown.Location = new System.Drawing.Point(100, 124);
			this.Duration_numericUpDown.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
			this.Duration_numericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.Duration_numericUpDown.Name = "Duration_numericUpDown";
			this.Duration_numericUpDown.Size = new System.Drawing.Size(70, 19);
			this.Duration_numericUpDown.TabIndex = 6;
			this.Duration_numericUpDown.Value = new decimal(new int[] { 60, 0, 0, 0 });
			// 
			// Min_Label
			// 
			this.Min_Label.Location = new System.Drawing.Point(176, 127);
			this.Min_Label.Name = "Min_Label";
			this.Min_Label.Size = new System.Drawing.Size(30, 16);
			this.Min_Label.Text = "分";
			// 
			// Freq_panel
			// 
			this.Freq_panel.Controls.Add(this.Once_radioButton);
			this.Freq_panel.Controls.Add(this.Daily_radioButton);
			this.Freq_panel.Controls.Add(this.Weekly_radioButton);
			this.Freq_panel.Location = new System.Drawing.Point(100, 150);
			this.Freq_panel.Name = "Freq_panel";
			this.Freq_panel.Size = new System.Drawing.Size(240, 22);
			this.Freq_panel.TabIndex = 7;
			// 
			// Once_radioButton
			// 
			this.Once_radioButton.Location = new System.Drawing.Point(0, 0);
			this.Once_radioButton.Name = "Once_radioButton";
			this.Once_radioButton.Size = new System.Drawing.Size(70, 20);
			this.Once_radioButton.TabIndex = 0;
			this.Once_radioButton.Text = "1回";
			this.Once_radioButton.CheckedChanged += new System.EventHandler(this.Freq_radioButton_CheckedChanged);
			// 
			// Daily_radioButton
			// 
			this.Daily_radioButton.Location = new System.Drawing.Point(76, 0);
			this.Daily_radioButton.Name = "Daily_radioButton";
			this.Daily_radioButton.Size = new System.Drawing.Size(70, 20);
			this.Daily_radioButton.TabIndex = 1;
			this.Daily_radioButton.Text = MainApp.Text_Daily;
			this.Daily_radioButton.CheckedChanged += new System.EventHandler(this.Freq_radioButton_CheckedChanged);
			// 
			// Weekly_radioButton
			// 
			this.Weekly_radioButton.Location = new System.Drawing.Point(152, 0);
			this.Weekly_radioButton.Name = "Weekly_radioButton";
			this.Weekly_radioButton.Size = new System.Drawing.Size(70, 20);
			this.Weekly_radioButton.TabIndex = 2;
			this.Weekly_radioButton.Text = "毎週";
			this.Weekly_radioButton.CheckedChanged += new System.EventHandler(this.Freq_radioButton_CheckedChanged);
			// 
			// Day_checkBox
			// 
			for(int i = 0; i < 7; i++)
			{
				this.Day_checkBox[i] = new System.Windows.Forms.CheckBox();
				this.Day_checkBox[i].Location = new System.Drawing.Point(100 + i * 34, 176);
				this.Day_checkBox[i].Name = "Day_checkBox" + i.ToString();
				this.Day_checkBox[i].Size = new System.Drawing.Size(34, 20);
				this.Day_checkBox[i].TabIndex = 8 + i;
				this.Day_checkBox[i].Text = szDays[i];
				this.Controls.Add(this.Day_checkBox[i]);
			}
			// 
			// Power_Label
			// 
			this.Power_Label.Location = new System.Drawing.Point(12, 207);
			this.Power_Label.Name = "Power_Label";
			this.Power_Label.Size = new System.Drawing.Size(86, 16);
			this.Power_Label.Text = "電源管理";
			// 
			// Power_comboBox
			// 
			this.Power_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Power_comboBox.Items.AddRange(new object[] { MainApp.Text_Sche_PowerOption1, MainApp.Text_Sche_PowerOption2, MainApp.Text_Sche_PowerOption3 });
			this.Power_comboBox.Location = new System.Drawing.Point(100, 204);
			this.Power_comboBox.Name = "Power_comboBox";
			this.Power_comboBox.Size = new System.Drawing.Size(240, 20);
			this.Power_comboBox.TabIndex = 15;
			this.Power_comboBox.SelectedIndexChanged += new System.EventHandler(this.Power_comboBox_SelectedIndexChanged);
			// 
			// OK_Button
			// 
			this.OK_Button.Location = new System.Drawing.Point(184, 240);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.Size = new System.Drawing.Size(75, 23);
			this.OK_Button.TabIndex = 16;
			this.OK_Button.Text = MainApp.Text_OK;
			this.OK_Button.UseVisualStyleBackColor = true;
			this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(265, 240);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(75, 23);
			this.Cancel_Button.TabIndex = 17;
			this.Cancel_Button.Text = "キャンセル";
			this.Cancel_Button.UseVisualStyleBackColor = true;
			// 
			// ScheSettingForm
			// 
			this.AcceptButton = this.OK_Button;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(352, 275);
			this.Controls.Add(this.Title_Label);
			this.Controls.Add(this.Title_textBox);
			this.Controls.Add(this.TV_radioButton);
			this.Controls.Add(this.RD_radioButton);
			this.Controls.Add(this.Chn_Label);
			this.Controls.Add(this.Chn_comboBox);
			this.Controls.Add(this.Start_Label);
			this.Controls.Add(this.StartDate_dateTimePicker);
			this.Controls.Add(this.StartTime_dateTimePicker);
			this.Controls.Add(this.Duration_Label);
			this.Controls.Add(this.Duration_numericUpDown);
			this.Controls.Add(this.Min_Label);
			this.Controls.Add(this.Freq_panel);
			this.Controls.Add(this.Power_Label);
			this.Controls.Add(this.Power_comboBox);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.Cancel_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScheSettingForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = MainApp.Text_Sche_EPG_Add_Once;
			this.Load += new System.EventHandler(this.ScheSettingForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.Duration_numericUpDown)).EndInit();
			this.Freq_panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
