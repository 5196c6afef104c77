/*
 * The program's icon in the notification area, with its tooltip text and context menu. A double
 * click brings the owner window forward when it is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SystemTrayNotification
{
    public class SystemTrayNotifyIcon : IDisposable
    {
        private Form m_Owner;
        private NotifyIcon m_NotifyIcon;

        public SystemTrayNotifyIcon(Form owner, bool bVisible, string szText, Icon icon, ContextMenu menu)
        {
            m_Owner = owner;
            m_NotifyIcon = new NotifyIcon();
            m_NotifyIcon.Text = szText;
            m_NotifyIcon.Icon = icon;
            m_NotifyIcon.ContextMenu = menu;
            m_NotifyIcon.DoubleClick += new EventHandler(NotifyIcon_DoubleClick);
            m_NotifyIcon.Visible = bVisible;
        }

        private void NotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            if (m_Owner.Visible)
            {
                if (m_Owner.WindowState == FormWindowState.Minimized)
                    m_Owner.WindowState = FormWindowState.Normal;
                m_Owner.Activate();
            }
        }

        public void Dispose()
        {
            m_NotifyIcon.Visible = false;
            m_NotifyIcon.Dispose();
        }
    }
}
