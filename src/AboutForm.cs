using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZOAD
{
	/// <summary>
	/// Modal dialog with the program's name and its assembly's version.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label NameLBL;
        private System.Windows.Forms.Label VersionLBL;
        private System.Windows.Forms.Button OkBTN;

        public AboutForm()
        {
            InitializeComponent();
            VersionLBL.Text = "Version " + typeof(AboutForm).Assembly.GetName().Version;
        }

        private void InitializeComponent()
        {
            this.NameLBL = new System.Windows.Forms.Label();
            this.VersionLBL = new System.Windows.Forms.Label();
            this.OkBTN = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // NameLBL
            // 
            this.NameLBL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.NameLBL.Location = new System.Drawing.Point(16, 16);
            this.NameLBL.Name = "NameLBL";
            this.NameLBL.Size = new System.Drawing.Size(256, 40);
            this.NameLBL.Text = "Z.O.A.D.\nZ-Stack Over-the-Air Download";
            // 
            // VersionLBL
            // 
            this.VersionLBL.Location = new System.Drawing.Point(16, 60);
            this.VersionLBL.Name = "VersionLBL";
            this.VersionLBL.Size = new System.Drawing.Size(256, 20);
            // 
            // OkBTN
            // 
            this.OkBTN.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBTN.Location = new System.Drawing.Point(100, 92);
            this.OkBTN.Name = "OkBTN";
            this.OkBTN.Size = new System.Drawing.Size(88, 24);
            this.OkBTN.Text = "OK";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.OkBTN;
            this.CancelButton = this.OkBTN;
            this.ClientSize = new System.Drawing.Size(288, 128);
            this.Controls.Add(this.NameLBL);
            this.Controls.Add(this.VersionLBL);
            this.Controls.Add(this.OkBTN);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About Z.O.A.D.";
            this.ResumeLayout(false);
        }
	}
}
