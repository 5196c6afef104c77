/*
 * What the host gives the data panel for each tab and bar button (size, command, face and mask
 * bitmaps, number of state images in the face); RenderGUIResource stores the created button in
 * BtnCtrl. ViewMode names the data area CurrViewMode shows.
 */
using System.Drawing;

namespace DataPanel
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

    public enum ViewMode
    {
        ViewMode_Unknown = 0,
        ViewMode_TV,
        ViewMode_Record,
        ViewMode_Data
    }

    public delegate void WaitCancel_delegate();
}
