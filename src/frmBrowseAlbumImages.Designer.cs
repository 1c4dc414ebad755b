namespace NMJToolbox2
{
    partial class frmBrowseAlbumImages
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBrowseAlbumImages));
            this.ilImages = new System.Windows.Forms.ImageList();
            this.lvImages = new System.Windows.Forms.ListView();
            this.lbPoster = new System.Windows.Forms.Label();
            this.pbPoster = new System.Windows.Forms.PictureBox();
            this.btPoster = new System.Windows.Forms.Button();
            this.lbThumb = new System.Windows.Forms.Label();
            this.pbThumb = new System.Windows.Forms.PictureBox();
            this.btThumb = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ilImages
            // 
            this.ilImages.ImageSize = new System.Drawing.Size(96, 96);
            this.ilImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            // 
            // lvImages
            // 
            this.lvImages.Location = new System.Drawing.Point(12, 12);
            this.lvImages.Name = "lvImages";
            this.lvImages.Size = new System.Drawing.Size(440, 376);
            this.lvImages.LargeImageList = this.ilImages;
            this.lvImages.MultiSelect = false;
            this.lvImages.HideSelection = false;
            // 
            // lbPoster
            // 
            this.lbPoster.Location = new System.Drawing.Point(464, 12);
            this.lbPoster.Name = "lbPoster";
            this.lbPoster.Size = new System.Drawing.Size(144, 18);
            this.lbPoster.Text = "Poster:";
            // 
            // pbPoster
            // 
            this.pbPoster.Location = new System.Drawing.Point(464, 32);
            this.pbPoster.Name = "pbPoster";
            this.pbPoster.Size = new System.Drawing.Size(144, 110);
            this.pbPoster.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPoster.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // btPoster
            // 
            this.btPoster.Location = new System.Drawing.Point(464, 146);
            this.btPoster.Name = "btPoster";
            this.btPoster.Size = new System.Drawing.Size(144, 26);
            this.btPoster.Text = "Use as poster";
            this.btPoster.UseVisualStyleBackColor = true;
            this.btPoster.Click += new System.EventHandler(this.btPoster_Click);
            // 
            // lbThumb
            // 
            this.lbThumb.Location = new System.Drawing.Point(464, 184);
            this.lbThumb.Name = "lbThumb";
            this.lbThumb.Size = new System.Drawing.Size(144, 18);
            this.lbThumb.Text = "Thumbnail:";
            // 
            // pbThumb
            // 
            this.pbThumb.Location = new System.Drawing.Point(464, 204);
            this.pbThumb.Name = "pbThumb";
            this.pbThumb.Size = new System.Drawing.Size(144, 110);
            this.pbThumb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbThumb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // btThumb
            // 
            this.btThumb.Location = new System.Drawing.Point(464, 318);
            this.btThumb.Name = "btThumb";
            this.btThumb.Size = new System.Drawing.Size(144, 26);
            this.btThumb.Text = "Use as thumbnail";
            this.btThumb.UseVisualStyleBackColor = true;
            this.btThumb.Click += new System.EventHandler(this.btThumb_Click);
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(528, 362);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(80, 26);
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // frmBrowseAlbumImages
            // 
            this.ClientSize = new System.Drawing.Size(620, 400);
            this.Controls.Add(this.lvImages);
            this.Controls.Add(this.lbPoster);
            this.Controls.Add(this.pbPoster);
            this.Controls.Add(this.btPoster);
            this.Controls.Add(this.lbThumb);
            this.Controls.Add(this.pbThumb);
            this.Controls.Add(this.btThumb);
            this.Controls.Add(this.btClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.CancelButton = this.btClose;
            this.Shown += new System.EventHandler(this.frmBrowseAlbumImages_Shown);
            this.Name = "frmBrowseAlbumImages";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ImageList ilImages;
        private System.Windows.Forms.ListView lvImages;
        private System.Windows.Forms.Label lbPoster;
        private System.Windows.Forms.PictureBox pbPoster;
        private System.Windows.Forms.Button btPoster;
        private System.Windows.Forms.Label lbThumb;
        private System.Windows.Forms.PictureBox pbThumb;
        private System.Windows.Forms.Button btThumb;
        private System.Windows.Forms.Button btClose;
    }
}
