using System;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ControlPanel
{
    partial class ControlPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 속성 / public 1003.29

        private Bitmap _bm_Body_Bkg;

        public Bitmap BodyBkgndBitmap { get { return _bm_Body_Bkg; } set { _bm_Body_Bkg = value; } }

        int iUpperRowBtnGap = 2; // 상단열 버튼 가로간격
        public int UpperRowBtnGap { get { return iUpperRowBtnGap; } set { iUpperRowBtnGap = value; } }

        int iLowerRowBtnGap = 2; // 하단열 버튼 가로간격

        public int LowerRowBtnGap { get { return iLowerRowBtnGap; } set { iLowerRowBtnGap = value; } }

        int iUpperLowerRowBtnGap = 7; // 상단열과 하단열 사이의 세로간격
        public int UpperLowerRowBtnGap { get { return iUpperLowerRowBtnGap; } set { iUpperLowerRowBtnGap = value; } }

        private bool bLargeSizeMode = false;

        public bool IsLargeSizeMode { get { return bLargeSizeMode; } set { bLargeSizeMode = value; } }

        private int _iCurrVolLevel = 0;

        IndvBtnInfo _BtnSkipFront;
        IndvBtnInfo _BtnFRwd;
        IndvBtnInfo _BtnStop;
        IndvBtnInfo _BtnPause;
        IndvBtnInfo _BtnPlay;
        IndvBtnInfo _BtnFFwd;
        IndvBtnInfo _BtnRecord;
        IndvBtnInfo _BtnVolDn;
        IndvBtnInfo _BtnVolUp;
        private bool _bDisplayFFRWBtn;

        IndvBtnInfo[] _BtnVolLevel = new IndvBtnInfo[7];

        IndvBtnInfo _BtnAudioMode;
        IndvBtnInfo _BtnSetting;
        IndvBtnInfo _BtnGuide;
        IndvBtnInfo _BtnAudioModeLong;
        IndvBtnInfo _BtnSettingLong;
        IndvBtnInfo _BtnGuideLong;
        IndvBtnInfo _BtnSrcTV;
        IndvBtnInfo _BtnSrcRD;

        IndvBtnInfo _BtnChnDn;
        IndvBtnInfo _BtnChn;
        IndvBtnInfo _BtnChnUp;

        private readonly System.Drawing.Size BtnAreaSize = new System.Drawing.Size(320, 66);
        private System.Drawing.Point BtnAreaLoc = new Point(0, 0);

        #region 속성추가(20100814)

        /// <summary>
        /// 전체 컨트롤 패널 정보
        /// </summary>
        private bool bTVMode = true;

        public bool IsTVMode { get { return bTVMode; } set { bTVMode = value; } }

        public IndvBtnInfo BtnSkipFront { get { return _BtnSkipFront; } set { _BtnSkipFront = value; } }
        public IndvBtnInfo BtnFRwd { get { return _BtnFRwd; } set { _BtnFRwd = value; } }
        public IndvBtnInfo BtnStop { get { return _BtnStop; } set { _BtnStop = value; } }
        public IndvBtnInfo BtnPause { get { return _BtnPause; } set { _BtnPause = value; } }
        public IndvBtnInfo BtnPlay { get { return _BtnPlay; } set { _BtnPlay = value; } }
        public IndvBtnInfo BtnFFwd { get { return _BtnFFwd; } set { _BtnFFwd = value; } }
        public IndvBtnInfo BtnRecord { get { return _BtnRecord; } set { _BtnRecord = value; } }
        public IndvBtnInfo BtnVolDn { get { return _BtnVolDn; } set { _BtnVolDn = value; } }
        public IndvBtnInfo BtnVolUp { get { return _BtnVolUp; } set { _BtnVolUp = value; } }

        public bool DisplayFFRWBtn { set { _bDisplayFFRWBtn = value; } }

        public bool EnableVolumeBtn
        {
            set
            {
                // Every level button, so the one a later level change shows keeps the state.
                foreach (IndvBtnInfo currVolBtnInfo in BtnVolLevels)
                    currVolBtnInfo.BtnCtrl.Enabled = value;
            }
        }

        public int VolLevel
        {
            set
            {
                int iVol = value;
                if (value < 0) { iVol = 0; }
                else if (iVol >= 7) { iVol = 6; }
                SetVolLevelBtn(iVol);
            }
        }



        public IndvBtnInfo[] BtnVolLevels { get { return _BtnVolLevel; } set { _BtnVolLevel = value; } }



        public IndvBtnInfo BtnAudioMode { get { return _BtnAudioMode; } set { _BtnAudioMode = value; } }
        public IndvBtnInfo BtnSetting { get { return _BtnSetting; } set { _BtnSetting = value; } }
        public IndvBtnInfo BtnGuide { get { return _BtnGuide; } set { _BtnGuide = value; } }
        public IndvBtnInfo BtnAudioModeLong { get { return _BtnAudioModeLong; } set { _BtnAudioModeLong = value; } }
        public IndvBtnInfo BtnSettingLong { get { return _BtnSettingLong; } set { _BtnSettingLong = value; } }
        public IndvBtnInfo BtnGuideLong { get { return _BtnGuideLong; } set { _BtnGuideLong = value; } }
        public IndvBtnInfo BtnSrcTV { get { return _BtnSrcTV; } set { _BtnSrcTV = value; } }
        public IndvBtnInfo BtnSrcRD { get { return _BtnSrcRD; } set { _BtnSrcRD = value; } }
        public IndvBtnInfo BtnChnDn { get { return _BtnChnDn; } set { _BtnChnDn = value; } }
        public IndvBtnInfo BtnChn { get { return _BtnChn; } set { _BtnChn = value; } }
        public IndvBtnInfo BtnChnUp { get { return _BtnChnUp; } set { _BtnChnUp = value; } }

        #endregion

        /// <summary>
        /// 사용하는 볼수 레벨 갯수를 ( 현재 음소거 + 볼륨 ')
        /// </summary>
        private void SetVolLevelBtn(int iLevel)
        {
            int i = 0;
            foreach (IndvBtnInfo btnInfo in BtnVolLevels)
            {
                if (i == iLevel)
                {
                    this._iCurrVolLevel = i;
                    btnInfo.BtnCtrl.Visible = true;
                }
                else btnInfo.BtnCtrl.Visible = false;
                i++;
            }
        }

        #endregion

        /// <summary>
        /// 리소스로 GUI 구현
        /// </summary>
        public bool RenderGUIResource()
        {
            #region 헤더 패널 구현

            this.HeaderBasePanel.Height = 17;
            HdrMiddlePanel.Controls.Add(DragBarKnob);

            #endregion

            #region Body Panel 구현

            this.BodyBasePanel.BackgroundImage = this.BodyBkgndBitmap;
            this.BodyBasePanel.Height = this.BodyBkgndBitmap.Height;
            this.BodyBasePanel.BackgroundImageLayout = ImageLayout.Tile;

            this.Height = 17 + this.BodyBkgndBitmap.Height;



            #endregion

            int iCtrlID = 0;

            #region 상단열 버튼 생성

            #region 신버전

            BtnSkipFront.BtnCtrl = new TransButton.TransButton();

            BtnSkipFront.BtnCtrl.NumButtonState = BtnSkipFront.iNumBtnState;
            BtnSkipFront.BtnCtrl.AdjustImageLocation = new Point(0, 0);

            BtnSkipFront.BtnCtrl.BackColor = Color.Transparent;
            BtnSkipFront.BtnCtrl.Location = new Point(0, 0);
            BtnSkipFront.BtnCtrl.Size = BtnSkipFront.BtnSize;
            BtnSkipFront.BtnCtrl.Text = BtnSkipFront.iBtnCmd.ToString();
            BtnSkipFront.BtnCtrl.TabIndex = iCtrlID;
            BtnSkipFront.BtnCtrl.UseVisualStyleBackColor = false;

            BtnSkipFront.BtnCtrl.SetBitmap(BtnSkipFront.bm_Btn);
            BtnSkipFront.BtnCtrl.SetRegion(BtnSkipFront.bm_Btn_Mask);
            BtnSkipFront.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnSkipFront.BtnCtrl);
            iCtrlID++;

            BtnStop.BtnCtrl = new TransButton.TransButton();

            BtnStop.BtnCtrl.NumButtonState = BtnStop.iNumBtnState;
            BtnStop.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnStop.BtnCtrl.BackColor = Color.Transparent;
            BtnStop.BtnCtrl.Location = new Point(0, 0);
            BtnStop.BtnCtrl.Size = BtnStop.BtnSize;
            BtnStop.BtnCtrl.Text = BtnStop.iBtnCmd.ToString();
            BtnStop.BtnCtrl.TabIndex = iCtrlID;
            BtnStop.BtnCtrl.UseVisualStyleBackColor = false;

            BtnStop.BtnCtrl.SetBitmap(BtnStop.bm_Btn);
            BtnStop.BtnCtrl.SetRegion(BtnStop.bm_Btn_Mask);
            BtnStop.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnStop.BtnCtrl);
            iCtrlID++;


            BtnPause.BtnCtrl = new TransButton.TransButton();

            BtnPause.BtnCtrl.NumButtonState = BtnPause.iNumBtnState;
            BtnPause.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnPause.BtnCtrl.BackColor = Color.Transparent;
            BtnPause.BtnCtrl.Location = new Point(0, 0);
            BtnPause.BtnCtrl.Size = BtnPause.BtnSize;
            BtnPause.BtnCtrl.Text = BtnPause.iBtnCmd.ToString();
            BtnPause.BtnCtrl.TabIndex = iCtrlID;
            BtnPause.BtnCtrl.UseVisualStyleBackColor = false;

            BtnPause.BtnCtrl.SetBitmap(BtnPause.bm_Btn);
            BtnPause.BtnCtrl.SetRegion(BtnPause.bm_Btn_Mask);
            BtnPause.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnPause.BtnCtrl);
            iCtrlID++;


            BtnPlay.BtnCtrl = new TransButton.TransButton();

            BtnPlay.BtnCtrl.NumButtonState = BtnPlay.iNumBtnState;
            BtnPlay.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnPlay.BtnCtrl.BackColor = Color.Transparent;
            BtnPlay.BtnCtrl.Location = new Point(0, 0);
            BtnPlay.BtnCtrl.Size = BtnPlay.BtnSize;
            BtnPlay.BtnCtrl.Text = BtnPlay.iBtnCmd.ToString();
            BtnPlay.BtnCtrl.TabIndex = iCtrlID;
            BtnPlay.BtnCtrl.UseVisualStyleBackColor = false;

            BtnPlay.BtnCtrl.SetBitmap(BtnPlay.bm_Btn);
            BtnPlay.BtnCtrl.SetRegion(BtnPlay.bm_Btn_Mask);
            BtnPlay.BtnCtrl.Click += new System.EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnPlay.BtnCtrl);
            iCtrlID++;


            if (_bDisplayFFRWBtn)
            {
                BtnFFwd.BtnCtrl = new TransButton.TransButton();

                BtnFFwd.BtnCtrl.NumButtonState = BtnFFwd.iNumBtnState;
                BtnFFwd.BtnCtrl.AdjustImageLocation = new Point(0, 0);
                BtnFFwd.BtnCtrl.BackColor = Color.Transparent;
                BtnFFwd.BtnCtrl.Location = new Point(0, 0);
                BtnFFwd.BtnCtrl.Size = BtnFFwd.BtnSize;
                BtnFFwd.BtnCtrl.Text = BtnFFwd.iBtnCmd.ToString();
                BtnFFwd.BtnCtrl.TabIndex = iCtrlID;
                BtnFFwd.BtnCtrl.UseVisualStyleBackColor = false;

                BtnFFwd.BtnCtrl.SetBitmap(BtnFFwd.bm_Btn);
                BtnFFwd.BtnCtrl.SetRegion(BtnFFwd.bm_Btn_Mask);
                BtnFFwd.BtnCtrl.Click += new EventHandler(Btn_Click);

                BodyBasePanel.Controls.Add(BtnFFwd.BtnCtrl);
                iCtrlID++;
            }



            BtnRecord.BtnCtrl = new TransButton.TransButton();

            BtnRecord.BtnCtrl.NumButtonState = BtnRecord.iNumBtnState;
            BtnRecord.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnRecord.BtnCtrl.BackColor = Color.Transparent;
            BtnRecord.BtnCtrl.Location = new Point(0, 0);
            BtnRecord.BtnCtrl.Size = BtnRecord.BtnSize;
            BtnRecord.BtnCtrl.Text = BtnRecord.iBtnCmd.ToString();
            BtnRecord.BtnCtrl.TabIndex = iCtrlID;
            BtnRecord.BtnCtrl.UseVisualStyleBackColor = false;

            BtnRecord.BtnCtrl.SetBitmap(BtnRecord.bm_Btn);
            BtnRecord.BtnCtrl.SetRegion(BtnRecord.bm_Btn_Mask);
            BtnRecord.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnRecord.BtnCtrl);
            iCtrlID++;
            #endregion

            #endregion

            #region 하단열 버튼 생성

            BtnVolDn.BtnCtrl = new TransButton.TransButton();

            BtnVolDn.BtnCtrl.NumButtonState = BtnVolDn.iNumBtnState;
            BtnVolDn.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnVolDn.BtnCtrl.BackColor = Color.Transparent;
            BtnVolDn.BtnCtrl.Location = new Point(0, 0);
            BtnVolDn.BtnCtrl.Size = BtnVolDn.BtnSize;
            BtnVolDn.BtnCtrl.Text = BtnVolDn.iBtnCmd.ToString();
            BtnVolDn.BtnCtrl.TabIndex = iCtrlID;
            BtnVolDn.BtnCtrl.UseVisualStyleBackColor = false;

            BtnVolDn.BtnCtrl.SetBitmap(BtnVolDn.bm_Btn);
            BtnVolDn.BtnCtrl.SetRegion(BtnVolDn.bm_Btn_Mask);
            BtnVolDn.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnVolDn.BtnCtrl);
            iCtrlID++;

            foreach (IndvBtnInfo btnInfo in BtnVolLevels)
            {
                btnInfo.BtnCtrl = new TransButton.TransButton();

                btnInfo.BtnCtrl.NumButtonState = btnInfo.iNumBtnState;
                btnInfo.BtnCtrl.AdjustImageLocation = new Point(0, 0);
                btnInfo.BtnCtrl.BackColor = Color.Transparent;
                btnInfo.BtnCtrl.Location = new Point(0, 0);
                btnInfo.BtnCtrl.Size = btnInfo.BtnSize;
                btnInfo.BtnCtrl.Text = btnInfo.iBtnCmd.ToString();
                btnInfo.BtnCtrl.TabIndex = iCtrlID;
                btnInfo.BtnCtrl.UseVisualStyleBackColor = false;

                btnInfo.BtnCtrl.SetBitmap(btnInfo.bm_Btn);
                btnInfo.BtnCtrl.Click += new EventHandler(Btn_Click);

                BodyBasePanel.Controls.Add(btnInfo.BtnCtrl);
                iCtrlID++;
            }

            BtnVolUp.BtnCtrl = new TransButton.TransButton();

            BtnVolUp.BtnCtrl.NumButtonState = BtnVolUp.iNumBtnState;
            BtnVolUp.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnVolUp.BtnCtrl.BackColor = Color.Transparent;
            BtnVolUp.BtnCtrl.Location = new Point(0, 0);
            BtnVolUp.BtnCtrl.Size = BtnVolUp.BtnSize;
            BtnVolUp.BtnCtrl.Text = BtnVolUp.iBtnCmd.ToString();
            BtnVolUp.BtnCtrl.TabIndex = iCtrlID;
            BtnVolUp.BtnCtrl.UseVisualStyleBackColor = false;

            BtnVolUp.BtnCtrl.SetBitmap(BtnVolUp.bm_Btn);
            BtnVolUp.BtnCtrl.SetRegion(BtnVolUp.bm_Btn_Mask, new Point(BtnVolUp.bm_Btn_Mask.Width - 1, 0));
            BtnVolUp.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnVolUp.BtnCtrl);
            iCtrlID++;

            BtnAudioMode.BtnCtrl = new TransButton.TransButton();

            BtnAudioMode.BtnCtrl.NumButtonState = BtnAudioMode.iNumBtnState;
            BtnAudioMode.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnAudioMode.BtnCtrl.BackColor = Color.Transparent;
            BtnAudioMode.BtnCtrl.Location = new Point(0, 0);
            BtnAudioMode.BtnCtrl.Size = BtnAudioMode.BtnSize;
            BtnAudioMode.BtnCtrl.Text = BtnAudioMode.iBtnCmd.ToString();
            BtnAudioMode.BtnCtrl.TabIndex = iCtrlID;
            BtnAudioMode.BtnCtrl.UseVisualStyleBackColor = false;

            BtnAudioMode.BtnCtrl.SetBitmap(BtnAudioMode.bm_Btn);
            BtnAudioMode.BtnCtrl.SetRegion(BtnAudioMode.bm_Btn_Mask);
            BtnAudioMode.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnAudioMode.BtnCtrl);
            iCtrlID++;

            BtnSetting.BtnCtrl = new TransButton.TransButton();

            BtnSetting.BtnCtrl.NumButtonState = BtnSetting.iNumBtnState;
            BtnSetting.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnSetting.BtnCtrl.BackColor = Color.Transparent;
            BtnSetting.BtnCtrl.Location = new Point(0, 0);
            BtnSetting.BtnCtrl.Size = BtnSetting.BtnSize;
            BtnSetting.BtnCtrl.Text = BtnSetting.iBtnCmd.ToString();
            BtnSetting.BtnCtrl.TabIndex = iCtrlID;
            BtnSetting.BtnCtrl.UseVisualStyleBackColor = false;

            BtnSetting.BtnCtrl.SetBitmap(BtnSetting.bm_Btn);
            BtnSetting.BtnCtrl.SetRegion(BtnSetting.bm_Btn_Mask);
            BtnSetting.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnSetting.BtnCtrl);
            iCtrlID++;

            BtnGuide.BtnCtrl = new TransButton.TransButton();

            BtnGuide.BtnCtrl.NumButtonState = BtnGuide.iNumBtnState;
            BtnGuide.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnGuide.BtnCtrl.BackColor = Color.Transparent;
            BtnGuide.BtnCtrl.Location = new Point(0, 0);
            BtnGuide.BtnCtrl.Size = BtnGuide.BtnSize;
            BtnGuide.BtnCtrl.Text = BtnGuide.iBtnCmd.ToString();
            BtnGuide.BtnCtrl.TabIndex = iCtrlID;
            BtnGuide.BtnCtrl.UseVisualStyleBackColor = false;

            BtnGuide.BtnCtrl.SetBitmap(BtnGuide.bm_Btn);
            BtnGuide.BtnCtrl.SetRegion(BtnGuide.bm_Btn_Mask);
            BtnGuide.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnGuide.BtnCtrl);
            iCtrlID++;

            foreach (IndvBtnInfo btnInfo in new IndvBtnInfo[] { BtnAudioModeLong, BtnSettingLong, BtnGuideLong })
            {
                btnInfo.BtnCtrl = new TransButton.TransButton();

                btnInfo.BtnCtrl.NumButtonState = btnInfo.iNumBtnState;
                btnInfo.BtnCtrl.AdjustImageLocation = new Point(0, 0);
                btnInfo.BtnCtrl.BackColor = Color.Transparent;
                btnInfo.BtnCtrl.Location = new Point(0, 0);
                btnInfo.BtnCtrl.Size = btnInfo.BtnSize;
                btnInfo.BtnCtrl.Text = btnInfo.iBtnCmd.ToString();
                btnInfo.BtnCtrl.TabIndex = iCtrlID;
                btnInfo.BtnCtrl.UseVisualStyleBackColor = false;

                btnInfo.BtnCtrl.SetBitmap(btnInfo.bm_Btn);
                btnInfo.BtnCtrl.SetRegion(btnInfo.bm_Btn_Mask);
                btnInfo.BtnCtrl.Click += new EventHandler(Btn_Click);

                BodyBasePanel.Controls.Add(btnInfo.BtnCtrl);
                iCtrlID++;
            }

            BtnSrcTV.BtnCtrl = new TransButton.TransButton();

            BtnSrcTV.BtnCtrl.NumButtonState = BtnSrcTV.iNumBtnState;
            BtnSrcTV.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnSrcTV.BtnCtrl.BackColor = Color.Transparent;
            BtnSrcTV.BtnCtrl.Location = new Point(0, 0);
            BtnSrcTV.BtnCtrl.Size = BtnSrcTV.BtnSize;
            BtnSrcTV.BtnCtrl.Text = BtnSrcTV.iBtnCmd.ToString();
            BtnSrcTV.BtnCtrl.TabIndex = iCtrlID;
            BtnSrcTV.BtnCtrl.UseVisualStyleBackColor = false;

            BtnSrcTV.BtnCtrl.SetBitmap(BtnSrcTV.bm_Btn);
            BtnSrcTV.BtnCtrl.SetRegion(BtnSrcTV.bm_Btn_Mask);
            BtnSrcTV.BtnCtrl.Click += new EventHandler(Btn_Click);


            BodyBasePanel.Controls.Add(BtnSrcTV.BtnCtrl);
            iCtrlID++;

            BtnSrcRD.BtnCtrl = new TransButton.TransButton();

            BtnSrcRD.BtnCtrl.NumButtonState = BtnSrcRD.iNumBtnState;
            BtnSrcRD.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnSrcRD.BtnCtrl.BackColor = Color.Transparent;
            BtnSrcRD.BtnCtrl.Location = new Point(0, 0);
            BtnSrcRD.BtnCtrl.Size = BtnSrcRD.BtnSize;
            BtnSrcRD.BtnCtrl.Text = BtnSrcRD.iBtnCmd.ToString();
            BtnSrcRD.BtnCtrl.TabIndex = iCtrlID;
            BtnSrcRD.BtnCtrl.UseVisualStyleBackColor = false;

            BtnSrcRD.BtnCtrl.SetBitmap(BtnSrcRD.bm_Btn);
            BtnSrcRD.BtnCtrl.SetRegion(BtnSrcRD.bm_Btn_Mask);
            BtnSrcRD.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnSrcRD.BtnCtrl);
            iCtrlID++;

            BtnChnDn.BtnCtrl = new TransButton.TransButton();

            BtnChnDn.BtnCtrl.NumButtonState = BtnChnDn.iNumBtnState;
            BtnChnDn.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnChnDn.BtnCtrl.BackColor = Color.Transparent;
            BtnChnDn.BtnCtrl.Location = new Point(0, 0);
            BtnChnDn.BtnCtrl.Size = BtnChnDn.BtnSize;
            BtnChnDn.BtnCtrl.Text = BtnChnDn.iBtnCmd.ToString();
            BtnChnDn.BtnCtrl.TabIndex = iCtrlID;
            BtnChnDn.BtnCtrl.UseVisualStyleBackColor = false;
            BtnChnDn.BtnCtrl.SetBitmap(BtnChnDn.bm_Btn);
            BtnChnDn.BtnCtrl.SetRegion(BtnChnDn.bm_Btn_Mask);
            BtnChnDn.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnChnDn.BtnCtrl);
            iCtrlID++;

            BtnChn.BtnCtrl = new TransButton.TransButton();

            BtnChn.BtnCtrl.NumButtonState = BtnChn.iNumBtnState;
            BtnChn.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnChn.BtnCtrl.BackColor = Color.Transparent;
            BtnChn.BtnCtrl.Location = new Point(0, 0);
            BtnChn.BtnCtrl.Size = BtnChn.BtnSize;
            BtnChn.BtnCtrl.Text = BtnChn.iBtnCmd.ToString();
            BtnChn.BtnCtrl.TabIndex = iCtrlID;
            BtnChn.BtnCtrl.UseVisualStyleBackColor = false;

            BtnChn.BtnCtrl.SetBitmap(BtnChn.bm_Btn);
            BtnChn.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnChn.BtnCtrl);
            iCtrlID++;

            BtnChnUp.BtnCtrl = new TransButton.TransButton();

            BtnChnUp.BtnCtrl.NumButtonState = BtnChnUp.iNumBtnState;
            BtnChnUp.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            BtnChnUp.BtnCtrl.BackColor = Color.Transparent;
            BtnChnUp.BtnCtrl.Location = new Point(0, 0);
            BtnChnUp.BtnCtrl.Size = BtnChnUp.BtnSize;
            BtnChnUp.BtnCtrl.Text = BtnChnUp.iBtnCmd.ToString();
            BtnChnUp.BtnCtrl.TabIndex = iCtrlID;
            BtnChnUp.BtnCtrl.UseVisualStyleBackColor = false;

            BtnChnUp.BtnCtrl.SetBitmap(BtnChnUp.bm_Btn);
            BtnChnUp.BtnCtrl.SetRegion(BtnChnUp.bm_Btn_Mask, new Point(BtnChnUp.bm_Btn_Mask.Width - 1, 0));
            BtnChnUp.BtnCtrl.Click += new EventHandler(Btn_Click);

            BodyBasePanel.Controls.Add(BtnChnUp.BtnCtrl);
            iCtrlID++;
           
            foreach (IndvBtnInfo btnInfo in new IndvBtnInfo[] { BtnAudioMode, BtnAudioModeLong, BtnSetting, BtnSettingLong, BtnGuide, BtnGuideLong, BtnSrcTV, BtnSrcRD })
                btnInfo.BtnCtrl.VisibleChanged += new EventHandler(SlotBtn_VisibleChanged);
            #endregion

            UpdateGUIResource();

            return true;
        }

        /// <summary>
        /// Resource의 새로운 크기에 대해서 각 컨트롤들을 재배치
        /// </summary>
        public void UpdateGUIResource()
        {
            Size CtrlAreaSize = new Size(0, 0);

            if (_bDisplayFFRWBtn)
            {
                CtrlAreaSize.Width =    BtnSkipFront.BtnSize.Width + UpperRowBtnGap +
                                        BtnStop.BtnSize.Width + UpperRowBtnGap +
                                        BtnPause.BtnSize.Width + UpperRowBtnGap +
                                        BtnPlay.BtnSize.Width + UpperRowBtnGap +
                                        BtnFFwd.BtnSize.Width + UpperRowBtnGap +
                                        BtnRecord.BtnSize.Width;
            }
            else
            {
                CtrlAreaSize.Width =    BtnSkipFront.BtnSize.Width + UpperRowBtnGap +                                        
                                        BtnStop.BtnSize.Width + UpperRowBtnGap +
                                        BtnPause.BtnSize.Width + UpperRowBtnGap +
                                        BtnPlay.BtnSize.Width + UpperRowBtnGap +                                        
                                        BtnRecord.BtnSize.Width;
            }

            CtrlAreaSize.Height = BtnSkipFront.BtnSize.Height + UpperLowerRowBtnGap + BtnVolDn.BtnSize.Height;
                        
            Point CtrlAreaLoc 
                = new Point(BtnAreaLoc.X + (BtnAreaSize.Width / 2 - CtrlAreaSize.Width / 2),
                            BtnAreaLoc.Y + (BtnAreaSize.Height / 2 - CtrlAreaSize.Height / 2));

            #region 상단 열
           
            BtnSkipFront.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += BtnSkipFront.BtnSize.Width + iUpperRowBtnGap;

            BtnStop.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += BtnStop.BtnSize.Width + iUpperRowBtnGap;

            BtnPause.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += BtnPause.BtnSize.Width + iUpperRowBtnGap;

            BtnPlay.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += BtnPlay.BtnSize.Width + iUpperRowBtnGap;

            if (_bDisplayFFRWBtn)
            {
                BtnFFwd.BtnCtrl.Location = CtrlAreaLoc;
                CtrlAreaLoc.X += BtnFFwd.BtnSize.Width + iUpperRowBtnGap;
            }

            BtnRecord.BtnCtrl.Location = CtrlAreaLoc;
          

            #endregion

            #region 하단 열

            CtrlAreaLoc = new Point(BtnAreaLoc.X + (BtnAreaSize.Width / 2 - CtrlAreaSize.Width / 2),
                        BtnAreaLoc.Y 
                        + (BtnAreaSize.Height / 2 - CtrlAreaSize.Height / 2) 
                        + BtnSkipFront.BtnSize.Height + UpperLowerRowBtnGap);
            
            BtnVolDn.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += BtnVolDn.BtnSize.Width;
                        
            #region Vol Level 01 ~ 07

            for (int i = 0; i < 7; i++)  BtnVolLevels[i].BtnCtrl.Location = CtrlAreaLoc;
            
            CtrlAreaLoc.X += BtnVolLevels[0].BtnSize.Width;

            #endregion

            BtnVolUp.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += BtnVolUp.BtnSize.Width + LowerRowBtnGap;

            BtnAudioMode.BtnCtrl.Location = CtrlAreaLoc;
            BtnAudioModeLong.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += SlotWidth(BtnAudioMode, BtnAudioModeLong);

            BtnSetting.BtnCtrl.Location = CtrlAreaLoc;
            BtnSettingLong.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += SlotWidth(BtnSetting, BtnSettingLong);

            BtnGuide.BtnCtrl.Location = CtrlAreaLoc;
            BtnGuideLong.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += SlotWidth(BtnGuide, BtnGuideLong);

            #region 소스 (TV / 라디오)

            BtnSrcTV.BtnCtrl.Location = CtrlAreaLoc;
            BtnSrcRD.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += SlotWidth(BtnSrcTV, BtnSrcRD);

            #endregion

            #region 채널 UP DOWN


            BtnChnDn.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += BtnChnDn.BtnSize.Width;

            BtnChn.BtnCtrl.Location = CtrlAreaLoc;
            CtrlAreaLoc.X += BtnChn.BtnSize.Width;

            BtnChnUp.BtnCtrl.Location = CtrlAreaLoc;

            if (this.IsTVMode)
            {
                BtnChnDn.BtnCtrl.Visible = true;
                BtnChn.BtnCtrl.Visible = true;
                BtnChnUp.BtnCtrl.Visible = true;
            }
            else
            {
                BtnChnDn.BtnCtrl.Visible = false;
                BtnChn.BtnCtrl.Visible = false;
                BtnChnUp.BtnCtrl.Visible = false;
            }
            #endregion

            #endregion
        
        }

        #region Header Display Label

        private StringBuilder _StrCurrPlaybackTime = new StringBuilder();
        private StringBuilder _StrMaxPlaybackTime = new StringBuilder();

        public TimeSpan CurrPlaybackTimeDuration
        {
            set
            {
                _StrCurrPlaybackTime = new StringBuilder();
                int iHours = (int)value.TotalHours;

                if (iHours > 99)
                {
                    _StrCurrPlaybackTime.AppendFormat("{0:000}" + ":" + "{1:00}" + ":" + "{2:00}",
                                        iHours, value.Minutes,
                                        value.Seconds);
                }
                else
                {
                    _StrCurrPlaybackTime.AppendFormat("{0:00}" + ":" + "{1:00}" + ":" + "{2:00}",
                                        iHours, value.Minutes,
                                        value.Seconds);
                }
                                         
                CurrPlaybackDurationLabel.Text = _StrCurrPlaybackTime.ToString();
            }
        }

        public TimeSpan MaxPlaybackTimeDuration
        {
            set
            {
                _StrMaxPlaybackTime = new StringBuilder();
                int iHours = (int)value.TotalHours;

                if (iHours > 99)
                {
                    _StrMaxPlaybackTime.AppendFormat("{0:000}" + ":" + "{1:00}" + ":" + "{2:00}",
                                        iHours, value.Minutes,
                                        value.Seconds);
                }
                else
                {
                    _StrMaxPlaybackTime.AppendFormat("{0:00}" + ":" + "{1:00}" + ":" + "{2:00}",
                                        iHours, value.Minutes,
                                        value.Seconds);
                }
                                    
                MaxPlaybackDurationLabel.Text = _StrMaxPlaybackTime.ToString();
            }
        }

        public bool DisplayCurrPlaybackTimeDuration { set { CurrPlaybackDurationLabel.Visible = value; } }
        public bool DisplayMaxPlaybackTimeDuration { set { MaxPlaybackDurationLabel.Visible = value; } }

        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BodyBasePanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.HeaderBasePanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.HeaderPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.HdrMiddlePanel = new System.Windows.Forms.Panel();
            this.HdrRightPanel = new System.Windows.Forms.Panel();
            this.MaxPlaybackDurationLabel = new System.Windows.Forms.Label();
            this.HdrLeftPanel = new System.Windows.Forms.Panel();
            this.CurrPlaybackDurationLabel = new System.Windows.Forms.Label();
            this.HeaderBasePanel.SuspendLayout();
            this.HeaderPanel.SuspendLayout();
            this.HdrRightPanel.SuspendLayout();
            this.HdrLeftPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BodyBasePanel
            // 
            this.BodyBasePanel.BackColor = System.Drawing.Color.Transparent;
            this.BodyBasePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BodyBasePanel.Location = new System.Drawing.Point(0, 20);
            this.BodyBasePanel.Name = "BodyBasePanel";
            this.BodyBasePanel.Size = new System.Drawing.Size(522, 75);
            this.BodyBasePanel.TabIndex = 1;                        
            this.BodyBasePanel.Resize += new System.EventHandler(this.BodyBasePanel_Resize);
            // 
            // HeaderBasePanel
            // 
            this.HeaderBasePanel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderBasePanel.Controls.Add(this.HeaderPanel);
            this.HeaderBasePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderBasePanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderBasePanel.Name = "HeaderBasePanel";
            this.HeaderBasePanel.Size = new System.Drawing.Size(522, 20);
            this.HeaderBasePanel.TabIndex = 0;
            // 
            // HeaderPanel
            //            
            this.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(232, 231, 231);
            this.HeaderPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;            
            this.HeaderPanel.Controls.Add(this.HdrMiddlePanel);
            this.HeaderPanel.Controls.Add(this.HdrRightPanel);
            this.HeaderPanel.Controls.Add(this.HdrLeftPanel);
            this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Padding = new System.Windows.Forms.Padding(2, 1, 2, 1);    // 15 px inside the 17 px header: Mono draws no label text in less than 14
            this.HeaderPanel.Size = new System.Drawing.Size(522, 20);
            this.HeaderPanel.TabIndex = 0;
            // 
            // HdrMiddlePanel
            //            
            this.HdrMiddlePanel.BackColor = System.Drawing.Color.Black;
            this.HdrMiddlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HdrMiddlePanel.Location = new System.Drawing.Point(62, 2);
            this.HdrMiddlePanel.Name = "HdrMiddlePanel";
            this.HdrMiddlePanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.HdrMiddlePanel.Size = new System.Drawing.Size(398, 16);
            this.HdrMiddlePanel.TabIndex = 2;
            this.HdrMiddlePanel.Paint +=new System.Windows.Forms.PaintEventHandler(this.HdrMiddlePanel_Paint);            
            // 
            // HdrRightPanel
            // 
            this.HdrRightPanel.BackColor = System.Drawing.Color.Black;
            this.HdrRightPanel.Controls.Add(this.MaxPlaybackDurationLabel);
            this.HdrRightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.HdrRightPanel.Location = new System.Drawing.Point(460, 2);
            this.HdrRightPanel.Name = "HdrRightPanel";
            this.HdrRightPanel.Size = new System.Drawing.Size(60, 16);
            this.HdrRightPanel.TabIndex = 1;
            // 
            // MaxPlaybackDurationLabel
            // 
            this.MaxPlaybackDurationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MaxPlaybackDurationLabel.ForeColor = System.Drawing.Color.FromArgb(232, 231, 231);
            this.MaxPlaybackDurationLabel.Location = new System.Drawing.Point(0, 0);
            this.MaxPlaybackDurationLabel.Name = "MaxPlaybackDurationLabel";
            this.MaxPlaybackDurationLabel.Size = new System.Drawing.Size(60, 16);
            this.MaxPlaybackDurationLabel.TabIndex = 0;
            this.MaxPlaybackDurationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.MaxPlaybackDurationLabel.Visible = false;
            // 
            // HdrLeftPanel
            // 
            this.HdrLeftPanel.BackColor = System.Drawing.Color.Black;
            this.HdrLeftPanel.Controls.Add(this.CurrPlaybackDurationLabel);
            this.HdrLeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.HdrLeftPanel.Location = new System.Drawing.Point(2, 2);
            this.HdrLeftPanel.Name = "HdrLeftPanel";
            this.HdrLeftPanel.Size = new System.Drawing.Size(60, 16);
            this.HdrLeftPanel.TabIndex = 0;
            // 
            // CurrPlaybackDurationLabel
            // 
            this.CurrPlaybackDurationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CurrPlaybackDurationLabel.ForeColor = System.Drawing.Color.FromArgb(232, 231, 231);
            this.CurrPlaybackDurationLabel.Location = new System.Drawing.Point(0, 0);
            this.CurrPlaybackDurationLabel.Name = "CurrPlaybackDurationLabel";
            this.CurrPlaybackDurationLabel.Size = new System.Drawing.Size(60, 16);
            this.CurrPlaybackDurationLabel.TabIndex = 0;
            this.CurrPlaybackDurationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.CurrPlaybackDurationLabel.Visible = false;
            // 
            // ControlPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            this.Controls.Add(this.BodyBasePanel);
            this.Controls.Add(this.HeaderBasePanel);
            this.Name = "ControlPanel";
            this.Size = new System.Drawing.Size(522, 95);
            this.HeaderBasePanel.ResumeLayout(false);
            this.HeaderPanel.ResumeLayout(false);
            this.HdrRightPanel.ResumeLayout(false);
            this.HdrLeftPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private DoubleBufferedPanel.DoubleBufferedPanel HeaderBasePanel;
        private DoubleBufferedPanel.DoubleBufferedPanel BodyBasePanel;
        private DoubleBufferedPanel.DoubleBufferedPanel HeaderPanel;
        private System.Windows.Forms.Panel HdrLeftPanel;
        private System.Windows.Forms.Panel HdrRightPanel;
        private System.Windows.Forms.Panel HdrMiddlePanel;
        private System.Windows.Forms.Label CurrPlaybackDurationLabel;
        private System.Windows.Forms.Label MaxPlaybackDurationLabel;
    }
}
