/*
 * Keys ProcessNaviButton understands. The data panel's pad and buttons send their RESID_* ids,
 * which DataBtnClicked_Event forwards unchanged, so each key has the id of the button that
 * sends it: the pad's five keys, Back as the menu key and Reload as the guide key. Refresh has
 * no button.
 */
using System;

namespace Syriren
{
    public enum M_NAVI_CMD_ID
    {
        M_NAVI_CMD_ID_OK = MainApp.RESID_NAVIBTN_ENTERPRESSED,
        M_NAVI_CMD_ID_UP = MainApp.RESID_NAVIBTN_UPPRESSED,
        M_NAVI_CMD_ID_DOWN = MainApp.RESID_NAVIBTN_DOWNPRESSED,
        M_NAVI_CMD_ID_LEFT = MainApp.RESID_NAVIBTN_LEFTPRESSED,
        M_NAVI_CMD_ID_RIGHT = MainApp.RESID_NAVIBTN_RIGHTPRESSED,
        M_NAVI_CMD_ID_MENU = MainApp.RESID_BTN_BACK,
        M_NAVI_CMD_ID_EPG = MainApp.RESID_BTN_RELOAD,
        M_NAVI_CMD_ID_REFRESH = -1,
    }
}
