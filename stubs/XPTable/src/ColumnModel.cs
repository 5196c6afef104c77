/*
 * Stand-in for the XPTable table control (namespace XPTable.Models), written from the program's
 * calls (SettingWndForm.cs, SchedulerForm.cs): the column model and the text, image and combo-box
 * columns, each drawing its own cells, with only the members the program uses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Editors;

namespace XPTable.Models
{
    public enum ColumnAlignment
    {
        Left,
        Center
    }

    public enum GridLines
    {
        None,
        Both
    }

    public enum GridLineStyle
    {
        Solid
    }

    /// <summary>
    /// The columns a Table shows, in order; column i shows cell i of every row.
    /// </summary>
    public class ColumnModel
    {
        private ColumnCollection m_Columns;

        /// <summary>Raised when a column's width, visibility or caption changes.</summary>
        internal event Action Changed;

        public ColumnModel(Column[] columns)
        {
            m_Columns = new ColumnCollection(columns);
            foreach (Column col in columns)
                col.m_Model = this;
        }

        public ColumnCollection Columns { get { return m_Columns; } }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed();
        }
    }

    public class ColumnCollection
    {
        private List<Column> m_List;

        internal ColumnCollection(Column[] columns)
        {
            m_List = new List<Column>(columns);
        }

        public Column this[int index] { get { return m_List[index]; } }

        internal int Count { get { return m_List.Count; } }
    }

    /// <summary>
    /// A column: header caption, width, alignment, visibility and, when editable, the editor its
    /// cells are edited with.
    /// </summary>
    public abstract class Column
    {
        private string m_szText = "";
        private int m_iWidth = 75;
        private bool m_bVisible = true;
        private ColumnAlignment m_Alignment = ColumnAlignment.Left;
        internal ColumnModel m_Model;

        protected Column()
        {
            Editable = true;
            Sortable = true;
        }

        protected Column(string text, int width) : this()
        {
            m_szText = text;
            m_iWidth = width;
        }

        public string Text
        {
            get { return m_szText; }
            set { m_szText = value; Changed(); }
        }

        public int Width
        {
            get { return m_iWidth; }
            set { m_iWidth = Math.Max(0, value); Changed(); }
        }

        public bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; Changed(); }
        }

        public ColumnAlignment Alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; Changed(); }
        }

        /// <summary>Whether a cell of this column can be edited in place with its Editor.</summary>
        public bool Editable { get; set; }

        /// <summary>Kept as set; the stand-in never sorts its rows.</summary>
        public bool Sortable { get; set; }

        public ComboBoxCellEditor Editor { get; set; }

        private void Changed()
        {
            if (m_Model != null)
                m_Model.OnChanged();
        }

        /// <summary>Draws one cell's content inside rc (the cell's bounds).</summary>
        internal virtual void PaintCell(Graphics g, Cell cell, Rectangle rc, Font font, Color foreColor)
        {
            DrawText(g, cell.Text, rc, font, foreColor);
        }

        internal void DrawText(Graphics g, string text, Rectangle rc, Font font, Color foreColor)
        {
            if (string.IsNullOrEmpty(text))
                return;
            Rectangle rcText = Rectangle.Inflate(rc, -2, 0);
            using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
            using (SolidBrush brush = new SolidBrush(foreColor))
            {
                sf.Alignment = (m_Alignment == ColumnAlignment.Center) ? StringAlignment.Center : StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(text, font, brush, rcText, sf);
            }
        }
    }

    public class TextColumn : Column
    {
        public TextColumn()
        {
        }

        public TextColumn(string text, int width) : base(text, width)
        {
        }
    }

    /// <summary>
    /// Shows each cell's image at the cell's left, shrunk to the row height if taller, then its text.
    /// </summary>
    public class ImageColumn : Column
    {
        public ImageColumn()
        {
        }

        internal override void PaintCell(Graphics g, Cell cell, Rectangle rc, Font font, Color foreColor)
        {
            Image img = cell.Image;
            if (img != null)
            {
                int h = Math.Min(img.Height, rc.Height - 2);
                int w = (img.Height > 0) ? img.Width * h / img.Height : 0;
                g.DrawImage(img, new Rectangle(rc.X + 2, rc.Y + (rc.Height - h) / 2, w, h));
                rc = Rectangle.FromLTRB(Math.Min(rc.Right, rc.X + 2 + w), rc.Y, rc.Right, rc.Bottom);
            }
            DrawText(g, cell.Text, rc, font, foreColor);
        }
    }

    /// <summary>
    /// Shows each cell's text with a drop-down button at its right; a click on the button, or a
    /// double-click on the cell, edits the cell with the column's ComboBoxCellEditor.
    /// </summary>
    public class ComboBoxColumn : Column
    {
        private bool m_bShowDropDownButton = true;

        public ComboBoxColumn(string text, int width) : base(text, width)
        {
        }

        public bool ShowDropDownButton
        {
            get { return m_bShowDropDownButton; }
            set { m_bShowDropDownButton = value; if (m_Model != null) m_Model.OnChanged(); }
        }

        /// <summary>The drop-down button's bounds within cell bounds rc, or empty when not shown.</summary>
        internal Rectangle ButtonRect(Rectangle rc)
        {
            if (!m_bShowDropDownButton)
                return Rectangle.Empty;
            int w = Math.Min(SystemInformation.VerticalScrollBarWidth, rc.Width);
            return new Rectangle(rc.Right - w - 1, rc.Y + 1, w, Math.Max(0, rc.Height - 3));
        }

        internal override void PaintCell(Graphics g, Cell cell, Rectangle rc, Font font, Color foreColor)
        {
            Rectangle rcBtn = ButtonRect(rc);
            if (!rcBtn.IsEmpty && rcBtn.Height > 0)
            {
                ControlPaint.DrawComboButton(g, rcBtn, ButtonState.Normal);
                rc.Width = rcBtn.X - rc.X;
            }
            DrawText(g, cell.Text, rc, font, foreColor);
        }
    }
}
