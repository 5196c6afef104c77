/*
 * Stand-in for the XPTable table control (namespace XPTable.Editors), written from the program's
 * calls (SettingWndForm.cs): the in-place combo-box editor of a cell, with only the members the
 * program uses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Models;

namespace XPTable.Editors
{
    public enum DropDownStyle
    {
        /// <summary>The text can be typed or picked from the list.</summary>
        DropDown,
        /// <summary>The text can only be picked from the list.</summary>
        DropDownList
    }

    /// <summary>
    /// Edits a cell with a combo box laid over it, offering Items. Picking an item, Enter, or
    /// leaving the box ends the edit and stores the text in the cell; Escape drops it.
    /// </summary>
    public class ComboBoxCellEditor
    {
        private ComboBox m_Combo;
        private Table m_Table;

        public ComboBoxCellEditor()
        {
            m_Combo = new ComboBox();
            m_Combo.Visible = false;
            m_Combo.SelectionChangeCommitted += new EventHandler(Combo_SelectionChangeCommitted);
            m_Combo.KeyDown += new KeyEventHandler(Combo_KeyDown);
            m_Combo.LostFocus += new EventHandler(Combo_LostFocus);
        }

        public DropDownStyle DropDownStyle { get; set; }

        public ComboBox.ObjectCollection Items { get { return m_Combo.Items; } }

        /// <summary>Lays the box over rc in table, showing text, and opens its list if bDropDown.</summary>
        internal void StartEditing(Table table, Rectangle rc, string text, Font font, bool bDropDown)
        {
            m_Table = table;
            m_Combo.DropDownStyle = (DropDownStyle == DropDownStyle.DropDownList) ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            m_Combo.Font = font;
            m_Combo.Bounds = rc;
            m_Combo.SelectedIndex = -1;
            for (int i = 0; i < m_Combo.Items.Count; i++)
            {
                if (m_Combo.Items[i].ToString() == text)
                {
                    m_Combo.SelectedIndex = i;
                    break;
                }
            }
            if (m_Combo.DropDownStyle == ComboBoxStyle.DropDown && m_Combo.SelectedIndex < 0)
                m_Combo.Text = text;
            table.Controls.Add(m_Combo);
            m_Combo.Visible = true;
            m_Combo.BringToFront();
            m_Combo.Focus();
            if (bDropDown)
                m_Combo.DroppedDown = true;
        }

        /// <summary>The text the edit ends with.</summary>
        internal string Text
        {
            get
            {
                if (m_Combo.DropDownStyle == ComboBoxStyle.DropDownList)
                    return (m_Combo.SelectedItem != null) ? m_Combo.SelectedItem.ToString() : null;
                return m_Combo.Text;
            }
        }

        /// <summary>Takes the box off the table; returns whether it had the focus.</summary>
        internal bool EndEditing()
        {
            Table table = m_Table;
            bool bFocused = m_Combo.Focused;
            m_Table = null;
            m_Combo.Visible = false;
            if (table != null)
                table.Controls.Remove(m_Combo);
            return bFocused;
        }

        private void Combo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (m_Table != null)
                m_Table.StopEditing(true);
        }

        private void Combo_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_Table == null)
                return;
            if (e.KeyCode == Keys.Enter)
                m_Table.StopEditing(true);
            else if (e.KeyCode == Keys.Escape)
                m_Table.StopEditing(false);
        }

        private void Combo_LostFocus(object sender, EventArgs e)
        {
            if (m_Table != null && !m_Combo.DroppedDown)
                m_Table.StopEditing(true);
        }
    }
}
