/*
 * What the main window is doing with the tuner: nothing yet (idle, the state before device init
 * and after UninitDevice), live preview, recording the live stream, or playing a recorded file.
 */
using System;

namespace Syriren
{
    public enum APP_OP_STATE
    {
        APP_OP_IDLE,
        APP_OP_PREVIEW,
        APP_OP_RECORD,
        APP_OP_PLAYBACK,
    }
}
