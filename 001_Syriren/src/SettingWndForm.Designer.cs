namespace Syriren
{
    partial class SettingWndForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を、破棄しない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingWndForm));
            this.TitlePanel = new System.Windows.Forms.Panel();
            this.TitlePanel_Center = new System.Windows.Forms.Panel();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.TitlePanel_Right = new System.Windows.Forms.Panel();
            this.TitlePanel_Left = new System.Windows.Forms.Panel();
            this.BodyPanelBase = new System.Windows.Forms.Panel();
            this.BodyPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.SettingTabControl = new System.Windows.Forms.TabControl();
            this.ChannelTabPage = new System.Windows.Forms.TabPage();
            this.tabControl_Src = new System.Windows.Forms.TabControl();
            this.tabPage_TV = new System.Windows.Forms.TabPage();
            this.ManualTuneChn_button = new System.Windows.Forms.Button();
            this.ManualAddChn_button = new System.Windows.Forms.Button();
            this.ManualChn_comboBox = new System.Windows.Forms.ComboBox();
            this.Channel_Label = new System.Windows.Forms.Label();
            this.CNLevel_groupBox = new System.Windows.Forms.GroupBox();
            this.CNLevel_Label = new System.Windows.Forms.Label();
            this.CNLeveldB_Label = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ManageChnListButton = new System.Windows.Forms.Button();
            this.ChnListComboBox = new System.Windows.Forms.ComboBox();
            this.CurrScanChnLabel = new System.Windows.Forms.Label();
            this.ChnListTable = new XPTable.Models.Table();
            this.ScanProgressBar = new System.Windows.Forms.ProgressBar();
            this.ScanButton = new System.Windows.Forms.Button();
            this.Scan_Label = new System.Windows.Forms.Label();
            this.tabPage_Radio = new System.Windows.Forms.TabPage();
            this.CNLevel_groupBox_RD = new System.Windows.Forms.GroupBox();
            this.CNLevel_Label_RD = new System.Windows.Forms.Label();
            this.CNLeveldB_Label_RD = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.ManageChnListButton_RD = new System.Windows.Forms.Button();
            this.ChnListComboBox_RD = new System.Windows.Forms.ComboBox();
            this.CurrScanChnLabel_RD = new System.Windows.Forms.Label();
            this.ChnListTable_RD = new XPTable.Models.Table();
            this.ScanProgressBar_RD = new System.Windows.Forms.ProgressBar();
            this.ScanButton_RD = new System.Windows.Forms.Button();
            this.Scan_Label_RD = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ChangeSaveLocButton = new System.Windows.Forms.Button();
            this.ChangeSaveLocLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.VersionTabPage = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.RegLinkLabel = new System.Windows.Forms.LinkLabel();
            this.CompanyLinkLabel = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.label_version = new System.Windows.Forms.Label();
            this.label_ProductName = new System.Windows.Forms.Label();
            this.BodyPanelTab = new System.Windows.Forms.Panel();
            this.StatusPanel = new System.Windows.Forms.Panel();
            this.StatusPanel_Center = new System.Windows.Forms.Panel();
            this.StatusPanel_Right = new System.Windows.Forms.Panel();
            this.StatusPanel_Left = new System.Windows.Forms.Panel();
            this.ScanTVTimer = new System.Windows.Forms.Timer(this.components);
            this.RecFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.DelayUpdateTVPITimer = new System.Windows.Forms.Timer(this.components);
            this.UpdateSignalLevelTimer = new System.Windows.Forms.Timer(this.components);
            this.ScanRDTimer = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker_CNLevel = new System.ComponentModel.BackgroundWorker();
            this.TitlePanel.SuspendLayout();
            this.TitlePanel_Center.SuspendLayout();
            this.BodyPanelBase.SuspendLayout();
            this.BodyPanel.SuspendLayout();
            this.SettingTabControl.SuspendLayout();
            this.ChannelTabPage.SuspendLayout();
            this.tabControl_Src.SuspendLayout();
            this.tabPage_TV.SuspendLayout();
            this.CNLevel_groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChnListTable)).BeginInit();
            this.tabPage_Radio.SuspendLayout();
            this.CNLevel_groupBox_RD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChnListTable_RD)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.VersionTabPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            this.TitlePanel.Size = new System.Drawing.Size(341, 22);
            this.TitlePanel.TabIndex = 0;
            // 
            // TitlePanel_Center
            // 
            this.TitlePanel_Center.Controls.Add(this.TitleLabel);
            this.TitlePanel_Center.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TitlePanel_Center.Location = new System.Drawing.Point(15, 0);
            this.TitlePanel_Center.Name = "TitlePanel_Center";
            this.TitlePanel_Center.Size = new System.Drawing.Size(311, 22);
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
            this.TitleLabel.Size = new System.Drawing.Size(42, 16);
            this.TitleLabel.TabIndex = 0;
            this.TitleLabel.Text = "設定";
            this.TitleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitleLabel_MouseDown);
            this.TitleLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TitleLabel_MouseMove);
            // 
            // TitlePanel_Right
            // 
            this.TitlePanel_Right.BackColor = System.Drawing.Color.Transparent;
            this.TitlePanel_Right.Dock = System.Windows.Forms.DockStyle.Right;
            this.TitlePanel_Right.Location = new System.Drawing.Point(326, 0);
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
            this.BodyPanelBase.Size = new System.Drawing.Size(341, 437);
            this.BodyPanelBase.TabIndex = 1;
            // 
            // BodyPanel
            // 
            this.BodyPanel.AutoScroll = true;
            this.BodyPanel.BackColor = System.Drawing.SystemColors.Control;
            this.BodyPanel.Controls.Add(this.SettingTabControl);
            this.BodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BodyPanel.Location = new System.Drawing.Point(1, 1);
            this.BodyPanel.Name = "BodyPanel";
            this.BodyPanel.Size = new System.Drawing.Size(339, 435);
            this.BodyPanel.TabIndex = 0;
            // 
            // SettingTabControl
            // 
            this.SettingTabControl.Controls.Add(this.ChannelTabPage);
            this.SettingTabControl.Controls.Add(this.VersionTabPage);
            this.SettingTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SettingTabControl.Location = new System.Drawing.Point(0, 0);
            this.SettingTabControl.Multiline = true;
            this.SettingTabControl.Name = "SettingTabControl";
            this.SettingTabControl.Padding = new System.Drawing.Point(5, 5);
            this.SettingTabControl.SelectedIndex = 0;
            this.SettingTabControl.Size = new System.Drawing.Size(339, 435);
            this.SettingTabControl.TabIndex = 0;
            // 
            // ChannelTabPage
            // 
            this.ChannelTabPage.Controls.Add(this.tabControl_Src);
            this.ChannelTabPage.Controls.Add(this.groupBox3);
            this.ChannelTabPage.Location = new System.Drawing.Point(4, 25);
            this.ChannelTabPage.Name = "ChannelTabPage";
            this.ChannelTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.ChannelTabPage.Size = new System.Drawing.Size(331, 406);
            this.ChannelTabPage.TabIndex = 0;
            this.ChannelTabPage.Text = "テレビ";
            this.ChannelTabPage.UseVisualStyleBackColor = true;
            // 
            // tabControl_Src
            // 
            this.tabControl_Src.Controls.Add(this.tabPage_TV);
            this.tabControl_Src.Controls.Add(this.tabPage_Radio);
            this.tabControl_Src.Location = new System.Drawing.Point(6, 62);
            this.tabControl_Src.Name = "tabControl_Src";
            this.tabControl_Src.SelectedIndex = 0;
            this.tabControl_Src.Size = new System.Drawing.Size(318, 329);
            this.tabControl_Src.TabIndex = 4;
            // 
            // tabPage_TV
            // 
            this.tabPage_TV.Controls.Add(this.ManualTuneChn_button);
            this.tabPage_TV.Controls.Add(this.ManualAddChn_button);
            this.tabPage_TV.Controls.Add(this.ManualChn_comboBox);
            this.tabPage_TV.Controls.Add(this.Channel_Label);
            this.tabPage_TV.Controls.Add(this.CNLevel_groupBox);
            this.tabPage_TV.Controls.Add(this.label3);
            this.tabPage_TV.Controls.Add(this.ManageChnListButton);
            this.tabPage_TV.Controls.Add(this.ChnListComboBox);
            this.tabPage_TV.Controls.Add(this.CurrScanChnLabel);
            this.tabPage_TV.Controls.Add(this.ChnListTable);
            this.tabPage_TV.Controls.Add(this.ScanProgressBar);
            this.tabPage_TV.Controls.Add(this.ScanButton);
            this.tabPage_TV.Controls.Add(this.Scan_Label);
            this.tabPage_TV.Location = new System.Drawing.Point(4, 21);
            this.tabPage_TV.Name = "tabPage_TV";
            this.tabPage_TV.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_TV.Size = new System.Drawing.Size(310, 304);
            this.tabPage_TV.TabIndex = 0;
            this.tabPage_TV.Text = "テレビ";
            this.tabPage_TV.UseVisualStyleBackColor = true;
            // 
            // ManualTuneChn_button
            // 
            this.ManualTuneChn_button.Location = new System.Drawing.Point(112, 275);
            this.ManualTuneChn_button.Name = "ManualTuneChn_button";
            this.ManualTuneChn_button.Size = new System.Drawing.Size(62, 21);
            this.ManualTuneChn_button.TabIndex = 28;
            this.ManualTuneChn_button.Text = "プレビュー";
            this.ManualTuneChn_button.UseVisualStyleBackColor = true;
            this.ManualTuneChn_button.Click += new System.EventHandler(this.ManualTuneChn_Click);
            // 
            // ManualAddChn_button
            // 
            this.ManualAddChn_button.Enabled = false;
            this.ManualAddChn_button.Location = new System.Drawing.Point(176, 275);
            this.ManualAddChn_button.Name = "ManualAddChn_button";
            this.ManualAddChn_button.Size = new System.Drawing.Size(48, 21);
            this.ManualAddChn_button.TabIndex = 29;
            this.ManualAddChn_button.Text = "追加";
            this.ManualAddChn_button.UseVisualStyleBackColor = true;
            this.ManualAddChn_button.Click += new System.EventHandler(this.ManualAddChn_Click);
            // 
            // ManualChn_comboBox
            // 
            this.ManualChn_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ManualChn_comboBox.FormattingEnabled = true;
            this.ManualChn_comboBox.Location = new System.Drawing.Point(61, 276);
            this.ManualChn_comboBox.Name = "ManualChn_comboBox";
            this.ManualChn_comboBox.Size = new System.Drawing.Size(48, 20);
            this.ManualChn_comboBox.TabIndex = 27;
            // 
            // Channel_Label
            // 
            this.Channel_Label.AutoSize = true;
            this.Channel_Label.Location = new System.Drawing.Point(9, 279);
            this.Channel_Label.Name = "Channel_Label";
            this.Channel_Label.Size = new System.Drawing.Size(51, 12);
            this.Channel_Label.TabIndex = 36;
            this.Channel_Label.Text = "チャンネル";
            // 
            // CNLevel_groupBox
            // 
            this.CNLevel_groupBox.Controls.Add(this.CNLevel_Label);
            this.CNLevel_groupBox.Controls.Add(this.CNLeveldB_Label);
            this.CNLevel_groupBox.Location = new System.Drawing.Point(229, 240);
            this.CNLevel_groupBox.Name = "CNLevel_groupBox";
            this.CNLevel_groupBox.Size = new System.Drawing.Size(76, 56);
            this.CNLevel_groupBox.TabIndex = 35;
            this.CNLevel_groupBox.TabStop = false;
            this.CNLevel_groupBox.Text = "信号レベル";
            // 
            // CNLevel_Label
            // 
            this.CNLevel_Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CNLevel_Label.Location = new System.Drawing.Point(10, 21);
            this.CNLevel_Label.Name = "CNLevel_Label";
            this.CNLevel_Label.Size = new System.Drawing.Size(28, 21);
            this.CNLevel_Label.TabIndex = 18;
            this.CNLevel_Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CNLeveldB_Label
            // 
            this.CNLeveldB_Label.AutoSize = true;
            this.CNLeveldB_Label.Location = new System.Drawing.Point(44, 27);
            this.CNLeveldB_Label.Name = "CNLeveldB_Label";
            this.CNLeveldB_Label.Size = new System.Drawing.Size(19, 12);
            this.CNLeveldB_Label.TabIndex = 19;
            this.CNLeveldB_Label.Text = "dB";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 12);
            this.label3.TabIndex = 34;
            this.label3.Text = "プロファイル";
            // 
            // ManageChnListButton
            // 
            this.ManageChnListButton.Location = new System.Drawing.Point(257, 7);
            this.ManageChnListButton.Name = "ManageChnListButton";
            this.ManageChnListButton.Size = new System.Drawing.Size(48, 21);
            this.ManageChnListButton.TabIndex = 25;
            this.ManageChnListButton.Text = "管理";
            this.ManageChnListButton.UseVisualStyleBackColor = true;
            this.ManageChnListButton.Click += new System.EventHandler(this.ManageChnListButton_Click);
            // 
            // ChnListComboBox
            // 
            this.ChnListComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChnListComboBox.FormattingEnabled = true;
            this.ChnListComboBox.Location = new System.Drawing.Point(69, 7);
            this.ChnListComboBox.Name = "ChnListComboBox";
            this.ChnListComboBox.Size = new System.Drawing.Size(181, 20);
            this.ChnListComboBox.TabIndex = 24;
            this.ChnListComboBox.SelectedIndexChanged += new System.EventHandler(this.ChnListComboBox_SelectedIndexChanged);
            // 
            // CurrScanChnLabel
            // 
            this.CurrScanChnLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CurrScanChnLabel.Location = new System.Drawing.Point(112, 246);
            this.CurrScanChnLabel.Name = "CurrScanChnLabel";
            this.CurrScanChnLabel.Size = new System.Drawing.Size(21, 21);
            this.CurrScanChnLabel.TabIndex = 33;
            this.CurrScanChnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ChnListTable
            // 
            this.ChnListTable.Location = new System.Drawing.Point(5, 33);
            this.ChnListTable.Name = "ChnListTable";
            this.ChnListTable.NoItemsText = "";
            this.ChnListTable.Size = new System.Drawing.Size(300, 203);
            this.ChnListTable.TabIndex = 31;
            this.ChnListTable.TabStop = false;
            this.ChnListTable.Text = "ChnListTable";
            // 
            // ScanProgressBar
            // 
            this.ScanProgressBar.Location = new System.Drawing.Point(137, 246);
            this.ScanProgressBar.Name = "ScanProgressBar";
            this.ScanProgressBar.Size = new System.Drawing.Size(87, 21);
            this.ScanProgressBar.TabIndex = 30;
            // 
            // ScanButton
            // 
            this.ScanButton.Location = new System.Drawing.Point(61, 246);
            this.ScanButton.Name = "ScanButton";
            this.ScanButton.Size = new System.Drawing.Size(48, 21);
            this.ScanButton.TabIndex = 26;
            this.ScanButton.Text = "開始";
            this.ScanButton.UseVisualStyleBackColor = true;
            this.ScanButton.Click += new System.EventHandler(this.ScanButton_Click);
            // 
            // Scan_Label
            // 
            this.Scan_Label.AutoSize = true;
            this.Scan_Label.Location = new System.Drawing.Point(9, 250);
            this.Scan_Label.Name = "Scan_Label";
            this.Scan_Label.Size = new System.Drawing.Size(41, 12);
            this.Scan_Label.TabIndex = 23;
            this.Scan_Label.Text = "スキャン";
            // 
            // tabPage_Radio
            // 
            this.tabPage_Radio.Controls.Add(this.CNLevel_groupBox_RD);
            this.tabPage_Radio.Controls.Add(this.label8);
            this.tabPage_Radio.Controls.Add(this.ManageChnListButton_RD);
            this.tabPage_Radio.Controls.Add(this.ChnListComboBox_RD);
            this.tabPage_Radio.Controls.Add(this.CurrScanChnLabel_RD);
            this.tabPage_Radio.Controls.Add(this.ChnListTable_RD);
            this.tabPage_Radio.Controls.Add(this.ScanProgressBar_RD);
            this.tabPage_Radio.Controls.Add(this.ScanButton_RD);
            this.tabPage_Radio.Controls.Add(this.Scan_Label_RD);
            this.tabPage_Radio.Location = new System.Drawing.Point(4, 21);
            this.tabPage_Radio.Name = "tabPage_Radio";
            this.tabPage_Radio.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Radio.Size = new System.Drawing.Size(310, 304);
            this.tabPage_Radio.TabIndex = 1;
            this.tabPage_Radio.Text = "ラジオ";
            this.tabPage_Radio.UseVisualStyleBackColor = true;
            // 
            // CNLevel_groupBox_RD
            // 
            this.CNLevel_groupBox_RD.Controls.Add(this.CNLevel_Label_RD);
            this.CNLevel_groupBox_RD.Controls.Add(this.CNLeveldB_Label_RD);
            this.CNLevel_groupBox_RD.Location = new System.Drawing.Point(232, 240);
            this.CNLevel_groupBox_RD.Name = "CNLevel_groupBox_RD";
            this.CNLevel_groupBox_RD.Size = new System.Drawing.Size(72, 56);
            this.CNLevel_groupBox_RD.TabIndex = 44;
            this.CNLevel_groupBox_RD.TabStop = false;
            this.CNLevel_groupBox_RD.Text = "信号レベル";
            // 
            // CNLevel_Label_RD
            // 
            this.CNLevel_Label_RD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CNLevel_Label_RD.Location = new System.Drawing.Point(10, 21);
            this.CNLevel_Label_RD.Name = "CNLevel_Label_RD";
            this.CNLevel_Label_RD.Size = new System.Drawing.Size(28, 21);
            this.CNLevel_Label_RD.TabIndex = 18;
            this.CNLevel_Label_RD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CNLeveldB_Label_RD
            // 
            this.CNLeveldB_Label_RD.AutoSize = true;
            this.CNLeveldB_Label_RD.Location = new System.Drawing.Point(44, 27);
            this.CNLeveldB_Label_RD.Name = "CNLeveldB_Label_RD";
            this.CNLeveldB_Label_RD.Size = new System.Drawing.Size(19, 12);
            this.CNLeveldB_Label_RD.TabIndex = 19;
            this.CNLeveldB_Label_RD.Text = "dB";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(9, 10);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 12);
            this.label8.TabIndex = 43;
            this.label8.Text = "プロファイル";
            // 
            // ManageChnListButton_RD
            // 
            this.ManageChnListButton_RD.Location = new System.Drawing.Point(257, 7);
            this.ManageChnListButton_RD.Name = "ManageChnListButton_RD";
            this.ManageChnListButton_RD.Size = new System.Drawing.Size(48, 21);
            this.ManageChnListButton_RD.TabIndex = 38;
            this.ManageChnListButton_RD.Text = "管理";
            this.ManageChnListButton_RD.UseVisualStyleBackColor = true;
            this.ManageChnListButton_RD.Click += new System.EventHandler(this.ManageChnListButton_RD_Click);
            // 
            // ChnListComboBox_RD
            // 
            this.ChnListComboBox_RD.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChnListComboBox_RD.FormattingEnabled = true;
            this.ChnListComboBox_RD.Location = new System.Drawing.Point(69, 7);
            this.ChnListComboBox_RD.Name = "ChnListComboBox_RD";
            this.ChnListComboBox_RD.Size = new System.Drawing.Size(181, 20);
            this.ChnListComboBox_RD.TabIndex = 37;
            this.ChnListComboBox_RD.SelectedIndexChanged += new System.EventHandler(this.ChnListComboBox_RD_SelectedIndexChanged);
            // 
            // CurrScanChnLabel_RD
            // 
            this.CurrScanChnLabel_RD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CurrScanChnLabel_RD.CausesValidation = false;
            this.CurrScanChnLabel_RD.Location = new System.Drawing.Point(63, 270);
            this.CurrScanChnLabel_RD.Name = "CurrScanChnLabel_RD";
            this.CurrScanChnLabel_RD.Size = new System.Drawing.Size(21, 21);
            this.CurrScanChnLabel_RD.TabIndex = 42;
            this.CurrScanChnLabel_RD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CurrScanChnLabel_RD.Visible = false;
            // 
            // ChnListTable_RD
            // 
            this.ChnListTable_RD.Location = new System.Drawing.Point(5, 33);
            this.ChnListTable_RD.Name = "ChnListTable_RD";
            this.ChnListTable_RD.NoItemsText = "";
            this.ChnListTable_RD.Size = new System.Drawing.Size(300, 203);
            this.ChnListTable_RD.TabIndex = 41;
            this.ChnListTable_RD.TabStop = false;
            this.ChnListTable_RD.Text = "ChnListTable";
            this.ChnListTable_RD.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ChnListTableRD_MouseDown);
            // 
            // ScanProgressBar_RD
            // 
            this.ScanProgressBar_RD.Location = new System.Drawing.Point(117, 246);
            this.ScanProgressBar_RD.Name = "ScanProgressBar_RD";
            this.ScanProgressBar_RD.Size = new System.Drawing.Size(109, 21);
            this.ScanProgressBar_RD.TabIndex = 40;
            // 
            // ScanButton_RD
            // 
            this.ScanButton_RD.Location = new System.Drawing.Point(63, 246);
            this.ScanButton_RD.Name = "ScanButton_RD";
            this.ScanButton_RD.Size = new System.Drawing.Size(48, 21);
            this.ScanButton_RD.TabIndex = 39;
            this.ScanButton_RD.Text = "開始";
            this.ScanButton_RD.UseVisualStyleBackColor = true;
            this.ScanButton_RD.Click += new System.EventHandler(this.ScanButton_RD_Click);
            // 
            // Scan_Label_RD
            // 
            this.Scan_Label_RD.AutoSize = true;
            this.Scan_Label_RD.Location = new System.Drawing.Point(9, 250);
            this.Scan_Label_RD.Name = "Scan_Label_RD";
            this.Scan_Label_RD.Size = new System.Drawing.Size(41, 12);
            this.Scan_Label_RD.TabIndex = 36;
            this.Scan_Label_RD.Text = "スキャン";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ChangeSaveLocButton);
            this.groupBox3.Controls.Add(this.ChangeSaveLocLabel);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Location = new System.Drawing.Point(7, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(317, 50);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "録画";
            // 
            // ChangeSaveLocButton
            // 
            this.ChangeSaveLocButton.Location = new System.Drawing.Point(260, 16);
            this.ChangeSaveLocButton.Name = "ChangeSaveLocButton";
            this.ChangeSaveLocButton.Size = new System.Drawing.Size(48, 21);
            this.ChangeSaveLocButton.TabIndex = 0;
            this.ChangeSaveLocButton.Text = "変更";
            this.ChangeSaveLocButton.UseVisualStyleBackColor = true;
            this.ChangeSaveLocButton.Click += new System.EventHandler(this.ChangeSaveLocButton_Click);
            // 
            // ChangeSaveLocLabel
            // 
            this.ChangeSaveLocLabel.AutoEllipsis = true;
            this.ChangeSaveLocLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChangeSaveLocLabel.Location = new System.Drawing.Point(65, 17);
            this.ChangeSaveLocLabel.MaximumSize = new System.Drawing.Size(1000, 19);
            this.ChangeSaveLocLabel.MinimumSize = new System.Drawing.Size(100, 19);
            this.ChangeSaveLocLabel.Name = "ChangeSaveLocLabel";
            this.ChangeSaveLocLabel.Size = new System.Drawing.Size(188, 19);
            this.ChangeSaveLocLabel.TabIndex = 10;
            this.ChangeSaveLocLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 20);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "保存場所";
            // 
            // VersionTabPage
            // 
            this.VersionTabPage.Controls.Add(this.groupBox1);
            this.VersionTabPage.Controls.Add(this.label_version);
            this.VersionTabPage.Controls.Add(this.label_ProductName);
            this.VersionTabPage.Location = new System.Drawing.Point(4, 25);
            this.VersionTabPage.Name = "VersionTabPage";
            this.VersionTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.VersionTabPage.Size = new System.Drawing.Size(331, 406);
            this.VersionTabPage.TabIndex = 1;
            this.VersionTabPage.Text = "バージョン";
            this.VersionTabPage.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.RegLinkLabel);
            this.groupBox1.Controls.Add(this.CompanyLinkLabel);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(53, 136);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(225, 126);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "DalbeLio ホームページ:";
            // 
            // RegLinkLabel
            // 
            this.RegLinkLabel.AutoSize = true;
            this.RegLinkLabel.Location = new System.Drawing.Point(29, 95);
            this.RegLinkLabel.Name = "RegLinkLabel";
            this.RegLinkLabel.Size = new System.Drawing.Size(174, 12);
            this.RegLinkLabel.TabIndex = 6;
            this.RegLinkLabel.TabStop = true;
            this.RegLinkLabel.Text = "www.vendor.example/registration";
            this.RegLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.RegLinkLabel_LinkClicked);
            // 
            // CompanyLinkLabel
            // 
            this.CompanyLinkLabel.AutoSize = true;
            this.CompanyLinkLabel.Location = new System.Drawing.Point(27, 34);
            this.CompanyLinkLabel.Name = "CompanyLinkLabel";
            this.CompanyLinkLabel.Size = new System.Drawing.Size(144, 12);
            this.CompanyLinkLabel.TabIndex = 3;
            this.CompanyLinkLabel.TabStop = true;
            this.CompanyLinkLabel.Text = "http://www.vendor.example";
            this.CompanyLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CompanyLinkLabel_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(29, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "ユーザー登録:";
            // 
            // label_version
            // 
            this.label_version.Location = new System.Drawing.Point(108, 102);
            this.label_version.Name = "label_version";
            this.label_version.Size = new System.Drawing.Size(115, 18);
            this.label_version.TabIndex = 2;
            this.label_version.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_ProductName
            // 
            this.label_ProductName.AutoSize = true;
            this.label_ProductName.Font = new System.Drawing.Font("Rockwell Extra Bold", 20.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ProductName.Location = new System.Drawing.Point(47, 45);
            this.label_ProductName.Name = "label_ProductName";
            this.label_ProductName.Size = new System.Drawing.Size(240, 32);
            this.label_ProductName.TabIndex = 0;
            this.label_ProductName.Text = "MonsterTV 1D";
            // 
            // BodyPanelTab
            // 
            this.BodyPanelTab.Dock = System.Windows.Forms.DockStyle.Left;
            this.BodyPanelTab.Location = new System.Drawing.Point(1, 1);
            this.BodyPanelTab.Name = "BodyPanelTab";
            this.BodyPanelTab.Size = new System.Drawing.Size(0, 435);
            this.BodyPanelTab.TabIndex = 2;
            // 
            // StatusPanel
            // 
            this.StatusPanel.BackColor = System.Drawing.SystemColors.Control;
            this.StatusPanel.Controls.Add(this.StatusPanel_Center);
            this.StatusPanel.Controls.Add(this.StatusPanel_Right);
            this.StatusPanel.Controls.Add(this.StatusPanel_Left);
            this.StatusPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusPanel.Location = new System.Drawing.Point(0, 459);
            this.StatusPanel.Name = "StatusPanel";
            this.StatusPanel.Size = new System.Drawing.Size(341, 24);
            this.StatusPanel.TabIndex = 2;
            // 
            // StatusPanel_Center
            // 
            this.StatusPanel_Center.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusPanel_Center.Location = new System.Drawing.Point(15, 0);
            this.StatusPanel_Center.Name = "StatusPanel_Center";
            this.StatusPanel_Center.Size = new System.Drawing.Size(311, 24);
            this.StatusPanel_Center.TabIndex = 2;
            // 
            // StatusPanel_Right
            // 
            this.StatusPanel_Right.BackColor = System.Drawing.Color.Transparent;
            this.StatusPanel_Right.Dock = System.Windows.Forms.DockStyle.Right;
            this.StatusPanel_Right.Location = new System.Drawing.Point(326, 0);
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
            // ScanTVTimer
            // 
            this.ScanTVTimer.Interval = 3000;
            this.ScanTVTimer.Tick += new System.EventHandler(this.ScanTVTimer_Tick);
            // 
            // DelayUpdateTVPITimer
            // 
            this.DelayUpdateTVPITimer.Interval = 500;
            this.DelayUpdateTVPITimer.Tick += new System.EventHandler(this.DelayUpdateTVPITimer_Tick);
            // 
            // UpdateSignalLevelTimer
            // 
            this.UpdateSignalLevelTimer.Enabled = true;
            this.UpdateSignalLevelTimer.Interval = 500;
            this.UpdateSignalLevelTimer.Tick += new System.EventHandler(this.UpdateSignalLevelTimer_Tick);
            // 
            // ScanRDTimer
            // 
            this.ScanRDTimer.Interval = 1000;
            this.ScanRDTimer.Tick += new System.EventHandler(this.ScanRDTimer_Tick);
            // 
            // backgroundWorker_CNLevel
            // 
            this.backgroundWorker_CNLevel.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_CNLevel_DoWork);
            // 
            // SettingWndForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(341, 483);
            this.Controls.Add(this.BodyPanelBase);
            this.Controls.Add(this.StatusPanel);
            this.Controls.Add(this.TitlePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingWndForm";
            this.Text = "設定";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SettingWndForm_FormClosed);
            this.Shown += new System.EventHandler(this.SettingWndForm_Shown);
            this.Load += new System.EventHandler(this.SettingWndForm_Load);
            this.TitlePanel.ResumeLayout(false);
            this.TitlePanel_Center.ResumeLayout(false);
            this.TitlePanel_Center.PerformLayout();
            this.BodyPanelBase.ResumeLayout(false);
            this.BodyPanel.ResumeLayout(false);
            this.SettingTabControl.ResumeLayout(false);
            this.ChannelTabPage.ResumeLayout(false);
            this.tabControl_Src.ResumeLayout(false);
            this.tabPage_TV.ResumeLayout(false);
            this.tabPage_TV.PerformLayout();
            this.CNLevel_groupBox.ResumeLayout(false);
            this.CNLevel_groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChnListTable)).EndInit();
            this.tabPage_Radio.ResumeLayout(false);
            this.tabPage_Radio.PerformLayout();
            this.CNLevel_groupBox_RD.ResumeLayout(false);
            this.CNLevel_groupBox_RD.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChnListTable_RD)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.VersionTabPage.ResumeLayout(false);
            this.VersionTabPage.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.StatusPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel TitlePanel;
        private System.Windows.Forms.Panel TitlePanel_Center;
        private System.Windows.Forms.Panel TitlePanel_Right;
        private System.Windows.Forms.Panel TitlePanel_Left;
        private System.Windows.Forms.Panel BodyPanelBase;
        private DoubleBufferedPanel.DoubleBufferedPanel BodyPanel;
        private System.Windows.Forms.Panel StatusPanel;
        private System.Windows.Forms.Panel StatusPanel_Center;
        private System.Windows.Forms.Panel StatusPanel_Right;
        private System.Windows.Forms.Panel StatusPanel_Left;
        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.Panel BodyPanelTab;
        private System.Windows.Forms.TabControl SettingTabControl;
        private System.Windows.Forms.TabPage ChannelTabPage;
        private System.Windows.Forms.TabPage VersionTabPage;
        private System.Windows.Forms.Label label_ProductName;
        private System.Windows.Forms.Label label_version;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button ChangeSaveLocButton;
        private System.Windows.Forms.Label ChangeSaveLocLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.LinkLabel CompanyLinkLabel;
        private System.Windows.Forms.Timer ScanTVTimer;
        private System.Windows.Forms.FolderBrowserDialog RecFolderBrowserDialog;
        private System.Windows.Forms.Timer DelayUpdateTVPITimer;
        private System.Windows.Forms.Timer UpdateSignalLevelTimer;
        private System.Windows.Forms.TabControl tabControl_Src;
        private System.Windows.Forms.TabPage tabPage_TV;
        private System.Windows.Forms.TabPage tabPage_Radio;
        private System.Windows.Forms.Button ManualTuneChn_button;
        private System.Windows.Forms.Button ManualAddChn_button;
        private System.Windows.Forms.ComboBox ManualChn_comboBox;
        private System.Windows.Forms.Label Channel_Label;
        private System.Windows.Forms.GroupBox CNLevel_groupBox;
        private System.Windows.Forms.Label CNLevel_Label;
        private System.Windows.Forms.Label CNLeveldB_Label;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button ManageChnListButton;
        private System.Windows.Forms.ComboBox ChnListComboBox;
        private System.Windows.Forms.Label CurrScanChnLabel;
        private XPTable.Models.Table ChnListTable;
        private System.Windows.Forms.ListView ChnListView;
        private System.Windows.Forms.ProgressBar ScanProgressBar;
        private System.Windows.Forms.Button ScanButton;
        private System.Windows.Forms.Label Scan_Label;
        private System.Windows.Forms.GroupBox CNLevel_groupBox_RD;
        private System.Windows.Forms.Label CNLevel_Label_RD;
        private System.Windows.Forms.Label CNLeveldB_Label_RD;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button ManageChnListButton_RD;
        private System.Windows.Forms.ComboBox ChnListComboBox_RD;
        private System.Windows.Forms.Label CurrScanChnLabel_RD;
        private XPTable.Models.Table ChnListTable_RD;
        private System.Windows.Forms.ProgressBar ScanProgressBar_RD;
        private System.Windows.Forms.Button ScanButton_RD;
        private System.Windows.Forms.Label Scan_Label_RD;
        private System.Windows.Forms.Timer ScanRDTimer;
        private System.ComponentModel.BackgroundWorker backgroundWorker_CNLevel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.LinkLabel RegLinkLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}
