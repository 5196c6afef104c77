/*
 * Skinned button. The face bitmap given to SetBitmap holds NumButtonState images of the button side
 * by side: 0 normal, 1 mouse over, 2 pressed, 3 disabled (a state with no image shows image 0).
 * SetRegion cuts the button to the shape of a mask bitmap: pixels of the key colour (the colour at
 * the given point, (0, 0) by default) fall outside. StaySelectedType 1 keeps the pressed image
 * shown, as for the selected tab. Text carries the command number and is never drawn.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TransButton
{
	public class TransButton : Button
	{
		private Bitmap m_bmFace;
		private int m_iNumButtonState = 4;
		private Point m_ptAdjustImageLocation = new Point(0, 0);
		private int m_iStaySelectedType = 0;
		private bool m_bMouseOver = false;
		private bool m_bMouseDown = false;

		public TransButton()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public int NumButtonState
		{
			get { return m_iNumButtonState; }
			set { m_iNumButtonState = value; Invalidate(); }
		}

		/// <summary>
		/// Where the state image is drawn inside the button.
		/// </summary>
		public Point AdjustImageLocation
		{
			get { return m_ptAdjustImageLocation; }
			set { m_ptAdjustImageLocation = value; Invalidate(); }
		}

		/// <summary>
		/// 1 keeps the button drawn pressed (selected tab); 0 draws it by the mouse.
		/// </summary>
		public int StaySelectedType
		{
			get { return m_iStaySelectedType; }
			set { m_iStaySelectedType = value; Invalidate(); }
		}

		public void SetBitmap(Bitmap bitmap)
		{
			m_bmFace = bitmap;
			Invalidate();
		}

		public void SetRegion(Bitmap bitmap)
		{
			SetRegion(bitmap, new Point(0, 0));
		}

		/// <summary>
		/// Builds the region from every run of pixels in a row that differ from the key colour.
		/// </summary>
		public void SetRegion(Bitmap bitmap, Point colorkeyPt)
		{
			GraphicsPath gp = new GraphicsPath();
			Color TransColor = bitmap.GetPixel(colorkeyPt.X, colorkeyPt.Y);
			for (int i = 0; i < bitmap.Height; i++)
			{
				for (int j = 0; j < bitmap.Width; j++)
				{
					if (bitmap.GetPixel(j, i) == TransColor) continue;
					int j2 = j;
					while (j2 < bitmap.Width && bitmap.GetPixel(j2, i) != TransColor) j2++;
					gp.AddRectangle(new Rectangle(j, i, j2 - j, 1));
					j = j2;
				}
			}
			Region = new Region(gp);
		}

		/// <summary>
		/// The image index for the current state.
		/// </summary>
		private int CurrState()
		{
			int iState = 0;
			if (!Enabled) iState = 3;
			else if (m_iStaySelectedType == 1 || m_bMouseDown) iState = 2;
			else if (m_bMouseOver) iState = 1;
			return (iState < m_iNumButtonState) ? iState : 0;
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			if (m_bmFace == null) return;
			int iWidth = m_bmFace.Width / m_iNumButtonState;
			pevent.Graphics.DrawImage(m_bmFace,
				new Rectangle(m_ptAdjustImageLocation.X, m_ptAdjustImageLocation.Y, iWidth, m_bmFace.Height),
				new Rectangle(iWidth * CurrState(), 0, iWidth, m_bmFace.Height), GraphicsUnit.Pixel);
		}

		protected override void OnMouseEnter(System.EventArgs e) { m_bMouseOver = true; Invalidate(); base.OnMouseEnter(e); }
		protected override void OnMouseLeave(System.EventArgs e) { m_bMouseOver = false; Invalidate(); base.OnMouseLeave(e); }
		protected override void OnMouseDown(MouseEventArgs mevent) { m_bMouseDown = true; Invalidate(); base.OnMouseDown(mevent); }
		protected override void OnMouseUp(MouseEventArgs mevent) { m_bMouseDown = false; Invalidate(); base.OnMouseUp(mevent); }
		protected override void OnEnabledChanged(System.EventArgs e) { Invalidate(); base.OnEnabledChanged(e); }
	}
}
