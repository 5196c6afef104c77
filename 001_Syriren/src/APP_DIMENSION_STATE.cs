/*
 * Which parts of the main window are open. ChangeAppDmsState steps through them in this order, and
 * the saved setting APP_SETTING.iDisplayDmsType holds the number. At namespace level, because
 * AppDBMgr and SettingWndForm name it too.
 */
using System;

namespace Syriren
{
        /// <summary>
        /// NOT_OPEN shows only the video area, and ONLY_DOWN_OPEN adds the control button panel
        /// below it. ALL_OPEN also adds the tab strip and the data panel to the right, as the size
        /// sums in GetAppDmsSize and UpdateAppDmsSize show.
        /// </summary>
        public enum APP_DIMENSION_STATE
        {
            APP_DMS_NOT_OPEN,
            APP_DMS_ONLY_DOWN_OPEN,
            APP_DMS_ALL_OPEN,
        };
}
