namespace NMJToolbox2
{
    partial class frmOverlayOptions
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOverlayOptions));
            this.lbOverlay = new System.Windows.Forms.Label();
            this.lbCorner = new System.Windows.Forms.Label();
            this.cbOverlaysOn = new System.Windows.Forms.CheckBox();
            this.cboOverlayPosition = new System.Windows.Forms.ComboBox();
            this.cbOverlayAudioOn = new System.Windows.Forms.CheckBox();
            this.cboOverlayAudioPos = new System.Windows.Forms.ComboBox();
            this.cbOverlayCodecOn = new System.Windows.Forms.CheckBox();
            this.cboOverlayCodecPos = new System.Windows.Forms.ComboBox();
            this.cbOverlayRatingOn = new System.Windows.Forms.CheckBox();
            this.cboOverlayRatingPos = new System.Windows.Forms.ComboBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbOverlay
            // 
            this.lbOverlay.Location = new System.Drawing.Point(12, 8);
            this.lbOverlay.Name = "lbOverlay";
            this.lbOverlay.Size = new System.Drawing.Size(230, 18);
            this.lbOverlay.Text = "Overlay";
            // 
            // lbCorner
            // 
            this.lbCorner.Location = new System.Drawing.Point(250, 8);
            this.lbCorner.Name = "lbCorner";
            this.lbCorner.Size = new System.Drawing.Size(130, 18);
            this.lbCorner.Text = "Corner";
            // 
            // cbOverlaysOn
            // 
            this.cbOverlaysOn.Location = new System.Drawing.Point(12, 32);
            this.cbOverlaysOn.Name = "cbOverlaysOn";
            this.cbOverlaysOn.Size = new System.Drawing.Size(230, 22);
            this.cbOverlaysOn.Text = "Resolution (turns overlays on)";
            // 
            // cboOverlayPosition
            // 
            this.cboOverlayPosition.Location = new System.Drawing.Point(250, 32);
            this.cboOverlayPosition.Name = "cboOverlayPosition";
            this.cboOverlayPosition.Size = new System.Drawing.Size(130, 21);
            this.cboOverlayPosition.Items.AddRange(new object[] {"Top left", "Top right", "Bottom left", "Bottom right"});
            this.cboOverlayPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // cbOverlayAudioOn
            // 
            this.cbOverlayAudioOn.Location = new System.Drawing.Point(12, 62);
            this.cbOverlayAudioOn.Name = "cbOverlayAudioOn";
            this.cbOverlayAudioOn.Size = new System.Drawing.Size(230, 22);
            this.cbOverlayAudioOn.Text = "Audio codec";
            // 
            // cboOverlayAudioPos
            // 
            this.cboOverlayAudioPos.Location = new System.Drawing.Point(250, 62);
            this.cboOverlayAudioPos.Name = "cboOverlayAudioPos";
            this.cboOverlayAudioPos.Size = new System.Drawing.Size(130, 21);
            this.cboOverlayAudioPos.Items.AddRange(new object[] {"Top left", "Top right", "Bottom left", "Bottom right"});
            this.cboOverlayAudioPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // cbOverlayCodecOn
            // 
            this.cbOverlayCodecOn.Location = new System.Drawing.Point(12, 92);
            this.cbOverlayCodecOn.Name = "cbOverlayCodecOn";
            this.cbOverlayCodecOn.Size = new System.Drawing.Size(230, 22);
            this.cbOverlayCodecOn.Text = "Video codec";
            // 
            // cboOverlayCodecPos
            // 
            this.cboOverlayCodecPos.Location = new System.Drawing.Point(250, 92);
            this.cboOverlayCodecPos.Name = "cboOverlayCodecPos";
            this.cboOverlayCodecPos.Size = new System.Drawing.Size(130, 21);
            this.cboOverlayCodecPos.Items.AddRange(new object[] {"Top left", "Top right", "Bottom left", "Bottom right"});
            this.cboOverlayCodecPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // cbOverlayRatingOn
            // 
            this.cbOverlayRatingOn.Location = new System.Drawing.Point(12, 122);
            this.cbOverlayRatingOn.Name = "cbOverlayRatingOn";
            this.cbOverlayRatingOn.Size = new System.Drawing.Size(230, 22);
            this.cbOverlayRatingOn.Text = "Rating";
            // 
            // cboOverlayRatingPos
            // 
            this.cboOverlayRatingPos.Location = new System.Drawing.Point(250, 122);
            this.cboOverlayRatingPos.Name = "cboOverlayRatingPos";
            this.cboOverlayRatingPos.Size = new System.Drawing.Size(130, 21);
            this.cboOverlayRatingPos.Items.AddRange(new object[] {"Top left", "Top right", "Bottom left", "Bottom right"});
            this.cboOverlayRatingPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(212, 160);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(80, 26);
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(300, 160);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(80, 26);
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // frmOverlayOptions
            // 
            this.ClientSize = new System.Drawing.Size(392, 198);
            this.Controls.Add(this.lbOverlay);
            this.Controls.Add(this.lbCorner);
            this.Controls.Add(this.cbOverlaysOn);
            this.Controls.Add(this.cboOverlayPosition);
            this.Controls.Add(this.cbOverlayAudioOn);
            this.Controls.Add(this.cboOverlayAudioPos);
            this.Controls.Add(this.cbOverlayCodecOn);
            this.Controls.Add(this.cboOverlayCodecPos);
            this.Controls.Add(this.cbOverlayRatingOn);
            this.Controls.Add(this.cboOverlayRatingPos);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.Load += new System.EventHandler(this.frmOverlayOptions_Load);
            this.Name = "frmOverlayOptions";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbOverlay;
        private System.Windows.Forms.Label lbCorner;
        private System.Windows.Forms.CheckBox cbOverlaysOn;
        private System.Windows.Forms.ComboBox cboOverlayPosition;
        private System.Windows.Forms.CheckBox cbOverlayAudioOn;
        private System.Windows.Forms.ComboBox cboOverlayAudioPos;
        private System.Windows.Forms.CheckBox cbOverlayCodecOn;
        private System.Windows.Forms.ComboBox cboOverlayCodecPos;
        private System.Windows.Forms.CheckBox cbOverlayRatingOn;
        private System.Windows.Forms.ComboBox cboOverlayRatingPos;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
