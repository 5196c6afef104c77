/*
 * Stand-in for the XPTable table control (namespace XPTable.Renderers), written from the
 * program's calls (SettingWndForm.cs, SchedulerForm.cs): a column header painted with a vertical
 * gradient, with only the members the program uses.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using XPTable.Models;

namespace XPTable.Renderers
{
    /// <summary>
    /// Paints a table's column headers: a gradient from StartColor (top) to EndColor (bottom), a
    /// dark line at each header's right and bottom, and the column caption.
    /// </summary>
    public class GradientHeaderRenderer
    {
        private Color m_StartColor = SystemColors.ControlLight;
        private Color m_EndColor = SystemColors.ControlDark;

        public GradientHeaderRenderer()
        {
        }

        public Color StartColor
        {
            get { return m_StartColor; }
            set { m_StartColor = value; }
        }

        public Color EndColor
        {
            get { return m_EndColor; }
            set { m_EndColor = value; }
        }

        /// <summary>Paints the header of col (null: the empty header right of the last column).</summary>
        internal void PaintHeader(Graphics g, Column col, Rectangle rc, Font font, Color foreColor)
        {
            if (rc.Width <= 0 || rc.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(
                new Rectangle(rc.X, rc.Y, rc.Width, rc.Height + 1), m_StartColor, m_EndColor, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, rc);
            }
            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                g.DrawLine(pen, rc.Left, rc.Bottom - 1, rc.Right - 1, rc.Bottom - 1);
                if (col != null)
                    g.DrawLine(pen, rc.Right - 1, rc.Top, rc.Right - 1, rc.Bottom - 1);
            }
            if (col != null)
                col.DrawText(g, col.Text, Rectangle.Inflate(rc, -1, 0), font, foreColor);
        }
    }
}
