namespace NMJToolbox2
{
    partial class frmNFOChoose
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNFOChoose));
            this.cbMovies = new System.Windows.Forms.CheckBox();
            this.cbTV = new System.Windows.Forms.CheckBox();
            this.cbOverwrite = new System.Windows.Forms.CheckBox();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbMovies
            // 
            this.cbMovies.Location = new System.Drawing.Point(16, 12);
            this.cbMovies.Name = "cbMovies";
            this.cbMovies.Size = new System.Drawing.Size(240, 22);
            this.cbMovies.Text = "Movies";
            this.cbMovies.Checked = true;
            // 
            // cbTV
            // 
            this.cbTV.Location = new System.Drawing.Point(16, 38);
            this.cbTV.Name = "cbTV";
            this.cbTV.Size = new System.Drawing.Size(240, 22);
            this.cbTV.Text = "TV shows";
            this.cbTV.Checked = true;
            // 
            // cbOverwrite
            // 
            this.cbOverwrite.Location = new System.Drawing.Point(16, 64);
            this.cbOverwrite.Name = "cbOverwrite";
            this.cbOverwrite.Size = new System.Drawing.Size(240, 22);
            this.cbOverwrite.Text = "Overwrite existing NFO files";
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(176, 90);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(80, 26);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // frmNFOChoose
            // 
            this.ClientSize = new System.Drawing.Size(272, 124);
            this.Controls.Add(this.cbMovies);
            this.Controls.Add(this.cbTV);
            this.Controls.Add(this.cbOverwrite);
            this.Controls.Add(this.btOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = this.btOK;
            this.Name = "frmNFOChoose";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox cbMovies;
        private System.Windows.Forms.CheckBox cbTV;
        private System.Windows.Forms.CheckBox cbOverwrite;
        private System.Windows.Forms.Button btOK;
    }
}
