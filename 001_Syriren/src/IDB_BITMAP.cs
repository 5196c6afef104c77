/*
 * Bitmap ids in the skin file (MainApp.ResourceFileName) used by the settings, guide and schedule
 * windows; the title buttons' ids are also their command numbers, and every title button uses the
 * one mask 1008.
 */
using System;

namespace Syriren
{
    public enum IDB_BITMAP
    {
        IDB_TITLE_LEFT = 1002,
        IDB_TITLE_RIGHT = 1003,
        IDB_TITLE_CENTER = 1004,
        IDB_STATUS_LEFT = 1005,
        IDB_STATUS_RIGHT = 1006,
        IDB_STATUS_CENTER = 1007,
        IDB_MINIMIZE_MASK = 1008,
        IDB_EXIT = 1013,
        IDB_MINIMIZE = 1016,
        IDB_TITLE_LEFT_MASK = 1034,
        IDB_TITLE_RIGHT_MASK = 1035,
        IDB_STATUS_LEFT_MASK = 1036,
        IDB_STATUS_RIGHT_MASK = 1037,
        IDB_SETTING_BKGND = 1077,   // 本体背景 (番組表・予約録画と同じ)
    }
}
