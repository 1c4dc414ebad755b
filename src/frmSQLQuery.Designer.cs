namespace NMJToolbox2
{
    partial class frmSQLQuery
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSQLQuery));
            this.tbSQL = new System.Windows.Forms.TextBox();
            this.btRun = new System.Windows.Forms.Button();
            this.dgvResults = new System.Windows.Forms.DataGridView();
            this.lbStatus = new System.Windows.Forms.Label();
            this.btClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbSQL
            // 
            this.tbSQL.Location = new System.Drawing.Point(12, 12);
            this.tbSQL.Name = "tbSQL";
            this.tbSQL.Size = new System.Drawing.Size(490, 80);
            this.tbSQL.Text = "";
            this.tbSQL.Multiline = true;
            this.tbSQL.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbSQL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // btRun
            // 
            this.btRun.Location = new System.Drawing.Point(510, 12);
            this.btRun.Name = "btRun";
            this.btRun.Size = new System.Drawing.Size(80, 26);
            this.btRun.Text = "Run";
            this.btRun.UseVisualStyleBackColor = true;
            this.btRun.Click += new System.EventHandler(this.btRun_Click);
            this.btRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // dgvResults
            // 
            this.dgvResults.Location = new System.Drawing.Point(12, 100);
            this.dgvResults.Name = "dgvResults";
            this.dgvResults.Size = new System.Drawing.Size(578, 262);
            this.dgvResults.AllowUserToAddRows = false;
            this.dgvResults.ReadOnly = true;
            this.dgvResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // lbStatus
            // 
            this.lbStatus.Location = new System.Drawing.Point(12, 370);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(480, 44);
            this.lbStatus.Text = "";
            this.lbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(510, 382);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(80, 26);
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // frmSQLQuery
            // 
            this.ClientSize = new System.Drawing.Size(600, 420);
            this.Controls.Add(this.tbSQL);
            this.Controls.Add(this.btRun);
            this.Controls.Add(this.dgvResults);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.btClose);
            this.Name = "frmSQLQuery";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TextBox tbSQL;
        private System.Windows.Forms.Button btRun;
        private System.Windows.Forms.DataGridView dgvResults;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Button btClose;
    }
}
