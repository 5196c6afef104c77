/*
 * Commands the title and status bars hand to TitleBtnClicked_Event and StatusBtnClicked_Event.
 * Each is the command of the bar button that sends it, which InitCornerBar sets to the button's
 * bitmap id. The size-up button (1103) shows in the small layout and enlarges the preview
 * (SizeUpScreen(true)); the size-down button (1102) shows in the big layout. The close button
 * (1013) puts the viewer into schedule mode. The status bar has no buttons.
 */
using System;

namespace Syriren
{
    public enum RETURN_CMDS
    {
        RET_CMD_APP_OPEN_SCHEDULE = 1013,
        RET_CMD_FRM_HELP = 1014,
        RET_CMD_APP_MINIMIZE = 1016,
        RET_CMD_SCRN_SIZEDOWN = 1102,
        RET_CMD_SCRN_SIZEUP = 1103,
        RET_CMD_CHN_CHANGE_NEXT,
        RET_CMD_CHN_CHANGE_PREV,
    }
}
