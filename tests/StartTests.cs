/*
 * Checks the main window just after it opens: the Networks and Devices tabs in that order, the
 * network scan and dongle buttons enabled, and the join, device scan, send and restart buttons
 * disabled.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZOAD.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensInItsFirstState()
        {
            Ui.Run(program =>
            {
                Assert.Equal(new[] { "Networks", "Devices" }, program.Find<TabControl>("ultraTabControl1").TabPages.Cast<TabPage>().Select(t => t.Text));
                Assert.True(program.Button("ScanForNetworksBTN").Enabled);
                Assert.True(program.Button("UpDongleBTN").Enabled);
                Assert.False(program.Button("JoinNetworkBTN").Enabled);
                Assert.False(program.Button("ScanForDevicesBTN").Enabled);
                Assert.False(program.Button("SendImgBTN").Enabled);
                Assert.False(program.Button("RestartDevBTN").Enabled);
            });
        }
    }
}
