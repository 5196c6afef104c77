/*
 * Builds a three-part status strip on a dark grey background. The left panel paints the audio-mode
 * text, the filling middle panel paints the description, and the right panel shows a background
 * image picked from host-supplied bitmaps. The host adds bitmaps in order with
 * AddSignalLevelBitmap, then sets SignalLevel, whose value indexes that list. Setting AudioMode or
 * DescriptionText stores the string and repaints its panel at once. Panel widths are stored by
 * properties but reach the layout only when RenderGUIResource is called.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace IndicatorBar
{
	public class IndicatorBar : System.Windows.Forms.UserControl
	{
		private DoubleBufferedPanel.DoubleBufferedPanel MiddlePanel;
		private DoubleBufferedPanel.DoubleBufferedPanel RightPanel;
		private DoubleBufferedPanel.DoubleBufferedPanel LeftPanel;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Default widths, applied only by RenderGUIResource; until then the designer sizes of 58
		/// and 40 hold.
		/// </summary>
		private int _iLeftPanelWidth = 20;
		private int _iRightPanelWidth = 20;
		private int _iSignalLevel = 0;
		private string _szAudioMode = "";

        /// <summary>
        /// Bitmaps kept in the order added; a bitmap's position in the list is the signal level
        /// that shows it.
        /// </summary>
        private System.Collections.ArrayList SignalLevelBitmapArr;
		private string _szDescription = "";

		public IndicatorBar()
		{
			// Created before InitializeComponent so bitmaps can be added as soon as construction
			// ends.
			SignalLevelBitmapArr = new System.Collections.ArrayList();
			InitializeComponent();
		}

        /// <summary>
        /// The first bitmap added is shown for level 0, the next for level 1, and so on. Returns
        /// false only if the list is null.
        /// </summary>
        public bool AddSignalLevelBitmap(System.Drawing.Bitmap item)
        {
            if (SignalLevelBitmapArr == null)
            {
                return false;
            }
            SignalLevelBitmapArr.Add(item);
            return true;
        }

		#region Event Handlers
		private void MiddlePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// A pen in the control's own back colour, as wide as the left padding, overdraws both
			// edges of the black panel. With Padding 3, 3/2 = 1, so the strips are centred at x =
			// 1 and x = Width - 2.
			Pen p =
				new Pen(
				this.BackColor,
				this.Padding.Left);

			SolidBrush b =
				new SolidBrush(
				Color.FromArgb(0xff, 0xcc, 0xcc, 0xcc));
			Font f = new Font("sk1seg", 10, FontStyle.Bold);

			e.Graphics.DrawLine(p, new Point(this.Padding.Left / 2, 0), new Point(this.Padding.Left / 2, this.Height));
			e.Graphics.DrawLine(p, new Point(this.MiddlePanel.Width-this.Padding.Left/2*2, 0), new Point(this.MiddlePanel.Width-this.Padding.Left/2*2, this.Height));

			// Text starts 2 right and 1 down and stops before the right strip; a 216-wide panel
			// gives 216 - 2 - 2 = 212.
			Rectangle r =
				new Rectangle(
				2,
				1,
				this.MiddlePanel.Width-this.Padding.Left/2*2-2, 
				this.MiddlePanel.Height - 2 );

			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			e.Graphics.DrawString(
				this._szDescription,
				f,
				b,
				r);			
			f.Dispose();
			b.Dispose();
			p.Dispose();
		}

		private void LeftPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			SolidBrush b =
				new SolidBrush(
				Color.FromArgb(0xff, 0xcc, 0xcc, 0xcc));
			Font f = new Font("sk1seg", 10, FontStyle.Bold);

			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			e.Graphics.DrawString(
				_szAudioMode,
				f,
				b,
				(float) 0,
				(float) 1);		
			f.Dispose();
			b.Dispose();
		}
		#endregion

		#region Properties
        public int LeftPanelWidth
        {
            get {return _iLeftPanelWidth;}
            set { _iLeftPanelWidth = value; }
        }
        public int RightPanelWidth
        {
            get { return _iRightPanelWidth; }
            set { _iRightPanelWidth = value; }
        }
        public int SignalLevel
        {
            get { return _iSignalLevel; }
            // With bitmaps present, the value is used directly as an index, so it must lie from 0
            // to Count - 1. With none, only the number is stored and the image stays.
            set { _iSignalLevel = value;
                Bitmap bit = null;
            if( SignalLevelBitmapArr.Count > 0 )
            {
                bit = (Bitmap)SignalLevelBitmapArr[_iSignalLevel];
            }
            if( bit != null )
            {
                RightPanel.BackgroundImage = bit;
            }
            }
        }

        public string AudioMode
        {
            get { return _szAudioMode; }
            // Update after Invalidate makes the panel repaint now rather than at the next idle
            // paint.
            set { _szAudioMode = value; this.LeftPanel.Invalidate(); this.LeftPanel.Update(); }
        }

        public string DescriptionText
        {
            get { return _szDescription; }
            set { _szDescription = value; this.MiddlePanel.Invalidate(); this.MiddlePanel.Update();}
        }
		#endregion


        /// <summary>
        /// Copies the stored widths onto the side panels; setting LeftPanelWidth or RightPanelWidth
        /// alone changes no layout.
        /// </summary>
        public void RenderGUIResource()
        {
            this.LeftPanel.Width = this.LeftPanelWidth;
            this.RightPanel.Width = this.RightPanelWidth;
        }

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Docking is laid out from the last-added control back, so the side panels take their
		/// edges before MiddlePanel fills the rest. RightPanel has no Paint handler and shows only
		/// its BackgroundImage.
		/// </summary>
		private void InitializeComponent()
		{
            this.MiddlePanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.RightPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.LeftPanel = new DoubleBufferedPanel.DoubleBufferedPanel();
            this.SuspendLayout();
            // 
            // MiddlePanel
            // 
            this.MiddlePanel.BackColor = System.Drawing.Color.Black;
            this.MiddlePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MiddlePanel.Location = new System.Drawing.Point(61, 3);
            this.MiddlePanel.Name = "MiddlePanel";
            this.MiddlePanel.Size = new System.Drawing.Size(216, 18);
            this.MiddlePanel.TabIndex = 2;
            this.MiddlePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.MiddlePanel_Paint);
            // 
            // RightPanel
            // 
            this.RightPanel.BackColor = System.Drawing.Color.Black;
            this.RightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.RightPanel.Location = new System.Drawing.Point(277, 3);
            this.RightPanel.Name = "RightPanel";
            this.RightPanel.Size = new System.Drawing.Size(40, 18);
            this.RightPanel.TabIndex = 1;
            // 
            // LeftPanel
            // 
            this.LeftPanel.BackColor = System.Drawing.Color.Black;
            this.LeftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.LeftPanel.Location = new System.Drawing.Point(3, 3);
            this.LeftPanel.Name = "LeftPanel";
            this.LeftPanel.Size = new System.Drawing.Size(58, 18);
            this.LeftPanel.TabIndex = 0;
            this.LeftPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.LeftPanel_Paint);
            // 
            // IndicatorBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.MiddlePanel);
            this.Controls.Add(this.RightPanel);
            this.Controls.Add(this.LeftPanel);
            this.Name = "IndicatorBar";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(320, 24);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
