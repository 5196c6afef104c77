/*
 * The cell shown for one programme or recording in the data panel's TV and record lists and in
 * the guide window: a header row with the title over a body with the channel, date and times,
 * each on its own gradient. A double-click hands the cell's data to the double-click handler; a
 * right-click opens the menu of the cell's ContextMenuType and hands the chosen task and the data
 * to the selection handler.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DataDisplayCell
{
    public delegate void DoubleClickedCell_delegate(object cellobj);
    public delegate void SelectedCell_delegate(int iTask, object cellobj);

    public enum ContextMenuType
    {
        EPG_MENU,
        RECORD_MENU,
    }

    public class DataDisplayCell : UserControl
    {
        private const int CellPadding = 5;
        private const int IconSize = 12;

        private Font _CellTextFont_Header;
        private Font _CellTextFont_Body;
        private string _CellText_Header = "";
        private string _CellText_Body = "";
        private Color[] HeaderColors = { Color.FromArgb(255, 222, 222, 222), Color.FromArgb(255, 169, 167, 167) };
        private Color[] BodyColors = { Color.FromArgb(255, 237, 231, 213), Color.FromArgb(255, 214, 209, 196) };
        private LinearGradientMode HeaderGradientMode = LinearGradientMode.Vertical;
        private LinearGradientMode BodyGradientMode = LinearGradientMode.Vertical;
        private int iIconType = -1;
        private DoubleClickedCell_delegate DoubleClickedCell_Event;
        private SelectedCell_delegate SelectedCell_Event;
        private ContextMenuType _ContextMenuType = ContextMenuType.EPG_MENU;

        public DataDisplayCell()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            _CellTextFont_Header = new Font(Font, FontStyle.Bold);
            _CellTextFont_Body = Font;
        }

        #region Property

        public Font CellTextFont_Header
        {
            set { _CellTextFont_Header = value; Invalidate(); }
        }

        public Font CellTextFont_Body
        {
            set { _CellTextFont_Body = value; Invalidate(); }
        }

        public string CellText_Header
        {
            get { return _CellText_Header; }
            set { _CellText_Header = value ?? ""; Invalidate(); }
        }

        public string CellText_Body
        {
            get { return _CellText_Body; }
            set { _CellText_Body = value ?? ""; Invalidate(); }
        }

        /// <summary>
        /// Identifies the programme shown, so a list can find the cell of a given event again.
        /// </summary>
        public ulong iCellID { get; set; }

        /// <summary>
        /// The object handed to the double-click and selection handlers.
        /// </summary>
        public object CellData { get; set; }

        public ContextMenuType ContextMenuType
        {
            set { _ContextMenuType = value; }
        }

        #endregion

        /// <summary>
        /// Sets the two colours and the direction of the header gradient (bHeader true) or of the
        /// body gradient.
        /// </summary>
        public void SetGradientColor(bool bHeader, Color clrFrom, Color clrTo, LinearGradientMode mode)
        {
            if (bHeader)
            {
                HeaderColors = new Color[] { clrFrom, clrTo };
                HeaderGradientMode = mode;
            }
            else
            {
                BodyColors = new Color[] { clrFrom, clrTo };
                BodyGradientMode = mode;
            }
            Invalidate();
        }

        /// <summary>
        /// 0 marks a TV programme, 1 a radio programme; the mark is drawn at the header's right end.
        /// </summary>
        public void SetIconType(int iType)
        {
            iIconType = iType;
            Invalidate();
        }

        /// <summary>
        /// Disposes the cell with the two fonts it was given. The cells of one list share the two
        /// fonts and are cleared all at once, so the fonts go with them; a second Dispose of a
        /// font does nothing.
        /// </summary>
        public void DisposeWithFonts()
        {
            _CellTextFont_Header.Dispose();
            _CellTextFont_Body.Dispose();
            Dispose();
        }

        public void SetDoubleClickedCellEvent(DoubleClickedCell_delegate dcd)
        {
            DoubleClickedCell_Event = dcd;
        }

        public void SetSelectedCellEvent(SelectedCell_delegate scd)
        {
            SelectedCell_Event = scd;
        }

        private int HeaderHeight
        {
            get { return Math.Min(Height, TextRenderer.MeasureText(" ", _CellTextFont_Header).Height + CellPadding * 2); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int iHeaderHeight = HeaderHeight;
            Rectangle rcHeader = new Rectangle(0, 0, Width, iHeaderHeight);
            Rectangle rcBody = new Rectangle(0, iHeaderHeight, Width, Height - iHeaderHeight);

            if (rcHeader.Width > 0 && rcHeader.Height > 0)
            {
                using (LinearGradientBrush br = new LinearGradientBrush(rcHeader, HeaderColors[0], HeaderColors[1], HeaderGradientMode))
                    e.Graphics.FillRectangle(br, rcHeader);
            }
            if (rcBody.Width > 0 && rcBody.Height > 0)
            {
                using (LinearGradientBrush br = new LinearGradientBrush(rcBody, BodyColors[0], BodyColors[1], BodyGradientMode))
                    e.Graphics.FillRectangle(br, rcBody);
            }

            int iTextRight = Width - CellPadding - ((iIconType >= 0) ? IconSize + CellPadding : 0);
            TextRenderer.DrawText(e.Graphics, _CellText_Header, _CellTextFont_Header,
                new Rectangle(CellPadding, CellPadding, Math.Max(0, iTextRight - CellPadding), iHeaderHeight - CellPadding),
                ForeColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            TextRenderer.DrawText(e.Graphics, _CellText_Body, _CellTextFont_Body,
                new Rectangle(CellPadding, iHeaderHeight + CellPadding, Math.Max(0, Width - CellPadding * 2), Math.Max(0, rcBody.Height - CellPadding * 2)),
                ForeColor, TextFormatFlags.Left | TextFormatFlags.WordBreak);

            if (iIconType >= 0)
            {
                Rectangle rcIcon = new Rectangle(Width - CellPadding - IconSize, (iHeaderHeight - IconSize) / 2, IconSize, IconSize);
                using (Pen pen = new Pen(ForeColor))
                {
                    if (iIconType == 1)
                        e.Graphics.DrawEllipse(pen, rcIcon);
                    else
                        e.Graphics.DrawRectangle(pen, rcIcon.X, rcIcon.Y + 2, rcIcon.Width, rcIcon.Height - 4);
                }
            }
            if (Focused)
                ControlPaint.DrawFocusRectangle(e.Graphics, ClientRectangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button == MouseButtons.Right && SelectedCell_Event != null)
            {
                ContextMenu menu = new ContextMenu();
                if (_ContextMenuType == ContextMenuType.RECORD_MENU)
                {
                    menu.MenuItems.Add(new MenuItem("再生", delegate { SelectedCell_Event(DataPanel.DataPanel.TASK_PLAYBACK, CellData); }));
                    menu.MenuItems.Add(new MenuItem(Syriren.MainApp.Text_ScheDel, delegate { SelectedCell_Event(DataPanel.DataPanel.TASK_DELETE, CellData); }));
                }
                else
                {
                    // The guide menu has one task: schedule the programme.
                    menu.MenuItems.Add(new MenuItem(Syriren.MainApp.Text_ScheAddEPG, delegate { SelectedCell_Event(0, CellData); }));
                }
                menu.Show(this, e.Location);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button == MouseButtons.Left && DoubleClickedCell_Event != null)
                DoubleClickedCell_Event(CellData);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
