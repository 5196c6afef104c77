namespace DataPanel
{
    partial class DataPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.DataAreaBasePanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.DataBodyBasePanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.DataArea_Data = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.DummyPanel = new System.Windows.Forms.Panel();
            this.DataArea_Record = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.DataArea_TV = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.WaitProgressBar = new System.Windows.Forms.ProgressBar();
            this.WaitMsgLabel = new System.Windows.Forms.Label();
            this.NavigationPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.NavigationPanel_Reload = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.NavigationPanel_Navi = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.NaviBtn_PictureBox = new System.Windows.Forms.PictureBox();
            this.TabPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.CancelWaitButton = new System.Windows.Forms.Button();
            this.DataAreaBasePanel.SuspendLayout();
            this.DataBodyBasePanel.SuspendLayout();
            this.DataArea_Data.SuspendLayout();
            this.DataArea_TV.SuspendLayout();
            this.NavigationPanel.SuspendLayout();
            this.NavigationPanel_Navi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NaviBtn_PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // DataAreaBasePanel
            // 
            this.DataAreaBasePanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.DataAreaBasePanel.Controls.Add(this.DataBodyBasePanel);
            this.DataAreaBasePanel.Controls.Add(this.NavigationPanel);
            this.DataAreaBasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataAreaBasePanel.Location = new System.Drawing.Point(25, 0);
            this.DataAreaBasePanel.Name = "DataAreaBasePanel";
            this.DataAreaBasePanel.Size = new System.Drawing.Size(181, 425);
            this.DataAreaBasePanel.TabIndex = 1;
            // 
            // DataBodyBasePanel
            // 
            this.DataBodyBasePanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.DataBodyBasePanel.Controls.Add(this.DataArea_Data);
            this.DataBodyBasePanel.Controls.Add(this.DataArea_Record);
            this.DataBodyBasePanel.Controls.Add(this.DataArea_TV);
            this.DataBodyBasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataBodyBasePanel.Location = new System.Drawing.Point(0, 0);
            this.DataBodyBasePanel.Name = "DataBodyBasePanel";
            this.DataBodyBasePanel.Size = new System.Drawing.Size(181, 357);
            this.DataBodyBasePanel.TabIndex = 1;
            // 
            // DataArea_Data
            // 
            this.DataArea_Data.AutoScroll = true;
            this.DataArea_Data.BackColor = System.Drawing.Color.Transparent;
            this.DataArea_Data.Controls.Add(this.DummyPanel);
            this.DataArea_Data.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataArea_Data.Location = new System.Drawing.Point(0, 0);
            this.DataArea_Data.MaximumSize = new System.Drawing.Size(500, 1000);
            this.DataArea_Data.Name = "DataArea_Data";
            this.DataArea_Data.Size = new System.Drawing.Size(181, 357);
            this.DataArea_Data.TabIndex = 2;
            // 
            // DummyPanel
            // 
            this.DummyPanel.Location = new System.Drawing.Point(0, 478);
            this.DummyPanel.Name = "DummyPanel";
            this.DummyPanel.Size = new System.Drawing.Size(240, 1);
            this.DummyPanel.TabIndex = 0;
            // 
            // DataArea_Record
            // 
            this.DataArea_Record.AutoScroll = true;
            this.DataArea_Record.BackColor = System.Drawing.Color.Transparent;
            this.DataArea_Record.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataArea_Record.Location = new System.Drawing.Point(0, 0);
            this.DataArea_Record.Name = "DataArea_Record";
            this.DataArea_Record.Size = new System.Drawing.Size(181, 357);
            this.DataArea_Record.TabIndex = 1;
            // 
            // DataArea_TV
            // 
            this.DataArea_TV.AutoScroll = true;
            this.DataArea_TV.BackColor = System.Drawing.Color.Transparent;
            this.DataArea_TV.Controls.Add(this.CancelWaitButton);
            this.DataArea_TV.Controls.Add(this.WaitProgressBar);
            this.DataArea_TV.Controls.Add(this.WaitMsgLabel);
            this.DataArea_TV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataArea_TV.Location = new System.Drawing.Point(0, 0);
            this.DataArea_TV.Name = "DataArea_TV";
            this.DataArea_TV.Size = new System.Drawing.Size(181, 357);
            this.DataArea_TV.TabIndex = 0;
            // 
            // WaitProgressBar
            // 
            this.WaitProgressBar.Location = new System.Drawing.Point(33, 67);
            this.WaitProgressBar.Name = "WaitProgressBar";
            this.WaitProgressBar.Size = new System.Drawing.Size(100, 10);
            this.WaitProgressBar.Minimum = 0;
            this.WaitProgressBar.Maximum = 100;
            this.WaitProgressBar.Step = 1;
            this.WaitProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
            this.WaitProgressBar.TabIndex = 2;
            this.WaitProgressBar.Visible = false;
            // 
            // WaitMsgLabel
            // 
            this.WaitMsgLabel.AutoSize = true;
            this.WaitMsgLabel.Location = new System.Drawing.Point(33, 50);
            this.WaitMsgLabel.Name = "WaitMsgLabel";
            this.WaitMsgLabel.Size = new System.Drawing.Size(89, 13);
            this.WaitMsgLabel.TabIndex = 1;
            this.WaitMsgLabel.Text = "読み込み中。。。";
            this.WaitMsgLabel.Visible = false;
            // 
            // NavigationPanel
            // 
            this.NavigationPanel.Controls.Add(this.NavigationPanel_Reload);
            this.NavigationPanel.Controls.Add(this.NavigationPanel_Navi);
            this.NavigationPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.NavigationPanel.Location = new System.Drawing.Point(0, 357);
            this.NavigationPanel.Name = "NavigationPanel";
            this.NavigationPanel.Size = new System.Drawing.Size(181, 68);
            this.NavigationPanel.TabIndex = 0;
            // 
            // NavigationPanel_Reload
            // 
            this.NavigationPanel_Reload.BackColor = System.Drawing.Color.Transparent;
            this.NavigationPanel_Reload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NavigationPanel_Reload.Location = new System.Drawing.Point(0, 0);
            this.NavigationPanel_Reload.Name = "NavigationPanel_Reload";
            this.NavigationPanel_Reload.Size = new System.Drawing.Size(181, 68);
            this.NavigationPanel_Reload.TabIndex = 1;
            // 
            // NavigationPanel_Navi
            // 
            this.NavigationPanel_Navi.BackColor = System.Drawing.Color.Transparent;
            this.NavigationPanel_Navi.Controls.Add(this.NaviBtn_PictureBox);
            this.NavigationPanel_Navi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NavigationPanel_Navi.Location = new System.Drawing.Point(0, 0);
            this.NavigationPanel_Navi.Name = "NavigationPanel_Navi";
            this.NavigationPanel_Navi.Size = new System.Drawing.Size(181, 68);
            this.NavigationPanel_Navi.TabIndex = 0;
            // 
            // NaviBtn_PictureBox
            // 
            this.NaviBtn_PictureBox.Location = new System.Drawing.Point(33, 15);
            this.NaviBtn_PictureBox.Name = "NaviBtn_PictureBox";
            this.NaviBtn_PictureBox.Size = new System.Drawing.Size(66, 39);
            this.NaviBtn_PictureBox.TabIndex = 0;
            this.NaviBtn_PictureBox.TabStop = false;
            this.NaviBtn_PictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.NaviBtn_PictureBox_MouseDown);
            this.NaviBtn_PictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.NaviBtn_PictureBox_MouseUp);
            // 
            // TabPanel
            // 
            this.TabPanel.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.TabPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.TabPanel.Location = new System.Drawing.Point(0, 0);
            this.TabPanel.Name = "TabPanel";
            this.TabPanel.Size = new System.Drawing.Size(25, 425);
            this.TabPanel.TabIndex = 0;
            // 
            // CancelWaitButton
            // 
            this.CancelWaitButton.AutoSize = true;     // grows to the font's height: Mono draws no text in a 20 px button with a tall CJK font
            this.CancelWaitButton.Location = new System.Drawing.Point(47, 83);
            this.CancelWaitButton.Name = "CancelWaitButton";
            this.CancelWaitButton.Size = new System.Drawing.Size(75, 20);
            this.CancelWaitButton.TabIndex = 1;
            this.CancelWaitButton.Text = "キャンセル";
            this.CancelWaitButton.UseVisualStyleBackColor = true;
            this.CancelWaitButton.Click += new System.EventHandler(this.CancelWaitButton_Click);
            // 
            // DataPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DataAreaBasePanel);
            this.Controls.Add(this.TabPanel);
            this.Name = "DataPanel";
            this.Size = new System.Drawing.Size(206, 425);
            this.DataAreaBasePanel.ResumeLayout(false);
            this.DataBodyBasePanel.ResumeLayout(false);
            this.DataArea_Data.ResumeLayout(false);
            this.DataArea_TV.ResumeLayout(false);
            this.DataArea_TV.PerformLayout();
            this.NavigationPanel.ResumeLayout(false);
            this.NavigationPanel_Navi.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.NaviBtn_PictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DoubleBufferedPanel.DoubleBufferedPanel TabPanel;
        private DoubleBufferedPanel.DoubleBufferedPanel DataAreaBasePanel;
        private DoubleBufferedPanel.DoubleBufferedPanel DataBodyBasePanel;
        private DoubleBufferedPanel.DoubleBufferedPanel NavigationPanel;
        private DoubleBufferedPanel.DoubleBufferedPanel NavigationPanel_Navi;
        private DoubleBufferedPanel.DoubleBufferedPanel NavigationPanel_Reload;
        private DoubleBufferedPanel.DoubleBufferedPanel DataArea_TV;
        private DoubleBufferedPanel.DoubleBufferedPanel DataArea_Data;
        private DoubleBufferedPanel.DoubleBufferedPanel DataArea_Record;
        private System.Windows.Forms.PictureBox NaviBtn_PictureBox;
        private System.Windows.Forms.Panel DummyPanel;
        private System.Windows.Forms.Label WaitMsgLabel;
        private System.Windows.Forms.ProgressBar WaitProgressBar;
        private System.Windows.Forms.Button CancelWaitButton;
    }
}
