/*
 * Borderless window laid over the preview area when there is no video to show (radio, or a radio
 * recording played back): it shows the radio picture at the preview size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Syriren
{
    public class ImageScreenForm : Form
    {
        public ImageScreenForm(MainApp parent)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.Black;
            BackgroundImageLayout = ImageLayout.Zoom;
        }

        /// <summary>
        /// Shows the picture at the big (480x360) or small (320x240) preview size.
        /// </summary>
        public void DisplayImage(bool bBigSize)
        {
            Size = bBigSize ? new Size(480, 360) : new Size(320, 240);
            BackgroundImage = Properties.Resources.radio;
            Visible = true;
            BringToFront();
        }
    }
}
