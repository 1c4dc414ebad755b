namespace NMJToolbox2
{
    partial class frmWatchedHistory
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWatchedHistory));
            this.lvHistory = new System.Windows.Forms.ListView();
            this.btClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvHistory
            // 
            this.lvHistory.Location = new System.Drawing.Point(12, 12);
            this.lvHistory.Name = "lvHistory";
            this.lvHistory.Size = new System.Drawing.Size(496, 300);
            this.lvHistory.View = System.Windows.Forms.View.Details;
            this.lvHistory.FullRowSelect = true;
            this.lvHistory.MultiSelect = false;
            this.lvHistory.HideSelection = false;
            this.lvHistory.Columns.Add("Title", 280);
            this.lvHistory.Columns.Add("Last played", 140);
            this.lvHistory.Columns.Add("Plays", 60);
            this.lvHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(428, 322);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(80, 26);
            this.btClose.Text = "Close";
            this.btClose.UseVisualStyleBackColor = true;
            this.btClose.Click += new System.EventHandler(this.btClose_Click);
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // frmWatchedHistory
            // 
            this.ClientSize = new System.Drawing.Size(520, 360);
            this.Controls.Add(this.lvHistory);
            this.Controls.Add(this.btClose);
            this.CancelButton = this.btClose;
            this.Load += new System.EventHandler(this.frmWatchedHistory_Load);
            this.Name = "frmWatchedHistory";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView lvHistory;
        private System.Windows.Forms.Button btClose;
    }
}
