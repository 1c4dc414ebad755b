namespace NMJToolbox2
{
    partial class frmEditGenreKeywords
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditGenreKeywords));
            this.gbSelection = new System.Windows.Forms.GroupBox();
            this.cboSelection = new System.Windows.Forms.ComboBox();
            this.gbExisting = new System.Windows.Forms.GroupBox();
            this.lbExisting = new System.Windows.Forms.ListBox();
            this.btExit = new System.Windows.Forms.Button();
            this.btAdd = new System.Windows.Forms.Button();
            this.btRemove = new System.Windows.Forms.Button();
            this.chkAlbumUpdateTracks = new System.Windows.Forms.CheckBox();
            this.gbSelection.SuspendLayout();
            this.gbExisting.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSelection
            // 
            resources.ApplyResources(this.gbSelection, "gbSelection");
            this.gbSelection.Controls.Add(this.cboSelection);
            this.gbSelection.Name = "gbSelection";
            this.gbSelection.TabStop = false;
            // 
            // cboSelection
            // 
            resources.ApplyResources(this.cboSelection, "cboSelection");
            this.cboSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cboSelection.FormattingEnabled = true;
            this.cboSelection.Name = "cboSelection";
            // 
            // gbExisting
            // 
            resources.ApplyResources(this.gbExisting, "gbExisting");
            this.gbExisting.Controls.Add(this.lbExisting);
            this.gbExisting.Name = "gbExisting";
            this.gbExisting.TabStop = false;
            // 
            // lbExisting
            // 
            resources.ApplyResources(this.lbExisting, "lbExisting");
            this.lbExisting.FormattingEnabled = true;
            this.lbExisting.Name = "lbExisting";
            // 
            // btExit
            // 
            resources.ApplyResources(this.btExit, "btExit");
            this.btExit.Name = "btExit";
            this.btExit.UseVisualStyleBackColor = true;
            this.btExit.Click += new System.EventHandler(this.btExit_Click);
            // 
            // btAdd
            // 
            resources.ApplyResources(this.btAdd, "btAdd");
            this.btAdd.Name = "btAdd";
            this.btAdd.UseVisualStyleBackColor = true;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btRemove
            // 
            resources.ApplyResources(this.btRemove, "btRemove");
            this.btRemove.Name = "btRemove";
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // chkAlbumUpdateTracks
            // 
            resources.ApplyResources(this.chkAlbumUpdateTracks, "chkAlbumUpdateTracks");
            this.chkAlbumUpdateTracks.Checked = true;
            this.chkAlbumUpdateTracks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAlbumUpdateTracks.Name = "chkAlbumUpdateTracks";
            this.chkAlbumUpdateTracks.UseVisualStyleBackColor = true;
            this.chkAlbumUpdateTracks.CheckedChanged += new System.EventHandler(this.chkAlbumUpdateTracks_CheckedChanged);
            // 
            // frmEditGenreKeywords
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkAlbumUpdateTracks);
            this.Controls.Add(this.btRemove);
            this.Controls.Add(this.btAdd);
            this.Controls.Add(this.btExit);
            this.Controls.Add(this.gbExisting);
            this.Controls.Add(this.gbSelection);
            this.Name = "frmEditGenreKeywords";
            this.Shown += new System.EventHandler(this.frmEditGenreKeywords_Shown);
            this.Resize += new System.EventHandler(this.frmEditGenreKeywords_Resize);
            this.gbSelection.ResumeLayout(false);
            this.gbExisting.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox gbSelection;
        private System.Windows.Forms.ComboBox cboSelection;
        private System.Windows.Forms.GroupBox gbExisting;
        private System.Windows.Forms.ListBox lbExisting;
        private System.Windows.Forms.Button btExit;
        private System.Windows.Forms.Button btAdd;
        private System.Windows.Forms.Button btRemove;
        private System.Windows.Forms.CheckBox chkAlbumUpdateTracks;
    }
}
