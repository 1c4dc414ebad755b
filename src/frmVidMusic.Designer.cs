namespace NMJToolbox2
{
    partial class frmVidMusic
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVidMusic));
            this.cbVideo = new System.Windows.Forms.CheckBox();
            this.cbMusic = new System.Windows.Forms.CheckBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbVideo
            // 
            this.cbVideo.Location = new System.Drawing.Point(16, 14);
            this.cbVideo.Name = "cbVideo";
            this.cbVideo.Size = new System.Drawing.Size(220, 22);
            this.cbVideo.Text = "Rebuild the video index";
            this.cbVideo.Checked = true;
            // 
            // cbMusic
            // 
            this.cbMusic.Location = new System.Drawing.Point(16, 42);
            this.cbMusic.Name = "cbMusic";
            this.cbMusic.Size = new System.Drawing.Size(220, 22);
            this.cbMusic.Text = "Rebuild the music index";
            this.cbMusic.Checked = true;
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(70, 78);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(80, 26);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(158, 78);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 26);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmVidMusic
            // 
            this.ClientSize = new System.Drawing.Size(252, 116);
            this.Controls.Add(this.cbVideo);
            this.Controls.Add(this.cbMusic);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.Name = "frmVidMusic";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox cbVideo;
        private System.Windows.Forms.CheckBox cbMusic;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
