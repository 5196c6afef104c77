/*
 * Builds a DataPanel on a 300x450 form with blank bitmaps and a pad mask of five coloured stripes,
 * renders it in data view, and shows the form. The tests check which area, tab and button bar each
 * view mode shows. They also check that tabs, buttons and pad keys report their commands through
 * the handler set here, that cancelling the wait box reaches the cancel handler, and how the wait
 * box is laid out. Dispose closes the form.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using DP = DataPanel;

namespace Syriren.Tests
{
    /// <summary>
    /// The data panel filled the way MainApp.InitDataPanel fills it (sizes of MainApp.ButtonPanels.cs; the
    /// command numbers stand in for the RESID_* ids).
    /// </summary>
    [Collection("WinForms")]
    public class DataPanelTests : IDisposable
    {
        readonly Form m_Form = new Form { ClientSize = new Size(300, 450) };
        readonly DP.DataPanel m_Panel = new DP.DataPanel();
        /// <summary>
        /// Kept so tests can compare by reference with Assert.Same; entries 0 to 4 become the
        /// Enter, Up, Down, Left and Right pressed images.
        /// </summary>
        readonly Bitmap[] m_bmPressed = new Bitmap[5];
        int m_iClicked = -1;
        int m_iCancels = 0;

        // Pad mask stripes, left to right: Left, Up, Enter, Down, Right (the panel's key colours).
        static readonly Color[] KeyColors = { Color.FromArgb(0xFF, 0x00, 0xFF, 0x00), Color.FromArgb(0xFF, 0xFF, 0x40, 0x40), Color.FromArgb(0xFF, 0xFF, 0xFF, 0x00), Color.FromArgb(0xFF, 0x00, 0x00, 0xFF), Color.FromArgb(0xFF, 0xC0, 0xC0, 0x00) };
        /// <summary>
        /// Maps stripe k to its index in m_bmPressed and NaviBtnCmdArr: stripe 0 (Left) gives slot
        /// 3, LeftPressed and command 43; stripe 2 (Enter) gives slot 0, EnterPressed and command
        /// 40.
        /// </summary>
        static readonly int[] KeySlot = { 3, 1, 0, 2, 4 };   // NaviBtnCmdArr slot of each stripe

        /// <summary>
        /// Like ControlPanelTests.Btn, but every button gets the bordered mask from
        /// ControlPanelTests.Mask.
        /// </summary>
        static DP.IndvBtnInfo Btn(int iW, int iH, int iCmd)
        {
            return new DP.IndvBtnInfo { BtnSize = new Size(iW, iH), iBtnCmd = iCmd, bm_Btn = new Bitmap(iW * 4, iH), bm_Btn_Mask = ControlPanelTests.Mask(iW, iH) };
        }

        public DataPanelTests()
        {
            m_Form.Controls.Add(m_Panel);
            m_Panel.Size = new Size(206, 425);
            m_Panel.TabBaseBkgndBitmap = new Bitmap(25, 8);
            m_Panel.NaviBaseBkgndBitmap = new Bitmap(8, 68);
            m_Panel.DataBodyBaseBkgndBitmap = new Bitmap(8, 8);
            m_Panel.NaviBar_Base_Out_Bitmap = new Bitmap(170, 68);
            m_Panel.NaviBar_Base_In_Bitmap = new Bitmap(170, 68);
            m_Panel.NaviPanelType = 1;
            m_Panel.TabBtn_TV = Btn(25, 102, 1);
            m_Panel.TabBtn_Record = Btn(25, 102, 2);
            m_Panel.TabBtn_Data = Btn(25, 102, 3);
            m_Panel.Button_Reload = Btn(40, 21, 4);
            m_Panel.Button_Back = Btn(40, 21, 5);
            // The 65x39 mask is split into five 13-pixel stripes: stripe k covers x from 13k to
            // 13k+12.
            Bitmap mask = new Bitmap(65, 39);
            using (Graphics g = Graphics.FromImage(mask))
                for (int k = 0; k < 5; k++) using (SolidBrush b = new SolidBrush(KeyColors[k])) g.FillRectangle(b, k * 13, 0, 13, 39);
            m_Panel.NaviBtn_Mask_Bitmap = mask;
            m_Panel.NaviBtn_Norm_Bitmap = new Bitmap(65, 39);
            for (int k = 0; k < 5; k++) m_bmPressed[k] = new Bitmap(65, 39);
            m_Panel.NaviBtn_EnterPressed_Bitmap = m_bmPressed[0];
            m_Panel.NaviBtn_UpPressed_Bitmap = m_bmPressed[1];
            m_Panel.NaviBtn_DownPressed_Bitmap = m_bmPressed[2];
            m_Panel.NaviBtn_LeftPressed_Bitmap = m_bmPressed[3];
            m_Panel.NaviBtn_RightPressed_Bitmap = m_bmPressed[4];
            // Pad commands 40 to 44 go into slots 0 to 4, in the slot order that KeySlot maps to.
            for (int k = 0; k < 5; k++) m_Panel.NaviBtnCmdArr[k] = 40 + k;
            m_Panel.SetBtnClickEvent(i => m_iClicked = i);
            m_Panel.SetWaitCancelEvent(() => m_iCancels++);
            m_Panel.RenderGUIResource();
            // The view mode is set after rendering, and the data view is chosen so Back is visible
            // when a test starts.
            m_Panel.CurrViewMode = DP.ViewMode.ViewMode_Data;
            m_Form.Show();
        }

        public void Dispose() { m_Form.Dispose(); }

        [Fact]
        public void EachViewModeShowsItsAreaTabAndBar()
        {
            // ViewMode_Unknown is included to check that it shows no area, selects no tab, and
            // gets the reload bar.
            foreach (DP.ViewMode mode in new[] { DP.ViewMode.ViewMode_TV, DP.ViewMode.ViewMode_Record, DP.ViewMode.ViewMode_Data, DP.ViewMode.ViewMode_Unknown })
            {
                m_Panel.CurrViewMode = mode;
                Assert.Equal(mode == DP.ViewMode.ViewMode_TV, m_Panel.TVListAreaPanelCtrl.Visible);
                Assert.Equal(mode == DP.ViewMode.ViewMode_Record, m_Panel.RecordListAreaPanelCtrl.Visible);
                Assert.Equal(mode == DP.ViewMode.ViewMode_Data, m_Panel.DataAreaPanelCtrl.Visible);
                // StaySelectedType is 1 only on the tab of the current view and 0 on the others.
                Assert.Equal(mode == DP.ViewMode.ViewMode_TV ? 1 : 0, m_Panel.TabBtn_TV.BtnCtrl.StaySelectedType);
                Assert.Equal(mode == DP.ViewMode.ViewMode_Record ? 1 : 0, m_Panel.TabBtn_Record.BtnCtrl.StaySelectedType);
                Assert.Equal(mode == DP.ViewMode.ViewMode_Data ? 1 : 0, m_Panel.TabBtn_Data.BtnCtrl.StaySelectedType);
                // the pad bar (with Back) for the data view, the reload bar for the others
                Assert.Equal(mode == DP.ViewMode.ViewMode_Data, m_Panel.Button_Back.BtnCtrl.Visible);
                Assert.Equal(mode != DP.ViewMode.ViewMode_Data, m_Panel.Button_Reload.BtnCtrl.Visible);
            }
        }

        /// <summary>
        /// Same reflection helper as in ControlPanelTests, with y at 20, inside the 39-pixel-high
        /// pad.
        /// </summary>
        static void Mouse(Control ctrl, string szEvent, int iX)
        {
            typeof(Control).GetMethod(szEvent, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ctrl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, iX, 20, 0) });
        }

        [Fact]
        public void TabsButtonsPadAndCancelReportTheirCommands()
        {
            // These are clicked in data view, where Back is shown; Reload is hidden there, so it
            // is clicked below after switching to TV.
            DP.IndvBtnInfo[] btns = { m_Panel.TabBtn_TV, m_Panel.TabBtn_Record, m_Panel.TabBtn_Data, m_Panel.Button_Back };
            foreach (DP.IndvBtnInfo btn in btns)
            {
                btn.BtnCtrl.PerformClick();
                Assert.Equal(btn.iBtnCmd, m_iClicked);
            }

            Control pad = m_Panel.Controls.Find("NaviBtn_PictureBox", true)[0];
            for (int k = 0; k < 5; k++)
            {
                // k*13+6 is the middle column of stripe k (6, 19, 32, 45, 58), so each press lands
                // on one key colour.
                Mouse(pad, "OnMouseDown", k * 13 + 6);
                Assert.Same(m_bmPressed[KeySlot[k]], pad.BackgroundImage);
                Mouse(pad, "OnMouseUp", k * 13 + 6);
                Assert.Same(m_Panel.NaviBtn_Norm_Bitmap, pad.BackgroundImage);
                // By the time of the release the pad is back to its normal image and the key's
                // command has been reported.
                Assert.Equal(40 + KeySlot[k], m_iClicked);
            }

            m_Panel.CurrViewMode = DP.ViewMode.ViewMode_TV;
            m_Panel.Button_Reload.BtnCtrl.PerformClick();
            Assert.Equal(4, m_iClicked);
            // The wait box is shown first so its cancel button is visible and can be clicked.
            m_Panel.ShowWaitMessage = true;
            ((Button)m_Panel.Controls.Find("CancelWaitButton", true)[0]).PerformClick();
            Assert.Equal(1, m_iCancels);
        }

        [Fact]
        public void ShowWaitMessageShowsTheWaitBoxWithItsProgress()
        {
            m_Panel.CurrViewMode = DP.ViewMode.ViewMode_TV;
            Control area = m_Panel.TVListAreaPanelCtrl;
            // Searching with false finds only the area's direct children, so this also checks the
            // wait box sits in the TV list area.
            ProgressBar bar = (ProgressBar)area.Controls.Find("WaitProgressBar", false)[0];
            Control label = area.Controls.Find("WaitMsgLabel", false)[0];
            Control cancel = area.Controls.Find("CancelWaitButton", false)[0];
            Assert.False(m_Panel.ShowWaitMessage);

            m_Panel.ShowWaitMessage = true;
            m_Panel.WaitProgressLevel = 40;
            Assert.True(m_Panel.ShowWaitMessage);
            Assert.True(bar.Visible && label.Visible && cancel.Visible);
            Assert.Equal(40, bar.Value);
            // The bar is centred with integer halves, e.g. an area 200 wide and a bar 150 wide
            // give 100 - 75 = 25.
            Assert.Equal(area.ClientSize.Width / 2 - bar.Width / 2, bar.Left);
            Assert.Equal(bar.Left, label.Left);

            m_Panel.ShowWaitMessage = false;
            Assert.False(bar.Visible || label.Visible || cancel.Visible);
        }
    }
}
