/*
 * Stand-in for the XPTable table control (namespace XPTable.Models), written from the program's
 * calls (SettingWndForm.cs, SchedulerForm.cs): the row model, its rows and cells, and the row
 * selection, with only the members the program uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace XPTable.Models
{
    /// <summary>
    /// The rows a Table shows and which of them are selected. Every change is passed on to the
    /// table showing the model so that it is drawn again.
    /// </summary>
    public class TableModel
    {
        private int m_iRowHeight = 15;
        private RowCollection m_Rows;
        private Selection m_Selections;

        /// <summary>Raised on any change; the argument tells whether the selection changed.</summary>
        internal event Action<bool> Changed;

        public TableModel()
        {
            m_Rows = new RowCollection(this);
            m_Selections = new Selection(this);
        }

        public int RowHeight
        {
            get { return m_iRowHeight; }
            set
            {
                m_iRowHeight = Math.Max(1, value);
                OnChanged(false);
            }
        }

        public RowCollection Rows { get { return m_Rows; } }

        public Selection Selections { get { return m_Selections; } }

        internal void OnChanged(bool bSelectionChanged)
        {
            if (Changed != null)
                Changed(bSelectionChanged);
        }
    }

    /// <summary>
    /// The model's rows in display order.
    /// </summary>
    public class RowCollection
    {
        private TableModel m_Owner;
        private List<Row> m_List = new List<Row>();

        internal RowCollection(TableModel owner)
        {
            m_Owner = owner;
        }

        public int Count { get { return m_List.Count; } }

        public Row this[int index] { get { return m_List[index]; } }

        public void Add(Row row)
        {
            row.m_Model = m_Owner;
            row.m_iIndex = m_List.Count;
            m_List.Add(row);
            m_Owner.OnChanged(false);
        }

        /// <summary>Removes every row, and with them the selection.</summary>
        public void Clear()
        {
            foreach (Row row in m_List)
                row.m_Model = null;
            m_List.Clear();
            m_Owner.OnChanged(m_Owner.Selections.Clear());
        }
    }

    /// <summary>
    /// The selected rows of a model.
    /// </summary>
    public class Selection
    {
        private TableModel m_Owner;
        private List<Row> m_Rows = new List<Row>();

        internal Selection(TableModel owner)
        {
            m_Owner = owner;
        }

        /// <summary>The selected rows, ordered by their index in the model.</summary>
        public Row[] SelectedItems
        {
            get
            {
                Row[] rows = m_Rows.ToArray();
                Array.Sort(rows, delegate (Row a, Row b) { return a.m_iIndex.CompareTo(b.m_iIndex); });
                return rows;
            }
        }

        internal int[] SelectedIndicies
        {
            get
            {
                Row[] rows = SelectedItems;
                int[] indicies = new int[rows.Length];
                for (int i = 0; i < rows.Length; i++)
                    indicies[i] = rows[i].m_iIndex;
                return indicies;
            }
        }

        internal bool IsSelected(Row row)
        {
            return m_Rows.Contains(row);
        }

        /// <summary>Makes row the only selected row; returns whether that changed anything.</summary>
        internal bool SelectOnly(Row row)
        {
            if (m_Rows.Count == 1 && m_Rows[0] == row)
                return false;
            m_Rows.Clear();
            m_Rows.Add(row);
            return true;
        }

        /// <summary>Unselects every row; returns whether any was selected.</summary>
        internal bool Clear()
        {
            bool bChanged = m_Rows.Count > 0;
            m_Rows.Clear();
            return bChanged;
        }
    }

    /// <summary>
    /// One row of cells. A row may hold more cells than the table has columns; those are kept but
    /// not shown.
    /// </summary>
    public class Row
    {
        private ReadOnlyCollection<Cell> m_Cells;
        internal TableModel m_Model;
        internal int m_iIndex = -1;

        public Row(Cell[] cells)
        {
            foreach (Cell cell in cells)
                cell.m_Row = this;
            m_Cells = new ReadOnlyCollection<Cell>((Cell[])cells.Clone());
        }

        public ReadOnlyCollection<Cell> Cells { get { return m_Cells; } }
    }

    /// <summary>
    /// One cell: its text and, for an ImageColumn, an image drawn before the text.
    /// </summary>
    public class Cell
    {
        private string m_szText;
        private Image m_Image;
        internal Row m_Row;

        public Cell(string text)
        {
            m_szText = text;
        }

        public Cell(string text, Image image)
        {
            m_szText = text;
            m_Image = image;
        }

        public string Text
        {
            get { return m_szText; }
            set
            {
                m_szText = value;
                if (m_Row != null && m_Row.m_Model != null)
                    m_Row.m_Model.OnChanged(false);
            }
        }

        internal Image Image { get { return m_Image; } }

        /// <summary>
        /// The check state of a check-box cell. No column here draws a check box, so a cell is
        /// never checked.
        /// </summary>
        public bool Checked { get { return false; } }
    }
}
