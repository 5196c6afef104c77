/*
 * Argument of the power-on worker that says how the device is being started. InitDevice_Part1
 * passes 1 for the first start; returning from playback to live preview passes
 * DEV_INIT_TYPE_RESET_TO_PREVIEW, so it must differ from 1.
 */
using System;

namespace Syriren
{
    public enum ISDBDevInitType
    {
        DEV_INIT_TYPE_RESET_TO_PREVIEW = 2,
    }
}
