using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZOAD
{
	/// <summary>
	/// Modal window shown while MainForm scans for networks. MainForm's timerScan writes TimerLBL, and
	/// the scan's completion handler closes the window.
	/// </summary>
	public class NetworkScanForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label MessageLBL;
        public System.Windows.Forms.Label TimerLBL;

        public NetworkScanForm() : this("Scanning for networks...")
        {
        }

        protected NetworkScanForm(string message)
        {
            InitializeComponent();
            MessageLBL.Text = message;
        }

        private void InitializeComponent()
        {
            this.MessageLBL = new System.Windows.Forms.Label();
            this.TimerLBL = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // MessageLBL
            // 
            this.MessageLBL.Location = new System.Drawing.Point(16, 16);
            this.MessageLBL.Name = "MessageLBL";
            this.MessageLBL.Size = new System.Drawing.Size(208, 20);
            // 
            // TimerLBL
            // 
            this.TimerLBL.Location = new System.Drawing.Point(16, 40);
            this.TimerLBL.Name = "TimerLBL";
            this.TimerLBL.Size = new System.Drawing.Size(208, 20);
            // 
            // NetworkScanForm
            // 
            this.ClientSize = new System.Drawing.Size(240, 72);
            this.ControlBox = false;
            this.Controls.Add(this.MessageLBL);
            this.Controls.Add(this.TimerLBL);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NetworkScanForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Z.O.A.D.";
            this.ResumeLayout(false);
        }
	}
}
