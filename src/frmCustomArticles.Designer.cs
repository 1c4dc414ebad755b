namespace NMJToolbox2
{
    partial class frmCustomArticles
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCustomArticles));
            this.lbInfo = new System.Windows.Forms.Label();
            this.tbArticles = new System.Windows.Forms.TextBox();
            this.btSave = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbInfo
            // 
            this.lbInfo.Location = new System.Drawing.Point(12, 8);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(276, 32);
            this.lbInfo.Text = "Leading words moved behind the title for sorting, one per line:";
            // 
            // tbArticles
            // 
            this.tbArticles.Location = new System.Drawing.Point(12, 44);
            this.tbArticles.Name = "tbArticles";
            this.tbArticles.Size = new System.Drawing.Size(276, 168);
            this.tbArticles.Text = "";
            this.tbArticles.Multiline = true;
            this.tbArticles.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbArticles.AcceptsReturn = true;
            // 
            // btSave
            // 
            this.btSave.Location = new System.Drawing.Point(120, 222);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(80, 26);
            this.btSave.Text = "Save";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(208, 222);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 26);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmCustomArticles
            // 
            this.ClientSize = new System.Drawing.Size(300, 260);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.tbArticles);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.CancelButton = this.btCancel;
            this.Load += new System.EventHandler(this.frmCustomArticles_Load);
            this.Name = "frmCustomArticles";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.TextBox tbArticles;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.Button btCancel;
    }
}
