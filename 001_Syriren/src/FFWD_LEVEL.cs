/*
 * Playback speed levels kept in m_iPlaybackSpeedLevel: 0 is normal speed, 2 the fast-forward
 * (skip mode for video, a 30 s jump for radio).
 */
using System;

namespace Syriren
{
    public enum FFWD_LEVEL
    {
        FFWD_LEVEL_NONE = 0,
        FFWD_LEVEL_MAX = 2,
    }
}
