/*
 * Draws two horizontal meters, row A above row B, as PictureBox blocks that ResizeInsideControls
 * lays out by splitting the client width into equal steps and tagging each block with one of three
 * colour bands. Setting UserValueA or UserValueB calls ShowVisualBlocks. It scales the value
 * against UserMaxValue to a block count, recolours only the blocks between the old and new counts,
 * and stores where that row's marker should stop. On each timer tick both marker blocks step left
 * by one block pitch until they reach their stop point. A layout must run before values can light
 * anything, since blocks are looked up by index in the per-row lists.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace JalraVik
{
	public class DalbeLioWiseUVisFreq : UserControl
	{   
		#region User Event Members inside UserControl

		// Visual object lists, using to add dynamic layout and adjust its visibility.
		private ArrayList m_arrBarA = new ArrayList();	// The uppper bar
		/// <summary>
		/// Both lists hold one PictureBox per column, index 0 leftmost, and are rebuilt together so
		/// that index i is the same column in each row.
		/// </summary>
		private ArrayList m_arrBarB = new ArrayList();	// The lower bar

		// Blocks(PictureBox) as guiding lines to show visibility with regarding to values.
		// Below are visibal blocks in both above lower bars(PictureBox array).
		// Each couple of blocks has one couple of Left-Top points, so it express reflection.
		private PictureBox m_picRoofA = new PictureBox();	// Moving block toward roof in value A(up)
		/// <summary>
		/// ResizeInsideControls places both markers at the left margin, and afterwards only the
		/// tick handler moves them.
		/// </summary>
		private PictureBox m_picRoofB = new PictureBox();	// Moving blocj toward roof in value B(down)

		// Properties of each visibility: 
		// BlockSizes, IntervalBetween, Colors, Control Bar Margin, etc.
		private DalbeLioWiseCFreqProp m_Prop = new DalbeLioWiseCFreqProp();

		private System.ComponentModel.IContainer components;
		private Label lblControlHint;
		private Timer tmrDrop;
		
		#endregion

		// Internal parameters used inside calculations.
		// 0=A 1=B
		private int[] m_iVisBlocks = new int[2];		// record value to visualize blocks of each start
		/// <summary>
		/// The last value given for each row, which ShowVisualBlocks divides by the maximum.
		/// </summary>
		private int[] m_iFreqValue = new int[2];		// automatic check for changing display 
		private int[] m_iTimeRoofDrop = new int[2];		// time record of roof dropping down action
		/// <summary>
		/// Set by ResizeInsideControls and zero before the first layout; ShowVisualBlocks clamps to
		/// this count, so until then it lights nothing and touches no list entry.
		/// </summary>
		private int m_iNumBlocks;	// valid start-blocks number inside fluorescent lights
		private int m_iUboundBlock;	// upper bound of one-third fluorescent lights
		/// <summary>
		/// The left x where each row's marker stops: the column just right of the last lit block,
		/// or the left margin when no block is lit.
		/// </summary>
		private int[] m_iGroundDrop = new int[2];		// Walking distance of red roof when dropping down
		
		/// <summary>
		/// True only inside Initialize, where it stops each setter from rebuilding, so the rows are
		/// built once after all four values are set.
		/// </summary>
		private bool m_bInitial = false;

		#region Initial, Setting, and Reset Functions

		public DalbeLioWiseUVisFreq()
		{
			// Design Time -- Begin -----------------------
			InitializeComponent();

			// UI setting
			this.BackColor = m_Prop.m_clrBackColor;
			m_picRoofA.BackColor = m_Prop.m_clrBlock[3];
			m_picRoofB.BackColor = m_Prop.m_clrBlock[3];
			this.Controls.Add(m_picRoofA);
			this.Controls.Add(m_picRoofB);
			// Design Time -- End ------------------------
		}

		#region User-property Members using to keep information and visualization

		public int UserControlMargin
		{
			get
			{
				return m_Prop.m_iMarginCtrlX;
			}
			set
			{
				m_Prop.m_iMarginCtrlX = value;
				if(!m_bInitial) ResizeInsideControls();
			}
		}
		public int UserBlockInterval
		{
			get
			{
				return m_Prop.m_iIvlBlock;
			}
			set
			{
				m_Prop.m_iIvlBlock = value;
				if(!m_bInitial) ResizeInsideControls();
			}
		}
		public Size UserBlockSize
		{
			get
			{
				return m_Prop.m_sizeBlock;
			}
			set
			{
				m_Prop.m_sizeBlock = value;
				// Splits the spare height into three equal gaps above, between and below the rows;
				// a client height of 100 and a block height of 20 give (100 - 40) / 3 = 20.
				m_Prop.m_iMarginCtrlY = (this.ClientSize.Height - 2* m_Prop.m_sizeBlock.Height)/3;
				if(!m_bInitial) ResizeInsideControls();
			}
		}
		public Color UserBlockColor1
		{
			get
			{
				return m_Prop.m_clrBlock[0];
			}
			set
			{
				m_Prop.m_clrBlock[0] = value;
				// Repaints that band's lit blocks in both rows at once, without waiting for a new
				// value.
				ResetBlockColor(0);
			}
		}
		public Color UserBlockColor2
		{
			get
			{
				return m_Prop.m_clrBlock[1];
			}
			set
			{
				m_Prop.m_clrBlock[1] = value;
				ResetBlockColor(1);
			}
		}
		public Color UserBlockColor3
		{
			get
			{
				return m_Prop.m_clrBlock[2];
			}
			set
			{
				m_Prop.m_clrBlock[2] = value;
				ResetBlockColor(2);
			}
		}
		public Color UserRoofColor
		{
			get
			{
				return m_Prop.m_clrBlock[3];
			}
			set
			{
				m_Prop.m_clrBlock[3] = value;
				m_picRoofA.BackColor = value;
				m_picRoofB.BackColor = value;
			}
		}
		public Color UserBackColor
		{
			get
			{
				return m_Prop.m_clrBackColor;
			}
			set
			{
				m_Prop.m_clrBackColor = value;
				this.BackColor = value;
			}
		}
		public int UserTimerInterval
		{
			get
			{
				return tmrDrop.Interval;
			}
			set
			{
				tmrDrop.Interval = value;
			}
		}
		public bool UserTimerRunning
		{
			get
			{
				return tmrDrop.Enabled;
			}
			set
			{
				tmrDrop.Enabled = value;
			}
		}
		public int UserMaxValue
		{
			get
			{
				return m_Prop.m_iMaxFreq;
			}
			set
			{
				// Reset all of current vis-blocks
				m_iFreqValue[0] = 0;
				m_iFreqValue[1] = 0;

				// A zero or negative maximum is not stored; ResetMaxFreq in the property class
				// chooses the value instead.
				if(value <= 0)
				{
					m_Prop.ResetMaxFreq();
				}
				else
				{					
					m_Prop.m_iMaxFreq = value;
				}

				// The rebuild also zeroes the lit counts, so both rows start empty to match the
				// values cleared above.
				if(!m_bInitial) ResizeInsideControls();
			}
		}
		public int UserValueA
		{
			get
			{
				return m_iFreqValue[0];
			}
			set
			{
				m_iFreqValue[0] = value;
				// Only row A is redrawn; the timer then walks its marker toward the new stop
				// point.
				ShowVisualBlocks(0);
			}
		}
		public int UserValueB
		{
			get
			{
				return m_iFreqValue[1];
			}
			set
			{
				m_iFreqValue[1] = value;
				ShowVisualBlocks(1);
			}
		}
		#endregion
		#endregion

		#region UI events

		private void DalbeLioWiseUVisFreq_Load(object sender, System.EventArgs e)
		{
			// Hint is invisible at the start-up of customized-control.
			lblControlHint.Visible = false;
		}

		private void DalbeLioWiseUVisFreq_Resize(object sender, System.EventArgs e)
		{
			// Rebuilds the rows for the new width, using the vertical margin last computed by
			// UserBlockSize.
			ResizeInsideControls();
		}

		private void tmrDrop_Tick(object sender, EventArgs e)
		{
			// Roof down!
			if(m_picRoofA.Left > m_iGroundDrop[0])
			{
				// With a pitch of 12, a marker at 250 and a stop at 142 move 238, 226 and so on,
				// reaching 142 after 9 ticks. A marker already at or left of its stop point is set
				// exactly onto it.
				m_picRoofA.Left -= m_Prop.m_iIvlBlock + m_Prop.m_sizeBlock.Width;
			}
			else
			{
				m_picRoofA.Left = m_iGroundDrop[0];
			}

			if(m_picRoofB.Left > m_iGroundDrop[1])
			{
				m_picRoofB.Left -= m_Prop.m_iIvlBlock + m_Prop.m_sizeBlock.Width;
			}
			else
			{
				m_picRoofB.Left = m_iGroundDrop[1];
			}
		}
		#endregion

		#region Functions used to lay out and update the blocks
		public void Initialize(int p_iControlMargin, Size p_sizeBox, int p_iBlockInterval, int p_iMaxValue)
		{
			m_bInitial = true;

			UserControlMargin = p_iControlMargin;
			UserBlockSize = p_sizeBox;
			UserBlockInterval = p_iBlockInterval;
			UserMaxValue = p_iMaxValue;

			m_bInitial = false;

			ResizeInsideControls();
		}

		// Used to resize and adjust user-customized values immediately
		// This is a higher-level function to combine others down functions(friend class) used to update.
		private void ResizeInsideControls()
		{
			int x = 0;
			int y = 0;

			// Re-count the total block objects.
			// Automatic re-calculation inside DalbeLioWiseUVisFreq what's user putting in properties.
			// clear up the last object and draw new-number self.
			while(m_arrBarA.Count > 0)
			{
				// Taking index 0 until the list is empty detaches and disposes every old block
				// before the new set is created.
				PictureBox pic = (PictureBox)m_arrBarA[0];
				m_arrBarA.RemoveAt(0);
				this.Controls.Remove(pic);
				pic.Dispose();
				pic = null;
			}
			while(m_arrBarB.Count > 0)
			{
				PictureBox pic = (PictureBox)m_arrBarB[0];
				m_arrBarB.RemoveAt(0);
				this.Controls.Remove(pic);
				pic.Dispose();
				pic = null;
			}


			m_iVisBlocks[0] = 0;
			m_iVisBlocks[1] = 0;
			// The markers return to the margin and both rows count as unlit, which matches the new
			// blocks, since all of them start unlit.
			m_iGroundDrop[0] = m_Prop.m_iMarginCtrlX;
			m_iGroundDrop[1] = m_Prop.m_iMarginCtrlX;
			// The top of row B is two margins plus one block height; a margin of 20 and a height
			// of 20 give 60.
			y = 2*m_Prop.m_iMarginCtrlY + m_Prop.m_sizeBlock.Height;

			// roof initial
			m_picRoofA.Location = new Point(m_Prop.m_iMarginCtrlX, m_Prop.m_iMarginCtrlY);
			m_picRoofB.Location = new Point(m_Prop.m_iMarginCtrlX, y);
			m_picRoofA.Size = m_Prop.m_sizeBlock;
			m_picRoofB.Size = m_picRoofA.Size;
			m_picRoofA.BackColor = m_Prop.m_clrBlock[3];
			m_picRoofB.BackColor = m_picRoofA.BackColor;
			m_iTimeRoofDrop[0] = 0;
			m_iTimeRoofDrop[1] = 0;

			int iAvail;
			// Width left after both side margins and one extra block pitch; the division below
			// turns it into whole blocks.
			iAvail = this.ClientSize.Width - 2*m_Prop.m_iMarginCtrlX - m_Prop.m_sizeBlock.Width - m_Prop.m_iIvlBlock;
			// Example: width 600, margin 10, block width 10 and gap 2 give 568 / 12 = 47 blocks
			// and 15 blocks per band.
			m_iNumBlocks = iAvail / (m_Prop.m_sizeBlock.Width + m_Prop.m_iIvlBlock);
			// A control narrower than its margins and one block holds no blocks.
			if(m_iNumBlocks < 0)
				m_iNumBlocks = 0;
			m_iUboundBlock = m_iNumBlocks / 3;

			int i;
			for(i = 0; i < m_iNumBlocks; i++)
			{
				PictureBox pic_a = new PictureBox();
				PictureBox pic_b = new PictureBox();
				int iNo = 0;
				// With 47 blocks, indexes 0-14 use colour 0, 15-29 use colour 1 and 30-46 use
				// colour 2, so the last band takes the remainder.
				if(i < m_iUboundBlock)
				{
					iNo = 0;
				}
				else if(i < 2*m_iUboundBlock)
				{
					iNo = 1;
				}
				else
				{
					iNo = 2;
				}
				x = m_Prop.m_iMarginCtrlX + i*(m_Prop.m_sizeBlock.Width + m_Prop.m_iIvlBlock);
				
				// Blocks start hidden in the background colour; ShowVisualBlocks makes each one
				// visible the first time it is lit.
				pic_a.Visible = false;
				pic_b.Visible = false;

				pic_a.BackColor = m_Prop.m_clrBackColor;
				pic_a.Location = new Point(x, m_Prop.m_iMarginCtrlY);
				pic_a.Size = m_Prop.m_sizeBlock;
				// The band index is stored as text and read back with Convert.ToInt32 when the
				// block is lit.
				pic_a.Tag = iNo.ToString();

				pic_b.BackColor = pic_a.BackColor;
				pic_b.Location = new Point(pic_a.Left, y);
				pic_b.Size = pic_a.Size;
				pic_b.Tag = pic_a.Tag;

				m_arrBarA.Add(pic_a);
				m_arrBarB.Add(pic_b);
				this.Controls.Add(pic_a);
				this.Controls.Add(pic_b);
			}
		}

		// Counting down-ground distance 
		// 0=a, 1=b; if(Roof down->distance decrease), drop with blocks named by same  
		// Used to show down the roof for any reasons(1. Real time-up, 2. Dynamical value)
		// Only count valuable value, do not care anything else.
		// Step1: Counting total visual growth blocks and references.
		// Step2: Show visual Blocks
		// Step3: Re-counting the position of drop down movement
		private void ShowVisualBlocks(int p_iBarIndex)
		{
			ArrayList arrBar = null;	// Debug!! Don't access null ref link

			if(p_iBarIndex == 0)
				arrBar = m_arrBarA;
			else
				arrBar = m_arrBarB;

			// Original
			int iOvisBlock = m_iVisBlocks[p_iBarIndex];

			// Calculate how many blocks needed to grow up	by new value
			double iPercent = (double)m_iFreqValue[p_iBarIndex] / (double)m_Prop.m_iMaxFreq;
			// Truncates toward zero: a value of 50 against a maximum of 200 with 47 blocks gives
			// 0.25 * 47 = 11.75, so 11 blocks.
			int iNvisBlock = (int)(iPercent * m_iNumBlocks);

			// Set up the limitation 
			// (Don't have to deal with value > max-value, automatically turn to full-scalse)
			if(iNvisBlock < 0)
			{
				iNvisBlock = 0;
			}
			else if(iNvisBlock > m_iNumBlocks)
			{
				iNvisBlock = m_iNumBlocks;
			}

			
			// If < ,decrease, can use gray color to adjust the visible blocks 
			// If >, increase, check the color depending on the quarter-category.
			if(iNvisBlock < iOvisBlock)
			{
				// Descrease, only takes backward order to make colors are different between plus-number range.
				for(int i = iOvisBlock - 1; i >= iNvisBlock; i--)
				{
					PictureBox pic = (PictureBox)arrBar[i];
					// A dimmed block stays visible and only takes the background colour.
					pic.BackColor = m_Prop.m_clrBackColor;
				}
			}
			else if(iNvisBlock > iOvisBlock)
			{
				PictureBox pic = null;

				// Increase different color from bottom up.
				for(int i = iOvisBlock; i < iNvisBlock; i++)
				{
					pic = (PictureBox)arrBar[i];

					// Can do this beacuse the position of all elements are completely symmetrical in left-right way.
					pic.BackColor = m_Prop.m_clrBlock[Convert.ToInt32(pic.Tag)];						

					if(!pic.Visible) pic.Visible = true;
				}

				// Every increament of block, reset the dropping counter.
				m_iTimeRoofDrop[p_iBarIndex] = 0;
			}
			m_iVisBlocks[p_iBarIndex] = iNvisBlock;

			
			// Calculate how far away the roof has walked until dropping time.
			if(iNvisBlock > 0)
			{
				// With 11 lit blocks, block 10 sits at 10 + 10 * 12 = 130, so the stop point is
				// 142, which is the left edge of block 11.
				PictureBox pic = (PictureBox)arrBar[iNvisBlock-1];
				// Target to drop!
				m_iGroundDrop[p_iBarIndex] = pic.Left + m_Prop.m_sizeBlock.Width + m_Prop.m_iIvlBlock;
			}
			else
			{
				m_iGroundDrop[p_iBarIndex] = m_Prop.m_iMarginCtrlX;
			}
		}

		private void ResetBlockColor(int p_iSection)
		{
			// p_iSection could be 0, 1, 2 for demonstration specify section to gain which iteratives of blocks
			// this value will be corresponded to colors in m_clrBlock
			int iKeyBlock = 0;
			int iEndBlock = 0;
			
			// These ranges match the band split in ResizeInsideControls; with 47 blocks, section 2
			// covers 30 to 46. Before the first layout every end index is -1, so the loop does
			// nothing.
			if(p_iSection == 0)
			{
				iKeyBlock = 0;
				iEndBlock = m_iUboundBlock - 1;
			}
			else if(p_iSection == 1)
			{
				iKeyBlock = m_iUboundBlock;
				iEndBlock = 2 * m_iUboundBlock - 1;
			}
			else if(p_iSection == 2)
			{
				iKeyBlock = 2 * m_iUboundBlock;
				iEndBlock = m_iNumBlocks - 1;
			}

			// The two rows share band boundaries, so the same index range is painted in each; a
			// dimmed block (at or past its row's lit count) keeps the background colour.
			for(int i = iKeyBlock ; i <= iEndBlock; i++)
			{
				PictureBox pic = (PictureBox)m_arrBarA[i];
				if(i < m_iVisBlocks[0])
					pic.BackColor = m_Prop.m_clrBlock[p_iSection];

				PictureBox picr = (PictureBox)m_arrBarB[i];
				if(i < m_iVisBlocks[1])
					picr.BackColor = m_Prop.m_clrBlock[p_iSection];
			}
		}
		#endregion

		#region Designer generated code

		protected override void Dispose( bool disposing )
		{
			// Disposing components releases tmrDrop, which was created inside that container;
			// base.Dispose then disposes the blocks still held in Controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblControlHint = new System.Windows.Forms.Label();
			this.tmrDrop = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblControlHint
			// 
			this.lblControlHint.AutoSize = true;
			this.lblControlHint.Location = new System.Drawing.Point(0, 0);
			this.lblControlHint.Name = "lblControlHint";
			this.lblControlHint.Size = new System.Drawing.Size(243, 16);
			this.lblControlHint.TabIndex = 0;
			this.lblControlHint.Text = "[DALBELIO] UserControl : DalbeLioWiseUVisFreq";
			// 
			// tmrDrop
			// 
			this.tmrDrop.Tick += new System.EventHandler(this.tmrDrop_Tick);
			// 
			// DalbeLioWiseUVisFreq
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblControlHint);
			this.Font = new System.Drawing.Font("Arial Unicode MS", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "DalbeLioWiseUVisFreq";
			this.Size = new System.Drawing.Size(600, 100);
			this.Load += new System.EventHandler(this.DalbeLioWiseUVisFreq_Load);
			this.Resize += new System.EventHandler(this.DalbeLioWiseUVisFreq_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}


	// I. Given visual data with animation to avoidf present hard-cold number
	// II. It provides automatic dimension calculation between given size and property.
	// III. Maximum number is only for visualized referring scale.	
}
