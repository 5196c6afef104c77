/*
 * Audio output of a dual-mono programme: stereo, main language (A), sub language (B) or both (C).
 * SetAudioMode maps them to the tuner's audio channels 3, 1, 2 and 3.
 */
using System;

namespace Syriren
{
    public enum APP_AUDIO_MODE
    {
        APP_AUDIO_MODE_STEREO,
        APP_AUDIO_MODE_SUBLANGA,
        APP_AUDIO_MODE_SUBLANGB,
        APP_AUDIO_MODE_SUBLANGC,
    }
}
