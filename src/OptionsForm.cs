using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZOAD
{
	/// <summary>
	/// Modal dialog for the run's Options: a check box for each channel from 11 to 26 that a network scan
	/// listens on. OK stores the checked channels in the Options; Cancel changes nothing.
	/// </summary>
	public class OptionsForm : System.Windows.Forms.Form
	{
        private const int FirstChannel = 11;
        private const int LastChannel = 26;

        private Options fOptions;
        private System.Windows.Forms.GroupBox ChannelsGB;
        private System.Windows.Forms.CheckBox[] ChannelCBs = new System.Windows.Forms.CheckBox[LastChannel - FirstChannel + 1];
        private System.Windows.Forms.Button OkBTN;
        private System.Windows.Forms.Button CancelBTN;

        public OptionsForm(TI.ZAppLib.ZApp zapp, Options options)
        {
            fOptions = options;
            InitializeComponent();

            // Bit n of the mask is channel n.
            for (int i = 0; i < ChannelCBs.Length; i++)
            {
                ChannelCBs[i].Checked = (options.NetworkScanChannels & (1 << (FirstChannel + i))) != 0;
            }
        }

        private void InitializeComponent()
        {
            this.ChannelsGB = new System.Windows.Forms.GroupBox();
            this.OkBTN = new System.Windows.Forms.Button();
            this.CancelBTN = new System.Windows.Forms.Button();
            this.ChannelsGB.SuspendLayout();
            this.SuspendLayout();
            // 
            // ChannelsGB
            // 
            for (int i = 0; i < ChannelCBs.Length; i++)
            {
                this.ChannelCBs[i] = new System.Windows.Forms.CheckBox();
                this.ChannelCBs[i].Location = new System.Drawing.Point(16 + (i % 4) * 64, 24 + (i / 4) * 24);
                this.ChannelCBs[i].Name = "Channel" + (FirstChannel + i) + "CB";
                this.ChannelCBs[i].Size = new System.Drawing.Size(56, 20);
                this.ChannelCBs[i].Text = (FirstChannel + i).ToString();
                this.ChannelsGB.Controls.Add(this.ChannelCBs[i]);
            }
            this.ChannelsGB.Location = new System.Drawing.Point(12, 12);
            this.ChannelsGB.Name = "ChannelsGB";
            this.ChannelsGB.Size = new System.Drawing.Size(272, 124);
            this.ChannelsGB.Text = "Network scan channels";
            // 
            // OkBTN
            // 
            this.OkBTN.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBTN.Location = new System.Drawing.Point(108, 148);
            this.OkBTN.Name = "OkBTN";
            this.OkBTN.Size = new System.Drawing.Size(80, 24);
            this.OkBTN.Text = "OK";
            this.OkBTN.Click += new System.EventHandler(this.OkBTN_Click);
            // 
            // CancelBTN
            // 
            this.CancelBTN.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBTN.Location = new System.Drawing.Point(200, 148);
            this.CancelBTN.Name = "CancelBTN";
            this.CancelBTN.Size = new System.Drawing.Size(80, 24);
            this.CancelBTN.Text = "Cancel";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.OkBTN;
            this.CancelButton = this.CancelBTN;
            this.ClientSize = new System.Drawing.Size(296, 184);
            this.Controls.Add(this.ChannelsGB);
            this.Controls.Add(this.OkBTN);
            this.Controls.Add(this.CancelBTN);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.ChannelsGB.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void OkBTN_Click(object sender, System.EventArgs e)
        {
            int channels = 0;
            for (int i = 0; i < ChannelCBs.Length; i++)
            {
                if (ChannelCBs[i].Checked)
                {
                    channels |= 1 << (FirstChannel + i);
                }
            }
            fOptions.NetworkScanChannels = channels;
        }
	}
}
