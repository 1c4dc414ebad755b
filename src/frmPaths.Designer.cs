namespace NMJToolbox2
{
    partial class frmPaths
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPaths));
            this.dgPaths = new System.Windows.Forms.DataGridView();
            this.Path_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PCH_PATH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WINDOWS_PATH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BROWSE = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colMovie = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colTV = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colHomeVideo = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colAudio = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPhoto = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPlaylist = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btRemovePath = new System.Windows.Forms.Button();
            this.btMultiShare = new System.Windows.Forms.Button();
            this.cboMediaLocation = new System.Windows.Forms.ComboBox();
            this.cboMediaDBLocation = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dgPaths)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgPaths
            // 
            resources.ApplyResources(this.dgPaths, "dgPaths");
            this.dgPaths.AllowUserToAddRows = false;
            this.dgPaths.AllowUserToDeleteRows = false;
            this.dgPaths.AllowUserToResizeRows = false;
            this.dgPaths.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgPaths.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Path_ID,
            this.PCH_PATH,
            this.WINDOWS_PATH,
            this.BROWSE,
            this.colMovie,
            this.colTV,
            this.colHomeVideo,
            this.colAudio,
            this.colPhoto,
            this.colPlaylist});
            this.dgPaths.Name = "dgPaths";
            this.dgPaths.RowHeadersVisible = false;
            this.dgPaths.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgPaths_CellClick);
            this.dgPaths.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgPaths_CellEndEdit);
            // 
            // Path_ID
            // 
            this.Path_ID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.Path_ID, "Path_ID");
            this.Path_ID.Name = "Path_ID";
            this.Path_ID.ReadOnly = true;
            this.Path_ID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Path_ID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PCH_PATH
            // 
            resources.ApplyResources(this.PCH_PATH, "PCH_PATH");
            this.PCH_PATH.Name = "PCH_PATH";
            this.PCH_PATH.ReadOnly = true;
            this.PCH_PATH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // WINDOWS_PATH
            // 
            this.WINDOWS_PATH.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.WINDOWS_PATH, "WINDOWS_PATH");
            this.WINDOWS_PATH.Name = "WINDOWS_PATH";
            this.WINDOWS_PATH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // BROWSE
            // 
            this.BROWSE.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            resources.ApplyResources(this.BROWSE, "BROWSE");
            this.BROWSE.Name = "BROWSE";
            this.BROWSE.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colMovie
            // 
            resources.ApplyResources(this.colMovie, "colMovie");
            this.colMovie.Name = "colMovie";
            // 
            // colTV
            // 
            resources.ApplyResources(this.colTV, "colTV");
            this.colTV.Name = "colTV";
            // 
            // colHomeVideo
            // 
            resources.ApplyResources(this.colHomeVideo, "colHomeVideo");
            this.colHomeVideo.Name = "colHomeVideo";
            // 
            // colAudio
            // 
            resources.ApplyResources(this.colAudio, "colAudio");
            this.colAudio.Name = "colAudio";
            // 
            // colPhoto
            // 
            resources.ApplyResources(this.colPhoto, "colPhoto");
            this.colPhoto.Name = "colPhoto";
            // 
            // colPlaylist
            // 
            resources.ApplyResources(this.colPlaylist, "colPlaylist");
            this.colPlaylist.Name = "colPlaylist";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btRemovePath);
            this.groupBox1.Controls.Add(this.btMultiShare);
            this.groupBox1.Controls.Add(this.cboMediaLocation);
            this.groupBox1.Controls.Add(this.cboMediaDBLocation);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dgPaths);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btRemovePath
            // 
            resources.ApplyResources(this.btRemovePath, "btRemovePath");
            this.btRemovePath.Name = "btRemovePath";
            this.btRemovePath.UseVisualStyleBackColor = true;
            this.btRemovePath.Click += new System.EventHandler(this.btRemovePath_Click);
            // 
            // btMultiShare
            // 
            resources.ApplyResources(this.btMultiShare, "btMultiShare");
            this.btMultiShare.Name = "btMultiShare";
            this.btMultiShare.UseVisualStyleBackColor = true;
            this.btMultiShare.Click += new System.EventHandler(this.btMultiShare_Click);
            // 
            // cboMediaLocation
            // 
            resources.ApplyResources(this.cboMediaLocation, "cboMediaLocation");
            this.cboMediaLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMediaLocation.FormattingEnabled = true;
            this.cboMediaLocation.Items.AddRange(new object[] {
            resources.GetString("cboMediaLocation.Items"),
            resources.GetString("cboMediaLocation.Items1")});
            this.cboMediaLocation.Name = "cboMediaLocation";
            this.cboMediaLocation.SelectedIndexChanged += new System.EventHandler(this.cboMediaLocation_SelectedIndexChanged);
            // 
            // cboMediaDBLocation
            // 
            resources.ApplyResources(this.cboMediaDBLocation, "cboMediaDBLocation");
            this.cboMediaDBLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMediaDBLocation.FormattingEnabled = true;
            this.cboMediaDBLocation.Items.AddRange(new object[] {
            resources.GetString("cboMediaDBLocation.Items"),
            resources.GetString("cboMediaDBLocation.Items1")});
            this.cboMediaDBLocation.Name = "cboMediaDBLocation";
            this.cboMediaDBLocation.SelectedIndexChanged += new System.EventHandler(this.cboMediaDBLocation_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // folderBrowserDialog1
            // 
            resources.ApplyResources(this.folderBrowserDialog1, "folderBrowserDialog1");
            // 
            // frmPaths
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmPaths";
            this.Shown += new System.EventHandler(this.frmPaths_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgPaths)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgPaths;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox cboMediaLocation;
        private System.Windows.Forms.ComboBox cboMediaDBLocation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btMultiShare;
        private System.Windows.Forms.Button btRemovePath;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Path_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn PCH_PATH;
        private System.Windows.Forms.DataGridViewTextBoxColumn WINDOWS_PATH;
        private System.Windows.Forms.DataGridViewButtonColumn BROWSE;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colMovie;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colTV;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colHomeVideo;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colAudio;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPhoto;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPlaylist;
    }
}
