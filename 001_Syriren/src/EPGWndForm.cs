/*
 * Shows a borderless, skinned window listing the upcoming programs of the channel last tuned on
 * the main window's current source, TV or radio, with one stacked cell per program. The
 * constructor stores the MainApp reference first, since Load, the timer and the cell callbacks all
 * read it. Load calls InitGUI to load skin bitmaps from the resource file and size the panels,
 * then docks the window beside the main window. UpdateEPG rebuilds the cells under the main
 * window's EPG data lock, and a two-second timer decides when to call it. Dragging any title bar
 * part moves the window, and closing it notifies the main window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace Syriren
{
    /// <summary>
    /// Keeps the display cells in m_EPGCellList, which is guarded by m_EPGCellListAccessLock and
    /// stays in step with the cells hosted in BodyPanel.
    /// </summary>
    public class EPGWndForm : System.Windows.Forms.Form
    {
        //Form constructor
        public EPGWndForm(MainApp Parent )
        {
            //
            // Set Tuner main form reference
            //
            m_Parent = Parent;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, so that the timer it owns
        /// stops with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns false and leaves the layout untouched when the resource file is missing, its
        /// handle is zero, or loading any bitmap throws. It returns true only after every panel has
        /// been sized from its bitmap and the exit button has been added.
        /// </summary>
        protected bool InitGUI()
        {
            if( System.IO.File.Exists( MainApp.ResourceFileName ) )
            {
                try
                {
                    using (ResourceLibrary rl = new ResourceLibrary())
                    {
                        rl.Filename = MainApp.ResourceFileName;

                        // A zero handle means the library could not be opened, so none of the
                        // bitmaps is loaded.
                        if (!rl.Handle.Equals(IntPtr.Zero))
                        {
                            bmTitle_Left = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_TITLE_LEFT);
                            bmTitle_Left_mask = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_TITLE_LEFT_MASK);
                            bmTitle_Right = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_TITLE_RIGHT);
                            bmTitle_Right_mask = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_TITLE_RIGHT_MASK);
                            bmTitle_Center = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_TITLE_CENTER);
                            bmStatus_Left = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_STATUS_LEFT);
                            bmStatus_Left_mask = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_STATUS_LEFT_MASK);
                            bmStatus_Right = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_STATUS_RIGHT);
                            bmStatus_Right_mask = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_STATUS_RIGHT_MASK);
                            bmStatus_Center = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_STATUS_CENTER);
                            bmBody_Bkgnd = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_SETTING_BKGND);

                            //Exit Button

                            ExitBtnInfo.iBtnCmd = (int)IDB_BITMAP.IDB_EXIT;
                            // The exit button's command id and its face bitmap share the same
                            // resource number. Btn_Click later reads that number back from the
                            // button text.
                            ExitBtnInfo.bm_Btn = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_EXIT);
                            ExitBtnInfo.bm_Btn_Mask = ResourceLibrary.LoadBitmapResource(rl, (int)IDB_BITMAP.IDB_MINIMIZE_MASK);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                catch
                {
                    // Any exception during loading is swallowed, and the caller only sees false.
                    return false;
                }
            }
            else
            {
                return false;
            }

            //
            //Set dimensions of panel according to the bimaps size
            //
            this.Height = m_Parent.Height;
            // The window takes the main window's height and its data panel width, so Load can
            // place it using this width.
            this.Width = m_Parent.DataPanelAreaWidth;
            BodyPanelBase.BackColor = Color.FromArgb(0xFF, 0x66,0x66,0x66);

            // Each bar gets the height of its left bitmap. The centre strip tiles its bitmap so it
            // fills whatever width remains between the fixed end pieces.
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

            BodyPanel.BackgroundImage = bmBody_Bkgnd;
            BodyPanel.BackgroundImageLayout = ImageLayout.Tile;

            // Centres the title text vertically. For example, a 22-pixel bar with a 16-pixel label
            // gives y = 11 - 8 = 3.
            TitleLabel.Location = new Point(0, (TitlePanel.Height / 2) - (TitleLabel.Height / 2));

            //
            // Add Exit Button to TitleBar
            // 

            int iCtrlTabIdx = 0;

            //Create and initialize the instance
            ExitBtnInfo.BtnCtrl = new TransButton.TransButton();
            ExitBtnInfo.BtnCtrl.AdjustImageLocation = new System.Drawing.Point(0, 0);
            ExitBtnInfo.BtnCtrl.BackColor = System.Drawing.Color.Transparent;
            // Right-aligns the button in the centre strip, using the strip's width at this moment,
            // and centres it vertically. For example, height 22 and button height 18 give y = 11 -
            // 9 = 2.
            ExitBtnInfo.BtnCtrl.Location = new System.Drawing.Point(TitlePanel_Center.Width - TitleBarBtnSize.Width, (TitlePanel_Center.Height / 2) - (TitleBarBtnSize.Height / 2) );
            ExitBtnInfo.BtnCtrl.Size = TitleBarBtnSize;
            // The text carries the numeric command id rather than a caption, and Btn_Click parses
            // it with Convert.ToInt32. It must therefore stay a number.
            ExitBtnInfo.BtnCtrl.Text = ExitBtnInfo.iBtnCmd.ToString();
            ExitBtnInfo.BtnCtrl.TabIndex = iCtrlTabIdx;
            ExitBtnInfo.BtnCtrl.UseVisualStyleBackColor = false;
            ExitBtnInfo.BtnCtrl.SetBitmap(ExitBtnInfo.bm_Btn);
            ExitBtnInfo.BtnCtrl.SetRegion(ExitBtnInfo.bm_Btn_Mask);
            ExitBtnInfo.BtnCtrl.Click += new System.EventHandler(this.Btn_Click);

            //Store reference to button instance for future removal from TitleBar
            TitlePanel_Center.Controls.Add(ExitBtnInfo.BtnCtrl);

            //Increment tab index
            iCtrlTabIdx++;

            return true;
        }

        /// <summary>
        /// Builds a control region from every pixel whose colour differs from the key colour
        /// sampled at colorkeyPt. It scans each row for runs of non-key pixels and adds each run as
        /// a one-pixel-high rectangle.
        /// </summary>
        public void SetRegion(Control ctrl, Bitmap bitmap, Point colorkeyPt)
        {
            GraphicsPath gp = new GraphicsPath();
            // The key colour is whatever the sampled pixel holds, so colorkeyPt must lie inside
            // the bitmap or GetPixel throws.
            Color TransColor = bitmap.GetPixel(colorkeyPt.X, colorkeyPt.Y);
            int iStart_TransColor_X = 0;
            for (int i = 0; i < bitmap.Height; i++)
            {
                iStart_TransColor_X = 0;
                for (int j = 0; j < bitmap.Width; j++)
                {
                    if (bitmap.GetPixel(j, i) != TransColor)
                    {
                        iStart_TransColor_X = j;
                        int j2 = j;

                        j2 = iStart_TransColor_X;
                        // Extends the run until the next key-coloured pixel or the row's end. For
                        // example, in a row where pixels 3 to 7 differ from the key and pixel 8
                        // matches it, this stops at j2 = 8 and adds the rectangle (3, i, 5, 1).
                        for (; j2 < bitmap.Width; j2++)
                        {
                            if (bitmap.GetPixel(j2, i) == TransColor) break;
                        }

                        gp.AddRectangle(new Rectangle(iStart_TransColor_X, i, j2 - iStart_TransColor_X, 1));
                        // Resumes the outer scan at the pixel that ended the run. The loop's
                        // increment then steps past it, so no run is added twice.
                        j = j2;
                    }
                }
            }

            ctrl.Region = new Region(gp);
        }

        /// <summary>
        /// Lays out three docked bands: the title bar at the top, the status bar at the bottom, and
        /// the body filling the rest. Controls added earlier dock last, so BodyPanelBase, added
        /// first, takes the space left over. The update timer is enabled here with a 2000 ms
        /// interval, so it ticks from the first message loop onward.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EPGWndForm));
            this.TitlePanel = new System.Windows.Forms.Panel();
            this.TitlePanel_Center = new System.Windows.Forms.Panel();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.TitlePanel_Right = new System.Windows.Forms.Panel();
            this.TitlePanel_Left = new System.Windows.Forms.Panel();
            this.BodyPanelBase = new System.Windows.Forms.Panel();
            this.BodyPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.BodyPanelTab = new System.Windows.Forms.Panel();
            this.StatusPanel = new System.Windows.Forms.Panel();
            this.StatusPanel_Center = new System.Windows.Forms.Panel();
            this.StatusPanel_Right = new System.Windows.Forms.Panel();
            this.StatusPanel_Left = new System.Windows.Forms.Panel();
            this.Timer_CheckUpdate = new System.Windows.Forms.Timer(this.components);
            this.TitlePanel.SuspendLayout();
            this.TitlePanel_Center.SuspendLayout();
            this.BodyPanelBase.SuspendLayout();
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
            this.TitlePanel.Size = new System.Drawing.Size(300, 22);
            this.TitlePanel.TabIndex = 0;
            // 
            // TitlePanel_Center
            // 
            this.TitlePanel_Center.Controls.Add(this.TitleLabel);
            this.TitlePanel_Center.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TitlePanel_Center.Location = new System.Drawing.Point(15, 0);
            this.TitlePanel_Center.Name = "TitlePanel_Center";
            this.TitlePanel_Center.Size = new System.Drawing.Size(270, 22);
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
            this.TitleLabel.Size = new System.Drawing.Size(59, 16);
            this.TitleLabel.TabIndex = 0;
            this.TitleLabel.Text = "番組表";
            this.TitleLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TitleLabel_MouseDown);
            this.TitleLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TitleLabel_MouseMove);
            // 
            // TitlePanel_Right
            // 
            this.TitlePanel_Right.BackColor = System.Drawing.Color.Transparent;
            this.TitlePanel_Right.Dock = System.Windows.Forms.DockStyle.Right;
            this.TitlePanel_Right.Location = new System.Drawing.Point(285, 0);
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
            this.BodyPanelBase.Size = new System.Drawing.Size(300, 287);
            this.BodyPanelBase.TabIndex = 1;
            // 
            // BodyPanel
            // 
            this.BodyPanel.AutoScroll = true;
            this.BodyPanel.BackColor = System.Drawing.SystemColors.Control;
            this.BodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BodyPanel.Location = new System.Drawing.Point(1, 1);
            this.BodyPanel.Name = "BodyPanel";
            this.BodyPanel.Size = new System.Drawing.Size(298, 285);
            this.BodyPanel.TabIndex = 0;
            // 
            // BodyPanelTab
            // 
            this.BodyPanelTab.Dock = System.Windows.Forms.DockStyle.Left;
            this.BodyPanelTab.Location = new System.Drawing.Point(1, 1);
            this.BodyPanelTab.Name = "BodyPanelTab";
            this.BodyPanelTab.Size = new System.Drawing.Size(0, 285);
            this.BodyPanelTab.TabIndex = 2;
            // 
            // StatusPanel
            // 
            this.StatusPanel.BackColor = System.Drawing.Color.Transparent;
            this.StatusPanel.Controls.Add(this.StatusPanel_Center);
            this.StatusPanel.Controls.Add(this.StatusPanel_Right);
            this.StatusPanel.Controls.Add(this.StatusPanel_Left);
            this.StatusPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.StatusPanel.Location = new System.Drawing.Point(0, 309);
            this.StatusPanel.Name = "StatusPanel";
            this.StatusPanel.Size = new System.Drawing.Size(300, 24);
            this.StatusPanel.TabIndex = 2;
            // 
            // StatusPanel_Center
            // 
            this.StatusPanel_Center.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusPanel_Center.Location = new System.Drawing.Point(15, 0);
            this.StatusPanel_Center.Name = "StatusPanel_Center";
            this.StatusPanel_Center.Size = new System.Drawing.Size(270, 24);
            this.StatusPanel_Center.TabIndex = 2;
            // 
            // StatusPanel_Right
            // 
            this.StatusPanel_Right.BackColor = System.Drawing.Color.Transparent;
            this.StatusPanel_Right.Dock = System.Windows.Forms.DockStyle.Right;
            this.StatusPanel_Right.Location = new System.Drawing.Point(285, 0);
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
            // Timer_CheckUpdate
            // 
            this.Timer_CheckUpdate.Enabled = true;
            this.Timer_CheckUpdate.Interval = 2000;
            this.Timer_CheckUpdate.Tick += new System.EventHandler(this.Timer_CheckUpdate_Tick);
            // 
            // EPGWndForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(300, 333);
            this.ControlBox = false;
            this.Controls.Add(this.BodyPanelBase);
            this.Controls.Add(this.StatusPanel);
            this.Controls.Add(this.TitlePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "EPGWndForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "番組表";
            this.Shown += new System.EventHandler(this.EPGWndForm_Shown);
            this.Activated += new System.EventHandler(this.EPGWndForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EPGWndForm_FormClosing);
            this.Load += new System.EventHandler(this.EPGWndForm_Load);
            this.TitlePanel.ResumeLayout(false);
            this.TitlePanel_Center.ResumeLayout(false);
            this.TitlePanel_Center.PerformLayout();
            this.BodyPanelBase.ResumeLayout(false);
            this.StatusPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Owns the timer so that Dispose releases it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Skin bitmaps filled by InitGUI. They stay null when InitGUI fails.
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

        private Panel TitlePanel;
        private Panel TitlePanel_Center;
        private Panel TitlePanel_Right;
        private Panel TitlePanel_Left;
        private Panel BodyPanelBase;

        /// <summary>
        /// Scrolling, double-buffered host of the program cells. Its current width sets each cell's
        /// width and line estimate.
        /// </summary>
        private DoubleBufferedPanel.DoubleBufferedPanel BodyPanel;

        private Panel StatusPanel;
        private Panel StatusPanel_Center;
        private Panel StatusPanel_Right;
        private Panel StatusPanel_Left;
        private Label TitleLabel;
        private Panel BodyPanelTab;
        private System.Windows.Forms.Timer Timer_CheckUpdate;

        /// <summary>
        /// Holds the exit button's command id, bitmaps and control instance, all filled in InitGUI.
        /// </summary>
        private IndvBtnInfo ExitBtnInfo = new IndvBtnInfo();
        /// <summary>
        /// Fixed title bar button size, used both to place and to size the exit button.
        /// </summary>
        private System.Drawing.Size TitleBarBtnSize = new System.Drawing.Size(20, 18);

        /// <summary>
        /// The main window that supplies the EPG lists, the data lock, fonts and settings, and that
        /// receives schedule requests and the close notice.
        /// </summary>
        private MainApp m_Parent;

        /// <summary>
        /// Offset from the window's top-left corner to the cursor, taken at mouse-down. MouseMove
        /// keeps this offset so the grabbed point stays under the cursor.
        /// </summary>
        private Point distanceFormMouse;

        /// <summary>
        /// Cells currently shown in BodyPanel, in display order. The timer handler compares their
        /// ids against the EPG data.
        /// </summary>
        private System.Collections.ArrayList m_EPGCellList = new System.Collections.ArrayList();
        public object m_EPGCellListAccessLock = new object();
        /// <summary>
        /// Removes every listed cell from BodyPanel, disposes it with the two fonts the cells of
        /// one update share, and empties the list under the cell lock, so a list that is in use is
        /// never cleared halfway.
        /// </summary>
        public void ClearEPGCellList()
        {
            lock (m_EPGCellListAccessLock)
            {
                foreach (DataDisplayCell.DataDisplayCell EPGCell in m_EPGCellList)
                {
                    BodyPanel.Controls.Remove(EPGCell);
                    EPGCell.DisposeWithFonts();
                }

                m_EPGCellList.Clear();
            }
        }

        /// <summary>
        /// Rebuilds the cell list for the last-tuned channel of the current source. It clears the
        /// old cells first, then holds the main window's EPG data lock while it reads, so the lists
        /// are not changed during the walk. The cell lock is only taken inside the data lock, which
        /// keeps one lock order.
        /// </summary>
        public void UpdateEPG()
        {
            // Remember the tab index of last channel in the EPGInfo list
            int iCtrlTabIdx = 0;

            int iHeight;

            // These two labels are never shown. They only measure text in the header and body
            // fonts, and each new cell shares their fonts, which ClearEPGCellList disposes.
            Label headerlabel = new Label();
            Label textlabel = new Label();

            //Create a label to compute preferred size
            headerlabel.Font = new Font(m_Parent.App_Font_Name, m_Parent.App_Font_Size, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            headerlabel.AutoEllipsis = true;
            headerlabel.AutoSize = true;

            //Create a label to compute preferred size
            textlabel.Font = new Font(m_Parent.App_Font_Name, m_Parent.App_Font_Size, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            textlabel.AutoEllipsis = false;
            textlabel.AutoSize = false;

            //Trash all the cells
            this.ClearEPGCellList();

            DataDisplayCell.DataDisplayCell LastEPGDispCell = null;
            ArrayList EPGDataInfoList = null;
            int iChnLastSelected = 0;

            lock (m_Parent.m_EPGDataListAccessLock)
            {
                // The source setting picks which of the main window's two lists to walk, TV or
                // radio.
                if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
                {
                    EPGDataInfoList = m_Parent.m_TVEPGDataList;
                }
                else
                {
                    EPGDataInfoList = m_Parent.m_RDEPGDataList;
                }

                foreach (PerChannelEPGDataInfoList ChnEPGDataInfo in EPGDataInfoList)
                {
                    iChnLastSelected = 0;
                    if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
                    {
                        iChnLastSelected = m_Parent.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex;
                    }
                    else
                    {
                        iChnLastSelected = m_Parent.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex;
                    }

                    // Only the channel whose index matches the last-tuned index for the source
                    // produces cells. All other channels are skipped.
                    if (ChnEPGDataInfo.iChnIndex == iChnLastSelected)
                    {
                        foreach (EPGDataInfo EachTitleEPGInfo in ChnEPGDataInfo.EPGDataInfoList)
                        {
                            // Not include the past program in the EPG information
                            DateTime dtNextCmp = EachTitleEPGInfo.dtStartTime + EachTitleEPGInfo.tsDuration;
                            // Drops programs that have already ended. For example, a program from
                            // 10:00 lasting 30 minutes disappears once the time passes 10:30,
                            // while one still running stays.
                            if (dtNextCmp < DateTime.Now) continue;

                            //Create and initialize the instance
                            DataDisplayCell.DataDisplayCell EPGDispCell = new DataDisplayCell.DataDisplayCell();
                            EPGDispCell.CellTextFont_Header = headerlabel.Font;
                            EPGDispCell.CellTextFont_Body = textlabel.Font;

                            StringBuilder bd = new StringBuilder();
                            // A duration of exactly 99 days prints a fixed text in place of the
                            // end time. Every other duration prints the month, day, start and end
                            // hour:minute, and the length in whole minutes.
                            if (EachTitleEPGInfo.tsDuration.TotalDays == 99)
                            {
                                bd.AppendFormat("{0}月 {1}日 {2:00}:{3:00}～{4}\n", EachTitleEPGInfo.dtStartTime.Month, EachTitleEPGInfo.dtStartTime.Day, EachTitleEPGInfo.dtStartTime.Hour, EachTitleEPGInfo.dtStartTime.Minute, "未定");
                            }
                            else 
                            {
                                DateTime stopTime = (EachTitleEPGInfo.dtStartTime + EachTitleEPGInfo.tsDuration);
                                bd.AppendFormat("{0}月 {1}日 {2:00}:{3:00}～{4:00}:{5:00} ({6}分)\n", EachTitleEPGInfo.dtStartTime.Month, EachTitleEPGInfo.dtStartTime.Day, EachTitleEPGInfo.dtStartTime.Hour, EachTitleEPGInfo.dtStartTime.Minute, stopTime.Hour, stopTime.Minute, (int)(EachTitleEPGInfo.tsDuration.TotalMinutes));
                            }

                            EPGDispCell.iCellID = EachTitleEPGInfo.iID;
                            EPGDispCell.CellText_Header = EachTitleEPGInfo.strTitle;
                            EPGDispCell.CellText_Body = bd.ToString() + EachTitleEPGInfo.strDescription;
                            // Keeps the whole EPGDataInfo on the cell, and EPGInfoSelected_Event
                            // casts the selected object back to this type.
                            EPGDispCell.CellData = EachTitleEPGInfo;

                            headerlabel.Text = EPGDispCell.CellText_Header;
                            textlabel.Text = EPGDispCell.CellText_Body;

                            //Frst time
                            if (LastEPGDispCell == null)
                            {
                                EPGDispCell.Location = new Point(0, 0);
                            }
                            else
                            {
                                // Stacks each cell one pixel below the previous one. For example,
                                // a first cell at y = 0 with height 80 has bottom 80, so the next
                                // starts at y = 81.
                                EPGDispCell.Location = new Point(0, LastEPGDispCell.Bottom + 1);
                            }

                            int iHowManyLines = 0;
                            // Estimates the wrapped line count by integer division of the body
                            // text's one-line width by the panel width. For example, 900 / 298
                            // gives 3 lines.
                            iHowManyLines = textlabel.PreferredWidth / BodyPanel.Size.Width;

                            // Text narrower than the panel divides to 0, so it is raised to one
                            // line to keep room for the body.
                            if (iHowManyLines == 0)
                            {
                                iHowManyLines = 1;
                            }

                            //Preset height value before calule each Label preferred height
                            iHeight = 30 + headerlabel.PreferredHeight + (textlabel.PreferredHeight * iHowManyLines);

                            EPGDispCell.Size = new Size(BodyPanel.Size.Width, iHeight);

                            // Every cell reports a selection through EPGInfoSelected_Event.
                            EPGDispCell.SetSelectedCellEvent(new DataDisplayCell.SelectedCell_delegate(this.EPGInfoSelected_Event));
                            EPGDispCell.ContextMenuType = DataDisplayCell.ContextMenuType.EPG_MENU;

                            //Set tab index and increment it for allocating next tab index
                            EPGDispCell.TabIndex = iCtrlTabIdx;

                            LastEPGDispCell = EPGDispCell;

                            BodyPanel.Controls.Add(EPGDispCell);

                            // Nested inside the data lock, in the same order used everywhere in
                            // this class.
                            lock (m_EPGCellListAccessLock)
                            {
                                m_EPGCellList.Add(EPGDispCell);
                            }

                            iCtrlTabIdx++;
                        }
                    }
                }
            }
            headerlabel.Dispose();
            textlabel.Dispose();
        }

        /// <summary>
        /// InitGUI must run first because the placement below uses the width it sets. The window
        /// then goes to the right of the main window, or to its left when the screen's right margin
        /// is too narrow.
        /// </summary>
        private void EPGWndForm_Load(object sender, System.EventArgs e)
        {
            InitGUI();

            //Setting EPG window location

            int iRightFreeArea = Screen.PrimaryScreen.Bounds.Width - (m_Parent.Location.X + m_Parent.Size.Width);

            // If width of Right free area is smaller than width of EPG window, the move to left
            if (iRightFreeArea < this.Width)
            {
                // Example: on a 1920-pixel screen, a main window at x = 1500 that is 300 wide
                // leaves 120 pixels, less than a 300-pixel width, so this window goes to x = 1200.
                Location = new System.Drawing.Point(m_Parent.Location.X - this.Width, m_Parent.Location.Y);
            }
            // Else, just keep seperator
            else
            {
                Location = new System.Drawing.Point(m_Parent.Location.X + m_Parent.Size.Width, m_Parent.Location.Y);
            }
        }

        private void EPGWndForm_Shown(object sender, System.EventArgs e)
        {
        }

        //Button associated with each cell
        private void EPGInfoSelected_Event(int iTask, object cellobj)
        {
            // Throws InvalidCastException if the cell hands over anything other than an
            // EPGDataInfo. The main window then schedules the selected program.
            EPGDataInfo SelectedEPGInfo = (EPGDataInfo)cellobj;
            m_Parent.AddEPGSchedule(SelectedEPGInfo);
        }

        /// <summary>
        /// Dispatches on the numeric command id stored in the button text. IDB_MINIMIZE minimises
        /// the window, IDB_EXIT closes it, and any other id does nothing.
        /// </summary>
        private void Btn_Click(object sender, System.EventArgs e)
        {
            Button ActBut = (Button)sender;
            int iCtrlBtReturn = Convert.ToInt32(ActBut.Text);

            switch (iCtrlBtReturn)
            {
                case (int)IDB_BITMAP.IDB_MINIMIZE:
                    this.WindowState = FormWindowState.Minimized;
                    break;

                case (int)IDB_BITMAP.IDB_EXIT:
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// A left press on any title bar part records the cursor's offset from the window corner.
        /// Other buttons leave the previous offset unchanged.
        /// </summary>
        private void TitlePanel_Left_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            // Example: a window at (100, 50) clicked at screen point (130, 60) stores the offset
            // (30, 10).
            distanceFormMouse = new Point(Control.MousePosition.X - Location.X, Control.MousePosition.Y - Location.Y);
        }

        private void TitlePanel_Center_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            distanceFormMouse = new Point(Control.MousePosition.X - Location.X, Control.MousePosition.Y - Location.Y);
        }

        private void TitlePanel_Right_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            distanceFormMouse = new Point(Control.MousePosition.X - Location.X, Control.MousePosition.Y - Location.Y);
        }

        private void TitleLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            distanceFormMouse = new Point(Control.MousePosition.X - Location.X, Control.MousePosition.Y - Location.Y);
        }

        /// <summary>
        /// While the left button is held, moves the window so the stored offset is kept. With the
        /// offset (30, 10), a cursor at (200, 90) puts the window at (170, 80).
        /// </summary>
        private void TitlePanel_Left_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Location = new System.Drawing.Point(Control.MousePosition.X - distanceFormMouse.X, Control.MousePosition.Y - distanceFormMouse.Y);
            }
        }

        private void TitlePanel_Center_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Location = new System.Drawing.Point(Control.MousePosition.X - distanceFormMouse.X, Control.MousePosition.Y - distanceFormMouse.Y);
            }
        }

        private void TitlePanel_Right_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Location = new System.Drawing.Point(Control.MousePosition.X - distanceFormMouse.X, Control.MousePosition.Y - distanceFormMouse.Y);
            }
        }

        private void TitleLabel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Location = new System.Drawing.Point(Control.MousePosition.X - distanceFormMouse.X, Control.MousePosition.Y - distanceFormMouse.Y);
            }
        }

        /// <summary>
        /// Runs on every close, including the exit button, so the main window always learns that
        /// this window is gone.
        /// </summary>
        private void EPGWndForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            m_Parent.NotifyEPGWndClosed();
        }

        /// <summary>
        /// Every two seconds, looks for the current source's last-tuned channel and compares its
        /// program ids with the ids of the displayed cells. Depending on that comparison, it
        /// rebuilds the list through UpdateEPG.
        /// </summary>
        private void Timer_CheckUpdate_Tick(object sender, System.EventArgs e)
        {
            bool bNeedUpdate = false;

            ArrayList EPGDataInfoList = null;

            if (m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV)
            {
                EPGDataInfoList = m_Parent.m_TVEPGDataList;
            }
            else
            {
                EPGDataInfoList = m_Parent.m_RDEPGDataList;
            }

            foreach (PerChannelEPGDataInfoList ChnEPGDataInfo in EPGDataInfoList)
            {
                // Tests the current source and the matching last-tuned index together, so that TV
                // and radio channel indexes are never compared across sources.
                if (((m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_TV) && (m_Parent.m_AppDBMgr.AppSet_Prop.iLastTuneTVChnIndex) == ChnEPGDataInfo.iChnIndex) ||
                    ((m_Parent.m_AppDBMgr.AppSet_Prop.iCurrPvwSource == (int)PVW_SOURCE.PVW_SOURCE_RADIO) && (m_Parent.m_AppDBMgr.AppSet_Prop.iLastTuneRDChnIndex) == ChnEPGDataInfo.iChnIndex))
                {
                    foreach (EPGDataInfo EachTitleEPGInfo in ChnEPGDataInfo.EPGDataInfoList)
                    {
                        // An ended programme has no cell; any other one without a cell asks for
                        // the rebuild.
                        if (bNeedUpdate || EachTitleEPGInfo.dtStartTime + EachTitleEPGInfo.tsDuration < DateTime.Now) continue;
                        bNeedUpdate = true;

                        foreach (DataDisplayCell.DataDisplayCell EPGCell in m_EPGCellList)
                        {
                            if (EPGCell.iCellID == EachTitleEPGInfo.iID)
                            {
                                bNeedUpdate = false;
                                break;
                            }
                        }
                    }

                    if (bNeedUpdate == true)
                    {
                        // UpdateEPG takes the data lock and clears and rebuilds every cell, not
                        // only the changed ones.
                        this.UpdateEPG();
                    }
                }
            }
        }

        /// <summary>
        /// Each time this window gains focus, it makes the main window visible again.
        /// </summary>
        private void EPGWndForm_Activated(object sender, System.EventArgs e)
        {
            // Prevent main form clipped by EPG window while the focus on the main form was lost
            m_Parent.Visible = true;
        }
    }
}
