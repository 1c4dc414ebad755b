namespace NMJToolbox2
{
    partial class frmAddAudio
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddAudio));
            this.lbFolder = new System.Windows.Forms.Label();
            this.tbFolder = new System.Windows.Forms.TextBox();
            this.btBrowse = new System.Windows.Forms.Button();
            this.lvTracks = new System.Windows.Forms.ListView();
            this.lbTitle = new System.Windows.Forms.Label();
            this.tbTitle = new System.Windows.Forms.TextBox();
            this.lbArtist = new System.Windows.Forms.Label();
            this.tbArtist = new System.Windows.Forms.TextBox();
            this.lbGenre = new System.Windows.Forms.Label();
            this.tbGenre = new System.Windows.Forms.TextBox();
            this.pbCover = new System.Windows.Forms.PictureBox();
            this.btAdd = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbFolder
            // 
            this.lbFolder.Location = new System.Drawing.Point(12, 15);
            this.lbFolder.Name = "lbFolder";
            this.lbFolder.Size = new System.Drawing.Size(60, 18);
            this.lbFolder.Text = "Folder:";
            // 
            // tbFolder
            // 
            this.tbFolder.Location = new System.Drawing.Point(76, 12);
            this.tbFolder.Name = "tbFolder";
            this.tbFolder.Size = new System.Drawing.Size(470, 20);
            this.tbFolder.Text = "";
            this.tbFolder.ReadOnly = true;
            // 
            // btBrowse
            // 
            this.btBrowse.Location = new System.Drawing.Point(552, 10);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(36, 24);
            this.btBrowse.Text = "...";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click);
            // 
            // lvTracks
            // 
            this.lvTracks.Location = new System.Drawing.Point(12, 44);
            this.lvTracks.Name = "lvTracks";
            this.lvTracks.Size = new System.Drawing.Size(576, 210);
            this.lvTracks.View = System.Windows.Forms.View.Details;
            this.lvTracks.FullRowSelect = true;
            this.lvTracks.MultiSelect = false;
            this.lvTracks.Columns.Add("File", 260);
            this.lvTracks.Columns.Add("Track", 50);
            this.lvTracks.Columns.Add("Title", 240);
            // 
            // lbTitle
            // 
            this.lbTitle.Location = new System.Drawing.Point(12, 271);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(60, 18);
            this.lbTitle.Text = "Album:";
            // 
            // tbTitle
            // 
            this.tbTitle.Location = new System.Drawing.Point(76, 268);
            this.tbTitle.Name = "tbTitle";
            this.tbTitle.Size = new System.Drawing.Size(330, 20);
            this.tbTitle.Text = "";
            // 
            // lbArtist
            // 
            this.lbArtist.Location = new System.Drawing.Point(12, 301);
            this.lbArtist.Name = "lbArtist";
            this.lbArtist.Size = new System.Drawing.Size(60, 18);
            this.lbArtist.Text = "Artist:";
            // 
            // tbArtist
            // 
            this.tbArtist.Location = new System.Drawing.Point(76, 298);
            this.tbArtist.Name = "tbArtist";
            this.tbArtist.Size = new System.Drawing.Size(330, 20);
            this.tbArtist.Text = "";
            // 
            // lbGenre
            // 
            this.lbGenre.Location = new System.Drawing.Point(12, 331);
            this.lbGenre.Name = "lbGenre";
            this.lbGenre.Size = new System.Drawing.Size(60, 18);
            this.lbGenre.Text = "Genre:";
            // 
            // tbGenre
            // 
            this.tbGenre.Location = new System.Drawing.Point(76, 328);
            this.tbGenre.Name = "tbGenre";
            this.tbGenre.Size = new System.Drawing.Size(330, 20);
            this.tbGenre.Text = "";
            // 
            // pbCover
            // 
            this.pbCover.Location = new System.Drawing.Point(440, 264);
            this.pbCover.Name = "pbCover";
            this.pbCover.Size = new System.Drawing.Size(148, 110);
            this.pbCover.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbCover.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // btAdd
            // 
            this.btAdd.Location = new System.Drawing.Point(420, 384);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new System.Drawing.Size(80, 26);
            this.btAdd.Text = "Add";
            this.btAdd.UseVisualStyleBackColor = true;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(508, 384);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 26);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmAddAudio
            // 
            this.ClientSize = new System.Drawing.Size(600, 420);
            this.Controls.Add(this.lbFolder);
            this.Controls.Add(this.tbFolder);
            this.Controls.Add(this.btBrowse);
            this.Controls.Add(this.lvTracks);
            this.Controls.Add(this.lbTitle);
            this.Controls.Add(this.tbTitle);
            this.Controls.Add(this.lbArtist);
            this.Controls.Add(this.tbArtist);
            this.Controls.Add(this.lbGenre);
            this.Controls.Add(this.tbGenre);
            this.Controls.Add(this.pbCover);
            this.Controls.Add(this.btAdd);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.CancelButton = this.btCancel;
            this.Shown += new System.EventHandler(this.frmAddAudio_Shown);
            this.Name = "frmAddAudio";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbFolder;
        private System.Windows.Forms.TextBox tbFolder;
        private System.Windows.Forms.Button btBrowse;
        private System.Windows.Forms.ListView lvTracks;
        private System.Windows.Forms.Label lbTitle;
        private System.Windows.Forms.TextBox tbTitle;
        private System.Windows.Forms.Label lbArtist;
        private System.Windows.Forms.TextBox tbArtist;
        private System.Windows.Forms.Label lbGenre;
        private System.Windows.Forms.TextBox tbGenre;
        private System.Windows.Forms.PictureBox pbCover;
        private System.Windows.Forms.Button btAdd;
        private System.Windows.Forms.Button btCancel;
    }
}
