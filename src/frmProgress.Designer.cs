namespace NMJToolbox2
{
    partial class frmProgress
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProgress));
            this.lbHeading = new System.Windows.Forms.Label();
            this.lbDetail = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbHeading
            // 
            resources.ApplyResources(this.lbHeading, "lbHeading");
            this.lbHeading.AutoEllipsis = true;
            this.lbHeading.Name = "lbHeading";
            // 
            // lbDetail
            // 
            resources.ApplyResources(this.lbDetail, "lbDetail");
            this.lbDetail.AutoEllipsis = true;
            this.lbDetail.Name = "lbDetail";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // btCancel
            // 
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmProgress
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lbDetail);
            this.Controls.Add(this.lbHeading);
            this.Name = "frmProgress";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbHeading;
        private System.Windows.Forms.Label lbDetail;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btCancel;
    }
}
