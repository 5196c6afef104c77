/*
 * Status of a schedule. Each value is the INDV_SCHE_INFO.iStatusFlag that SchedulerForm stores
 * for it, so the numbers are fixed.
 */
using System;

namespace Syriren
{
    public enum ScheStatusType
    {
        ScheStatus_OnSche = 0,      // 定刻
        ScheStatus_Expired = 1,     // 無効
        ScheStatus_Failed = 2,      // 失敗
        ScheStatus_Done = 3,        // 完了
        ScheStatus_Recording = 4,   // 録画/録音中
        ScheStatus_Cancelled = 5,   // 取り消されました
        ScheStatus_Soon = 6,        // まもなく開始
        ScheStatus_Stopped = 7,     // 停止されました
        ScheStatus_Failed_Res = 8,  // 保護番組録画/録音無効
    }
}
