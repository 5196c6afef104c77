/*
 * What the host gives the control panel for each button (size, command, face and mask bitmaps,
 * number of state images in the face) and for the drag bar knob (size, bitmap, position in
 * thousandths). RenderGUIResource stores the created button in BtnCtrl.
 */
using System.Drawing;

namespace ControlPanel
{
    public class IndvBtnInfo
    {
        public TransButton.TransButton BtnCtrl;
        public int iNumBtnState = 4;
        public Size BtnSize;
        public int iBtnCmd;
        public Bitmap bm_Btn;
        public Bitmap bm_Btn_Mask;
    }

    public class DragBtnInfo
    {
        public Size BtnSize;
        public Bitmap bm_Btn;
        public int iCurVal; // 0 ~ 1000
    }

    /// <summary>
    /// New knob position after a drag, in thousandths of the bar.
    /// </summary>
    public delegate void DragBarPosChanged_delegate(int iPos);
}
