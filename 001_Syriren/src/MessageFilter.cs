/*
 * Application-wide message filter of the main window (added in the MainApp constructor). The
 * tuner's notification message, which InitDevice_Part1 asks the driver to post to the main window,
 * goes to EagleEvent; key and mouse messages of every window of the program go to
 * GenericWindowEvent (Esc, double-click on the video, Alt+F4) and then on to their window.
 */
using System;
using System.Windows.Forms;

namespace Syriren
{
    public class MessageFilter : IMessageFilter
    {
        private const int WM_EAGLE_NOTIFY = 0x8100;
        private const int WM_KEYFIRST = 0x0100;
        private const int WM_KEYLAST = 0x0109;
        private const int WM_MOUSEFIRST = 0x0200;
        private const int WM_MOUSELAST = 0x020E;
        private MainApp m_Parent;

        public MessageFilter(MainApp parent)
        {
            m_Parent = parent;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_EAGLE_NOTIFY)
            {
                m_Parent.EagleEvent(m);
                return true;
            }
            if ((m.Msg >= WM_KEYFIRST && m.Msg <= WM_KEYLAST) || (m.Msg >= WM_MOUSEFIRST && m.Msg <= WM_MOUSELAST))
                m_Parent.GenericWindowEvent(m);
            return false;
        }
    }
}
