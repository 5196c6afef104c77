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

        #endregion

        #region 생성자
        public ControlPanel()
        {
            InitializeComponent();
        }

        #endregion

        public void SetBtnClickEvent(BtnClicked_delegate bcd)
        {
            // Replaces any earlier delegate, so there is one receiver.
            BtnClicked_Event = bcd;
        }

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
        }
    }

    

    

  

}
