/*
 * A skinned panel with three stacked tab buttons on the left, three overlapping data areas on the
 * right and a bottom bar that shows either a colour-mapped five-way pad with a back button or a
 * reload button. The host assigns every bitmap and IndvBtnInfo property, then calls
 * RenderGUIResource once to build the TransButtons and apply the backgrounds. After that, setting
 * CurrViewMode highlights one tab, shows its data area and picks the bar variant through
 * NaviPanelType. Tab, back and reload clicks send the integer kept in each button's Text to the
 * single BtnClicked callback, and pad clicks send an entry of NaviBtnCmdArr. CurrViewMode relies
 * on the BtnCtrl objects that RenderGUIResource creates, so it must be set after that call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DoubleBufferedPanel;

namespace DataPanel
{
    public partial class DataPanel : UserControl
    {
        #region definition Fields

        /// <summary>
        /// Tiled backgrounds for the tab strip, the bottom bar and the data body. RenderGUIResource
        /// reads them once, so changing them later has no effect until the panels are set again.
        /// </summary>
        private Bitmap _bm_TabBaseBkgnd;
        private Bitmap _bm_NaviBaseBkgnd;
        private Bitmap _bm_DataBodyBaseBkgnd;

        /// <summary>
        /// Each info supplies the size, state count, bitmaps, mask and command code for one button,
        /// and RenderGUIResource stores the created TransButton back into its BtnCtrl.
        /// </summary>
        private IndvBtnInfo _TabBtn_TV;
        private IndvBtnInfo _TabBtn_Record;
        private IndvBtnInfo _TabBtn_Data;
        private IndvBtnInfo _BackBtn;
        private IndvBtnInfo _ReloadBtn;

        /// <summary>
        /// Norm is what the pad shows at rest. Mask is never displayed: it is a hit map whose pixel
        /// colours pick the pressed image and the command. The five Pressed images are swapped in
        /// while the mouse is held.
        /// </summary>
        private Bitmap _bmNaviBtn_Norm;
        private Bitmap _bmNaviBtn_Mask;
        private Bitmap _bmNaviBtn_EnterPressed;
        private Bitmap _bmNaviBtn_UpPressed;
        private Bitmap _bmNaviBtn_DownPressed;
        private Bitmap _bmNaviBtn_LeftPressed;
        private Bitmap _bmNaviBtn_RightPressed;

        /// <summary>
        /// In is used as the reload bar's background and Out as the navigation bar's background.
        /// Their sizes set each bar's size.
        /// </summary>
        private Bitmap _bmNaviBarBase_In;
        private Bitmap _bmNaviBarBase_Out;

        /// <summary>
        /// A value of 1 shows the pad bar. Any other value shows the reload bar, and ShowPanel uses
        /// 2 for those views.
        /// </summary>
        private int _iNaviPanelType = 1;
        /// <summary>
        /// Command codes sent by the pad, indexed 0 Enter, 1 Up, 2 Down, 3 Left, 4 Right. All five
        /// start at zero until the host sets them, and MouseUp indexes up to 4, so any array
        /// assigned here needs at least five entries.
        /// </summary>
        private int[] _iNaviBtnCommandArr = new int[5];

        /// <summary>
        /// Key colours for the mask bitmap, compared with Color == against GetPixel results. A mask
        /// pixel must match one of these ARGB values exactly, fully opaque, or it counts as no key.
        /// Blended edge pixels therefore do nothing.
        /// </summary>
        readonly private Color clrKeyNavi_Enter = Color.FromArgb(0xFF, 0xFF, 0xFF, 0x00);
        readonly private Color clrKeyNavi_Up = Color.FromArgb(0xFF, 0xFF, 0x40, 0x40);
        readonly private Color clrKeyNavi_Down = Color.FromArgb(0xFF, 0x00, 0x00, 0xFF);
        readonly private Color clrKeyNavi_Left = Color.FromArgb(0xFF, 0x00, 0xFF, 0x00);
        readonly private Color clrKeyNavi_Right = Color.FromArgb(0xFF, 0xC0, 0xC0, 0x00);

        /// <summary>
        /// Horizontal offsets inside the bottom bars. The vertical position is always computed to
        /// centre each control in its bar.
        /// </summary>
        readonly private int iNaviBtnDistFromLeft = 40;
        readonly private int iBackBtnDistFromLeft = 120;
        readonly private int iReloadBtnDistFromLeft = 120;

        /// <summary>
        /// Single callbacks rather than multicast events. Each Set call replaces the previous one,
        /// and null disables notification.
        /// </summary>
        private BtnClicked_delegate BtnClicked_Event;
        private WaitCancel_delegate WaitCancel_Event;

        /// <summary>
        /// Tasks of the record-cell menu, passed to the host with the chosen cell.
        /// </summary>
        public const int TASK_PLAYBACK = 0;
        public const int TASK_DELETE = 1;
        
        #endregion

        #region Properties
        public Bitmap TabBaseBkgndBitmap
        {
            get { return _bm_TabBaseBkgnd; }
            set { _bm_TabBaseBkgnd = value; }
        }
        public Bitmap NaviBaseBkgndBitmap
        {
            get { return _bm_NaviBaseBkgnd; }
            set { _bm_NaviBaseBkgnd = value; }
        }
        public Bitmap DataBodyBaseBkgndBitmap
        {
            get { return _bm_DataBodyBaseBkgnd; }
            set { _bm_DataBodyBaseBkgnd = value; }
        }
        public Bitmap NaviBtn_Norm_Bitmap
        {
            get { return _bmNaviBtn_Norm; }
            set { _bmNaviBtn_Norm = value; }
        }
        public Bitmap NaviBtn_Mask_Bitmap
        {
            get { return _bmNaviBtn_Mask; }
            set { _bmNaviBtn_Mask = value; }
        }
        public Bitmap NaviBtn_EnterPressed_Bitmap
        {
            get { return _bmNaviBtn_EnterPressed; }
            set { _bmNaviBtn_EnterPressed = value; }
        }
        public Bitmap NaviBtn_UpPressed_Bitmap
        {
            get { return _bmNaviBtn_UpPressed; }
            set { _bmNaviBtn_UpPressed = value; }
        }
        public Bitmap NaviBtn_DownPressed_Bitmap
        {
            get { return _bmNaviBtn_DownPressed; }
            set { _bmNaviBtn_DownPressed = value; }
        }
        public Bitmap NaviBtn_LeftPressed_Bitmap
        {
            get { return _bmNaviBtn_LeftPressed; }
            set { _bmNaviBtn_LeftPressed = value; }
        }
        public Bitmap NaviBtn_RightPressed_Bitmap
        {
            get { return _bmNaviBtn_RightPressed; }
            set { _bmNaviBtn_RightPressed = value; }
        }
        public Bitmap NaviBar_Base_In_Bitmap
        {
            get { return _bmNaviBarBase_In; }
            set { _bmNaviBarBase_In = value; }
        }
        public Bitmap NaviBar_Base_Out_Bitmap
        {
            get { return _bmNaviBarBase_Out; }
            set { _bmNaviBarBase_Out = value; }
        }
        public IndvBtnInfo TabBtn_TV
        {
            get { return _TabBtn_TV; }
            set { _TabBtn_TV = value; }
        }
        public IndvBtnInfo TabBtn_Record
        {
            get { return _TabBtn_Record; }
            set { _TabBtn_Record = value; }
        }
        public IndvBtnInfo TabBtn_Data
        {
            get { return _TabBtn_Data; }
            set { _TabBtn_Data = value; }
        }
        public IndvBtnInfo Button_Back
        {
            get { return _BackBtn; }
            set { _BackBtn = value; }
        }
        public IndvBtnInfo Button_Reload
        {
            get { return _ReloadBtn; }
            set { _ReloadBtn = value; }
        }

        /// <summary>
        /// The setter stores the array reference itself, so later edits the host makes to that
        /// array take effect on the next pad click.
        /// </summary>
        public int[] NaviBtnCmdArr
        {
            get { return _iNaviBtnCommandArr; }
            set { _iNaviBtnCommandArr = value; }
        }

        /// <summary>
        /// The getter ignores CancelWaitButton and reports true if either the label or the bar is
        /// visible. The setter toggles all three together and recentres them across DataArea_TV's
        /// client width, keeping each control's Y. For example, with width 181 and a 100-wide bar,
        /// X = 90 - 50 = 40, and the label aligns to 40. The 75-wide cancel button gets 90 - 37 =
        /// 53. These controls live inside DataArea_TV, so they only show while the TV view is
        /// visible.
        /// </summary>
        public bool ShowWaitMessage
        {
            get
            {
                if ((WaitMsgLabel.Visible == true) || (WaitProgressBar.Visible == true))
                { 
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                WaitMsgLabel.Visible = value;
                WaitProgressBar.Visible = value;
                CancelWaitButton.Visible = value;

                WaitProgressBar.Location = new Point((DataArea_TV.ClientSize.Width / 2) - (WaitProgressBar.Size.Width / 2), WaitProgressBar.Location.Y);
                WaitMsgLabel.Location = new Point(WaitProgressBar.Location.X, WaitMsgLabel.Location.Y);
                CancelWaitButton.Location = new Point((DataArea_TV.ClientSize.Width / 2) - (CancelWaitButton.Size.Width / 2), CancelWaitButton.Location.Y);
            }
        }

        /// <summary>
        /// ProgressBar.Value rejects values outside Minimum..Maximum, which the designer sets to
        /// 0..100, with an ArgumentOutOfRangeException.
        /// </summary>
        public int WaitProgressLevel
        {
            get { return WaitProgressBar.Value; }
            set { WaitProgressBar.Value = value; }
        }

        /// <summary>
        /// The data areas are exposed so the host can add its own child controls or draw into them.
        /// Only the one matching CurrViewMode is visible at a time.
        /// </summary>
        public DoubleBufferedPanel.DoubleBufferedPanel TVListAreaPanelCtrl
        {
            get { return DataArea_TV; }
        }

        public DoubleBufferedPanel.DoubleBufferedPanel RecordListAreaPanelCtrl
        {
            get { return DataArea_Record; }
        }

        public DoubleBufferedPanel.DoubleBufferedPanel DataAreaPanelCtrl
        {
            get { return DataArea_Data; }
        }

        /// <summary>
        /// Reading Control.Handle forces the native window to be created if it does not exist yet.
        /// </summary>
        public IntPtr TVListAreaHandle
        {
            get { return DataArea_TV.Handle; }
        }
        public IntPtr RecordListAreaHandle
        {
            get { return DataArea_Record.Handle; }
        }

        public IntPtr DataAreaHandle
        {
            get { return DataArea_Data.Handle; }
        }

        /// <summary>
        /// The null checks let the value be stored even before the child panels exist. Both bars
        /// are docked at the same edge of the bottom bar, so toggling Visible is what makes the
        /// chosen bar appear.
        /// </summary>
        public int NaviPanelType
        {
            get { return _iNaviPanelType; }
            set 
            {
                _iNaviPanelType = value;
                if (_iNaviPanelType == 1) // 詳細画面 戻る矢印 型
                {
                    if (NavigationPanel_Reload != null)
                    {
                        NavigationPanel_Reload.Visible = false;
                    }
                    if (NavigationPanel_Navi != null)
                    {
                        NavigationPanel_Navi.Visible = true;
                    }
                }
                else // ０：標準／２：それ以外 リロードボタン 型
                {
                    if (NavigationPanel_Reload != null)
                    {
                        NavigationPanel_Reload.Visible = true;
                    }
                    if (NavigationPanel_Navi != null)
                    {
                        NavigationPanel_Navi.Visible = false;
                    }
                }
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataPanel()
        {
            // This only builds the child controls. No skin is applied and no buttons exist until
            // RenderGUIResource runs.
            InitializeComponent();
            
        }

        /// <summary>
        /// Applies the skin bitmaps and creates the five TransButtons, always returning true. It
        /// reads sizes from NaviBaseBkgndBitmap, both bar bitmaps and the pad bitmap, and fields of
        /// every IndvBtnInfo, so all of them must be assigned before the call. Each call adds a new
        /// set of buttons without removing earlier ones, so call it once.
        /// </summary>
        public bool RenderGUIResource()
        {
            #region TabPanel作成
            TabPanel.BackgroundImage = TabBaseBkgndBitmap;
            TabPanel.BackgroundImageLayout = ImageLayout.Tile;
            #endregion

            #region NavigationPanel作成
            NavigationPanel.BackgroundImage = NaviBaseBkgndBitmap;
            NavigationPanel.BackgroundImageLayout = ImageLayout.Tile;
            // NavigationPanel is docked to the bottom, so matching its height to the bitmap shows
            // exactly one tile row. DataBodyBasePanel fills whatever height remains.
            NavigationPanel.Height = NaviBaseBkgndBitmap.Height;
            #endregion

            #region DataAreaPanel作成
            DataBodyBasePanel.BackgroundImage = DataBodyBaseBkgndBitmap;
            DataBodyBasePanel.BackgroundImageLayout = ImageLayout.Tile;
            #endregion

            #region NavigationPanel_Navi（ナビゲーション矢印バー）作成
            // Docked right inside the bottom bar, the bitmap's width sets the bar's width. The
            // reload bar below is docked the same way, and only one of the two is visible.
            NavigationPanel_Navi.Dock = DockStyle.Right;
            NavigationPanel_Navi.BackgroundImage = NaviBar_Base_Out_Bitmap;
            NavigationPanel_Navi.Size = new Size(NaviBar_Base_Out_Bitmap.Width, NaviBar_Base_Out_Bitmap.Height);
            #endregion
            #region NavigationPanel_Reload作成 (リロードボタン)
            NavigationPanel_Reload.Dock = DockStyle.Right;
            NavigationPanel_Reload.BackgroundImage = NaviBar_Base_In_Bitmap;
            NavigationPanel_Reload.Size = new Size(NaviBar_Base_In_Bitmap.Width, NaviBar_Base_In_Bitmap.Height);
            #endregion
            // Assigning the property to itself reruns its setter, so bar visibility matches the
            // stored type now that both bars are configured.
            NaviPanelType = NaviPanelType; // Reload ⇔ Navi 切り替え

            #region ナビゲーションボタン作成
            NaviBtn_PictureBox.BackgroundImage = NaviBtn_Norm_Bitmap;
            NaviBtn_PictureBox.Width = NaviBtn_Norm_Bitmap.Width;
            NaviBtn_PictureBox.Height = NaviBtn_Norm_Bitmap.Height;
            // Centres the pad vertically. With the designer's bar height of 68 and a 39-high pad,
            // Y = 34 - 19 = 15. The PictureBox takes the normal bitmap's size, and the mouse
            // handlers use that size for mask lookups.
            NaviBtn_PictureBox.Location = new Point(iNaviBtnDistFromLeft, (NavigationPanel_Navi.Height / 2) - (NaviBtn_PictureBox.Height / 2));
            #endregion

            #region 戻るボタン作成
            {
                int index = 0;
                // The back button lives in the pad bar, so it is hidden together with the pad
                // whenever the reload bar is chosen.
                Button_Back.BtnCtrl = new TransButton.TransButton();
                Button_Back.BtnCtrl.NumButtonState = Button_Back.iNumBtnState;
                Button_Back.BtnCtrl.AdjustImageLocation = new Point(0, 0);
                Button_Back.BtnCtrl.BackColor = Color.Transparent;
                Button_Back.BtnCtrl.Location = new Point(iBackBtnDistFromLeft, (NavigationPanel_Navi.Height / 2) - (Button_Back.BtnSize.Height / 2));
                Button_Back.BtnCtrl.Size = Button_Back.BtnSize;
                // The command code travels as the button's Text, and Btn_Click parses it back with
                // Convert.ToInt32, so Text must stay a decimal integer string.
                Button_Back.BtnCtrl.Text = Button_Back.iBtnCmd.ToString();
                // Both the back and reload buttons get TabIndex 0. Each is alone in its own parent
                // panel, so they do not share a tab order.
                Button_Back.BtnCtrl.TabIndex = index;
                Button_Back.BtnCtrl.UseVisualStyleBackColor = false;
                Button_Back.BtnCtrl.SetBitmap(Button_Back.bm_Btn);
                Button_Back.BtnCtrl.SetRegion(Button_Back.bm_Btn_Mask);
                Button_Back.BtnCtrl.Click += new EventHandler(Btn_Click);
                NavigationPanel_Navi.Controls.Add(Button_Back.BtnCtrl);
            }
            #endregion
            #region リロードボタン作成
            {
                int index = 0;
                // Same construction as the back button, but parented to the reload bar and centred
                // on that bar's height.
                Button_Reload.BtnCtrl = new TransButton.TransButton();
                Button_Reload.BtnCtrl.NumButtonState = Button_Reload.iNumBtnState;
                Button_Reload.BtnCtrl.AdjustImageLocation = new Point(0, 0);
                Button_Reload.BtnCtrl.BackColor = Color.Transparent;
                Button_Reload.BtnCtrl.Location = new Point(iReloadBtnDistFromLeft, (NavigationPanel_Reload.Height / 2) - (Button_Reload.BtnSize.Height / 2));
                Button_Reload.BtnCtrl.Size = Button_Reload.BtnSize;
                Button_Reload.BtnCtrl.Text = Button_Reload.iBtnCmd.ToString();
                Button_Reload.BtnCtrl.TabIndex = index;
                Button_Reload.BtnCtrl.UseVisualStyleBackColor = false;
                Button_Reload.BtnCtrl.SetBitmap(Button_Reload.bm_Btn);
                Button_Reload.BtnCtrl.SetRegion(Button_Reload.bm_Btn_Mask);
                Button_Reload.BtnCtrl.Click += new EventHandler(Btn_Click);
                NavigationPanel_Reload.Controls.Add(Button_Reload.BtnCtrl);
            }
            #endregion

            #region タブボタン
            int index_TabBtn = 0;
            // The tabs stack vertically at Y = 0, h and 2h, where h is the TV tab's height. For
            // example, h = 80 gives Y = 0, 80 and 160. The Record and Data tabs overlap or leave
            // gaps if their heights differ from h.
            int buttonHeight = TabBtn_TV.BtnSize.Height;

            TabBtn_TV.BtnCtrl = new TransButton.TransButton();
            TabBtn_TV.BtnCtrl.NumButtonState = TabBtn_TV.iNumBtnState;
            TabBtn_TV.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            TabBtn_TV.BtnCtrl.BackColor = Color.Transparent;
            TabBtn_TV.BtnCtrl.Location = new Point(0, 0);
            TabBtn_TV.BtnCtrl.Size = TabBtn_TV.BtnSize;
            TabBtn_TV.BtnCtrl.Text = TabBtn_TV.iBtnCmd.ToString();
            TabBtn_TV.BtnCtrl.TabIndex = index_TabBtn;
            TabBtn_TV.BtnCtrl.UseVisualStyleBackColor = false;
            TabBtn_TV.BtnCtrl.SetBitmap(TabBtn_TV.bm_Btn);
            TabBtn_TV.BtnCtrl.SetRegion(TabBtn_TV.bm_Btn_Mask);
            TabBtn_TV.BtnCtrl.Click += new EventHandler(Btn_Click);
            TabPanel.Controls.Add(TabBtn_TV.BtnCtrl);
            index_TabBtn++;

            TabBtn_Record.BtnCtrl = new TransButton.TransButton();
            TabBtn_Record.BtnCtrl.NumButtonState = TabBtn_Record.iNumBtnState;
            TabBtn_Record.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            TabBtn_Record.BtnCtrl.BackColor = Color.Transparent;
            TabBtn_Record.BtnCtrl.Location = new Point(0, buttonHeight);
            TabBtn_Record.BtnCtrl.Size = TabBtn_Record.BtnSize;
            TabBtn_Record.BtnCtrl.Text = TabBtn_Record.iBtnCmd.ToString();
            TabBtn_Record.BtnCtrl.TabIndex = index_TabBtn;
            TabBtn_Record.BtnCtrl.UseVisualStyleBackColor = false;
            TabBtn_Record.BtnCtrl.SetBitmap(TabBtn_Record.bm_Btn);
            TabBtn_Record.BtnCtrl.SetRegion(TabBtn_Record.bm_Btn_Mask);
            TabBtn_Record.BtnCtrl.Click += new EventHandler(Btn_Click);
            TabPanel.Controls.Add(TabBtn_Record.BtnCtrl);
            index_TabBtn++;

            TabBtn_Data.BtnCtrl = new TransButton.TransButton();
            TabBtn_Data.BtnCtrl.NumButtonState = TabBtn_Data.iNumBtnState;
            TabBtn_Data.BtnCtrl.AdjustImageLocation = new Point(0, 0);
            TabBtn_Data.BtnCtrl.BackColor = Color.Transparent;
            TabBtn_Data.BtnCtrl.Location = new Point(0, buttonHeight * 2);
            TabBtn_Data.BtnCtrl.Size = TabBtn_Data.BtnSize;
            TabBtn_Data.BtnCtrl.Text = TabBtn_Data.iBtnCmd.ToString();
            TabBtn_Data.BtnCtrl.TabIndex = index_TabBtn;
            TabBtn_Data.BtnCtrl.UseVisualStyleBackColor = false;
            TabBtn_Data.BtnCtrl.SetBitmap(TabBtn_Data.bm_Btn);
            TabBtn_Data.BtnCtrl.SetRegion(TabBtn_Data.bm_Btn_Mask);
            TabBtn_Data.BtnCtrl.Click += new EventHandler(Btn_Click);
            TabPanel.Controls.Add(TabBtn_Data.BtnCtrl);
            index_TabBtn++;
            #endregion

            return true;
        }

        #endregion

        #region Controls

        /// <summary>
        /// The setter does nothing while any tab info is null. Otherwise it stores the mode, sets
        /// StaySelectedType to 1 on the matching tab and 0 on the rest, and calls ShowPanel. A
        /// value matching none of the four modes leaves the tabs and panels unchanged. The setter
        /// uses each tab's BtnCtrl, which exists only after RenderGUIResource.
        /// </summary>
        public ViewMode CurrViewMode
        {
            get { return _CurrViewMode; }
            set
            {
                if ((TabBtn_TV == null) || (TabBtn_Record == null) || (TabBtn_Data == null))
                {
                    return;
                }

                _CurrViewMode = value;

                if (_CurrViewMode == ViewMode.ViewMode_Unknown)
                {
                    TabBtn_TV.BtnCtrl.StaySelectedType = 0;
                    TabBtn_Record.BtnCtrl.StaySelectedType = 0;
                    TabBtn_Data.BtnCtrl.StaySelectedType = 0;
                }
                else if (_CurrViewMode == ViewMode.ViewMode_TV)
                {
                    TabBtn_TV.BtnCtrl.StaySelectedType = 1;
                    TabBtn_Record.BtnCtrl.StaySelectedType = 0;
                    TabBtn_Data.BtnCtrl.StaySelectedType = 0;
                }
                else if (_CurrViewMode == ViewMode.ViewMode_Record)
                {
                    TabBtn_TV.BtnCtrl.StaySelectedType = 0;
                    TabBtn_Record.BtnCtrl.StaySelectedType = 1;
                    TabBtn_Data.BtnCtrl.StaySelectedType = 0;
                }
                else if (_CurrViewMode == ViewMode.ViewMode_Data)
                {
                    TabBtn_TV.BtnCtrl.StaySelectedType = 0;
                    TabBtn_Record.BtnCtrl.StaySelectedType = 0;
                    TabBtn_Data.BtnCtrl.StaySelectedType = 1;
                }

                // 指定画面を表示してやる　他は非表示
                ShowPanel(_CurrViewMode);
            }
        }

        private ViewMode _CurrViewMode;

        /// <summary>
        /// All three data areas fill the same parent, so hiding the other two is what reveals the
        /// chosen one, and Unknown hides all three. Only the Data view switches to the pad bar. TV,
        /// Record and Unknown switch to the reload bar.
        /// </summary>
        private void ShowPanel(ViewMode mode)
        {
            if (mode == ViewMode.ViewMode_Unknown)
            {
                DataArea_TV.Visible = false;
                DataArea_Record.Visible = false;
                DataArea_Data.Visible = false;
                NaviPanelType = 2;
            }
            else if (mode == ViewMode.ViewMode_TV)
            {
                DataArea_TV.Visible = true;
                DataArea_Record.Visible = false;
                DataArea_Data.Visible = false;
                NaviPanelType = 2;
            }
            else if (mode == ViewMode.ViewMode_Record)
            {
                DataArea_TV.Visible = false;
                DataArea_Record.Visible = true;
                DataArea_Data.Visible = false;
                NaviPanelType = 2;
            }
            else if (mode == ViewMode.ViewMode_Data)
            {
                DataArea_TV.Visible = false;
                DataArea_Record.Visible = false;
                DataArea_Data.Visible = true;
                NaviPanelType = 1;
            }
        }

        /// <summary>
        /// Scrolls the area of the given view to its top (First) or bottom (Last), e.g. the data
        /// area before a new BML page is loaded into it.
        /// </summary>
        public void ScrollDataPanel(ViewMode mode, ScrollEventType type)
        {
            DoubleBufferedPanel.DoubleBufferedPanel area = (mode == ViewMode.ViewMode_TV) ? DataArea_TV : (mode == ViewMode.ViewMode_Record) ? DataArea_Record : DataArea_Data;
            if (type == ScrollEventType.First) area.AutoScrollPosition = new Point(0, 0);
            else if (type == ScrollEventType.Last) area.AutoScrollPosition = new Point(0, area.DisplayRectangle.Height);
        }

        public void SetBtnClickEvent(BtnClicked_delegate bcd)
        {
            BtnClicked_Event = bcd;
        }

        public void SetWaitCancelEvent(WaitCancel_delegate wcd)
        {
            WaitCancel_Event = wcd;
        }

        /// <summary>
        /// Shared by every TransButton. It recovers the command from Text, which RenderGUIResource
        /// set from iBtnCmd. The cast requires the sender to be a Button.
        /// </summary>
        private void Btn_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            if (BtnClicked_Event != null)
            {
                // 貰ったイベント登録に従って通知しておく。
                BtnClicked_Event.Invoke(Convert.ToInt32(btn.Text));
            }
        }

        /// <summary>
        /// Shows the pressed image for the key colour under the cursor. A pixel matching no key
        /// leaves the current image unchanged. The lookup assumes the mask bitmap is the same size
        /// as the normal bitmap that sized the PictureBox.
        /// </summary>
        private void NaviBtn_PictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (NaviBtn_Mask_Bitmap.GetPixel(e.X, e.Y) == clrKeyNavi_Enter)
            {
                NaviBtn_PictureBox.BackgroundImage = NaviBtn_EnterPressed_Bitmap;
            }
            else if (NaviBtn_Mask_Bitmap.GetPixel(e.X, e.Y) == clrKeyNavi_Up)
            {
                NaviBtn_PictureBox.BackgroundImage = NaviBtn_UpPressed_Bitmap;
            }
            else if (NaviBtn_Mask_Bitmap.GetPixel(e.X, e.Y) == clrKeyNavi_Down)
            {
                NaviBtn_PictureBox.BackgroundImage = NaviBtn_DownPressed_Bitmap;
            }
            else if (NaviBtn_Mask_Bitmap.GetPixel(e.X, e.Y) == clrKeyNavi_Left)
            {
                NaviBtn_PictureBox.BackgroundImage = NaviBtn_LeftPressed_Bitmap;
            }
            else if (NaviBtn_Mask_Bitmap.GetPixel(e.X, e.Y) == clrKeyNavi_Right)
            {
                NaviBtn_PictureBox.BackgroundImage = NaviBtn_RightPressed_Bitmap;
            }
        }

        /// <summary>
        /// The normal image is restored first, even when no callback is set, so the pad never stays
        /// looking pressed.
        /// </summary>
        private void NaviBtn_PictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            NaviBtn_PictureBox.BackgroundImage = NaviBtn_Norm_Bitmap;

            if (BtnClicked_Event == null)
            {
                return;
            }
            // After a press, the PictureBox still receives MouseUp when the pointer is released
            // outside it, with coordinates beyond its bounds. GetPixel would throw there, so
            // releasing off the pad sends nothing.
            if ((e.X < 0) || (e.Y < 0) || (e.X >= NaviBtn_Mask_Bitmap.Width) || (e.Y >= NaviBtn_Mask_Bitmap.Height))
            {
                return;
            }

            // The command follows the colour under the release point, not the press point.
            // Pressing Up, dragging onto Down and releasing sends NaviBtnCmdArr[2].
            if (NaviBtn_Mask_Bitmap.GetPixel(e.X, e.Y) == clrKeyNavi_Enter)
            {
                BtnClicked_Event.Invoke(NaviBtnCmdArr[0]);
            }
            else if (NaviBtn_Mask_Bitmap.GetPixel(e.X, e.Y) == clrKeyNavi_Up)
            {
                BtnClicked_Event.Invoke(NaviBtnCmdArr[1]);
            }
            else if (NaviBtn_Mask_Bitmap.GetPixel(e.X, e.Y) == clrKeyNavi_Down)
            {
                BtnClicked_Event.Invoke(NaviBtnCmdArr[2]);
            }
            else if (NaviBtn_Mask_Bitmap.GetPixel(e.X, e.Y) == clrKeyNavi_Left)
            {
                BtnClicked_Event.Invoke(NaviBtnCmdArr[3]);
            }
            else if (NaviBtn_Mask_Bitmap.GetPixel(e.X, e.Y) == clrKeyNavi_Right)
            {
                BtnClicked_Event.Invoke(NaviBtnCmdArr[4]);
            }
        }
     
        /// <summary>
        /// Only notifies the host. The wait widgets stay visible until the host sets
        /// ShowWaitMessage to false.
        /// </summary>
        private void CancelWaitButton_Click(object sender, EventArgs e)
        {
            if (WaitCancel_Event != null)
            {
                WaitCancel_Event.Invoke();
            }
        }

        #endregion
    }
}
