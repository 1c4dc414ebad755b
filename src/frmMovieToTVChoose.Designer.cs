namespace NMJToolbox2
{
    partial class frmMovieToTVChoose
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMovieToTVChoose));
            this.lbInfo = new System.Windows.Forms.Label();
            this.lbSeries = new System.Windows.Forms.Label();
            this.cboSeries = new System.Windows.Forms.ComboBox();
            this.lbSeason = new System.Windows.Forms.Label();
            this.cboSeason = new System.Windows.Forms.ComboBox();
            this.lbSeasonNo = new System.Windows.Forms.Label();
            this.tbSeasonNo = new System.Windows.Forms.TextBox();
            this.lbEpisodeNo = new System.Windows.Forms.Label();
            this.tbEpisodeNo = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbInfo
            // 
            this.lbInfo.Location = new System.Drawing.Point(12, 8);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(376, 34);
            this.lbInfo.Text = "";
            // 
            // lbSeries
            // 
            this.lbSeries.Location = new System.Drawing.Point(12, 53);
            this.lbSeries.Name = "lbSeries";
            this.lbSeries.Size = new System.Drawing.Size(110, 18);
            this.lbSeries.Text = "Series:";
            // 
            // cboSeries
            // 
            this.cboSeries.Location = new System.Drawing.Point(126, 50);
            this.cboSeries.Name = "cboSeries";
            this.cboSeries.Size = new System.Drawing.Size(262, 21);
            this.cboSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSeries.SelectedIndexChanged += new System.EventHandler(this.cboSeries_SelectedIndexChanged);
            // 
            // lbSeason
            // 
            this.lbSeason.Location = new System.Drawing.Point(12, 83);
            this.lbSeason.Name = "lbSeason";
            this.lbSeason.Size = new System.Drawing.Size(110, 18);
            this.lbSeason.Text = "Season:";
            // 
            // cboSeason
            // 
            this.cboSeason.Location = new System.Drawing.Point(126, 80);
            this.cboSeason.Name = "cboSeason";
            this.cboSeason.Size = new System.Drawing.Size(262, 21);
            this.cboSeason.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSeason.SelectedIndexChanged += new System.EventHandler(this.cboSeason_SelectedIndexChanged);
            // 
            // lbSeasonNo
            // 
            this.lbSeasonNo.Location = new System.Drawing.Point(12, 113);
            this.lbSeasonNo.Name = "lbSeasonNo";
            this.lbSeasonNo.Size = new System.Drawing.Size(110, 18);
            this.lbSeasonNo.Text = "Season number:";
            // 
            // tbSeasonNo
            // 
            this.tbSeasonNo.Location = new System.Drawing.Point(126, 110);
            this.tbSeasonNo.Name = "tbSeasonNo";
            this.tbSeasonNo.Size = new System.Drawing.Size(60, 20);
            this.tbSeasonNo.Text = "";
            // 
            // lbEpisodeNo
            // 
            this.lbEpisodeNo.Location = new System.Drawing.Point(12, 143);
            this.lbEpisodeNo.Name = "lbEpisodeNo";
            this.lbEpisodeNo.Size = new System.Drawing.Size(110, 18);
            this.lbEpisodeNo.Text = "Episode number:";
            // 
            // tbEpisodeNo
            // 
            this.tbEpisodeNo.Location = new System.Drawing.Point(126, 140);
            this.tbEpisodeNo.Name = "tbEpisodeNo";
            this.tbEpisodeNo.Size = new System.Drawing.Size(60, 20);
            this.tbEpisodeNo.Text = "";
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(220, 190);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(80, 26);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(308, 190);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 26);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmMovieToTVChoose
            // 
            this.ClientSize = new System.Drawing.Size(400, 230);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.lbSeries);
            this.Controls.Add(this.cboSeries);
            this.Controls.Add(this.lbSeason);
            this.Controls.Add(this.cboSeason);
            this.Controls.Add(this.lbSeasonNo);
            this.Controls.Add(this.tbSeasonNo);
            this.Controls.Add(this.lbEpisodeNo);
            this.Controls.Add(this.tbEpisodeNo);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.Load += new System.EventHandler(this.frmMovieToTVChoose_Load);
            this.Name = "frmMovieToTVChoose";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.Label lbSeries;
        private System.Windows.Forms.ComboBox cboSeries;
        private System.Windows.Forms.Label lbSeason;
        private System.Windows.Forms.ComboBox cboSeason;
        private System.Windows.Forms.Label lbSeasonNo;
        private System.Windows.Forms.TextBox tbSeasonNo;
        private System.Windows.Forms.Label lbEpisodeNo;
        private System.Windows.Forms.TextBox tbEpisodeNo;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
