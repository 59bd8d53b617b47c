/*
 * Exercises the network and device tabs against the sample dongle: network scans filtered by the
 * channel mask set in Options, joining and leaving a network, a device scan, and restart requests.
 * Rows reads each row as its first column and second column joined by a space, so whole lists can
 * be compared as string arrays. Uncheck installs its Answer first and only then opens Options from
 * the menu, so the answer is already in place when the modal window appears and the UI timer
 * reaches it.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZOAD.Tests
{
    public class NetworkTests
    {
        private static string[] Rows(ListView list)
        {
            // SubItems[0] repeats the item's own text, so SubItems[1] is the second column; in the
            // networks list this gives channel and ID, e.g. "0x0B 0x1111".
            return list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
        }

        /// <summary>Opens Options, unchecks the channel and ends the dialog with the button.</summary>
        private static void Uncheck(Program program, string channel, string button)
        {
            Ui.Answer = form =>
            {
                // Any other modal form is declined with false, so it stays unanswered and is
                // offered again on the next timer tick.
                if (!(form is OptionsForm))
                {
                    return false;
                }
                Ui.All(form).OfType<CheckBox>().First(c => c.Text == channel).Checked = false;
                Ui.Press(form, button);
                return true;
            };
            program.Menu("Options...");
        }

        [Fact]
        public void NetworkScanListsTheNetworksOnTheChannelsChosenInOptions()
        {
            Ui.Run(program =>
            {
                ListView networks = program.List("NetworksLV");
                program.Click("ScanForNetworksBTN");
                // Three networks are found, on channels 0x0B, 0x0F and 0x14, which are 11, 15 and
                // 20.
                Assert.Equal(new[] { "0x0B 0x1111", "0x0F 0x0F0F", "0x14 0x2222" }, Rows(networks));
                Assert.True(program.Button("JoinNetworkBTN").Enabled);

                // Channel 15 unchecked and OK: its network is left out of the next scan.
                Uncheck(program, "15", "OK");
                program.Click("ScanForNetworksBTN");
                Assert.Equal(new[] { "0x0B 0x1111", "0x14 0x2222" }, Rows(networks));

                // Channel 11 unchecked too, but Cancel: the mask stays as it was.
                Uncheck(program, "11", "Cancel");
                program.Click("ScanForNetworksBTN");
                Assert.Equal(new[] { "0x0B 0x1111", "0x14 0x2222" }, Rows(networks));
            });
        }

        [Fact]
        public void JoinThenLeave()
        {
            Ui.Run(program =>
            {
                ListView networks = program.List("NetworksLV");
                program.Click("ScanForNetworksBTN");
                networks.Items[2].Selected = true;
                program.Click("JoinNetworkBTN");
                // A click on an empty part of the list before the join completes clears the selection.
                networks.SelectedItems.Clear();
                Ui.Expect("Join to ID: 0x2222 complete");
                // The test expects the join to finish on row 2 even though nothing is selected any
                // more by then.
                Assert.Equal(Color.Green, networks.Items[2].SubItems[1].BackColor);
                Assert.Equal("Using Network ID: 0x2222", program.Find<Label>("NetworkIDLBL").Text);
                Assert.Equal("Leave Network", program.Button("JoinNetworkBTN").Text);
                Assert.True(program.Button("ScanForDevicesBTN").Enabled);
                Assert.False(program.Button("ScanForNetworksBTN").Enabled);

                program.Click("JoinNetworkBTN");
                // Leaving shows no message to wait for, so the wait is on the button text turning
                // back to Join Network.
                Ui.WaitFor(() => program.Button("JoinNetworkBTN").Text == "Join Network", "leave");
                Assert.Empty(networks.Items);
                Assert.True(program.Button("ScanForNetworksBTN").Enabled);
                Assert.False(program.Button("ScanForDevicesBTN").Enabled);
            });
        }

        [Fact]
        public void DeviceScanShowsADeviceThatIsNotOadEnabledInRed()
        {
            Ui.Run(program =>
            {
                program.JoinAndScanDevices(0);
                ListView devices = program.List("DevicesLV");
                Assert.Equal(new[] { "0x124B0001020301 0x0000", "0x124B0001020302 0x796F", "0x124B0001020303 0x143E" }, Rows(devices));
                // Only the third device, 0x143E, has its second column drawn in red.
                Assert.Equal(new[] { false, false, true }, devices.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].ForeColor == Color.Red));
                Assert.True(program.Button("SendImgBTN").Enabled);
                Assert.True(program.Button("RestartDevBTN").Enabled);
            });
        }

        [Fact]
        public void RestartAnswersForEachDevice()
        {
            Ui.Run(program =>
            {
                program.JoinAndScanDevices(0);
                ListView devices = program.List("DevicesLV");
                // This first click has no device selected, yet the confirmation is still shown and
                // answered Yes before the program asks for a selection, which is why three clicks
                // give six messages.
                program.Click("RestartDevBTN");
                devices.Items[1].Selected = true;
                program.Click("RestartDevBTN");
                devices.Items[2].Selected = true;
                program.Click("RestartDevBTN");
                Assert.Equal(new[] {
                    "Are you sure you want to upgrade this device?", "Please select a device to restart",
                    "Are you sure you want to upgrade this device?", "Restart device completed",
                    "Are you sure you want to upgrade this device?", "Restart failed" }, Ui.Messages);
            });
        }
    }
}
