namespace Syriren
{
    public partial class MainApp : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainApp));
            this.VideoBasePanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.VideoPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.ScreenPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.UVMeterCtrl = new System.Windows.Forms.PictureBox();
            this.Video_PictureBox = new System.Windows.Forms.PictureBox();
            this.IndicatorBar_Inst = new IndicatorBar.IndicatorBar();
            this.SubtitleBar_Inst = new SubtitleBar();
            this.ControlBtnPanel = new ControlPanel.ControlPanel();
            this.ExtendUpDownPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.ExtendUpDownPanelCenter = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.ExtendUpDownPanelKnob = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.ExtendUpDownPanelRight = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.ExtendUpDownPanelLeft = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.DataBasePanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.DataPanel_Inst = new DataPanel.DataPanel();
            this.ExtendLeftRightPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.ExtendLeftRightPanelCenter = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.ExtendLeftRightPanelKnob = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.ExtendLeftrightPanelBottom = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.ExtendLeftRightPanelTop = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.StatusPanel = new CornerBar.CornerBar();
            this.TitlePanel = new CornerBar.CornerBar();
            this.Timer_Monitor = new System.Windows.Forms.Timer(this.components);
            this.Timer_ScanCurrentEPG = new System.Windows.Forms.Timer(this.components);
            this.SelectFile_openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.Timer_DelayInit = new System.Windows.Forms.Timer(this.components);
            this.Timer_TempMuteAfterTune = new System.Windows.Forms.Timer(this.components);
            this.Timer_TempIgnoreDblClk = new System.Windows.Forms.Timer(this.components);
            this.Timer_DelayQuitPlayback = new System.Windows.Forms.Timer(this.components);
            this.Timer_CheckDevExist = new System.Windows.Forms.Timer(this.components);
            this.Timer_PerformSleep = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker_PowerOn = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_TVChnTune = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_RDChnTune = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_TVChnScan = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_RDChnScan = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker_CNLevel = new System.ComponentModel.BackgroundWorker();
            this.Timer_UpdateNewPreviewChn = new System.Windows.Forms.Timer(this.components);
            this.Timer_UVMeterUpdate = new System.Windows.Forms.Timer(this.components);
            this.Timer_DelaySettingClosed = new System.Windows.Forms.Timer(this.components);
            this.VideoBasePanel.SuspendLayout();
            this.VideoPanel.SuspendLayout();
            this.ScreenPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UVMeterCtrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Video_PictureBox)).BeginInit();
            this.ExtendUpDownPanel.SuspendLayout();
            this.ExtendUpDownPanelCenter.SuspendLayout();
            this.DataBasePanel.SuspendLayout();
            this.ExtendLeftRightPanel.SuspendLayout();
            this.ExtendLeftRightPanelCenter.SuspendLayout();
            this.SuspendLayout();
            // 
            // VideoBasePanel
            // 
            this.VideoBasePanel.BackColor = System.Drawing.Color.Black;
            this.VideoBasePanel.Controls.Add(this.VideoPanel);
            this.VideoBasePanel.Controls.Add(this.ExtendUpDownPanel);
            this.VideoBasePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.VideoBasePanel.Location = new System.Drawing.Point(0, 20);
            this.VideoBasePanel.Name = "VideoBasePanel";
            this.VideoBasePanel.Size = new System.Drawing.Size(320, 403);
            this.VideoBasePanel.TabIndex = 2;
            // 
            // VideoPanel
            // 
            this.VideoPanel.BackColor = System.Drawing.Color.Black;
            this.VideoPanel.Controls.Add(this.ScreenPanel);
            this.VideoPanel.Controls.Add(this.ControlBtnPanel);
            this.VideoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VideoPanel.Location = new System.Drawing.Point(0, 0);
            this.VideoPanel.Name = "VideoPanel";
            this.VideoPanel.Size = new System.Drawing.Size(320, 384);
            this.VideoPanel.TabIndex = 1;
            // 
            // ScreenPanel
            // 
            this.ScreenPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ScreenPanel.BackColor = System.Drawing.Color.Black;
            this.ScreenPanel.Controls.Add(this.UVMeterCtrl);
            this.ScreenPanel.Controls.Add(this.Video_PictureBox);
            this.ScreenPanel.Controls.Add(this.IndicatorBar_Inst);
            this.ScreenPanel.Controls.Add(this.SubtitleBar_Inst);
            this.ScreenPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ScreenPanel.Location = new System.Drawing.Point(0, 0);
            this.ScreenPanel.Name = "ScreenPanel";
            this.ScreenPanel.Size = new System.Drawing.Size(320, 295);
            this.ScreenPanel.TabIndex = 1;
            // 
            // UVMeterCtrl
            // 
            this.UVMeterCtrl.Location = new System.Drawing.Point(0, 242);
            this.UVMeterCtrl.Name = "UVMeterCtrl";
            this.UVMeterCtrl.Size = new System.Drawing.Size(320, 52);
            this.UVMeterCtrl.TabIndex = 5;
            this.UVMeterCtrl.TabStop = false;
            // 
            // Video_PictureBox
            // 
            this.Video_PictureBox.BackColor = System.Drawing.Color.Black;
            this.Video_PictureBox.Location = new System.Drawing.Point(0, 0);
            this.Video_PictureBox.Name = "Video_PictureBox";
            this.Video_PictureBox.Size = new System.Drawing.Size(320, 218);
            this.Video_PictureBox.TabIndex = 2;
            this.Video_PictureBox.TabStop = false;
            // 
            // IndicatorBar_Inst
            // 
            this.IndicatorBar_Inst.AudioMode = "";
            this.IndicatorBar_Inst.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.IndicatorBar_Inst.DescriptionText = "";
            this.IndicatorBar_Inst.LeftPanelWidth = 20;
            this.IndicatorBar_Inst.Location = new System.Drawing.Point(0, 214);
            this.IndicatorBar_Inst.Name = "IndicatorBar_Inst";
            this.IndicatorBar_Inst.Padding = new System.Windows.Forms.Padding(3);
            this.IndicatorBar_Inst.RightPanelWidth = 20;
            this.IndicatorBar_Inst.SignalLevel = 0;
            this.IndicatorBar_Inst.Size = new System.Drawing.Size(320, CONST_IndicatorRgnHeight);
            this.IndicatorBar_Inst.TabIndex = 3;
            // 
            // SubtitleBar_Inst
            // 
            this.SubtitleBar_Inst.BackColor = System.Drawing.Color.Black;
            this.SubtitleBar_Inst.Location = new System.Drawing.Point(0, 242);
            this.SubtitleBar_Inst.Name = "SubtitleBar_Inst";
            this.SubtitleBar_Inst.Size = new System.Drawing.Size(320, 52);
            this.SubtitleBar_Inst.TabIndex = 0;
            // 
            // ControlBtnPanel
            // 
            this.ControlBtnPanel.BodyBkgndBitmap = null;
            this.ControlBtnPanel.BtnAudioMode = null;
            this.ControlBtnPanel.BtnChn = null;
            this.ControlBtnPanel.BtnChnDn = null;
            this.ControlBtnPanel.BtnChnUp = null;
            this.ControlBtnPanel.BtnFFwd = null;
            this.ControlBtnPanel.BtnFRwd = null;
            this.ControlBtnPanel.BtnGuide = null;
            this.ControlBtnPanel.BtnPause = null;
            this.ControlBtnPanel.BtnPlay = null;
            this.ControlBtnPanel.BtnRecord = null;
            this.ControlBtnPanel.BtnSetting = null;
            this.ControlBtnPanel.BtnSkipFront = null;
            this.ControlBtnPanel.BtnSrcRD = null;
            this.ControlBtnPanel.BtnSrcTV = null;
            this.ControlBtnPanel.BtnStop = null;
            this.ControlBtnPanel.BtnVolDn = null;
            this.ControlBtnPanel.BtnVolLevels = null;
            this.ControlBtnPanel.BtnVolUp = null;
            this.ControlBtnPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ControlBtnPanel.IsLargeSizeMode = false;
            this.ControlBtnPanel.IsTVMode = true;
            this.ControlBtnPanel.Location = new System.Drawing.Point(0, 302);
            this.ControlBtnPanel.LowerRowBtnGap = 2;
            this.ControlBtnPanel.Name = "ControlBtnPanel";
            this.ControlBtnPanel.Size = new System.Drawing.Size(320, 82);
            this.ControlBtnPanel.TabIndex = 0;
            this.ControlBtnPanel.UpperLowerRowBtnGap = 7;
            this.ControlBtnPanel.UpperRowBtnGap = 1;
            // 
            // ExtendUpDownPanel
            // 
            this.ExtendUpDownPanel.Controls.Add(this.ExtendUpDownPanelCenter);
            this.ExtendUpDownPanel.Controls.Add(this.ExtendUpDownPanelRight);
            this.ExtendUpDownPanel.Controls.Add(this.ExtendUpDownPanelLeft);
            this.ExtendUpDownPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ExtendUpDownPanel.Location = new System.Drawing.Point(0, 384);
            this.ExtendUpDownPanel.Name = "ExtendUpDownPanel";
            this.ExtendUpDownPanel.Size = new System.Drawing.Size(320, 19);
            this.ExtendUpDownPanel.TabIndex = 0;
            // 
            // ExtendUpDownPanelCenter
            // 
            this.ExtendUpDownPanelCenter.BackColor = System.Drawing.Color.Transparent;
            this.ExtendUpDownPanelCenter.Controls.Add(this.ExtendUpDownPanelKnob);
            this.ExtendUpDownPanelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExtendUpDownPanelCenter.Location = new System.Drawing.Point(16, 0);
            this.ExtendUpDownPanelCenter.Name = "ExtendUpDownPanelCenter";
            this.ExtendUpDownPanelCenter.Size = new System.Drawing.Size(288, 19);
            this.ExtendUpDownPanelCenter.TabIndex = 2;
            this.ExtendUpDownPanelCenter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExtendUpDownPanelCenter_MouseDown);
            // 
            // ExtendUpDownPanelKnob
            // 
            this.ExtendUpDownPanelKnob.BackColor = System.Drawing.Color.Transparent;
            this.ExtendUpDownPanelKnob.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ExtendUpDownPanelKnob.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExtendUpDownPanelKnob.Location = new System.Drawing.Point(0, 0);
            this.ExtendUpDownPanelKnob.Name = "ExtendUpDownPanelKnob";
            this.ExtendUpDownPanelKnob.Size = new System.Drawing.Size(288, 19);
            this.ExtendUpDownPanelKnob.TabIndex = 0;
            this.ExtendUpDownPanelKnob.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExtendUpDownPanelKnob_MouseDown);
            // 
            // ExtendUpDownPanelRight
            // 
            this.ExtendUpDownPanelRight.BackColor = System.Drawing.Color.Transparent;
            this.ExtendUpDownPanelRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.ExtendUpDownPanelRight.Location = new System.Drawing.Point(304, 0);
            this.ExtendUpDownPanelRight.Name = "ExtendUpDownPanelRight";
            this.ExtendUpDownPanelRight.Size = new System.Drawing.Size(16, 19);
            this.ExtendUpDownPanelRight.TabIndex = 1;
            this.ExtendUpDownPanelRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExtendUpDownPanelRight_MouseDown);
            // 
            // ExtendUpDownPanelLeft
            // 
            this.ExtendUpDownPanelLeft.BackColor = System.Drawing.Color.Transparent;
            this.ExtendUpDownPanelLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.ExtendUpDownPanelLeft.Location = new System.Drawing.Point(0, 0);
            this.ExtendUpDownPanelLeft.Name = "ExtendUpDownPanelLeft";
            this.ExtendUpDownPanelLeft.Size = new System.Drawing.Size(16, 19);
            this.ExtendUpDownPanelLeft.TabIndex = 0;
            this.ExtendUpDownPanelLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExtendUpDownPanelLeft_MouseDown);
            // 
            // DataBasePanel
            // 
            this.DataBasePanel.Controls.Add(this.DataPanel_Inst);
            this.DataBasePanel.Controls.Add(this.ExtendLeftRightPanel);
            this.DataBasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataBasePanel.Location = new System.Drawing.Point(320, 20);
            this.DataBasePanel.Name = "DataBasePanel";
            this.DataBasePanel.Size = new System.Drawing.Size(160, 403);
            this.DataBasePanel.TabIndex = 3;
            // 
            // DataPanel_Inst
            // 
            this.DataPanel_Inst.Button_Back = null;
            this.DataPanel_Inst.Button_Reload = null;
            this.DataPanel_Inst.CurrViewMode = default(DataPanel.ViewMode);
            this.DataPanel_Inst.DataBodyBaseBkgndBitmap = null;
            this.DataPanel_Inst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataPanel_Inst.Location = new System.Drawing.Point(0, 0);
            this.DataPanel_Inst.Name = "DataPanel_Inst";
            this.DataPanel_Inst.NaviBar_Base_In_Bitmap = null;
            this.DataPanel_Inst.NaviBar_Base_Out_Bitmap = null;
            this.DataPanel_Inst.NaviBaseBkgndBitmap = null;
            this.DataPanel_Inst.NaviBtn_DownPressed_Bitmap = null;
            this.DataPanel_Inst.NaviBtn_EnterPressed_Bitmap = null;
            this.DataPanel_Inst.NaviBtn_LeftPressed_Bitmap = null;
            this.DataPanel_Inst.NaviBtn_Mask_Bitmap = null;
            this.DataPanel_Inst.NaviBtn_Norm_Bitmap = null;
            this.DataPanel_Inst.NaviBtn_RightPressed_Bitmap = null;
            this.DataPanel_Inst.NaviBtn_UpPressed_Bitmap = null;
            this.DataPanel_Inst.NaviBtnCmdArr = new int[5];
            this.DataPanel_Inst.NaviPanelType = 1;
            this.DataPanel_Inst.ShowWaitMessage = false;
            this.DataPanel_Inst.Size = new System.Drawing.Size(136, 403);
            this.DataPanel_Inst.TabBaseBkgndBitmap = null;
            this.DataPanel_Inst.TabBtn_Data = null;
            this.DataPanel_Inst.TabBtn_Record = null;
            this.DataPanel_Inst.TabBtn_TV = null;
            this.DataPanel_Inst.TabIndex = 1;
            this.DataPanel_Inst.WaitProgressLevel = 0;
            // 
            // ExtendLeftRightPanel
            // 
            this.ExtendLeftRightPanel.Controls.Add(this.ExtendLeftRightPanelCenter);
            this.ExtendLeftRightPanel.Controls.Add(this.ExtendLeftrightPanelBottom);
            this.ExtendLeftRightPanel.Controls.Add(this.ExtendLeftRightPanelTop);
            this.ExtendLeftRightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.ExtendLeftRightPanel.Location = new System.Drawing.Point(136, 0);
            this.ExtendLeftRightPanel.Name = "ExtendLeftRightPanel";
            this.ExtendLeftRightPanel.Size = new System.Drawing.Size(24, 403);
            this.ExtendLeftRightPanel.TabIndex = 0;
            // 
            // ExtendLeftRightPanelCenter
            // 
            this.ExtendLeftRightPanelCenter.BackColor = System.Drawing.Color.Transparent;
            this.ExtendLeftRightPanelCenter.Controls.Add(this.ExtendLeftRightPanelKnob);
            this.ExtendLeftRightPanelCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExtendLeftRightPanelCenter.Location = new System.Drawing.Point(0, 17);
            this.ExtendLeftRightPanelCenter.Name = "ExtendLeftRightPanelCenter";
            this.ExtendLeftRightPanelCenter.Size = new System.Drawing.Size(24, 367);
            this.ExtendLeftRightPanelCenter.TabIndex = 2;
            this.ExtendLeftRightPanelCenter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExtendLeftRightPanelCenter_MouseDown);
            // 
            // ExtendLeftRightPanelKnob
            // 
            this.ExtendLeftRightPanelKnob.BackColor = System.Drawing.Color.Transparent;
            this.ExtendLeftRightPanelKnob.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ExtendLeftRightPanelKnob.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ExtendLeftRightPanelKnob.Location = new System.Drawing.Point(0, 0);
            this.ExtendLeftRightPanelKnob.Name = "ExtendLeftRightPanelKnob";
            this.ExtendLeftRightPanelKnob.Size = new System.Drawing.Size(24, 367);
            this.ExtendLeftRightPanelKnob.TabIndex = 0;
            this.ExtendLeftRightPanelKnob.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExtendLeftRightPanelKnob_MouseDown);
            // 
            // ExtendLeftrightPanelBottom
            // 
            this.ExtendLeftrightPanelBottom.BackColor = System.Drawing.Color.Transparent;
            this.ExtendLeftrightPanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ExtendLeftrightPanelBottom.Location = new System.Drawing.Point(0, 384);
            this.ExtendLeftrightPanelBottom.Name = "ExtendLeftrightPanelBottom";
            this.ExtendLeftrightPanelBottom.Size = new System.Drawing.Size(24, 19);
            this.ExtendLeftrightPanelBottom.TabIndex = 1;
            this.ExtendLeftrightPanelBottom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExtendLeftrightPanelBottom_MouseDown);
            // 
            // ExtendLeftRightPanelTop
            // 
            this.ExtendLeftRightPanelTop.BackColor = System.Drawing.Color.Transparent;
            this.ExtendLeftRightPanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.ExtendLeftRightPanelTop.Location = new System.Drawing.Point(0, 0);
            this.ExtendLeftRightPanelTop.Name = "ExtendLeftRightPanelTop";
            this.ExtendLeftRightPanelTop.Size = new System.Drawing.Size(24, 17);
            this.ExtendLeftRightPanelTop.TabIndex = 0;
            this.ExtendLeftRightPanelTop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExtendLeftRightPanelTop_MouseDown);
            // 
            // StatusPanel
            // 
            this.StatusPanel.BackColor = System.Drawing.Color.Transparent;
            this.StatusPanel.BtmLeftBtnInfo = null;
            this.StatusPanel.BtmRightBtnInfo = null;
            this.StatusPanel.ButtonGap = 2;
            this.StatusPanel.CenterBitmap = null;
            this.StatusPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusPanel.ExitBtnInfo = null;
            this.StatusPanel.HelpBtnInfo = null;
            this.StatusPanel.IsTopBar = true;
            this.StatusPanel.LeftBitmap = null;
            this.StatusPanel.LeftBitmapMask = null;
            this.StatusPanel.Location = new System.Drawing.Point(0, 423);
            this.StatusPanel.LogoBitmap = null;
            this.StatusPanel.LogoBitmapEx = null;
            this.StatusPanel.MaximizeBtnInfo = null;
            this.StatusPanel.MinimizeBtnInfo = null;
            this.StatusPanel.Name = "StatusPanel";
            this.StatusPanel.ResizeDnBtnInfo = null;
            this.StatusPanel.ResizeUpBtnInfo = null;
            this.StatusPanel.RightBitmap = null;
            this.StatusPanel.RightBitmapMask = null;
            this.StatusPanel.ShowResizeBtn = true;
            this.StatusPanel.Size = new System.Drawing.Size(480, 20);
            this.StatusPanel.TabIndex = 1;
            this.StatusPanel.TopLeftBtnInfo = null;
            this.StatusPanel.TopRightBtnInfo = null;
            // 
            // TitlePanel
            // 
            this.TitlePanel.BackColor = System.Drawing.Color.Transparent;
            this.TitlePanel.BtmLeftBtnInfo = null;
            this.TitlePanel.BtmRightBtnInfo = null;
            this.TitlePanel.ButtonGap = 2;
            this.TitlePanel.CenterBitmap = null;
            this.TitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitlePanel.ExitBtnInfo = null;
            this.TitlePanel.HelpBtnInfo = null;
            this.TitlePanel.IsTopBar = true;
            this.TitlePanel.LeftBitmap = null;
            this.TitlePanel.LeftBitmapMask = null;
            this.TitlePanel.Location = new System.Drawing.Point(0, 0);
            this.TitlePanel.LogoBitmap = null;
            this.TitlePanel.LogoBitmapEx = null;
            this.TitlePanel.MaximizeBtnInfo = null;
            this.TitlePanel.MinimizeBtnInfo = null;
            this.TitlePanel.Name = "TitlePanel";
            this.TitlePanel.ResizeDnBtnInfo = null;
            this.TitlePanel.ResizeUpBtnInfo = null;
            this.TitlePanel.RightBitmap = null;
            this.TitlePanel.RightBitmapMask = null;
            this.TitlePanel.ShowResizeBtn = true;
            this.TitlePanel.Size = new System.Drawing.Size(480, 20);
            this.TitlePanel.TabIndex = 0;
            this.TitlePanel.TopLeftBtnInfo = null;
            this.TitlePanel.TopRightBtnInfo = null;
            // 
            // Timer_Monitor
            // 
            this.Timer_Monitor.Enabled = true;
            this.Timer_Monitor.Interval = 1000;
            this.Timer_Monitor.Tick += new System.EventHandler(this.Timer_Monitor_Tick);
            // 
            // Timer_ScanCurrentEPG
            // 
            this.Timer_ScanCurrentEPG.Interval = 10000;
            this.Timer_ScanCurrentEPG.Tick += new System.EventHandler(this.Timer_ScanCurrentEPG_Tick);
            // 
            // SelectFile_openFileDialog
            // 
            this.SelectFile_openFileDialog.DefaultExt = "ts";
            this.SelectFile_openFileDialog.Filter = "TS ストリームファイル (*.ts)|*.ts";
            this.SelectFile_openFileDialog.Title = "TSファイル";
            // 
            // Timer_DelayInit
            // 
            this.Timer_DelayInit.Tick += new System.EventHandler(this.Timer_DelayInit_Tick);
            // 
            // Timer_TempMuteAfterTune
            // 
            this.Timer_TempMuteAfterTune.Interval = 3000;
            this.Timer_TempMuteAfterTune.Tick += new System.EventHandler(this.Timer_TempMuteAfterTune_Tick);
            // 
            // Timer_TempIgnoreDblClk
            // 
            this.Timer_TempIgnoreDblClk.Interval = 500;
            this.Timer_TempIgnoreDblClk.Tick += new System.EventHandler(this.Timer_TempIgnoreDblClk_Tick);
            // 
            // Timer_DelayQuitPlayback
            // 
            this.Timer_DelayQuitPlayback.Interval = 500;
            this.Timer_DelayQuitPlayback.Tick += new System.EventHandler(this.Timer_DelayQuitPlayback_Tick);
            // 
            // Timer_CheckDevExist
            // 
            this.Timer_CheckDevExist.Interval = 1000;
            this.Timer_CheckDevExist.Tick += new System.EventHandler(this.Timer_CheckDevExist_Tick);
            // 
            // Timer_PerformSleep
            // 
            this.Timer_PerformSleep.Interval = 5000;
            this.Timer_PerformSleep.Tick += new System.EventHandler(this.Timer_PerformSleep_Tick);
            // 
            // backgroundWorker_PowerOn
            // 
            this.backgroundWorker_PowerOn.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_PowerOn_DoWork);
            this.backgroundWorker_PowerOn.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_PowerOn_RunWorkerCompleted);
            // 
            // backgroundWorker_TVChnTune
            // 
            this.backgroundWorker_TVChnTune.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_TVChnTune_DoWork);
            this.backgroundWorker_TVChnTune.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_TVChnTune_RunWorkerCompleted);
            // 
            // backgroundWorker_RDChnTune
            // 
            this.backgroundWorker_RDChnTune.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_RDChnTune_DoWork);
            this.backgroundWorker_RDChnTune.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RDChnTune_RunWorkerCompleted);
            // 
            // backgroundWorker_TVChnScan
            // 
            this.backgroundWorker_TVChnScan.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_TVChnScan_DoWork);
            // 
            // backgroundWorker_RDChnScan
            // 
            this.backgroundWorker_RDChnScan.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_RDChnScan_DoWork);
            // 
            // backgroundWorker_CNLevel
            // 
            this.backgroundWorker_CNLevel.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_CNLevel_DoWork);
            // 
            // Timer_UpdateNewPreviewChn
            // 
            this.Timer_UpdateNewPreviewChn.Interval = 1000;
            this.Timer_UpdateNewPreviewChn.Tick += new System.EventHandler(this.Timer_UpdateNewPreviewChn_Tick);
            // 
            // Timer_UVMeterUpdate
            // 
            this.Timer_UVMeterUpdate.Tick += new System.EventHandler(this.Timer_UVMeterUpdate_Tick);
            // 
            // Timer_DelaySettingClosed
            // 
            this.Timer_DelaySettingClosed.Interval = 1000;
            this.Timer_DelaySettingClosed.Tick += new System.EventHandler(this.Timer_DelaySettingClosed_Tick);
            // 
            // MainApp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 443);
            this.ControlBox = false;
            this.Controls.Add(this.DataBasePanel);
            this.Controls.Add(this.VideoBasePanel);
            this.Controls.Add(this.StatusPanel);
            this.Controls.Add(this.TitlePanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainApp";
            this.Text = Text_MoTV1D;
            this.Resize += new System.EventHandler(this.MainApp_Resize);
            this.Shown += new System.EventHandler(this.MainApp_Shown);
            this.Activated += new System.EventHandler(this.MainApp_Activated);
            this.Move += new System.EventHandler(this.MainApp_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainApp_FormClosing);
            this.Load += new System.EventHandler(this.MainApp_Load);
            this.VideoBasePanel.ResumeLayout(false);
            this.VideoPanel.ResumeLayout(false);
            this.ScreenPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UVMeterCtrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Video_PictureBox)).EndInit();
            this.ExtendUpDownPanel.ResumeLayout(false);
            this.ExtendUpDownPanelCenter.ResumeLayout(false);
            this.DataBasePanel.ResumeLayout(false);
            this.ExtendLeftRightPanel.ResumeLayout(false);
            this.ExtendLeftRightPanelCenter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
