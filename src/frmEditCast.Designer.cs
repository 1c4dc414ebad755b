namespace NMJToolbox2
{
    partial class frmEditCast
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditCast));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cboCastList = new System.Windows.Forms.ComboBox();
            this.btExit = new System.Windows.Forms.Button();
            this.btAddCast = new System.Windows.Forms.Button();
            this.btAddDirector = new System.Windows.Forms.Button();
            this.lbTitleDirectors = new System.Windows.Forms.ListBox();
            this.btRemoveDirector = new System.Windows.Forms.Button();
            this.btRemoveCast = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbTitleCast = new System.Windows.Forms.ListBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.cboCastList);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // cboCastList
            // 
            resources.ApplyResources(this.cboCastList, "cboCastList");
            this.cboCastList.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboCastList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cboCastList.FormattingEnabled = true;
            this.cboCastList.Name = "cboCastList";
            // 
            // btExit
            // 
            resources.ApplyResources(this.btExit, "btExit");
            this.btExit.Name = "btExit";
            this.btExit.UseVisualStyleBackColor = true;
            this.btExit.Click += new System.EventHandler(this.btExit_Click);
            // 
            // btAddCast
            // 
            resources.ApplyResources(this.btAddCast, "btAddCast");
            this.btAddCast.Name = "btAddCast";
            this.btAddCast.UseVisualStyleBackColor = true;
            this.btAddCast.Click += new System.EventHandler(this.btAddCast_Click);
            // 
            // btAddDirector
            // 
            resources.ApplyResources(this.btAddDirector, "btAddDirector");
            this.btAddDirector.Name = "btAddDirector";
            this.btAddDirector.UseVisualStyleBackColor = true;
            this.btAddDirector.Click += new System.EventHandler(this.btAddDirector_Click);
            // 
            // lbTitleDirectors
            // 
            resources.ApplyResources(this.lbTitleDirectors, "lbTitleDirectors");
            this.lbTitleDirectors.FormattingEnabled = true;
            this.lbTitleDirectors.Name = "lbTitleDirectors";
            this.lbTitleDirectors.Sorted = true;
            // 
            // btRemoveDirector
            // 
            resources.ApplyResources(this.btRemoveDirector, "btRemoveDirector");
            this.btRemoveDirector.Name = "btRemoveDirector";
            this.btRemoveDirector.UseVisualStyleBackColor = true;
            this.btRemoveDirector.Click += new System.EventHandler(this.btRemoveDirector_Click);
            // 
            // btRemoveCast
            // 
            resources.ApplyResources(this.btRemoveCast, "btRemoveCast");
            this.btRemoveCast.Name = "btRemoveCast";
            this.btRemoveCast.UseVisualStyleBackColor = true;
            this.btRemoveCast.Click += new System.EventHandler(this.btRemoveCast_Click);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.lbTitleDirectors);
            this.groupBox2.Controls.Add(this.btRemoveDirector);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.lbTitleCast);
            this.groupBox3.Controls.Add(this.btRemoveCast);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // lbTitleCast
            // 
            resources.ApplyResources(this.lbTitleCast, "lbTitleCast");
            this.lbTitleCast.FormattingEnabled = true;
            this.lbTitleCast.Name = "lbTitleCast";
            this.lbTitleCast.Sorted = true;
            // 
            // frmEditCast
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btAddDirector);
            this.Controls.Add(this.btAddCast);
            this.Controls.Add(this.btExit);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmEditCast";
            this.Shown += new System.EventHandler(this.frmEditCast_Shown);
            this.Resize += new System.EventHandler(this.frmEditCast_Resize);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btExit;
        private System.Windows.Forms.Button btAddCast;
        private System.Windows.Forms.Button btAddDirector;
        private System.Windows.Forms.ListBox lbTitleDirectors;
        private System.Windows.Forms.Button btRemoveDirector;
        private System.Windows.Forms.Button btRemoveCast;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ListBox lbTitleCast;
        private System.Windows.Forms.ComboBox cboCastList;
    }
}
