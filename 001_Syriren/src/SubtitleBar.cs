/*
 * The strip under the preview where the tuner draws the subtitles: InitSubTitle gets its window
 * handle and the tuner paints into it. MainApp sizes and places it.
 */
using System;
using System.Windows.Forms;

namespace Syriren
{
    public class SubtitleBar : Control
    {
    }
}
