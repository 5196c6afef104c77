/*
 * Modal notice that MainApp.AskCancelRecordPlaybackVerification shows when a schedule falls due
 * while the viewer is recording or playing back. It counts down the seconds given to the
 * constructor; OK, or the end of the countdown, sets CancelNow so that the caller stops the
 * current recording or playback and prepares the scheduled one, while キャンセル stops the
 * countdown and keeps what is running.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syriren
{
	/// <summary>
	/// The constructor only stores the count; the caller must call Init before ShowDialog, or the
	/// label stays empty and the timer never starts, so the dialog waits for a button.
	/// </summary>
	public class ScheDueNoticeForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label Notice_Label;
		private System.Windows.Forms.Label Count_Label;
		private System.Windows.Forms.Button OK_Button;
		private System.Windows.Forms.Button Cancel_Button;
		private System.Windows.Forms.Timer Timer_Countdown;

		/// <summary>
		/// Seconds left; the countdown ends when it reaches 0.
		/// </summary>
		private int m_iCountSec;
		/// <summary>
		/// True only after OK or the end of the countdown; Init and キャンセル leave it false, so the
		/// caller reads it after ShowDialog returns.
		/// </summary>
		private bool m_bCancelNow;

		public bool CancelNow
		{
			get { return m_bCancelNow; }
		}

		public ScheDueNoticeForm(int iCountSec)
		{
			m_iCountSec = iCountSec;
			InitializeComponent();
		}

		/// <summary>
		/// Shows the full count and starts the one-second countdown.
		/// </summary>
		public void Init()
		{
			m_bCancelNow = false;
			Count_Label.Text = string.Format("あと {0} 秒で現在の録画/録音または再生を停止します。", m_iCountSec);
			Timer_Countdown.Enabled = true;
		}

		private void Timer_Countdown_Tick(object sender, System.EventArgs e)
		{
			// Decrements before redrawing, so the label shows the seconds still left. With 30
			// seconds the label runs from 29 down to 0, and the dialog closes on the thirtieth
			// tick. A count of 0 still waits one tick and shows -1.
			m_iCountSec--;
			Count_Label.Text = string.Format("あと {0} 秒で現在の録画/録音または再生を停止します。", m_iCountSec);
			if(m_iCountSec <= 0)
			{
				Timer_Countdown.Enabled = false;
				m_bCancelNow = true;
				// Setting DialogResult closes the modal dialog, with the same result as pressing
				// OK.
				this.DialogResult = DialogResult.OK;
			}
		}

		private void OK_Button_Click(object sender, System.EventArgs e)
		{
			Timer_Countdown.Enabled = false;
			m_bCancelNow = true;
			this.DialogResult = DialogResult.OK;
		}

		private void Cancel_Button_Click(object sender, System.EventArgs e)
		{
			// The timer is stopped first, so a later tick cannot turn the choice into a stop.
			Timer_Countdown.Enabled = false;
			m_bCancelNow = false;
			this.DialogResult = DialogResult.Cancel;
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
		/// The Enter and Esc keys run the OK and キャンセル handlers through AcceptButton and
		/// CancelButton. TopMost keeps the notice above the viewer window.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Notice_Label = new System.Windows.Forms.Label();
			this.Count_Label = new System.Windows.Forms.Label();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.Timer_Countdown = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// Notice_Label
			// 
			this.Notice_Label.Location = new System.Drawing.Point(12, 12);
			this.Notice_Label.Name = "Notice_Label";
			this.Notice_Label.Size = new System.Drawing.Size(336, 40);
			this.Notice_Label.TabIndex = 0;
			this.Notice_Label.Text = "まもなく予約録画/録音が開始されます。\n現在の録画/録音または再生を停止しますか？";
			// 
			// Count_Label
			// 
			this.Count_Label.Location = new System.Drawing.Point(12, 56);
			this.Count_Label.Name = "Count_Label";
			this.Count_Label.Size = new System.Drawing.Size(336, 20);
			this.Count_Label.TabIndex = 1;
			// 
			// OK_Button
			// 
			this.OK_Button.Location = new System.Drawing.Point(192, 84);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.Size = new System.Drawing.Size(75, 23);
			this.OK_Button.TabIndex = 2;
			this.OK_Button.Text = MainApp.Text_OK;
			this.OK_Button.UseVisualStyleBackColor = true;
			this.OK_Button.Click += new System.EventHandler(this.OK_Button_Click);
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.Location = new System.Drawing.Point(273, 84);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(75, 23);
			this.Cancel_Button.TabIndex = 3;
			this.Cancel_Button.Text = "キャンセル";
			this.Cancel_Button.UseVisualStyleBackColor = true;
			this.Cancel_Button.Click += new System.EventHandler(this.Cancel_Button_Click);
			// 
			// Timer_Countdown
			// 
			this.Timer_Countdown.Interval = 1000;
			this.Timer_Countdown.Tick += new System.EventHandler(this.Timer_Countdown_Tick);
			// 
			// ScheDueNoticeForm
			// 
			this.AcceptButton = this.OK_Button;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(360, 119);
			this.Controls.Add(this.Notice_Label);
			this.Controls.Add(this.Count_Label);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.Cancel_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScheDueNoticeForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "予約録画/録音";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
