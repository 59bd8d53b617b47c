using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZOAD
{
	/// <summary>
	/// Modal window shown while an image is sent. MainForm fills the labels and the progress bar; Abort
	/// ends the window with DialogResult.Abort, and MainForm then aborts the transfer.
	/// </summary>
	public class UpgradeProgressForm : System.Windows.Forms.Form
	{
        public System.Windows.Forms.Label IEEEAddressLBL;
        public System.Windows.Forms.Label NetworkAddressLBL;
        public System.Windows.Forms.ProgressBar UpgradeStatusPB;
        private System.Windows.Forms.Button AbortBTN;

        public UpgradeProgressForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.IEEEAddressLBL = new System.Windows.Forms.Label();
            this.NetworkAddressLBL = new System.Windows.Forms.Label();
            this.UpgradeStatusPB = new System.Windows.Forms.ProgressBar();
            this.AbortBTN = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // IEEEAddressLBL
            // 
            this.IEEEAddressLBL.Location = new System.Drawing.Point(16, 16);
            this.IEEEAddressLBL.Name = "IEEEAddressLBL";
            this.IEEEAddressLBL.Size = new System.Drawing.Size(264, 20);
            // 
            // NetworkAddressLBL
            // 
            this.NetworkAddressLBL.Location = new System.Drawing.Point(16, 40);
            this.NetworkAddressLBL.Name = "NetworkAddressLBL";
            this.NetworkAddressLBL.Size = new System.Drawing.Size(264, 20);
            // 
            // UpgradeStatusPB
            // 
            this.UpgradeStatusPB.Location = new System.Drawing.Point(16, 68);
            this.UpgradeStatusPB.Maximum = 100;
            this.UpgradeStatusPB.Minimum = 0;
            this.UpgradeStatusPB.Name = "UpgradeStatusPB";
            this.UpgradeStatusPB.Size = new System.Drawing.Size(264, 20);
            // 
            // AbortBTN
            // 
            this.AbortBTN.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.AbortBTN.Location = new System.Drawing.Point(104, 100);
            this.AbortBTN.Name = "AbortBTN";
            this.AbortBTN.Size = new System.Drawing.Size(88, 24);
            this.AbortBTN.Text = "Abort";
            // 
            // UpgradeProgressForm
            // 
            this.CancelButton = this.AbortBTN;
            this.ClientSize = new System.Drawing.Size(296, 136);
            this.ControlBox = false;
            this.Controls.Add(this.IEEEAddressLBL);
            this.Controls.Add(this.NetworkAddressLBL);
            this.Controls.Add(this.UpgradeStatusPB);
            this.Controls.Add(this.AbortBTN);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UpgradeProgressForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sending Image";
            this.ResumeLayout(false);
        }
	}
}
