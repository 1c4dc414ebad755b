namespace NMJToolbox2
{
    partial class frmEditSubtitles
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditSubtitles));
            this.lvSubs = new System.Windows.Forms.ListView();
            this.lbLanguage = new System.Windows.Forms.Label();
            this.tbLanguage = new System.Windows.Forms.TextBox();
            this.lbType = new System.Windows.Forms.Label();
            this.tbType = new System.Windows.Forms.TextBox();
            this.btUpdate = new System.Windows.Forms.Button();
            this.btDelete = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvSubs
            // 
            this.lvSubs.Location = new System.Drawing.Point(12, 12);
            this.lvSubs.Name = "lvSubs";
            this.lvSubs.Size = new System.Drawing.Size(456, 170);
            this.lvSubs.View = System.Windows.Forms.View.Details;
            this.lvSubs.FullRowSelect = true;
            this.lvSubs.MultiSelect = false;
            this.lvSubs.HideSelection = false;
            this.lvSubs.Columns.Add("File", 250);
            this.lvSubs.Columns.Add("Language", 100);
            this.lvSubs.Columns.Add("Type", 80);
            this.lvSubs.SelectedIndexChanged += new System.EventHandler(this.lvSubs_SelectedIndexChanged);
            // 
            // lbLanguage
            // 
            this.lbLanguage.Location = new System.Drawing.Point(12, 195);
            this.lbLanguage.Name = "lbLanguage";
            this.lbLanguage.Size = new System.Drawing.Size(70, 18);
            this.lbLanguage.Text = "Language:";
            // 
            // tbLanguage
            // 
            this.tbLanguage.Location = new System.Drawing.Point(86, 192);
            this.tbLanguage.Name = "tbLanguage";
            this.tbLanguage.Size = new System.Drawing.Size(120, 20);
            this.tbLanguage.Text = "";
            // 
            // lbType
            // 
            this.lbType.Location = new System.Drawing.Point(222, 195);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(44, 18);
            this.lbType.Text = "Type:";
            // 
            // tbType
            // 
            this.tbType.Location = new System.Drawing.Point(270, 192);
            this.tbType.Name = "tbType";
            this.tbType.Size = new System.Drawing.Size(120, 20);
            this.tbType.Text = "";
            // 
            // btUpdate
            // 
            this.btUpdate.Location = new System.Drawing.Point(12, 260);
            this.btUpdate.Name = "btUpdate";
            this.btUpdate.Size = new System.Drawing.Size(80, 26);
            this.btUpdate.Text = "Update";
            this.btUpdate.UseVisualStyleBackColor = true;
            this.btUpdate.Click += new System.EventHandler(this.btUpdate_Click);
            // 
            // btDelete
            // 
            this.btDelete.Location = new System.Drawing.Point(100, 260);
            this.btDelete.Name = "btDelete";
            this.btDelete.Size = new System.Drawing.Size(80, 26);
            this.btDelete.Text = "Delete";
            this.btDelete.UseVisualStyleBackColor = true;
            this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(388, 260);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(80, 26);
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            // 
            // frmEditSubtitles
            // 
            this.ClientSize = new System.Drawing.Size(480, 300);
            this.Controls.Add(this.lvSubs);
            this.Controls.Add(this.lbLanguage);
            this.Controls.Add(this.tbLanguage);
            this.Controls.Add(this.lbType);
            this.Controls.Add(this.tbType);
            this.Controls.Add(this.btUpdate);
            this.Controls.Add(this.btDelete);
            this.Controls.Add(this.btClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.CancelButton = this.btClose;
            this.Load += new System.EventHandler(this.frmEditSubtitles_Load);
            this.Name = "frmEditSubtitles";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView lvSubs;
        private System.Windows.Forms.Label lbLanguage;
        private System.Windows.Forms.TextBox tbLanguage;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.TextBox tbType;
        private System.Windows.Forms.Button btUpdate;
        private System.Windows.Forms.Button btDelete;
        private System.Windows.Forms.Button btClose;
    }
}
