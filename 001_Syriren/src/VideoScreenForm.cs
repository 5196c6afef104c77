/*
 * Borderless window laid over the preview area (MainApp.UpdateVideoScreen places it), into which
 * the tuner renders the video: its handle goes to LoadEagleDTVDev. While LoadCircleActive is true
 * it shows a turning circle of dots, the sign that the device is being started.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Syriren
{
    public class VideoScreenForm : Form
    {
        private const int CONST_LoadCircleDots = 12;
        private System.Windows.Forms.Timer Timer_LoadCircle;
        private int m_iLoadCircleStep;
        private bool m_bLoadCircleActive;

        public VideoScreenForm(MainApp parent)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.Black;
            DoubleBuffered = true;
            Timer_LoadCircle = new System.Windows.Forms.Timer();
            Timer_LoadCircle.Interval = 100;
            Timer_LoadCircle.Tick += new EventHandler(Timer_LoadCircle_Tick);
        }

        public bool LoadCircleActive
        {
            get { return m_bLoadCircleActive; }
            set
            {
                m_bLoadCircleActive = value;
                Timer_LoadCircle.Enabled = value;
                Invalidate();
            }
        }

        private void Timer_LoadCircle_Tick(object sender, EventArgs e)
        {
            m_iLoadCircleStep = (m_iLoadCircleStep + 1) % CONST_LoadCircleDots;
            Invalidate();
        }

        /// <summary>
        /// The dot at the current step is brightest; the ones behind it fade.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!m_bLoadCircleActive)
                return;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            int iRadius = Math.Min(ClientSize.Width, ClientSize.Height) / 8;
            Point ptCentre = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
            for (int i = 0; i < CONST_LoadCircleDots; i++)
            {
                double dAngle = Math.PI * 2 * i / CONST_LoadCircleDots;
                int iShade = 255 - ((m_iLoadCircleStep - i + CONST_LoadCircleDots) % CONST_LoadCircleDots) * 18;
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(iShade, iShade, iShade)))
                {
                    e.Graphics.FillEllipse(brush, ptCentre.X + (int)(iRadius * Math.Cos(dAngle)) - 4, ptCentre.Y + (int)(iRadius * Math.Sin(dAngle)) - 4, 8, 8);
                }
            }
        }
    }
}
