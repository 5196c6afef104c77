/*
 * The sleep PerformSleep asks for after a scheduled recording. The numbers are those of
 * INDV_SCHE_INFO.iPowerShutType (0 is no sleep), which the restart passes on as /z3 or /z4.
 */
using System;

namespace Syriren
{
    public enum PowerShutType
    {
        PowerShutType_Standby = 1,
        PowerShutType_Hibernate = 2,
    }
}
