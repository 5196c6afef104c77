/*
 * The preview source, as stored in APP_SETTING.iCurrPvwSource and INDV_SCHE_INFO.iSrcType:
 * 0 television, 1 radio.
 */
using System;

namespace Syriren
{
    public enum PVW_SOURCE
    {
        PVW_SOURCE_TV = 0,
        PVW_SOURCE_RADIO = 1,
    }
}
