using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZOAD.Tests
{
    public class UpgradeTests
    {
        private string shownAddress;

        private static string Image(int length)
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[length]);
            return file;
        }

        /// <summary>Notes the progress window's addresses; presses Abort in it when abort is set.</summary>
        private bool Progress(Form form, bool abort)
        {
            UpgradeProgressForm progress = form as UpgradeProgressForm;
            if (progress == null)
            {
                return false;
            }
            shownAddress = progress.IEEEAddressLBL.Text + " " + progress.NetworkAddressLBL.Text;
            if (abort)
            {
                Ui.Press(form, "Abort");
            }
            return abort;
        }

        private static void Drop(ListView devices, int row, params string[] files)
        {
            Rectangle bounds = devices.Items[row].Bounds;
            Point screen = devices.PointToScreen(new Point(bounds.X + 4, bounds.Y + bounds.Height / 2));
            DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(devices, new object[] { drop });
        }

        [Fact]
        public void SendImageByTheButton()
        {
            Ui.Run(program =>
            {
                program.JoinAndScanDevices(0);
                Ui.Answer = form => Progress(form, false);
                Ui.FileName = Image(1000);
                program.List("DevicesLV").Items[1].Selected = true;
                program.Click("SendImgBTN");
                Ui.Expect("Store Image complete");
                Assert.Equal("IEEE Address: 0x124B0001020302 Network Address: 0x796F", shownAddress);
                Assert.True(program.Button("SendImgBTN").Enabled);
                Assert.True(program.Button("ScanForDevicesBTN").Enabled);
            });
        }

        [Fact]
        public void SendImageRefusesWhatCannotBeSent()
        {
            Ui.Run(program =>
            {
                program.JoinAndScanDevices(0);
                ListView devices = program.List("DevicesLV");
                program.Click("SendImgBTN");
                devices.Items[2].Selected = true;
                program.Click("SendImgBTN");
                devices.Items[0].Selected = true;
                Ui.FileName = Image(0);
                program.Click("SendImgBTN");
                Drop(devices, 0, Image(10), Image(10));
                Drop(devices, 2, Image(10));
                Assert.Equal(new[] { "Please select a device to send image", "This device is not OAD enabled",
                    "Unable to start OAD session", "Can only select one file at a time", "This device is not OAD enabled" }, Ui.Messages);
                Assert.True(program.Button("SendImgBTN").Enabled);
            });
        }

        [Fact]
        public void FileDroppedOnARowGoesToThatRowsDevice()
        {
            Ui.Run(program =>
            {
                program.JoinAndScanDevices(0);
                Ui.Answer = form => Progress(form, false);
                ListView devices = program.List("DevicesLV");
                devices.Items[1].Selected = true;
                Drop(devices, 0, Image(500));
                Ui.Expect("Store Image complete");
                Assert.Equal("IEEE Address: 0x124B0001020301 Network Address: 0x0000", shownAddress);
            });
        }

        [Fact]
        public void AbortInTheProgressWindowAbortsTheTransfer()
        {
            Ui.Run(program =>
            {
                program.JoinAndScanDevices(0);
                Ui.Answer = form => Progress(form, true);
                Ui.FileName = Image(64 * 1024);
                program.List("DevicesLV").Items[0].Selected = true;
                program.Click("SendImgBTN");
                Ui.Expect("Store Image aborted");
                Assert.DoesNotContain("Store Image complete", Ui.Messages);
                Assert.True(program.Button("SendImgBTN").Enabled);
            });
        }

        [Fact]
        public void UpgradeDongle()
        {
            Ui.Run(program =>
            {
                Ui.Answer = form => Progress(form, false);
                Ui.FileName = Image(1000);
                program.Click("UpDongleBTN");
                Ui.Expect("Store Image complete");
                Assert.Equal("IEEE Address: 0x1A2B3C4D Dongle", shownAddress);
                Assert.True(program.Button("UpDongleBTN").Enabled);
            });
        }
    }
}
