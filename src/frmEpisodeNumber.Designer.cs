namespace NMJToolbox2
{
    partial class frmEpisodeNumber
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEpisodeNumber));
            this.lbFile = new System.Windows.Forms.Label();
            this.lbTitleType = new System.Windows.Forms.Label();
            this.lbSeason = new System.Windows.Forms.Label();
            this.tbSeason = new System.Windows.Forms.TextBox();
            this.lbEpisode = new System.Windows.Forms.Label();
            this.tbEpisode = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbFile
            // 
            this.lbFile.Location = new System.Drawing.Point(12, 10);
            this.lbFile.Name = "lbFile";
            this.lbFile.Size = new System.Drawing.Size(316, 34);
            this.lbFile.Text = "";
            // 
            // lbTitleType
            // 
            this.lbTitleType.Location = new System.Drawing.Point(12, 48);
            this.lbTitleType.Name = "lbTitleType";
            this.lbTitleType.Size = new System.Drawing.Size(316, 18);
            this.lbTitleType.Text = "Season/Episode";
            // 
            // lbSeason
            // 
            this.lbSeason.Location = new System.Drawing.Point(12, 76);
            this.lbSeason.Name = "lbSeason";
            this.lbSeason.Size = new System.Drawing.Size(60, 18);
            this.lbSeason.Text = "Season:";
            // 
            // tbSeason
            // 
            this.tbSeason.Location = new System.Drawing.Point(76, 73);
            this.tbSeason.Name = "tbSeason";
            this.tbSeason.Size = new System.Drawing.Size(60, 20);
            this.tbSeason.Text = "";
            // 
            // lbEpisode
            // 
            this.lbEpisode.Location = new System.Drawing.Point(156, 76);
            this.lbEpisode.Name = "lbEpisode";
            this.lbEpisode.Size = new System.Drawing.Size(64, 18);
            this.lbEpisode.Text = "Episode:";
            // 
            // tbEpisode
            // 
            this.tbEpisode.Location = new System.Drawing.Point(224, 73);
            this.tbEpisode.Name = "tbEpisode";
            this.tbEpisode.Size = new System.Drawing.Size(60, 20);
            this.tbEpisode.Text = "";
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(248, 112);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(80, 26);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // frmEpisodeNumber
            // 
            this.ClientSize = new System.Drawing.Size(340, 150);
            this.Controls.Add(this.lbFile);
            this.Controls.Add(this.lbTitleType);
            this.Controls.Add(this.lbSeason);
            this.Controls.Add(this.tbSeason);
            this.Controls.Add(this.lbEpisode);
            this.Controls.Add(this.tbEpisode);
            this.Controls.Add(this.btOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = this.btOK;
            this.Load += new System.EventHandler(this.frmEpisodeNumber_Load);
            this.Name = "frmEpisodeNumber";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbFile;
        private System.Windows.Forms.Label lbTitleType;
        private System.Windows.Forms.Label lbSeason;
        private System.Windows.Forms.TextBox tbSeason;
        private System.Windows.Forms.Label lbEpisode;
        private System.Windows.Forms.TextBox tbEpisode;
        private System.Windows.Forms.Button btOK;
    }
}
