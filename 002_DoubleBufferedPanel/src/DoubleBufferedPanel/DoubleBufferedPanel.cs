/*
 * Panel that paints through an off-screen buffer to reduce flicker.
 */
namespace DoubleBufferedPanel
{
	public class DoubleBufferedPanel : System.Windows.Forms.Panel
	{
		public DoubleBufferedPanel() : base()
		{
			this.DoubleBuffered = true;
		}
	}
}
