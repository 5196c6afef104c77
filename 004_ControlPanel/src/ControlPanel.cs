/*
 * Turns button clicks into command numbers for the host and keeps the button area centred in the
 * body. Btn_Click parses the command stored as button text by RenderGUIResource and passes it to
 * the one delegate set through SetBtnClickEvent. Resizing only moves BtnAreaLoc; buttons shift
 * when UpdateGUIResource next runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlPanel
{
    public partial class ControlPanel : UserControl
    {
        #region 변수

        BtnClicked_delegate BtnClicked_Event;
        DragBarPosChanged_delegate DragBarPosChanged_Event;

        DragBtnInfo _BtnDragBar;
        private PictureBox DragBarKnob = new PictureBox();
        private bool bDraggingKnob = false;
        private int iKnobGrabX = 0;

        #endregion

        #region 생성자
        public ControlPanel()
        {
            InitializeComponent();

            DragBarKnob.Name = "DragBarKnob";
            DragBarKnob.MouseDown += new MouseEventHandler(DragBarKnob_MouseDown);
            DragBarKnob.MouseMove += new MouseEventHandler(DragBarKnob_MouseMove);
            DragBarKnob.MouseUp += new MouseEventHandler(DragBarKnob_MouseUp);
        }

        #endregion

        public void SetBtnClickEvent(BtnClicked_delegate bcd)
        {
            // Replaces any earlier delegate, so there is one receiver.
            BtnClicked_Event = bcd;
        }

        /// <summary>
        /// 같은 자리를 쓰는 버튼(짧은/긴 버전, TV/라디오) 중 보이는 버튼의 폭 + 간격. 보이는 버튼이 없으면 자리를 비우지 않는다.
        /// </summary>
        private int SlotWidth(IndvBtnInfo btnInfo1, IndvBtnInfo btnInfo2)
        {
            int iWidth = Math.Max(btnInfo1.BtnCtrl.Visible ? btnInfo1.BtnSize.Width : 0, btnInfo2.BtnCtrl.Visible ? btnInfo2.BtnSize.Width : 0);
            return (iWidth > 0) ? iWidth + LowerRowBtnGap : 0;
        }

        /// <summary>
        /// The host shows one button of each slot; the lower row closes up around what is shown.
        /// </summary>
        private void SlotBtn_VisibleChanged(object sender, EventArgs e)
        {
            UpdateGUIResource();
        }

        #region 드래그 바 (재생 위치)

        public DragBtnInfo BtnDragBar { get { return _BtnDragBar; } set { _BtnDragBar = value; } }

        public bool EnableBtnDragBar { set { DragBarKnob.Enabled = value; } }

        public void SetDragBarPosChangedEvent(DragBarPosChanged_delegate dpcd)
        {
            DragBarPosChanged_Event = dpcd;
        }

        /// <summary>
        /// Puts the knob at BtnDragBar.iCurVal thousandths of the header's middle panel. Left alone
        /// while the user drags it.
        /// </summary>
        public void UpdateDragBarPosition()
        {
            if (bDraggingKnob) return;
            DragBarKnob.Size = BtnDragBar.BtnSize;
            DragBarKnob.Image = BtnDragBar.bm_Btn;
            DragBarKnob.Location = new Point(Math.Max(0, Math.Min(1000, BtnDragBar.iCurVal)) * DragBarRange() / 1000, (HdrMiddlePanel.Height - BtnDragBar.BtnSize.Height) / 2);
        }

        private int DragBarRange()
        {
            return HdrMiddlePanel.Width - BtnDragBar.BtnSize.Width;
        }

        private void DragBarKnob_MouseDown(object sender, MouseEventArgs e)
        {
            bDraggingKnob = true;
            iKnobGrabX = e.X;
        }

        private void DragBarKnob_MouseMove(object sender, MouseEventArgs e)
        {
            if (bDraggingKnob) DragBarKnob.Left = Math.Max(0, Math.Min(DragBarRange(), DragBarKnob.Left + e.X - iKnobGrabX));
        }

        /// <summary>
        /// Dropping the knob reports its place in thousandths.
        /// </summary>
        private void DragBarKnob_MouseUp(object sender, MouseEventArgs e)
        {
            if (!bDraggingKnob) return;
            bDraggingKnob = false;
            BtnDragBar.iCurVal = DragBarKnob.Left * 1000 / DragBarRange();
            if (DragBarPosChanged_Event != null) DragBarPosChanged_Event(BtnDragBar.iCurVal);
        }

        #endregion

        private void Btn_Click(object sender, EventArgs e)
        {
            Button myButton = (Button)sender;

            // Clicks before a delegate is set are dropped.
            if (BtnClicked_Event != null) BtnClicked_Event(Convert.ToInt32(myButton.Text));
        }

        /// <summary>
        /// Body Panel의 크기가 변할 때 호출되어 버튼 컨트롤 생성 영역의 위치를 재설정 한다.
        /// </summary>
        private void BodyBasePanel_Resize(object sender, EventArgs e)
        {
            #region 버튼영역의 좌표값 다시 계산
            
            // Centres on the control's Width: 522 wide gives 261 - 160 = 101, and body height 75
            // gives Y = 37 - 33 = 4.
            BtnAreaLoc.X = Width / 2 - BtnAreaSize.Width / 2;
            BtnAreaLoc.Y = BodyBasePanel.Height / 2 - BtnAreaSize.Height / 2;
           
            #endregion
           
        }

        /// <summary>
        /// Header Panel의 Middle Panel의 Left, right Padding값만큼 세로선을 그려주는 함수
        /// 재생시간 간 native같은 모양으로 표현
        /// </summary>
        private void HdrMiddlePanel_Paint(object sender, PaintEventArgs e)
        {
            // Pen width and colour match the header padding and background, so both lines blend
            // into the frame.
            Pen linePen = new Pen(HeaderPanel.BackColor, HeaderPanel.Padding.Left);
            Point startLoc = new Point();
            Point endLoc = new Point();

            startLoc = new Point(HeaderPanel.Padding.Left, 0);
            endLoc = new Point(HeaderPanel.Padding.Left, HeaderPanel.Height);

            e.Graphics.DrawLine(linePen, startLoc, endLoc);

            startLoc = new Point(HdrMiddlePanel.Width - (HeaderPanel.Padding.Left * 2), 0);
            endLoc = new Point(HdrMiddlePanel.Width - (HeaderPanel.Padding.Left * 2), HeaderPanel.Height);

            e.Graphics.DrawLine(linePen, startLoc, endLoc);
            linePen.Dispose();
        }
    }

    

    

  

}
