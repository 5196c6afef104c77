/*
 * The step PlayFile takes with a recorded file: open and start a new file, resume after a pause
 * or a stop, pause, stop where it is, or stop and go back to live preview.
 */
using System;

namespace Syriren
{
    public enum PLAYBACK_STATE
    {
        PLAYBACK_STATE_START_NEW_FILE,
        PLAYBACK_STATE_START_RESUME,
        PLAYBACK_STATE_PAUSE,
        PLAYBACK_STATE_STOP_ONLY_STOP,
        PLAYBACK_STATE_STOP_RESET_TO_PREVIEW,
    }
}
