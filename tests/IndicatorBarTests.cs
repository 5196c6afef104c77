/*
 * Checks the IndicatorBar control on its own. The right panel must show the signal-level bitmap
 * added at that index. The left and middle panels must repaint as soon as AudioMode or
 * DescriptionText changes.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Syriren.Tests
{
    [Collection("WinForms")]
    public class IndicatorBarTests
    {
        [Fact]
        public void SignalLevelShowsTheBitmapOfThatLevel()
        {
            // As MainApp: four level bitmaps, right panel as wide as the first one.
            IndicatorBar.IndicatorBar bar = new IndicatorBar.IndicatorBar();
            // Four distinct bitmaps, since Assert.Same compares references.
            Bitmap[] bms = { new Bitmap(40, 18), new Bitmap(40, 18), new Bitmap(40, 18), new Bitmap(40, 18) };
            foreach (Bitmap bm in bms) bar.AddSignalLevelBitmap(bm);
            bar.LeftPanelWidth = 60;
            bar.RightPanelWidth = bms[0].Width;
            bar.RenderGUIResource();
            Control right = bar.Controls.Find("RightPanel", false)[0];
            Assert.Equal(40, right.Width);
            // Counting down from 3 makes every step a change of level.
            for (int i = 3; i >= 0; i--)
            {
                bar.SignalLevel = i;
                Assert.Same(bms[i], right.BackgroundImage);
            }
        }

        /// <summary>
        /// Renders the control into a bitmap and counts pixels whose green exceeds 0x80, skipping
        /// three columns at each side.
        /// </summary>
        static int LightPixels(Control ctrl)
        {
            Bitmap bm = new Bitmap(ctrl.Width, ctrl.Height);
            ctrl.DrawToBitmap(bm, new Rectangle(0, 0, bm.Width, bm.Height));
            int n = 0;
            for (int y = 0; y < bm.Height; y++) for (int x = 3; x < bm.Width - 3; x++) if (bm.GetPixel(x, y).G > 0x80) n++;
            return n;
        }

        [Fact]
        public void AudioModeAndDescriptionTextRepaintAtOnce()
        {
            using (Form form = new Form())
            {
                IndicatorBar.IndicatorBar bar = new IndicatorBar.IndicatorBar();
                form.Controls.Add(bar);
                bar.LeftPanelWidth = 60;
                bar.RenderGUIResource();
                form.Show();
                Application.DoEvents();
                foreach (string szPanel in new[] { "LeftPanel", "MiddlePanel" })
                {
                    Control panel = bar.Controls.Find(szPanel, false)[0];
                    // Each panel starts with no light pixels, so any found after the change were
                    // drawn by it.
                    Assert.Equal(0, LightPixels(panel));
                    int iPaints = 0;
                    panel.Paint += (s, e) => iPaints++;
                    if (szPanel == "LeftPanel") bar.AudioMode = "ステレオ"; else bar.DescriptionText = "NHK 12:00";
                    // The Paint handler must already have run when the setter returns, without the
                    // message loop being pumped.
                    Assert.True(iPaints > 0);
                    Assert.True(LightPixels(panel) > 0);
                }
            }
        }
    }
}
