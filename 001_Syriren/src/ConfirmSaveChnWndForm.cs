/*
 * Asks, at the end of a channel scan that found channels, whether the result is to replace the
 * current channel list. SettingWndForm.ProcessScanResult saves the result only when ShowDialog
 * returns OK. The form opens centred over the settings window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syriren
{
	public class ConfirmSaveChnWndForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label Confirm_Label;
		private System.Windows.Forms.Button OK_Button;
		private System.Windows.Forms.Button Cancel_Button;

		/// <summary>
		/// Settings window that runs the scan; only its position and size are used.
		/// </summary>
		private SettingWndForm m_Parent;

		public ConfirmSaveChnWndForm(SettingWndForm Parent)
		{
			m_Parent = Parent;
			InitializeComponent();
		}

		private void ConfirmSaveChnWndForm_Load(object sender, System.EventArgs e)
		{
			this.Location = new Point(m_Parent.Location.X + m_Parent.Width/2 - this.Width/2,
				m_Parent.Location.Y + m_Parent.Height/2 - this.Height/2);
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

		private void InitializeComponent()
		{
			this.Confirm_Label = new System.Windows.Forms.Label();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// Confirm_Label
			// 
			this.Confirm_Label.Location = new System.Drawing.Point(12, 12);
			this.Confirm_Label.Name = "Confirm_Label";
			this.Confirm_Label.Size = new System.Drawing.Size(276, 48);
			this.Confirm_Label.TabIndex = 0;
			this.Confirm_Label.Text = "受信できるチャンネルが検出されました。\n\n現在のチャンネルリストを置き換えて保存しますか？";
			// 
			// OK_Button
			// 
			this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK_Button.Location = new System.Drawing.Point(132, 68);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.Size = new System.Drawing.Size(75, 23);
			this.OK_Button.TabIndex = 1;
			this.OK_Button.Text = MainApp.Text_OK;
			this.OK_Button.UseVisualStyleBackColor = true;
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(213, 68);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(75, 23);
			this.Cancel_Button.TabIndex = 2;
			this.Cancel_Button.Text = "キャンセル";
			this.Cancel_Button.UseVisualStyleBackColor = true;
			// 
			// ConfirmSaveChnWndForm
			// 
			this.AcceptButton = this.OK_Button;
			this.CancelButton = this.Cancel_Button;
			this.ClientSize = new System.Drawing.Size(300, 103);
			this.Controls.Add(this.Confirm_Label);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.Cancel_Button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmSaveChnWndForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = MainApp.Text_ScanTitle;
			this.Load += new System.EventHandler(this.ConfirmSaveChnWndForm_Load);
			this.ResumeLayout(false);
		}
	}
}
