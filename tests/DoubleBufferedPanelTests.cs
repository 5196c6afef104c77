using System.Windows.Forms;
using Xunit;

namespace Syriren.Tests
{
    public class DoubleBufferedPanelTests
    {
        [Fact]
        public void PanelPaintsDoubleBuffered()
        {
            var panel = new DoubleBufferedPanel.DoubleBufferedPanel();
            Assert.True((bool)typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(panel));
        }
    }
}
