/*
 * Stand-in for the XPTable table control (namespace XPTable.Events), written from the program's
 * calls (SettingWndForm.cs, SchedulerForm.cs): only the event types and members they use.
 */
using System;
using XPTable.Models;

namespace XPTable.Events
{
    public delegate void CellMouseEventHandler(object sender, CellMouseEventArgs e);
    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);
    public delegate void CellCheckBoxEventHandler(object sender, CellCheckBoxEventArgs e);
    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    /// <summary>
    /// A mouse event on one cell, by row and column index in the table's models.
    /// </summary>
    public class CellMouseEventArgs : EventArgs
    {
        private int m_iRow;
        private int m_iColumn;

        internal CellMouseEventArgs(int row, int column)
        {
            m_iRow = row;
            m_iColumn = column;
        }

        public int Row { get { return m_iRow; } }
        public int Column { get { return m_iColumn; } }
    }

    /// <summary>
    /// An in-place edit of one cell, by row and column index; the cell already holds the new text.
    /// </summary>
    public class CellEditEventArgs : EventArgs
    {
        private int m_iRow;
        private int m_iColumn;

        internal CellEditEventArgs(int row, int column)
        {
            m_iRow = row;
            m_iColumn = column;
        }

        public int Row { get { return m_iRow; } }
        public int Column { get { return m_iColumn; } }
    }

    /// <summary>
    /// The check state of a cell changed.
    /// </summary>
    public class CellCheckBoxEventArgs : EventArgs
    {
        private Cell m_Cell;

        internal CellCheckBoxEventArgs(Cell cell)
        {
            m_Cell = cell;
        }

        public Cell Cell { get { return m_Cell; } }
    }

    /// <summary>
    /// The table's row selection changed; read the new one from the table or its model.
    /// </summary>
    public class SelectionEventArgs : EventArgs
    {
    }
}
