/*
 * Source type of a schedule, as stored in INDV_SCHE_INFO.iSrcType (0 - TV, 1 - Radio).
 */
using System;

namespace Syriren
{
    public enum DemuxType
    {
        CONST_TRANS = 0,
        CONST_TRANSRADIO = 1,
    }
}
