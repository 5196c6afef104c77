/*
 * Builds a ControlPanel on a 400x120 form, loads every button from the Btn helper, and renders it.
 * The tests then check where the two rows of buttons land. They also check that button clicks and
 * the drag knob report back through the handlers set in the constructor, and that the volume level
 * shows one bitmap. xUnit constructs the class anew for each test, so every test starts from this
 * setup. Dispose closes the form afterwards. Tests in the "WinForms" collection do not run in
 * parallel with each other.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using CP = ControlPanel;

namespace Syriren.Tests
{
    /// <summary>
    /// The control panel filled the way MainApp.InitControlBtnPanel fills it (sizes and masks of
    /// MainApp.ButtonPanels.cs; the command numbers stand in for the RESID_* ids).
    /// </summary>
    [Collection("WinForms")]
    public class ControlPanelTests : IDisposable
    {
        readonly Form m_Form = new Form { ClientSize = new Size(400, 120) };
        readonly CP.ControlPanel m_Panel = new CP.ControlPanel { Size = new Size(320, 82) };
        /// <summary>
        /// Both start at -1 so an assertion can tell a reported value from no report; the handlers
        /// set in the constructor overwrite them.
        /// </summary>
        int m_iClicked = -1;
        int m_iDragPos = -1;

        /// <summary>
        /// A magenta frame one pixel wide around a white interior; for 38x27 the white rectangle is
        /// 36x25 at (1,1). DataPanelTests reuses it.
        /// </summary>
        internal static Bitmap Mask(int iW, int iH)
        {
            Bitmap bm = new Bitmap(iW, iH);
            using (Graphics g = Graphics.FromImage(bm)) { g.Clear(Color.Magenta); g.FillRectangle(Brushes.White, 1, 1, iW - 2, iH - 2); }
            return bm;
        }

        /// <summary>
        /// The strip bitmap is four button widths wide, e.g. 152x27 for a 38x27 button; with bMask
        /// false the button gets no mask.
        /// </summary>
        static CP.IndvBtnInfo Btn(int iW, int iH, int iCmd, bool bMask = true)
        {
            return new CP.IndvBtnInfo { BtnSize = new Size(iW, iH), iBtnCmd = iCmd, bm_Btn = new Bitmap(iW * 4, iH), bm_Btn_Mask = bMask ? Mask(iW, iH) : null };
        }

        /// <summary>
        /// The panel is put on the form and given its background, buttons, gaps and handlers before
        /// RenderGUIResource is called last.
        /// </summary>
        public ControlPanelTests()
        {
            m_Form.Controls.Add(m_Panel);
            m_Panel.BodyBkgndBitmap = new Bitmap(8, 65);
            m_Panel.DisplayFFRWBtn = true;
            m_Panel.BtnSkipFront = Btn(38, 27, 1);
            m_Panel.BtnStop = Btn(38, 27, 2);
            m_Panel.BtnPlay = Btn(75, 27, 3);
            m_Panel.BtnPause = Btn(38, 27, 4);
            m_Panel.BtnFFwd = Btn(38, 27, 5);
            m_Panel.BtnRecord = Btn(75, 27, 6);
            CP.IndvBtnInfo[] VolLevels = new CP.IndvBtnInfo[7];
            // Seven level buttons with commands 20 to 26, none masked, each with iNumBtnState 4;
            // VolLevel shows just one of them.
            for (int i = 0; i < 7; i++) { VolLevels[i] = Btn(37, 21, 20 + i, false); VolLevels[i].iNumBtnState = 4; }
            m_Panel.BtnVolLevels = VolLevels;
            m_Panel.BtnVolDn = Btn(25, 22, 7);
            m_Panel.BtnVolUp = Btn(25, 22, 8);
            m_Panel.BtnAudioMode = Btn(32, 21, 9);
            m_Panel.BtnAudioModeLong = Btn(48, 21, 10);
            m_Panel.BtnSetting = Btn(32, 21, 11);
            m_Panel.BtnSettingLong = Btn(48, 21, 12);
            m_Panel.BtnGuide = Btn(40, 21, 13);
            m_Panel.BtnGuideLong = Btn(48, 21, 14);
            m_Panel.BtnSrcTV = Btn(40, 21, 15);
            m_Panel.BtnSrcRD = Btn(40, 21, 16);
            m_Panel.BtnChnUp = Btn(25, 22, 17);
            m_Panel.BtnChn = Btn(21, 22, 18, false);
            m_Panel.BtnChnDn = Btn(25, 22, 19);
            // The knob starts at value 0 and disabled, and UpdateDragBarPosition is called once
            // before rendering.
            m_Panel.BtnDragBar = new CP.DragBtnInfo { BtnSize = new Size(21, 13), bm_Btn = new Bitmap(21, 13), iCurVal = 0 };
            m_Panel.EnableBtnDragBar = false;
            m_Panel.UpdateDragBarPosition();
            m_Panel.UpperRowBtnGap = 2;
            m_Panel.LowerRowBtnGap = 2;
            m_Panel.UpperLowerRowBtnGap = 7;
            m_Panel.SetBtnClickEvent(i => m_iClicked = i);
            m_Panel.SetDragBarPosChangedEvent(i => m_iDragPos = i);
            m_Panel.RenderGUIResource();
        }

        public void Dispose() { m_Form.Dispose(); }

        /// <summary>As UpdateControlBtnPanelBtnState: one of each short/long pair, the sources of MoTV1DR only.</summary>
        void ShowVariant(bool bShort, bool bSrcTV, bool bSrcRD)
        {
            // Each long button is set to the opposite of its short one, while the two source flags
            // are independent so both can be hidden.
            m_Panel.BtnAudioMode.BtnCtrl.Visible = bShort; m_Panel.BtnAudioModeLong.BtnCtrl.Visible = !bShort;
            m_Panel.BtnSetting.BtnCtrl.Visible = bShort; m_Panel.BtnSettingLong.BtnCtrl.Visible = !bShort;
            m_Panel.BtnGuide.BtnCtrl.Visible = bShort; m_Panel.BtnGuideLong.BtnCtrl.Visible = !bShort;
            m_Panel.BtnSrcTV.BtnCtrl.Visible = bSrcTV; m_Panel.BtnSrcRD.BtnCtrl.Visible = bSrcRD;
        }

        /// <summary>Each button shown, on one line, starting gaps[i] right of the one before.</summary>
        static void AssertRow(CP.IndvBtnInfo[] row, int[] gaps)
        {
            // gaps has one entry fewer than row: gaps[i-1] is the space between row[i-1] and
            // row[i], e.g. with 2, Stop.Left must be SkipFront.Right + 2.
            for (int i = 0; i < row.Length; i++)
            {
                Assert.True(row[i].BtnCtrl.Visible);
                Assert.Equal(row[i].BtnSize, row[i].BtnCtrl.Size);
                if (i == 0) continue;
                Assert.Equal(row[0].BtnCtrl.Top, row[i].BtnCtrl.Top);
                Assert.Equal(row[i - 1].BtnCtrl.Right + gaps[i - 1], row[i].BtnCtrl.Left);
            }
        }

        [Fact]
        public void LaysOutTheProgramsButtonSetInTwoRows()
        {
            CP.ControlPanel p = m_Panel;
            ShowVariant(true, false, true);   // MoTV1DR watching TV: short buttons, radio source
            m_Form.Show();
            CP.IndvBtnInfo[] upper = { p.BtnSkipFront, p.BtnStop, p.BtnPause, p.BtnPlay, p.BtnFFwd, p.BtnRecord };
            AssertRow(upper, new[] { 2, 2, 2, 2, 2 });
            // The upper row is 38+38+38+75+38+75 = 302 pixels plus five 2-pixel gaps, 312 in all,
            // so centred in 320 it spans 4 to 316, and (4+316)/2 = 160.
            Assert.Equal(160, (p.BtnSkipFront.BtnCtrl.Left + p.BtnRecord.BtnCtrl.Right) / 2);
            // Zero gaps join VolDn, the level and VolUp, and ChnDn, Chn and ChnUp; the lower row
            // is 302 pixels plus 10 of gaps, the same 312 as the upper one.
            AssertRow(new[] { p.BtnVolDn, p.BtnVolLevels[0], p.BtnVolUp, p.BtnAudioMode, p.BtnSetting, p.BtnGuide, p.BtnSrcRD, p.BtnChnDn, p.BtnChn, p.BtnChnUp },
                      new[] { 0, 0, 2, 2, 2, 2, 2, 0, 0 });
            // Both rows start at the same left edge, so the lower row also ends at 316, within the
            // 320 checked below.
            Assert.Equal(p.BtnSkipFront.BtnCtrl.Left, p.BtnVolDn.BtnCtrl.Left);
            // The TV and radio source buttons share one slot, so whichever is shown fills the same
            // place.
            Assert.Equal(p.BtnSrcRD.BtnCtrl.Location, p.BtnSrcTV.BtnCtrl.Location);
            Assert.True(p.BtnChnUp.BtnCtrl.Right <= 320);

            // With no sources GuideLong must be followed directly by ChnDn 2 pixels later, and the
            // wider buttons must still fit in the panel.
            ShowVariant(false, false, false);  // another device: long buttons, no sources
            AssertRow(new[] { p.BtnVolUp, p.BtnAudioModeLong, p.BtnSettingLong, p.BtnGuideLong, p.BtnChnDn, p.BtnChn, p.BtnChnUp },
                      new[] { 2, 2, 2, 2, 0, 0 });
            Assert.True(p.BtnChnUp.BtnCtrl.Right <= 320);
        }

        [Fact]
        public void ButtonClickReportsItsCommand()
        {
            // Button.PerformClick raises Click only for a control that can be selected, so the
            // long variant is made visible and the form shown before GuideLong is clicked.
            ShowVariant(false, false, false);
            m_Form.Show();
            m_Panel.BtnPlay.BtnCtrl.PerformClick();
            Assert.Equal(3, m_iClicked);
            m_Panel.BtnGuideLong.BtnCtrl.PerformClick();
            Assert.Equal(14, m_iClicked);
        }

        [Fact]
        public void VolLevelShowsOnlyThatLevelClamped()
        {
            m_Form.Show();
            // Each pair is {value set, index expected shown}: 3 shows level 3, 9 is clamped to the
            // last level 6, and -2 to level 0.
            foreach (int[] c in new[] { new[] { 3, 3 }, new[] { 9, 6 }, new[] { -2, 0 } })
            {
                m_Panel.VolLevel = c[0];
                for (int i = 0; i < 7; i++) Assert.Equal(i == c[1], m_Panel.BtnVolLevels[i].BtnCtrl.Visible);
            }
        }

        /// <summary>
        /// Calls the protected OnMouseDown/Move/Up of Control by reflection with a left-button
        /// event at (iX, 5), so the panel's handlers run without real input.
        /// </summary>
        static void Mouse(Control ctrl, string szEvent, int iX)
        {
            typeof(Control).GetMethod(szEvent, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ctrl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, iX, 5, 0) });
        }

        [Fact]
        public void KnobDragReportsItsPositionInThousandths()
        {
            m_Form.Show();
            m_Panel.EnableBtnDragBar = true;
            m_Panel.BtnDragBar.iCurVal = 250;
            m_Panel.UpdateDragBarPosition();
            Control knob = m_Panel.Controls.Find("DragBarKnob", true)[0];
            // The knob travels the track width less its own 21 pixels; the value is in thousandths
            // of that range, e.g. 250 over a 200-pixel range puts the knob at 50.
            int iRange = knob.Parent.Width - 21;
            Assert.True(iRange > 100);
            Assert.Equal(250 * iRange / 1000, knob.Left);

            // Pressing at x 5 and moving to 5 + range/2 drags the knob half the range, from 250 to
            // about 750; the 740 to 760 window leaves room for integer rounding.
            Mouse(knob, "OnMouseDown", 5);
            Mouse(knob, "OnMouseMove", 5 + iRange / 2);
            m_Panel.UpdateDragBarPosition();   // a timer tick while dragging leaves the knob alone
            Mouse(knob, "OnMouseUp", 5);
            Assert.InRange(m_iDragPos, 740, 760);
            // The value reported on release is also stored in BtnDragBar.iCurVal.
            Assert.Equal(m_iDragPos, m_Panel.BtnDragBar.iCurVal);
        }
    }
}
