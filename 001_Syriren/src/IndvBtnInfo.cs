/*
 * One button of a title or status bar (CornerBar) or of a window's own title bar: its command
 * number, face bitmap (NumButtonState images side by side), mask bitmap and size. The bar stores
 * the button it creates in BtnCtrl.
 */
using System;
using System.Drawing;

namespace Syriren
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
}
