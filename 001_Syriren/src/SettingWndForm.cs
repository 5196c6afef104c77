/*
 * Runs the settings window: it loads skin bitmaps from a resource library to draw a borderless
 * frame with its own drag handling and title buttons, builds two XPTable channel lists for TV and
 * radio, and runs channel scans by stepping the parent's tuner on timer ticks. Scan results,
 * manual adds, deletes and profile switches are all written through m_Parent.m_AppDBMgr, and the
 * tables and combo boxes are then rebuilt from it by the Reload and Update methods.
 * AppSet_Prop.iCurrPvwSource decides throughout whether the TV or the radio half is active. Load
 * must run InitGUI before any reload, because the reloads need the column and table models it
 * creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using NS_ManagedEagleDTV;
using XPTable.Models;
using XPTable.Editors;
using System.Drawing.Drawing2D;
using System.Diagnostics;

namespace Syriren
{
    public partial class SettingWndForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Skin pieces for the custom frame; the mask bitmaps pair with the image of the same name,
        /// and all are filled only by InitGUI when the resource library loads.
        /// </summary>
        private Bitmap bmTitle_Left;
        private Bitmap bmTitle_Left_mask;
        private Bitmap bmTitle_Right;
        private Bitmap bmTitle_Right_mask;
        private Bitmap bmTitle_Center;
        private Bitmap bmStatus_Left;
        private Bitmap bmStatus_Left_mask;
        private Bitmap bmStatus_Right;
        private Bitmap bmStatus_Right_mask;
        private Bitmap bmStatus_Center;
        private Bitmap bmBody_Bkgnd;

        /// <summary>
        /// Owner window; every channel list, setting, tuning call and scan flag goes through it, so
        /// the form cannot work without it.
        /// </summary>
        public MainApp m_Parent;
        private bool m_bInitDone;
        /// <summary>
        /// True while a scan runs; TV and radio share this one flag, so both Start buttons toggle
        /// the same scan state.
        /// </summary>
        private bool m_bStartScan;
        /// <summary>
        /// Set whenever the channel list or profile changes here (scan saved, manual add, delete,
        /// profile switch) and exposed through ScanPerformed for the owner.
        /// </summary>
        private bool m_bScanPerformed;
        private bool m_bRecordLocationChanged;
        private bool m_bRequestCfmInPrgs;

        /// <summary>
        /// Frequency channel being scanned; holds a TV number (13..62) or a radio number (701..708)
        /// depending on the active source.
        /// </summary>
        private int m_iCurrChn;
        /// <summary>
        /// TV frequency range stepped by a scan and offered for manual add; both bounds are
        /// inclusive, giving 50 channels.
        /// </summary>
        private readonly int m_iMinChn = 13;
        private readonly int m_iMaxChn = 62;
        /// <summary>
        /// Extra ticks already spent on the current channel; reset to 0 whenever the scan moves on.
        /// </summary>
        private int m_iScanTickCount;
        /// <summary>
        /// A TV channel that reports a valid signal gets up to this many extra 3-second ticks of
        /// SDT refresh before the scan moves on, so it holds about 9 seconds against about 3 for an
        /// empty one.
        /// </summary>
        private readonly int MAX_TICK_COUNT = 2;

        /// <summary>
        /// Radio frequency range stepped by a scan, inclusive at both ends.
        /// </summary>
        private readonly int m_iMinChnRD = 701;
        private readonly int m_iMaxChnRD = 708;
        /// <summary>
        /// Radio waits up to this many 1-second ticks for the NIT to update before moving on.
        /// </summary>
        private readonly int MAX_TICK_COUNT_RD = 20;

        private IndvBtnInfo MinimizeBtnInfo = new IndvBtnInfo();
        private IndvBtnInfo ExitBtnInfo = new IndvBtnInfo();

        /// <summary>
        /// No initializer, so it is 0: the first column, which holds the remote channel number in
        /// both tables and serves as the row's key.
        /// </summary>
        private readonly int CHN_NUM_INDEX;
        private readonly int CHN_NAME_INDEX = 1;
        private readonly int TVPI_NAME_INDEX = 2;

        /// <summary>
        /// Row recorded by EditingStopped and read later by DelayUpdateTVPITimer_Tick.
        /// </summary>
        private int m_iLastEditedRow;
        /// <summary>
        /// Written by the background worker thread and read by the UI timer; the raw value is
        /// divided by 100 for display.
        /// </summary>
        private int m_iCurrentCNLevel;

        /// <summary>
        /// One menu shared by both channel tables; its delete handler works on the table of the
        /// active source, not on the table that was clicked.
        /// </summary>
        private ContextMenu m_ChnListMenu;
        private TVPIXMLNavMgr m_TVPIMgr = new TVPIXMLNavMgr();
        /// <summary>
        /// Browser processes started from the two links; a link starts a new one only when none is
        /// known or the last has exited.
        /// </summary>
        private Process m_BrowseCoyPageProcess;
        private Process m_BrowseRegPageProcess;
        private Size TitleBarBtnSize = new Size(20, 18);

        /// <summary>
        /// Loads the skin from MainApp.ResourceFileName and builds the frame, title buttons and
        /// both table column models. It returns false as soon as the file is missing, the library
        /// handle is zero or loading throws, and then it skips all layout; everything after the
        /// resource block assumes the bitmaps are non-null.
        /// </summary>
        protected bool InitGUI()
        {
            if (File.Exists(MainApp.ResourceFileName))
            {
                try
                {
                    // The library is disposed on leaving this block, so every bitmap must be
                    // loaded inside it.
                    using (ResourceLibrary ResLib = new ResourceLibrary())
                    {
                        //リソースファイルをロードしておく
                        ResLib.Filename = MainApp.ResourceFileName;
                        if (!ResLib.Handle.Equals(System.IntPtr.Zero))
                        {
                            //リソースライブラリからビットマップを取得
                            bmTitle_Left = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_TITLE_LEFT);
                            bmTitle_Left_mask = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_TITLE_LEFT_MASK);
                            bmTitle_Right = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_TITLE_RIGHT);
                            bmTitle_Right_mask = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_TITLE_RIGHT_MASK);
                            bmTitle_Center = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_TITLE_CENTER);
                            bmStatus_Left = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_STATUS_LEFT);
                            bmStatus_Left_mask = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_STATUS_LEFT_MASK);
                            bmStatus_Right = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_STATUS_RIGHT);
                            bmStatus_Right_mask = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_STATUS_RIGHT_MASK);
                            bmStatus_Center = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_STATUS_CENTER);
                            bmBody_Bkgnd = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_SETTING_BKGND);

                            // The command id is kept with the button and also stored in its Text,
                            // which Btn_Click parses back to decide what to do.
                            MinimizeBtnInfo.iBtnCmd = (int)IDB_BITMAP.IDB_MINIMIZE;
                            MinimizeBtnInfo.bm_Btn = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_MINIMIZE);
                            MinimizeBtnInfo.bm_Btn_Mask = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_MINIMIZE_MASK);

                            ExitBtnInfo.iBtnCmd = (int)IDB_BITMAP.IDB_EXIT;
                            ExitBtnInfo.bm_Btn = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_EXIT);
                            ExitBtnInfo.bm_Btn_Mask = ResourceLibrary.LoadBitmapResource(ResLib, (int)IDB_BITMAP.IDB_MINIMIZE_MASK);
                        }
                        else
                            return false;
                    }
                }
                catch
                {
                    return false;
                }
            }
            else
                return false;

            // Size comes from the owner, not from the designer's 341x483, grown by what the font
            // scaling added to the controls (none with the 6x12 design font).
            this.Size = m_Parent.SettingWndFormSize + (this.ClientSize - new Size(341, 483));

            //-- Body Panel --
            BodyPanelBase.BackColor = Color.FromArgb(0xff, 0x66, 0x66, 0x66);

            //-- Title Panel --
            TitlePanel.Height = bmTitle_Left.Height;
            // Side pieces take the exact bitmap size, and the centre piece fills the rest and
            // tiles its bitmap, so the bar stretches to any width.
            TitlePanel_Left.Width = bmTitle_Left.Width;
            TitlePanel_Left.Height = bmTitle_Left.Height;
            TitlePanel_Left.BackgroundImage = bmTitle_Left;

            TitlePanel_Right.Width = bmTitle_Right.Width;
            TitlePanel_Right.Height = bmTitle_Right.Height;
            TitlePanel_Right.BackgroundImage = bmTitle_Right;

            TitlePanel_Center.Height = bmTitle_Left.Height;
            TitlePanel_Center.BackgroundImage = bmTitle_Center;
            TitlePanel_Center.BackgroundImageLayout = ImageLayout.Tile;

            //-- Status Panel --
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

            //-- Body Panel --
            BodyPanel.BackgroundImage = bmBody_Bkgnd;
            BodyPanel.BackgroundImageLayout = ImageLayout.Tile;

            // Centres the title text vertically; for example a 22-pixel bar and a 16-pixel label
            // give Y = 11 - 8 = 3.
            TitleLabel.Location = new Point(0, TitlePanel.Height / 2 - TitleLabel.Height / 2);

            // タイトルバーボタンを作成
            int i = 0;
            ExitBtnInfo.BtnCtrl = new TransButton.TransButton();
            ExitBtnInfo.BtnCtrl.AdjustImageLocation = new System.Drawing.Point(0, 0);
            ExitBtnInfo.BtnCtrl.BackColor = System.Drawing.Color.Transparent;
            // Exit sits flush with the right edge of the centre panel and is centred vertically;
            // with a 311x22 panel and 20x18 buttons it lands at (291, 2).
            ExitBtnInfo.BtnCtrl.Location = new System.Drawing.Point(TitlePanel_Center.Width - TitleBarBtnSize.Width, TitlePanel_Center.Height / 2 - TitleBarBtnSize.Height / 2);
            ExitBtnInfo.BtnCtrl.Size = TitleBarBtnSize;
            ExitBtnInfo.BtnCtrl.Text = ExitBtnInfo.iBtnCmd.ToString();
            ExitBtnInfo.BtnCtrl.TabIndex = i;
            ExitBtnInfo.BtnCtrl.UseVisualStyleBackColor = false;
            ExitBtnInfo.BtnCtrl.SetBitmap(ExitBtnInfo.bm_Btn);
            ExitBtnInfo.BtnCtrl.SetRegion(ExitBtnInfo.bm_Btn_Mask);
            ExitBtnInfo.BtnCtrl.Click += new System.EventHandler(this.Btn_Click);
            TitlePanel_Center.Controls.Add(ExitBtnInfo.BtnCtrl);

            i++;

            MinimizeBtnInfo.BtnCtrl = new TransButton.TransButton();
            MinimizeBtnInfo.BtnCtrl.AdjustImageLocation = new System.Drawing.Point(0, 0);
            MinimizeBtnInfo.BtnCtrl.BackColor = System.Drawing.Color.Transparent;
            // Minimize is placed 2 pixels left of Exit, so with Exit at X 291 it lands at 291 - 20
            // - 2 = 269.
            MinimizeBtnInfo.BtnCtrl.Location = new System.Drawing.Point(ExitBtnInfo.BtnCtrl.Left - TitleBarBtnSize.Width - 2, TitlePanel_Center.Height / 2 - TitleBarBtnSize.Height / 2);
            MinimizeBtnInfo.BtnCtrl.Size = TitleBarBtnSize;
            MinimizeBtnInfo.BtnCtrl.Text = MinimizeBtnInfo.iBtnCmd.ToString();
            MinimizeBtnInfo.BtnCtrl.TabIndex = i;
            MinimizeBtnInfo.BtnCtrl.UseVisualStyleBackColor = false;
            MinimizeBtnInfo.BtnCtrl.SetBitmap(MinimizeBtnInfo.bm_Btn);
            MinimizeBtnInfo.BtnCtrl.SetRegion(MinimizeBtnInfo.bm_Btn_Mask);
            MinimizeBtnInfo.BtnCtrl.Click += new System.EventHandler(this.Btn_Click);
            TitlePanel_Center.Controls.Add(MinimizeBtnInfo.BtnCtrl);
            
            i++;
            
            // チャンネルリストテーブルを作成
            int totalColInitWidth;
            // TV columns start at 35 and 130 pixels; the guide-name column starts at 0 and is
            // widened below to fill what is left.
            int chn_num_col_width = 35;
            int chn_name_col_width = 130;
            int tvpi_name_col_width = 0;

            totalColInitWidth = chn_num_col_width;
            totalColInitWidth += chn_name_col_width;

            XPTable.Renderers.GradientHeaderRenderer HdrRender = new XPTable.Renderers.GradientHeaderRenderer();
            
            TextColumn ChnNumCol = new TextColumn("Ch", chn_num_col_width);
            ChnNumCol.Editable = false;
            ChnNumCol.Sortable = false;
            ChnNumCol.Alignment = ColumnAlignment.Center;

            TextColumn ChnNameCol = new TextColumn("番組名", chn_name_col_width);
            ChnNameCol.Editable = false;
            ChnNameCol.Sortable = false;
            ChnNameCol.Alignment = ColumnAlignment.Left;

            // Third column holds the programme guide name and is the only editable one; its
            // drop-down editor is replaced with a filled one by UpdateTVPINameComboBox.
            ComboBoxColumn TVPINameCol = new ComboBoxColumn("iEPG名", tvpi_name_col_width);
            TVPINameCol.Sortable = false;
            TVPINameCol.ShowDropDownButton = true;

            ComboBoxCellEditor ChnCBE = new ComboBoxCellEditor();
            ChnCBE.DropDownStyle = DropDownStyle.DropDownList;
            TVPINameCol.Editor = ChnCBE;
            // Gives the guide column the remaining width minus room for a vertical scroll bar;
            // with a display width of 300 and a 17-pixel scroll bar that is 300 - 165 - 17 = 118.
            TVPINameCol.Width = (ChnListTable.DisplayRectangle.Width - totalColInitWidth) - SystemInformation.VerticalScrollBarWidth;

            
            // Right-click menu for the TV table is wired here; the radio table's is wired in the
            // designer.
            ChnListTable.MouseClick += new MouseEventHandler(ChnListTable_MouseDown);
            // Double-click tunes the row's channel and EditingStopped saves a changed guide name,
            // both keyed by the remote number in column 0.
            ChnListTable.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.TVChnListTable_CellDoubleClicked);
            ChnListTable.EditingStopped += new XPTable.Events.CellEditEventHandler(this.ChnListTable_EditingStopped);

            ChnListTable.ColumnModel = new ColumnModel(new Column[] {
						ChnNumCol,
                        ChnNameCol,
						TVPINameCol,
                        });

            TextColumn ChnNumColRD = new TextColumn("Ch", chn_num_col_width);
            ChnNumColRD.Editable = false;
            ChnNumColRD.Sortable = false;
            ChnNumColRD.Alignment = ColumnAlignment.Center;
            ChnNumColRD.Width = 50;
            
            // Hidden column at index 1 holds the service id, which the delete handler reads to
            // remove radio channels.
            TextColumn ServiceIDColRD = new TextColumn("", chn_num_col_width);
            ServiceIDColRD.Visible = false;
            ServiceIDColRD.Editable = false;
            ServiceIDColRD.Sortable = false;
            ServiceIDColRD.Alignment = ColumnAlignment.Center;
            ServiceIDColRD.Width = 0;

            TextColumn ChnNameColRD = new TextColumn("番組名", chn_num_col_width);
            ChnNameColRD.Editable = false;
            ChnNameColRD.Sortable = false;
            ChnNameColRD.Alignment = ColumnAlignment.Left;
            // Name column fills the radio table's width after the 50-pixel channel column and a
            // scroll bar.
            ChnNameColRD.Width = (ChnListTable_RD.DisplayRectangle.Width - ChnNumColRD.Width) - SystemInformation.VerticalScrollBarWidth;

            ChnListTable_RD.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.RDChnListTable_CellDoubleClicked);
            ChnListTable_RD.ColumnModel = new ColumnModel(new Column[] {
						ChnNumColRD,
                        ServiceIDColRD,
                        ChnNameColRD,
                        });

            HdrRender.StartColor = Color.FromArgb(0xff, 0xdf, 0xdf, 0xdf);
            HdrRender.EndColor = Color.FromArgb(0xff, 0x8e, 0x8c, 0x8c);

            // Both tables share one header renderer instance, so a change to its colours affects
            // both.
            ChnListTable.HeaderRenderer = HdrRender;
            ChnListTable_RD.HeaderRenderer = HdrRender;

            // Table properties
            ChnListTable.FullRowSelect = true;
            ChnListTable.GridLines = GridLines.Both;
            ChnListTable.GridLineStyle = GridLineStyle.Solid;
            ChnListTable.GridColor = Color.FromArgb(0xff, 0xc4, 0xc4, 0xc4);
            // Fresh table models start with no rows; the Reload methods fill them.
            ChnListTable.TableModel = new TableModel();

            // Row height 
            ChnListTable.TableModel.RowHeight = 18;

            // Table properties
            ChnListTable_RD.FullRowSelect = true;
            ChnListTable_RD.GridLines = GridLines.Both;
            ChnListTable_RD.GridLineStyle = GridLineStyle.Solid;
            ChnListTable_RD.GridColor = Color.FromArgb(0xff, 0xc4, 0xc4, 0xc4);
            ChnListTable_RD.TableModel = new TableModel();

            // Row height 
            ChnListTable_RD.TableModel.RowHeight = 18;

            return true;
        }

        /// <summary>
        /// Builds a clickable region from every pixel whose colour differs from the pixel at
        /// colorkeyPt. Each row is scanned for runs of non-key pixels, and each run becomes a
        /// 1-pixel-high rectangle; for example a row reading key, key, A, A, A, key adds a
        /// rectangle at X 2 with width 3. After a run, x jumps to its end so no pixel is tested
        /// twice as a start.
        /// </summary>
        public void SetRegion(Control ctrl, Bitmap bitmap, Point colorkeyPt)
        {
            GraphicsPath path = new GraphicsPath();
            Color colorKey = bitmap.GetPixel(colorkeyPt.X, colorkeyPt.Y);
            int startX = 0;
            for (int y = 0; y < bitmap.Height; y++)
            {
                startX = 0;
                for (int x = 0; x < bitmap.Width; x++)
                {
                    if (bitmap.GetPixel(x, y) != colorKey)
                    {
                        startX = x;
                        int endX = startX;
                        for (; endX < bitmap.Width; endX++)
                        {
                            if (bitmap.GetPixel(endX, y) == colorKey)
                                break;
                        }
                        path.AddRectangle(new Rectangle(startX, y, endX - startX, 1));
                        x = endX;
                    }
                }
            }
            ctrl.Region = new System.Drawing.Region(path);
        }

        /// <summary>
        /// Lets the owner tell whether the channel list or profile was changed in this window.
        /// </summary>
        public bool ScanPerformed
        {
            get
            {
                return m_bScanPerformed;
            }
        }
        /// <summary>
        /// Lets the owner tell whether a new recording folder was chosen.
        /// </summary>
        public bool RecordLocationChanged
        {
            get
            {
                return m_bRecordLocationChanged;
            }
        }
        /// <summary>
        /// Builds the controls, shows the owner's device name centred on the version tab and keeps
        /// the radio tab only for the single device name checked below.
        /// </summary>
        public SettingWndForm(MainApp Parent)
        {
            m_Parent = Parent;

            InitializeComponent();

            label_ProductName.Text = m_Parent.DeviceName;
            // Centres by form width; a 341-pixel form and a 240-pixel label give Left = 170 - 120
            // = 50.
            label_ProductName.Left = this.Width / 2 - label_ProductName.Size.Width / 2;
            if (m_Parent.DeviceName == MainApp.Text_MoTV1DR)
            {
                ChannelTabPage.Text = "テレビ・ラジオ";
            }
            else
            {
                // Removing the page leaves its controls alive but unreachable, so radio code paths
                // still find them non-null.
                tabControl_Src.Controls.Remove(tabPage_Radio);
            }
        }
        


        /// <summary>
        /// Order matters: InitGUI creates the table and column models that the reload calls below
        /// fill, and m_bInitDone is set only after everything is loaded.
        /// </summary>
        private void SettingWndForm_Load(object sender, EventArgs e)
        {
            InitGUI();

            // Single delete item used by both channel tables.
            m_ChnListMenu = new ContextMenu();
            m_ChnListMenu.MenuItems.Add(new MenuItem("削除",
                new System.EventHandler(this.ChnListMenuDelHandler)));

            // バージョン取得
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyName assemblyName = assembly.GetName();
            this.label_version.Text = new StringBuilder().AppendFormat("ver {0}.{1}.{2}.{3}",
                assemblyName.Version.Major,
                assemblyName.Version.Minor,
                assemblyName.Version.Build,
                assemblyName.Version.Revision).ToString();



            // When the owner is fully open, the window is placed over it at the width the owner
            // has when closed, 16 pixels to the left of that edge.
            if (m_Parent.CurrAppDms == APP_DIMENSION_STATE.APP_DMS_ALL_OPEN)
            {
                Size NewSize;
                m_Parent.GetAppDmsSize(APP_DIMENSION_STATE.APP_DMS_NOT_OPEN, out NewSize);
                Location = new System.Drawing.Point(m_Parent.Location.X + NewSize.Width - 16, m_Parent.Location.Y);
            }
            else
            {
                // Free space between the owner's right edge and the primary screen's right edge;
                // if the window does not fit there it opens on the owner's left side instead.
                int iRightFreeArea = Screen.PrimaryScreen.Bounds.Width - (m_Parent.Location.X + m_Parent.Size.Width);
                if(iRightFreeArea<Width)
                    Location = new System.Drawing.Point(m_Parent.Location.X - Width, m_Parent.Location.Y);
                else
                    Location = new System.Drawing.Point(m_Parent.Location.X + m_Parent.Size.Width, m_Parent.Location.Y);
            }

            ChangeSaveLocLabel.Text = m_Parent.m_AppDBMgr.AppSet_Prop.szRecordPath;

            UpdateManualChnComboBox(true);
            ReloadTVChannelTable();
            ReloadRDChannelTable();
            ReloadTVChnProfileComboBox();
            ReloadRDChnProfileComboBox();
            InitScanSource();

            m_bInitDone = true;
        }

        private void SettingWndForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the guide-name drop-down for the current TV profile's city: "(なし)" first, then
        /// each guide name found for the channels available there. The editor is replaced only when
        /// the lookup succeeds, so on failure the old list stays. With bResetToNone every row's
        /// guide cell text is set to "(なし)" on screen only; nothing is saved here.
        /// </summary>
        private void UpdateTVPINameComboBox(bool bResetToNone)
        {
            ComboBoxCellEditor xTVPICBE = new ComboBoxCellEditor();
            int[] iChnArr;

            if (m_TVPIMgr.GetAvailChannels(
                m_Parent.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[m_Parent.m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile].szTVPICity, 
                out iChnArr, 
                MainApp.TVPIXMLFileName))
            {
                TVPIInfo info;
                xTVPICBE.Items.Clear();
                xTVPICBE.Items.Add("(なし)");
                QueryTVPIInfo queryTVPIInfo;
                foreach (int iFreqChn in iChnArr)
                {
                    queryTVPIInfo = new QueryTVPIInfo();
                    queryTVPIInfo.iFreqChn = iFreqChn;
                    queryTVPIInfo.szCity = m_Parent.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[m_Parent.m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile].szTVPICity;
                    queryTVPIInfo.szPref = m_Parent.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[m_Parent.m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile].szTVPIPref;


                    // Cleared each time so a failed lookup leaves no name from the previous
                    // channel to be added.
                    info = null;
                    if (m_TVPIMgr.GetTVPIInfo(queryTVPIInfo, out info, MainApp.TVPIXMLFileName))
                    {
                        xTVPICBE.Items.Add(info.szTVPIName);
                    }
                }
                ChnListTable.ColumnModel.Columns[TVPI_NAME_INDEX].Editor = xTVPICBE;
            }
            if (bResetToNone)
            {
                for (int iRow = 0; iRow < ChnListTable.TableModel.Rows.Count; iRow++)
                {
                    ChnListTable.TableModel.Rows[iRow].Cells[TVPI_NAME_INDEX].Text = "(なし)";
                }
            }
        }

        /// <summary>
        /// Lists every TV frequency from 13 to 62 that no channel in the current list uses, so
        /// manual add only offers new frequencies. For example, with channels on 16 and 21 stored,
        /// the list reads 13, 14, 15, 17 … 20, 22 … 62. With bResetSelection the first entry is
        /// selected, which needs at least one free frequency.
        /// </summary>
        private void UpdateManualChnComboBox(bool bResetSelection)
        {
            ManualChn_comboBox.Items.Clear();
            for (int curChnNum = m_iMinChn; curChnNum <= m_iMaxChn; curChnNum++)
            {
                bool bFound = false;
                for (int chnIndex = 0; chnIndex < m_Parent.m_AppDBMgr.NumTVChannel_Prop; chnIndex++)
                {
                    if (curChnNum == m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[chnIndex].iFreqChn)
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound)
                {
                    ManualChn_comboBox.Items.Add(curChnNum);
                }
            }
            if (bResetSelection)
                ManualChn_comboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the TV table from the database in list order, one row per channel with remote
        /// number, name and guide name, refreshing the guide editor first without touching row
        /// text.
        /// </summary>
        private void ReloadTVChannelTable()
        {
            this.ChnListTable.TableModel.Rows.Clear();
            this.UpdateTVPINameComboBox(false);
            for (int chnIndex = 0; chnIndex < m_Parent.m_AppDBMgr.NumTVChannel_Prop; chnIndex++)
            {
                CHN_INFO currChnInfo = m_Parent.m_AppDBMgr.GetTVChnInfoByChnIndex(chnIndex);
                ChnListTable.TableModel.Rows.Add(new Row(new Cell[] {
						new Cell(currChnInfo.iRemokonChn.ToString()),
						new Cell(currChnInfo.szChnName),
						new Cell(currChnInfo.szTVPIName)
				}));
            }

            // Guide names can only be edited for profile 0; other profiles hide the column.
            if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile == 0)
            {
                ChnListTable.ColumnModel.Columns[TVPI_NAME_INDEX].Visible = true;
            }
            else
            {
                ChnListTable.ColumnModel.Columns[TVPI_NAME_INDEX].Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds the radio table; column 1 carries the service id that delete needs.
        /// </summary>
        private void ReloadRDChannelTable()
        {
            this.ChnListTable_RD.TableModel.Rows.Clear();
            for (int chnIndex = 0; chnIndex < m_Parent.m_AppDBMgr.NumRDChannel_Prop; chnIndex++)
            {
                CHN_INFO currChnInfo = m_Parent.m_AppDBMgr.GetRDChnInfoByChnIndex(chnIndex);
                ChnListTable_RD.TableModel.Rows.Add(new Row(new Cell[] {
						new Cell(currChnInfo.iRemokonChn.ToString()),
						new Cell(currChnInfo.iServiceID.ToString()),
						new Cell(currChnInfo.szChnName)
				}));
            }
        }
        /// <summary>
        /// Opens the tab for the current preview source and disables every control on the other
        /// tab, so only one source can be scanned or edited; scan, delete and level display then
        /// read iCurrPvwSource to pick the matching controls.
        /// </summary>
        private void InitScanSource()
        {
            if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
            {
                tabControl_Src.SelectedIndex = 0;

                CNLevel_Label_RD.Enabled = false;
                ManageChnListButton_RD.Enabled = false;
                ScanButton_RD.Enabled = false;
                ChnListComboBox_RD.Enabled = false;
                CurrScanChnLabel_RD.Enabled = false;
                ChnListTable_RD.Enabled = false;
                ScanProgressBar_RD.Enabled = false;
                CNLeveldB_Label_RD.Enabled = false;
                CNLevel_Label_RD.Enabled = false;
                CNLevel_groupBox_RD.Enabled = false;
                Scan_Label_RD.Enabled = false;
            }
            else
            {
                tabControl_Src.SelectedIndex = 1;

                CNLevel_Label.Enabled = false;
                ManageChnListButton.Enabled = false;
                ChnListComboBox.Enabled = false;
                CurrScanChnLabel.Enabled = false;
                ChnListTable.Enabled = false;
                CNLeveldB_Label.Enabled = false;
                CNLevel_Label.Enabled = false;
                CNLevel_groupBox.Enabled = false;
                Scan_Label.Enabled = false;

                Channel_Label.Enabled = false;
                ScanProgressBar.Enabled = false;
                ScanButton.Enabled = false;
                ManualTuneChn_button.Enabled = false;
                ManualAddChn_button.Enabled = false;
                ManualChn_comboBox.Enabled = false;
            }
        }

        /// <summary>
        /// Shared by both title buttons; the command id is parsed back from the button's Text, and
        /// any id other than minimize or exit is ignored.
        /// </summary>
        private void Btn_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            int BtnCmd = System.Convert.ToInt32(btn.Text);

            switch (BtnCmd)
            {
                case (int)IDB_BITMAP.IDB_MINIMIZE:
                    this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
                    break;
                case (int)IDB_BITMAP.IDB_EXIT:
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Cursor offset from the form's top-left corner, captured on left mouse-down on any title
        /// part.
        /// </summary>
        private Point distanceFormMouse;
        private void TitlePanel_Left_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // For example, form at (100, 100) and cursor at (130, 110) stores (30, 10).
            this.distanceFormMouse = new Point(Control.MousePosition.X - this.Location.X, Control.MousePosition.Y - this.Location.Y);
        }

        private void TitlePanel_Center_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            this.distanceFormMouse = new Point(Control.MousePosition.X - this.Location.X, Control.MousePosition.Y - this.Location.Y);
        }

        private void TitlePanel_Right_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            this.distanceFormMouse = new Point(Control.MousePosition.X - this.Location.X, Control.MousePosition.Y - this.Location.Y);
        }

        private void TitleLabel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            this.distanceFormMouse = new Point(Control.MousePosition.X - this.Location.X, Control.MousePosition.Y - this.Location.Y);
        }

        private void TitlePanel_Left_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point mousePose = Control.MousePosition;
                mousePose.Offset(-this.distanceFormMouse.X, -this.distanceFormMouse.Y);
                // Keeps the grab point under the cursor: with offset (30, 10) and the cursor at
                // (200, 150) the form moves to (170, 140).
                Location = mousePose;
            }
        }

        private void TitlePanel_Center_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point mousePose = Control.MousePosition;
                mousePose.Offset(-this.distanceFormMouse.X, -this.distanceFormMouse.Y);
                Location = mousePose;
            }
        }

        private void TitlePanel_Right_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point mousePose = Control.MousePosition;
                mousePose.Offset(-this.distanceFormMouse.X, -this.distanceFormMouse.Y);
                Location = mousePose;
            }
        }

        private void TitleLabel_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point mousePose = Control.MousePosition;
                mousePose.Offset(-this.distanceFormMouse.X, -this.distanceFormMouse.Y);
                Location = mousePose;
            }
        }

        /// <summary>
        /// Tells the owner the window is gone.
        /// </summary>
        private void SettingWndForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A scan still running ends with the window.
            m_Parent.m_bScanInPrgs = false;
            m_Parent.DelaySettingClosed();
        }

        /// <summary>
        /// Opens the address shown in the label. A second browser is not started while the first
        /// one is still running; Process.Start can return null when no new process is started, and
        /// then the next click starts one again.
        /// </summary>
        private void CompanyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string UrlString = CompanyLinkLabel.Text;

            if (m_BrowseCoyPageProcess == null)
            {
                m_BrowseCoyPageProcess = System.Diagnostics.Process.Start(UrlString);
            }
            else if (m_BrowseCoyPageProcess.HasExited == true)
            {
                m_BrowseCoyPageProcess = System.Diagnostics.Process.Start(UrlString);
            }
        }

        private void RegLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (m_BrowseRegPageProcess == null)
            {
                m_BrowseRegPageProcess = System.Diagnostics.Process.Start(RegLinkLabel.Text);
            }
            else if (m_BrowseRegPageProcess.HasExited == true)
            {
                m_BrowseRegPageProcess = System.Diagnostics.Process.Start(RegLinkLabel.Text);
            }
        }

        /// <summary>
        /// Starts or stops a scan for the active source. Starting locks the controls that could
        /// change the list, tunes the first frequency and starts that source's timer; the timer
        /// then steps the channels. Stopping undoes the lock, resets the progress display, offers
        /// to save what was found through ProcessScanResult, and finally calls PurgeSIInfo after
        /// the results have been read.
        /// </summary>
        private void StartScan(bool bStart)
        {
            if (bStart)
            {
                ChangeSaveLocButton.Enabled = false;
                if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
                {
                    m_iCurrChn = m_iMinChn;
                    ScanButton.Text = "停止";
                    ManageChnListButton.Enabled = false;
                    ChnListComboBox.Enabled = false;
                    ManualChn_comboBox.Enabled = false;
                    ManualTuneChn_button.Enabled = false;
                    ManualAddChn_button.Enabled = false;
                    CurrScanChnLabel.Text = m_iCurrChn.ToString();
                }
                else
                {
                    m_iCurrChn = m_iMinChnRD;
                    ScanButton_RD.Text = "停止";
                    ManageChnListButton_RD.Enabled = false;
                    ChnListComboBox_RD.Enabled = false;
                    CurrScanChnLabel_RD.Text = m_iCurrChn.ToString();
                }

                // Guide and subtitle displays are switched off before tuning starts.
                m_Parent.ShowEPG(false);
                m_Parent.ShowSubTitle(false);

                if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
                {
                    // The first channel is tuned with mode 1; later steps in ScanTVTimer_Tick use
                    // 0. Old services are cleared so the result reflects only this scan.
                    m_Parent.m_SDTChnInfoList.Clear();
                    m_Parent.ScanTVChannelAsync(1, m_iCurrChn);
                    ScanTVTimer.Enabled = true;
                    ScanTVTimer.Start();
                }
                else
                {
                    // Old radio service and stream lists are cleared so the result reflects only
                    // this scan.
                    m_Parent.m_RDNITServiceInfoList.Clear();
                    m_Parent.m_PMTESInfoList.Clear();
                    m_Parent.ScanRDChannelAsync(m_iCurrChn);
                    ScanRDTimer.Enabled = true;
                    ScanRDTimer.Start();
                }
                m_bStartScan = true;
                m_Parent.m_bScanInPrgs = true;
                // Cleared so the first tick does not hold on a signal left from before the scan.
                m_Parent.IsValidChannel = false;
                m_iScanTickCount = 0;
            }
            else
            {
                m_bStartScan = false;
                m_Parent.m_bScanInPrgs = false;
                if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
                {
                    ScanTVTimer.Enabled = false;
                    ScanTVTimer.Stop();
                    ScanButton.Text = "開始";
                    ManageChnListButton.Enabled = true;
                    ChnListComboBox.Enabled = true;
                    ManualChn_comboBox.Enabled = true;
                    ManualTuneChn_button.Enabled = true;
                    CurrScanChnLabel.Text = "";
                    ScanProgressBar.Value = 0;
                }
                else
                {
                    ScanRDTimer.Enabled = false;
                    ScanRDTimer.Stop();
                    ScanButton_RD.Text = "開始";
                    ManageChnListButton_RD.Enabled = true;
                    ChnListComboBox_RD.Enabled = true;
                    CurrScanChnLabel_RD.Text = "";
                    ScanProgressBar_RD.Value = 0;
                }
                ChangeSaveLocButton.Enabled = true;
                // Free frequencies may have changed whether or not the user saves.
                UpdateManualChnComboBox(true);
                ProcessScanResult();
                m_Parent.PurgeSIInfo();
            }
        }

        /// <summary>
        /// Decides whether the scan found anything and, if the user confirms, replaces the stored
        /// list for the active source. TV counts only SDT entries on frequency 13 or above; radio
        /// counts any NIT service. With nothing found a warning is shown and the stored list is
        /// left unchanged; declining the dialog also leaves it unchanged.
        /// </summary>
        private void ProcessScanResult()
        {
            bool bChnFound = false;
            if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
            {
                m_Parent.ForceUpdateSDT();
                if (m_Parent.m_SDTChnInfoList.Count > 0)
                {
                    foreach (SDTChannelInfo item in m_Parent.m_SDTChnInfoList)
                    {
                        if (item.iFreqChnNum >= 13)
                        {
                            bChnFound = true;
                            break;
                        }
                    }
                }
            }
            else if (m_Parent.m_RDNITServiceInfoList.Count > 0)
            {
                bChnFound = true;
            }

            if (!bChnFound)
            {
                MessageBox.Show("受信できるチャンネルが検出されませんでした。\n\nアンテナの角度を変えるか、電波を受信しやすい場所でもう一度実行してください。", "チャンネルスキャン結果", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                ConfirmSaveChnWndForm ConfirmWnd = new ConfirmSaveChnWndForm(this);
                if (ConfirmWnd.ShowDialog(this) == DialogResult.OK)
                {
                    if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
                    {
                        // The list is cleared before adding, so confirming replaces every stored
                        // TV channel, including guide names, which restart as "(なし)"; Save runs
                        // after each added channel.
                        m_Parent.m_AppDBMgr.ClearTVChnInfoList();
                        foreach (SDTChannelInfo item in m_Parent.m_SDTChnInfoList)
                        {
                            if (item.iFreqChnNum >= 13)
                            {
                                CHN_INFO chn_info = new CHN_INFO();
                                chn_info.bIs3Seg = false;
                                chn_info.iFreqChn = item.iFreqChnNum;
                                chn_info.iSubChn = 0; // 3セグでなければ0
                                chn_info.iServiceID = 0;
                                chn_info.iRemokonChn = item.iRemokonChnNum;
                                chn_info.szChnName = item.strChnName;
                                chn_info.szDescription = item.strChnProviderName;
                                chn_info.szTVPIName = "(なし)";

                                m_Parent.m_AppDBMgr.AddTVChnInfo(chn_info);
                                m_Parent.m_AppDBMgr.Save();
                            }
                        }
                        // Resets the last tuned index because the old index may point past the new
                        // list.
                        m_Parent.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex = 0;
                        ReloadTVChannelTable();
                    }
                    else
                    {
                        ReloadRDChannelTable();
                        m_Parent.m_AppDBMgr.ClearRDChnInfoList();
                        // Each NIT service becomes one stored radio channel with its service id,
                        // which the delete handler later uses as the key.
                        foreach (M_NIT_ServiceInfo item in m_Parent.m_RDNITServiceInfoList)
                        {
                            CHN_INFO chn_info = new CHN_INFO();
                            chn_info.bIs3Seg = item.bIs3Seg;
                            chn_info.iFreqChn = item.iFreqChn;
                            chn_info.iSubChn = (item.iRemokonChnNum - 9000) / 100;
                            chn_info.bIs3Seg = item.bIs3Seg;
                            chn_info.iServiceID = item.iServiceID;
                            chn_info.iRemokonChn = item.iRemokonChnNum;
                            chn_info.szChnName = item.szServiceName;
                            chn_info.szDescription = item.szProviderName;
                            chn_info.szTVPIName = "(なし)";

                            m_Parent.m_AppDBMgr.AddRDChnInfo(chn_info);
                            m_Parent.m_AppDBMgr.Save();
                        }
                        m_Parent.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex = 0;
                        ReloadRDChannelTable();
                    }
                    // Set only on confirmation, so a declined scan does not mark the list as
                    // changed.
                    m_bScanPerformed = true;
                    UpdateManualChnComboBox(true);
                }
            }
        }

        /// <summary>
        /// Public hook that enables Add after a preview tune from ManualTuneChn_Click; preview
        /// disables it again.
        /// </summary>
        public void NotifyNewManualAddedChnFound()
        {
            ManualAddChn_button.Enabled = true;

        }

        /// <summary>
        /// Adds the SDT entry whose frequency matches iFreqChn to the TV list, keeping the list
        /// ordered by remote number. If several entries match, the last one wins; with none the
        /// method returns and nothing changes. The list is rebuilt in a 99-slot array, the new
        /// channel being inserted before the first stored channel with a larger remote number, and
        /// the schedule indices are shifted from the insert point.
        /// </summary>
        private void ProcessAddManualChn(int iFreqChn)
        {
            int iChnIndex;
            CHN_INFO[] ArrChnInfo = new CHN_INFO[99];
            int iNumChInfoToAdd = 0;
            bool bSDTChInfoFound = false;
            SDTChannelInfo newSDTChInfo = default(SDTChannelInfo);

            m_Parent.ForceUpdateSDT();
            foreach (SDTChannelInfo sdtChInfo in m_Parent.m_SDTChnInfoList)
            {
                if (sdtChInfo.iFreqChnNum == iFreqChn)
                {
                    bSDTChInfoFound = true;
                    newSDTChInfo = sdtChInfo;
                }
            }
            if (!bSDTChInfoFound) return;

            {
                    // リモコンチャンネル格納
                    CHN_INFO chnInfo;
                    bool bChInfoAdded = false;
                    int iChnInsertedIndex = 0;
                    for (iChnIndex = 0; iChnIndex < m_Parent.m_AppDBMgr.NumTVChannel_Prop; iChnIndex++)
                    {
                        // Example: stored remote numbers 1, 4, 8 and a new 5 build 1, 4, 5, 8,
                        // with iChnInsertedIndex 2; the flag stops a second insertion.
                        if((m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[iChnIndex].iRemokonChn > newSDTChInfo.iRemokonChnNum) && (bChInfoAdded == false))
                        {
                            chnInfo = new CHN_INFO();
                            chnInfo.bIs3Seg = false;
                            chnInfo.iFreqChn = newSDTChInfo.iFreqChnNum;
                            chnInfo.iRemokonChn = newSDTChInfo.iRemokonChnNum;
                            chnInfo.szChnName = newSDTChInfo.strChnName;
                            chnInfo.szDescription = newSDTChInfo.strChnProviderName;
                            chnInfo.szTVPIName = "(なし)";
                            ArrChnInfo[iNumChInfoToAdd] = chnInfo;
                            iChnInsertedIndex = iNumChInfoToAdd;
                            iNumChInfoToAdd++;
                            bChInfoAdded = true;
                        }


                        chnInfo = new CHN_INFO();
                        chnInfo.bIs3Seg = false;
                        chnInfo.iFreqChn = m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[iChnIndex].iFreqChn;
                        chnInfo.iSubChn = 0; // 3セグでなければ0
                        chnInfo.iServiceID = 0;
                        chnInfo.iRemokonChn = m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[iChnIndex].iRemokonChn;
                        chnInfo.szChnName = m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[iChnIndex].szChnName;
                        chnInfo.szDescription = m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[iChnIndex].szDescription;
                        chnInfo.szTVPIName = m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[iChnIndex].szTVPIName;
                        ArrChnInfo[iNumChInfoToAdd] = chnInfo;
                        iNumChInfoToAdd++;
                    }
                    // No stored channel had a larger remote number, so the new one goes last.
                    if (bChInfoAdded == false)
                    {
                        chnInfo = new CHN_INFO();
                        chnInfo.bIs3Seg = false;
                        chnInfo.iFreqChn = newSDTChInfo.iFreqChnNum;
                        chnInfo.iRemokonChn = newSDTChInfo.iRemokonChnNum;
                        chnInfo.szChnName = newSDTChInfo.strChnName;
                        chnInfo.szDescription = newSDTChInfo.strChnProviderName;
                        chnInfo.szTVPIName = "(なし)";
                        ArrChnInfo[iNumChInfoToAdd] = chnInfo;
                        iChnInsertedIndex = iNumChInfoToAdd;
                        iNumChInfoToAdd++;
                        bChInfoAdded = true;
                    }

                    m_Parent.m_AppDBMgr.ClearTVChnInfoList();
                    // Copies the rebuilt array into the database list after clearing it, then sets
                    // the count to match.
                    System.Array.Copy(ArrChnInfo, m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop, iNumChInfoToAdd);

                    m_Parent.m_AppDBMgr.NumTVChannel_Prop = iNumChInfoToAdd;

                    // Schedules pointing at or after the inserted position must move one place so
                    // they keep their channel.
                    m_Parent.m_ScheInfoMgr.ReadjustScheChnIndex(true, iChnInsertedIndex, true);
                    ManualAddChn_button.Enabled = false;
                    ReloadTVChannelTable();
                    ReloadTVChnProfileComboBox();
            }
        }

        /// <summary>
        /// One button toggles: it starts a scan when none runs and stops the current one otherwise.
        /// </summary>
        private void ScanButton_Click(object sender, EventArgs e)
        {
            if (m_bStartScan)
                StartScan(false);
            else
                StartScan(true);
        }

        private void ScanButton_RD_Click(object sender, EventArgs e)
        {
            if (m_bStartScan)
                StartScan(false);
            else
                StartScan(true);
        }

        /// <summary>
        /// Lists every TV profile whose bit is set in iAvailTVProfile, bits 0 to 9; a mask of 5
        /// lists profiles 0 and 2. It then selects the current profile, or the first entry if that
        /// profile is not listed. Setting SelectedIndex raises SelectedIndexChanged, which, once
        /// Load is done, runs ChangeTVChnProfile and reloads the table.
        /// </summary>
        private void ReloadTVChnProfileComboBox()
        {
            ChnListComboBox.Items.Clear();
            for (int i = 0; i < 10; i++)
            {
                if ((m_Parent.m_AppDBMgr.AppSet_Prop.iAvailTVProfile & (int)Math.Pow(2, i)) != 0)
                {
                    ChnListCBItem prof = new ChnListCBItem();
                    prof.iIndex = i;
                    prof.szItemName = m_Parent.m_AppDBMgr.AppSet_Prop.ArrTVChnProfileList[i].szProfileName;
                    ChnListComboBox.Items.Add(prof);
                }
            }
            int index = 0;
            bool bFound = false;
            foreach (ChnListCBItem prof in ChnListComboBox.Items)
            {
                if (prof.iIndex == m_Parent.m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile)
                {
                    ChnListComboBox.SelectedIndex = index;
                    bFound = true;
                    break;
                }
                index++;
            }
            if (!bFound)
                ChnListComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as the TV version, using iAvailRDProfile and the current radio profile.
        /// </summary>
        private void ReloadRDChnProfileComboBox()
        {
            ChnListComboBox_RD.Items.Clear();
            for (int i = 0; i < 10; i++)
            {
                if ((m_Parent.m_AppDBMgr.AppSet_Prop.iAvailRDProfile & (int)Math.Pow(2, i)) != 0)
                {
                    ChnListCBItem prof = new ChnListCBItem();
                    prof.iIndex = i;
                    prof.szItemName = m_Parent.m_AppDBMgr.AppSet_Prop.ArrRDChnProfileList[i].szProfileName;
                    ChnListComboBox_RD.Items.Add(prof);
                }
            }
            int index = 0;
            bool bFound = false;
            foreach (ChnListCBItem prof in ChnListComboBox_RD.Items)
            {
                if (prof.iIndex == m_Parent.m_AppDBMgr.AppSet_Prop.iCurrRDChnProfile)
                {
                    ChnListComboBox_RD.SelectedIndex = index;
                    bFound = true;
                    break;
                }
                index++;
            }
            if (!bFound)
                ChnListComboBox_RD.SelectedIndex = 0;
        }

        /// <summary>
        /// Makes the selected profile current, closes the scheduler for any profile other than 0,
        /// marks the list as changed and reloads the table and free frequencies for the new
        /// profile.
        /// </summary>
        private void ChangeTVChnProfile()
        {
            ChnListCBItem prof = (ChnListCBItem)ChnListComboBox.Items[ChnListComboBox.SelectedIndex];
            
            m_Parent.m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile = prof.iIndex;
            if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrTVChnProfile != 0)
                m_Parent.CloseScheduler();
            m_bScanPerformed = true;

            ReloadTVChannelTable();
            UpdateManualChnComboBox(true);
        }

        private void ChangeRDChnProfile()
        {
            ChnListCBItem prof = (ChnListCBItem)ChnListComboBox_RD.Items[ChnListComboBox_RD.SelectedIndex];

            m_Parent.m_AppDBMgr.AppSet_Prop.iCurrRDChnProfile = prof.iIndex;
            if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrRDChnProfile != 0)
                m_Parent.CloseScheduler();
            m_bScanPerformed = true;

            ReloadRDChannelTable();
        }

        /// <summary>
        /// Opens the profile manager modally for TV and rebuilds the profile list after it closes,
        /// since profiles may have been added or removed.
        /// </summary>
        private void ManageChnListButton_Click(object sender, EventArgs e)
        {
            ChnListForm ChnMgrForm = new ChnListForm(this, m_Parent);
            ChnMgrForm.IsTVProfile = true;
            ChnMgrForm.ShowDialog();
            ChnMgrForm.Dispose();

            ReloadTVChnProfileComboBox();
            UpdateManualChnComboBox(true);
        }

        private void ManageChnListButton_RD_Click(object sender, EventArgs e)
        {
            ChnListForm ChnMgrForm = new ChnListForm(this, m_Parent);
            ChnMgrForm.IsTVProfile = false;
            ChnMgrForm.ShowDialog();
            ChnMgrForm.Dispose();

            ReloadRDChnProfileComboBox();
        }

        /// <summary>
        /// Records the edited row and starts a 500 ms timer; the guide name is read from the cell
        /// when the timer fires, outside this event.
        /// </summary>
        private void ChnListTable_EditingStopped(object sender, XPTable.Events.CellEditEventArgs e)
        {
            DelayUpdateTVPITimer.Start();
            DelayUpdateTVPITimer.Enabled = true;
            m_iLastEditedRow = e.Row;
        }

        /// <summary>
        /// Finds the channel index from the remote number in column 0, saves it as last tuned and
        /// tunes it.
        /// </summary>
        private void TVChnListTable_CellDoubleClicked(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            int chnIndex = m_Parent.m_AppDBMgr.GetTVChnIndexByRmtChn(int.Parse(ChnListTable.TableModel.Rows[e.Row].Cells[CHN_NUM_INDEX].Text));
            m_Parent.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex = chnIndex;
            m_Parent.TuneTVChannelByIndex(chnIndex, false);
        }

        private void RDChnListTable_CellDoubleClicked(object sender, XPTable.Events.CellMouseEventArgs e)
        {
            int chnIndex = m_Parent.m_AppDBMgr.GetRDChnIndexByRmtChn(int.Parse(ChnListTable_RD.TableModel.Rows[e.Row].Cells[CHN_NUM_INDEX].Text));
            m_Parent.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex = chnIndex;
            m_Parent.TuneRDChannelByIndex(chnIndex, false);
        }

        /// <summary>
        /// Disables itself first so it fires once per edit. It then finds the stored channel whose
        /// remote number matches the edited row and saves the row's guide name to it; if none
        /// matches nothing is saved.
        /// </summary>
        private void DelayUpdateTVPITimer_Tick(object sender, EventArgs e)
        {
            DelayUpdateTVPITimer.Enabled = false;
            DelayUpdateTVPITimer.Stop();
            for (int i = 0; i < m_Parent.m_AppDBMgr.NumTVChannel_Prop; i++)
            {
                CHN_INFO chn = m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[i];
                if (chn.iRemokonChn == int.Parse(ChnListTable.TableModel.Rows[m_iLastEditedRow].Cells[CHN_NUM_INDEX].Text))
                {
                    m_Parent.m_AppDBMgr.CurrTVChnInfoList_Prop[i].szTVPIName = ChnListTable.TableModel.Rows[m_iLastEditedRow].Cells[TVPI_NAME_INDEX].Text;
                    m_Parent.m_AppDBMgr.Save();
                    break;
                }
            }
        }

        /// <summary>
        /// Runs every 3 seconds during a TV scan. While the tuned channel is valid and fewer than
        /// MAX_TICK_COUNT extra ticks have passed, it only refreshes the SDT and returns. Otherwise
        /// it tunes the next frequency; if tuning is refused the number is stepped back and retried
        /// on the next tick. Reaching 62 stops the scan.
        /// </summary>
        private void ScanTVTimer_Tick(object sender, EventArgs e)
        {
            if (m_Parent.IsValidChannel && m_iScanTickCount < MAX_TICK_COUNT)
            {
                m_Parent.ForceUpdateSDT();
                m_iScanTickCount++;

                return;
            }
            m_iScanTickCount = 0;
            m_iCurrChn++;

            if (!m_Parent.ScanTVChannelAsync(0, m_iCurrChn))
            {
                m_iCurrChn--;
                return;
            }

            CurrScanChnLabel.Text = m_iCurrChn.ToString();

            // Progress from 13 to 62: at channel 30, (30 - 13) * 100 / 49 = 34.7, shown as 34;
            // channel 62 gives 100.
            int value = (int)((float)(m_iCurrChn - m_iMinChn) * 100.0 / (float)(m_iMaxChn - m_iMinChn));
            ScanProgressBar.Value = value;

            if (m_iCurrChn == m_iMaxChn)
                StartScan(false);
        }

        /// <summary>
        /// Radio counterpart on a 1-second timer: it keeps refreshing the NIT until it has been
        /// updated or 20 ticks pass, then steps to the next frequency, retrying a refused tune next
        /// tick, and stops after 708.
        /// </summary>
        private void ScanRDTimer_Tick(object sender, EventArgs e)
        {
            if (!m_Parent.IsNITUpdated && m_iScanTickCount < MAX_TICK_COUNT_RD)
            {
                m_iScanTickCount++;
                m_Parent.ForceUpdateNIT();
                return;
            }

            m_iScanTickCount = 0;
            m_iCurrChn++;
            if (!m_Parent.ScanRDChannelAsync(m_iCurrChn))
            {
                m_iCurrChn--;
                return;
            }

            CurrScanChnLabel_RD.Text = m_iCurrChn.ToString();

            // Progress from 701 to 708: at 704, (704 - 701) * 100 / 7 = 42.9, shown as 42.
            int value = (int)((float)(m_iCurrChn - m_iMinChnRD) * 100.0 / (float)(m_iMaxChnRD - m_iMinChnRD));
            ScanProgressBar_RD.Value = value;
            if (m_iCurrChn == m_iMaxChnRD)
                StartScan(false);
        }

        /// <summary>
        /// Every 500 ms it starts the worker if it is idle and shows the last level it read, so the
        /// number shown can lag one reading behind. Integer division by 100 turns a raw 2345 into
        /// 23; the inactive source's label is blanked.
        /// </summary>
        private void UpdateSignalLevelTimer_Tick(object sender, EventArgs e)
        {
            if (!backgroundWorker_CNLevel.IsBusy)
            {
                backgroundWorker_CNLevel.RunWorkerAsync();
            }
            if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
            {
                CNLevel_Label.Text = (m_iCurrentCNLevel / 100).ToString();
                CNLevel_Label_RD.Text = "";
            }
            else
            {
                CNLevel_Label.Text = "";
                CNLevel_Label_RD.Text = (m_iCurrentCNLevel / 100).ToString();
            }
        }

        /// <summary>
        /// Lets the user pick the recording folder and always stores it with a trailing backslash:
        /// "D:\Rec" becomes "D:\Rec\", while a drive root "D:\" is kept as is. Cancel changes
        /// nothing and leaves the flag unset.
        /// </summary>
        private void ChangeSaveLocButton_Click(object sender, EventArgs e)
        {
            RecFolderBrowserDialog.Description = "録画/録音の保存場所を選択してください";
            RecFolderBrowserDialog.SelectedPath = m_Parent.m_AppDBMgr.AppSet_Prop.szRecordPath;
            if (RecFolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                m_Parent.m_AppDBMgr.AppSet_Prop.szRecordPath = RecFolderBrowserDialog.SelectedPath;
                if (m_Parent.m_AppDBMgr.AppSet_Prop.szRecordPath[m_Parent.m_AppDBMgr.AppSet_Prop.szRecordPath.Length - 1] != '\\')
                {
                    m_Parent.m_AppDBMgr.AppSet_Prop.szRecordPath += '\\';
                }
                ChangeSaveLocLabel.Text = m_Parent.m_AppDBMgr.AppSet_Prop.szRecordPath;
                m_bRecordLocationChanged = true;
            }
        }

        private void ChnListComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bInitDone)
                ChangeTVChnProfile();
        }

        private void ChnListComboBox_RD_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bInitDone)
                ChangeRDChnProfile();
        }

        /// <summary>
        /// Adds the selected free frequency from the last preview, marks the list as changed and
        /// refreshes the free list, which no longer contains that frequency if it was added.
        /// </summary>
        private void ManualAddChn_Click(object sender, EventArgs e)
        {
            int iFreqChn = int.Parse(ManualChn_comboBox.SelectedItem.ToString());
            ProcessAddManualChn(iFreqChn);
            m_bScanPerformed = true;
            UpdateManualChnComboBox(true);
        }

        /// <summary>
        /// Tunes the selected frequency with mode 2 for preview and disables Add until
        /// NotifyNewManualAddedChnFound re-enables it.
        /// </summary>
        private void ManualTuneChn_Click(object sender, EventArgs e)
        {
            int iFreqChn = int.Parse(ManualChn_comboBox.SelectedItem.ToString());
            m_Parent.ScanTVChannelAsync(2, iFreqChn);
            ManualAddChn_button.Enabled = false;
        }

        /// <summary>
        /// Right-click on the TV table opens the shared delete menu at the cursor.
        /// </summary>
        private void ChnListTable_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                m_ChnListMenu.Show(ChnListTable, new Point(e.X, e.Y));
            }
        }

        private void ChnListTableRD_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                m_ChnListMenu.Show(ChnListTable_RD, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Deletes the selected channels of the active source. Every selected row is checked first,
        /// and if any is used by a recording schedule a message is shown and nothing is deleted. TV
        /// channels are removed by the remote number in column 0 and radio channels by the service
        /// id in hidden column 1, highest row first, and schedule indices are shifted for each removed
        /// position.
        /// </summary>
        private void ChnListMenuDelHandler(Object sender, EventArgs e)
        {
            if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
            {
                foreach (int chnListSelIndex in ChnListTable.SelectedIndicies)
                {
                    if (m_Parent.m_ScheInfoMgr.IsChnIndexUsedBySchedule(chnListSelIndex, true))
                    {
                        MessageBox.Show("このチャンネルは予約録画/録音で使用されてるため削除できません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }

                // Highest row first: the table is reloaded after each removal, and the rows
                // and schedule indices still to go keep their places.
                int[] iSelIndicies = ChnListTable.SelectedIndicies;
                Array.Sort(iSelIndicies);
                Array.Reverse(iSelIndicies);
                foreach (int chnListSelIndex in iSelIndicies)
                {
                    m_Parent.m_AppDBMgr.RmvTVChnInfoByRmtChn(int.Parse(ChnListTable.TableModel.Rows[chnListSelIndex].Cells[CHN_NUM_INDEX].Text));

                    m_Parent.m_ScheInfoMgr.ReadjustScheChnIndex(false, chnListSelIndex, true);

                    ReloadTVChannelTable();
                    UpdateManualChnComboBox(true);
                    m_bScanPerformed = true;
                }
            }
            else
            {
                foreach (int chnListSelIndex in ChnListTable_RD.SelectedIndicies)
                {
                    if (m_Parent.m_ScheInfoMgr.IsChnIndexUsedBySchedule(chnListSelIndex, false))
                    {
                        MessageBox.Show("このチャンネルは予約録画/録音で使用されてるため削除できません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }

                int[] iSelIndicies = ChnListTable_RD.SelectedIndicies;
                Array.Sort(iSelIndicies);
                Array.Reverse(iSelIndicies);
                foreach (int chnListSelIndex in iSelIndicies)
                {
                    m_Parent.m_AppDBMgr.RmvRDChnInfoBySvcID(int.Parse(ChnListTable_RD.TableModel.Rows[chnListSelIndex].Cells[1].Text));
                    m_Parent.m_ScheInfoMgr.ReadjustScheChnIndex(false, chnListSelIndex, false);
                    ReloadRDChannelTable();
                    m_bScanPerformed = true;
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread so that reading the signal level does not block the UI; it only
        /// stores the value for UpdateSignalLevelTimer_Tick to show.
        /// </summary>
        private void backgroundWorker_CNLevel_DoWork(object sender, DoWorkEventArgs e)
        {
            m_iCurrentCNLevel = m_Parent.GetSignalLevel();
        }
    }
}
