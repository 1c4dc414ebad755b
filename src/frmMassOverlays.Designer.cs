namespace NMJToolbox2
{
    partial class frmMassOverlays
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMassOverlays));
            this.lbInfo = new System.Windows.Forms.Label();
            this.cbResolution = new System.Windows.Forms.CheckBox();
            this.cbRating = new System.Windows.Forms.CheckBox();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btApply = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbInfo
            // 
            this.lbInfo.Location = new System.Drawing.Point(12, 8);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(316, 32);
            this.lbInfo.Text = "Add these overlays to the poster and thumbnail of every title listed:";
            // 
            // cbResolution
            // 
            this.cbResolution.Location = new System.Drawing.Point(12, 44);
            this.cbResolution.Name = "cbResolution";
            this.cbResolution.Size = new System.Drawing.Size(300, 22);
            this.cbResolution.Text = "Resolution overlay";
            this.cbResolution.Checked = true;
            // 
            // cbRating
            // 
            this.cbRating.Location = new System.Drawing.Point(12, 70);
            this.cbRating.Name = "cbRating";
            this.cbRating.Size = new System.Drawing.Size(300, 22);
            this.cbRating.Text = "Rating overlay";
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(12, 100);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(316, 18);
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(12, 136);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(140, 18);
            this.lbStatus.Text = "";
            // 
            // btApply
            // 
            this.btApply.Location = new System.Drawing.Point(160, 132);
            this.btApply.Name = "btApply";
            this.btApply.Size = new System.Drawing.Size(80, 26);
            this.btApply.Text = "Apply";
            this.btApply.UseVisualStyleBackColor = true;
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(248, 132);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(80, 26);
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // frmMassOverlays
            // 
            this.ClientSize = new System.Drawing.Size(340, 170);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.cbResolution);
            this.Controls.Add(this.cbRating);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btApply);
            this.Controls.Add(this.btClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.CancelButton = this.btClose;
            this.Name = "frmMassOverlays";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.CheckBox cbResolution;
        private System.Windows.Forms.CheckBox cbRating;
        private System.Windows.Forms.ProgressBar pbProgress;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btApply;
        private System.Windows.Forms.Button btClose;
    }
}
