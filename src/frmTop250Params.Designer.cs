namespace NMJToolbox2
{
    partial class frmTop250Params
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTop250Params));
            this.lbInfo = new System.Windows.Forms.Label();
            this.lbRankStart = new System.Windows.Forms.Label();
            this.tbRankStart = new System.Windows.Forms.TextBox();
            this.lbRankRegex = new System.Windows.Forms.Label();
            this.tbRankRegex = new System.Windows.Forms.TextBox();
            this.lbTTIDStart = new System.Windows.Forms.Label();
            this.tbTTIDStart = new System.Windows.Forms.TextBox();
            this.lbTTIDTitleRegex = new System.Windows.Forms.Label();
            this.tbTTIDTitleRegex = new System.Windows.Forms.TextBox();
            this.lbYearStart = new System.Windows.Forms.Label();
            this.tbYearStart = new System.Windows.Forms.TextBox();
            this.lbYearRegex = new System.Windows.Forms.Label();
            this.tbYearRegex = new System.Windows.Forms.TextBox();
            this.btSave = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbInfo
            // 
            this.lbInfo.Location = new System.Drawing.Point(12, 8);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(436, 18);
            this.lbInfo.Text = "Leave a value blank to use the built-in one.";
            // 
            // lbRankStart
            // 
            this.lbRankStart.Location = new System.Drawing.Point(12, 37);
            this.lbRankStart.Name = "lbRankStart";
            this.lbRankStart.Size = new System.Drawing.Size(150, 18);
            this.lbRankStart.Text = "Rank line starts with";
            // 
            // tbRankStart
            // 
            this.tbRankStart.Location = new System.Drawing.Point(166, 34);
            this.tbRankStart.Name = "tbRankStart";
            this.tbRankStart.Size = new System.Drawing.Size(282, 20);
            this.tbRankStart.Text = "";
            // 
            // lbRankRegex
            // 
            this.lbRankRegex.Location = new System.Drawing.Point(12, 65);
            this.lbRankRegex.Name = "lbRankRegex";
            this.lbRankRegex.Size = new System.Drawing.Size(150, 18);
            this.lbRankRegex.Text = "Rank pattern";
            // 
            // tbRankRegex
            // 
            this.tbRankRegex.Location = new System.Drawing.Point(166, 62);
            this.tbRankRegex.Name = "tbRankRegex";
            this.tbRankRegex.Size = new System.Drawing.Size(282, 20);
            this.tbRankRegex.Text = "";
            // 
            // lbTTIDStart
            // 
            this.lbTTIDStart.Location = new System.Drawing.Point(12, 93);
            this.lbTTIDStart.Name = "lbTTIDStart";
            this.lbTTIDStart.Size = new System.Drawing.Size(150, 18);
            this.lbTTIDStart.Text = "Title line starts with";
            // 
            // tbTTIDStart
            // 
            this.tbTTIDStart.Location = new System.Drawing.Point(166, 90);
            this.tbTTIDStart.Name = "tbTTIDStart";
            this.tbTTIDStart.Size = new System.Drawing.Size(282, 20);
            this.tbTTIDStart.Text = "";
            // 
            // lbTTIDTitleRegex
            // 
            this.lbTTIDTitleRegex.Location = new System.Drawing.Point(12, 121);
            this.lbTTIDTitleRegex.Name = "lbTTIDTitleRegex";
            this.lbTTIDTitleRegex.Size = new System.Drawing.Size(150, 18);
            this.lbTTIDTitleRegex.Text = "ID and title pattern";
            // 
            // tbTTIDTitleRegex
            // 
            this.tbTTIDTitleRegex.Location = new System.Drawing.Point(166, 118);
            this.tbTTIDTitleRegex.Name = "tbTTIDTitleRegex";
            this.tbTTIDTitleRegex.Size = new System.Drawing.Size(282, 20);
            this.tbTTIDTitleRegex.Text = "";
            // 
            // lbYearStart
            // 
            this.lbYearStart.Location = new System.Drawing.Point(12, 149);
            this.lbYearStart.Name = "lbYearStart";
            this.lbYearStart.Size = new System.Drawing.Size(150, 18);
            this.lbYearStart.Text = "Year line starts with";
            // 
            // tbYearStart
            // 
            this.tbYearStart.Location = new System.Drawing.Point(166, 146);
            this.tbYearStart.Name = "tbYearStart";
            this.tbYearStart.Size = new System.Drawing.Size(282, 20);
            this.tbYearStart.Text = "";
            // 
            // lbYearRegex
            // 
            this.lbYearRegex.Location = new System.Drawing.Point(12, 177);
            this.lbYearRegex.Name = "lbYearRegex";
            this.lbYearRegex.Size = new System.Drawing.Size(150, 18);
            this.lbYearRegex.Text = "Year pattern";
            // 
            // tbYearRegex
            // 
            this.tbYearRegex.Location = new System.Drawing.Point(166, 174);
            this.tbYearRegex.Name = "tbYearRegex";
            this.tbYearRegex.Size = new System.Drawing.Size(282, 20);
            this.tbYearRegex.Text = "";
            // 
            // btSave
            // 
            this.btSave.Location = new System.Drawing.Point(280, 206);
            this.btSave.Name = "btSave";
            this.btSave.Size = new System.Drawing.Size(80, 26);
            this.btSave.Text = "Save";
            this.btSave.UseVisualStyleBackColor = true;
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(368, 206);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 26);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmTop250Params
            // 
            this.ClientSize = new System.Drawing.Size(460, 244);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.lbRankStart);
            this.Controls.Add(this.tbRankStart);
            this.Controls.Add(this.lbRankRegex);
            this.Controls.Add(this.tbRankRegex);
            this.Controls.Add(this.lbTTIDStart);
            this.Controls.Add(this.tbTTIDStart);
            this.Controls.Add(this.lbTTIDTitleRegex);
            this.Controls.Add(this.tbTTIDTitleRegex);
            this.Controls.Add(this.lbYearStart);
            this.Controls.Add(this.tbYearStart);
            this.Controls.Add(this.lbYearRegex);
            this.Controls.Add(this.tbYearRegex);
            this.Controls.Add(this.btSave);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = this.btSave;
            this.CancelButton = this.btCancel;
            this.Load += new System.EventHandler(this.frmTop250Params_Load);
            this.Name = "frmTop250Params";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.Label lbRankStart;
        private System.Windows.Forms.TextBox tbRankStart;
        private System.Windows.Forms.Label lbRankRegex;
        private System.Windows.Forms.TextBox tbRankRegex;
        private System.Windows.Forms.Label lbTTIDStart;
        private System.Windows.Forms.TextBox tbTTIDStart;
        private System.Windows.Forms.Label lbTTIDTitleRegex;
        private System.Windows.Forms.TextBox tbTTIDTitleRegex;
        private System.Windows.Forms.Label lbYearStart;
        private System.Windows.Forms.TextBox tbYearStart;
        private System.Windows.Forms.Label lbYearRegex;
        private System.Windows.Forms.TextBox tbYearRegex;
        private System.Windows.Forms.Button btSave;
        private System.Windows.Forms.Button btCancel;
    }
}
