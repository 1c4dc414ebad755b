namespace NMJToolbox2
{
    partial class frmSelectShowImages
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectShowImages));
            this.lbPostersTitle = new System.Windows.Forms.Label();
            this.lbPosters = new System.Windows.Forms.ListBox();
            this.lbPoster = new System.Windows.Forms.Label();
            this.lbThumbsTitle = new System.Windows.Forms.Label();
            this.lbThumbs = new System.Windows.Forms.ListBox();
            this.lbThumb = new System.Windows.Forms.Label();
            this.lbWallsTitle = new System.Windows.Forms.Label();
            this.lbWalls = new System.Windows.Forms.ListBox();
            this.lbWall = new System.Windows.Forms.Label();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbPostersTitle
            // 
            this.lbPostersTitle.Location = new System.Drawing.Point(12, 8);
            this.lbPostersTitle.Name = "lbPostersTitle";
            this.lbPostersTitle.Size = new System.Drawing.Size(400, 18);
            this.lbPostersTitle.Text = "Posters:";
            // 
            // lbPosters
            // 
            this.lbPosters.Location = new System.Drawing.Point(12, 28);
            this.lbPosters.Name = "lbPosters";
            this.lbPosters.Size = new System.Drawing.Size(400, 100);
            this.lbPosters.HorizontalScrollbar = true;
            this.lbPosters.IntegralHeight = false;
            this.lbPosters.SelectedIndexChanged += new System.EventHandler(this.lbPosters_SelectedIndexChanged);
            // 
            // lbPoster
            // 
            this.lbPoster.Location = new System.Drawing.Point(12, 130);
            this.lbPoster.Name = "lbPoster";
            this.lbPoster.Size = new System.Drawing.Size(400, 18);
            this.lbPoster.Text = "";
            this.lbPoster.AutoEllipsis = true;
            // 
            // lbThumbsTitle
            // 
            this.lbThumbsTitle.Location = new System.Drawing.Point(12, 152);
            this.lbThumbsTitle.Name = "lbThumbsTitle";
            this.lbThumbsTitle.Size = new System.Drawing.Size(400, 18);
            this.lbThumbsTitle.Text = "Thumbnails:";
            // 
            // lbThumbs
            // 
            this.lbThumbs.Location = new System.Drawing.Point(12, 172);
            this.lbThumbs.Name = "lbThumbs";
            this.lbThumbs.Size = new System.Drawing.Size(400, 100);
            this.lbThumbs.HorizontalScrollbar = true;
            this.lbThumbs.IntegralHeight = false;
            this.lbThumbs.SelectedIndexChanged += new System.EventHandler(this.lbThumbs_SelectedIndexChanged);
            // 
            // lbThumb
            // 
            this.lbThumb.Location = new System.Drawing.Point(12, 274);
            this.lbThumb.Name = "lbThumb";
            this.lbThumb.Size = new System.Drawing.Size(400, 18);
            this.lbThumb.Text = "";
            this.lbThumb.AutoEllipsis = true;
            // 
            // lbWallsTitle
            // 
            this.lbWallsTitle.Location = new System.Drawing.Point(12, 296);
            this.lbWallsTitle.Name = "lbWallsTitle";
            this.lbWallsTitle.Size = new System.Drawing.Size(400, 18);
            this.lbWallsTitle.Text = "Wallpapers:";
            // 
            // lbWalls
            // 
            this.lbWalls.Location = new System.Drawing.Point(12, 316);
            this.lbWalls.Name = "lbWalls";
            this.lbWalls.Size = new System.Drawing.Size(400, 80);
            this.lbWalls.HorizontalScrollbar = true;
            this.lbWalls.IntegralHeight = false;
            this.lbWalls.SelectedIndexChanged += new System.EventHandler(this.lbWalls_SelectedIndexChanged);
            // 
            // lbWall
            // 
            this.lbWall.Location = new System.Drawing.Point(12, 398);
            this.lbWall.Name = "lbWall";
            this.lbWall.Size = new System.Drawing.Size(400, 18);
            this.lbWall.Text = "";
            this.lbWall.AutoEllipsis = true;
            // 
            // pbPreview
            // 
            this.pbPreview.Location = new System.Drawing.Point(424, 28);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(264, 362);
            this.pbPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(520, 402);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(80, 26);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(608, 402);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 26);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmSelectShowImages
            // 
            this.ClientSize = new System.Drawing.Size(700, 440);
            this.Controls.Add(this.lbPostersTitle);
            this.Controls.Add(this.lbPosters);
            this.Controls.Add(this.lbPoster);
            this.Controls.Add(this.lbThumbsTitle);
            this.Controls.Add(this.lbThumbs);
            this.Controls.Add(this.lbThumb);
            this.Controls.Add(this.lbWallsTitle);
            this.Controls.Add(this.lbWalls);
            this.Controls.Add(this.lbWall);
            this.Controls.Add(this.pbPreview);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.Shown += new System.EventHandler(this.frmSelectShowImages_Shown);
            this.Name = "frmSelectShowImages";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbPostersTitle;
        private System.Windows.Forms.ListBox lbPosters;
        private System.Windows.Forms.Label lbPoster;
        private System.Windows.Forms.Label lbThumbsTitle;
        private System.Windows.Forms.ListBox lbThumbs;
        private System.Windows.Forms.Label lbThumb;
        private System.Windows.Forms.Label lbWallsTitle;
        private System.Windows.Forms.ListBox lbWalls;
        private System.Windows.Forms.Label lbWall;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
